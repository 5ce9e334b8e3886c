// Stand-in for the Crystal Reports engine, a renderer that can't be had on these machines.
// It keeps only the types and members the portal calls: a ReportDocument that remembers its
// file, selection formula and logon, and exports them as a small one-page PDF. It reads no
// report design and renders no data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType { PortableDocFormat }

    public enum ReportObjectKind { SubreportObject }

    public class ConnectionInfo
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
    }

    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    public class Table
    {
        public TableLogOnInfo LogOnInfo { get; private set; } = new TableLogOnInfo();

        public void ApplyLogOnInfo(TableLogOnInfo info)
        {
            LogOnInfo = info;
        }
    }

    public class Database
    {
        /// <summary>
        /// Stays empty in this stub, whereas Crystal Reports fills Tables from the loaded report,
        /// so code that walks it to apply logon info does nothing here.
        /// </summary>
        public List<Table> Tables { get; } = new List<Table>();
    }

    public class ReportObject
    {
        public ReportObjectKind Kind { get; protected set; }
    }

    public class SubreportObject : ReportObject
    {
        public SubreportObject()
        {
            Kind = ReportObjectKind.SubreportObject;
        }

        public string SubreportName { get; set; }

        public ReportDocument OpenSubreport(string name)
        {
            // Ignores name and returns a blank document, unlike Crystal Reports, which opens the
            // named subreport of the loaded report.
            return new ReportDocument();
        }
    }

    public class Section
    {
        public List<ReportObject> ReportObjects { get; } = new List<ReportObject>();
    }

    public class ReportDefinition
    {
        /// <summary>
        /// Never filled here, unlike the real report's sections, so no subreport object is ever
        /// found.
        /// </summary>
        public List<Section> Sections { get; } = new List<Section>();
    }

    public class ReportDocument : IDisposable
    {
        private string archivo;
        private ConnectionInfo logon = new ConnectionInfo();

        public string RecordSelectionFormula { get; set; } = "";
        public Database Database { get; } = new Database();
        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();

        public void Load(string ruta)
        {
            if (!File.Exists(ruta))
            {
                throw new FileNotFoundException("No se encontró el reporte", ruta);
            }
            archivo = ruta;
        }

        public void SetDatabaseLogon(string user, string password, string server, string database)
        {
            logon = new ConnectionInfo { UserID = user, Password = password, ServerName = server, DatabaseName = database };
        }

        public void ExportToDisk(ExportFormatType formato, string ruta)
        {
            var texto = new StringBuilder("BT /F1 12 Tf 50 750 Td 16 TL");
            foreach (var linea in new[] {
                "Reporte: " + Path.GetFileName(archivo),
                "Formula: " + RecordSelectionFormula,
                "Servidor: " + logon.ServerName,
                "Base de datos: " + logon.DatabaseName })
            {
                texto.Append(" (").Append(linea.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*");
            }
            texto.Append(" ET");

            var objetos = new[] {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
                $"<< /Length {texto.Length} >>\nstream\n{texto}\nendstream" };

            var pdf = new StringBuilder("%PDF-1.4\n");
            var posiciones = new List<int>();
            for (int i = 0; i < objetos.Length; i++)
            {
                posiciones.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objetos[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append($"xref\n0 {objetos.Length + 1}\n0000000000 65535 f \n");
            foreach (var posicion in posiciones)
            {
                pdf.Append(posicion.ToString("D10")).Append(" 00000 n \n");
            }
            pdf.Append($"trailer\n<< /Size {objetos.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");

            File.WriteAllBytes(ruta, Encoding.GetEncoding(1252).GetBytes(pdf.ToString()));
        }

        /// <summary>
        /// Empty in this stub; the real ReportDocument releases its engine resources when disposed.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
