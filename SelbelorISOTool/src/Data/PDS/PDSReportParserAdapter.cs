/*
 * Subclasses GenericParserAdapter: each constructor hands its file name, encoding or reader
 * straight to the base class, and GetDataSet adds no behaviour of its own.
 */
using System.Text;
using GenericParsing;
using System.Data;
using System.IO;

namespace Selbelor.ISOTool.Data.PDS
{
    public class PDSReportParserAdapter : GenericParserAdapter
    {
        public PDSReportParserAdapter()
        {
        }

        public PDSReportParserAdapter(string strFileName)
            : base(strFileName)
        {
        }

        public PDSReportParserAdapter(string strFileName, Encoding encoding)
            : base(strFileName, encoding)
        {
        }

        public PDSReportParserAdapter(TextReader txtReader)
            : base(txtReader)
        {
        }

        public override DataSet GetDataSet()
        {
            // Returns the base parser's DataSet unchanged, so parsing behaves exactly as the base
            // adapter does.
            return base.GetDataSet();
        }
    }
}
