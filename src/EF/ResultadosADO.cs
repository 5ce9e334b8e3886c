/*
 * Builds a per-test history of validated results for one patient and one study description. The
 * patient id and the matching study ids are looked up first, and the database query is then built
 * from them plus optional date bounds. The rows are pulled into memory and grouped so that each
 * ListadoResultados holds one test's values, newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using WebAppDortabexPrivados.Classes;
using WebAppDortabexPrivados.Models;

namespace WebAppDortabexPrivados.EF
{
    public class ResultadosADO
    {
        public static List<ListadoResultados> GetListado(User user, FiltroSolicitudes filtro)
        {
            using (var db = new DbDortabex())
            {
                // FirstOrDefault yields 0 when no patient has this code. The next check treats 0
                // as not found and returns an empty list instead of null, so no result query runs.
                var idPaciente = db.Paciente.Where(x => x.codigo_paciente == filtro.expediente).Select(x => x.id_paciente).FirstOrDefault();
                if (idPaciente == 0)
                {
                    return new List<ListadoResultados>();
                }
                // Several studies can share a description, so every matching id is kept. If none
                // match, the Contains filter below matches nothing and the list comes back empty.
                var estudios = db.Estudio.Where(x => x.descripcion == filtro.estudio).Select(x => x.id_estudio).ToArray();

                var results = db.Resultados
                    .Where(x => x.resultado_validado == true)
                    .Where(x => x.Solicitud.fk_paciente == idPaciente)
                    .Where(x => estudios.Contains(x.fk_estudio));

                // The two date bounds are inclusive and independent. With only fecha_inicio set,
                // every validated result from that moment on is kept.
                if (filtro.fecha_inicio.HasValue)
                {
                    results = results.Where(x => x.fecha_validacion >= filtro.fecha_inicio);
                }
                if (filtro.fecha_fin.HasValue)
                {
                    results = results.Where(x => x.fecha_validacion <= filtro.fecha_fin);
                }

                // ToList runs the query here, so the grouping below happens in memory. A resultado
                // of " 12.5 " gives "12.5", while a null or blank resultado falls back to the
                // trimmed resultado_texto.
                var query = results
                    .Select(x => new
                    {
                        id_paciente = x.Solicitud.Paciente.codigo_paciente,
                        nombre_paciente = x.Solicitud.Paciente.nombre + " " +
                                          x.Solicitud.Paciente.apellido_paterno + " " +
                                          x.Solicitud.Paciente.apellido_materno,
                        id_estudio = x.Estudio.id_estudio,
                        nombre_estudio = x.Estudio.descripcion,
                        id_prueba = x.Parametro.codigo_parametro,
                        nombre_prueba = x.Parametro.descripcion,
                        resultados = (x.resultado ?? "").Trim() != "" ? (x.resultado ?? "").Trim() : x.resultado_texto.Trim(),
                        fecha = x.fecha_validacion,
                    })
                    .ToList();

                // Each group is one study, patient and test, and its names come from the group's
                // first row. Blank values are dropped from the history, so a group can end with an
                // empty array. Groups whose test name is blank are removed.
                var listado = query.GroupBy(x => new 
                {
                    id_estudio = x.id_estudio, 
                    id_paciente = x.id_paciente,
                    id_prueba = x.id_prueba 
                }).Select(x => new ListadoResultados
                {
                    id_estudio = x.Key.id_estudio,
                    id_prueba = x.Key.id_prueba,
                    id_paciente = x.Key.id_paciente,
                    nombre_estudio = x.FirstOrDefault().nombre_estudio,
                    nombre_paciente = x.FirstOrDefault().nombre_paciente,
                    nombre_prueba = x.FirstOrDefault().nombre_prueba,
                    resultados = x
                                .Where(z => !String.IsNullOrWhiteSpace(z.resultados))
                                .Select(z => new HistoriaResultado
                                {
                                    fecha = z.fecha,
                                    resultado = z.resultados,
                                })
                                .OrderByDescending(z => z.fecha)
                                .ToArray()
                })
                .Where(x=>!String.IsNullOrWhiteSpace(x.nombre_prueba))
                .ToList();

                return listado;
            }
        }
    }
}
