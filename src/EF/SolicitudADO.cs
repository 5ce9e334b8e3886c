/*
 * Builds queries over Solicitud limited to what the current user may see. GetListadoOrdenes stacks
 * optional filters in order: configuration flags for paid and validated requests, ownership
 * through SolicitudesDelUsuario, patient name filters for non-patients, and a date range. It then
 * counts the rows, works out pages of 25 and projects one page into Orden rows. The two document
 * lookups go through the same ownership filter before selecting documents. Each method opens and
 * disposes its own DbDortabex and materializes results before it returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WebAppDortabexPrivados.Models;

namespace WebAppDortabexPrivados.EF
{
    public class SolicitudADO
    {
        public static ListadoOrden GetListadoOrdenes(User user, FiltroSolicitudes filtroSolicitudes)
        {
            using (var db = new DbDortabex())
            {
                var listado = new ListadoOrden();
                var query = db.Solicitud.Include("Cita")
                                        .Include("SolicitudEstudios")
                                        .Include("Paciente")
                                        .Include("Sexo")
                                        .Include("Ubicacion").AsQueryable();

                if (AppSettings.SolicitudesPagadas)
                {
                    // A request passes when it has no Cita or when its saldo is null or zero.
                    query = query.Where(x => x.Cita == null || (x.Cita.saldo ?? 0.0m) == 0.0m);
                }

                // Cancels with estatus C are excluded, and at least one study with validado true
                // is required.
                if (AppSettings.MostrarSoloValidadas)
                {
                    query = query.Where(x => x.estatus != "C");
                    query = query.Where(x => x.SolicitudEstudios.Any(y => y.validado == true));
                }

                query = SolicitudesDelUsuario(query, user);


                // For type P these filters are ignored, since ownership already fixes the patient.
                if (user.type != "P")
                {
                    if (!string.IsNullOrWhiteSpace(filtroSolicitudes.expediente))
                    {
                        query = query.Where(x => x.Paciente.codigo_paciente == filtroSolicitudes.expediente);
                    }
                    if (!string.IsNullOrWhiteSpace(filtroSolicitudes.nombre))
                    {
                        query = query.Where(x => x.Paciente.nombre.Contains(filtroSolicitudes.nombre));
                    }
                    if (!string.IsNullOrWhiteSpace(filtroSolicitudes.apellido_paterno))
                    {
                        query = query.Where(x => x.Paciente.apellido_paterno.Contains(filtroSolicitudes.apellido_paterno));
                    }
                    if (!string.IsNullOrWhiteSpace(filtroSolicitudes.apellido_materno))
                    {
                        query = query.Where(x => x.Paciente.apellido_materno.Contains(filtroSolicitudes.apellido_materno));
                    }
                }
                if (filtroSolicitudes.fecha_inicio.HasValue)
                {
                    query = query.Where(x => x.fecha_alta >= filtroSolicitudes.fecha_inicio);
                }
                if (filtroSolicitudes.fecha_fin.HasValue)
                {
                    query = query.Where(x => x.fecha_alta <= filtroSolicitudes.fecha_fin);
                }

                // Example: 51 rows gives 51/25 = 2 with remainder 1, so 3 pages with indexes 0 to
                // 2, and a request for page 5 is lowered to 2. With 0 rows there are 0 pages,
                // pagina becomes -1 and Ordenes is not filled.
                int totalRegistros = query.Count();
                int totalPaginas = totalRegistros / 25;
                totalPaginas = totalRegistros % 25 > 0 ? totalPaginas + 1 : totalPaginas;

                if (filtroSolicitudes.pagina >= totalPaginas)
                {
                    filtroSolicitudes.pagina = totalPaginas - 1;
                }

                listado.pagina = filtroSolicitudes.pagina;
                listado.totalPaginas = totalPaginas;
                listado.TotalRegistros = totalRegistros;

                if (listado.totalPaginas > listado.TotalRegistros)
                {
                    listado.totalPaginas = listado.TotalRegistros;
                }

                if (totalPaginas > 0)
                {
                    // Rows come newest first. A null fecha_alta shows as the current time, and
                    // adjuntos is true when any document has es_resultado not true, with null
                    // counting as not a result.
                    listado.Ordenes = query.OrderByDescending(x => x.fecha_alta).Skip(filtroSolicitudes.pagina * 25).Take(25).Select(x => new Orden()
                    {
                        idSolicitud = x.id_solicitud,
                        edad = x.paciente_edad_actual ?? 0,
                        edad_unidad = x.paciente_edad_unidad,
                        total_estudios = x.SolicitudEstudios.Count(),
                        validados = x.SolicitudEstudios.Count(z => z.validado == true),
                        expediente = x.Paciente.codigo_paciente,
                        fecha_alta = x.fecha_alta ?? DateTime.Now,
                        sexo = x.Sexo.descripcion,
                        ubicacion = x.Ubicacion.descripcion,
                        apellido_materno = x.Paciente.apellido_materno,
                        nombre = x.Paciente.nombre,
                        apellido_paterno = x.Paciente.apellido_paterno,
                        adjuntos = x.EstudioDocumento.Any(it => !(it.es_resultado ?? false))
                    }).ToList();
                }

                return listado;
            }
        }

        public static List<EstudioDocumento> GetListadoDocumentos(User user, string solicitud)
        {
            using (var db = new DbDortabex())
            {
                // A request the user does not own, or one that does not exist, yields an empty
                // list.
                return SolicitudesDelUsuario(db.Solicitud, user).SelectMany(x => x.EstudioDocumento).Where(it => it.fk_solicitud == solicitud).ToList();
            }
        }

        public static EstudioDocumento GetDocumento(User user, int id)
        {
            using (var db = new DbDortabex())
            {
                // An id outside the user's requests returns null.
                return SolicitudesDelUsuario(db.Solicitud, user).SelectMany(x => x.EstudioDocumento).Where(it => it.id_estudio_documento == id)
                    .FirstOrDefault();
            }
        }

        // Las solicitudes que el usuario puede ver: del cliente, del médico o del paciente.
        private static IQueryable<Solicitud> SolicitudesDelUsuario(IQueryable<Solicitud> query, User user)
        {
            // Any type other than C or M falls through to the patient match.
            if (user.type == "C")
            {
                query = query.Where(x => x.fk_cliente == user.idUser);
            }
            else if (user.type == "M")
            {
                query = query.Where(x => x.fk_medico == user.idUser);
            }
            else
            {
                query = query.Where(x => x.Paciente.codigo_paciente == user.idUser);
            }
            return query;
        }
    }
}
