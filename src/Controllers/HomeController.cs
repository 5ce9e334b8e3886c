/*
 * Signs in one of three user kinds chosen by the Tipo query value: C is looked up in Cliente, M in
 * Medico and P in Paciente, each projected into a User. Login always records the attempted id and
 * Valido in session. It sets wrongPassword only when the password does not match. On success it
 * stores the User under "User", and SiteController checks that key on each action.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebAppDortabexPrivados.Models;

namespace WebAppDortabexPrivados.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Login(string idUser, string password)
        {
            var type = Request.QueryString["Tipo"];

            // Any other Tipo, including a missing one, returns to the login page with Tipo P.
            if (type != "C" && type != "M" && type != "P")
            {
                return RedirectToAction("Index", new { Tipo = "P" });
            }

            User user = null;

            using (var db = new EF.DbDortabex())
            {
                if (type == "C")
                {
                    user = db.Cliente.Where(x => x.id_cliente == idUser)
                            .Select(x => new User() { idUser = x.id_cliente, type = "C", password = x.contrasena_web, name = x.razon_social }).FirstOrDefault();
                }
                else if (type == "M")
                {
                    user = db.Medico.Where(x => x.id_medico == idUser)
                            .Select(x => new User() { idUser = x.id_medico, type = "M", password = x.contrasena_web, name = x.nombre + " " + x.apellido_paterno + " " + x.apellido_materno }).FirstOrDefault();
                }
                else if (type == "P")
                {
                    user = db.Paciente.Where(x => x.codigo_paciente == idUser)
                            .Select(x => new User() { idUser = x.codigo_paciente, type = "P", password = x.contrasena_web, name = x.nombre + " " + x.apellido_paterno + " " + x.apellido_materno }).FirstOrDefault();
                }
            }

            // The attempted id stays in session after a failed login. It is cleared on success.
            Session["idUser"] = idUser;
            Session["Valido"] = "N";

            if (user == null)
            {
                // An id with no matching row sets no wrongPassword flag. Only a password mismatch
                // does.
                return RedirectToAction("Index", new { Tipo = type });
            }

            if (user.password != password)
            {
                Session["wrongPassword"] = "S";
                return RedirectToAction("Index", new { Tipo = type });
            }

            // The stored password is blanked before the User object goes into session.
            user.password = "";

            Session["idUser"] = "";
            Session["Valido"] = "S";
            Session["User"] = user;

            return RedirectToAction("Index", "Site");
        }

    }
}
