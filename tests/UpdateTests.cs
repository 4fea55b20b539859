/*
 * Exercises the launcher form's notice page and its file update. xUnit makes a new instance for
 * each test, so the constructor starts the local web server and installs the default edition
 * before every test, and Dispose cleans up after it. In-process tests build the form with the
 * shared launcher helpers, read or set its private fields by name, and poll with WaitFor until
 * loading or the update thread finishes. Process tests instead run the installed launcher, rewrite
 * its config to redirect its download address, and click message boxes through xdotool.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static Tests.Launcher;

namespace Tests
{
    /// <summary>The notice page and the update against the update server stand-in in stubs/web.</summary>
    public class UpdateTests : IDisposable
    {
        public UpdateTests()
        {
            StartWeb();
            Install("sollerex2015");
        }

        public void Dispose()
        {
            Cleanup();
        }

        /// <summary>Shows the launcher and waits until both loads of the notice page are done.</summary>
        static Form Shown(string noticeUrl = null)
        {
            Form launcher = Create();
            if (noticeUrl != null)
            {
                // Set before Show so that the very first load already uses the given address.
                Set(launcher, "strNoticeUrl", noticeUrl);
            }
            launcher.Show();
            // browserLoading counts finished loads of the notice page, and WaitFor returning false
            // fails the test here rather than letting later asserts read a form that is still
            // loading.
            Assert.True(WaitFor(() => Get<int>(launcher, "browserLoading") == 2));
            return launcher;
        }

        /// <summary>Waits for a message box and clicks its button of that name.</summary>
        static void Answer(string button)
        {
            // timeout caps the xdotool wait at 20 seconds and WaitForExit allows one more, so a
            // false result means no visible window titled exactly with the button name appeared.
            Assert.True(Run("timeout", "20 xdotool search --sync --onlyvisible --name ^" + button + "$").WaitForExit(21000));
            // The pause lets the box finish appearing before the click is sent.
            Thread.Sleep(1000);
            // %1 is the first window found; the click lands at offset 43,11 inside it.
            Xdo("search --onlyvisible --name ^" + button + "$ mousemove --window %1 43 11 click 1");
        }

        [Fact]
        public void ANoticePageTitledLauncherShowsTheBrowserAndStartsTheUpdate()
        {
            Form launcher = Shown();
            Assert.True(Get<Control>(launcher, "browser").Visible);
            Assert.False(Get<PictureBox>(launcher, "picture_NoLoading").Visible);
            // A non-null th means the update thread was started.
            Assert.NotNull(Get<Thread>(launcher, "th"));
        }

        [Fact]
        public void AnotherTitleShowsTheNoLoadingImage()
        {
            // A page whose title differs from the notice page's, so the launcher must show the
            // image and start no update.
            Form launcher = Shown("http://127.0.0.1:8765/download/program/easy2015_premium/readme.txt");
            Assert.False(Get<Control>(launcher, "browser").Visible);
            Bitmap shown = (Bitmap)Get<PictureBox>(launcher, "picture_NoLoading").Image;
            Assert.Equal(Color.FromArgb(0xcb, 0xd5, 0xe0), shown.GetPixel(0, 0)); // no_loading, not before_loading
            Assert.Null(Get<Thread>(launcher, "th"));
        }

        /// <summary>
        /// Each row is edition, stored customer name and expected query: a registry count of 77
        /// gives 77, no key falls back to the site, and the cloud edition reads wid_value from its
        /// bin file and prefixes cloud_.
        /// </summary>
        [Theory]
        [InlineData("sollerex2015", "77", "?identifier=77")]
        [InlineData("sollerex2015", null, "?identifier=www.salesdesk.example")]
        [InlineData("sollerex2015Cloud", "sollerex", "?identifier=cloud_sollerex")]
        public void TheNoticeAddressNamesTheSiteOrTheCustomer(string edition, string name, string identifier)
        {
            Install(edition);
            // With throwOnMissingSubKey false this is harmless when no key exists, and it keeps a
            // key left by an earlier run from leaking into the no-name case.
            Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\SolleRex2015", false);
            if (edition == "sollerex2015Cloud")
            {
                File.WriteAllText(Path.Combine(Dir, "sollerex2015Cloud.bin"),
                    "<NewDataSet><registry><wid_value>" + name + "</wid_value></registry></NewDataSet>");
            }
            else if (name != null)
            {
                RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\SolleRex2015");
                key.SetValue("keys", "k");
                key.SetValue("count", name);
            }
            Form launcher = Shown();
            // Removed right after loading, before the assertion, so a failing assert doesn't leave
            // the key behind.
            Registry.CurrentUser.DeleteSubKeyTree("SOFTWARE\\SolleRex2015", false);
            Assert.Equal("http://127.0.0.1:8765/notice.html" + identifier, Get<string>(launcher, "strNoticeUrl"));
        }

        [Fact]
        public void ChangedFilesAreCopiedIntoTheProgramFolderAndTempIsEmptied()
        {
            // These are the local versions. readme.txt and update.xml are replaced afterwards, so
            // the server lists other versions for them, while report.xml keeps its version and is
            // not fetched.
            File.WriteAllText(Path.Combine(Dir, "update.xml"), "<update>" +
                "<list><file>update.xml</file><version>2026.01.01</version><directory></directory></list>" +
                "<list><file>readme.txt</file><version>1</version><directory></directory></list>" +
                "<list><file>report.xml</file><version>1</version><directory>\\forms</directory></list></update>");
            Form launcher = Shown();
            Thread update = Get<Thread>(launcher, "th");
            // The update counts as done once its thread has ended and the start button is visible.
            Assert.True(WaitFor(() => !update.IsAlive && Get<PictureBox>(launcher, "btnStart").Visible));
            Assert.Equal("sollerex2015 update 2\n", File.ReadAllText(Path.Combine(Dir, "readme.txt")));
            Assert.Contains("2026.12.24", File.ReadAllText(Path.Combine(Dir, "update.xml")));
            Assert.False(File.Exists(Path.Combine(Dir, "forms", "report.xml"))); // the same version
            Assert.False(Directory.Exists(Path.Combine(Dir, "Temp")));
        }

        [Fact]
        public void AnUnreachableUpdateServerIsToldAndTheProductStarted()
        {
            string folder = Installed("sollerex2015");
            string config = Path.Combine(folder, "update2.exe.config");
            // Port 9 makes the download address unreachable; the test expects an OK box and then
            // the product run with ApplicationRun.
            File.WriteAllText(config, File.ReadAllText(config).Replace("8765/download", "9/download"));
            Process launcher = Start(folder);
            Answer("OK");
            Assert.Equal("ApplicationRun", ProductArgs(folder));
            Assert.True(launcher.WaitForExit(10000));
        }

        [Fact]
        public void AFileTheServerLacksIsToldAndTheProductStarted()
        {
            string folder = Installed("sollerex2015");
            // CreateDirectory returns the easy2015_premium folder, so Parent is the web folder
            // passed to Run for the server below.
            string web = Directory.CreateDirectory(Path.Combine(folder, "web", "easy2015_premium")).Parent.FullName;
            File.WriteAllText(Path.Combine(web, "easy2015_premium", "update.xml"),
                "<update><list><file>gone.txt</file><version>1</version><directory></directory></list></update>");
            string config = Path.Combine(folder, "update2.exe.config");
            // Downloads now go to the Python server, whose update.xml lists gone.txt, a file it
            // doesn't have.
            File.WriteAllText(config, File.ReadAllText(config).Replace("8765/download/program", "8766"));
            // exec makes the shell replace itself with python, so killing the returned process
            // stops the server itself.
            Process server = Run("sh", "-c 'exec python3 -m http.server 8766 --bind 127.0.0.1 >/dev/null 2>&1'", web);
            try
            {
                Process launcher = Start(folder);
                Answer("OK");
                Assert.Equal("ApplicationRun", ProductArgs(folder));
                Assert.True(launcher.WaitForExit(10000));
            }
            finally
            {
                server.Kill();
            }
        }

        [Fact]
        public void NoToClosingTheRunningProductEndsTheLauncherAndCopiesNothing()
        {
            string folder = Installed("sollerex2015");
            File.Copy("/bin/sleep", Path.Combine(folder, "sollerex2015")); // a running product of that name
            // sleep 60 keeps a process of the product's name alive while the launcher runs, so the
            // launcher asks about closing it.
            Process running = Run(Path.Combine(folder, "sollerex2015"), "60");
            try
            {
                Process launcher = Start(folder);
                Answer("No");
                Assert.True(launcher.WaitForExit(10000));
                Assert.False(File.Exists(Path.Combine(folder, "readme.txt")));
            }
            finally
            {
                running.Kill();
            }
        }

        [Fact]
        public void IsUnderFolderRefusesADirectoryOutsideTheFolder()
        {
            // The second path climbs two levels with .., so it resolves to the parent of Dir,
            // outside Temp.
            string temp = Dir + "\\Temp\\";
            // IsUnderFolder is private static, so it is reached through Call by name.
            Assert.True((bool)Call(typeof(update2.frmLauncher), "IsUnderFolder", temp, temp + "\\forms"));
            Assert.False((bool)Call(typeof(update2.frmLauncher), "IsUnderFolder", temp, temp + "\\..\\..\\forms"));
        }
    }
}
