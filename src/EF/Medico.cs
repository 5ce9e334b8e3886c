/*
 * Entity keyed by the string id_medico and referenced by Solicitud.fk_medico; the tests sign in as
 * type M with id_medico and contrasena_web.
 */
namespace WebAppDortabexPrivados.EF
{
    
    public partial class Medico
    {
        public string id_medico { get; set; }
        public string nombre { get; set; }
        public string apellido_paterno { get; set; }
        public string apellido_materno { get; set; }
        public string correo_electronico { get; set; }
        public string contrasena_web { get; set; }
    }
}
