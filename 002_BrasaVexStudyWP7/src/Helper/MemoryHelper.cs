/*
 * Holds the loaded study-room list and configuration as static state: IOHelper sets both and the
 * main page reads them.
 */
using BrasaVex.Study.Lib;

namespace BrasaVex.Study.WP7.Helper
{
    internal static class MemoryHelper
    {
        /// <summary>
        /// 存储学习室列表
        /// </summary>
        internal static StudyRooms CurrentStudyRooms { get; set; }
        /// <summary>
        /// 存储配置
        /// </summary>
        internal static Config CurrentConfig { get; set; }
    }
}
