/*
 * Stored mail templates, one per ResEmailContentItem, and the list reply that returns them with
 * Total and the ResBase fields.
 */
using System;
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// CreateDate and LastSendDate are DateTime values; when the reply omits them they stay
    /// DateTime.MinValue rather than null.
    /// </summary>
    public class ResEmailContentItem
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// EmailText
        /// </summary>
        public string EmailText { get; set; }
        /// <summary>
        /// EmailSubject
        /// </summary>
        public string EmailSubject { get; set; }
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
    /// List is null, not empty, when the reply has no List key.
    /// </summary>
    public class ResEmailContentItems : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResEmailContentItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}
