/*
 * Entity keyed by id_estudio; Parametro, Resultados and SolicitudEstudios point to it through
 * fk_estudio.
 */
namespace WebAppDortabexPrivados.EF
{
    
    public partial class Estudio
    {
        public string id_estudio { get; set; }
        public string descripcion { get; set; }
    }
}
