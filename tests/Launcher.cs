using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The launcher's install folder in the tests is the runner's folder (Application.StartupPath), laid
    /// out anew by Install; a launcher is made and driven through frmLauncher's own members.
    /// </summary>
    public static class Launcher
    {
        public static readonly string Dir = Application.StartupPath;
        public static readonly string Stubs = FindStubs();
        public static readonly string[] Editions = { "sollerex2015Cloud", "sollerex2015", "sollerex2015stand",
            "sollerex2015lite", "NewSollerexBarcode", "NewSollerex", "NewSollerexLite" };
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        static Process web;
        static readonly List<IDisposable> made = new List<IDisposable>();

        static string FindStubs()
        {
            string dir = Dir;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return Path.Combine(dir, "stubs");
        }

        /// <summary>Empties the install folder of what a test leaves, puts the product stand-in there under
        /// the edition's name and, for a local edition, office.mdb from stubs/office.sql.</summary>
        public static void Install(string edition, string folder = null)
        {
            folder = folder ?? Dir;
            foreach (string name in Editions.Select(e => e + ".exe").Concat(new[] { "probe.xml", "office.mdb", "update.xml",
                "other.mdb", "readme.txt", "sollerex2015Cloud.bin", "err.log", "err_update.log", "product_args.txt", "explorer.log" }))
            {
                File.Delete(Path.Combine(folder, name));
            }
            foreach (string name in new[] { "Temp", "forms" })
            {
                if (Directory.Exists(Path.Combine(folder, name)))
                {
                    Directory.Delete(Path.Combine(folder, name), true);
                }
            }
            File.Copy(Path.Combine(Dir, "product.exe"), Path.Combine(folder, edition + ".exe"));
            if (edition != "sollerex2015Cloud")
            {
                Office(Path.Combine(folder, "office.mdb"));
            }
        }

        /// <summary>Makes the office database at path from stubs/office.sql when it is missing, then runs sql on it.</summary>
        public static void Office(string path, string sql = "")
        {
            if (!File.Exists(path))
            {
                sql = File.ReadAllText(Path.Combine(Stubs, "office.sql")) + sql;
            }
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + path))
            {
                conn.Open();
                new SqliteCommand(sql, conn).ExecuteNonQuery();
            }
        }

        public static Form Create()
        {
            Form launcher = (Form)Activator.CreateInstance(typeof(update2.frmLauncher));
            made.Add(launcher);
            return launcher;
        }

        /// <summary>Shows the launcher with a notice page that fails at once, so that no update starts.</summary>
        public static void Show(Form launcher)
        {
            Set(launcher, "strNoticeUrl", "http://127.0.0.1:9/");
            launcher.Show();
        }

        public static List<string> AnswerDialogs(string folder = null)
        {
            Dialogs dialogs = new Dialogs(folder);
            made.Add(dialogs);
            return dialogs.Seen;
        }

        /// <summary>Disposes what the test made on its thread: Mono's finalizer can't dispose a form.</summary>
        public static void Cleanup()
        {
            foreach (Form launcher in made.OfType<update2.frmLauncher>())
            {
                // a shown launcher loads the notice page, and the update it may start ends on the window
                object browser = Get<object>(launcher, "browser");
                if (launcher.IsHandleCreated && ((Uri)browser.GetType().GetProperty("Url").GetValue(browser)).IsAbsoluteUri)
                {
                    WaitFor(() => Get<int>(launcher, "browserLoading") == 2 && Get<Thread>(launcher, "th")?.IsAlive != true);
                }
            }
            made.ForEach(thing => thing.Dispose());
            made.Clear();
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Any).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(name, Any).Invoke(target is Type ? null : target, args);
        }

        public static void Click(Form form, string control)
        {
            typeof(Control).GetMethod("OnClick", Any).Invoke(Get<Control>(form, control), new object[] { EventArgs.Empty });
        }

        /// <summary>Types the pair into the id and password fields and presses the start button.</summary>
        public static void Login(Form launcher, string id, string pass)
        {
            Get<TextBox>(launcher, "tbId").Text = id;
            Get<TextBox>(launcher, "tbPass").Text = pass;
            Call(launcher, "btnStart_Click", null, EventArgs.Empty);
        }

        /// <summary>Pumps the UI thread until the condition holds or the seconds pass.</summary>
        public static bool WaitFor(Func<bool> condition, double seconds = 15)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>What the product stand-in was started with, waiting for it.</summary>
        public static string ProductArgs(string folder = null)
        {
            string file = Path.Combine(folder ?? Dir, "product_args.txt");
            WaitFor(() => File.Exists(file) && File.ReadAllText(file).EndsWith("\n"));
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }

        /// <summary>The update server stand-in: python3's static file server on stubs/web.</summary>
        public static void StartWeb()
        {
            if (web == null)
            {
                web = Run("sh", "-c 'exec python3 -m http.server 8765 --bind 127.0.0.1 >/dev/null 2>&1'", Path.Combine(Stubs, "web"));
                AppDomain.CurrentDomain.DomainUnload += (sender, e) => web.Kill();
                Thread.Sleep(1000);
            }
        }

        /// <summary>A user's install folder of its own for update2.exe, with the tests' settings.</summary>
        public static string Installed(string edition)
        {
            string folder = Path.Combine(Path.GetTempPath(), "update2-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Dir, "*.dll").Concat(new[] { Path.Combine(Dir, "update2.exe") }))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            File.Copy(Path.Combine(Dir, "Tests.dll.config"), Path.Combine(folder, "update2.exe.config"));
            Install(edition, folder);
            return folder;
        }

        /// <summary>Starts update2.exe as a user does and waits for its window.</summary>
        public static Process Start(string folder)
        {
            Process launcher = Run("mono", "update2.exe", folder);
            Assert.True(Run("timeout", "30 xdotool search --sync --onlyvisible --name V1.12").WaitForExit(31000));
            Thread.Sleep(1000);
            return launcher;
        }

        /// <summary>Mouse and keys through xdotool, on the screen of 1024x768 where the window is centred.</summary>
        public static void Xdo(string arguments)
        {
            Run("xdotool", arguments).WaitForExit();
            Thread.Sleep(700);
        }

        public static Process Run(string command, string arguments, string folder = null)
        {
            ProcessStartInfo start = new ProcessStartInfo(command, arguments)
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = folder ?? Dir };
            start.EnvironmentVariables["PATH"] = Stubs + ":" + start.EnvironmentVariables["PATH"];
            return Process.Start(start);
        }
    }

    /// <summary>Answers the dialogs that the launcher shows on this thread while it lives: records each message
    /// box's text and closes it, closes frmOffieMessage, and picks the given folder in the folder choice.</summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };

        public Dialogs(string folder = null)
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
                {
                    object owner = open.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(open);
                    if (!(open is update2.frmLauncher))
                    {
                        open.Owner = null;
                    }
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        Seen.Add(Launcher.Get<string>(open, "msgbox_text"));
                    }
                    else if (open is update2.frmOffieMessage)
                    {
                        Seen.Add(Launcher.Get<Label>(open, "lblMessage").Text);
                    }
                    else if (owner is FolderBrowserDialog)
                    {
                        Seen.Add("folder");
                        ((FolderBrowserDialog)owner).SelectedPath = folder;
                        Launcher.Call(owner, "OnClickOKButton", null, EventArgs.Empty);
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                    open.Close();
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
