/*
 * Mirrors the Classification table in one DataTable that lives as long as the adapter.
 * FillAdapters loads the rows and builds insert, update and delete commands from the select. Save
 * writes pending changes back over a fresh connection, and Load turns the rows into Classification
 * objects in a static dictionary shared by all instances. FillAdapters must run before Save,
 * because Save only reattaches a connection to the commands built there. The constructor fills and
 * saves once but adds nothing to the dictionary.
 */
using System;
using System.Data;
using System.Data.Common;
using Selbelor.ISOTool.Model;
using Selbelor.ISOTool.Model.DataObjects;
namespace Selbelor.ISOTool.Data.DataAdapters
{
    public class ClassificationAdapter : IDataBaseAdapter
    {
        private DbConnection connection;
        private DbDataAdapter classificationEntriesAdapter;
        /// <summary>
        /// Created once and refilled in place, so rows added by New and not yet saved stay in the
        /// table across a later fill.
        /// </summary>
        private DataTable classificationsTable;

        /// <summary>
        /// Static, so every instance shares it. Each constructor call replaces it with a new, empty
        /// dictionary.
        /// </summary>
        public static ISOToolDictionary<Classification> Classifications { get; private set; }

        public ClassificationAdapter()
        {
            classificationsTable = new DataTable();
            classificationsTable.TableName = "Classification";
            LogClass.Instance.Debug("Entering the ClassificationAdapter Constructor!");
            Classifications = new ISOToolDictionary<Classification>();
            Classifications.AddEvent += Classifications_AddEvent;

            classificationEntriesAdapter = DataBaseProvider.CreateDataAdapter();

            FillAdapters();
            // Right after the fill every row is unchanged, so this Update has nothing to send.
            Save();
        }

        void Classifications_AddEvent(object sender, ISOToolDictionaryEventArgs eventArgs)
        {
            LogClass.Instance.Debug("Entering the Classifications_AddEvent method!");
        }

        public void Save()
        {
            LogClass.Instance.Debug("Entering the Save() method in ClassificationAdapter!");
            connection = DataBaseProvider.CreateDbConnection();
            connection.Open();
            
            // These commands exist only after FillAdapters. The connection they were built with is
            // already disposed, so each one is pointed at this new connection.
            classificationEntriesAdapter.InsertCommand.Connection = connection;
            classificationEntriesAdapter.UpdateCommand.Connection = connection;
            classificationEntriesAdapter.DeleteCommand.Connection = connection;
            
            try
            {
                // Writes each added, modified or deleted row. With OverwriteChanges, updates and
                // deletes match rows by primary key only.
                classificationEntriesAdapter.Update(classificationsTable);
                // Clears the pending state so the same changes are not sent twice. This step is
                // skipped if Update throws.
                classificationsTable.AcceptChanges();
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
        }

        public void Load()
        {
            LogClass.Instance.Debug("Entering the Load() method in ClassificationAdapter!");
            // Fill merges database rows into the existing table, refreshing matches by primary
            // key. The dictionary is not cleared either, so repeated Loads add the same keys
            // again.
            FillAdapters();
            LoadClassifications();
        }

        public void New()
        {
            classificationsTable.BeginLoadData();
            // With constraint checks suspended, the row can be added before its ID is filled in.
            // EndLoadData rechecks the constraints and throws on a violation such as a duplicate
            // key.
            DataRow newRow = classificationsTable.Rows.Add();
            
            // One more than the highest ID, or 1 in an empty table. The row just added has no ID
            // yet, so MAX skips it.
            newRow["ID_Classification"] = classificationsTable.Compute("MAX(ID_Classification)", null) is decimal highestId ? highestId + 1 : 1;
            // Each new row gets the same fixed name.
            newRow["Name"] = "TestP";
            classificationsTable.EndLoadData();
        }

        private void FillAdapters()
        {
            LogClass.Instance.Debug("Entering the FillAdapters() method in ClassificationAdapter!");
            // Each fill takes a fresh connection, as Save does, and closes and disposes it.
            connection = DataBaseProvider.CreateDbConnection();
            try
            {
                connection.Open();

                // All columns are selected so the builder can find the key it needs for UPDATE and
                // DELETE.
                string selectCommand = @"SELECT * FROM ISOToolDB.dbo.Classification";
                
                classificationEntriesAdapter.SelectCommand = DataBaseProvider.CreateCommand(connection);                         
                classificationEntriesAdapter.SelectCommand.CommandText = selectCommand;
                // Sets column types, nullability and the primary key. The key lets later fills
                // refresh matching rows instead of duplicating them.
                classificationEntriesAdapter.FillSchema(classificationsTable, SchemaType.Mapped);
                classificationEntriesAdapter.Fill(classificationsTable);

                // Statements are derived from SelectCommand, which is already set above.
                DbCommandBuilder commandBuilder = DataBaseProvider.CreateCommandBuilder();
                commandBuilder.DataAdapter = classificationEntriesAdapter;
                commandBuilder.ConflictOption = ConflictOption.OverwriteChanges;
                classificationEntriesAdapter.InsertCommand = commandBuilder.GetInsertCommand();
                classificationEntriesAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                classificationEntriesAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();

            }
            catch (Exception exc)
            {
                LogClass.Instance.Debug("Leaving with error the FillAdapters() method in ClassificationAdapter! /n", exc.Message);
                // Every failure in this block is logged and rethrown as DBEngineException, with
                // the cause kept as the inner exception.
                throw new DBEngineException("Could not create ClassificationAdapter!", exc);
            }
            finally
            {
                // The connection may never have opened, so it is closed only when needed. It is
                // always disposed, and the field is cleared.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                connection.Dispose();
                connection = null;
                LogClass.Instance.Debug("Leaving with closing connection in FillAdapters() method ClassificationAdapter! /n");
            }
        }

        private void LoadClassifications()
        {
            foreach (DataRow row in classificationsTable.Rows)
            {
                Classification classification = new Classification();

                // A DBNull in either column makes its cast throw InvalidCastException.
                classification.Id = (decimal)row["ID_Classification"];
                classification.Name = (string)row["Name"];

                // Keyed by the string form of the ID.
                Classifications.Add(classification.Id.ToString(), classification);
            }
        }
    }
}
