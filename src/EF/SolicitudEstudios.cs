/*
 * Entity for one study line within a request. It holds keys to the request, study, parent study,
 * template and rate, plus pricing amounts, validation and delivery flags, sample details and audit
 * columns. SolicitudADO reaches these rows through Solicitud.SolicitudEstudios to require a
 * validated study and to count total and validated studies per order. Most value columns are
 * nullable, so those queries compare validado == true to treat null as not validated.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class SolicitudEstudios
    {
        public int id_solicitud_estudio { get; set; }

        /// <summary>
        /// The string key of the request this line belongs to, matching the string request ids used
        /// in filters and report formulas.
        /// </summary>
        public string fk_solicitud { get; set; }

        public string fk_estudio { get; set; }

        public string fk_estudio_padre { get; set; }

        public string fk_plantilla { get; set; }

        public string fk_tarifa { get; set; }

        public string tipo_estudio { get; set; }

        public int? formato { get; set; }

        public decimal? precio { get; set; }

        public decimal? precio_original { get; set; }

        public decimal? porcentaje_descuento { get; set; }

        public decimal? porcentaje_impuestos { get; set; }

        public decimal? impuestos { get; set; }

        public decimal? subtotal { get; set; }

        public decimal? total { get; set; }

        public bool? seguro_popular { get; set; }

        /// <summary>
        /// Both null and false count as not validated in the listing filters and counts.
        /// </summary>
        public bool? validado { get; set; }

        public string usuario_valido { get; set; }

        public DateTime? fecha_validacion { get; set; }

        public bool? impreso { get; set; }

        public decimal? tiempo_entrega { get; set; }

        public string usuario_alta { get; set; }

        public DateTime? fecha_alta { get; set; }

        public string usuario_modifico { get; set; }

        public DateTime? fecha_modifico { get; set; }

        public byte[] timestamp { get; set; }

        public int? fk_causes { get; set; }

        public string usuario_exenta { get; set; }

        public DateTime? fecha_exenta { get; set; }

        public int? tipo_asignacion_causes { get; set; }

        public bool? pdfenviado { get; set; }

        public decimal? costo { get; set; }

        public decimal? costo_a { get; set; }

        public decimal? costo_b { get; set; }

        public decimal? costo_c { get; set; }

        public string fk_especimen { get; set; }

        public string fk_diagnostico_clinico { get; set; }

        public string fk_diagnostico_definitivo { get; set; }

        public string fk_diagnostico_BTO { get; set; }

        public string tamaño_muestra { get; set; }

        public bool? muestra_enviada { get; set; }

        public bool? enviado { get; set; }

        public bool? pdf_generado { get; set; }

        public bool? asignado_envio { get; set; }

        public string folio_externo { get; set; }

        public bool? resultados_enviados { get; set; }

        /// <summary>
        /// A virtual navigation to the owning request. SolicitudADO also loads these lines through
        /// Include("SolicitudEstudios").
        /// </summary>
        public virtual Solicitud Solicitud { get; set; }

        /// <summary>
        /// A virtual navigation to the study definition named by fk_estudio.
        /// </summary>
        public virtual Estudio Estudio { get; set; }
    }
}
