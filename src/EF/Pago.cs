/*
 * Maps one payment row for Entity Framework. It holds a string key, optional links to request,
 * branch, patient, client and appointment, billing contact and tax fields, and nullable amounts,
 * plus navigation to its detail lines and wallet transactions.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    using System.Collections.Generic;
    
    public partial class Pago
    {
        /// <summary>
        /// Starts both collections as empty sets, so a new payment can take detail lines or wallet
        /// entries without a null check.
        /// </summary>
        public Pago()
        {
            this.PagoDetallesME = new HashSet<PagoDetallesME>();
            this.TransaccionMonedero = new HashSet<TransaccionMonedero>();
        }
    
        public string id_pago { get; set; }
        public string fk_solicitud { get; set; }
        public Nullable<System.DateTime> fecha_pago { get; set; }
        public string fk_sucursal { get; set; }
        /// <summary>
        /// A nullable int of the same type as Paciente.id_paciente. GetTransacciones filters wallet
        /// details on it, so payments with no patient never appear there.
        /// </summary>
        public Nullable<int> fk_paciente { get; set; }
        public string fk_cliente { get; set; }
        public string calle { get; set; }
        public string num_exterior { get; set; }
        public string num_interior { get; set; }
        public string colonia { get; set; }
        public string fk_ciudad { get; set; }
        public string codpostal { get; set; }
        public string rfc { get; set; }
        public string telefono { get; set; }
        public string email { get; set; }
        public Nullable<decimal> saldo { get; set; }
        public Nullable<decimal> pago1 { get; set; }
        public Nullable<decimal> saldo_pendiente { get; set; }
        public Nullable<decimal> cambio { get; set; }
        public string usuario_aplico { get; set; }
        public string estatus { get; set; }
        public string fk_cita { get; set; }
        public string razon_social { get; set; }
    
        public virtual Cliente Cliente { get; set; }
        public virtual Paciente Paciente { get; set; }
        public virtual Solicitud Solicitud { get; set; }
        public virtual ICollection<PagoDetallesME> PagoDetallesME { get; set; }
        public virtual ICollection<TransaccionMonedero> TransaccionMonedero { get; set; }
        public virtual Cita Cita { get; set; }
    }
}
