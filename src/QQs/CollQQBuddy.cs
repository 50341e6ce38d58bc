/*
 * Wraps a list of CollQQItem entries in info_list, with exact as a string and sessionid as a long;
 * CollQQResult holds it in buddy.
 */
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.QQs
{
    public class CollQQBuddy
    {
        /// <summary>
        /// info_list
        /// </summary>
        public List<CollQQItem> info_list { get; set; }
        /// <summary>
        /// exact
        /// </summary>
        public string exact { get; set; }
        /// <summary>
        /// sessionid
        /// </summary>
        public long sessionid { get; set; }
    }
}
