/*
 * Describes one measurable parameter of a lab study for Entity Framework. It holds codes, units,
 * display order and rounding settings, an optional formula and macro lists, a link to its Estudio,
 * and the Resultados recorded against it. Most settings are nullable or plain strings, so code
 * that reads them must supply its own defaults.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    using System.Collections.Generic;
    
    public partial class Parametro
    {
        /// <summary>
        /// Starts the result collection as an empty set, so a new parameter can take results
        /// without a null check.
        /// </summary>
        public Parametro()
        {
            this.Resultados = new HashSet<Resultados>();
        }
    
        public int id_parametro { get; set; }
        public string codigo_parametro { get; set; }
        public Nullable<int> formato { get; set; }
        public string fk_estudio { get; set; }
        public string fk_muestra { get; set; }
        public string descripcion { get; set; }
        public string abreviatura { get; set; }
        public string unidades { get; set; }
        public string tipo_parametro { get; set; }
        public Nullable<bool> verificar_val_normales { get; set; }
        public Nullable<int> numero_decimales { get; set; }
        public string formula { get; set; }
        public Nullable<int> etiquetas_adicionales { get; set; }
        public Nullable<int> orden_impresion { get; set; }
        public string codigo_alterno { get; set; }
        public string valor_inicial { get; set; }
        public Nullable<bool> validado_inicial { get; set; }
        public string usuario_alta { get; set; }
        public Nullable<System.DateTime> fecha_alta { get; set; }
        public string usuario_modifico { get; set; }
        public Nullable<System.DateTime> fecha_modifico { get; set; }
        public byte[] timestamp { get; set; }
        public string fk_grupo_macros { get; set; }
        public string lista_macros { get; set; }
        public string clave_loinc_estudio { get; set; }
        public string componente { get; set; }
        public Nullable<int> tipo_procesamiento { get; set; }
        /// <summary>
        /// The international unit and its conversion factor are both stored as text, so the factor
        /// must be parsed before any arithmetic.
        /// </summary>
        public string unidades_internacionales { get; set; }
        public string factor_conversion_internacional { get; set; }
        public Nullable<bool> ocultar_en_solicitud { get; set; }
        public string CPIM { get; set; }
    
        public virtual Estudio Estudio { get; set; }
        public virtual ICollection<Resultados> Resultados { get; set; }
    }
}
