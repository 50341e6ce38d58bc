/*
 * A cached city row; each property wraps a private field with no checks, so any value, null
 * included, is stored as given.
 */
namespace JALNEREL.Lib.Model.Caches
{
    /// <summary>
    /// 城市
    /// </summary>
    public class CityModel
    {
        #region 属性

        /// <summary>
        /// The key property is spelled ID here but Id in DistrictModel and ProvinceModel.
        /// </summary>
        private int _ID;
        /// <summary>
        /// 主键
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        /// <summary>
        /// ProvinceID is a plain int, and nothing here checks it against a ProvinceModel.
        /// </summary>
        private int _ProvinceID;
        /// <summary>
        /// 省份
        /// </summary>
        public int ProvinceID
        {
            get { return _ProvinceID; }
            set { _ProvinceID = value; }
        }

        private string _CityName;
        /// <summary>
        /// 城市名称
        /// </summary>
        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; }
        }

        /// <summary>
        /// AreaCode and ZipCode are strings, so leading zeros in codes are kept.
        /// </summary>
        private string _AreaCode;
        public string AreaCode
        {
            get { return _AreaCode; }
            set { _AreaCode = value; }
        }

        private string _ZipCode;
        /// <summary>
        /// 邮编
        /// </summary>
        public string ZipCode
        {
            get { return _ZipCode; }
            set { _ZipCode = value; }
        }

        #endregion
    }
}
