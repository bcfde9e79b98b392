using System;
using System.Collections.Generic;
using System.IO;

namespace Selbelor.ISOTool.PDS
{
    public class PDSReportFileReader : StreamReader
    {
        public PDSReportFileReader(string filePath) : base(filePath)
        {
        }

        /// <summary>
        /// Reads through a temporary array as long as the buffer, then copies the characters read
        /// into the same place in the buffer.
        /// </summary>
        public override int ReadBlock(char[] buffer, int index, int count)
        {
            char[] tmpBuffer = new char[buffer.Length];
            int nRet = base.ReadBlock(tmpBuffer, index, count);
            Array.Copy(tmpBuffer, index, buffer, index, nRet);

            return nRet;
        }
    }
}
