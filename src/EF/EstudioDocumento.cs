/*
 * Stores a file's bytes in archivo under nombre, linked to its Solicitud only by fk_solicitud.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    
    public partial class EstudioDocumento
    {
        public int id_estudio_documento { get; set; }
        public string fk_solicitud { get; set; }
        public string nombre { get; set; }
        public byte[] archivo { get; set; }
        public Nullable<bool> es_resultado { get; set; }
    }
}
