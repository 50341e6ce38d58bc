/*
 * Holds keyword monitoring entries and the list reply that returns them with Total. Each entry
 * keeps its keyword, status, remark and the counters num1 to num3 as the server sends them.
 */
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// Unlike most models here, time and time1 are strings, so their text is kept as received and
    /// this class parses no dates; day and the num fields are ints that stay 0 when absent.
    /// </summary>
    public class ResPlatformsMonitorItem
    {
        /// <summary>
        /// id
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// group
        /// </summary>
        public int group { get; set; }
        /// <summary>
        /// keyword
        /// </summary>
        public string keyword { get; set; }
        /// <summary>
        /// status
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// remark
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// time
        /// </summary>
        public string time { get; set; }
        /// <summary>
        /// time1
        /// </summary>
        public string time1 { get; set; }
        /// <summary>
        /// matchtext
        /// </summary>
        public string matchtext { get; set; }
        /// <summary>
        /// day
        /// </summary>
        public int day { get; set; }
        /// <summary>
        /// num1
        /// </summary>
        public int num1 { get; set; }
        /// <summary>
        /// num2
        /// </summary>
        public int num2 { get; set; }
        /// <summary>
        /// num3
        /// </summary>
        public int num3 { get; set; }
    }

    /// <summary>
    /// List stays null when the reply has no list, and Total is set independently of it.
    /// </summary>
    public class ResPlatformsMonitorItems : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResPlatformsMonitorItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}
