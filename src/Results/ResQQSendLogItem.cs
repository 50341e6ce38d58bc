/*
 * Send log rows, each a Subject, a Nicks string and a CreateDate, and the list reply that returns
 * them with Total.
 */
using System;
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// Nicks is a single string, so this class holds no separate names.
    /// </summary>
    public class ResQQSendLogItem
    {
        /// <summary>
        /// Subject
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// Nicks
        /// </summary>
        public string Nicks { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime CreateDate { get; set; }
    }

    public class ResQQSendLogItems : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResQQSendLogItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}
