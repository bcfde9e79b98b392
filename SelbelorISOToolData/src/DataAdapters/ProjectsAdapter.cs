/*
 * Mirrors the Projects table. FillAdapters reads the table into a new DataSet and derives insert,
 * update and delete commands from the select. Save writes pending changes back over a short-lived
 * connection, and Load turns each row into a Project in a static dictionary that every instance
 * shares. Save works only after FillAdapters has built the commands it reconnects. New stages a
 * row locally until the next Save. The constructor fills and saves once, but the dictionary stays
 * empty until Load.
 */
using System;
using System.Data;
using System.Data.Common;
using Selbelor.ISOTool.Model;
using Selbelor.ISOTool.Model.DataObjects;
using Selbelor.ISOTool.Data;

namespace Selbelor.ISOTool.Data.DataAdapters
{
    public class ProjectsAdapter : IDataBaseAdapter
    {
        private DbConnection connection;        
        DbDataAdapter projectsEntriesAdapter;

        /// <summary>
        /// Static and shared. Each new ProjectsAdapter replaces it with an empty dictionary.
        /// </summary>
        public static ISOToolDictionary<Project> Projects { get; private set; }
        /// <summary>
        /// A new DataSet is created on every fill, so rows staged by New and not yet saved
        /// disappear when Load runs.
        /// </summary>
        DataSet projectsDataSet = new DataSet();

        public ProjectsAdapter()
        {
            LogClass.Instance.Debug("Entering the ProjectsAdapter Constructor!");
            Projects = new ISOToolDictionary<Project>();
            Projects.AddEvent += Projects_AddEvent;

            projectsEntriesAdapter = DataBaseProvider.CreateDataAdapter();            
            FillAdapters();
            // Every row was just filled and is unchanged, so Update sends nothing.
            Save();
        }

        void Projects_AddEvent(object sender, ISOToolDictionaryEventArgs e)
        {
            LogClass.Instance.Debug("Entering the Projects_AddEvent method!");
        }

        public void Save()
        {
            LogClass.Instance.Debug("Entering the Save() method in ProjectsAdapter!");
            connection = DataBaseProvider.CreateDbConnection();
            connection.Open();
            
            // These commands come from FillAdapters. The connection they were built with is
            // disposed, so each one is bound to the connection opened here.
            projectsEntriesAdapter.InsertCommand.Connection = connection;
            projectsEntriesAdapter.UpdateCommand.Connection = connection;
            projectsEntriesAdapter.DeleteCommand.Connection = connection;

            try
            {
                // Writes every pending insert, update and delete. OverwriteChanges makes updates
                // and deletes match rows by primary key alone.
                projectsEntriesAdapter.Update(projectsDataSet);
                // Resets row states so the next Save does not repeat the changes. This is skipped
                // when Update throws.
                projectsDataSet.AcceptChanges();
            }
            finally
            {
                connection.Close();
                connection.Dispose();
            }
        }

        public void Load()
        {
            LogClass.Instance.Debug("Entering the Load() method in ProjectsAdapter!");
            FillAdapters();
            // The dictionary is not cleared beforehand, so repeated Loads add the same keys again.
            LoadProjects();
        }

        public void New()
        {
            // Tables[0] exists only once FillAdapters has run.
            DataTable dataTable = projectsDataSet.Tables[0];
            // Constraint checks wait until EndLoadData, so the row can be added before its ID is
            // set. A duplicate key throws there.
            dataTable.BeginLoadData();
            DataRow newRow = dataTable.Rows.Add();
            // One more than the highest ID, or 1 in an empty table. The row just added has no ID
            // yet, so MAX skips it.
            newRow["ID_Project"] = dataTable.Compute("MAX(ID_Project)", null) is decimal highestId ? highestId + 1 : 1;
            // Every new project gets this same fixed name.
            newRow["Name"] = "TestP";
            
            dataTable.EndLoadData();
        }

        private void FillAdapters()
        {
            LogClass.Instance.Debug("Entering the FillAdapters() method in ProjectsAdapter!");
            // Each fill takes a fresh connection, as Save does, and closes and disposes it.
            connection = DataBaseProvider.CreateDbConnection();
            try
            {
                connection.Open();

                // Selecting all columns gives the builder the key columns it needs for the UPDATE
                // and DELETE.
                string selectCommand = @"SELECT * FROM ISOToolDB.dbo.Projects";

                projectsDataSet = new DataSet();
                projectsEntriesAdapter.SelectCommand = DataBaseProvider.CreateCommand(connection);
                projectsEntriesAdapter.SelectCommand.CommandText = selectCommand;
                // Sets column types, nullability and the primary key on the table before Fill adds
                // rows.
                projectsEntriesAdapter.FillSchema(projectsDataSet, SchemaType.Mapped);
                projectsEntriesAdapter.Fill(projectsDataSet);                
                
                // The builder derives its statements from the SelectCommand set above.
                DbCommandBuilder commandBuilder = DataBaseProvider.CreateCommandBuilder();
                commandBuilder.DataAdapter = projectsEntriesAdapter;
                commandBuilder.ConflictOption = ConflictOption.OverwriteChanges;
                projectsEntriesAdapter.InsertCommand = commandBuilder.GetInsertCommand();
                projectsEntriesAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                projectsEntriesAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();  
            
            }
            catch(Exception exc)
            {
                LogClass.Instance.Debug("Leaving the FillAdapters() method in ProjectsAdapter with error! ", exc.Message);
                // Logs the cause and rethrows it wrapped in DBEngineException.
                throw new DBEngineException("Could not create projects adapter!", exc);
            }
            finally
            {
                // The connection is closed only if it opened. It is disposed and cleared either
                // way.
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
                connection.Dispose();
                connection = null; 
                LogClass.Instance.Debug("Leaving by closing connection in FillAdapters() method at ProjectsAdapter!");
            }
        }

        private void LoadProjects()
		{
            foreach (DataRow row in projectsDataSet.Tables[0].Rows)
            {
                Project project = new Project();
                project.Id = (decimal)row["ID_Project"];
                // A DBNull in either column makes its cast throw InvalidCastException.
                project.Name = (string)row["Name"];

                // Keyed by the string form of the ID.
                Projects.Add(project.Id.ToString(), project);
            }
        }
    }
}
