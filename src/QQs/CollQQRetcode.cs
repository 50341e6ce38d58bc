/*
 * Outer layer of the nested reply: retcode plus result, a CollQQResult whose buddy holds the item
 * list.
 */
namespace JALNEREL.Lib.Model.QQs
{
    public class CollQQRetcode
    {
        /// <summary>
        /// retcode
        /// </summary>
        public int retcode { get; set; }
        /// <summary>
        /// result
        /// </summary>
        public CollQQResult result { get; set; }
    }
}
