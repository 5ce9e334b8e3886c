/*
 * Entity for a location with description, detail, notes, filter, printer and active columns. It
 * links to many patients, requests and appointments. SolicitudADO includes it with each request
 * and shows its descripcion as the order's ubicacion.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.Spatial;

    public class Ubicacion
    {
        /// <summary>
        /// Fills all three collections with empty HashSets, so items can be added to a new instance
        /// without null checks.
        /// </summary>
        public Ubicacion()
        {
            Paciente = new HashSet<Paciente>();
            Solicitud = new HashSet<Solicitud>();
            Cita = new HashSet<Cita>();
        }

        public string id_ubicacion { get; set; }

        public string descripcion { get; set; }

        public string detalle { get; set; }

        public string notas { get; set; }

        public string filtro { get; set; }

        public string impresora { get; set; }

        /// <summary>
        /// Nullable, so a location can be neither active nor inactive.
        /// </summary>
        public bool? activo { get; set; }

        public string usuario_alta { get; set; }

        public DateTime? fecha_alta { get; set; }

        public string usuario_modifico { get; set; }

        public DateTime? fecha_modifico { get; set; }

        public byte[] timestamp { get; set; }

        public int? tipo_ubicacion { get; set; }

        public virtual ICollection<Paciente> Paciente { get; set; }

        public virtual ICollection<Solicitud> Solicitud { get; set; }

        public virtual ICollection<Cita> Cita { get; set; }
    }
}
