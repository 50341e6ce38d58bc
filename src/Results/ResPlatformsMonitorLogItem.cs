/*
 * Holds log records from keyword monitoring, and the list reply that returns them with Total. Each
 * record ties a keyword to a posted text and gives its author's nickname, account and avatar, plus
 * area, source and platform.
 */
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// time is a string kept as received; isscan is an int and stays 0 when its key is missing.
    /// </summary>
    public class ResPlatformsMonitorLogItem
    {
        /// <summary>
        /// id
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// nickname
        /// </summary>
        public string nickname { get; set; }
        /// <summary>
        /// account
        /// </summary>
        public string account { get; set; }
        /// <summary>
        /// avatar
        /// </summary>
        public string avatar { get; set; }
        /// <summary>
        /// text
        /// </summary>
        public string text { get; set; }
        /// <summary>
        /// area
        /// </summary>
        public string area { get; set; }
        /// <summary>
        /// source
        /// </summary>
        public string source { get; set; }
        /// <summary>
        /// platform
        /// </summary>
        public string platform { get; set; }
        /// <summary>
        /// isscan
        /// </summary>
        public int isscan { get; set; }
        /// <summary>
        /// sourcegroup
        /// </summary>
        public string sourcegroup { get; set; }
        /// <summary>
        /// keyword
        /// </summary>
        public string keyword { get; set; }
        /// <summary>
        /// time
        /// </summary>
        public string time { get; set; }
    }

    /// <summary>
    /// As with the other list replies, Total is not derived from List, and List is null when
    /// absent.
    /// </summary>
    public class ResPlatformsMonitorLogItems : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResPlatformsMonitorLogItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}
