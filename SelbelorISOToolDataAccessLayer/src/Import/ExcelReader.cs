/*
 * Reads a CSV file into a DataTable through the ODBC text driver, where the file's folder is the
 * data source and the file name is the table name. Errors are logged in German rather than thrown
 * to the caller. After filling, double quotes are stripped from the column names. The table is
 * returned even when the read fails.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using Selbelor.ISOTool.DataAccessLayer;

namespace Selbelor.ISOTool.DataAccessLayer.Import
{
	public class ExcelReader
	{
		internal static DataTable GetTableFromCSV(string sourceAndFileName)
		{
			bool exists = File.Exists(sourceAndFileName);
			// A missing file is only logged, and execution goes on to the ODBC query anyway.
			if (!exists)
			{
				LogClass.Instance.Error("Datei existiert nicht: ", sourceAndFileName);
			}
			FileInfo fileInfo = new FileInfo(sourceAndFileName);
			DataTable dataTable = new DataTable();
			try
			{
				// Dbq names the directory, not the file, so the driver treats each file in that
				// folder as a table; that is why the query below selects from fileInfo.Name.
				string connectionString = string.Format("Driver={{Microsoft Text Driver (*.txt; *.csv)}};Dbq={0};", fileInfo.DirectoryName);
				using (OdbcConnection odbcConnection = new OdbcConnection(connectionString))
				{
					OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter(string.Format("SELECT * FROM [{0}] ", fileInfo.Name), odbcConnection);
					using (odbcDataAdapter)
					{
						dataTable.TableName = fileInfo.Name;
						LogClass.Instance.Info("DataTable ", fileInfo.Name, "wird erzeugt und befüllt.");
						odbcDataAdapter.Fill(dataTable);
					}
				}
				foreach (DataColumn dataColumn in dataTable.Columns)
				{
					dataColumn.ColumnName = dataColumn.ColumnName.Replace("\"", string.Empty);
				}
			}
			catch (OdbcException ex)
			{
				LogClass.Instance.Error("Fehler beim öffnen der Datei: " + sourceAndFileName);
				LogClass.Instance.Error(ex.Message);
			}
			// After an OdbcException this table may be empty or only partly filled.
			return dataTable;
		}
	}
}
