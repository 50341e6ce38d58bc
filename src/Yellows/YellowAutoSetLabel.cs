/*
 * A plain record of three strings, label, bef and aft, holding no logic.
 */
namespace JALNEREL.Lib.Model.Yellows
{
    /// <summary>
    /// 用于页面拼接标签起始 字符串
    /// </summary>
    public class YellowAutoSetLabel
    {
        public string label { get; set; }

        public string bef { get; set; }

        public string aft { get; set; }
    }
}
