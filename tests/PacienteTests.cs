/*
 * Covers result history, the Lealtad balances and profile edits on seeded data. Each test builds
 * its own Portal, signs in with Entrar and calls a SiteController action. It then checks what the
 * action leaves in the result's Data, in TempData or in Session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using WebAppDortabexPrivados.Controllers;
using WebAppDortabexPrivados.Models;
using Xunit;

namespace Tests
{
    public class PacienteTests
    {
        /// <summary>
        /// Two patients let the tests check that a patient sees only their own rows; only EXP1 has
        /// a correo and a second surname.
        /// </summary>
        private static Portal PortalConPacientes()
        {
            var portal = new Portal();
            portal.Insertar("Paciente", new { id_paciente = 1, codigo_paciente = "EXP1", nombre = "Ana", apellido_paterno = "Lopez", apellido_materno = "Diaz", correo_electronico = "ana@correo", contrasena_web = "p" });
            portal.Insertar("Paciente", new { id_paciente = 2, codigo_paciente = "EXP2", nombre = "Beto", apellido_paterno = "Ruiz", contrasena_web = "p" });
            portal.Insertar("Medico", new { id_medico = "M1", nombre = "Luis", apellido_paterno = "Mora", apellido_materno = "Gil", correo_electronico = "luis@correo", contrasena_web = "m" });
            portal.Insertar("Cliente", new { id_cliente = "C1", razon_social = "Empresa", correo_electronico = "empresa@correo", contrasena_web = "c" });
            return portal;
        }

        [Fact]
        public void Historia_AgrupaPorPruebaYElPacienteSoloVeSuExpediente()
        {
            var portal = PortalConPacientes();
            portal.Insertar("Estudio", new { id_estudio = "E1", descripcion = "Biometria" });
            portal.Insertar("Estudio", new { id_estudio = "E2", descripcion = "Glucosa" });
            portal.Insertar("Parametro", new { id_parametro = 1, codigo_parametro = "HB", descripcion = "Hemoglobina", fk_estudio = "E1" });
            portal.Insertar("Parametro", new { id_parametro = 2, codigo_parametro = "LEU", descripcion = "Leucocitos", fk_estudio = "E1" });
            portal.Insertar("Solicitud", new { id_solicitud = "S1", fk_paciente = 1 });
            portal.Insertar("Solicitud", new { id_solicitud = "S2", fk_paciente = 2 });
            // Rows cover each case: validated HB values in January and February, a blank numeric
            // LEU value with text, an unvalidated HB row, an HB row under E2, and an HB row of S2,
            // which belongs to patient 2.
            var resultados = new[]
            {
                new { s = "S1", p = 1, e = "E1", r = "13.5", t = "", v = true, f = new DateTime(2026, 1, 5) },
                new { s = "S1", p = 1, e = "E1", r = "14.1", t = "", v = true, f = new DateTime(2026, 2, 5) },
                new { s = "S1", p = 2, e = "E1", r = " ", t = "Normal", v = true, f = new DateTime(2026, 2, 5) },
                new { s = "S1", p = 1, e = "E1", r = "99", t = "", v = false, f = new DateTime(2026, 3, 5) },
                new { s = "S1", p = 1, e = "E2", r = "90", t = "", v = true, f = new DateTime(2026, 3, 5) },
                new { s = "S2", p = 1, e = "E1", r = "10.2", t = "", v = true, f = new DateTime(2026, 1, 9) },
            };
            foreach (var x in resultados)
            {
                portal.Insertar("Resultados", new { fk_solicitud = x.s, fk_parametro = x.p, fk_estudio = x.e, resultado = x.r, resultado_texto = x.t, resultado_validado = x.v, fecha_validacion = x.f });
            }

            portal.Entrar("P", "EXP1", "p");
            var site = portal.Controlador<SiteController>();
            // Signed in as patient EXP1, the expediente argument EXP2 is expected to be ignored,
            // so only S1 rows come back.
            var historia = (List<ListadoResultados>)site.ListadoResultados(null, null, "EXP2", "Biometria").Data;
            // Only E1 parameters are expected. The HB row filed under E2 (90) is missing from the
            // HB list, so the study filter follows the result's own fk_estudio.
            Assert.Equal(new[] { "HB", "LEU" }, historia.Select(x => x.id_prueba).OrderBy(x => x));
            var hemoglobina = historia.Single(x => x.id_prueba == "HB");
            Assert.Equal(new[] { "EXP1", "Ana Lopez Diaz", "Biometria" }, new[] { hemoglobina.id_paciente, hemoglobina.nombre_paciente, hemoglobina.nombre_estudio });
            // Newest first: 14.1 from 5 Feb before 13.5 from 5 Jan; the unvalidated 99 from March
            // is left out.
            Assert.Equal(new[] { "14.1", "13.5" }, hemoglobina.resultados.Select(x => x.resultado));
            // LEU's numeric value is a single space, so the text Normal is expected in its place.
            Assert.Equal("Normal", historia.Single(x => x.id_prueba == "LEU").resultados.Single().resultado);

            // Dates arrive as strings; the range from 1 to 28 Feb keeps only the 5 Feb HB value.
            var desdeFebrero = (List<ListadoResultados>)site.ListadoResultados("2026-02-01", "2026-02-28", null, "Biometria").Data;
            Assert.Equal(new[] { "14.1" }, desdeFebrero.Single(x => x.id_prueba == "HB").resultados.Select(x => x.resultado));

            portal.Entrar("M", "M1", "m");
            // A Medico may name any expediente, so EXP2's single validated HB value, 10.2, is
            // expected.
            var otroPaciente = (List<ListadoResultados>)portal.Controlador<SiteController>().ListadoResultados(null, null, "EXP2", "Biometria").Data;
            Assert.Equal("10.2", otroPaciente.Single().resultados.Single().resultado);
        }

        [Fact]
        public void Lealtad_DaSaldoObtenidosUtilizadosYPorVencer()
        {
            var portal = PortalConPacientes();
            var hoy = DateTime.Now.Date;
            // Patient 1 has P0 (unexpired, 40 left), P1 (unexpired, 60) and P2 (expired five days
            // ago); patient 2's P3 must not count.
            portal.Insertar("TransaccionMonedero", new { fk_paciente = 1, fk_pago = "P0", fecha_transaccion = hoy.AddDays(-20), monto = 100m, saldo = 40m, activo = true, fecha_vencimiento = hoy.AddDays(10) });
            portal.Insertar("TransaccionMonedero", new { fk_paciente = 1, fk_pago = "P1", fecha_transaccion = hoy.AddDays(-10), monto = 60m, saldo = 60m, activo = true, fecha_vencimiento = hoy.AddDays(90) });
            portal.Insertar("TransaccionMonedero", new { fk_paciente = 1, fk_pago = "P2", fecha_transaccion = hoy.AddDays(-400), monto = 30m, saldo = 30m, activo = true, fecha_vencimiento = hoy.AddDays(-5) });
            portal.Insertar("TransaccionMonedero", new { fk_paciente = 2, fk_pago = "P3", fecha_transaccion = hoy, monto = 500m, saldo = 500m, activo = true, fecha_vencimiento = hoy.AddDays(5) });
            portal.Insertar("Pago", new { id_pago = "P9", fk_paciente = 1, fecha_pago = hoy.AddDays(-1) });
            portal.Insertar("PagoDetallesME", new { id_pago_transaccion = 4, fk_pago = "P9", fk_transaccion_monedero = 1, monto = 60m });

            portal.Entrar("M", "M1", "m");
            // A Medico is expected to be redirected to Solicitudes rather than shown the Lealtad
            // page.
            Assert.Equal("Solicitudes", ((RedirectToRouteResult)portal.Controlador<SiteController>().Lealtad()).RouteValues["action"]);

            portal.Entrar("P", "EXP1", "p");
            var site = portal.Controlador<SiteController>();
            site.Lealtad();
            var monedero = (ListadoTransacciones)site.TempData["Transacciones"];
            // 40 + 60 from the unexpired entries; the expired 30 and patient 2's 500 are excluded.
            Assert.Equal(100m, monedero.SaldoDisponible);
            // Ordered by fecha_transaccion, newest first: P1 (-10 days), P0 (-20), P2 (-400); the
            // expired P2 is still listed.
            Assert.Equal(new[] { "P1", "P0", "P2" }, monedero.MonederosObtenidos.Select(x => x.id_pago));
            // Only P0, due in 10 days, is expected; P1, due in 90 days, and the expired P2 are
            // not.
            Assert.Equal(40m, monedero.MonederosPorVencer.Single().saldo);
            var utilizado = monedero.MonederosUtilizados.Single();
            // The PagoDetallesME row supplies id 4 and amount 60, and its Pago P9 supplies
            // id_pago.
            Assert.Equal(new object[] { 4, "P9", 60m }, new object[] { utilizado.id_transaccion, utilizado.id_pago, utilizado.importe });
        }

        /// <summary>
        /// Runs the parameterless MisDatos and returns the profile it stores in
        /// TempData["Profile"].
        /// </summary>
        private static InputMyProfile Perfil(Portal portal)
        {
            var site = portal.Controlador<SiteController>();
            site.MisDatos();
            return (InputMyProfile)site.TempData["Profile"];
        }

        [Theory]
        [InlineData("P", "EXP1", "p", "Ana Lopez Diaz")]
        [InlineData("M", "M1", "m", "Luis Mora Gil")]
        [InlineData("C", "C1", "c", "Empresa")]
        public void MisDatos_GuardaCorreoYContrasenaYLosVuelveALeer(string tipo, string id, string password, string nombre)
        {
            var portal = PortalConPacientes();
            portal.Entrar(tipo, id, password);
            // nombre_completo is expected to join nombre and both surnames for P and M, and to be
            // razon_social for C.
            Assert.Equal(nombre, Perfil(portal).nombre_completo);

            // Password and confirmation match, so both the email and the password are expected to
            // be saved.
            portal.Controlador<SiteController>().MisDatos("nuevo@correo", "nueva", "nueva");
            Assert.Equal("S", portal.Contexto.Session["ProfileUpdate"]);
            Assert.Equal("nuevo@correo", Perfil(portal).email);

            // After the change, the old password fails: the redirect names no controller and
            // wrongPassword becomes S, while the new password reaches Site.
            Assert.Null(((RedirectToRouteResult)portal.Entrar(tipo, id, password)).RouteValues["controller"]);
            Assert.Equal("S", portal.Contexto.Session["wrongPassword"]);
            Assert.Equal("Site", ((RedirectToRouteResult)portal.Entrar(tipo, id, "nueva")).RouteValues["controller"]);
        }

        [Fact]
        public void MisDatos_ConConfirmacionDistintaNoGuardaNada()
        {
            var portal = PortalConPacientes();
            portal.Entrar("P", "EXP1", "p");

            // The confirmation differs from the password; the checks below expect nothing to be
            // saved, not even the email.
            portal.Controlador<SiteController>().MisDatos("otro@correo", "una", "otra");

            // Both flags are N: a mismatched confirmation refuses the profile update as well as
            // the password change.
            Assert.Equal("N", portal.Contexto.Session["PasswordUpdate"]);
            Assert.Equal("N", portal.Contexto.Session["ProfileUpdate"]);
            Assert.Equal("ana@correo", Perfil(portal).email);
            // The old password is expected to still work.
            Assert.Equal("Site", ((RedirectToRouteResult)portal.Entrar("P", "EXP1", "p")).RouteValues["controller"]);
        }
    }
}
