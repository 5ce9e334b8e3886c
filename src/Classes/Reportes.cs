/*
 * Loads a Crystal Reports file, merges a caller's record selection formula with the one saved in
 * the report, and points the report and its subreports at the server, database and login taken
 * from the REPORTES connection string. GetReporte is the entry point and calls SetConexion once
 * the formula is set. SetConexion calls itself for each subreport it finds in the report's
 * sections, so nested subreports get the same connection. A missing report file gives null instead
 * of a report.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;


namespace WebAppDortabexPrivados.Classes
{
    public static class Reportes
    {

        /// <summary>
        /// The connection string is read on every call. If there is no REPORTES entry, connSettings
        /// is null and the builder line throws.
        /// </summary>
        private static void SetConexion(ReportDocument reporte)
        {
            //Dependiendo del archivo de configuracion, se cambia el servidor y la base a usar en tiempo de ejecución
            ConnectionStringSettings connSettings = ConfigurationManager.ConnectionStrings["REPORTES"];

            SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder(connSettings.ConnectionString);

            string serverName = connBuilder.DataSource;
            string dbName = connBuilder.InitialCatalog;

            string user = connBuilder.UserID,
                    pwd = connBuilder.Password;

            reporte.SetDatabaseLogon(user, pwd, serverName, dbName);

            // Each table's LogOnInfo is taken, edited and passed back through ApplyLogOnInfo, so
            // every table uses the configured server and credentials, not the ones saved in the
            // file.
            foreach (CrystalDecisions.CrystalReports.Engine.Table crTable in reporte.Database.Tables)
            {
                TableLogOnInfo tableLogOnInfo = crTable.LogOnInfo;
                tableLogOnInfo.ConnectionInfo.ServerName = serverName;
                tableLogOnInfo.ConnectionInfo.DatabaseName = dbName;
                tableLogOnInfo.ConnectionInfo.UserID = user;
                tableLogOnInfo.ConnectionInfo.Password = pwd;
                crTable.ApplyLogOnInfo(tableLogOnInfo);
            }

            // Soporte a subreportes...
            foreach (Section crSection in reporte.ReportDefinition.Sections)
            {
                foreach (ReportObject crReportObject in crSection.ReportObjects)
                {
                    if (crReportObject.Kind == ReportObjectKind.SubreportObject)
                    {
                        SubreportObject crSubreportObject = crReportObject as SubreportObject;
                        // Each subreport is opened by name and run through this same method, so
                        // subreports nested at any depth are also reconnected.
                        SetConexion(crSubreportObject.OpenSubreport(crSubreportObject.SubreportName));
                        
                    }
                }
            }

        }

        public static ReportDocument GetReporte(string ruta, string formula = null)
        {
            ReportDocument reporte = null;

            if (File.Exists(ruta))
            {
                reporte = new ReportDocument();
                reporte.Load(ruta);

                // Example: with formula "{A} = '1'" and a saved formula "{B} > 0", the result is
                // "{A} = '1' and {B} > 0". A blank saved formula gives formula as passed, even
                // null. A blank formula keeps the saved one.
                string formulaFinal = String.IsNullOrWhiteSpace(reporte.RecordSelectionFormula)
                                    ? formula
                                    : (String.IsNullOrWhiteSpace(formula)
                                        ? reporte.RecordSelectionFormula
                                        : $"{formula} and {reporte.RecordSelectionFormula}");

                reporte.RecordSelectionFormula = formulaFinal;

                SetConexion(reporte);
            }

            return reporte;
        }

        
    }
}
