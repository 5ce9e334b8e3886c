/*
 * Ties one payment amount to an optional wallet transaction. GetTransacciones lists these per
 * patient through Pago.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    
    public partial class PagoDetallesME
    {
        public int id_pago_transaccion { get; set; }
        public string fk_pago { get; set; }
        public Nullable<int> fk_transaccion_monedero { get; set; }
        public Nullable<decimal> monto { get; set; }
        public Nullable<int> fk_cita_estudio { get; set; }
    
        public virtual Pago Pago { get; set; }
        public virtual TransaccionMonedero TransaccionMonedero { get; set; }
    }
}
