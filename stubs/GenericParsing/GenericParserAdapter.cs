// Stand-in for the GenericParsing library, which no registry here serves. It holds only what this
// project calls: a delimited-text parser whose settings come from an XML format file, and whose
// text becomes a DataSet of one DataTable, a column a field and a row a line.
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace GenericParsing
{
    public class GenericParserAdapter : IDisposable
    {
        private TextReader reader;
        private char columnDelimiter = ',';
        private bool firstRowHasHeader;

        public GenericParserAdapter()
        {
        }

        public GenericParserAdapter(string fileName)
            : this(new StreamReader(fileName))
        {
        }

        public GenericParserAdapter(string fileName, Encoding encoding)
            : this(new StreamReader(fileName, encoding))
        {
        }

        public GenericParserAdapter(TextReader reader)
        {
            this.reader = reader;
        }

        /// <summary>
        /// Reads the settings from a format file such as
        /// &lt;GenericParser&gt;&lt;ColumnDelimiter&gt;,&lt;/ColumnDelimiter&gt;&lt;FirstRowHasHeader&gt;true&lt;/FirstRowHasHeader&gt;&lt;/GenericParser&gt;.
        /// A setting that is left out keeps its value.
        /// </summary>
        public void Load(string formatFile)
        {
            XmlDocument document = new XmlDocument();
            document.Load(formatFile);
            XmlNode delimiter = document.DocumentElement.SelectSingleNode("ColumnDelimiter");
            if (delimiter != null)
            {
                columnDelimiter = delimiter.InnerText[0];
            }
            XmlNode header = document.DocumentElement.SelectSingleNode("FirstRowHasHeader");
            if (header != null)
            {
                firstRowHasHeader = XmlConvert.ToBoolean(header.InnerText.Trim());
            }
        }

        public virtual DataSet GetDataSet()
        {
            StringBuilder text = new StringBuilder();
            char[] buffer = new char[4096];
            int read;
            while ((read = reader.ReadBlock(buffer, 0, buffer.Length)) > 0)
            {
                text.Append(buffer, 0, read);
            }

            DataTable table = new DataTable();
            bool header = firstRowHasHeader;
            foreach (string line in text.ToString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = line.Split(columnDelimiter);
                if (header)
                {
                    foreach (string name in fields)
                    {
                        table.Columns.Add(name);
                    }
                    header = false;
                    continue;
                }
                while (table.Columns.Count < fields.Length)
                {
                    table.Columns.Add("Column" + (table.Columns.Count + 1));
                }
                table.Rows.Add(fields);
            }

            DataSet dataSet = new DataSet();
            dataSet.Tables.Add(table);
            return dataSet;
        }

        public void Dispose()
        {
            if (reader != null)
            {
                reader.Dispose();
            }
        }
    }
}
