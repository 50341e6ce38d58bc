namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// ResArticle
    /// </summary>
    public class ResArticle : ResBase
    {
        /// <summary>
        /// subject
        /// </summary>
        public string subject { get; set; }
        /// <summary>
        /// keywords
        /// </summary>
        public string keywords { get; set; }
        /// <summary>
        /// type
        /// </summary>
        public int type { get; set; }
        /// <summary>
        /// expiredate
        /// </summary>
        public int expiredate { get; set; }
        /// <summary>
        /// productname
        /// </summary>
        public string productname { get; set; }
        /// <summary>
        /// spec
        /// </summary>
        public string spec { get; set; }
        /// <summary>
        /// pack
        /// </summary>
        public string pack { get; set; }
        /// <summary>
        /// price
        /// </summary>
        public string price { get; set; }
        /// <summary>
        /// num
        /// </summary>
        public int num { get; set; }
        /// <summary>
        /// unit
        /// </summary>
        public string unit { get; set; }
        /// <summary>
        /// content
        /// </summary>
        public string content { get; set; }
        /// <summary>
        /// address
        /// </summary>
        public string address { get; set; }
        /// <summary>
        /// industry1
        /// </summary>
        public int industry1 { get; set; }
        /// <summary>
        /// industry2
        /// </summary>
        public int industry2 { get; set; }
        /// <summary>
        /// img
        /// </summary>
        public string img { get; set; }
    }
}
