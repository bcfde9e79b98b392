/*
 * Parses a PDS report file against the layout in PDSReportFormat.xml and reports only whether
 * parsing succeeded. It catches any exception, logs the message and stack trace, and returns
 * false. The DataSet built by the parser is not kept. The file reader is closed in the finally
 * block on both paths.
 */
using System;
using Selbelor.ISOTool.Data.PDS;
using Selbelor.ISOTool.PDS;

namespace Selbelor.ISOTool.DataAccessLayer.Import
{
    public static class PDSReportReader
    {
        public static bool Parse(string filePath)
        {
            // The reader is declared outside the try block so that finally can close it even if
            // the parser fails.
            PDSReportFileReader reader = null;

            try
            {
                LogClass.Instance.Trace("Entering PDSReportReader.Parse method!");

                reader = new PDSReportFileReader(filePath);

                using (PDSReportParserAdapter parser = new PDSReportParserAdapter(reader))
                {
                    // Load format spec file
                    parser.Load("PDSReportFormat.xml");

                    // fetch a DataSet with the parsed data
                    parser.GetDataSet();
                }

                return true;
            }
            catch (Exception ex)
            {
                LogClass.Instance.Error("Exception occured in PDSReportReader.Parse method: " + ex.Message);
                LogClass.Instance.Debug(ex.StackTrace);
                // Callers see only false; the cause is available in the log alone.
                return false;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }
}
