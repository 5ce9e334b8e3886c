/*
 * One page of Orden rows, with the page index, the page count and the total row count.
 */
using System;
using System.Collections.Generic;

namespace WebAppDortabexPrivados.Models
{
    public class ListadoOrden
    {
        public int pagina { get; set; }
        public int totalPaginas { get; set; }
        public int TotalRegistros { get; set; }
        public List<Orden> Ordenes { get; set; }
    }
}
