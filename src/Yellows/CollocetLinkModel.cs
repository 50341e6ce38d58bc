/*
 * A plain pair of strings, pingtai and link, with no behavior or validation.
 */
namespace JALNEREL.Lib.Model.Yellows
{
    public class CollocetLinkModel
    {
        public string pingtai { get; set; }

        public string link { get; set; }
    }
}
