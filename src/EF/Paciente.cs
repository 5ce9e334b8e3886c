/*
 * Keyed by the int id_paciente, yet the tests sign in as type P with codigo_paciente and
 * contrasena_web; fk_sexo and fk_ubicacion reference Sexo and Ubicacion.
 */
namespace WebAppDortabexPrivados.EF
{
    
    public partial class Paciente
    {
        public int id_paciente { get; set; }
        public string codigo_paciente { get; set; }
        public string nombre { get; set; }
        public string apellido_paterno { get; set; }
        public string apellido_materno { get; set; }
        public string fk_sexo { get; set; }
        public string fk_ubicacion { get; set; }
        public string correo_electronico { get; set; }
        public string contrasena_web { get; set; }
    }
}
