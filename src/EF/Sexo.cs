/*
 * Entity for a sex catalog row, with creation and modification user and date fields, and
 * collections of the patients, requests and appointments that point to it.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    using System.Collections.Generic;
    
    public partial class Sexo
    {
        /// <summary>
        /// Collections start empty so related rows can be added without a null check. The virtual
        /// navigations let Entity Framework load them lazily.
        /// </summary>
        public Sexo()
        {
            this.Paciente = new HashSet<Paciente>();
            this.Solicitud = new HashSet<Solicitud>();
            this.Cita = new HashSet<Cita>();
        }
    
        public string id_sexo { get; set; }
        public string descripcion { get; set; }
        public Nullable<bool> activo { get; set; }
        public string usuario_alta { get; set; }
        public Nullable<System.DateTime> fecha_alta { get; set; }
        public string usuario_modifico { get; set; }
        public Nullable<System.DateTime> fecha_modifico { get; set; }
        public byte[] timestamp { get; set; }
    
        public virtual ICollection<Paciente> Paciente { get; set; }
        public virtual ICollection<Solicitud> Solicitud { get; set; }
        public virtual ICollection<Cita> Cita { get; set; }
    }
}
