/*
 * Holds a user's id, type, password and display name.
 */
namespace WebAppDortabexPrivados.Models
{
    public class User
    {
        public string idUser { get; set; }
        public string type { get; set; }
        public string password { get; set; }
        public string name { get; set; }
    }
}
