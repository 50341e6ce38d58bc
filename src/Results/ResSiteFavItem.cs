/*
 * Saved site favourites, each naming a set of sites in SiteIds, and the list reply that returns
 * them with Total.
 */
using System;
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// SiteIds is one string and U_Id is a Guid; a missing U_Id stays Guid.Empty.
    /// </summary>
    public class ResSiteFavItem
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// FavName
        /// </summary>
        public string FavName { get; set; }
        /// <summary>
        /// U_Id
        /// </summary>
        public Guid U_Id { get; set; }
        /// <summary>
        /// SiteIds
        /// </summary>
        public string SiteIds { get; set; }
    }

    /// <summary>
    /// List is null when omitted.
    /// </summary>
    public class ResSiteFavs : ResBase
    {
        /// <summary>
        /// List
        /// </summary>
        public List<ResSiteFavItem> List { get; set; }
        /// <summary>
        /// Total
        /// </summary>
        public int Total { get; set; }
    }
}
