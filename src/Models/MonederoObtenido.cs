/*
 * One earned entry; the tests match id_pago against the fk_pago values of TransaccionMonedero.
 */
using System;

namespace WebAppDortabexPrivados.Models
{
    public class MonederoObtenido
    {
        public string id_pago { get; set; }
        public DateTime? fecha_pago { get; set; }
        public decimal? importe { get; set; }
        public decimal? saldo { get; set; }
    }
}
