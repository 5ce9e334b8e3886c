/*
 * Entity keyed by id_cliente; Solicitud and Pago reference it through their fk_cliente columns.
 */
namespace WebAppDortabexPrivados.EF
{
    
    public partial class Cliente
    {
        public string id_cliente { get; set; }
        public string razon_social { get; set; }
        public string correo_electronico { get; set; }
        public string contrasena_web { get; set; }
    }
}
