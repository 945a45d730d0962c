using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using WELRIVAN.Forms;

namespace WELRIVAN.Tests
{
    /// <summary>
    /// The tests run in a working directory of their own, as the README starts the program there:
    /// the program's c:\ paths land under its c:/ folder (MONO_IOMAP=all).
    /// </summary>
    [SetUpFixture]
    public class WorkingDirectory
    {
        public static string Root;

        [SetUp]
        public void MakeIt()
        {
            Root = Path.Combine(Path.GetTempPath(), "welrivan-tests-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(Path.Combine(Root, "c:/Talvavan/WELRIVAN/logs"));
        }

        /// <summary>
        /// Mono's own delete takes the program's c:\... names for paths under c:/.
        /// </summary>
        [TearDown]
        public void RemoveIt()
        {
            Process.Start("rm", "-rf \"" + Root + "\"").WaitForExit();
        }
    }

    /// <summary>
    /// NUnit gives each test the directory it started in, so each test enters the working
    /// directory again.
    /// </summary>
    public abstract class InWorkingDirectory
    {
        [SetUp]
        public void EnterWorkingDirectory()
        {
            Environment.CurrentDirectory = WorkingDirectory.Root;
        }
    }

    /// <summary>
    /// The board stand-in, started for one test on a port of its own; moreTests, a Python list of
    /// menu entries, is added to its menu.
    /// </summary>
    public class Board : IDisposable
    {
        private static int lastPort = 20;
        private readonly Process process;
        public readonly string Port;

        public Board(string moreTests = "[]")
        {
            Port = "COM" + (++lastPort);
            string stubs = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Board).Assembly.Location), "../../../../stubs"));
            process = Process.Start(new ProcessStartInfo("python3", "-B -c \"import sys; sys.path.insert(0, '" + stubs + "'); import board; board.MENU += "
                + moreTests + "; board.serve('" + Port + "')\"") { UseShellExecute = false });
            Assert.IsTrue(Helpers.waitFor(() => File.Exists(Port + ".device") && new FileInfo(Port + ".device").Length > 0, 5000), "board stand-in did not start");
        }

        public void Dispose()
        {
            Process.Start("kill", process.Id.ToString()).WaitForExit();
            process.WaitForExit(5000);
        }
    }

    /// <summary>
    /// While it lives, a timer drives each window that opens: a message box is closed and its
    /// "title: text" kept in Boxes; any other window goes to onWindow and is closed after it. A
    /// failure inside is thrown again on Dispose. A window that onWindow opens needs a Driver of
    /// its own, since a timer does not tick again inside its own tick.
    /// </summary>
    public class Driver : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        private Exception failure;
        public readonly List<string> Boxes = new List<string>();

        public Driver(Action<Form> onWindow = null)
        {
            timer.Tick += delegate
            {
                foreach (Form window in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (seen.Contains(window) || !window.Visible)
                    {
                        continue;
                    }
                    seen.Add(window);
                    FieldInfo text = window.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    try
                    {
                        if (text != null)
                        {
                            Boxes.Add(window.Text + ": " + text.GetValue(window));
                        }
                        else if (onWindow != null)
                        {
                            onWindow(window);
                        }
                    }
                    catch (Exception e)
                    {
                        failure = failure ?? e;
                    }
                    if (!window.IsDisposed && window.Visible)
                    {
                        window.Close();
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
            if (failure != null)
            {
                throw new Exception("in a window: " + failure.Message, failure);
            }
        }
    }

    public static class Helpers
    {
        /// <summary>
        /// Pumps the UI thread's messages until the condition holds or the time is up.
        /// </summary>
        public static bool waitFor(Func<bool> condition, int timeoutMs)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static T find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Raises a control's protected On... method, as the user's key or click would.
        /// </summary>
        public static void raise(Control control, string onMethod, EventArgs e)
        {
            control.GetType().GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        public static mainForm openMain()
        {
            mainForm form = new mainForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Writes a scan log as the board writes one, under the working directory: rout 0 and 2,
        /// rdcdc and wrcdc 0..56 by 8, passing where rdcdc is in 16..40 and wrcdc in 16..32 at rout
        /// 0, both 8 higher at rout 2. Returns its full path, as Browse gives it.
        /// </summary>
        public static string scanLog(string name, string header)
        {
            return scanLog(name, header, new[] { 0, 2 },
                (rout, rd, wr) => rd >= 16 + 4 * rout && rd <= 40 + 4 * rout && wr >= 16 + 4 * rout && wr <= 32 + 4 * rout);
        }

        /// <summary>
        /// The same, for the given routs, passing where pass(rout, rdcdc, wrcdc) holds.
        /// </summary>
        public static string scanLog(string name, string header, int[] routs, Func<int, int, int, bool> pass)
        {
            StringBuilder log = new StringBuilder("<info> TestName # scan\n" + header);
            foreach (int rout in routs)
            {
                for (int rd = 0; rd <= 56; rd += 8)
                {
                    for (int wr = 0; wr <= 56; wr += 8)
                    {
                        int errors = pass(rout, rd, wr) ? 0 : 5;
                        log.AppendFormat("{0}, {1}, {2}, {3}, {4}, {3}, {3}\n", rout, rd, wr, errors, 2 * errors);
                    }
                }
            }
            string path = Path.Combine(WorkingDirectory.Root, name);
            File.WriteAllText(path, log.ToString());
            return path;
        }

        public const string SCAN_HEADER = "Scan range [0,8,56]\nPass range [24,32]\n";
    }
}
