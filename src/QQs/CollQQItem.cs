/*
 * One entry of info_list in CollQQBuddy, holding uin, nick, country, province, city, gender, age
 * and url.
 */
namespace JALNEREL.Lib.Model.QQs
{
    /// <summary>
    /// uin is a string, so its text is kept as received; gender and age are ints that stay 0 when
    /// absent.
    /// </summary>
    public class CollQQItem
    {
        /// <summary>
        /// uin
        /// </summary>
        public string uin { get; set; }
        /// <summary>
        /// nick
        /// </summary>
        public string nick { get; set; }
        /// <summary>
        /// country
        /// </summary>
        public string country { get; set; }
        /// <summary>
        /// province
        /// </summary>
        public string province { get; set; }
        /// <summary>
        /// city
        /// </summary>
        public string city { get; set; }
        /// <summary>
        /// gender
        /// </summary>
        public int gender { get; set; }
        /// <summary>
        /// age
        /// </summary>
        public int age { get; set; }
        /// <summary>
        /// url
        /// </summary>
        public string url { get; set; }
    }
}
