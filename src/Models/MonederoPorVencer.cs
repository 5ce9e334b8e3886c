/*
 * The tests expect a saldo of 40 here, for an entry due in ten days.
 */
using System;

namespace WebAppDortabexPrivados.Models
{
    public class MonederoPorVencer
    {
        public DateTime? fecha_vencimiento { get; set; }
        public decimal? saldo { get; set; }
    }
}
