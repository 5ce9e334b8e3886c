/*
 * EF6 context over an existing schema: the static constructor turns off database initialization,
 * and the connection string is read by name from config. OnModelCreating keeps singular table
 * names and sets every key by hand, because the id_ columns don't follow EF's Id naming
 * convention. It then declares the foreign keys. Every relationship is optional, with Solicitud
 * and Pago owning collections of child rows keyed by fk_solicitud or fk_pago.
 */
namespace WebAppDortabexPrivados.EF
{
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;

    public class DbDortabex : DbContext
    {
        static DbDortabex()
        {
            // With a null initializer, EF never creates, migrates or checks the database, so a
            // class that disagrees with its table fails only once a query runs.
            Database.SetInitializer<DbDortabex>(null);
        }

        public DbDortabex()
            : base("name=DbDortabex")
        {
        }

        /// <summary>
        /// Nine sets are exposed; Cita, Pago, Parametro, Sexo, SolicitudEstudios and Ubicacion
        /// enter the model only through the Entity calls below and through navigations.
        /// </summary>
        public virtual DbSet<Cliente> Cliente { get; set; }
        public virtual DbSet<Medico> Medico { get; set; }
        public virtual DbSet<Paciente> Paciente { get; set; }
        public virtual DbSet<Estudio> Estudio { get; set; }
        public virtual DbSet<EstudioDocumento> EstudioDocumento { get; set; }
        public virtual DbSet<Resultados> Resultados { get; set; }
        public virtual DbSet<Solicitud> Solicitud { get; set; }
        public virtual DbSet<TransaccionMonedero> TransaccionMonedero { get; set; }
        public virtual DbSet<PagoDetallesME> PagoDetallesME { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this, EF would map Cliente to a pluralized table such as Clientes.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            // EF treats single int keys such as Paciente.id_paciente and id_estudio_documento as
            // store-generated identity columns; the string keys are not generated.
            modelBuilder.Entity<Cita>().HasKey(x => x.id_cita);
            modelBuilder.Entity<Cliente>().HasKey(x => x.id_cliente);
            modelBuilder.Entity<Estudio>().HasKey(x => x.id_estudio);
            modelBuilder.Entity<EstudioDocumento>().HasKey(x => x.id_estudio_documento);
            modelBuilder.Entity<Medico>().HasKey(x => x.id_medico);
            modelBuilder.Entity<Paciente>().HasKey(x => x.id_paciente);
            modelBuilder.Entity<Pago>().HasKey(x => x.id_pago);
            modelBuilder.Entity<PagoDetallesME>().HasKey(x => x.id_pago_transaccion);
            modelBuilder.Entity<Parametro>().HasKey(x => x.id_parametro);
            modelBuilder.Entity<Resultados>().HasKey(x => x.id_resultado);
            modelBuilder.Entity<Sexo>().HasKey(x => x.id_sexo);
            modelBuilder.Entity<Solicitud>().HasKey(x => x.id_solicitud);
            modelBuilder.Entity<SolicitudEstudios>().HasKey(x => x.id_solicitud_estudio);
            modelBuilder.Entity<TransaccionMonedero>().HasKey(x => x.id_transaccion_monedero);
            modelBuilder.Entity<Ubicacion>().HasKey(x => x.id_ubicacion);

            var solicitud = modelBuilder.Entity<Solicitud>();
            // An empty WithMany() makes the link one-way, so Cliente, Medico and Paciente carry no
            // collection of their Solicitud rows.
            solicitud.HasOptional(x => x.Cliente).WithMany().HasForeignKey(x => x.fk_cliente);
            solicitud.HasOptional(x => x.Medico).WithMany().HasForeignKey(x => x.fk_medico);
            solicitud.HasOptional(x => x.Paciente).WithMany().HasForeignKey(x => x.fk_paciente);
            solicitud.HasOptional(x => x.Sexo).WithMany(x => x.Solicitud).HasForeignKey(x => x.fk_sexo_paciente);
            solicitud.HasOptional(x => x.Ubicacion).WithMany(x => x.Solicitud).HasForeignKey(x => x.fk_ubicacion);
            solicitud.HasOptional(x => x.Cita).WithMany().HasForeignKey(x => x.fk_cita);
            solicitud.HasMany(x => x.SolicitudEstudios).WithOptional(x => x.Solicitud).HasForeignKey(x => x.fk_solicitud);
            solicitud.HasMany(x => x.Resultados).WithOptional(x => x.Solicitud).HasForeignKey(x => x.fk_solicitud);
            solicitud.HasMany(x => x.TransaccionMonedero).WithOptional(x => x.Solicitud).HasForeignKey(x => x.fk_solicitud);
            solicitud.HasMany(x => x.Pago).WithOptional(x => x.Solicitud).HasForeignKey(x => x.fk_solicitud);
            // EstudioDocumento has no navigation back, so a document reaches its Solicitud only
            // through the fk_solicitud string.
            solicitud.HasMany(x => x.EstudioDocumento).WithOptional().HasForeignKey(x => x.fk_solicitud);

            var pago = modelBuilder.Entity<Pago>();
            pago.HasOptional(x => x.Cliente).WithMany().HasForeignKey(x => x.fk_cliente);
            pago.HasOptional(x => x.Paciente).WithMany().HasForeignKey(x => x.fk_paciente);
            pago.HasOptional(x => x.Cita).WithMany().HasForeignKey(x => x.fk_cita);
            // PagoDetallesME has two parents, Pago through fk_pago and TransaccionMonedero through
            // fk_transaccion_monedero, so one row ties a Pago to a TransaccionMonedero.
            pago.HasMany(x => x.PagoDetallesME).WithOptional(x => x.Pago).HasForeignKey(x => x.fk_pago);
            pago.HasMany(x => x.TransaccionMonedero).WithOptional(x => x.Pago).HasForeignKey(x => x.fk_pago);

            var transaccion = modelBuilder.Entity<TransaccionMonedero>();
            transaccion.HasOptional(x => x.Paciente).WithMany().HasForeignKey(x => x.fk_paciente);
            transaccion.HasOptional(x => x.Cita).WithMany().HasForeignKey(x => x.fk_cita);
            transaccion.HasMany(x => x.PagoDetallesME).WithOptional(x => x.TransaccionMonedero).HasForeignKey(x => x.fk_transaccion_monedero);

            var parametro = modelBuilder.Entity<Parametro>();
            parametro.HasOptional(x => x.Estudio).WithMany().HasForeignKey(x => x.fk_estudio);
            parametro.HasMany(x => x.Resultados).WithOptional(x => x.Parametro).HasForeignKey(x => x.fk_parametro);

            // Resultados carries its own fk_estudio besides its Parametro, so a result's study can
            // differ from the study of its parameter.
            modelBuilder.Entity<Resultados>().HasOptional(x => x.Estudio).WithMany().HasForeignKey(x => x.fk_estudio);
            modelBuilder.Entity<SolicitudEstudios>().HasOptional(x => x.Estudio).WithMany().HasForeignKey(x => x.fk_estudio);

            var sexo = modelBuilder.Entity<Sexo>();
            // Paciente and Cita have no Sexo or Ubicacion navigations; these links rest on their
            // plain fk_sexo and fk_ubicacion strings.
            sexo.HasMany(x => x.Paciente).WithOptional().HasForeignKey(x => x.fk_sexo);
            sexo.HasMany(x => x.Cita).WithOptional().HasForeignKey(x => x.fk_sexo);

            var ubicacion = modelBuilder.Entity<Ubicacion>();
            ubicacion.HasMany(x => x.Paciente).WithOptional().HasForeignKey(x => x.fk_ubicacion);
            ubicacion.HasMany(x => x.Cita).WithOptional().HasForeignKey(x => x.fk_ubicacion);
        }
    }
}
