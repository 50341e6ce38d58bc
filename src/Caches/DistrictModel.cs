/*
 * A cached district row whose properties wrap private fields with no checks.
 */
namespace JALNEREL.Lib.Model.Caches
{
    /// <summary>
    /// 区县
    /// </summary>
    public class DistrictModel
    {
        #region 属性

        /// <summary>
        /// The field _ID is exposed as Id and _CityID as CityId, so code and serializers see the
        /// property spelling, not the field's.
        /// </summary>
        private int _ID;
        /// <summary>
        /// 主键
        /// </summary>
        public int Id
        {
            get { return _ID; }
            set { _ID = value; }
        }

        private int _CityID;
        /// <summary>
        /// 城市
        /// </summary>
        public int CityId
        {
            get { return _CityID; }
            set { _CityID = value; }
        }

        private string _CountyName;
        /// <summary>
        /// 区县名称
        /// </summary>
        public string CountyName
        {
            get { return _CountyName; }
            set { _CountyName = value; }
        }
        #endregion
    }
}
