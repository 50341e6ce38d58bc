/*
 * Middle layer of the nested reply between CollQQRetcode and CollQQBuddy; exact is an int here but
 * a string in CollQQBuddy.
 */
namespace JALNEREL.Lib.Model.QQs
{
    public class CollQQResult
    {
        /// <summary>
        /// sret
        /// </summary>
        public int sret { get; set; }
        /// <summary>
        /// exact
        /// </summary>
        public int exact { get; set; }
        /// <summary>
        /// buddy
        /// </summary>
        public CollQQBuddy buddy { get; set; }
    }
}
