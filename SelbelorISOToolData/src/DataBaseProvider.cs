/*
 * Central factory for the database objects the adapters use. The static constructor reads the
 * provider name from the DBEngineSection of the executable's configuration and looks up the
 * matching DbProviderFactory. Every connection, command, data adapter and command builder then
 * comes from that factory. A connection gets the first configured connection string whose provider
 * name matches. As with any type initializer, a failure in the static constructor surfaces as
 * TypeInitializationException on first use of the class.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.Common;

using Selbelor.DBEngine.Configuration;

namespace Selbelor.ISOTool.Data
{
    public static class DataBaseProvider
    {   
        public static string ProviderName { get; private set; }
        public static DbProviderFactory Factory { get; private set; }

        static DataBaseProvider()
        {
            try
            {
                // Opens the application's own configuration file, not any user-level settings.
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);                
                // GetSection returns null when the section is absent, and the next line then
                // throws.
                DBEngineSection engineSection = (DBEngineSection)config.GetSection("DBEngineSection");

                ProviderName = engineSection.ProviderName;
                // Throws ArgumentException when no provider is registered under this invariant
                // name.
                Factory = DbProviderFactories.GetFactory(ProviderName);
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }                        

        public static DbConnection CreateDbConnection()
        {
            // Yields null when no connection string matches, and the overload below then returns a
            // null connection.
            string connectionString = GetConnectionStringByProvider(ProviderName);            
            return CreateDbConnection(connectionString);
        }

        public static DbDataAdapter CreateDataAdapter()
        {

            return Factory.CreateDataAdapter();
        }

        public static DbCommand CreateCommand()
        {
            return Factory.CreateCommand();
        }

        /// <summary>
        /// Bound to the given connection but with no command text yet.
        /// </summary>
        public static DbCommand CreateCommand(DbConnection connection)
        {
            DbCommand command = Factory.CreateCommand();
            command.Connection = connection;
            return command;
        }

        /// <summary>
        /// Retrieves the provider factory classes registered on the machine.
        /// </summary>
        /// <returns>Provider facory classes.</returns>
        public static DataTable GetProviderFactoryClasses()
        { 
            // Get the Providers in the machine.config or application config.
            DataTable data = DbProviderFactories.GetFactoryClasses();
      
            // Display each row and column value.
            foreach (DataRow dataRow in data.Rows)
            {
                foreach (DataColumn dataColumn in data.Columns)
                {
                    Console.WriteLine(dataRow[dataColumn]);
                }
            }
            return data;
        }

        private static string GetConnectionStringByProvider(string providerName)
        {
            string returnValue = null;

            ConnectionStringSettingsCollection settings =
                ConfigurationManager.ConnectionStrings;

            if (settings != null)
            {
                // Scans in configuration order, including entries inherited from machine.config,
                // and stops at the first exact, case-sensitive match.
                foreach (ConnectionStringSettings cs in settings)
                {
                    if (cs.ProviderName == providerName)
                    {
                        returnValue = cs.ConnectionString;
                        break;
                    }
                }
            }
            return returnValue;
        }

        private static DbConnection CreateDbConnection(string connectionString)
        {            
            DbConnection connection = null;
            // A null connection string skips creation and returns null.
            if(connectionString != null)
            {
                try
                {                                   
                    connection = Factory.CreateConnection();                                        
                    connection.ConnectionString = connectionString;
                }
                catch(Exception exc)
                {
                    if (connection != null)
                    {
                        connection = null;
                    }
                    // Wraps provider failures, keeping the original as the inner exception.
                    throw new DBEngineException("Could not create connection object!", exc);
                }
            }
            return connection;                    
        }

        public static DbCommandBuilder CreateCommandBuilder()
        {            
            return Factory.CreateCommandBuilder();
        }        
    }
}
