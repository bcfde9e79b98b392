using System.Data.Common;
using Npgsql;

namespace Selbelor.ISOTool.Tests
{
    /// <summary>
    /// The test database isotooldb, as App.config names it, reached straight through Npgsql.
    /// </summary>
    public static class Database
    {
        private const string ConnectionString = "Host=localhost;Database=isotooldb;Username=isotool;Password=isotool";

        static Database()
        {
            // The host's part: the library takes the provider from DbProviderFactories.
            DbProviderFactories.RegisterFactory("Npgsql", NpgsqlFactory.Instance);
        }

        /// <summary>
        /// Empties every table, so each test starts from the same state.
        /// </summary>
        public static void Reset()
        {
            Execute("TRUNCATE dbo.BulkMaterial, dbo.Classification, dbo.Colors, dbo.Estimates, dbo.Projects");
        }

        public static long Count(string table)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand("SELECT count(*) FROM dbo." + table, connection))
            {
                connection.Open();
                return (long)command.ExecuteScalar();
            }
        }

        public static void Execute(string sql, params object[] values)
        {
            using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString))
            using (NpgsqlCommand command = new NpgsqlCommand(sql, connection))
            {
                foreach (object value in values)
                {
                    command.Parameters.Add(new NpgsqlParameter { Value = value });
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
        }
    }
}
