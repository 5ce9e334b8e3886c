/*
 * Holds one recorded lab value for Entity Framework. It has a long key, links to its request,
 * sample, study and parameter, the value as text with a validation flag and date, reference range
 * details, and audit fields. It also navigates to Solicitud, Estudio and Parametro.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    
    public partial class Resultados
    {
        public long id_resultado { get; set; }
        public string fk_solicitud { get; set; }
        public Nullable<int> fk_parametro { get; set; }
        public string fk_usuario_valido { get; set; }
        public string fk_equipo { get; set; }
        public Nullable<long> fk_solicitud_muestra { get; set; }
        public string fk_estudio { get; set; }
        public string resultado { get; set; }
        public Nullable<bool> resultado_validado { get; set; }
        public Nullable<System.DateTime> fecha_validacion { get; set; }
        public string resultado_texto { get; set; }
        public string resultado_fuera_rango { get; set; }
        public string comentario { get; set; }
        public string valores_referencia { get; set; }
        public string usuario_alta { get; set; }
        public Nullable<System.DateTime> fecha_alta { get; set; }
        public string usuario_modifico { get; set; }
        public Nullable<System.DateTime> fecha_modifico { get; set; }
        public byte[] timestamp { get; set; }
        public Nullable<bool> consumo_aplicado { get; set; }
        /// <summary>
        /// Range limits are strings, like the result itself, so any out-of-range check must parse
        /// them first.
        /// </summary>
        public string minimo { get; set; }
        public string maximo { get; set; }
        public string valores_externos { get; set; }
    
        public virtual Solicitud Solicitud { get; set; }
        public virtual Estudio Estudio { get; set; }
        public virtual Parametro Parametro { get; set; }
    }
}
