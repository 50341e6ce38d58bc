namespace JALNEREL.Lib.Model.Results
{
    /// <summary>
    /// ResImgUpload
    /// </summary>
    public class ResImgUpload : ResBase
    {
        /// <summary>
        /// name
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// path
        /// </summary>
        public string path { get; set; }
    }
}
