/*
 * Drives the main window against a Board, finding controls by name through Helpers.find and
 * catching dialogs with Driver. The tests follow the window's own flow. First choose the board's
 * port, then load a programmer file by typing its path and pressing Enter. Then choose a test item
 * and fill its parameter window, and finally run and read the screen and the run log. Each helper
 * wraps any action that may raise dialogs inside a Driver and returns the message box texts it
 * caught, so a test asserts either no box or exactly the expected one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using WELRIVAN.Forms;
using WELRIVAN.Properties;
using WELRIVAN.Utilities;

namespace WELRIVAN.Tests
{
    [TestFixture]
    public class MainFormTests : InWorkingDirectory
    {
        private Board board;
        private mainForm form;
        private string programmer;

        [SetUp]
        public void Start()
        {
            board = new Board();
            form = Helpers.openMain();
            // Its content is never checked here; the load tests need only a path to a real file.
            programmer = Path.Combine(WorkingDirectory.Root, "programmer.bin");
            File.WriteAllText(programmer, "test programmer");
        }

        [TearDown]
        public void Stop()
        {
            form.Close();
            board.Dispose();
        }

        private T control<T>(string name) where T : Control
        {
            return Helpers.find<T>(form, name);
        }

        private void chooseBoard()
        {
            ComboBox ports = control<ComboBox>("comboBox_choose_port");
            // Selecting the entry whose PortName is the board's port makes it the chosen board.
            // Single fails if the list holds that port none or several times.
            ports.SelectedItem = ports.Items.Cast<SerialPortInfo>().Single(p => p.PortName == board.Port);
        }

        /// <summary>
        /// Types the path into the path box and presses Enter; gives the message boxes shown.
        /// </summary>
        private List<string> load(string path)
        {
            TextBox pathBox = control<TextBox>("textBox_path");
            pathBox.Text = path;
            using (Driver driver = new Driver())
            {
                // Enter in the path box starts the load, and Boxes is read before the Driver is
                // disposed.
                Helpers.raise(pathBox, "OnKeyDown", new KeyEventArgs(Keys.Return));
                return driver.Boxes;
            }
        }

        /// <summary>
        /// Chooses a test item; fill, when given, fills the parameter window's fields in order and
        /// presses OK, or else Cancel. Gives the message boxes shown.
        /// </summary>
        private List<string> chooseItem(int index, string[] fill, string[] defaults = null)
        {
            List<string> boxes = new List<string>();
            // The callback gets the parameter window that choosing the item opens. A second Driver
            // inside it catches boxes raised when OK or Cancel closes the window, and these are
            // gathered first.
            using (Driver driver = new Driver(window =>
            {
                // textbox_0 is ROUT_MAX and textbox_1 is CDC_STEP, in the order label_pars lists
                // them.
                TextBox[] fields = { Helpers.find<TextBox>(window, "textbox_0"), Helpers.find<TextBox>(window, "textbox_1") };
                if (defaults != null)
                {
                    Assert.AreEqual(defaults, fields.Select(f => f.Text).ToArray());
                }
                using (Driver closing = new Driver())
                {
                    if (fill == null)
                    {
                        Helpers.find<Button>(window, "btn_cancel").PerformClick();
                    }
                    else
                    {
                        fields[0].Text = fill[0];
                        fields[1].Text = fill[1];
                        Helpers.find<Button>(window, "btn_ok").PerformClick();
                    }
                    boxes.AddRange(closing.Boxes);
                }
            }))
            {
                control<ComboBox>("comboBox_type").SelectedIndex = index;
                // Boxes caught outside the parameter window are added after those raised while it
                // closed.
                boxes.AddRange(driver.Boxes);
            }
            return boxes;
        }

        [Test]
        public void Start_ShowsTheTitleAndWelcomeLinesAndMakesTheLogFolder()
        {
            Assert.AreEqual("Talvavan DDR USB Test Tool V1.4.1", form.Text);
            StringAssert.StartsWith("> Talvavan DDR USB Test Tool V1.4.1\r\n> Copyright (c) 2007-2013\r\n> Talvavan Incorporated.\r\n> All Rights Reserved.\r\n> ",
                control<TextBox>("screen").Text);
            // The logs folder exists right after start, before any run.
            Assert.IsTrue(Directory.Exists("c:\\Talvavan\\WELRIVAN\\logs"));
            Assert.IsFalse(control<Button>("button_run").Enabled);
        }

        [Test]
        public void Boards_TheListHoldsTheBoardAndChoosingItEnablesLoad()
        {
            // Each port is listed as its description followed by the port name in brackets.
            CollectionAssert.Contains(control<ComboBox>("comboBox_choose_port").Items.Cast<object>().Select(p => p.ToString()).ToArray(),
                "Talvavan USB Download 9008 (" + board.Port + ")");
            // Load stays off until a port is chosen.
            Assert.IsFalse(control<Button>("button_load").Enabled);
            chooseBoard();
            Assert.IsTrue(control<TextBox>("textBox_path").Enabled);
            Assert.IsTrue(control<Button>("button_load").Enabled);
        }

        [Test]
        public void Load_FillsTheTestItemsAndRemembersThePath()
        {
            chooseBoard();
            // No message box means the load succeeded. The path box is then locked, and the file's
            // folder is kept in LastBinPath.
            CollectionAssert.IsEmpty(load(programmer));
            ComboBox items = control<ComboBox>("comboBox_type");
            Assert.AreEqual(new[] { "DDR Basic Test", "DDR CDC Scan " }, items.Items.Cast<string>().ToArray());
            Assert.IsTrue(items.Enabled);
            Assert.IsFalse(control<TextBox>("textBox_path").Enabled);
            Assert.AreEqual(WorkingDirectory.Root, Settings.Default.LastBinPath);
        }

        [Test]
        public void Load_RefusesAnEmptyPathAndAPortWithoutCom()
        {
            chooseBoard();
            Assert.AreEqual(new[] { "Error: Not a valid file path!" }, load(""));

            ComboBox ports = control<ComboBox>("comboBox_choose_port");
            // USB0 has no COM in its name, so load refuses it and the item list stays empty.
            ports.SelectedIndex = ports.Items.Add(new SerialPortInfo("USB0", "Talvavan 9008 (USB0)"));
            Assert.AreEqual(new[] { "Error: Invalid Port Name!" }, load(programmer));
            Assert.AreEqual(0, control<ComboBox>("comboBox_type").Items.Count);
        }

        [Test]
        public void Parameters_StartAtTheMinimumAndAcceptedValuesEnableRun()
        {
            chooseBoard();
            load(programmer);
            // The fields open at 0 and 8, their minimums. The values 2 and 16 are accepted, so no
            // box appears and Run becomes enabled.
            CollectionAssert.IsEmpty(chooseItem(1, new[] { "2", "16" }, new[] { "0", "8" }));
            Assert.AreEqual("ROUT_MAX: 2\nCDC_STEP: 16\n", control<Label>("label_pars").Text);
            Assert.IsTrue(control<Button>("button_run").Enabled);
        }

        [Test]
        public void Parameters_OffTheStepOutOfRangeOrCancelFallBackToTheLastAcceptedItem()
        {
            chooseBoard();
            load(programmer);
            // Item 0 is chosen first, so it is the last accepted item to fall back to.
            CollectionAssert.IsEmpty(chooseItem(0, null));
            ComboBox items = control<ComboBox>("comboBox_type");

            // CDC_STEP 12 is off the step of 8 between 8 and 16, and ROUT_MAX 4 is out of range.
            // Each error puts the selection back to item 0.
            Assert.AreEqual(new[] { "Error: Invalid input for \"CDC_STEP\"" }, chooseItem(1, new[] { "0", "12" }));
            Assert.AreEqual(0, items.SelectedIndex);
            Assert.AreEqual(new[] { "Error: Invalid input for \"ROUT_MAX\"" }, chooseItem(1, new[] { "4", "8" }));
            Assert.AreEqual(0, items.SelectedIndex);
            // Cancel falls back the same way, without a box, and label_pars stays empty.
            CollectionAssert.IsEmpty(chooseItem(1, null));
            Assert.AreEqual(0, items.SelectedIndex);
            Assert.AreEqual("", control<Label>("label_pars").Text);

            // An empty field, and off the step where the decimal mark is a comma.
            Assert.AreEqual(new[] { "Error: Invalid input for \"CDC_STEP\"" }, chooseItem(1, new[] { "0", "" }));
            Assert.AreEqual(0, items.SelectedIndex);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE, 12 must still be refused. The culture is restored in finally so that
            // later tests run in the old one.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.AreEqual(new[] { "Error: Invalid input for \"CDC_STEP\"" }, chooseItem(1, new[] { "0", "12" }));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.AreEqual("", control<Label>("label_pars").Text);
        }

        [Test]
        public void Run_StreamsToTheScreenAndTheRunLogUntilTestDone()
        {
            chooseBoard();
            load(programmer);
            // ROUT_MAX 0 and CDC_STEP 8 give the Scan range [0,8,56] that is then found in the run
            // log.
            chooseItem(1, new[] { "0", "8" });
            using (Driver driver = new Driver())
            {
                // Run turns itself off while the test runs. The wait of up to 20000 ms ends at the
                // first box, which must be Info: Test Done!, after which Run and the port list are
                // on again.
                control<Button>("button_run").PerformClick();
                Assert.IsFalse(control<Button>("button_run").Enabled);
                Assert.IsTrue(Helpers.waitFor(() => driver.Boxes.Count > 0, 20000));
                Assert.AreEqual(new[] { "Info: Test Done!" }, driver.Boxes);
            }
            Assert.IsTrue(control<Button>("button_run").Enabled);
            Assert.IsTrue(control<ComboBox>("comboBox_choose_port").Enabled);
            // Screen lines carry the > prefix and end in CRLF, so the result row is followed by a
            // fresh prompt.
            StringAssert.Contains("> 0, 24, 24, 0, 0, 0, 0\r\n> ", control<TextBox>("screen").Text);

            // The run log's name holds the port and 14 digits. Single requires exactly one such
            // file for this port.
            string runLog = Directory.GetFiles("c:/Talvavan/WELRIVAN/logs", "*_" + board.Port + "_*.txt").Single();
            StringAssert.IsMatch("_" + board.Port + @"_\d{14}\.txt$", runLog);
            string[] lines = File.ReadAllLines(runLog);
            // It starts with two <info> lines, an empty Platform and the test name, and it ends
            // with the board's done line.
            Assert.AreEqual(new[] { "<info> Platform # ", "<info> TestName # DDR CDC Scan " }, lines.Take(2).ToArray());
            CollectionAssert.Contains(lines, "Scan range [0,8,56]");
            CollectionAssert.Contains(lines, "0, 24, 24, 0, 0, 0, 0");
            Assert.AreEqual("DDR CDC Scan done", lines.Last());

            // Clear leaves only the prompt.
            control<Button>("button_clear").PerformClick();
            Assert.AreEqual("> ", control<TextBox>("screen").Text);
        }

        [Test]
        public void Run_WithScreenOutputDisabled_WritesTheRunLogOnly()
        {
            chooseBoard();
            load(programmer);
            chooseItem(0, null);
            // With checkBox_enableOut checked the screen keeps its text through the run, while the
            // run log still gets the output.
            control<CheckBox>("checkBox_enableOut").Checked = true;
            string screen = control<TextBox>("screen").Text;
            using (Driver driver = new Driver())
            {
                control<Button>("button_run").PerformClick();
                Assert.IsTrue(Helpers.waitFor(() => driver.Boxes.Count > 0, 20000));
            }
            Assert.AreEqual(screen, control<TextBox>("screen").Text);
            string runLog = Directory.GetFiles("c:/Talvavan/WELRIVAN/logs", "*_" + board.Port + "_*.txt").Single();
            // The run log ends with the PASS line and a single LF.
            StringAssert.EndsWith("DDR Basic Test PASS\n", File.ReadAllText(runLog));
        }

        [Test]
        public void Browse_PutsTheChosenLogInThePathBoxAndRemembersIt()
        {
            string runLog = Helpers.scanLog("browsed.txt", Helpers.SCAN_HEADER);
            // The dialog opens in a folder that exists; else Mono's opens in the last folder it
            // showed, which an earlier run has removed, and hangs.
            Settings.Default.LastLogPath = WorkingDirectory.Root;
            using (new Driver(dialog =>
            {
                // The file name field is the only ComboBox in DropDown style. Typing the path
                // there and clicking Open picks the file.
                ComboBox fileName = dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                fileName.Text = runLog;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Open").PerformClick();
            }))
            {
                control<Button>("button_repSelect").PerformClick();
            }
            // The chosen path lands in textBox_logpath, and its folder becomes LastLogPath.
            Assert.AreEqual(runLog, control<TextBox>("textBox_logpath").Text);
            Assert.AreEqual(WorkingDirectory.Root, Settings.Default.LastLogPath);
        }
    }
}
