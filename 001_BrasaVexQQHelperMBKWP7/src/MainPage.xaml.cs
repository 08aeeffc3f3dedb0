/*
 * Main page of the card helper. The user picks a row letter and edits its eight two-digit cells in
 * text boxes, unlocks a saved card with a password, looks up cells by coordinate, and saves the
 * card under a new password. The page keeps one Card in m_card, and the text boxes show the row
 * named by m_chcurrent. For that reason, leaving a row and saving both first write the boxes back
 * with SetCurrentInput. m_loaded blocks searching and overwriting until a stored card is unlocked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using BrasaVex.QQ.Helper.MBK.WP7.Helper;
using BrasaVex.QQ.Helper.MBK.WP7.Model;

namespace BrasaVex.QQ.Helper.MBK.WP7
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Letter of the row whose values are in txtInput1–8; it starts at 'A', which list index 0
        /// maps to.
        /// </summary>
        private char m_chcurrent = 'A';
        private Card m_card;
        /// <summary>
        /// True once m_card may be shown or overwritten. It is set at start when nothing is stored,
        /// and otherwise after a successful login or save.
        /// </summary>
        private bool m_loaded;

        // 构造函数
        public MainPage()
        {
            InitializeComponent();
            m_card = new Card();
            // With a stored card, the login controls are shown and m_loaded stays false until the
            // password is accepted.
            if (IOHelper.IsSaved)
            {
                // 显示登录框
                txtPassword.Visibility = System.Windows.Visibility.Visible;
                txtPasswordInfo.Visibility = System.Windows.Visibility.Visible;
                btnLogin.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                m_loaded = true;
            }
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            if (pivotMain == null || pivotMain.SelectedItem == null)
                return;

            // Pressing Back on any pivot other than the first returns to the first pivot instead
            // of leaving the page.
            if (pivotMain.SelectedIndex != 0)
            {
                e.Cancel = true;
                pivotMain.SelectedIndex = 0;
            }
            
        }

        private void lstSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            char ch = 'A';
            if (lstSelect != null && lstSelect.SelectedItem != null)
            {
                // The list index maps to a row letter: index 2 gives 'C', and the labels then read
                // "C1~C4" and "C5~C8".
                ch = (char)(ch + lstSelect.SelectedIndex);
                txtInfo1.Text = string.Format("{0}1~{0}4", ch);
                txtInfo2.Text = string.Format("{0}5~{0}8", ch);
                // Order matters. The boxes are written back into the old row (m_chcurrent) before
                // being refilled from the new one, and only then is m_chcurrent updated. Swapping
                // these steps would copy one row's values into another.
                SetCurrentInput();
                GetCurrentInput(ch);
                m_chcurrent = ch;
                Console.Write(m_card[1, 1]);
            }
        }

        private void GetCurrentInput(char ch)
        {
            // Keys are the letter plus the column digit, for example "C1"; the card returns "00"
            // for empty cells.
            txtInput1.Text = m_card[string.Format("{0}{1}", ch, 1)];
            txtInput2.Text = m_card[string.Format("{0}{1}", ch, 2)];
            txtInput3.Text = m_card[string.Format("{0}{1}", ch, 3)];
            txtInput4.Text = m_card[string.Format("{0}{1}", ch, 4)];
            txtInput5.Text = m_card[string.Format("{0}{1}", ch, 5)];
            txtInput6.Text = m_card[string.Format("{0}{1}", ch, 6)];
            txtInput7.Text = m_card[string.Format("{0}{1}", ch, 7)];
            txtInput8.Text = m_card[string.Format("{0}{1}", ch, 8)];
        }

        private void SetCurrentInput()
        {
            m_card[string.Format("{0}{1}", m_chcurrent, 1)] = txtInput1.Text;
            m_card[string.Format("{0}{1}", m_chcurrent, 2)] = txtInput2.Text;
            m_card[string.Format("{0}{1}", m_chcurrent, 3)] = txtInput3.Text;
            m_card[string.Format("{0}{1}", m_chcurrent, 4)] = txtInput4.Text;
            m_card[string.Format("{0}{1}", m_chcurrent, 5)] = txtInput5.Text;
            m_card[string.Format("{0}{1}", m_chcurrent, 6)] = txtInput6.Text;
            m_card[string.Format("{0}{1}", m_chcurrent, 7)] = txtInput7.Text;
            m_card[string.Format("{0}{1}", m_chcurrent, 8)] = txtInput8.Text;
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtPassword.Password))
            {
                MessageBoxHelper.ShowMessageBox("请先输入密码！");
                return;
            }

            try
            {
                // A wrong password throws from the Card constructor, and the catch below reports
                // it.
                Card tmp = IOHelper.LoadCardFromIS(txtPassword.Password);
                
                if (tmp != null)
                {
                    // 先切回A行，免得选择事件把输入框写进读出的卡
                    lstSelect.SelectedIndex = 0;
                    m_card = tmp;
                    m_loaded = true;

                    txtPassword.Visibility = System.Windows.Visibility.Collapsed;
                    txtPasswordInfo.Visibility = System.Windows.Visibility.Collapsed;
                    btnLogin.Visibility = System.Windows.Visibility.Collapsed;

                    // The selection event ran against the previous card, so the boxes are filled
                    // explicitly from the loaded card here.
                    GetCurrentInput('A');
                    txtCardID.Text = m_card.ID;
                    MessageBoxHelper.ShowMessageBox("读取成功！");
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowMessageBox(ex.Message);
            }

            // The new-password box used by Save is cleared after every attempt that passes the
            // empty check, whether or not the login succeeded.
            txtPasswordInput.Password = "";
        }
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (m_card == null || !m_loaded)
            {
                MessageBoxHelper.ShowMessageBox("请先读取密保卡！");
                return;
            }

            try
            {
                // An empty query prints the whole card as a tab-separated table: a header 01 to
                // 08, then one line per row letter A–J with its eight values.
                if (string.IsNullOrEmpty(txtSearch.Text))
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    char ch = 'A';
                    sb.AppendLine("当前密保卡信息");
                    sb.Append("\t");

                    for (int j = 1; j < CardHelper.CountColumn; j++)
                    {
                        sb.Append(j.ToString("D2"));
                        sb.Append(" \t");
                    }

                    sb.AppendLine(CardHelper.CountColumn.ToString("D2"));

                    for (int i = 0; i < CardHelper.CountRow; i++)
                    {
                        sb.Append((char)(ch + i));
                        sb.Append(" \t");

                        for (int j = 0; j < CardHelper.CountColumn; j++)
                        {
                            sb.Append(m_card[i, j]);
                            sb.Append(" \t");
                        }

                        sb.AppendLine();
                    }

                    txtResult.Text = sb.ToString();
                }
                else
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    // Search throws on an odd-length or out-of-range coordinate string, and the
                    // catch shows that as a message.
                    string tmp = m_card.Search(txtSearch.Text);

                    if (string.IsNullOrEmpty(tmp))
                    {
                        MessageBoxHelper.ShowMessageBox("查询结果为空！");
                        return;
                    }

                    sb.AppendLine("当前查询结果");
                    sb.Append(tmp);
                    txtResult.Text = sb.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBoxHelper.ShowMessageBox(ex.Message);
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Refuses to save over a stored card that has not been unlocked, so a blank card
            // cannot replace it.
            if (IOHelper.IsSaved && !m_loaded)
            {
                MessageBoxHelper.ShowMessageBox("请先读取密保卡！");
                return;
            }

            if (string.IsNullOrEmpty(txtPasswordInput.Password))
            {
                MessageBoxHelper.ShowMessageBox("新密码不能为空！");
                return;
            }

            // Confirmation is asked only when a card is already stored; a first save goes straight
            // through.
            if (!IOHelper.IsSaved || MessageBoxHelper.ShowAskMessageBox("确定要保存么") == MessageBoxResult.OK)
            {
                try
                {
                    // The visible row's boxes are pushed into m_card first, so unsaved edits are
                    // included.
                    SetCurrentInput();
                    m_card.ID = txtCardID.Text;
                    // The card is encrypted with the new password, which becomes the one required
                    // at the next login.
                    IOHelper.SaveCardToIS(m_card, txtPasswordInput.Password);
                    m_loaded = true;
                    MessageBoxHelper.ShowMessageBox("保存成功！");
                }
                catch (Exception ex)
                {
                    MessageBoxHelper.ShowMessageBox(ex.Message);
                }
            }
        }
    }
}
