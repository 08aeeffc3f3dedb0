/*
 * Shows message boxes titled with the app name; the ask variant offers OK and Cancel and returns
 * the user's choice.
 */
using System.Windows;

namespace BrasaVex.QQ.Helper.MBK.WP7.Helper
{
    public class MessageBoxHelper
    {
        internal static void ShowMessageBox(string message)
        {
            MessageBox.Show(message, "QQ密保卡助手 WP7版", MessageBoxButton.OK);
        }

        internal static MessageBoxResult ShowAskMessageBox(string message)
        {
            return MessageBox.Show(message, "QQ密保卡助手 WP7版", MessageBoxButton.OKCancel);
        }
    }
}
