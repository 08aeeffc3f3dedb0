/*
 * Holds one room's weekly timetable, read from a studyRoom element and keyed by day number, with
 * each entry a pair of first and last period. GetClass gives one day's pairs to the free-room
 * search, and GetTip prints the whole week.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace BrasaVex.Study.Lib
{
    /// <summary>
    /// 自习室及其课表
    /// </summary>
    public class StudyRoom
    {
        /// <summary>
        /// Index 0 is blank so that day numbers 1 to 7 index straight in; a day key outside 0 to 7
        /// makes GetTip throw.
        /// </summary>
        private static readonly string[] m_dayNames = { "", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六", "星期日" };

        /// <summary>
        /// 每天的上课小节，每项为一段连续课节的首末小节
        /// </summary>
        private Dictionary<int, List<int[]>> m_classes = new Dictionary<int, List<int[]>>();

        /// <summary>
        /// 构建自习室
        /// </summary>
        /// <param name="studyRoom">studyRoom节点</param>
        public StudyRoom(XElement studyRoom)
        {
            RoomID = studyRoom.Element("roomId").Value;

            foreach (XElement day in studyRoom.Elements("class"))
            {
                // Zip pairs the nth startTime with the nth endTime and drops any unmatched extra,
                // so starts 1,5 and ends 2,6 give [1,2] and [5,6].
                m_classes[int.Parse(day.Attribute("day").Value)] = day.Elements("startTime").Zip(day.Elements("endTime"),
                    (start, end) => new int[] { int.Parse(start.Value), int.Parse(end.Value) }).ToList();
            }
        }

        /// <summary>
        /// 教室编号
        /// </summary>
        public string RoomID { get; private set; }

        /// <summary>
        /// 获取某天的上课小节
        /// </summary>
        /// <param name="day">星期几，星期一为1</param>
        /// <returns>各段课节的首末小节，当天没有课表时为null</returns>
        public List<int[]> GetClass(int day)
        {
            List<int[]> classes;
            // A missing day gives null, which Find skips, while a day element without times gives
            // an empty list.
            return m_classes.TryGetValue(day, out classes) ? classes : null;
        }

        /// <summary>
        /// 获取教室课表提示
        /// </summary>
        /// <returns>提示文本</returns>
        public string GetTip()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("{0}教室课表", RoomID));

            // Sorting by key prints Monday to Sunday whatever the XML order.
            foreach (KeyValuePair<int, List<int[]>> day in m_classes.OrderBy(item => item.Key))
            {
                sb.AppendLine(string.Format("{0}：{1}", m_dayNames[day.Key],
                    string.Join("，", day.Value.Select(item => string.Format("第{0}~{1}小节", item[0], item[1])))));
            }

            // TrimEnd removes the newline the last AppendLine added.
            return sb.ToString().TrimEnd();
        }
    }
}
