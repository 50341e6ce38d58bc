/*
 * Name and value pairs from the server, each a WildcardName with its WildcardValue, and the list
 * reply that returns them with Total.
 */
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// Both strings stay null when their keys are missing, and nothing here checks that names are
    /// unique.
    /// </summary>
    public class ResWildcardItem
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// WildcardName
        /// </summary>
        public string WildcardName { get; set; }
        /// <summary>
        /// WildcardValue
        /// </summary>
        public string WildcardValue { get; set; }
    }

    public class ResWildcardItems : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResWildcardItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}
