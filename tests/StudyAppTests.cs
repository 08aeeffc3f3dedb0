/*
 * Drives the study-room app end to end through Phone.Run, which starts it in its own load context
 * with a scripted list of typed actions and returns the text the phone host writes. Actions take
 * the forms "set control property value", "tap control", "show" and "back", and they take effect
 * in the order given. Each Run call is a separate start, so a test that needs two setups runs
 * twice. The last two tests skip the host and call the library's StudyRooms.Find, Config and
 * StringHelper directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using BrasaVex.Study.Lib;
using BrasaVex.Study.WP7;
using BrasaVex.Study.WP7.Helper;
using Xunit;

namespace BrasaVex.WP7.Tests
{
    public class StudyAppTests
    {
        /// <summary>
        /// Pins the date picker to a Monday, so searches use the Monday timetable whatever day the
        /// tests run.
        /// </summary>
        private const string Monday = "set dtDate Value 2026-12-14";

        private static string Run(params string[] actions)
        {
            // Phone.Run loads this assembly and takes its type BrasaVex.Study.WP7.App as the app
            // to start.
            return Phone.Run("BrasaVex.Study.WP7", actions);
        }

        [Fact]
        public void StartLoadsTheConfigIntoThePickers()
        {
            // Index 9 of cbTimeSpan shows 第10小节, so index 10 is past the last entry and the host
            // answers with "cannot set".
            string output = Run("show", "set cbMode SelectedIndex 1", "set cbKeyWordsMode SelectedIndex 1", "show",
                "set cbTimeSpan SelectedIndex 9", "set cbKeyWords SelectedIndex 2", "show", "set cbTimeSpan SelectedIndex 10");

            Assert.StartsWith("[搜索]\ndtDate: " + DateTime.Today.ToString("yyyy-MM-dd") + "\ncbMode: 按时间段搜索\ndtStart: ", output);
            // cbTimeSpan is not set before the second show, so any of its ten periods is accepted
            // there.
            Assert.Matches("cbTimeSpan: 第([1-9]|10)小节\ncbKeyWordsMode: 包含关键词\ncbKeyWords: 103\n", output);
            Assert.Contains("cbTimeSpan: 第10小节\ncbKeyWordsMode: 包含关键词\ncbKeyWords: 106\n", output);
            Assert.EndsWith("cannot set cbTimeSpan SelectedIndex 10\n", output);
        }

        [Fact]
        public void SearchByTimeListsFreeRooms()
        {
            // After the search, the actions move back to pivot 0 and set an end of 09:00, before
            // the 09:50 start, so the second search ends in a prompt.
            string output = Run(Monday, "set dtStart Value 09:50", "set dtEnd Value 10:40", "tap btnSearch", "show",
                "set pivotMain SelectedIndex 0", "set dtEnd Value 09:00", "tap btnSearch");

            Assert.Contains("[结果]\nlstResult: \n  0. 共计找到2个自习室\n  1. 001\t101(还剩510分钟)\n  2. 002\t115(还剩250分钟)\n", output);
            Assert.EndsWith("[我要上自习! 提示信息] 搜索结束时间不能小于起始时间，请重新设置！\n", output);
        }

        [Fact]
        public void SearchByPeriodStartsAtThePeriod()
        {
            string output = Run(Monday, "set cbMode SelectedIndex 1", "set cbTimeSpan SelectedIndex 5", "tap btnSearch", "show");

            Assert.Contains("0. 共计找到2个自习室\n  1. 001\t101(还剩260分钟)\n  2. 002\t103(还剩260分钟)\n", output);
        }

        [Fact]
        public void KeyWordsNarrowTheResults()
        {
            string[] search = { Monday, "set cbMode SelectedIndex 1", "set cbTimeSpan SelectedIndex 5" };

            // cbKeyWords is left at its first entry, 103, as the start test shows. Including that
            // keyword keeps room 103, and excluding it keeps 101.
            string include = Run(search.Concat(new[] { "set cbKeyWordsMode SelectedIndex 1", "tap btnSearch", "show" }).ToArray());
            string exclude = Run(search.Concat(new[] { "set cbKeyWordsMode SelectedIndex 2", "tap btnSearch", "show" }).ToArray());

            Assert.Contains("0. 共计找到1个自习室\n  1. 001\t103(还剩260分钟)\n", include);
            Assert.Contains("0. 共计找到1个自习室\n  1. 001\t101(还剩260分钟)\n", exclude);
        }

        [Fact]
        public void ShowAllListsTheRoomsWithClassesThatDay()
        {
            // 2026-12-18 is a Friday, and room 115 has no Friday classes, so Show All leaves it
            // out.
            string output = Run("set dtDate Value 2026-12-18", "tap btnShowAll", "show");

            Assert.Contains("lstResult: \n  0. 共计4个自习室\n  1. 001\t101\n  2. 002\t103\n  3. 003\t106\n", output);
            Assert.DoesNotContain("115", output);
        }

        [Fact]
        public void TappingAResultShowsTheRoomsTip()
        {
            // Index 0 of lstResult is the count line, so index 2 is the second room and index 1 is
            // the first.
            string output = Run(Monday, "set dtStart Value 09:50", "set dtEnd Value 10:40", "tap btnSearch", "set lstResult SelectedIndex 2",
                "tap btnShowAll", "set lstResult SelectedIndex 1");

            Assert.Contains("[我要上自习! 提示信息] 115教室课表\n星期一：第6~9小节\n星期二：第1~5小节\n星期三：第3~4小节\n星期四：第1~3小节\n", output);
            Assert.EndsWith("[我要上自习! 提示信息] 101教室课表\n星期一：第1~2小节\n星期二：第1~2小节，第9~10小节\n"
                + "星期三：第1~3小节，第9~10小节\n星期四：第3~4小节\n星期五：第6~8小节\n", output);
        }

        [Fact]
        public void PickersShowTheirFieldsAndBackReturnsToSearch()
        {
            string output = Run("set cbMode SelectedIndex 1", "set cbKeyWordsMode SelectedIndex 2", "show",
                "set cbMode SelectedIndex 0", "set cbKeyWordsMode SelectedIndex 0", "show",
                "set pivotMain SelectedIndex 1", "back", "set pivotMain SelectedIndex 2", "back", "show", "back", "show");
            // Every section the host writes opens with '['. Splitting on it and dropping the text
            // before the first one leaves one entry per section.
            string[] shown = output.Split('[').Skip(1).ToArray();

            Assert.Equal(3, shown.Length);
            Assert.DoesNotContain("dtStart", shown[0]);
            Assert.Contains("cbTimeSpan", shown[0]);
            Assert.Contains("cbKeyWords: 103", shown[0]);
            Assert.Contains("dtStart", shown[1]);
            Assert.DoesNotContain("cbTimeSpan", shown[1]);
            Assert.DoesNotContain("cbKeyWords:", shown[1]);
            // The last show follows a back press, and its section is the search page.
            Assert.StartsWith("搜索]", shown[2]);
        }

        [Fact]
        public void FindFollowsTheTimetable()
        {
            StudyRooms rooms = new StudyRooms(XElement.Parse(resource.GTStudyRoom));
            Config config = new Config(XElement.Parse(resource.GTStudy));
            // Joins each result row's fields with commas and the rows with semicolons, for example
            // "510分,18:20,101,001".
            Func<List<string[]>, string> text = results => string.Join(";", results.Select(r => string.Join(",", r)));

            // In period 3, the rooms in class are left out.
            Assert.Equal("510分,18:20,101,001;250分,14:00,115,002", text(rooms.Find(1, 3, 4, config.ClassStart[3], false, "", true, config)));
            // In the break before period 3, every room is free until its next class.
            Assert.Equal("515分,18:20,101,001;5分,09:50,103,002;5分,09:50,106,003;255分,14:00,115,004",
                text(rooms.Find(1, 0, 3, DateTime.Today.AddHours(9.75), false, "", true, config)));
            // After the last period no time is left.
            Assert.Empty(rooms.Find(1, -1, 11, DateTime.Today.AddHours(18.5), false, "", true, config));
            // Room 115 has no classes on Friday, and no room on Saturday.
            Assert.DoesNotContain(rooms.Find(5, 1, 2, config.ClassStart[1], false, "", true, config), r => r[2] == "115");
            // Day 6 is Saturday, which has no rooms in the results.
            Assert.Empty(rooms.Find(6, 1, 2, config.ClassStart[1], false, "", true, config));
        }

        [Fact]
        public void DaysInWeekCountsFromMonday()
        {
            // Monday maps to 1 and Sunday to 7. Sunday counts last, unlike its position in
            // DayOfWeek.
            Assert.Equal(1, StringHelper.DaysInWeek(DayOfWeek.Monday.ToString()));
            Assert.Equal(7, StringHelper.DaysInWeek(DayOfWeek.Sunday.ToString()));
        }
    }
}
