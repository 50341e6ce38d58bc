/*
 * Version-check reply that adds verstate and url to the ResBase envelope, both read straight from
 * the reply.
 */
namespace JALNEREL.Lib.Model.Results
{
    public class ResCheckedVer : ResBase
    {
        /// <summary>
        /// verstate
        /// </summary>
        public int verstate { get; set; }
        /// <summary>
        /// url
        /// </summary>
        public string url { get; set; }
    }
}
