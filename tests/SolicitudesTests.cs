/*
 * Exercises the listing, document and results actions of SiteController against a seeded Portal,
 * logging in as each user type first. PortalConSolicitudes builds the fixture: one doctor, one
 * client, two patients, thirty requests S0 to S29 one day apart, a request for another doctor, and
 * two studies on S29. Each test builds its own Portal, so data never leaks between tests, and the
 * login made through Entrar decides what later controller calls return. The last test checks the
 * key helper alone, without a database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using WebAppDortabexPrivados.Classes;
using WebAppDortabexPrivados.Controllers;
using WebAppDortabexPrivados.Models;
using Xunit;

namespace Tests
{
    public class SolicitudesTests
    {
        private static Portal PortalConSolicitudes()
        {
            var portal = new Portal();
            portal.Insertar("Medico", new { id_medico = "M1", nombre = "Luis", contrasena_web = "m" });
            portal.Insertar("Cliente", new { id_cliente = "C1", razon_social = "Empresa", contrasena_web = "c" });
            portal.Insertar("Paciente", new { id_paciente = 1, codigo_paciente = "EXP1", nombre = "Ana", apellido_paterno = "Lopez", contrasena_web = "p" });
            portal.Insertar("Paciente", new { id_paciente = 2, codigo_paciente = "EXP2", nombre = "Beto", apellido_paterno = "Ruiz", contrasena_web = "p" });
            portal.Insertar("Sexo", new { id_sexo = "F", descripcion = "Femenino" });
            // S27 to S29 belong to patient 2, and only every third request (S0, S3, ..., S27) goes
            // to client C1, which gives that client 10 rows.
            for (int i = 0; i < 30; i++)
            {
                portal.Insertar("Solicitud", new { id_solicitud = "S" + i, fk_paciente = i < 27 ? 1 : 2, fk_medico = "M1", fk_cliente = i % 3 == 0 ? "C1" : "C2", fk_sexo_paciente = "F", fecha_alta = new DateTime(2026, 1, 1).AddDays(i) });
            }
            // OTRO belongs to another doctor, so it must not appear for M1, yet it counts for
            // patient EXP1: 27 requests plus this one make 28.
            portal.Insertar("Solicitud", new { id_solicitud = "OTRO", fk_paciente = 1, fk_medico = "M2", fecha_alta = new DateTime(2026, 3, 1) });
            // Two studies with one validated make S29 report a total of 2 and 1 validated.
            portal.Insertar("SolicitudEstudios", new { fk_solicitud = "S29", validado = true });
            portal.Insertar("SolicitudEstudios", new { fk_solicitud = "S29", validado = false });
            return portal;
        }

        private static ListadoOrden Listado(Portal portal, string inicio = null, string fin = null, string expediente = null, string nombre = null, string pagina = null)
        {
            // The two nulls are further filter arguments unused here; Data is null when nobody is
            // logged in.
            return (ListadoOrden)portal.Controlador<SiteController>().ListadoSolicitudes(inicio, fin, expediente, nombre, null, null, pagina).Data;
        }

        [Fact]
        public void ListadoSolicitudes_DelMedicoEnPaginasDe25ConFiltros()
        {
            var portal = PortalConSolicitudes();
            portal.Entrar("M", "M1", "m");

            // Thirty rows at 25 per page give 2 pages, newest first, so S29 leads page 0.
            var primera = Listado(portal, pagina: "0");
            Assert.Equal(30, primera.TotalRegistros);
            Assert.Equal(2, primera.totalPaginas);
            Assert.Equal(25, primera.Ordenes.Count);
            var reciente = primera.Ordenes[0];
            Assert.Equal(new object[] { "S29", "EXP2", "Beto", "Femenino", 2, 1 },
                new object[] { reciente.idSolicitud, reciente.expediente, reciente.nombre, reciente.sexo, reciente.total_estudios, reciente.validados });

            // Page 9 is past the end and comes back as page 1, the last, holding the five oldest
            // requests.
            var ultima = Listado(portal, pagina: "9");
            Assert.Equal(1, ultima.pagina);
            Assert.Equal(new[] { "S4", "S3", "S2", "S1", "S0" }, ultima.Ordenes.Select(x => x.idSolicitud));

            // Both the record code EXP2 and the name prefix Bet match patient 2's three requests
            // S27 to S29.
            Assert.Equal(3, Listado(portal, expediente: "EXP2").TotalRegistros);
            Assert.Equal(3, Listado(portal, nombre: "Bet").TotalRegistros);
            // The date range matches only S10 and S11, listed newest first.
            Assert.Equal(new[] { "S11", "S10" }, Listado(portal, "2026-01-11", "2026-01-12").Ordenes.Select(x => x.idSolicitud));
        }

        [Fact]
        public void ListadoSolicitudes_CadaTipoDeUsuarioVeLoSuyo()
        {
            var portal = PortalConSolicitudes();
            Assert.Null(Listado(portal));

            portal.Entrar("C", "C1", "c");
            Assert.Equal(10, Listado(portal).TotalRegistros);

            // A patient logs in with the record code; the filter for another patient's record is
            // ignored, and only EXP1's 28 requests, OTRO included, come back.
            portal.Entrar("P", "EXP1", "p");
            var propias = Listado(portal, expediente: "EXP2");
            Assert.Equal(28, propias.TotalRegistros);
            Assert.All(propias.Ordenes, x => Assert.Equal("EXP1", x.expediente));
        }

        [Fact]
        public void Documentos_SeListanConLlaveYSeDescarganConElla()
        {
            var portal = PortalConSolicitudes();
            // Id 7 matters below, since a key built from 8 points at no document.
            portal.Insertar("EstudioDocumento", new { id_estudio_documento = 7, fk_solicitud = "S29", nombre = "orden.pdf", archivo = new byte[] { 1, 2, 3 }, es_resultado = false });
            portal.Entrar("M", "M1", "m");
            Assert.True(Listado(portal).Ordenes.Single(x => x.idSolicitud == "S29").adjuntos);

            var site = portal.Controlador<SiteController>();
            var documento = ((IEnumerable<object>)site.ListadoDocumentos("S29").Data).Single();
            Assert.Equal("orden.pdf", Portal.Valor(documento, "nombre"));

            // The download key is taken from the listing, not built by the test.
            var archivo = (FileContentResult)site.Documento((string)Portal.Valor(documento, "key"));
            Assert.Equal(new byte[] { 1, 2, 3 }, archivo.FileContents);
            Assert.Equal("orden.pdf", archivo.FileDownloadName);

            // A well-formed key for an id with no document yields a ContentResult instead of a
            // file.
            Assert.IsType<ContentResult>(site.Documento(UrlEncryptionHelper.Encrypt("8")));

            // Client C1 does not own S29 (29 is not a multiple of 3), so it sees no documents and
            // the same key is refused.
            portal.Entrar("C", "C1", "c");
            Assert.Empty((IEnumerable<object>)portal.Controlador<SiteController>().ListadoDocumentos("S29").Data);
            Assert.IsType<ContentResult>(portal.Controlador<SiteController>().Documento((string)Portal.Valor(documento, "key")));

            portal.Controlador<SiteController>().Logout();
            // After logout the action redirects instead of answering.
            Assert.IsType<RedirectToRouteResult>(portal.Controlador<SiteController>().Documento((string)Portal.Valor(documento, "key")));
        }

        [Fact]
        public void Resultados_DevuelveElPdfDeLaSolicitudDelFolio()
        {
            var portal = PortalConSolicitudes();
            portal.Entrar("M", "M1", "m");
            var folio = Listado(portal).Ordenes.Single(x => x.idSolicitud == "S7").folio;

            // The PDF is written straight to the fake response, so the action itself returns
            // EmptyResult.
            Assert.IsType<EmptyResult>(portal.Controlador<SiteController>().Resultados(folio));

            var respuesta = (RespuestaFalsa)portal.Contexto.Response;
            var pdf = System.Text.Encoding.ASCII.GetString(respuesta.Cuerpo.ToArray());
            Assert.Equal("application/pdf", respuesta.ContentType);
            Assert.StartsWith("%PDF-", pdf);
            // The selection formula for S7 in the body shows the folio was resolved to that
            // request.
            Assert.Contains("Formula: {Solicitud.id_solicitud} = 'S7'", pdf);
        }

        [Fact]
        public void UrlEncryptionHelper_DevuelveElOriginalYRechazaLlavesAlteradas()
        {
            var llave = UrlEncryptionHelper.Encrypt("S29");
            Assert.Equal("S29", UrlEncryptionHelper.Decrypt(llave));
            // Two keys are checked together for any '/' character.
            Assert.DoesNotContain('/', llave + UrlEncryptionHelper.Encrypt("S30"));

            // Changing the character at index 5 must make decryption return null, not another id.
            var alterada = llave.Substring(0, 5) + (llave[5] == 'A' ? 'B' : 'A') + llave.Substring(6);
            Assert.Null(UrlEncryptionHelper.Decrypt(alterada));
            Assert.Null(UrlEncryptionHelper.Decrypt("no-es-llave"));
            Assert.Null(UrlEncryptionHelper.Decrypt(null));
        }
    }
}
