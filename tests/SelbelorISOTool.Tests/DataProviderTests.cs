/*
 * Checks DataProvider and DataBaseProvider against the test database, reading what DataProvider
 * logs through an in-memory NLog target. The constructor resets the tables and routes every log
 * level to a fresh target before each test, so each test sees only its own messages.
 */
using System.Data;
using System.Linq;
using NLog;
using NLog.Config;
using NLog.Targets;
using Selbelor.ISOTool.Data;
using Selbelor.ISOTool.Data.DataAdapters;
using Selbelor.ISOTool.DataAccessLayer;
using Xunit;

namespace Selbelor.ISOTool.Tests
{
    public class DataProviderTests
    {
        /// <summary>
        /// A layout of just the message means Logs holds the bare text the asserts compare.
        /// </summary>
        private readonly MemoryTarget log = new MemoryTarget { Layout = "${message}" };

        public DataProviderTests()
        {
            Database.Reset();
            LoggingConfiguration config = new LoggingConfiguration();
            config.AddRuleForAllLevels(log);
            LogManager.Configuration = config;
        }

        [Fact]
        public void LoadAdaptersLogsThatItLeftWithoutErrors()
        {
            DataProvider.LoadAdapters();

            Assert.Contains("Leaving the LoadAdapters method without errors.", log.Logs);
        }

        [Fact]
        public void LoadAdaptersLogsAFailureInsteadOfThrowing()
        {
            // Renaming Estimates away makes loading the adapters fail; the finally block restores
            // the name so later tests find the table.
            Database.Execute("ALTER TABLE dbo.Estimates RENAME TO Estimates_away");
            try
            {
                DataProvider.LoadAdapters();
            }
            finally
            {
                Database.Execute("ALTER TABLE dbo.Estimates_away RENAME TO Estimates");
            }

            Assert.Contains(log.Logs, line => line.StartsWith("Leaving the LoadAdapters method with error"));
            Assert.DoesNotContain("Leaving the LoadAdapters method without errors.", log.Logs);
        }

        [Fact]
        public void LoadProjectLoadsEveryProject()
        {
            Database.Execute("INSERT INTO dbo.Projects VALUES ($1, $2), ($3, $4)", 1m, "Refinery", 2m, "Terminal");

            DataProvider.LoadProject(null);

            // Names are sorted before comparing, so the collection's order does not matter.
            Assert.Equal(new[] { "Refinery", "Terminal" }, ProjectsAdapter.Projects.Values.Select(p => p.Name).OrderBy(n => n));
        }

        [Fact]
        public void GetProviderFactoryClassesListsNpgsql()
        {
            DataTable providers = DataBaseProvider.GetProviderFactoryClasses();

            Assert.Contains(providers.Rows.Cast<DataRow>(), row => (string)row["InvariantName"] == "Npgsql");
        }
    }
}
