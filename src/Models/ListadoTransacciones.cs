/*
 * What Lealtad leaves in TempData["Transacciones"]; the tests expect SaldoDisponible to be 100,
 * from the unexpired saldos 40 and 60.
 */
using System;
using System.Collections.Generic;

namespace WebAppDortabexPrivados.Models
{
    public class ListadoTransacciones
    {
        public List<MonederoObtenido> MonederosObtenidos { get; set; }
        public List<MonederoPorVencer> MonederosPorVencer { get; set; }
        public List<MonederoUtilizado> MonederosUtilizados { get; set; }
        public decimal? SaldoDisponible { get; set; }
    }
}
