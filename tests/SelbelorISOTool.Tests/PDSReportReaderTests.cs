/*
 * Checks that PDSReportReader.Parse accepts a small comma-separated report and gives false for a
 * missing file, and that PDSReportFileReader.ReadBlock writes only into the range it is given.
 */
using System.IO;
using Selbelor.ISOTool.DataAccessLayer.Import;
using Selbelor.ISOTool.PDS;
using Xunit;

namespace Selbelor.ISOTool.Tests
{
    public class PDSReportReaderTests
    {
        [Fact]
        public void ParseReadsAReport()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "Line,Size\n1-P-100,2\n1-P-101,4\n");
            try
            {
                Assert.True(PDSReportReader.Parse(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ReadBlockFillsOnlyTheRangeAsked()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "abc");
            char[] buffer = "xxxxxx".ToCharArray();
            using (PDSReportFileReader reader = new PDSReportFileReader(path))
            {
                // Three characters written at offset 2 of the six-character buffer leave positions
                // 0, 1 and 5 as x.
                Assert.Equal(3, reader.ReadBlock(buffer, 2, 3));
            }
            File.Delete(path);

            Assert.Equal("xxabcx", new string(buffer));
        }

        [Fact]
        public void ParseOfAMissingFileGivesFalse()
        {
            // A missing file shows up in the result rather than as an exception.
            Assert.False(PDSReportReader.Parse(Path.Combine(Path.GetTempPath(), "no-such-report.txt")));
        }
    }
}
