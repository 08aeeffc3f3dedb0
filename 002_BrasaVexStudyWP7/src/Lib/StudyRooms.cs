/*
 * Builds the room list from the studyRoom elements in document order and searches it for free
 * rooms. Find takes each room's period ranges for the day and drops rooms that are in class at
 * classStart or fail the keyword filter. It then scans from classEnd for the next class to learn
 * when the room stops being free, using Config's start times and period length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BrasaVex.Study.Lib
{
    /// <summary>
    /// 自习室列表
    /// </summary>
    public class StudyRooms
    {
        private List<StudyRoom> m_rooms;

        /// <summary>
        /// 构建自习室列表
        /// </summary>
        /// <param name="studyRooms">studyRooms节点</param>
        public StudyRooms(XElement studyRooms)
        {
            m_rooms = studyRooms.Elements("studyRoom").Select(room => new StudyRoom(room)).ToList();
        }

        /// <summary>
        /// 自习室数目
        /// </summary>
        public int Count
        {
            get { return m_rooms.Count; }
        }

        /// <summary>
        /// 按序号获取自习室
        /// </summary>
        public StudyRoom this[int index]
        {
            get { return m_rooms[index]; }
        }

        /// <summary>
        /// 按教室编号获取自习室，没有时为null
        /// </summary>
        public StudyRoom this[string roomID]
        {
            get { return m_rooms.Find(room => room.RoomID == roomID); }
        }

        /// <summary>
        /// 搜索空闲自习室
        /// </summary>
        /// <param name="day">星期几，星期一为1</param>
        /// <param name="classStart">起始时间所在小节，课间为0，最后一节之后为-1</param>
        /// <param name="classEnd">起始时间之后的小节</param>
        /// <param name="startTime">起始时间</param>
        /// <param name="useKeyWord">是否使用关键词</param>
        /// <param name="keyWord">关键词</param>
        /// <param name="include">包含(true)或不包含(false)关键词</param>
        /// <param name="config">作息配置</param>
        /// <returns>每项为{剩余时间"N分", 空闲至"HH:mm", 教室编号, 序号"001"}</returns>
        public List<string[]> Find(int day, int classStart, int classEnd, DateTime startTime, bool useKeyWord, string keyWord, bool include, Config config)
        {
            List<string[]> results = new List<string[]>();
            // ClassStart[0] is a placeholder, so lastClass is the last period's number: ten
            // configured start times give 10.
            int lastClass = config.ClassStart.Length - 1;

            foreach (StudyRoom room in m_rooms)
            {
                List<int[]> classes = room.GetClass(day);

                // Rooms with no timetable for the day are left out; with the keyword on, a room is
                // skipped when whether its ID contains the keyword differs from include.
                if (classes == null || (useKeyWord && room.RoomID.Contains(keyWord) != include) || InClass(classes, classStart))
                    continue;

                // Free until the next class at or after period classEnd, else until the last period ends.
                DateTime freeTime = config.ClassStart[lastClass].AddMinutes(config.ClassLength);
                for (int i = classEnd; i <= lastClass; i++)
                {
                    if (InClass(classes, i))
                    {
                        // For example, a room with classes in periods 3 to 4, searched with
                        // classEnd 3, is free until period 3 starts.
                        freeTime = config.ClassStart[i];
                        break;
                    }
                }

                int minutes = (int)(freeTime - startTime).TotalMinutes;
                // Fractions of a minute are dropped; zero or less means the free span is already
                // over.
                if (minutes <= 0)
                    continue;

                // The serial counts only listed rooms, so it runs 001, 002 with no gaps.
                results.Add(new string[] { minutes + "分", freeTime.ToString("HH:mm"), room.RoomID, (results.Count + 1).ToString("000") });
            }

            return results;
        }

        private static bool InClass(List<int[]> classes, int period)
        {
            return classes.Exists(item => item[0] <= period && period <= item[1]);
        }
    }
}
