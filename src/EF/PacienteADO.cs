/*
 * Reads and updates portal data for patients, clients and physicians. Each call opens a new
 * DbDortabex context and disposes it on return, so no state is shared and calls can come in any
 * order. GetTransacciones maps a patient record code to its numeric id, then runs four separate
 * wallet queries and bundles their results. GetProfile and SaveProfile branch on the user's type
 * letter to choose the table.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.Linq;
using System.Web;
using WebAppDortabexPrivados.Models;

namespace WebAppDortabexPrivados.EF
{
    public class PacienteADO
    {
        public static ListadoTransacciones GetTransacciones(string expediente)
        {
            using (DbDortabex DbContext = new DbDortabex())
            {
                // FirstOrDefault on an int projection yields 0 when the code matches no patient,
                // and the next check treats 0 as not found.
                var idPaciente = DbContext.Paciente.Where(x => x.codigo_paciente == expediente).Select(x => x.id_paciente).FirstOrDefault();
                if (idPaciente == 0)
                    return null;

                // Both bounds are midnight dates, so the window runs from today through the same
                // day next month, both ends included. AddMonths clamps day 31 to the last day of a
                // shorter month.
                var currentDate = DateTime.Now.Date;
                var fechaVencimiento = DateTime.Now.Date.AddMonths(1);

                // Only entries that still carry balance and expire inside that window count, with
                // the latest expiry first and at most 15 rows.
                var monederoVencer = DbContext.TransaccionMonedero
                    .Where(x => x.fk_paciente == idPaciente && x.saldo > 0 
                        && x.fecha_vencimiento >= currentDate && x.fecha_vencimiento <= fechaVencimiento)
                    .OrderByDescending(x => x.fecha_vencimiento)
                    .Take(15)
                    .Select(x => new MonederoPorVencer()
                    {
                        fecha_vencimiento = x.fecha_vencimiento,
                        saldo = x.saldo
                    })
                    .ToList();

                // Details reach the patient through their Pago, so details on payments without a
                // patient are left out. The newest payment comes first.
                var monederosUtilizados = DbContext.PagoDetallesME
                    .Where(x => x.Pago.fk_paciente == idPaciente)
                    .OrderByDescending(x => x.Pago.fecha_pago)
                    .Take(15)
                    .Select(x => new MonederoUtilizado()
                       {
                           id_transaccion = x.id_pago_transaccion,
                           id_pago = x.Pago.id_pago,
                           fecha_pago = x.Pago.fecha_pago,
                           importe = x.monto
                       })
                    .ToList();

                // Unlike the expiring list, this one ignores balance, the active flag and expiry,
                // and lists the 15 newest entries by transaction date.
                var monederoObtenido = DbContext.TransaccionMonedero
                    .Where(x => x.fk_paciente == idPaciente)
                    .OrderByDescending(x => x.fecha_transaccion)
                    .Take(15)
                    .Select(x => new MonederoObtenido()
                    {
                        id_pago = x.fk_pago,
                        fecha_pago = x.fecha_transaccion,
                        importe = x.monto,
                        saldo = x.saldo
                    })
                    .ToList();

                // This compares against the current moment, not today's date, so an entry expiring
                // at midnight today is excluded here while still showing in the expiring list.
                // Inactive entries are excluded too.
                decimal? saldoDisponible = DbContext.TransaccionMonedero.Where(x => x.fk_paciente == idPaciente && x.activo == true
                    && x.fecha_vencimiento > DateTime.Now).Where(x => x.saldo > 0).Sum(x => x.saldo);

                return new ListadoTransacciones()
                {
                    MonederosObtenidos = monederoObtenido,
                    MonederosPorVencer = monederoVencer,
                    MonederosUtilizados = monederosUtilizados,
                    SaldoDisponible = saldoDisponible
                };
            }
        }

        #region Profile
        /// <summary>
        /// The type letter selects the table: C for clients, M for physicians, and anything else
        /// for patients. For patients, idUser is matched against the record code, not the numeric
        /// key. Returns null when no row matches.
        /// </summary>
        public static InputMyProfile GetProfile(User user)
        {
            using (DbDortabex DbContext = new DbDortabex())
            {
                if (user.type == "C")
                {
                    return DbContext.Cliente.Where(x => x.id_cliente == user.idUser)
                        .Select(x=> new InputMyProfile() {
                            email=x.correo_electronico,
                            nombre_completo = x.razon_social
                        }).FirstOrDefault();
                }
                else if (user.type == "M")
                {
                    return DbContext.Medico.Where(x => x.id_medico == user.idUser)
                        .Select(x => new InputMyProfile()
                        {
                            email = x.correo_electronico,
                            nombre_completo = (x.nombre ?? "")+" "+(x.apellido_paterno ?? "")+" "+(x.apellido_materno ?? "")
                        }).FirstOrDefault();
                }
                else
                {
                    return DbContext.Paciente.Where(x => x.codigo_paciente == user.idUser)
                        .Select(x => new InputMyProfile()
                        {
                            email = x.correo_electronico,
                            nombre_completo = (x.nombre ?? "") + " " + (x.apellido_paterno ?? "") + " " + (x.apellido_materno ?? "")
                        }).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Writes the email, and writes the password only when it is not blank, so a blank password
        /// keeps the stored one. The email is always overwritten, even with null.
        /// </summary>
        public static void SaveProfile(User user, InputMyProfile input)
        {
            using (DbDortabex DbContext = new DbDortabex())
            {
                if (user.type == "C")
                {
                    // A stub holding only the key is attached as unchanged, so only the properties
                    // assigned after Attach are sent in the UPDATE, and all other columns stay
                    // intact. If no row has that key, zero rows are affected and EF raises a
                    // concurrency exception.
                    var cliente = new Cliente {id_cliente = user.idUser};
                    DbContext.Cliente.Attach(cliente);
                    cliente.correo_electronico = input.email;
                    if (!string.IsNullOrWhiteSpace(input.password))
                    {
                        cliente.contrasena_web = input.password;
                    }
                    DbContext.SaveChanges();
                }
                else if (user.type == "M")
                {
                    var medico = new Medico { id_medico = user.idUser };
                    DbContext.Medico.Attach(medico);
                    medico.correo_electronico = input.email;
                    if (!string.IsNullOrWhiteSpace(input.password))
                    {
                        medico.contrasena_web = input.password;
                    }
                    DbContext.SaveChanges();
                }
                else
                {
                    // Patients are identified by record code, so the numeric key is looked up
                    // first. An unknown code gives 0, and then nothing is saved and no error is
                    // raised.
                    int idPaciente = DbContext.Paciente.Where(x => x.codigo_paciente == user.idUser).Select(x=> x.id_paciente).FirstOrDefault();

                    if (idPaciente > 0)
                    {
                        var paciente = new Paciente { id_paciente = idPaciente };
                        DbContext.Paciente.Attach(paciente);
                        paciente.correo_electronico = input.email;
                        if (!string.IsNullOrWhiteSpace(input.password))
                        {
                            paciente.contrasena_web = input.password;
                        }
                        DbContext.SaveChanges();
                    }
                }
            }
        }
        #endregion
    }
}
