/*
 * The profile that MisDatos leaves in TempData["Profile"], as the tests read it.
 */
namespace WebAppDortabexPrivados.Models
{
    public class InputMyProfile
    {
        public string email { get; set; }
        public string password { get; set; }
        public string nombre_completo { get; set; }
    }
}
