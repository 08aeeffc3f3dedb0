/*
 * Maps a weekday name to its timetable day number, Monday 1 through Sunday 7.
 */
using System;

namespace BrasaVex.Study.WP7.Helper
{
    internal static class StringHelper
    {
        /// <summary>
        /// 星期名称转为课表的天数
        /// </summary>
        /// <param name="dayOfWeek">DayOfWeek.ToString()给出的星期名称</param>
        /// <returns>星期一为1，星期日为7</returns>
        internal static int DaysInWeek(string dayOfWeek)
        {
            DayOfWeek day = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), dayOfWeek);
            // DayOfWeek numbers Sunday 0 and Monday 1, so only Sunday needs remapping.
            return day == DayOfWeek.Sunday ? 7 : (int)day;
        }
    }
}
