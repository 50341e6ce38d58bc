/*
 * A plain record for one site account: an integer id, the u and p strings, and an integer state,
 * with no validation or behavior.
 */
namespace JALNEREL.Lib.Model.Sites
{
    public class SiteAccount
    {
        /// <summary>
        /// 账户ID
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 账户名
        /// </summary>
        public string u { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string p { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int state { get; set; }
    }
}
