/*
 * Mirrors the Estimates table. FillAdapters reads the table into a new DataSet and derives insert,
 * update and delete commands from the select. Save writes pending row changes back over its own
 * connection, and Load wraps each row's ID in an Estimate held in a static dictionary shared by
 * all instances. Save relies on FillAdapters having built the commands. Only the ID is copied into
 * each Estimate, and the other columns stay in the DataSet. The constructor fills and saves but
 * does not populate the dictionary.
 */
using System;
using System.Data;
using System.Data.Common;
using Selbelor.ISOTool.Model;
using Selbelor.ISOTool.Model.DataObjects;
using Selbelor.ISOTool.Data;

namespace Selbelor.ISOTool.Data.DataAdapters
{
    public class EstimatesAdapter
    {
        private DbConnection connection;
        DbDataAdapter estimatesEntriesAdapter;

        /// <summary>
        /// Static, shared by all instances, and replaced with an empty dictionary by every
        /// constructor call.
        /// </summary>
        public static ISOToolDictionary<Estimate> Estimates { get; private set; }
        /// <summary>
        /// Replaced on every FillAdapters call, so any unsaved rows from New are lost when Load
        /// runs.
        /// </summary>
        DataSet estimatesDataSet = new DataSet();

        public EstimatesAdapter()
        {
            LogClass.Instance.Debug("Entering the EstimatesAdapter Constructor!");
            Estimates = new ISOToolDictionary<Estimate>();
            Estimates.AddEvent += Estimates_AddEvent;

            estimatesEntriesAdapter = DataBaseProvider.CreateDataAdapter();
            FillAdapters();
            // All rows are unchanged right after the fill, so nothing is written.
            Save();
        }

        void Estimates_AddEvent(object sender, ISOToolDictionaryEventArgs eventArgs)
        {
            LogClass.Instance.Debug("Entering the Estimates_AddEvent method!");
        }

        public void Save()
        {
            LogClass.Instance.Debug("Entering the Save() method in EstimatesAdapter!");
            connection = DataBaseProvider.CreateDbConnection();
            connection.Open();
            
            // Valid only after FillAdapters has created these commands. Each is given this fresh
            // connection, because the earlier one was disposed.
            estimatesEntriesAdapter.InsertCommand.Connection = connection;
            estimatesEntriesAdapter.UpdateCommand.Connection = connection;
            estimatesEntriesAdapter.DeleteCommand.Connection = connection;
            
            try
            {
                // Issues one statement per added, modified or deleted row. Under OverwriteChanges,
                // updates and deletes are matched by primary key only.
                estimatesEntriesAdapter.Update(estimatesDataSet);
                // Marks rows as unchanged so they are not resent. This step is skipped when Update
                // throws.
                estimatesDataSet.AcceptChanges();
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
        }

        public void Load()
        {
            LogClass.Instance.Debug("Entering the Load() method in EstimatesAdapter!");
            FillAdapters();
            // The dictionary is not cleared, so a second Load adds the same keys again.
            LoadEstimates();
        }

        public void New()
        {
            // The DataSet has a table only after FillAdapters has run.
            DataTable dataTable = estimatesDataSet.Tables[0];
            // Constraints are checked again only at EndLoadData, so the ID can be assigned after
            // the row is added. A duplicate key throws there.
            dataTable.BeginLoadData();
            DataRow newRow = dataTable.Rows.Add();
            // One more than the highest ID, or 1 in an empty table. The row just added has no ID
            // yet, so MAX skips it. All other columns stay at their defaults.
            newRow["ID_Estimate"] = dataTable.Compute("MAX(ID_Estimate)", null) is decimal highestId ? highestId + 1 : 1;
            dataTable.EndLoadData();
        }

        private void FillAdapters()
        {
            LogClass.Instance.Debug("Entering the FillAdapters() method in EstimatesAdapter!");
            // Each fill takes a fresh connection, as Save does, and closes and disposes it.
            connection = DataBaseProvider.CreateDbConnection();
            try
            {
                connection.Open();

                // Selecting every column lets the builder find the key columns for its UPDATE and
                // DELETE.
                string selectCommand = @"SELECT * FROM ISOToolDB.dbo.Estimates";

                estimatesDataSet = new DataSet();
                estimatesEntriesAdapter.SelectCommand = DataBaseProvider.CreateCommand(connection);
                estimatesEntriesAdapter.SelectCommand.CommandText = selectCommand;
                // Adds column types, nullability and the primary key before the data is loaded.
                estimatesEntriesAdapter.FillSchema(estimatesDataSet, SchemaType.Mapped);
                estimatesEntriesAdapter.Fill(estimatesDataSet);

                // Builds statements from the SelectCommand set above.
                DbCommandBuilder commandBuilder = DataBaseProvider.CreateCommandBuilder();
                commandBuilder.DataAdapter = estimatesEntriesAdapter;
                commandBuilder.ConflictOption = ConflictOption.OverwriteChanges;
                estimatesEntriesAdapter.InsertCommand = commandBuilder.GetInsertCommand();
                estimatesEntriesAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                estimatesEntriesAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();

            }
            catch (Exception exc)
            {
                LogClass.Instance.Debug("Leaving with error the FillAdapters() method in EstimatesAdapter! /n", exc.Message);
                // Logs the cause and rethrows it as DBEngineException, keeping the original as the
                // inner exception.
                throw new DBEngineException("Could not create Estimates adapter!", exc);
            }
            finally
            {
                // The connection is closed only if Open succeeded, and it is disposed in every
                // case.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                connection.Dispose();
                connection = null;
                LogClass.Instance.Debug("Leaving with closing connection in FillAdapters() method EstimatesAdapter! /n");
            }
        }

        private void LoadEstimates()
        {
            foreach (DataRow row in estimatesDataSet.Tables[0].Rows)
            {
                Estimate estimate = new Estimate();
                // Throws InvalidCastException if the ID is DBNull.
                estimate.Id = (decimal)row["ID_Estimate"];

                Estimates.Add(estimate.Id.ToString(), estimate);
            }
        }
    }
}
