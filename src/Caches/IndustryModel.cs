/*
 * A cached industry row that holds Id, IndustryName and IndustryCode in private fields.
 */
namespace JALNEREL.Lib.Model.Caches
{
    /// <summary>
    /// 行业
    /// </summary>
    public class IndustryModel
    {
        /// <summary>
        /// The fields start at 0 and empty strings, so a new instance returns empty strings, not
        /// null, until a caller assigns null.
        /// </summary>
        private int id = 0;
        private string industryName = "";
        private string industryCode = "";

        /// <summary>
        /// ID
        /// </summary>
        public int Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// IndustryName
        /// </summary>
        public string IndustryName
        {
            get { return this.industryName; }
            set { this.industryName = value; }
        }

        /// <summary>
        /// IndustryCode
        /// </summary>
        public string IndustryCode
        {
            get { return this.industryCode; }
            set { this.industryCode = value; }
        }
    }
}
