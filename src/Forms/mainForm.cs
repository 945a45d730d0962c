/*
 * Runs the main test window. It keeps a pool of Device objects keyed by serial port name, rebuilt
 * from SerialPorts.GetPorts at load and on window message 537, and takes the user through picking
 * a port, flashing a file with SaharaQMSL.flashProgrammer, choosing a test and its parameters, and
 * starting it. While a test runs, the Device callbacks whileTesting and testDone marshal text to
 * the screen box with Invoke and append it to that run's log file, and a second thread animates
 * the progress bar until procSyncStop is set. A saved log can also be loaded into the shared
 * logAnalysis instance and shown in a report window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WELRIVAN.Utilities;
using WELRIVAN.Properties;
using System.Threading;
using System.Net;
using System.IO;

namespace WELRIVAN.Forms
{
    public partial class mainForm : Form
    {
        /* Define variables */
        private Dictionary<string, Device> devicePool = new Dictionary<string, Device>();
        /// <summary>
        /// Shared between the UI thread and barUpdateThread: false keeps the bar loop running, and
        /// true ends it and resets the bar to 0. It is volatile so the loop sees the UI thread's
        /// write.
        /// </summary>
        public volatile bool procSyncStop;
        /// <summary>
        /// Read by the streaming callbacks, which may run off the UI thread. When true, only screen
        /// printing is skipped; log file writes still happen.
        /// </summary>
        private volatile bool disableScreenOut;
        /// <summary>
        /// Set in mainForm_Load from logAnalysis.getInstance and used by button_analyse_Click. It
        /// is public, so other forms given this form can reach it.
        /// </summary>
        public logAnalysis logAnalyser;
        /// <summary>
        /// Holds the most recent progress bar thread. Each Run click replaces it with a new one.
        /// </summary>
        private Thread procThread;
        /// <summary>
        /// Path of the current run's log file, built by button_run_Click before the callbacks are
        /// attached. whileTesting and testDone append every chunk to this path.
        /// </summary>
        private string logFileName;
        /// <summary>
        /// Index of the last test type whose parameters were accepted. A cancelled parameter dialog
        /// restores this index, and -1 clears the selection.
        /// </summary>
        private int lastTypeIndex = -1;
        /// <summary>
        /// Set just before the type combo is reset to lastTypeIndex, so the SelectedIndexChanged
        /// event that the reset raises returns at once instead of reopening the parameter dialog.
        /// </summary>
        private bool isTypeFallBack;

        /* Define delegates */
        private delegate void myInvokePrint(string lineStr);
        /// <summary>
        /// Delegates used with Control.Invoke so that screen text, bar values and the end-of-test
        /// UI reset are applied on the UI thread.
        /// </summary>
        private delegate void myInvokeProcBar(int rtio);
        private delegate void myInvokeUpdateUI();

        /* Define dll import */
        [DllImport("user32.dll")]
        private static extern IntPtr FindWindow(IntPtr classname, string title);

        /// <summary>
        /// Used by FindAndMoveMsgBox to place a message box once its window handle has been found.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern void MoveWindow(IntPtr hwnd, int X, int Y, int nWidth, int nHeight, bool rePaint); 

        /// <summary>
        /// GetWindowRect fills a RECT of left, top, right and bottom. Read into a Rectangle, that
        /// puts the right edge in Width and the bottom edge in Height.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hwnd, out Rectangle rect);

        /// <summary>
        /// Only builds the designer controls. The port pool and the rest of the startup work happen
        /// in mainForm_Load.
        /// </summary>
        public mainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finalizer fallback: aborts the progress thread if one was started and calls releasePort
        /// on every pooled device. Any exception is logged rather than thrown.
        /// </summary>
        ~mainForm()
        {
            try
            {
                if (procThread != null)
                {
                    procThread.Abort();
                }
                if (devicePool.Count != 0)
                {
                    foreach (KeyValuePair<string, Device> item in devicePool)
                    {
                        devicePool[item.Key].releasePort();
                    }
                }
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }
        
        /// <summary>
        /// Rebuilds devicePool from the ports present now and keeps existing Device objects for
        /// ports that are still there, so their load and selection state carries over. It then
        /// refills the port combo and enables the path, Load and type controls to match the first
        /// device still marked selected. For example, with COM3 selected and running and COM4 idle,
        /// unplugging COM3 releases it, stops the bar, lists only COM4 with nothing selected, and
        /// shows "Testing device lost!".
        /// </summary>
        private void updatePortPool()
        {
            try
            {
                /* Get current choosed string name */
                string useTarget = "";
                // Remembers whether the selected port was mid-test before the pool is replaced,
                // because the new pool's Device objects for unseen ports start out not running.
                bool useTargetStatus = false;
                // With no selection, useTarget stays "" and useTargetStatus stays false, so the
                // lost-device steps below do nothing.
                if (devicePool.Count != 0 && comboBox_choose_port.SelectedItem != null)
                {
                    SerialPortInfo tempSel = (SerialPortInfo)comboBox_choose_port.SelectedItem;
                    useTarget = tempSel.PortName;

                    foreach (KeyValuePair<string, Device> item in devicePool)
                    {
                        if (item.Key.Equals(tempSel.PortName))
                        {
                            useTargetStatus = item.Value.isRunning;
                        }
                    }
                }
                /* Update target list */
                Dictionary<string, Device> newPool = new Dictionary<string, Device>();
                SerialPortInfo[] curArray = SerialPorts.GetPorts();
                foreach (var item in curArray)
                {
                    // A port joins the pool only when its descriptor contains both of these
                    // substrings. Every other port is ignored.
                    if (item.PortDescriptor.Contains("Talvavan") && item.PortDescriptor.Contains("9008"))
                    {
                        Device tempDevice = new Device();
                        tempDevice.isSelected = false;
                        tempDevice.isLoad = false;
                        tempDevice.portInfo = item;
                        
                        newPool.Add(item.PortName, tempDevice);
                    }
                }
                /* Clear running tag if the device is not in pool */
                if (!newPool.ContainsKey(useTarget))
                {
                    if (useTargetStatus)
                    {
                        devicePool[useTarget].releasePort();
                        procSyncStop = true;
                        comboBox_choose_port.Enabled = true;
                    }
                }
                /* Copy device in old pool to new pool */
                foreach (KeyValuePair<string, Device> item in devicePool)
                {
                    // Swaps the freshly made Device for the existing one, so isLoad, isSelected,
                    // loadPath and any callbacks already attached survive the rebuild.
                    if (newPool.ContainsKey(item.Key))
                    {
                        newPool.Remove(item.Key);
                        newPool.Add(item.Key, devicePool[item.Key]);
                    }
                }
                /* Update lists( target & type list) */
                devicePool = newPool;

                bool isFounded = false;
                string firstUsed = "";
                int portIndex = 0;
                /* Clear port link list */
                comboBox_choose_port.Items.Clear();
                // Controls start disabled and are turned back on only when a selected device is
                // found below.
                textBox_path.Enabled = false;
                button_load.Enabled = false;
                comboBox_type.Enabled = false;
                if (devicePool.Count != 0)
                {
                    foreach (KeyValuePair<string, Device> item in devicePool)
                    {
                        Device tempDevice = item.Value;
                        /* Add to list */
                        comboBox_choose_port.Items.Add(tempDevice.portInfo);
                        /* Update selected item */
                        if (tempDevice.isSelected && !isFounded)
                        {
                            // Setting SelectedIndex changes the index from -1 after the Clear,
                            // which raises comboBox_choose_port_SelectedIndexChanged for this
                            // device.
                            comboBox_choose_port.SelectedIndex = portIndex;
                            if (tempDevice.isLoad)
                            {
                                // The test type list is refilled only when the device is idle. A
                                // running device keeps its type combo as it was.
                                if (!useTargetStatus)
                                {
                                    textBox_path.Enabled = false;
                                    button_load.Enabled = false;
                                    comboBox_type.Enabled = true;
                                    /* Update comboBox */
                                    string[] testTypeList = null;
                                    if (!devicePool[item.Key].getTestList(ref testTypeList))
                                    {
                                        popErrors("Error", "Load test type error!");
                                        // Returning here skips adding the remaining ports to the
                                        // combo and skips the lost-device popup.
                                        return;
                                    }
                                    comboBox_type.Items.Clear();
                                    foreach (string typeTemp in testTypeList)
                                    {
                                        comboBox_type.Items.Add(typeTemp);
                                    }
                                }
                            }
                            else
                            {
                                textBox_path.Enabled = true;
                                button_load.Enabled = true;
                                comboBox_type.Enabled = false;
                            }
                            /* Making sure select the first one */
                            firstUsed = item.Key;
                            isFounded = true;
                        }
                        // Only the first selected device stays selected. Any later device with
                        // isSelected set has the flag cleared, so at most one is marked.
                        if (isFounded && !firstUsed.Equals(item.Key))
                        {
                            devicePool[item.Key].isSelected = false;
                        }
                        portIndex++;
                    }
                }
                else
                {
                    textBox_path.Enabled = false;
                    button_load.Enabled = false;
                    comboBox_type.Enabled = false;
                    // With an empty pool, Run is disabled too. When devices exist, the Run button
                    // is left as it was.
                    button_run.Enabled = false;
                }
                /* Pop up error */
                if (!newPool.ContainsKey(useTarget))
                {
                    // The popup comes last, after the combo and controls already show the new
                    // pool, because MessageBox.Show blocks until it is dismissed.
                    if (useTargetStatus)
                    {
                        popErrors("Error", "Testing device lost!");
                    }
                }
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }

        #region Windows message callback
        /// <summary>
        /// On message 537 the port pool is rebuilt before the base handler runs. Every other
        /// message goes straight to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 537)
            {
                updatePortPool();
            }
            base.WndProc(ref m);
        }
        #endregion

        #region Make pop-up error window show at parents window's middle location
        /// <summary>
        /// Starts a thread that polls FindWindow by title until the box exists, then moves it to
        /// (x, y) and keeps its size. The thread is started before MessageBox.Show because Show
        /// blocks the caller. The polling does not stop if no window with that title ever appears.
        /// </summary>
        private void FindAndMoveMsgBox(int x, int y, bool repaint, string title)
        {
            Thread setMsgBoxThread = new Thread(() =>
            {
                IntPtr hwnd = IntPtr.Zero;
                // polling until found window
                do
                {
                    hwnd = FindWindow(IntPtr.Zero, title);
                } while (hwnd == IntPtr.Zero);
                // get windows size
                Rectangle rect = new Rectangle();
                GetWindowRect(hwnd, out rect);
                // move popup windows
                MoveWindow(hwnd, x, y, rect.Width - rect.X, rect.Height - rect.Y, repaint);
            }
            );
            setMsgBoxThread.Start();
        }
        #endregion

        #region Screen Output
        public void screenClear()
        {
            // Resets the screen to just the prompt, matching what screenPrint and screenPrintLn
            // leave at the start of a new line.
            screen.Text = "> ";
        }

        /// <summary>
        /// Removes the first lineNum lines. For "a\r\nb\r\nc\r\nd" with lineNum 2, matches[1].Index
        /// is 4, plus 2 gives 6, and the text becomes "c\r\nd".
        /// </summary>
        public void screenDelBeginLines(int lineNum)
        {
            if (lineNum <= 0)
            {
                return;
            }
            try
            {
                Regex wextReg = new Regex("\r\n");
                MatchCollection matches = wextReg.Matches(screen.Text);
                // Text is removed only while at least one line break would remain after the cut.
                // If lineNum is equal to or greater than the number of breaks, nothing is removed.
                if (lineNum < matches.Count)
                {
                    int tempIndex = matches[lineNum - 1].Index + 2;
                    screen.Text = screen.Text.Substring(tempIndex, screen.Text.Length - tempIndex);
                }
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }
        
        /// <summary>
        /// Turns each "\n" into a CRLF followed by the "&gt; " prompt and ends with one more. For
        /// example, "ok\nend" is written as "ok\r\n&gt; end\r\n&gt; ".
        /// </summary>
        public void screenPrintLn(string line)
        {
            string tempStr = line.Replace("\n", "\r\n> ") + "\r\n> ";
            screen.AppendText(tempStr);
        }

        /// <summary>
        /// Same prompt handling as screenPrintLn but without the closing line break, so streamed
        /// chunks join up on the current line.
        /// </summary>
        public void screenPrint(string content)
        {
            string tempStr = content.Replace("\n", "\r\n> ");
            screen.AppendText(tempStr);
        }
        #endregion

        /* Common Method */
        #region Common Method
        public void popErrors(string title, string content)
        {
            // Places the box's top-left corner one third of the way across and down the form. A
            // form at (100, 200) sized 690x480 gives (330, 360).
            FindAndMoveMsgBox(Location.X + Size.Width / 3, Location.Y + Size.Height / 3, true, title);
            MessageBox.Show(this, content, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void popInfo(string title, string content)
        {
            FindAndMoveMsgBox(Location.X + Size.Width / 3, Location.Y + Size.Height / 3, true, title);
            MessageBox.Show(this, content, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Writes one "name: value" line per pair, up to the shorter array's length: three names
        /// with two values give two lines. comboBox_type_SelectedIndexChanged later splits this
        /// text on newlines and colons.
        /// </summary>
        public void updateLabelPars(string[] names, string[] pars)
        {
            string tempStr = "";
            int arrayLength = names.Length < pars.Length ? names.Length : pars.Length;
            for (int i = 0; i < arrayLength; i++)
            {
                tempStr += names[i] + ": " + pars[i] + "\n"; 
            }
            label_pars.Text = tempStr;
        }

        /// <summary>
        /// Same as the string overload, except each double goes through its default ToString, so
        /// the value's format follows the current culture.
        /// </summary>
        public void updateLabelPars(string[] names, double[] pars)
        {
            string tempStr = "";
            int arrayLength = names.Length < pars.Length ? names.Length : pars.Length;
            for (int i = 0; i < arrayLength; i++)
            {
                tempStr += names[i] + ": " + pars[i] + "\n";
            }
            label_pars.Text = tempStr;
        }
        #endregion


        /* Callback Method */
        #region Callback Method
        private void errorSerialPort(object sender, System.EventArgs e)
        {
            // Logs the error, shows the box, and then ends the whole process with exit code 0 as
            // soon as the box is dismissed.
            try
            {
                log.error("Serial port encounter a error!");
                popErrors("Error", "Serial port encounter a fetal error, program will be closed!");
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }
        
        /// <summary>
        /// Streaming callback passed to the Device in button_run_Click. Each chunk is printed
        /// through Invoke unless output is disabled, and it is always appended to logFileName. The
        /// file is opened and closed on each call, so the log on disk stays current during the run.
        /// </summary>
        private void whileTesting(string inStr)
        {
            try
            {
                if (!disableScreenOut)
                {
                    myInvokePrint myInvoke = new myInvokePrint(this.screenPrint);
                    this.Invoke(myInvoke, new object[] { inStr });
                }
                /* Write to file */
                FileStream fs = new FileStream(logFileName, FileMode.Append);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(inStr);
                sw.Flush();
                sw.Close();
                fs.Close();
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }

        /// <summary>
        /// Runs on the UI thread through Invoke from testDone. Setting procSyncStop ends
        /// barUpdateThread's loop and resets the bar to 0, then the selection controls and Run are
        /// unlocked.
        /// </summary>
        private void updateUI()
        {
            procSyncStop = true;
            comboBox_choose_port.Enabled = true;
            comboBox_type.Enabled = true;
            button_run.Enabled = true;
            popInfo("Info", "Test Done!");
        }

        /// <summary>
        /// Final streaming callback: the last chunk is handled like whileTesting, and then updateUI
        /// is invoked. Invoke waits for updateUI, including its modal "Test Done!" box, before
        /// returning to the caller.
        /// </summary>
        private void testDone(string inStr)
        {
            try
            {
                if (!disableScreenOut)
                {
                    myInvokePrint myInvoke = new myInvokePrint(this.screenPrint);
                    this.Invoke(myInvoke, new object[] { inStr });
                }
                /* Write to file */
                FileStream fs = new FileStream(logFileName, FileMode.Append);
                StreamWriter sw = new StreamWriter(fs);
                sw.Write(inStr);
                sw.Flush();
                sw.Close();
                fs.Close();
                /* Update UI */
                myInvokeUpdateUI myInvokeUI = new myInvokeUpdateUI(this.updateUI);
                this.Invoke(myInvokeUI);
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }
        #endregion

        #region Progress Bar
        private void runDisUpdate(int rtio)
        {
            // The value must lie within the bar's Minimum and Maximum. barUpdateThread only sends
            // 0 to 99.
            progressBar_run.Value = rtio;
        }

        /// <summary>
        /// Shows activity rather than real progress: the value steps by 1 every 50 ms and wraps at
        /// 100, so one sweep takes about 5 seconds. Once procSyncStop is set, the loop exits and
        /// the bar returns to 0.
        /// </summary>
        private void barUpdateThread()
        {
            try
            {
                int totalTick = 0;
                myInvokeProcBar myInvokeBar = new myInvokeProcBar(this.runDisUpdate);
                while (!procSyncStop)
                {
                    // Invoke blocks until the UI thread applies the value, so the bar never falls
                    // behind by more than one tick.
                    this.Invoke(myInvokeBar, new object[] { totalTick % 100 });
                    Thread.Sleep(50);
                    totalTick++;
                }
                this.Invoke(myInvokeBar, new object[] { 0 });
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }
        #endregion
        /* Load & Paste Method */
        #region Load & Paste Method
        private void mainForm_Load(object sender, EventArgs e)
        {
            // The input controls start disabled. updatePortPool at the end enables them once a
            // selected device is found.
            try
            {
                this.Text = PARs.TOOL_SHOWNAME + " " + PARs.VERSION_STRING;
                textBox_path.Enabled = false;
                button_load.Enabled = false;
                comboBox_type.Enabled = false;
                button_run.Enabled = false;
                /* Starting analyse */
                logAnalyser = logAnalysis.getInstance();
                /* Print welcome info */
                screenPrint("> ");
                screenPrintLn(PARs.TOOL_SHOWNAME + " " + PARs.VERSION_STRING);
                for (int i = 0; i < PARs.SCREEN_WELCOME_INFO.Length; i++)
                {
                    screenPrintLn(PARs.SCREEN_WELCOME_INFO[i]);
                }
                /* Checking dir exit status */
                if (!Directory.Exists(PARs.LOG_PATH))
                {
                    try
                    {
                        Directory.CreateDirectory(PARs.LOG_PATH);
                    }
                    catch
                    {
                        popErrors("Error", "Create Log's Dir Error!");
                    }
                }
                /* Adding help document */
                helpProvider_main.HelpNamespace = Application.StartupPath + "\\doc\\userguide.pdf";
                helpProvider_main.SetShowHelp(this, true);
    
                updatePortPool();
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }

        private void mainForm_Disposed(object sender, EventArgs e)
        {
            // The form's Dispose suppresses the finalizer, so the bar thread and the pooled ports
            // are let go here.
            procSyncStop = true;
            // The loop calls releasePort on every device, whether or not it was selected or
            // loaded.
            foreach (KeyValuePair<string, Device> item in devicePool)
            {
                devicePool[item.Key].releasePort();
            }
        }

        /// <summary>
        /// Marks the chosen port's device as selected and sets the controls from its state: an idle
        /// loaded device gets its type list refilled and its port initialised again, while an
        /// unloaded one enables the path box and Load. A different device that was selected has its
        /// port released and its flag cleared.
        /// </summary>
        private void comboBox_choose_port_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                SerialPortInfo tempSel = (SerialPortInfo)comboBox_choose_port.SelectedItem;
                foreach (KeyValuePair<string, Device> item in devicePool)
                {
                    /* Toggle the selected tag */
                    if (item.Key.Equals(tempSel.PortName))
                    {
                        devicePool[item.Key].isSelected = true;
                        /* Handle controller UI status */
                        if (devicePool[item.Key].isLoad)
                        {
                            if (!devicePool[item.Key].isRunning)
                            {
                                textBox_path.Enabled = false;
                                button_load.Enabled = false;
                                comboBox_type.Enabled = true;
                                /* Update comboBox */
                                string[] testTypeList = null;
                                if (!devicePool[item.Key].getTestList(ref testTypeList))
                                {
                                    popErrors("Error", "Load test type error!");
                                    // Returning here leaves the rest of the pool unvisited, so a
                                    // previously selected device keeps its flag and its port.
                                    return;
                                }
                                comboBox_type.Items.Clear();
                                foreach (string typeTemp in testTypeList)
                                {
                                    comboBox_type.Items.Add(typeTemp);
                                }
                                /* Re-init port after change target */
                                devicePool[item.Key].initPort();
                            }
                        }
                        else
                        {
                            textBox_path.Enabled = true;
                            button_load.Enabled = true;
                            comboBox_type.Enabled = false;
                        }
                    }
                    else
                    {
                        /* Release port */
                        if (devicePool[item.Key].isSelected)
                        {
                            devicePool[item.Key].releasePort();
                        }
                        /* Off the selected tag */
                        devicePool[item.Key].isSelected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }

        private void textBox_path_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Return key acts. Every other key is ignored here.
            try
            {
                if (Keys.Return == e.KeyCode)
                {
                    /* Get the bin path */
                    uint portNum = 0;
                    string binPath = textBox_path.Text;
                    // An empty or missing path stops before any port work, so nothing is sent to
                    // the target.
                    if ("".Equals(binPath) || !File.Exists(binPath))
                    {
                        popErrors("Error", "Not a valid file path!");
                        return;
                    }
                    /* Get the selected comPort name */
                    string comPortTemp = ((SerialPortInfo)comboBox_choose_port.SelectedItem).PortName.ToUpper();
                    /* Checking the comPort format */
                    Regex portRex = new Regex(@"COM[0-9]+");
                    // Finds "COM" plus digits in the upper-cased port name. For example, "com12"
                    // becomes "COM12" and then port number 12.
                    Match portMatch = portRex.Match(comPortTemp);
                    if (!portMatch.Success)
                    {
                        log.info("Checking serialport error, (" + comPortTemp + ")");
                        popErrors("Error", "Invalid Port Name!");
                        return;
                    }
                    portNum = uint.Parse(portMatch.Value.Replace("COM", ""));
                    /* Download flash programmer */
                    log.info("Try to load file \"" + binPath + "\" on port (COM" + portNum + ")");
                    // The file is flashed before the pool is checked for a selected device. If
                    // flashing fails, no device state changes.
                    if (!SaharaQMSL.flashProgrammer(portNum, binPath))
                    {
                        log.info("Load file failed!");
                        popErrors("Error", "Load file to target failed!");
                        return;
                    }
                    /* Add load file to pool */
                    foreach (KeyValuePair<string, Device> item in devicePool)
                    {
                        if (devicePool[item.Key].isSelected)
                        {
                            // isLoad is set only once initPort and requestTestType succeed, so a
                            // device whose menu does not come stays unloaded, with an error box.
                            devicePool[item.Key].loadPath = binPath;
                            /* Init device port */
                            if (!devicePool[item.Key].initPort())
                            {
                                // initPort gives no message box of its own here, and loadPath has
                                // already been set even though isLoad stays false.
                                return;
                            }
                            /* Retrieve support test */
                            if (!devicePool[item.Key].requestTestType())
                            {
                                popErrors("Error", "Load test type error!");
                                return;
                            }
                            devicePool[item.Key].isLoad = true;
                            textBox_path.Enabled = false;
                            button_load.Enabled = false;
                            comboBox_type.Enabled = true;
                            /* Update comboBox */
                            string[] testTypeList = null;
                            if (!devicePool[item.Key].getTestList(ref testTypeList))
                            {
                                popErrors("Error", "Load test type error!");
                                return;
                            }
                            comboBox_type.Items.Clear();
                            foreach (string typeTemp in testTypeList)
                            {
                                comboBox_type.Items.Add(typeTemp);
                            }
                            /* Save path for open dialog for next loading */
                            Settings.Default.LastBinPath = Path.GetDirectoryName(textBox_path.Text);
                            // Only the folder is saved, and it is saved only after the whole load
                            // succeeds. button_load_Click opens its dialog there next time.
                            Settings.Default.Save();
                            /* End */
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }

        /// <summary>
        /// Fills textBox_path from the file dialog and then runs the same flash, init and type-list
        /// steps as pressing Return in the path box.
        /// </summary>
        private void button_load_Click(object sender, EventArgs e)
        {
            try
            {
                // LastBinPath holds the folder of the file of the last successful load.
                openFileDialog.InitialDirectory = Settings.Default.LastBinPath;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    textBox_path.Text = openFileDialog.FileName;
                    /* Get the bin path */
                    uint portNum = 0;
                    string binPath = textBox_path.Text;
                    if ("".Equals(binPath) || !File.Exists(binPath))
                    {
                        popErrors("Error", "Not a valid file path!");
                        return;
                    }
                    /* Get the selected comPort name */
                    string comPortTemp = ((SerialPortInfo)comboBox_choose_port.SelectedItem).PortName.ToUpper();
                    /* Checking the comPort format */
                    Regex portRex = new Regex(@"COM[0-9]+");
                    Match portMatch = portRex.Match(comPortTemp);
                    if (!portMatch.Success)
                    {
                        log.info("Checking serialport error, (" + comPortTemp + ")");
                        popErrors("Error", "Invalid Port Name!");
                        return;
                    }
                    // The digits after "COM" become the port number passed to
                    // SaharaQMSL.flashProgrammer. For example, "COM7" gives 7.
                    portNum = uint.Parse(portMatch.Value.Replace("COM", ""));
                    /* Download flash programmer */
                    log.info("Try to load file \"" + binPath + "\" on port (COM" + portNum + ")");
                    if (!SaharaQMSL.flashProgrammer(portNum, binPath))
                    {
                        log.info("Load file failed!");
                        popErrors("Error", "Load file to target failed!");
                        return;
                    }
                    /* Add load file to pool */
                    foreach (KeyValuePair<string, Device> item in devicePool)
                    {
                        if (devicePool[item.Key].isSelected)
                        {
                            devicePool[item.Key].loadPath = binPath;
                            /* Init device port */
                            if (!devicePool[item.Key].initPort())
                            {
                                // The method ends quietly when initPort fails. The device keeps
                                // the new loadPath but is not marked as loaded.
                                return;
                            }
                            /* Retrieve support test */
                            if (!devicePool[item.Key].requestTestType())
                            {
                                popErrors("Error", "Load test type error!");
                                return;
                            }
                            // isLoad is set only after initPort and requestTestType both succeed.
                            // Later port changes and pool rebuilds use it to decide between
                            // refilling the type list and asking for a file.
                            devicePool[item.Key].isLoad = true;
                            textBox_path.Enabled = false;
                            button_load.Enabled = false;
                            comboBox_type.Enabled = true;
                            /* Update comboBox */
                            string[] testTypeList = null;
                            if (!devicePool[item.Key].getTestList(ref testTypeList))
                            {
                                popErrors("Error", "Load test type error!");
                                return;
                            }
                            comboBox_type.Items.Clear();
                            foreach (string typeTemp in testTypeList)
                            {
                                comboBox_type.Items.Add(typeTemp);
                            }
                            /* Save path for open dialog for next loading */
                            Settings.Default.LastBinPath = Path.GetDirectoryName(textBox_path.Text);
                            Settings.Default.Save();
                            /* End */
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }
        #endregion

        #region Testing Type
        /// <summary>
        /// Prepares the selected test: if the device reports more than one parameter set, a modal
        /// parForm is shown and a cancel returns the combo to lastTypeIndex. The name: value lines
        /// in label_pars are then sent to setTestPars, and Run is enabled only once that succeeds.
        /// </summary>
        private void comboBox_type_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Re-entry guard: the reset below raises this event again, and the flag makes that
                // second call clear itself and return at once.
                if (isTypeFallBack)
                {
                    isTypeFallBack = false;
                    return;
                }
                /* Getting the configure putted down */
                SerialPortInfo tempSel = (SerialPortInfo)comboBox_choose_port.SelectedItem;
                string tempTest = (string)comboBox_type.SelectedItem;
                if (!devicePool.ContainsKey(tempSel.PortName))
                {
                    return;
                }
                /* Getting available test pars */
                if (!devicePool[tempSel.PortName].hasTest(tempTest))
                {
                    return;
                }
                /* Get target pars */
                LinkedList<Dictionary<String, String>> parList = null;
                if (!devicePool[tempSel.PortName].getTestPars(tempTest, ref parList))
                {
                    popErrors("Error", "Load test type error!");
                    return;
                }
                // With zero or one parameter set, no dialog is shown and the label is cleared, so
                // setTestPars gets an empty dictionary.
                if (parList.Count > 1)
                {
                    parForm parFm = new parForm(this, tempTest, parList);
                    parFm.ShowDialog(this);
                    parFm.Focus();
                    if (!parFm.getResult())
                    {
                        isTypeFallBack = true;
                        log.debug("Set parameter of <" + tempTest + "> error!");
                        // This assignment raises SelectedIndexChanged again. With lastTypeIndex
                        // -1, the combo ends up with no selection.
                        comboBox_type.SelectedIndex = lastTypeIndex;
                        return;
                    }
                }
                else
                {
                    label_pars.Text = "";
                }
                /* Check all has been done */
                string[] tempStringSet = label_pars.Text.Split('\n');
                Dictionary<string, string> tempSet = new Dictionary<string, string>();
                for (int i = 0; i < tempStringSet.Length; i++)
                {
                    // Lines that do not split into exactly two parts are skipped, including empty
                    // lines and values that contain a colon. A repeated name makes Add throw, and
                    // the catch logs it, so setTestPars is not reached.
                    string[] oneValue = tempStringSet[i].Split(':');
                    if (2 == oneValue.Length)
                    {
                        tempSet.Add(oneValue[0].Trim(), oneValue[1].Trim());
                    }
                }
                // If setTestPars fails, Run keeps its previous enabled state and lastTypeIndex is
                // not updated.
                if (!devicePool[tempSel.PortName].setTestPars(tempTest, tempSet))
                {
                    return;
                }
                button_run.Enabled = true;
                lastTypeIndex = comboBox_type.SelectedIndex;
                isTypeFallBack = false;
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }

        private void checkBox_enableOut_CheckedChanged(object sender, EventArgs e)
        {
            // Only the screen echo follows this box. Log files are written whether it is checked
            // or not.
            if (checkBox_enableOut.Checked)
            {
                disableScreenOut = true;
            }
            else
            {
                disableScreenOut = false;
            }
        }

        private void button_clear_Click(object sender, EventArgs e)
        {
            screenClear();
        }

        /// <summary>
        /// Starts the chosen test. It creates this run's log file with a header, attaches the three
        /// callbacks, locks the selection controls, starts the bar thread, and then calls runTest.
        /// If runTest fails, the controls are unlocked and the bar is stopped.
        /// </summary>
        private void button_run_Click(object sender, EventArgs e)
        {
            try
            {
                /* Getting the configure putted down */
                SerialPortInfo tempSel = (SerialPortInfo)comboBox_choose_port.SelectedItem;
                string tempTest = (string)comboBox_type.SelectedItem;
                // If the port is no longer pooled or the test is not offered, the method returns
                // with nothing written or locked.
                if (!devicePool.ContainsKey(tempSel.PortName))
                {
                    return;
                }
                /* Getting available test pars */
                if (!devicePool[tempSel.PortName].hasTest(tempTest))
                {
                    return;
                }
                /* New Log file */
                DateTime timeNow = DateTime.Now;
                string timeFormat = "yyyyMMddHHmmss";
                // The name is the log folder, host name, port name and a 14-digit local timestamp.
                // Two runs on one port in the same second share a file, and the Append mode adds
                // to it.
                logFileName = PARs.LOG_PATH + "\\" + Dns.GetHostName() + "_" + tempSel.PortName + "_" + timeNow.ToString(timeFormat) + ".txt";
                FileStream fs = new FileStream(logFileName, FileMode.Append);
                StreamWriter sw = new StreamWriter(fs);
                sw.WriteLine("<info> Platform # ");
                sw.WriteLine("<info> TestName # " + tempTest);
                sw.Flush();
                sw.Close();
                fs.Close();
                /* Final running set */
                devicePool[tempSel.PortName].errorPort = new Device.SerialPortErrorCB(errorSerialPort);
                devicePool[tempSel.PortName].whileStreaming = new Device.StreamCallBack(whileTesting);
                devicePool[tempSel.PortName].doneStreaming = new Device.StreamCallBack(testDone);
                comboBox_choose_port.Enabled = false;
                comboBox_type.Enabled = false;
                button_run.Enabled = false;
                /* Starting progress bar thread */
                // Cleared here, before runTest, so a failed start that sets it is not undone by
                // the new thread.
                procSyncStop = false;
                procThread = new Thread(new ThreadStart(barUpdateThread));
                procThread.Start();
                /* Testing */
                if (!devicePool[tempSel.PortName].runTest(tempTest))
                {
                    // Setting this flag lets the just-started bar thread finish its loop and reset
                    // the bar to 0.
                    procSyncStop = true;
                    comboBox_choose_port.Enabled = true;
                    comboBox_type.Enabled = true;
                    button_run.Enabled = true;
                    popErrors("Error", "Start test error!");
                }
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }
        #endregion

        #region Reporting
        private void button_repSelect_Click(object sender, EventArgs e)
        {
            // Opens in the folder of the last chosen log. Only the folder is saved, and only when
            // a file is picked.
            openFileDialog_repPar.InitialDirectory = Settings.Default.LastLogPath;
            if (openFileDialog_repPar.ShowDialog() == DialogResult.OK)
            {
                textBox_logpath.Text = openFileDialog_repPar.FileName;
                /* Save this path to setting */
                Settings.Default.LastLogPath = Path.GetDirectoryName(textBox_logpath.Text);
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Runs on the UI thread. The status label is repainted with Update first, because
        /// loadLogFile and doPreScan block the window until they finish.
        /// </summary>
        private void button_analyse_Click(object sender, EventArgs e)
        {
            label_rep_status.Text = "Loading file, please wait...";
            label_rep_status.Update();
            /* Read pars from log file */

            if (!logAnalyser.loadLogFile(textBox_logpath.Text))
            {
                label_rep_status.Text = "Load File Error!";
                log.info("Load log file error");
                popErrors("Error", "Not a valid log file!");
                return;
            }
            /* Pre-scanning file */
            if (!logAnalyser.doPreScan())
            {
                label_rep_status.Text = "Load File Error(Pre-scan)!";
                log.info("Do pre-scan error");
                popErrors("Error", "Do pre-scan error!");
                return;
            }
            label_rep_status.Text = "Load File Succeed!";

            /* Show the report window */
            repForm repFm = new repForm(this);
            repFm.Text = "Log Report (" + textBox_logpath.Text + ")";
            repFm.ShowDialog(this);
            repFm.Focus();

        }
        #endregion

    }
}
