/*
 * Entity for a request record holding its status, amounts, copay, cancellation, printing and
 * sending flags, and the keys of the patient, doctor, client, location and appointment it refers
 * to. Scalar fk_ properties hold those keys, while the virtual properties expose the linked rows
 * and the child collections of studies, results, payments, TransaccionMonedero and documents. The
 * class is partial, so other files can add members to it. ResultadosADO relies on fk_paciente and
 * the Paciente navigation to tie validated results to one patient.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    using System.Collections.Generic;
    
    public partial class Solicitud
    {
        /// <summary>
        /// Every collection navigation is set to an empty HashSet. A new request can then have
        /// studies, results or payments added before it is saved, and code walking these
        /// collections does not meet null.
        /// </summary>
        public Solicitud()
        {
            this.SolicitudEstudios = new HashSet<SolicitudEstudios>();
            this.Resultados = new HashSet<Resultados>();
            this.TransaccionMonedero = new HashSet<TransaccionMonedero>();
            this.Pago = new HashSet<Pago>();
            this.EstudioDocumento = new HashSet<EstudioDocumento>();
        }
    
        public string id_solicitud { get; set; }
        public Nullable<int> paciente_edad_actual { get; set; }
        public string paciente_edad_unidad { get; set; }
        public Nullable<bool> solicitud_facturada { get; set; }
        public string estatus { get; set; }
        public Nullable<decimal> descuento_especial { get; set; }
        public string notas { get; set; }
        public string fk_factura { get; set; }
        public string cuarto { get; set; }
        public string fk_sucursal { get; set; }
        /// <summary>
        /// Nullable, so a request may have no patient. Such a request is never matched by the
        /// result listing, which compares this key with a patient id it has already checked is
        /// non-zero.
        /// </summary>
        public Nullable<int> fk_paciente { get; set; }
        public string fk_ubicacion { get; set; }
        public string fk_medico { get; set; }
        public string fk_origen_paciente { get; set; }
        public string fk_diagnostico { get; set; }
        public string fk_cita { get; set; }
        public string piso { get; set; }
        public string cama { get; set; }
        public string fk_prioridad { get; set; }
        public string fk_tarifa_cliente { get; set; }
        public string fk_sexo_paciente { get; set; }
        public Nullable<System.DateTime> fecha_entrega_resultados { get; set; }
        public Nullable<bool> solicitud_impresa { get; set; }
        public string usuario_alta { get; set; }
        public Nullable<System.DateTime> fecha_alta { get; set; }
        public string usuario_modifico { get; set; }
        public Nullable<System.DateTime> fecha_modifico { get; set; }
        public byte[] timestamp { get; set; }
        public string fk_hospital_tratante { get; set; }
        public string fk_hospital_procedencia { get; set; }
        public string fk_servicio_tratante { get; set; }
        public string fk_servicio_procedencia { get; set; }
        public string fk_cliente { get; set; }
        public string fk_especimen { get; set; }
        public string fk_tipo_paciente { get; set; }
        public string usuario_cancelo { get; set; }
        public string motivo_cancelo { get; set; }
        public Nullable<System.DateTime> fecha_cancelo { get; set; }
        public Nullable<int> referencia_edad { get; set; }
        public Nullable<bool> etiquetas_impresas { get; set; }
        public Nullable<System.DateTime> fecha_impresion_etiquetas { get; set; }
        public string contrasena_web { get; set; }
        public byte[] reporte { get; set; }
        public string nombre_reporte { get; set; }
        public string folio { get; set; }
        public string motivo_cambio { get; set; }
        public Nullable<System.DateTime> ultima_fecha_recepcion_muestra { get; set; }
        public string puertas { get; set; }
        public string fk_consultorio { get; set; }
        /// <summary>
        /// Amounts are nullable decimals, so a request without computed totals reads back null
        /// rather than zero. Code summing or comparing them has to handle null.
        /// </summary>
        public Nullable<decimal> subtotal { get; set; }
        public Nullable<decimal> impuestos { get; set; }
        public Nullable<decimal> total { get; set; }
        public Nullable<decimal> saldo { get; set; }
        public string estatus_paciente { get; set; }
        public string municipio_paciente { get; set; }
        public Nullable<bool> recien_nacido { get; set; }
        public string nombre_dependencia { get; set; }
        public string folio_dependencia { get; set; }
        public Nullable<System.DateTime> fecha_solicitud { get; set; }
        public Nullable<bool> solicitud_trabajada { get; set; }
        public Nullable<System.DateTime> fecha_laboratorio { get; set; }
        public string usuario_reactivo { get; set; }
        public Nullable<System.DateTime> fecha_reactivo { get; set; }
        public string motivo_reactivo { get; set; }
        public string estatus_anterior_cancelacion { get; set; }
        public Nullable<bool> asistio { get; set; }
        public string medico_nombre { get; set; }
        public Nullable<bool> pdfenviado { get; set; }
        public Nullable<bool> paciente_discapacitado { get; set; }
        public Nullable<System.DateTime> fecha_asistencia { get; set; }
        public string usuario_asistencia { get; set; }
        public Nullable<bool> enviado { get; set; }
        public string tipo_copago { get; set; }
        public Nullable<decimal> porcentaje_copago { get; set; }
        public Nullable<decimal> importe_copago { get; set; }
        public Nullable<decimal> total_paciente { get; set; }
        public Nullable<decimal> total_cliente { get; set; }
        public string fk_factura_cliente { get; set; }
        public Nullable<bool> folio_enviado { get; set; }
        public Nullable<short> pdf_medico { get; set; }
        public Nullable<short> pdf_paciente { get; set; }
        public Nullable<bool> publicada { get; set; }
        public Nullable<bool> satelite { get; set; }
        public string folio_origen { get; set; }
        public string fk_laboratorio { get; set; }
        public Nullable<bool> resultados_enviados { get; set; }
    
        /// <summary>
        /// Reference navigations are single rows and can be null when the matching key is null. The
        /// ICollection navigations are the many side and start empty from the constructor.
        /// </summary>
        public virtual Cliente Cliente { get; set; }
        public virtual Medico Medico { get; set; }
        /// <summary>
        /// Reached from results as Solicitud.Paciente to build the patient code and the full name
        /// joined from nombre and both surnames.
        /// </summary>
        public virtual Paciente Paciente { get; set; }
        public virtual Sexo Sexo { get; set; }
        public virtual Ubicacion Ubicacion { get; set; }
        public virtual ICollection<SolicitudEstudios> SolicitudEstudios { get; set; }
        /// <summary>
        /// Inverse of Resultados.Solicitud, the path the result listing follows to filter by
        /// fk_paciente and to reach the patient.
        /// </summary>
        public virtual ICollection<Resultados> Resultados { get; set; }
        public virtual ICollection<TransaccionMonedero> TransaccionMonedero { get; set; }
        public virtual ICollection<Pago> Pago { get; set; }
        public virtual Cita Cita { get; set; }
        public virtual ICollection<EstudioDocumento> EstudioDocumento { get; set; }
    }
}
