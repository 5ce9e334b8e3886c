/*
 * One row of a request listing; folio turns idSolicitud into a UrlEncryptionHelper token.
 */
using System;

namespace WebAppDortabexPrivados.Models
{
    public class Orden
    {
        public string idSolicitud { get; set; }
        /// <summary>
        /// Recomputed on every read with a new random IV, so two reads give different tokens; a
        /// null idSolicitud makes the encoding step throw.
        /// </summary>
        public string folio => Classes.UrlEncryptionHelper.Encrypt(idSolicitud);
        public int edad { get; set; }
        public string edad_unidad { get; set; }
        public int total_estudios { get; set; }
        public int validados { get; set; }
        public string expediente { get; set; }
        public DateTime fecha_alta { get; set; }
        public string sexo { get; set; }
        public string ubicacion { get; set; }
        public string nombre { get; set; }
        public string apellido_paterno { get; set; }
        public string apellido_materno { get; set; }
        public bool adjuntos { get; set; }
    }
}
