/*
 * One spent entry; the tests expect id_transaccion to come from the PagoDetallesME key and id_pago
 * from its Pago.
 */
using System;

namespace WebAppDortabexPrivados.Models
{
    public class MonederoUtilizado
    {
        public int id_transaccion { get; set; }
        public string id_pago { get; set; }
        public DateTime? fecha_pago { get; set; }
        public decimal? importe { get; set; }
    }
}
