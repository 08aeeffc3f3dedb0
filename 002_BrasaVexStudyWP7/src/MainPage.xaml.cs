/*
 * Drives the study-room finder page. On first load it fills MemoryHelper from the embedded XML
 * through IOHelper, fills the period and keyword pickers, and preselects the period that matches
 * the current time. The search button turns either a start/end range or a chosen period into
 * period numbers and a start time, passes them with the weekday and keyword options to
 * StudyRooms.Find, and lists the results on the second pivot item. The show-all button lists the
 * rooms whose GetClass is non-null for the chosen weekday. Tapping a listed line parses the room
 * ID back out of its text and shows that room's tip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using BrasaVex.Study.WP7.Helper;
using BrasaVex.Study.Lib;
using System.Windows.Resources;

namespace BrasaVex.Study.WP7
{
    public partial class MainPage : Microsoft.Phone.Controls.PhoneApplicationPage
    {
        /// <summary>
        /// 是否加载完成
        /// </summary>
        private static bool isLoaded;

        /// <summary>
        /// 构建MainPage
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
        }

        #region 时间处理
        /// <summary>
        /// 主页加载完成时调用
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // isLoaded is static, so this setup runs at most once per process, and a later
            // MainPage instance skips it.
            if (isLoaded)
                return;

            // LoadConfig has to run before the lines below, which read ClassLength, ClassStart and
            // KeyWords from MemoryHelper.CurrentConfig.
            IOHelper.LoadConfig();
            IOHelper.ReadFromFile();

            int classLength = MemoryHelper.CurrentConfig.ClassLength;
            // The default end is one class length after now; for example, 9:10 with a 45-minute
            // length gives 9:55.
            DateTime now = DateTime.Now, end = now.AddMinutes(classLength);
            int i = 0;

            dtDate.Value = DateTime.Now.Date;
            dtStart.Value = now;
            dtEnd.Value = end;

            // The entry at index i - 1 names period i, so combo indexes and period numbers differ
            // by one throughout the page.
            for (i = 1; i <= 10; i++)
            {
                cbTimeSpan.Items.Add(string.Format("第{0}小节", i.ToString()));
            }

            // This page reads ClassStart only at indexes 1 and up, one start time per period, and
            // never reads index 0.
            DateTime[] classPeriod = MemoryHelper.CurrentConfig.ClassStart;

            // Before period 1 begins, the first period is preselected.
            if (now < classPeriod[1])
            {
                cbTimeSpan.SelectedIndex = 0;
            }
            else if (end > classPeriod[10].AddMinutes(classLength))
            {
                // If the default window ends after period 10 finishes, the last period is
                // preselected.
                cbTimeSpan.SelectedIndex = 9;
            }
            else
            {
                for (i = 1; i <= 10; i++)
                {
                    // Inside period i the combo shows that period (index i - 1), and in the break
                    // after it, the next period (index i). For example, if period 2 starts at 8:50
                    // and lasts 45 minutes, it ends at 9:35; at 9:40, before period 3 starts at
                    // 9:50, index 2 ("第3小节") is chosen.
                    if (classPeriod[i] <= now && now < classPeriod[i].AddMinutes(classLength))
                    {
                        cbTimeSpan.SelectedIndex = i - 1;
                        break;
                    }
                    else if (classPeriod[i].AddMinutes(classLength) <= now && now < classPeriod[i + 1])
                    {
                        cbTimeSpan.SelectedIndex = i;
                        break;
                    }
                }
            }
            #endregion

            #region 关键词列表
            List<string> keyWords = MemoryHelper.CurrentConfig.KeyWords;
            // The combo is cleared before copying so that it holds exactly the configured
            // keywords.
            cbKeyWords.Items.Clear();
            for (i = 0; i < keyWords.Count; i++)
            {
                cbKeyWords.Items.Add(keyWords[i]);
            }
            // Overwrites the date-only value set above with the full current date and time.
            dtDate.Value = now;
            #endregion

            isLoaded = true;
        }

        /// <summary>
        /// 返回时调用函数
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            // On any pivot item but the first, Back returns to the first item, and cancelling the
            // event keeps the page open; on the first item, Back behaves normally.
            if (pivotMain.SelectedIndex != 0)
            {
                pivotMain.SelectedIndex = 0;
                e.Cancel = true;
            }
        }

        #region 搜索设置改变事件
        /// <summary>
        /// 搜索模式选择区改变时调用事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void cbMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early while the control field is still null, which can happen if the
            // selection event fires during InitializeComponent.
            if (cbMode == null)
                return;

            // Index 0 searches an explicit start/end range and index 1 a single period; any other
            // index leaves visibility unchanged.
            switch (cbMode.SelectedIndex)
            {
                case 0:
                    dtStart.Visibility = Visibility.Visible;
                    dtEnd.Visibility = Visibility.Visible;
                    cbTimeSpan.Visibility = System.Windows.Visibility.Collapsed;
                    break;
                case 1:
                    dtStart.Visibility = Visibility.Collapsed;
                    dtEnd.Visibility = Visibility.Collapsed;
                    cbTimeSpan.Visibility = System.Windows.Visibility.Visible;
                    break;
            }
        }
        /// <summary>
        /// 关键词选择区发生改变时调用事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void cbKeyWordsMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbKeyWordsMode == null)
                return;

            // Index 0 means no keyword filter, matching btnSearch_Click, which turns the filter on
            // for any other index.
            if (cbKeyWordsMode.SelectedIndex == 0)
            {
                cbKeyWords.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }

            cbKeyWords.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #region 对话框
        /// <summary>
        /// 搜索结果发生改变时的事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void lstResult_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbKeyWordsMode == null)
                return;

            // Index 0 holds the header count line that both buttons add, so it is skipped.
            if (lstResult.SelectedIndex > 0)
            {
                // Drops the first four characters; for a show-all line such as "007\t101", that
                // removes the three-digit counter and the tab, leaving "101".
                string roomID = lstResult.SelectedItems[0].ToString().Substring(4);

                if (roomID.Contains("("))
                {
                    // Search result lines end in "(还剩...)", so everything from the first '('
                    // onward is cut, leaving the ID text.
                    roomID = roomID.Substring(0, roomID.IndexOf('('));
                }

                StudyRoom studyRoom = MemoryHelper.CurrentStudyRooms[roomID];

                // A tip is shown only when the lookup yields a room.
                if (studyRoom != null)
                {
                    MessageBoxHelper.ShowInfo(studyRoom.GetTip());
                }
            }
        }

        /// <summary>
        /// 搜索按钮被单击时调用
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Every failure, including the validation exceptions thrown below, ends in ShowError
            // with the exception's message.
            try
            {
                DateTime[] classPeriod = MemoryHelper.CurrentConfig.ClassStart;
                DateTime startTime = new DateTime(), endTime = new DateTime(), startTime_Temp = new DateTime();
                int minClass = 1, maxClass = 10, classLength = MemoryHelper.CurrentConfig.ClassLength;
                int classStart = 0, classEnd = 0, value = 0;
                bool exit;

                #region 关键词列表更新
                // With keyword filtering on and a keyword selected, the trimmed selection is
                // appended only if no existing item matches it after trimming, so duplicates are
                // not added; only the combo's items change, not the config's KeyWords list.
                if (cbKeyWordsMode.SelectedIndex != 0 && cbKeyWords.SelectedItem != null)
                {
                    exit = false;

                    for (value = 0; value < cbKeyWords.Items.Count; value++)
                    {
                        if (cbKeyWords.Items[value].ToString().Trim() == cbKeyWords.SelectedItem.ToString().Trim())
                        {
                            exit = true;
                            break;
                        }
                    }

                    if (!exit)
                    {
                        cbKeyWords.Items.Add(cbKeyWords.SelectedItem.ToString().Trim());
                    }
                }
                #endregion

                #region 搜索时间段处理
                // The list is cleared before validation, so a rejected search leaves it empty.
                lstResult.Items.Clear();

                if (cbMode.SelectedIndex == 0)
                {
                    startTime = dtStart.Value.Value;
                    endTime = dtEnd.Value.Value;

                    if (endTime < startTime)
                    {
                        throw new Exception("搜索结束时间不能小于起始时间，请重新设置！");
                    }

                    // These four checks clamp the pickers, not the locals, to the span from period
                    // 1's start to period 10's end, and each compares the unclamped values; for
                    // example, a start of 7:00 moves to period 1's start.
                    if (startTime < classPeriod[minClass])
                    {
                        dtStart.Value = classPeriod[minClass];
                    }

                    if (endTime < classPeriod[minClass])
                    {
                        dtEnd.Value = classPeriod[minClass].AddMinutes(classLength);
                    }

                    if (startTime > classPeriod[maxClass])
                    {
                        dtStart.Value = classPeriod[maxClass];
                    }

                    if (endTime > classPeriod[maxClass])
                    {
                        dtEnd.Value = classPeriod[maxClass].AddMinutes(classLength);
                    }

                    // The start is read back from the picker so the clamped value is used; endTime
                    // is not read after this point.
                    startTime_Temp = dtStart.Value.Value;

                    for (int i = minClass; i <= maxClass; i++)
                    {
                        // A start inside period i gives classStart i and classEnd i + 1; for
                        // example, a start inside period 3 gives 3 and 4.
                        if (classPeriod[i] <= startTime_Temp && startTime_Temp < classPeriod[i].AddMinutes(classLength))
                        {
                            classStart = i;
                            classEnd = i + 1;
                            break;
                        }
                        else if (i == maxClass && classPeriod[i].AddMinutes(classLength) <= startTime_Temp)
                        {
                            // A start at or after period 10's end gives classStart -1 and classEnd
                            // 11; this test comes before the gap test, which reads classPeriod[i +
                            // 1].
                            classStart = -1;
                            classEnd = i + 1;
                            break;
                        }
                        else if (classPeriod[i].AddMinutes(classLength) <= startTime_Temp && startTime_Temp < classPeriod[i + 1])
                        {
                            // A start in the break after period i leaves classStart at 0 and sets
                            // classEnd to i + 1.
                            classEnd = i + 1;
                            break;
                        }
                    }
                }
                else if (cbMode.SelectedIndex == 1)
                {
                    // The combo index is the period number minus one, so index 2 gives period 3,
                    // classEnd 4 and period 3's start time.
                    classStart = cbTimeSpan.SelectedIndex + 1;
                    classEnd = classStart + 1;
                    startTime_Temp = classPeriod[classStart];
                }
                else
                {
                    // Reached when no search mode is selected (index -1) or for any index other
                    // than 0 and 1.
                    throw new Exception("搜索设置非法，请重新设置！");
                }
                #endregion

                #region 关键词搜索处理
                // The English weekday name from DayOfWeek.ToString() is turned into the day number
                // that Find and GetClass take.
                int days = StringHelper.DaysInWeek(dtDate.Value.Value.DayOfWeek.ToString());

                // The keyword text is empty when nothing is selected; the filter flag is keyword
                // mode != 0, and the next flag is keyword mode == 1.
                List<string[]> results = MemoryHelper.CurrentStudyRooms.Find(days, classStart, classEnd, startTime_Temp, cbKeyWordsMode.SelectedIndex != 0,
                    cbKeyWords.SelectedItem == null ? "" : cbKeyWords.SelectedItem.ToString(), cbKeyWordsMode.SelectedIndex == 1, 
                    MemoryHelper.CurrentConfig);

                // This header takes index 0, which lstResult_SelectionChanged ignores.
                lstResult.Items.Add(string.Format("共计找到{0}个自习室", results.Count.ToString()));

                for (value = 0; value < results.Count; value++)
                {
                    // Each line shows result fields 3 and 2, then field 0 in parentheses; that '('
                    // is where lstResult_SelectionChanged cuts the ID.
                    lstResult.Items.Add(string.Format("{0}\t{1}(还剩{2}钟)", results[value][3], results[value][2], results[value][0]));
                }

                // Switches to the results pivot item.
                pivotMain.SelectedIndex = 1;
                #endregion
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// 查看所有教室按钮被单击时调用
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件参数</param>
        private void btnShowAll_Click(object sender, RoutedEventArgs e)
        {
            StudyRooms studyRooms = MemoryHelper.CurrentStudyRooms;
            int weekDay = StringHelper.DaysInWeek(dtDate.Value.Value.DayOfWeek.ToString()), count = 0;

            lstResult.Items.Clear();
            // The header counts every room, but only rooms with a non-null GetClass for that
            // weekday are listed, so the header number can exceed the listed lines.
            lstResult.Items.Add(string.Format("共计{0}个自习室", studyRooms.Count.ToString()));

            for (int i = 0; i < studyRooms.Count; i++)
            {
                // count rises only for listed rooms, and the "000" format plus the tab makes the
                // four-character prefix that lstResult_SelectionChanged strips.
                if (studyRooms[i].GetClass(weekDay) != null)
                    lstResult.Items.Add(string.Format("{0}\t{1}", (++count).ToString("000"), studyRooms[i].RoomID));
            }

            pivotMain.SelectedIndex = 1;
        }
        #endregion
    }
}
