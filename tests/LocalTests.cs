/*
 * Covers the local editions. Some tests build a launcher in-process and read its private fields
 * through reflection. Others start update2.exe under mono in a temporary folder and drive it with
 * xdotool mouse moves and keys. Install lays out the edition's executable and office.mdb, Probe
 * writes probe.xml's offices and its choice among them, and AnswerDialogs closes message boxes and
 * folder choices as they appear while recording their text. Dispose releases what the test made.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static Tests.Launcher;

namespace Tests
{
    /// <summary>The local editions: start, office database, company data, login, links, error log.</summary>
    public class LocalTests : IDisposable
    {
        public void Dispose()
        {
            Cleanup();
        }

        [Fact]
        public void StartShowsTheWindowThatMovesByTheTitleBarAndClosesByTheExitPanel()
        {
            // Installed copies the launcher into a temporary folder so the real executable runs,
            // and Start returns only once its window is visible.
            Process launcher = Start(Installed("sollerex2015"));
            // Dragging from the title area at (400,95) to (450,145), through intermediate moves,
            // shifts the window by (50,50).
            Xdo("mousemove 400 95 mousedown 1 mousemove 420 110 mousemove 450 145 mouseup 1");
            Xdo("mousemove 942 149 click 1"); // the exit panel, moved by (50, 50)
            // Clicking the exit panel must end the process within ten seconds.
            Assert.True(launcher.WaitForExit(10000));
        }

        [Theory]
        [InlineData("sollerex2015Cloud", "easy2015_cloud/", "SolleRex2015Cloud")]
        [InlineData("sollerex2015", "easy2015_premium/", "SolleRex2015")]
        [InlineData("sollerex2015stand", "easy2015_standard/", "SolleRex2015Standard")]
        [InlineData("sollerex2015lite", "easy2015_lite/", "SolleRex2015Lite")]
        [InlineData("NewSollerexBarcode", "NE_barcode/", "NewSollerexBarcode")]
        [InlineData("NewSollerex", "NE/", "NewSollerex")]
        [InlineData("NewSollerexLite", "NE_lite/", "NewSollerexLite")]
        public void CheckVersionPicksTheEditionFromTheProductBesideIt(string edition, string folder, string key)
        {
            // Only the named edition's executable lies in the folder, so the launcher's version
            // check can find just that one and take the download folder and registry key from it.
            Install(edition);
            Form launcher = Create();
            Assert.Equal(edition, Get<string>(launcher, "strExe"));
            // The download host is the local web server on port 8765, and each edition has its own
            // folder under download/program.
            Assert.Equal("http://127.0.0.1:8765/download/program/" + folder, Get<string>(launcher, "uri"));
            Assert.Equal("SOFTWARE\\" + key, Get<string>(launcher, "regist"));
        }

        [Fact]
        public void WithoutProbeXmlTheOfficeDatabaseBesideTheExeIsUsedAndADefaultProbeXmlWritten()
        {
            Install("sollerex2015");
            Form launcher = Create();
            // The launcher joins paths with a backslash, so the expected value does too, even
            // under mono.
            Assert.Equal(Dir + "\\office.mdb", Get<string>(launcher, "mdbpoint"));
            DataSet probe = new DataSet();
            probe.ReadXml(Path.Combine(Dir, "probe.xml"));
            // The default probe.xml selects office 1 and points it at the database beside the
            // executable.
            Assert.Equal("1", probe.Tables["basic"].Rows[0]["select"]);
            Assert.Equal("1", probe.Tables["office"].Rows[0]["num"]);
            Assert.Equal(Dir + "\\office.mdb", probe.Tables["office"].Rows[0]["office_Text"]);
        }

        /// <summary>
        /// Writes probe.xml with two offices and the number to select; an empty office2 leaves the
        /// second office without a path.
        /// </summary>
        static void Probe(string select, string office1, string office2 = "")
        {
            File.WriteAllText(Path.Combine(Dir, "probe.xml"), "<probe><basic><select>" + select + "</select></basic>" +
                "<office num=\"1\" name=\"본점\">" + office1 + "</office><office num=\"2\" name=\"지점\">" + office2 + "</office></probe>");
        }

        [Fact]
        public void ProbeXmlSelectPicksTheOffice()
        {
            Install("sollerex2015");
            // other.mdb gets the same schema with a different company name, so the name read shows
            // which file was opened.
            Office(Path.Combine(Dir, "other.mdb"), "UPDATE Admin SET company_name='둘째상사';");
            Probe("2", Dir + "\\office.mdb", Dir + "\\other.mdb");
            Assert.Equal("둘째상사", Get<string>(Create(), "strCompanyName"));
        }

        [Fact]
        public void AMissingOfficeDatabaseIsToldThenTheChosenFolderIsWrittenToProbeXml()
        {
            Install("sollerex2015");
            // Office 2 points into a folder that does not exist, so the launcher shows
            // frmOffieMessage with that path and then a folder choice, which AnswerDialogs answers
            // with Dir.
            Probe("2", Dir + "\\office.mdb", Dir + "\\gone\\office.mdb");
            var seen = AnswerDialogs(Dir);
            Form launcher = Create();
            Assert.Contains(Dir + "\\gone\\office.mdb", seen[0]);
            Assert.Equal("folder", seen[1]);
            Assert.Equal("한빛상사", Get<string>(launcher, "strCompanyName"));
            DataSet probe = new DataSet();
            probe.ReadXml(Path.Combine(Dir, "probe.xml"));
            // The chosen folder's office.mdb is read, and its path replaces office 2's in
            // probe.xml.
            Assert.Equal(Dir + "\\office.mdb", probe.Tables["office"].Rows[1]["office_Text"]);
        }

        [Fact]
        public void TheCompanyDataIsReadAndLoginModeShowsTheIdAndPasswordFields()
        {
            Install("sollerex2015");
            Form launcher = Create();
            Show(launcher);
            Assert.Equal("한빛상사", Get<string>(launcher, "strCompanyName"));
            Assert.Equal("김대표", Get<string>(launcher, "strPersonName"));
            Assert.Equal("서울시 중구 세종대로 110", Get<string>(launcher, "strAddress"));
            Assert.False(Get<PictureBox>(launcher, "panelNoLogin").Visible);
            Assert.True(Get<PictureBox>(launcher, "btnStart").Visible);

            // With login set to '0' in Admin, a new launcher shows the no-login panel instead of
            // the id and password fields.
            Office(Path.Combine(Dir, "office.mdb"), "UPDATE Admin SET login='0';");
            launcher = Create();
            Show(launcher);
            Assert.True(Get<PictureBox>(launcher, "panelNoLogin").Visible);
        }

        [Fact]
        public void AUserTypesIdEnterPasswordEnterAndTheProductStartsWithTheirNumberAndName()
        {
            string folder = Installed("sollerex2015");
            Process launcher = Start(folder);
            // Return in the id field moves focus to the password field, and Return there tries the
            // pair.
            Xdo("mousemove 300 400 type \"stock keeper\"");
            Xdo("key Return type stock");
            Xdo("key Return");
            // User 7's name arrives with its space as '|', and afterwards the launcher exits by
            // itself.
            Assert.Equal("ApplicationRun 7 stock|keeper", ProductArgs(folder));
            Assert.True(launcher.WaitForExit(10000));
        }

        [Fact]
        public void TheAdminsPairStartsTheProductAsAdmin()
        {
            Install("sollerex2015");
            Login(Create(), "admin", "admin1234");
            // The admin pair starts the product as user 0 under the admin name.
            Assert.Equal("ApplicationRun 0 관리자", ProductArgs());
        }

        [Fact]
        public void TheMasterPairIsTheInstallationsSettingNotOneBuiltIn()
        {
            Install("sollerex2015");
            AnswerDialogs();
            Form launcher = Create();
            // A pair that is not the configured master pair fails and is counted like any wrong
            // pair.
            Login(launcher, "MASTER_ID_PLACEHOLDER", "MASTER_PASSWORD_PLACEHOLDER");
            Assert.Equal(1, Get<int>(launcher, "inLoginFailCount"));
            // The pair set in the configuration logs in as the admin, user 0.
            Login(launcher, "master", "master9");
            Assert.Equal("ApplicationRun 0 관리자", ProductArgs());
        }

        [Fact]
        public void AWrongPairIsToldAndCounted()
        {
            Install("sollerex2015");
            var seen = AnswerDialogs();
            Form launcher = Create();
            Login(launcher, "stock keeper", "wrong");
            // AnswerDialogs records the message box's text, and each failure adds one to
            // inLoginFailCount.
            Assert.StartsWith("아이디나 비밀번호를 잘못입력하셨습니다.", seen[0]);
            Assert.Equal(1, Get<int>(launcher, "inLoginFailCount"));
            // Empty fields count as a failure too, and afterwards both fields show their hint
            // texts again.
            Login(launcher, "", "");
            Assert.Equal(2, Get<int>(launcher, "inLoginFailCount"));
            Assert.Equal("아이디", Get<TextBox>(launcher, "tbId").Text);
            Assert.Equal("비밀번호", Get<TextBox>(launcher, "tbPass").Text);
            // No product process was started, since none wrote its arguments.
            Assert.False(File.Exists(Path.Combine(Dir, "product_args.txt")));
        }

        [Fact]
        public void TheThirdWrongPairEndsTheProgram()
        {
            string folder = Installed("sollerex2015");
            Process launcher = Start(folder);
            Xdo("mousemove 300 400 type x");
            Xdo("key Return type y");
            // Each round sends Return to try the pair, Return to close the message, and Return to
            // move from id to password. After the third failure the launcher exits without
            // starting the product.
            for (int pair = 0; pair < 3; pair++)
            {
                Xdo("key Return"); // start: the message comes
                Xdo("key Return"); // closes it
                Xdo("key Return"); // id to password
            }
            Assert.True(launcher.WaitForExit(10000));
            Assert.False(File.Exists(Path.Combine(folder, "product_args.txt")));
        }

        [Fact]
        public void WithoutLoginTheStartButtonStartsTheProductAsAdminAndExits()
        {
            string folder = Installed("sollerex2015");
            // Login is turned off before the launcher starts, so the start button alone runs the
            // product.
            Office(Path.Combine(folder, "office.mdb"), "UPDATE Admin SET login='0';");
            Process launcher = Start(folder);
            Xdo("mousemove 784 587 click 1"); // the start button
            Assert.Equal("ApplicationRun 0 관리자", ProductArgs(folder));
            Assert.True(launcher.WaitForExit(10000));
        }

        [Fact]
        public void TheHintsGoOnEnterAndComeBackOnLeavingEmpty()
        {
            Install("sollerex2015");
            Form launcher = Create();
            TextBox pass = Get<TextBox>(launcher, "tbPass");
            // The handlers are called directly. Entering clears the hint and masks input with '*',
            // and leaving the field empty restores the hint unmasked.
            Call(launcher, "tbPass_Enter", null, EventArgs.Empty);
            Assert.Equal("", pass.Text);
            Assert.Equal('*', pass.PasswordChar);
            Call(launcher, "tbPass_Leave", null, EventArgs.Empty);
            Assert.Equal("비밀번호", pass.Text);
            Assert.Equal('\0', pass.PasswordChar);
        }

        [Fact]
        public void EachLinkPanelHandsItsPageToExplorer()
        {
            Install("sollerex2015");
            string log = Path.Combine(Dir, "explorer.log");
            Environment.SetEnvironmentVariable("EXPLORER_LOG", log);
            // With stubs first on PATH and EXPLORER_LOG set, each page the launcher hands to
            // explorer ends up as one line in explorer.log.
            Environment.SetEnvironmentVariable("PATH", Stubs + ":" + Environment.GetEnvironmentVariable("PATH"));
            Form launcher = Create();
            string[] panels = { "panelFormBuy", "panelPointChanger", "panelBuyHistory", "transHome", "panelHome2",
                "panelNoticeDetail", "panelUpdateDetail", "panelAd" };
            foreach (string panel in panels)
            {
                Click(launcher, panel);
                // Each click must add exactly one line before the next click, so the log's order
                // follows the panels' order.
                Assert.True(WaitFor(() => File.Exists(log) && File.ReadAllLines(log).Length == Array.IndexOf(panels, panel) + 1));
            }
            // Both home panels open the same main page.
            Assert.Equal(new[] {
                "https://www.salesdesk.example/html/03/04.php",
                "https://www.salesdesk.example/html/03/03.php",
                "https://www.salesdesk.example/html/07/01.php",
                "https://www.salesdesk.example/html/main/",
                "https://www.salesdesk.example/html/main/",
                "https://www.salesdesk.example/board/bbs/board.php?bo_table=notice01&sca=%EA%B3%B5%EC%A7%80%EC%82%AC%ED%95%AD",
                "https://www.salesdesk.example/board/bbs/board.php?bo_table=notice01&sca=%EC%97%85%EB%8D%B0%EC%9D%B4%ED%8A%B8",
                "https://www.salesdesk.example/board/bbs/board.php?bo_table=notice01&wr_id=385" }, File.ReadAllLines(log));
        }

        [Fact]
        public void AnUnreadableOfficeDatabaseIsLoggedToErrUpdateLog()
        {
            Install("sollerex2015");
            // A file that exists but is no database fails on opening, unlike a missing one. Its
            // path is still shown in frmOffieMessage, and the exception goes to err_update.log.
            File.WriteAllText(Path.Combine(Dir, "other.mdb"), "not a database");
            Probe("2", Dir + "\\office.mdb", Dir + "\\other.mdb");
            var seen = AnswerDialogs(Dir);
            Create();
            Assert.Contains(Dir + "\\other.mdb", seen[0]);
            DataSet log = new DataSet();
            log.ReadXml(Path.Combine(Dir, "err_update.log"));
            // The first row of the log table must hold text that names an exception type.
            Assert.Contains("Exception", (string)log.Tables["log"].Rows[0]["list"]);
        }
    }
}
