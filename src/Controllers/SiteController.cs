/*
 * Serves the signed-in area. Each action first reads the User stored in session by
 * HomeController.Login and, if it is missing, redirects to Home/Index or returns null or empty
 * JSON. Type P users get the Index and Lealtad pages, and other types are sent to Solicitudes.
 * JSON actions turn posted strings into a FiltroSolicitudes and hand it to the EF data classes
 * along with the user, which scope results to that user. Document ids travel encrypted through
 * UrlEncryptionHelper from ListadoDocumentos to Documento, and Resultados streams a report
 * rendered as PDF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using WebAppDortabexPrivados.Models;

namespace WebAppDortabexPrivados.Controllers
{
    public class SiteController : Controller
    {
        public ActionResult Index()
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return RedirectToAction("Index", "Home");
            }
            if (user.type != "P")
            {
                return RedirectToAction("Solicitudes", "Site");
            }
            return View();
        }

        public ActionResult Solicitudes()
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return RedirectToAction("Index", "Home");
            }

            return View();
        }

        [HttpPost]
        public JsonResult ListadoSolicitudes( string inicio, string fin, string expediente, string nombre, string paterno, string materno, string pagina)
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return Json(null);
            }
            int pag = 0;
            // TryParse sets pag to 0 when pagina is empty or not a number, so the first page is
            // requested. SolicitudADO lowers a page past the end to the last one.
            Int32.TryParse(pagina, out pag);

            FiltroSolicitudes fs = new FiltroSolicitudes()
            {
                pagina = pag, expediente = expediente, nombre = nombre, apellido_paterno = paterno, apellido_materno = materno
            };

            DateTime fecha;
            // An empty or unparsable date becomes null, so that end of the range is not filtered.
            fs.fecha_inicio = DateTime.TryParse(inicio, out fecha) ? fecha : (DateTime?)null;
            fs.fecha_fin = DateTime.TryParse(fin, out fecha) ? fecha : (DateTime?)null;

            return Json(EF.SolicitudADO.GetListadoOrdenes(user, fs));
        }

        [HttpPost]
        public JsonResult ListadoResultados(string inicio, string fin, string expediente, string estudio)
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return Json(new List<ListadoResultados>());
            }

            // For patients the posted expediente is replaced by their own id, whatever was sent.
            if (user.type == "P")
            {
                expediente = user.idUser;
            }

            FiltroSolicitudes fs = new FiltroSolicitudes() { estudio = estudio, expediente = expediente };

            DateTime fecha;
            fs.fecha_inicio = DateTime.TryParse(inicio, out fecha) ? fecha : (DateTime?)null;
            fs.fecha_fin = DateTime.TryParse(fin, out fecha) ? fecha : (DateTime?)null;

            return Json(EF.ResultadosADO.GetListado(user, fs), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Historia()
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return RedirectToAction("Index", "Home");
            }
            
            return View();
        }

        public ActionResult Lealtad()
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return RedirectToAction("Index", "Home");
            }
            if (user.type != "P")
            {
                return RedirectToAction("Solicitudes", "Site");
            }
            // TempData carries the list to the view rendered by this request.
            TempData["Transacciones"] = EF.PacienteADO.GetTransacciones(user.idUser);

            return View();
        }

        public ActionResult MisDatos()
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return RedirectToAction("Index", "Home");
            }

            TempData["Profile"] = EF.PacienteADO.GetProfile(user);

            return View();
        }
        
        [HttpPost]
        public ActionResult MisDatos(string email, string password, string newpassword)
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return RedirectToAction("Index", "Home");
            }

            // Both password and newpassword must match when both are given. A mismatch sets both
            // flags to N and saves nothing. If either field is blank the check is skipped, and
            // SaveProfile receives password as posted.
            if (!string.IsNullOrWhiteSpace(password) && !string.IsNullOrWhiteSpace(newpassword) && password != newpassword)
            {
                Session["PasswordUpdate"] = "N";
                Session["ProfileUpdate"] = "N";
                return RedirectToAction("MisDatos", "Site");
            }

            EF.PacienteADO.SaveProfile(user, new InputMyProfile() { email = email, password = password });

            Session["PasswordUpdate"] = null;
            Session["ProfileUpdate"] = "S";

            return RedirectToAction("MisDatos", "Site");
        }

        public ActionResult Logout()
        {
            // Only the User key is cleared, and other session values remain.
            Session["User"] = null;
            return RedirectToAction("Index", "Home");
        }

        [HttpGet]
        public ActionResult Resultados(string folio)
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return RedirectToAction("Index", "Home");
            }

            // Single quotes are doubled because the value sits inside a quoted formula literal, so
            // ab'c becomes ab''c. A null from Decrypt is interpolated as an empty string.
            folio = Classes.UrlEncryptionHelper.Decrypt(folio)?.Replace("'", "''");

            using (var rpt = Classes.Reportes.GetReporte( Server.MapPath("~/Content/rpt/ReporteResultados.rpt"), $"{{Solicitud.id_solicitud}} = '{folio}'"))
            {
                // GetTempFileName already returns a full path to a new empty file, and Combine
                // returns a rooted second argument unchanged, so ruta is that file.
                string ruta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetTempFileName());
                try
                {
                    rpt.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, ruta);
                    HttpContext.Response.Clear();
                    HttpContext.Response.ClearContent();
                    HttpContext.Response.ClearHeaders();
                    HttpContext.Response.ContentType = "application/pdf";
                    HttpContext.Response.BinaryWrite(System.IO.File.ReadAllBytes(ruta));
                    HttpContext.Response.Flush();
                }
                finally
                {
                    // The finally block removes the temporary PDF even when export or writing
                    // throws.
                    if (System.IO.File.Exists(ruta))
                    {
                        System.IO.File.Delete(ruta);
                    }
                }

            }

            // The PDF has already been written and flushed to the response, so no view or content
            // follows.
            return new EmptyResult();
        }

        [HttpPost]
        public JsonResult ListadoDocumentos(string solicitud)
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return Json(null);
            }

            var lista = EF.SolicitudADO.GetListadoDocumentos(user, solicitud).Select(it =>
            new { key = Classes.UrlEncryptionHelper.Encrypt(it.id_estudio_documento.ToString()), nombre = it.nombre }
            );

            return Json(lista);
        }

        [HttpGet]
        public ActionResult Documento(string clave)
        {
            var user = Session["User"] as User;
            if (user == null)
            {
                return RedirectToAction("Index", "Home");
            }

            try
            {
                // If decryption or parsing fails, id is left at 0. A document not found under the
                // user's requests gives null contents, which File rejects, so the catch block
                // returns the error markup.
                int.TryParse(Classes.UrlEncryptionHelper.Decrypt(clave), out int id);
                EF.EstudioDocumento documento = EF.SolicitudADO.GetDocumento(user, id);

                return File(documento?.archivo, "application/octet-stream", documento?.nombre);
            }
            catch
            {
                return Content("<h3>Ocurrió un error al procesar el archivo</h3>");
            }

        }
    }
}
