/*
 * One dated value in ListadoResultados.resultados; fecha may be null.
 */
using System;

namespace WebAppDortabexPrivados.Models
{
    public class HistoriaResultado
    {
        public DateTime? fecha { get; set; }
        public string resultado { get; set; }
    }
}
