// Replacement for SQL Server: registers SQLite as the EF6 provider. The netstandard build of
// System.Data.SQLite (the one with a Linux native part) does not hand EF6 its provider factory,
// so it is set here. Web.config and the tests' App.config name this class in
// <entityFramework codeConfigurationType="...">.
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Data.SQLite.EF6;

namespace Stubs
{
    public class ConfiguracionSQLite : DbConfiguration
    {
        public ConfiguracionSQLite()
        {
            SetProviderFactory("System.Data.SQLite", SQLiteFactory.Instance);
            SetProviderFactory("System.Data.SQLite.EF6", SQLiteProviderFactory.Instance);
            SetProviderServices("System.Data.SQLite.EF6", (DbProviderServices)SQLiteProviderFactory.Instance.GetService(typeof(DbProviderServices)));
            SetProviderFactoryResolver(new ResolutorSQLite());
        }

        private class ResolutorSQLite : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteProviderFactory.Instance : (DbProviderFactory)DbProviderFactories.GetFactory(connection);
            }
        }
    }
}
