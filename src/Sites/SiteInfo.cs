/*
 * Describes one target website as a flat record of public properties: identifiers, name and URL,
 * ordering, counts of registration and submit forms, and many options held as integers. No
 * property checks its value, so the meaning and range of each int, such as whether Enabled takes
 * only 0 and 1, are left to the code that fills and reads it.
 */
using System;

namespace JALNEREL.Lib.Model.Sites
{
    /// <summary>
    /// Nothing here enforces SiteId uniqueness or compares records. Checked is the only bool, and
    /// ModifyDate defaults to DateTime.MinValue when never set.
    /// </summary>
    public class SiteInfo
    {
        /// <summary>
        /// 是否启用该网站
        /// </summary>
        public int Enabled { get; set; }

        /// <summary>
        /// 站点的采集顺序
        /// </summary>
        public int Sort { get; set; }

        /// <summary>
        /// 是否用于关键词发布
        /// </summary>
        public int KeySite { get; set; }

        /// <summary>
        /// 账号自动审核
        /// </summary>
        public int AduitAccount { get; set; }

        /// <summary>
        /// 站点的网址
        /// </summary>
        public string SiteUrl { get; set; }

        /// <summary>
        /// 分类是否抽取
        /// </summary>
        public int CatExtForm { get; set; }

        /// <summary>
        /// 网站的ID，必须唯一
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 发布表单的数量
        /// </summary>
        public int SubmitFormCount { get; set; }

        /// <summary>
        /// 基本设置里的更新时间
        /// </summary>
        public DateTime ModifyDate { get; set; }

        /// <summary>
        /// 注册表单的数量
        /// </summary>
        public int RegFormCount { get; set; }

        /// <summary>
        /// 该网站是否用于手工发布
        /// </summary>
        public int HandActive { get; set; }

        /// <summary>
        /// 行业列表编号
        /// </summary>
        public int Industry { get; set; }

        /// <summary>
        /// 站点的名称
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// 是否试用
        /// </summary>
        public int TryUse { get; set; }

        /// <summary>
        /// 该网站的PR值
        /// </summary>
        public int PR { get; set; }

        /// <summary>
        /// 该网站支持手动注册
        /// </summary>
        public int HandReg { get; set; }

        /// <summary>
        /// SubmitType has no range or meaning defined in this class. Like the other int properties,
        /// it is 0 until assigned.
        /// </summary>
        public int SubmitType { get; set; }

        /// <summary>
        /// 行业列表
        /// </summary>
        public int IndustryList { get; set; }

        /// <summary>
        /// 网站类型
        /// </summary>
        public int SiteType { get; set; }

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Checked { get; set; }
    }
}
