/*
 * Holds one shared NLog logger, created once on first use and read through Instance.
 */
using NLog;
namespace Selbelor.ISOTool
{
    public partial class LogClass : Logger
    {
        private static NLog.Logger log;
        public static NLog.Logger Instance { get { return log; } }
        /// <summary>
        /// GetCurrentClassLogger names the logger after this declaring class.
        /// </summary>
        static LogClass() { log = LogManager.GetCurrentClassLogger(); }
        private LogClass() : base() { }
    }
}
