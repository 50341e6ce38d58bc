/*
 * Describes the mail sender accounts kept by the server, each with host, port, credentials and
 * usage counters, and the list reply that carries them with Total.
 */
using System;
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// Auth and Ssl are held as ints, not bools, and nothing here limits them to 0 or 1. DayCount
    /// and TotalNum are counters read as given, and Port stays 0 when its key is missing.
    /// </summary>
    public class ResEmailSendItem
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// DomainHost
        /// </summary>
        public string DomainHost { get; set; }
        /// <summary>
        /// UserName
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// UserPwd
        /// </summary>
        public string UserPwd { get; set; }
        /// <summary>
        /// Port
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// Auth
        /// </summary>
        public int Auth { get; set; }
        /// <summary>
        /// Ssl
        /// </summary>
        public int Ssl { get; set; }
        /// <summary>
        /// EmailAddress
        /// </summary>
        public string EmailAddress { get; set; }
        /// <summary>
        /// DayCount
        /// </summary>
        public int DayCount { get; set; }
        /// <summary>
        /// TotalNum
        /// </summary>
        public int TotalNum { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// LastSendDate
        /// </summary>
        public DateTime LastSendDate { get; set; }
    }

    /// <summary>
    /// Total comes from the reply and is not checked against List.Count.
    /// </summary>
    public class ResEmailSendItems : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResEmailSendItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}
