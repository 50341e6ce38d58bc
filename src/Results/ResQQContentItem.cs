/*
 * Stored chat message templates, each with Subject and Content, and the list reply that returns
 * them with Total.
 */
using System;
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// CreateDate and LastSendDate are DateTime and default to DateTime.MinValue when omitted.
    /// </summary>
    public class ResQQContentItem
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Subject
        /// </summary>
        public string Subject { get; set; }
        /// <summary>
        /// Content
        /// </summary>
        public string Content { get; set; }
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
    /// List is null, not an empty list, when the reply omits it.
    /// </summary>
    public class ResQQContentItems : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResQQContentItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}
