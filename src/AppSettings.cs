/*
 * Reads two boolean switches from appSettings; a missing key, or any value that bool.TryParse
 * rejects, gives false.
 */
using System.Configuration;

namespace WebAppDortabexPrivados
{
    public static class AppSettings
    {
        public static bool SolicitudesPagadas => Leer("SolicitudesPagadas");

        public static bool MostrarSoloValidadas => Leer("MostrarSoloValidadas");

        private static bool Leer(string clave)
        {
            bool.TryParse(ConfigurationManager.AppSettings[clave], out bool valor);
            return valor;
        }
    }
}
