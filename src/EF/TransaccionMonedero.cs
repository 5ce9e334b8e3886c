/*
 * Entity for a transaction tied to a patient and optionally to a request, payment and appointment.
 * It carries amount, balance, and transaction, expiry and deletion dates, plus a list of payment
 * detail rows.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class TransaccionMonedero
    {
        /// <summary>
        /// Starts PagoDetallesME as an empty HashSet, so a new instance never has a null
        /// collection.
        /// </summary>
        public TransaccionMonedero()
        {
            PagoDetallesME = new HashSet<PagoDetallesME>();
        }

        public int id_transaccion_monedero { get; set; }

        public int? fk_paciente { get; set; }

        public string fk_solicitud { get; set; }

        public string fk_pago { get; set; }

        public DateTime? fecha_transaccion { get; set; }

        public decimal? monto { get; set; }

        public DateTime? fecha_vencimiento { get; set; }

        public DateTime? fecha_eliminacion { get; set; }

        /// <summary>
        /// Unlike most columns here, activo is not nullable, so a new instance starts as false.
        /// </summary>
        public bool activo { get; set; }

        public decimal? saldo { get; set; }

        public string fk_cita { get; set; }

        public virtual Paciente Paciente { get; set; }

        public virtual Solicitud Solicitud { get; set; }

        public virtual Pago Pago { get; set; }

        public virtual ICollection<PagoDetallesME> PagoDetallesME { get; set; }

        public virtual Cita Cita { get; set; }
    }
}
