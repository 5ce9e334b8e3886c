/*
 * Entity keyed by id_cita; DbDortabex links its fk_sexo and fk_ubicacion to Sexo and Ubicacion.
 */
namespace WebAppDortabexPrivados.EF
{
    using System;
    
    public partial class Cita
    {
        public string id_cita { get; set; }
        public string fk_sexo { get; set; }
        public string fk_ubicacion { get; set; }
        public Nullable<decimal> saldo { get; set; }
    }
}
