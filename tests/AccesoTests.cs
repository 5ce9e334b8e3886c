/*
 * Checks sign-in and sign-out. Each test seeds one Paciente, one Medico and one Cliente through
 * Portal.Insertar, signs in with Entrar and gets controllers with Controlador. Destino flattens a
 * redirect into controller/action?Tipo= text, so each expectation is a single string.
 */
using System.Web.Mvc;
using WebAppDortabexPrivados.Controllers;
using Xunit;

namespace Tests
{
    public class AccesoTests
    {
        private static Portal PortalConUsuarios()
        {
            var portal = new Portal();
            portal.Insertar("Paciente", new { id_paciente = 1, codigo_paciente = "EXP1", nombre = "Ana", apellido_paterno = "Lopez", apellido_materno = "Diaz", contrasena_web = "p" });
            portal.Insertar("Medico", new { id_medico = "M1", nombre = "Luis", contrasena_web = "m" });
            portal.Insertar("Cliente", new { id_cliente = "C1", razon_social = "Empresa", contrasena_web = "c" });
            return portal;
        }

        private static string Destino(ActionResult resultado)
        {
            var ruta = ((RedirectToRouteResult)resultado).RouteValues;
            // Missing route values print as empty, which gives for example "Site/Index?Tipo=", or
            // "/Index?Tipo=P" when no controller is named; a result that is not a redirect fails
            // the cast.
            return $"{ruta["controller"]}/{ruta["action"]}?Tipo={ruta["Tipo"]}";
        }

        [Theory]
        [InlineData("P", "EXP1", "p", null)]
        [InlineData("M", "M1", "m", "Site/Solicitudes?Tipo=")]
        [InlineData("C", "C1", "c", "Site/Solicitudes?Tipo=")]
        public void Login_ConLaContrasenaCorrectaLlegaASuPaginaYLogoutTermina(string tipo, string id, string password, string destino)
        {
            var portal = PortalConUsuarios();
            Assert.Equal("Site/Index?Tipo=", Destino(portal.Entrar(tipo, id, password)));

            var inicio = portal.Controlador<SiteController>().Index();
            // A null destino marks the patient, whose Index is expected to render a view; the
            // other types are sent on to Solicitudes.
            if (destino == null)
            {
                Assert.IsType<ViewResult>(inicio);
            }
            else
            {
                Assert.Equal(destino, Destino(inicio));
            }

            portal.Controlador<SiteController>().Logout();
            // After Logout, Solicitudes is expected to send the visitor back to Home/Index.
            Assert.Equal("Home/Index?Tipo=", Destino(portal.Controlador<SiteController>().Solicitudes()));
        }

        [Fact]
        public void Login_FallidoRegresaAlFormulario()
        {
            var portal = PortalConUsuarios();

            Assert.Equal("/Index?Tipo=M", Destino(portal.Entrar("M", "NADIE", "m")));
            // An unknown id is expected to leave wrongPassword unset, while a known id with a bad
            // password sets it to S.
            Assert.Null(portal.Contexto.Session["wrongPassword"]);

            Assert.Equal("/Index?Tipo=P", Destino(portal.Entrar("P", "EXP1", "mal")));
            Assert.Equal("S", portal.Contexto.Session["wrongPassword"]);
            Assert.Equal("N", portal.Contexto.Session["Valido"]);

            // An unknown type X is expected to land back on the P form without signing in, so
            // Site/Index then sends the visitor to Home.
            Assert.Equal("/Index?Tipo=P", Destino(portal.Entrar("X", "M1", "m")));
            Assert.Equal("Home/Index?Tipo=", Destino(portal.Controlador<SiteController>().Index()));

            var home = portal.Controlador<HomeController>("Tipo=M&idUser=M1&password=m");
            portal.Contexto.PeticionFalsa.Metodo = "GET";
            // InvokeAction returns false when no action fits, so a GET with valid credentials in
            // the query is expected to reach no Login action and to store no User.
            Assert.False(new ControllerActionInvoker().InvokeAction(home.ControllerContext, "Login"));
            Assert.Null(portal.Contexto.Session["User"]);
        }
    }
}
