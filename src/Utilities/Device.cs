/*
 * Talks to a test device over a serial port that presents a numbered text menu, loads that menu
 * into a table of test types and their parameters, and starts a chosen test. Commands are written
 * to the port, and replies arrive on the port's receive event, which routes them by uartMode. In
 * request mode the bytes are stored and requestOK is set for the waiting caller; in stream mode
 * each chunk goes to whileStreaming until the device's continue prompt ends the run through
 * doneStreaming. The expected order is to set portInfo, call initPort, then requestTestType,
 * optionally setTestPars, then runTest, and releasePort at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO.Ports;
using System.Text.RegularExpressions;

namespace WELRIVAN.Utilities
{
    class Device
    {
        #region define private var

        /// <summary>
        /// Receives one decoded chunk of device output.
        /// </summary>
        public delegate void StreamCallBack(String str);
        public delegate void SerialPortErrorCB(Object sender, EventArgs e);

        /// <summary>
        /// Chooses how serialPort_DataReceived routes incoming bytes; in NONE they are only logged.
        /// </summary>
        enum UART_MODE
        {
            REQUEST = 0,
            STREAM,
            NONE,
        }

        private UART_MODE uartMode;

        private SerialPort sp;
        /// <summary>
        /// Latest bytes received in request mode, read by requestPort once requestOK is set.
        /// </summary>
        private byte[] reqBuf;
        /// <summary>
        /// Set by the receive handler and polled by requestPort; the two run on different threads.
        /// </summary>
        private Boolean requestOK;

        /// <summary>
        /// Maps each test name to its list of settings. The first entry holds the menu number under
        /// the name "cue", and each later entry is one parameter with name, value, min, step, max
        /// and default strings. It stays null until requestTestType gets a reply.
        /// </summary>
        private Dictionary<String, LinkedList<Dictionary<String, String>>> testInfo = null;

        public Boolean isSelected = false;

        public Boolean isLoad = false;

        /// <summary>
        /// True from the moment a stream command is written until the end prompt arrives or the
        /// write fails.
        /// </summary>
        public Boolean isRunning = false;

        public SerialPortInfo portInfo = null;

        /// <summary>
        /// Called with each chunk of streamed output. It and doneStreaming are invoked without a
        /// null check, so both must be assigned before runTest.
        /// </summary>
        public StreamCallBack whileStreaming = null;

        public StreamCallBack doneStreaming = null;

        /// <summary>
        /// Called from the port's error event; it is also invoked directly, without a null check.
        /// </summary>
        public SerialPortErrorCB errorPort = null;

        public String loadPath = "";

        #endregion

        /// <summary>
        /// Closes and disposes the port in the same way as releasePort when the object is
        /// collected.
        /// </summary>
        ~Device()
        {
            try
            {
                if (sp != null)
                {
                    sp.Close();
                    sp.Dispose();
                    sp = null;
                }

                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }

        #region serialport callback functions

        /// <summary>
        /// Runs on the serial port's event thread: reads all waiting bytes and decodes them with
        /// the system default encoding before routing them.
        /// </summary>
        private void serialPort_DataReceived(Object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int byteLength = sp.BytesToRead;
                byte[] received = new byte[byteLength];
                sp.Read(received, 0, byteLength);
                String str = Encoding.Default.GetString(received);

                switch (uartMode)
                {
                    case UART_MODE.REQUEST:
                        {
                            // Each read replaces the buffer instead of appending to it, so the
                            // response is the latest chunk received before requestPort turns the
                            // mode off.
                            reqBuf = received;
                            requestOK = true;
                            break;
                        }
                    case UART_MODE.STREAM:
                        {
                            // This prompt marks the end of a test. It is removed from the final
                            // chunk, that chunk goes to doneStreaming, and any later data falls to
                            // NONE and is only logged.
                            if (str.Contains("Please press ENTER to continue:"))
                            {
                                str = str.Replace("Please press ENTER to continue:", "");
                                doneStreaming(str);
                                isRunning = false;
                                uartMode = UART_MODE.NONE;
                            }
                            else
                            {
                                whileStreaming(str);
                            }
                            break;
                        }
                    case UART_MODE.NONE:
                        {
                            log.debug("<UnknowSP>" + str);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
        }

        private void serialPort_ErrorReceived(Object sender, EventArgs e)
        {
            errorPort(sender, e);
        }

        #endregion

        /// <summary>
        /// Needs portInfo set first. Any open port is closed, then a new one is opened at 115200
        /// baud, 8 data bits, no parity and one stop bit, with both handlers attached. Errors are
        /// only logged.
        /// </summary>
        public Boolean initPort()
        {
            try
            {
                if (sp != null)
                {
                    if (sp.IsOpen)
                    {
                        sp.Close();
                    }
                }

                sp = new SerialPort();
                sp.PortName = portInfo.PortName;
                sp.BaudRate = 115200;
                sp.DataBits = 8;
                sp.StopBits = StopBits.One;
                sp.Parity = Parity.None;
                sp.WriteTimeout = 60 * 1000;
                sp.ReadTimeout = 60 * 1000;
                sp.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                sp.ErrorReceived += new SerialErrorReceivedEventHandler(serialPort_ErrorReceived);
                sp.Open();
            }
            catch (Exception ex)
            {
                log.debug("Init port error, port(" + portInfo.PortName + ")");
                log.error(ex.Message);
            }
            return true;
        }

        public Boolean releasePort()
        {
            try
            {
                if (sp != null)
                {
                    sp.Close();
                    sp.Dispose();
                    sp = null;
                }

                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Writes a test-start command and leaves the reply to the stream callbacks. Returns false
        /// without writing when the port is closed or the string is empty.
        /// </summary>
        private Boolean streamPort(String stStr)
        {
            try
            {
                if ((sp == null) || (!sp.IsOpen))
                {
                    log.debug("Stream error, serialport not init");
                    return false;
                }
                if ((stStr == null) || ("".Equals(stStr)))
                {
                    log.debug("Stream error, invalid req string");
                    return false;
                }
                // The mode and the running flag are set before writing, so output arriving at once
                // goes to the stream callbacks and an end prompt arriving at once clears the flag.
                uartMode = UART_MODE.STREAM;
                isRunning = true;
                sp.Write(stStr);

            }
            catch (Exception ex)
            {
                log.debug(ex.Message);
                isRunning = false;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes reqStr and blocks the caller until the receive handler sets requestOK, polling
        /// every 10 ms. On success, rspStr gets the decoded reply.
        /// </summary>
        private Boolean requestPort(String reqStr, ref String rspStr)
        {
            try
            {
                // Cleared before the write so a flag left over from an earlier request cannot end
                // the wait at once.
                requestOK = false;

                if ((sp == null) || (!sp.IsOpen))
                {
                    log.debug("Request error, serialport not init");
                    return false;
                }
                if ((reqStr == null) || ("".Equals(reqStr)))
                {
                    log.debug("Request error, invalid req string");
                    return false;
                }

                uartMode = UART_MODE.REQUEST;
                sp.Write(reqStr);

                Boolean isOKMeet = true;
                int times = 0;
                while (!requestOK)
                {
                    Thread.Sleep(10);
                    times++;
                    // Stops after 1001 sleeps of 10 ms, roughly ten seconds without a reply.
                    if (100 * 10 < times)
                    {
                        isOKMeet = false;
                        break;
                    }
                }
                // Reset so data arriving after this point is only logged and no longer overwrites
                // reqBuf.
                uartMode = UART_MODE.NONE;

                if (!isOKMeet)
                {
                    log.debug("Request error, read timeout");
                    return false;
                }
                rspStr = Encoding.Default.GetString(reqBuf);
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
                return false;
            }
            return true;
        }

        #region interface

        /*
         What each string in an element represents:
         min = ;
         default = ;
         value = ;
         name = ;
         max = ;
         step = ;
         */
        /// <summary>
        /// Load test type information
        /// </summary>
        public Boolean requestTestType()
        {
            // Sends a bare carriage return to get the menu, then turns each reply line that holds
            // digits followed by ": " into one test entry; other lines are skipped.
            log.debug("Request test type");
            String reqOutput = "";
            if (!requestPort("\r", ref reqOutput))
            {
                return false;
            }

            // A new table replaces the old one even if no line parses.
            testInfo = new Dictionary<String, LinkedList<Dictionary<string, string>>>();

            Boolean retValid = false;
            String[] formatLines = reqOutput.Split('\n');
            // Matches the digits followed by ": ", and they become the cue. For "3: Walk
            // [PAR(1,1,16)]" the cue is "3", the name is "Walk" and there is one parameter, PAR;
            // "12: Walk" gives the cue "12".
            String mTestTypePattern = @"\d+: ";
            Regex testReg = new Regex(mTestTypePattern);
            for (int i = 0; i < formatLines.Length; i++)
            {
                String formatLine = formatLines[i].Trim();
                Match testMch = testReg.Match(formatLine);
                if (testMch.Success)
                {
                    LinkedList<Dictionary<String, String>> parList = new LinkedList<Dictionary<String, String>>();
                    // For the matched text "3: ", trimming and then removing the colon leaves "3".
                    String testValue = testMch.Value.Trim().Replace(":", "");
                    //When we find a test type
                    String tmpTestName = formatLine.Replace(testValue + ": ", "").Trim();
                    Dictionary<String, String> tmpElement = new Dictionary<String, String>();
                    tmpElement.Add("name", "cue");
                    tmpElement.Add("value", testValue);
                    tmpElement.Add("max", "");
                    tmpElement.Add("min", "");
                    tmpElement.Add("step", "");
                    tmpElement.Add("default", "");
                    parList.AddLast(tmpElement);
                    //Test has option, find option"[...;...]"
                    String optionPattern = @"(?i)(?<=\[)(.*)(?=\])";
                    Regex optionReg = new Regex(optionPattern);
                    Match optionMch = optionReg.Match(formatLine);
                    if (optionMch.Success)
                    {
                        String batchStr = optionMch.Value; //Get each option string, we have PAR, BURST now.
                        String[] optionSubs = batchStr.Split(';'); //Get each par
                        // Only the bracketed part is removed and the name is not trimmed again, so
                        // "Walk [PAR(1,1,16)]" is stored under "Walk " with its trailing space.
                        tmpTestName = tmpTestName.Replace("[" + batchStr + "]", ""); //clear test name from option data
                        for (int j = 0; j < optionSubs.Length; j++)
                        {
                            String optionSub = optionSubs[j].Trim(); //Get one option, we have PAR now.
                            String parPattern = @"(?i)(?<=\()(.*)(?=\))";
                            Regex parReg = new Regex(parPattern);
                            Match parMch = parReg.Match(optionSub); //we have (4,8,2) now
                            if (parMch.Success)
                            {
                                //find the "PAR" is PAR(4,8,2)
                                String parStr = optionSub.Replace("(" + parMch.Value + ")", "");
                                // The three numbers are read as min, step, max: "PAR(1,1,16)"
                                // gives min 1, step 1, max 16, default 1, and an empty value until
                                // setTestPars fills it. An option without parentheses is skipped
                                // without logging.
                                String[] parSubs = parMch.Value.Split(',');
                                if (3 == parSubs.Length)
                                {
                                    Dictionary<String, String> tmpPar = new Dictionary<String, String>();
                                    tmpPar.Add("name", parStr);
                                    tmpPar.Add("value", "");
                                    tmpPar.Add("min", parSubs[0].Trim());
                                    tmpPar.Add("step", parSubs[1].Trim());
                                    tmpPar.Add("max", parSubs[2].Trim());
                                    tmpPar.Add("default", parSubs[0].Trim());
                                    parList.AddLast(tmpPar);
                                }
                                else
                                {
                                    log.debug("Invalid Parameter: " + batchStr);
                                }
                            }
                        }
                    }
                    // Dictionary.Add throws ArgumentException for a name already present, and this
                    // method has no catch, so a repeated name reaches the caller.
                    testInfo.Add(tmpTestName, parList);

                    if (!retValid)
                    {
                        retValid = true;
                    }
                }
            }
            if (!retValid)
            {
                log.debug("Request test type error, no valid type found");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Start test
        /// </summary>
        /// <returns>true:start running; false:something wrong</returns>
        public Boolean runTest(String typeName)
        {
            try
            {
                // testInfo must already have been loaded by requestTestType.
                if (!testInfo.ContainsKey(typeName))
                {
                    log.debug("Run test error, not valid test type name(" + typeName + ")");
                    return false;
                }
                // Three carriage returns, each waiting for a reply, step the device menu back to
                // its start before the test number is sent.
                for (int i = 0; i < 3; i++)
                {
                    //Run empty step to return to test home
                    String reqOutput = "";
                    if (!requestPort("\r", ref reqOutput))
                    {
                        log.debug("Run clean up berfore test error");
                        return false;
                    }
                }

                LinkedList<Dictionary<String, String>> valuePairs = testInfo[typeName];
                Dictionary<String, String> tmpElement = valuePairs.ElementAt(0);
                // A test whose list holds only the cue entry has no parameters, so sending its
                // number starts it and output streams at once.
                if (1 == valuePairs.Count)
                {
                    log.debug("Select test type(" + typeName + "): " + tmpElement["value"]);
                    if (!streamPort(tmpElement["value"] + "\r"))
                    {
                        log.debug("Run test error, set to device error");
                        return false;
                    }
                }
                else
                {
                    log.debug("Select test type(" + typeName + "): " + tmpElement["value"]);
                    String reqOutput = "";
                    // With parameters, the number is sent as a request, and the reply must contain
                    // "input", the device's prompt for values.
                    if (!requestPort(tmpElement["value"] + "\r", ref reqOutput))
                    {
                        log.debug("Select test type error(" + typeName + ")");
                        return false;
                    }
                    if (!reqOutput.Contains("input"))
                    {
                        log.debug("Select test type error(" + typeName + "), feedback(" + reqOutput + ")");
                        return false;
                    }
                    Thread.Sleep(100);
                    String parListValue = null;
                    String parListName = null;
                    // Joins the non-cue values in list order with commas. Values "4" and "2" give
                    // "4,2" and the log text "PAR:4;BURST:2". Values never set by setTestPars are
                    // empty strings, so two such parameters send ",".
                    for (int i = 0; i < valuePairs.Count; i++)
                    {
                        Dictionary<String, String> tmpPairs = valuePairs.ElementAt(i);
                        String pairName = tmpPairs["name"];
                        String pairValue = tmpPairs["value"];

                        if ("cue".Equals(pairName))
                        {
                            continue;
                        }
                        if ((parListValue == null) || (parListName == null))
                        {
                            parListValue = pairValue;
                            parListName = tmpPairs["name"] + ":" + tmpPairs["value"];
                        }
                        else
                        {
                            parListValue = parListValue + "," + pairValue;
                            parListName = parListName + ";" + tmpPairs["name"] + ":" + tmpPairs["value"];
                        }
                    }
                    log.debug("Run test type(" + typeName + ") with pars(" + parListName + ")");
                    if (!streamPort(parListValue + "\r"))
                    {
                        log.debug("Run test error, set to device error");
                        return false;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception, including a null menu before requestTestType, is logged and the
                // test counts as not started.
                log.debug(ex.Message);
                return false;
            }

            // True means only that the test was started; the end of the run is reported later
            // through doneStreaming.
            return true;
        }

        /// <summary>
        /// Set test pars, before which test type should be selected already
        /// </summary>
        /// <param name="parPairs"></param>
        /// <returns></returns>
        public Boolean setTestPars(String typeName, Dictionary<String, String> parPairs)
        {
            if (testInfo.Count == 0)
            {
                log.debug("Set test pars error, No valid test stored");
                return false;
            }
            if (!testInfo.ContainsKey(typeName))
            {
                log.debug("Set test pars error, not valid test type name(" + typeName + ")");
                return false;
            }

            // Every non-cue parameter needs a key in parPairs, and extra keys are ignored. If a
            // key is missing the method returns false, but parameters earlier in the list keep the
            // values already copied.
            for (int i = 0; i < testInfo[typeName].Count; i++)
            {
                if (!"cue".Equals(testInfo[typeName].ElementAt(i)["name"]))
                {
                    if (!parPairs.ContainsKey(testInfo[typeName].ElementAt(i)["name"]))
                    {
                        log.debug("Set test pars error, lacking par(" + testInfo[typeName].ElementAt(i)["name"] + ")");
                        return false;
                    }
                    // Writes into the stored dictionary, so this is the value runTest later sends.
                    testInfo[typeName].ElementAt(i)["value"] = parPairs[testInfo[typeName].ElementAt(i)["name"]];
                }
            }
            return true;
        }

        /// <summary>
        /// Get test list of current device
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public Boolean getTestList(ref String[] list)
        {
            if (testInfo.Count == 0)
            {
                log.debug("Get test list error, No valid test stored");
                return false;
            }
            int counter = 0;
            // Names come out in the dictionary's enumeration order and match the stored keys
            // exactly, so they can be passed back to the other methods.
            String[] namelist = new String[testInfo.Count];
            foreach (KeyValuePair<String, LinkedList<Dictionary<String, String>>> kvp in testInfo)
            {
                namelist[counter] = kvp.Key;
                counter = counter + 1;
            }
            list = namelist;
            return true;
        }

        /// <summary>
        /// Get test pars of selected test type
        /// </summary>
        /// <param name="pars"></param>
        /// <returns></returns>
        public Boolean getTestPars(String typeName, ref LinkedList<Dictionary<String, String>> pars)
        {
            if (testInfo.Count == 0)
            {
                log.debug("Get test pars error, No valid test stored");
                return false;
            }
            if (!testInfo.ContainsKey(typeName))
            {
                log.debug("Get test pars error, not valid test type name(" + typeName + ")");
                return false;
            }
            // Returns the stored list itself, so changes the caller makes to its dictionaries
            // change what runTest sends.
            pars = testInfo[typeName];
            return true;
        }

        /// <summary>
        /// Get test cue
        /// </summary>
        /// <param name="cue"></param>
        /// <returns></returns>
        public Boolean getTestCue(String typeName, ref int cue)
        {
            if (testInfo.Count == 0)
            {
                log.debug("Get test cue error, No valid test stored");
                return false;
            }
            if (!testInfo.ContainsKey(typeName))
            {
                log.debug("Get test cue error, not valid test type name(" + typeName + ")");
                return false;
            }

            LinkedList<Dictionary<String, String>> tmpPars = testInfo[typeName];
            Dictionary<String, String> tmpValues = tmpPars.ElementAt(0);
            try
            {
                // If the stored number does not parse, the error is logged and cue keeps the value
                // the caller passed in.
                cue = Int32.Parse(tmpValues["value"]);
            }
            catch (Exception ex)
            {
                log.error(ex.Message);
            }

            return true;
        }

        /// <summary>
        /// For test if test type name valid
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public Boolean hasTest(String typeName)
        {
            // False when no menu entries are loaded or the name is not an exact stored key.
            if (testInfo.Count == 0)
            {
                return false;
            }
            if (!testInfo.ContainsKey(typeName))
            {
                return false;
            }
            return true;
        }

        #endregion
    }
}
