/*
 * Reply that adds siteurl and a labels list of YellowAutoSetLabel to the ResBase envelope; labels
 * is null when omitted.
 */
using JALNEREL.Lib.Model.Yellows;
using System.Collections.Generic;

namespace JALNEREL.Lib.Model.Results
{
    public class ResYellowAutoSet : ResBase
    {
        /// <summary>
        /// siteurl
        /// </summary>
        public string siteurl { get; set; }

        /// <summary>
        /// labels
        /// </summary>
        public List<YellowAutoSetLabel> labels { get; set; }
    }
}
