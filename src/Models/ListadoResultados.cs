/*
 * History of one test for one patient; the tests expect id_paciente to hold the expediente code
 * and resultados to run newest first.
 */
using System;

namespace WebAppDortabexPrivados.Models
{
    public class ListadoResultados
    {
        public string id_estudio { get; set; }
        public string id_prueba { get; set; }
        public string id_paciente { get; set; }
        public string nombre_estudio { get; set; }
        public string nombre_paciente { get; set; }
        public string nombre_prueba { get; set; }
        public HistoriaResultado[] resultados { get; set; }
    }
}
