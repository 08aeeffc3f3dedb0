/*
 * Wraps MessageBox.Show with one fixed caption and a single OK button; ShowInfo and ShowError
 * produce identical boxes and differ only in name.
 */
using System.Windows;

namespace BrasaVex.Study.WP7.Helper
{
    internal static class MessageBoxHelper
    {
        /// <summary>
        /// 显示信息
        /// </summary>
        /// <param name="message">显示文本</param>
        internal static void ShowInfo(string message)
        {
            MessageBox.Show(message, "我要上自习! 提示信息", MessageBoxButton.OK);
        }
        /// <summary>
        /// 显示错误
        /// </summary>
        /// <param name="message">显示文本</param>
        internal static void ShowError(string message)
        {
            MessageBox.Show(message, "我要上自习! 提示信息", MessageBoxButton.OK);
        }
    }
}
