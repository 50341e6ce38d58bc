/*
 * A cached province row holding Id, ProvinceName and CountryID, each kept in a private field with
 * no checks.
 */
namespace JALNEREL.Lib.Model.Caches
{
    /// <summary>
    /// 省份
    /// </summary>
    public class ProvinceModel
    {
        #region 属性

        private int _ID;
        /// <summary>
        /// 主键
        /// </summary>
        public int Id
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// ProvinceName starts null on a new instance.
        /// </summary>
        private string _ProvinceName;
        /// <summary>
        /// 省份名称
        /// </summary>
        public string ProvinceName
        {
            get { return _ProvinceName; }
            set { _ProvinceName = value; }
        }

        /// <summary>
        /// CountryID is a plain int, 0 by default, and nothing here relates it to another model.
        /// </summary>
        private int _CountryID;
        /// <summary>
        /// 国家
        /// </summary>
        public int CountryID
        {
            get { return _CountryID; }
            set { _CountryID = value; }
        }

        #endregion
    }
}
