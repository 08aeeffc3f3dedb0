/*
 * Grid dimensions shared by the card model and the main page.
 */
namespace BrasaVex.QQ.Helper.MBK.WP7.Helper
{
    public static class CardHelper
    {
        internal const byte CountColumn = 8;
        internal const byte CountRow = 10;
    }
}
