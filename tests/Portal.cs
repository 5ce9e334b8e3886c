/*
 * Sets up a throwaway SQLite database and a fake HTTP context so controller actions can run inside
 * the test process. The constructor creates a unique temp folder, points the DataDirectory
 * app-domain setting at it, and runs the schema script from the test base directory against a new
 * database file there. Insertar then seeds rows from anonymous objects. Controlador binds each new
 * controller to the one ContextoFalso, so session state set during one call is visible to
 * controllers created later from the same Portal.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using WebAppDortabexPrivados.Controllers;

namespace Tests
{
    // Una base SQLite nueva hecha con el esquema que se publica, y una sesión de navegador falsa
    // que llama a las acciones de los controladores dentro del proceso.
    public class Portal
    {
        /// <summary>
        /// A GUID in the folder name keeps each Portal's database apart from any other Portal in
        /// the same temp directory.
        /// </summary>
        private readonly string carpeta = Path.Combine(Path.GetTempPath(), "dortabex-" + Guid.NewGuid().ToString("N"));

        public ContextoFalso Contexto { get; } = new ContextoFalso();

        public Portal()
        {
            Directory.CreateDirectory(carpeta);
            // DataDirectory is an app-domain-wide setting, so the most recently constructed Portal
            // decides which folder it resolves to.
            AppDomain.CurrentDomain.SetData("DataDirectory", carpeta);
            using (var conexion = Abrir())
            using (var comando = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DbDortabex.sql")), conexion))
            {
                // The whole script file is sent as a single command text.
                comando.ExecuteNonQuery();
            }
        }

        private SQLiteConnection Abrir()
        {
            // Each call opens a fresh connection, and every caller here disposes it with using, so
            // no connection stays open between calls.
            return new SQLiteConnection($"Data Source={carpeta}/DbDortabex.db").OpenAndReturn();
        }

        public void Insertar(string tabla, object fila)
        {
            // Each public property of the row object becomes a column and a parameter of the same
            // name, e.g. new { id_sexo = "F", descripcion = "Femenino" } gives INSERT INTO Sexo
            // (id_sexo, descripcion) VALUES (@id_sexo, @descripcion).
            var columnas = fila.GetType().GetProperties();
            using (var conexion = Abrir())
            using (var comando = new SQLiteCommand($"INSERT INTO {tabla} ({string.Join(", ", columnas.Select(c => c.Name))}) VALUES ({string.Join(", ", columnas.Select(c => "@" + c.Name))})", conexion))
            {
                foreach (var columna in columnas)
                {
                    comando.Parameters.AddWithValue("@" + columna.Name, columna.GetValue(fila));
                }
                comando.ExecuteNonQuery();
            }
        }

        public T Controlador<T>(string query = "") where T : Controller, new()
        {
            // The query is replaced on the shared request before the controller exists, so each
            // call overwrites the previous one; the default empty string gives an empty
            // collection.
            Contexto.PeticionFalsa.Query = HttpUtility.ParseQueryString(query);
            var controlador = new T();
            controlador.ControllerContext = new ControllerContext(Contexto, new RouteData(), controlador);
            return controlador;
        }

        public ActionResult Entrar(string tipo, string id, string password)
        {
            // The user type travels as the Tipo query value and the credentials as Login
            // arguments, e.g. Entrar("M", "M1", "m") calls Login("M1", "m") with Tipo=M.
            return Controlador<HomeController>("Tipo=" + tipo).Login(id, password);
        }

        /// <summary>
        /// Reads a property by reflection, for results typed only as object, such as anonymous
        /// types.
        /// </summary>
        public static object Valor(object objeto, string propiedad)
        {
            return objeto.GetType().GetProperty(propiedad).GetValue(objeto);
        }
    }

    /// <summary>
    /// Session and response are created once per context and so persist across controllers, while
    /// Server builds a new path mapper on every access.
    /// </summary>
    public class ContextoFalso : HttpContextBase
    {
        public readonly PeticionFalsa PeticionFalsa = new PeticionFalsa();
        private readonly SesionFalsa sesion = new SesionFalsa();
        private readonly RespuestaFalsa respuesta = new RespuestaFalsa();

        public override HttpSessionStateBase Session => sesion;
        public override HttpRequestBase Request => PeticionFalsa;
        public override HttpResponseBase Response => respuesta;
        public override HttpServerUtilityBase Server => new ServidorFalso(AppDomain.CurrentDomain.BaseDirectory);
    }

    public class PeticionFalsa : HttpRequestBase
    {
        public NameValueCollection Query = new NameValueCollection();
        public override NameValueCollection QueryString => Query;
        /// <summary>
        /// Requests count as POST unless Metodo is changed.
        /// </summary>
        public string Metodo = "POST";
        public override string HttpMethod => Metodo;
    }

    public class SesionFalsa : HttpSessionStateBase
    {
        private readonly Dictionary<string, object> valores = new Dictionary<string, object>();

        public override object this[string name]
        {
            // A missing key reads as null instead of throwing.
            get { return valores.TryGetValue(name, out object valor) ? valor : null; }
            set { valores[name] = value; }
        }
    }

    public class RespuestaFalsa : HttpResponseBase
    {
        /// <summary>
        /// Everything passed to BinaryWrite accumulates here; Clear and ClearContent truncate it to
        /// zero length, while header clearing and flushing do nothing.
        /// </summary>
        public MemoryStream Cuerpo = new MemoryStream();
        public override string ContentType { get; set; }
        public override void Clear() => Cuerpo.SetLength(0);
        public override void ClearContent() => Cuerpo.SetLength(0);
        public override void ClearHeaders() { }
        public override void BinaryWrite(byte[] buffer) => Cuerpo.Write(buffer, 0, buffer.Length);
        public override void Flush() { }
    }

    public class ServidorFalso : HttpServerUtilityBase
    {
        private readonly string raiz;
        public ServidorFalso(string raiz) { this.raiz = raiz; }
        /// <summary>
        /// Leading ~ and / characters are stripped before combining, so "~/a/b.txt" gives the root
        /// combined with a/b.txt.
        /// </summary>
        public override string MapPath(string path) => Path.Combine(raiz, path.TrimStart('~', '/'));
    }
}
