/*
 * Scripts runs of the card app through Phone.Run, one action or message-box answer per line, and
 * checks the printed output and the JSON settings file the runs leave. The constructor deletes
 * that file, so a test begins with no saved card, while the Run calls inside one test share it;
 * that is how a SaveCard run sets up the later runs. The last test uses the Card model directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BrasaVex.QQ.Helper.MBK.WP7.Model;
using Xunit;

namespace BrasaVex.WP7.Tests
{
    public class CardAppTests
    {
        /// <summary>
        /// Opens the second pivot item, sets password 123 and card ID 9876, and enters 11 and 7 in
        /// row A. It then picks list index 9, which the later asserts show is row J, and enters 98
        /// at J8.
        /// </summary>
        private static readonly string[] SaveCard =
        {
            "set pivotMain SelectedIndex 1", "set txtPasswordInput Password 123", "set txtCardID Text 9876",
            "set txtInput1 Text 11", "set txtInput2 Text 7", "set lstSelect SelectedIndex 9", "set txtInput8 Text 98", "tap btnSave",
        };

        private static readonly string[] Login = { "set txtPassword Password 123", "tap btnLogin" };

        private static readonly string Settings = Path.Combine(AppContext.BaseDirectory, "IsolatedStore", "BrasaVex.QQ.Helper.MBK.WP7.json");

        public CardAppTests()
        {
            if (File.Exists(Settings))
                File.Delete(Settings);
        }

        /// <summary>
        /// Joins the action groups into one script for a single launch.
        /// </summary>
        private static string Run(params string[][] actions)
        {
            return Phone.Run("BrasaVex.QQ.Helper.MBK.WP7", actions.SelectMany(a => a).ToArray());
        }

        /// <summary>
        /// Escaped so that brackets are matched literally.
        /// </summary>
        private static int Count(string output, string text)
        {
            return Regex.Matches(output, Regex.Escape(text)).Count;
        }

        [Fact]
        public void FirstStartSavesTheCardEncrypted()
        {
            // Saving first with no password must show the empty-password error before SaveCard
            // succeeds.
            string output = Run(new[] { "show", "set pivotMain SelectedIndex 1", "tap btnSave" }, SaveCard);

            Assert.StartsWith("[查询]", output);
            Assert.DoesNotContain("btnLogin", output);
            Assert.Contains("新密码不能为空！", output);
            Assert.Contains("保存成功！", output);
            // Takes the stored Card value from the JSON, decodes its Base64 and checks that the
            // card ID is absent in plain text.
            string stored = Regex.Match(File.ReadAllText(Settings), "\"Card\":\"([^\"]+)\"").Groups[1].Value;
            Assert.DoesNotContain("9876", Encoding.UTF8.GetString(Convert.FromBase64String(stored)));
        }

        [Fact]
        public void NextStartReadsTheCardWithItsPassword()
        {
            Run(SaveCard);
            string output = Run(new[] { "show", "tap btnLogin", "set txtPassword Password 999", "tap btnLogin" },
                new[] { "set pivotMain SelectedIndex 1", "set lstSelect SelectedIndex 9", "set pivotMain SelectedIndex 0" },
                Login, new[] { "set pivotMain SelectedIndex 1", "show", "set lstSelect SelectedIndex 9", "show" });

            Assert.Contains("btnLogin: 读取", output);
            Assert.Contains("请先输入密码！", output);
            Assert.Contains("密码验证错误！", output);
            Assert.Contains("读取成功！", output);
            Assert.Contains("txtCardID: 9876\n", output);
            // The 7 entered for A2 reads back as 07.
            Assert.Contains("lstSelect: A\ntxtInfo1: A1~A4\ntxtInput1: 11\ntxtInput2: 07\n", output);
            Assert.Contains("txtInput8: 98\n", output);
        }

        [Fact]
        public void SearchGivesTheValuesAtTheCoordinates()
        {
            Run(SaveCard);
            string output = Run(new[] { "tap btnSearch" }, Login,
                new[] { "set txtSearch Text A1J8B2", "tap btnSearch", "show", "set txtSearch Text A1B", "tap btnSearch",
                    "set txtSearch Text", "tap btnSearch", "show" });

            Assert.StartsWith("[QQ密保卡助手 WP7版] 请先读取密保卡！", output);
            // A1J8B2 gives 11, 98 and 00 for the unset B2.
            Assert.Contains("txtResult: 当前查询结果\n11 98 00", output);
            Assert.Contains("坐标输入错误！", output);
            Assert.Contains("txtResult: 当前密保卡信息\n\t01 \t02 \t03 \t04 \t05 \t06 \t07 \t08\nA \t11 \t07 \t00 ", output);
            Assert.Contains("J \t00 \t00 \t00 \t00 \t00 \t00 \t00 \t98 \t\n", output);
        }

        [Fact]
        public void SavingOverASavedCardAsksFirst()
        {
            string[] newPassword = { "set pivotMain SelectedIndex 1", "set txtPasswordInput Password 456", "tap btnSave" };
            Run(SaveCard);

            // The lone cancel line answers the save prompt, so the card under password 123 stays.
            string cancelled = Run(Login, newPassword, new[] { "cancel" });
            Assert.Contains("确定要保存么 (ok/cancel)", cancelled);
            Assert.Equal(1, Count(cancelled, "读取成功！"));
            Assert.DoesNotContain("保存成功！", cancelled);
            Assert.Contains("读取成功！", Run(Login));

            string[] longPassword = { "set pivotMain SelectedIndex 1", "set txtPasswordInput Password 123456789012345678901234567890", "tap btnSave" };
            // A 30-character password must fail to save and leave the old card readable with 123.
            Assert.Contains("保存失败！", Run(Login, longPassword, new[] { "ok" }));
            Assert.Contains("读取成功！", Run(Login));

            Assert.Contains("保存成功！", Run(Login, newPassword, new[] { "ok" }));
            Assert.Contains("密码验证错误！", Run(Login));
            Assert.Contains("读取成功！", Run(new[] { "set txtPassword Password 456", "tap btnLogin" }));
        }

        [Fact]
        public void BackReturnsToSearchThenCloses()
        {
            // The first two back presses return to the 查询 item; the third closes the app, so the
            // last show prints nothing and only two headers appear.
            string output = Run(new[] { "set pivotMain SelectedIndex 1", "back", "show", "set pivotMain SelectedIndex 2", "back", "show", "back", "show" });

            Assert.Equal(2, Count(output, "[查询]"));
            Assert.DoesNotContain("[设置]", output);
        }

        [Fact]
        public void RowsAreKeptWhileSwitching()
        {
            string output = Run(new[]
            {
                "set pivotMain SelectedIndex 1", "set txtInput1 Text 11", "set lstSelect SelectedIndex 1", "show",
                "set txtInput1 Text 21", "set lstSelect SelectedIndex 0", "show", "set lstSelect SelectedIndex 1", "show",
            });

            // Row B starts at 00, and each row keeps its own value across switches.
            Assert.Contains("lstSelect: B\ntxtInfo1: B1~B4\ntxtInput1: 00\n", output);
            Assert.Contains("lstSelect: A\ntxtInfo1: A1~A4\ntxtInput1: 11\n", output);
            Assert.Contains("lstSelect: B\ntxtInfo1: B1~B4\ntxtInput1: 21\n", output);
        }

        [Fact]
        public void StoredCardReadsBackOnlyWithItsPassword()
        {
            Card card = new Card();
            card.ID = "9876";
            card["A1"] = "5";
            // A lowercase j8 is accepted, as the later search of J8 shows.
            card["j8"] = "98";
            card["B3"] = "123";
            byte[] data = card.ToMemoryStream("pw").ToArray();

            Card read = new Card(data, "pw");
            Assert.Equal("9876", read.ID);
            // B3 was set to 123 but reads back as 00, and the unset C4 is 00 too.
            Assert.Equal("05 98 00 00", read.Search("A1J8B3C4").TrimEnd());

            // A wrong password must throw a plain Exception carrying the same message the app
            // shows.
            Exception ex = Assert.Throws<Exception>(() => new Card(data, "wrong"));
            Assert.Equal("密码验证错误！", ex.Message);
        }
    }
}
