/*
 * Parses the two embedded XML resources and stores the resulting configuration and study-room list
 * in MemoryHelper's static properties, where the main page reads them.
 */
using System.Xml.Linq;

namespace BrasaVex.Study.WP7.Helper
{
    internal static class IOHelper
    {
        /// <summary>
        /// 加载配置
        /// </summary>
        internal static void LoadConfig()
        {
            string gtxml = resource.GTStudy;
            // XElement.Parse throws on malformed XML, and nothing here catches it.
            XElement xestudy = XElement.Parse(gtxml);
            MemoryHelper.CurrentConfig = new BrasaVex.Study.Lib.Config(xestudy);
        }
        /// <summary>
        /// 读取文件
        /// </summary>
        internal static void ReadFromFile()
        {
            string gtxml = resource.GTStudyRoom;
            XElement xestudy = XElement.Parse(gtxml);
            MemoryHelper.CurrentStudyRooms = new BrasaVex.Study.Lib.StudyRooms(xestudy);
        }
    }
}
