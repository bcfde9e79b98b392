/*
 * Mirrors the BulkMaterial table. FillAdapters reads the table into a new DataSet and builds
 * insert, update and delete commands from the select. Save writes pending row changes back over a
 * short-lived connection, and Load turns the rows into BulkMaterial objects in a static dictionary
 * that all instances share. FillAdapters must run before Save, because Save only attaches a
 * connection to the commands built there. New appends a local row, which reaches the database on
 * the next Save. The constructor fills and saves once but leaves the dictionary empty until Load
 * is called.
 */
using System;
using System.Data;
using System.Data.Common;
using Selbelor.ISOTool.Model;
using Selbelor.ISOTool.Model.DataObjects;
using Selbelor.ISOTool.Data;

namespace Selbelor.ISOTool.Data.DataAdapters
{
    public class BulkMaterialAdapter : IDataBaseAdapter
    {
        private DbConnection connection;
        DbDataAdapter bulkMaterialEntriesAdapter;

        /// <summary>
        /// Static and shared by every instance. Each constructor call replaces it with a new, empty
        /// dictionary, and only Load adds to it.
        /// </summary>
        public static ISOToolDictionary<BulkMaterial> BulkMaterials { get; private set; }
        /// <summary>
        /// FillAdapters swaps in a new DataSet on every call, so rows added by New but not yet
        /// saved are dropped when Load runs.
        /// </summary>
        DataSet bulkMaterialsDataSet = new DataSet();

        public BulkMaterialAdapter()
        {
            LogClass.Instance.Debug("Entering the BulkMaterialAdapter Constructor!");
            BulkMaterials = new ISOToolDictionary<BulkMaterial>();
            BulkMaterials.AddEvent += BulkMaterials_AddEvent;

            bulkMaterialEntriesAdapter = DataBaseProvider.CreateDataAdapter();
            
            FillAdapters();
            // Every row has just come from Fill and is unchanged, so this Update finds nothing to
            // write.
            Save();
        }

        void BulkMaterials_AddEvent(object sender, ISOToolDictionaryEventArgs eventArgs)
        {
            LogClass.Instance.Debug("Entering the BulkMaterials_AddEvent method!");
        }

        public void Save()
        {
            LogClass.Instance.Debug("Entering the Save() method in BulkMaterialAdapter!");
            connection = DataBaseProvider.CreateDbConnection();
            connection.Open();

            // Save depends on FillAdapters having run. These commands are built there, and the
            // connection they were created with is already disposed, so each one gets the
            // connection opened here.
            bulkMaterialEntriesAdapter.InsertCommand.Connection = connection;
            bulkMaterialEntriesAdapter.UpdateCommand.Connection = connection;
            bulkMaterialEntriesAdapter.DeleteCommand.Connection = connection;

            try
            {
                // Sends an INSERT, UPDATE or DELETE for each added, modified or deleted row. Under
                // OverwriteChanges the UPDATE and DELETE match rows by primary key alone, so the
                // last write wins.
                bulkMaterialEntriesAdapter.Update(bulkMaterialsDataSet);
                // Marks all rows unchanged so the next Save does not resend them. If Update
                // throws, this step is skipped and the changes stay pending.
                bulkMaterialsDataSet.AcceptChanges();
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
        }

        public void Load()
        {
            LogClass.Instance.Debug("Entering the Load() method in BulkMaterialAdapter!");
            FillAdapters();
            // The dictionary is not cleared first, so a second Load on the same instance adds the
            // same keys again.
            LoadBulkMaterials();
        }

        public void New()
        {
            // Tables[0] exists only after FillAdapters has filled the DataSet.
            DataTable dataTable = bulkMaterialsDataSet.Tables[0];
            // Constraint checks are off until EndLoadData, which lets the row exist before its ID
            // is set. EndLoadData then throws if the row breaks a constraint, such as a duplicate
            // key.
            dataTable.BeginLoadData();
            DataRow newRow = dataTable.Rows.Add();
            // One more than the highest ID, or 1 in an empty table. The row just added has no ID
            // yet, so MAX skips it.
            newRow["ID_BulkMaterial"] = dataTable.Compute("MAX(ID_BulkMaterial)", null) is decimal highestId ? highestId + 1 : 1;
            // Every new row gets this same fixed name, and the remaining columns keep their
            // defaults.
            newRow["Name"] = "TestP";
            dataTable.EndLoadData();
        }

        private void FillAdapters()
        {
            LogClass.Instance.Debug("Entering the FillAdapters() method in BulkMaterialAdapter!");
            // Each fill takes a fresh connection, as Save does, and closes and disposes it.
            connection = DataBaseProvider.CreateDbConnection();
            try
            {
                connection.Open();

                // Selecting all columns lets the command builder see the key columns it needs to
                // derive the UPDATE and DELETE.
                string selectCommand = @"SELECT * FROM ISOToolDB.dbo.BulkMaterial";

                bulkMaterialsDataSet = new DataSet();
                bulkMaterialEntriesAdapter.SelectCommand = DataBaseProvider.CreateCommand(connection);
                bulkMaterialEntriesAdapter.SelectCommand.CommandText = selectCommand;
                // Copies column types, nullability and the primary key onto the table before Fill
                // loads the rows.
                bulkMaterialEntriesAdapter.FillSchema(bulkMaterialsDataSet, SchemaType.Mapped);
                bulkMaterialEntriesAdapter.Fill(bulkMaterialsDataSet);

                // The builder derives its statements from SelectCommand, so that command must be
                // set first.
                DbCommandBuilder commandBuilder = DataBaseProvider.CreateCommandBuilder();
                commandBuilder.DataAdapter = bulkMaterialEntriesAdapter;
                commandBuilder.ConflictOption = ConflictOption.OverwriteChanges;
                bulkMaterialEntriesAdapter.InsertCommand = commandBuilder.GetInsertCommand();
                bulkMaterialEntriesAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                bulkMaterialEntriesAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();

            }
            catch (Exception exc)
            {
                LogClass.Instance.Debug("Leaving with error the FillAdapters() method in BulkMaterialAdapter! /n", exc.Message);
                // A failure while opening, filling or deriving commands is logged and rethrown
                // wrapped, with the original kept as the inner exception.
                throw new DBEngineException("Could not create BulkMaterial adapter!", exc);
            }
            finally
            {
                // Open may have failed, so Close runs only on a connection that is not already
                // closed. The connection is disposed either way.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                connection.Dispose();
                connection = null;
                LogClass.Instance.Debug("Leaving with closing connection in FillAdapters() method BulkMaterialAdapter! /n");
            }
        }

        private void LoadBulkMaterials()
        {
            foreach (DataRow row in bulkMaterialsDataSet.Tables[0].Rows)
            {
                BulkMaterial bulkMaterial = new BulkMaterial();
                // These casts throw InvalidCastException if a column holds DBNull.
                bulkMaterial.Id = (decimal)row["ID_BulkMaterial"];
                bulkMaterial.Name = (string)row["Name"];

                // Keyed by the string form of the ID.
                BulkMaterials.Add(bulkMaterial.Id.ToString(), bulkMaterial);
            }
        }
    }
}
