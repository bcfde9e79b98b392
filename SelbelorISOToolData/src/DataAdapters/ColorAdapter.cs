/*
 * Mirrors the Colors table in a DataTable kept for the adapter's lifetime. FillAdapters loads rows
 * into that table and derives insert, update and delete commands. Save writes pending changes back
 * on a new connection, and Load copies each row into a Color held in a static dictionary shared by
 * all instances. Save needs FillAdapters to have run, since it only binds a connection to the
 * commands built there. The constructor fills and saves but leaves the dictionary empty until
 * Load.
 */
using System;
using System.Data;
using System.Data.Common;

using Selbelor.ISOTool.Model;
using Selbelor.ISOTool.Model.DataObjects;

namespace Selbelor.ISOTool.Data.DataAdapters
{
    public class ColorAdapter
    {
        private DbConnection connection;
        DbDataAdapter colorEntriesAdapter;

        /// <summary>
        /// Reused across fills, so unsaved added rows survive a refill.
        /// </summary>
        private DataTable colorsTable;

        /// <summary>
        /// Static and shared. Every new ColorAdapter replaces it with an empty dictionary.
        /// </summary>
        public static ISOToolDictionary<Color> Colors { get; private set; }

        public ColorAdapter()
        {
           colorsTable = new DataTable();
           colorsTable.TableName = "Colors";

            LogClass.Instance.Debug("Entering the ColorAdapter Constructor!");
            Colors = new ISOToolDictionary<Color>();
            Colors.AddEvent += Colors_AddEvent;

            colorEntriesAdapter = DataBaseProvider.CreateDataAdapter();

            FillAdapters();
            // Nothing has changed since the fill, so this Update writes nothing.
            Save();
        }

        void Colors_AddEvent(object sender, ISOToolDictionaryEventArgs eventArgs)
        {
            LogClass.Instance.Debug("Entering the Colors_AddEvent method!");
        }

        public void Save()
        {
            LogClass.Instance.Debug("Entering the Save() method in ColorAdapter!");
            connection = DataBaseProvider.CreateDbConnection();
            connection.Open();

            // These commands are null until FillAdapters has built them. Each is rebound here,
            // because the connection it was built with has been disposed.
            colorEntriesAdapter.InsertCommand.Connection = connection;
            colorEntriesAdapter.UpdateCommand.Connection = connection;
            colorEntriesAdapter.DeleteCommand.Connection = connection;
            
            try
            {
                // Applies each pending row change. Updates and deletes match rows on the primary
                // key only, because of OverwriteChanges.
                colorEntriesAdapter.Update(colorsTable);
                // Without this, the next Save would send the same changes again. If Update throws,
                // this step is skipped.
                colorsTable.AcceptChanges();
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
        }

        public void Load()
        {
            LogClass.Instance.Debug("Entering the Load() method in ColorAdapter!");
            FillAdapters();
            // Neither the table nor the dictionary is cleared, so repeated calls merge rows by key
            // and add the same dictionary keys again.
            LoadColors();
        }

        public void New()
        {
            colorsTable.BeginLoadData();
            // Adds a row with every column at its default. No ID or other value is assigned here.
            colorsTable.Rows.Add();
            colorsTable.EndLoadData();
        }

        private void FillAdapters()
        {
            LogClass.Instance.Debug("Entering the FillAdapters() method in ColorAdapter!");
            // Each fill takes a fresh connection, as Save does, and closes and disposes it.
            connection = DataBaseProvider.CreateDbConnection();
            try
            {                
                connection.Open();
                
                string selectCommand = @"SELECT * FROM ISOToolDB.dbo.Colors";

                colorEntriesAdapter.SelectCommand = DataBaseProvider.CreateCommand(connection);                
                colorEntriesAdapter.SelectCommand.CommandText = selectCommand;
                // Brings in column types, nullability and the primary key, so later fills update
                // matching rows rather than adding copies.
                colorEntriesAdapter.FillSchema(colorsTable, SchemaType.Mapped);
                colorEntriesAdapter.Fill(colorsTable);

                DbCommandBuilder commandBuilder = DataBaseProvider.CreateCommandBuilder();
                commandBuilder.DataAdapter = colorEntriesAdapter;
                commandBuilder.ConflictOption = ConflictOption.OverwriteChanges;
                colorEntriesAdapter.InsertCommand = commandBuilder.GetInsertCommand();
                colorEntriesAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                colorEntriesAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();

            }
            catch (Exception exc)
            {
                LogClass.Instance.Debug("Leaving with error the FillAdapters() method in ColorAdapter! /n", exc.Message);
                // Logs the failure, then rethrows it wrapped in DBEngineException with the
                // original as the inner exception.
                throw new DBEngineException("Could not create ColorAdapter!", exc);
            }
            finally
            {
                // Close is skipped when Open itself failed. The connection is disposed either way.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                connection.Dispose();
                connection = null;
                LogClass.Instance.Debug("Leaving with closing connection in FillAdapters() method ColorAdapter! /n");
            }
        }

        private void LoadColors()
        {
            foreach (DataRow row in colorsTable.Rows)
            {
                Color color = new Color();

                color.Id = (decimal)row["ID_Color"];
                // A DBNull ColorCode or Description makes its cast throw InvalidCastException.
                color.ColorCode = (string)row["ColorCode"];
                color.Description = (string)row["Description"];

                // Keyed by the decimal ID itself rather than by its string form.
                Colors.Add(color.Id, color);
            }
        }                
    }
}
