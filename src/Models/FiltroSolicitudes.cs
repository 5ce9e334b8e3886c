/*
 * Holds a page number plus optional text filters and date bounds; DateTime? lets either end of the
 * date range stay unset.
 */
using System;

namespace WebAppDortabexPrivados.Models
{
    public class FiltroSolicitudes
    {
        public int pagina { get; set; }
        public string expediente { get; set; }
        public string nombre { get; set; }
        public string apellido_paterno { get; set; }
        public string apellido_materno { get; set; }
        public string estudio { get; set; }
        public DateTime? fecha_inicio { get; set; }
        public DateTime? fecha_fin { get; set; }
    }
}
