/*
 * Returns the executing assembly's version as text, in the dotted form that Version.ToString()
 * produces.
 */
using System;
using System.Reflection;

namespace BrasaVex.Study.WP7.Helper
{
    internal static class VersionHelper
    {
        /// <summary>
        /// 获取版本
        /// </summary>
        internal static string Get
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
    }
}
