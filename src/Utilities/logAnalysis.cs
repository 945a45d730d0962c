/*
 * Loads a comma-separated test log into static arrays and derives the rout and cdc ranges, the
 * steps and the pass window from it. It then turns the data into pass/fail segments along the read
 * and write cdc axes and can write them out as HTML tables. loadLogFile must succeed first: it
 * fills dataArray, summary and the range fields, and the getters and analysis methods refuse to
 * run until it has. getAnalyseResRead, getAnalyseResWrite and analyseCDC collect pass runs for one
 * rout and cdc, and a merge step fills the gaps so the segments cover the whole range from minimum
 * to maximum. doPreScan repeats the read and write analyses over a grid of rout and cdc values and
 * stores one 0/1 array per rout. getInstance clears the loaded and prescanned flags, so a reload
 * is needed after each call to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;

namespace WELRIVAN.Utilities
{
    /// <summary>
    /// Singleton: the constructor is private and getInstance hands out one shared instance. Loaded
    /// data sits partly in static fields (dataArray, summary, loadFile, preScanOK) and partly in
    /// instance fields, and initAllVars resets both sets together.
    /// </summary>
    public class logAnalysis
    {
        /// <summary>
        /// True only after loadLogFile has read at least one data line without an exception;
        /// getInstance and initAllVars set it back to false.
        /// </summary>
        private static bool loadFile = false;
        private int datLineCnt = 0;
        /// <summary>
        /// Store of parsed log lines. The first index is the column (CUE_ROUT, CUE_RDCDC,
        /// CUE_WRCDC, then four counts) and the second is the data-line number, valid only below
        /// datLineCnt.
        /// </summary>
        private static int[,] dataArray;
        /// <summary>
        /// One SUM_PASS or SUM_FAIL flag per data line, at the same index as the second dimension
        /// of dataArray.
        /// </summary>
        private static int[] summary;
        /// <summary>
        /// Set by doPreScan; getPreScanRes hands out the stored prescan lists only while it is
        /// true.
        /// </summary>
        private static bool preScanOK = false;

        /// <summary>
        /// MAX_PARS is the count of comma-separated integers a data line must hold. MAX_LINE caps
        /// the lines read and sizes every working array, so each int[MAX_LINE] takes about 20 MB.
        /// </summary>
        private const int MAX_PARS = 7;
        private const int MAX_LINE = 5000000;

        /// <summary>
        /// summary holds only these two values; the HTML writers print PASS for SUM_PASS and FAIL
        /// for anything else.
        /// </summary>
        public const int SUM_PASS = 1;      //log 中代表error 0；PASS 1；
        public const int SUM_FAIL = 0;  //log文件的类型
        /// <summary>
        /// fileType values accepted by saveAnalyseRes2html; any other value makes it return false.
        /// </summary>
        public const int FILETYPE_RD = 0;
        public const int FILETYPE_WR = 1;
        /// <summary>
        /// Column indices into dataArray for rout, read cdc and write cdc.
        /// </summary>
        private const int CUE_ROUT = 0;
        private const int CUE_RDCDC = 1;
        private const int CUE_WRCDC = 2;
        private const int COLOR_TITLE = 4;//这些好像没用处
        private const int COLOR_ITEM = 3;
        private const int COLOR_CONTENT = 6;
        /// <summary>
        /// Lines containing this marker carry one item#value pair for infoHash.
        /// </summary>
        private const string INFO_HEAD = "<info>";

        /// <summary>
        /// Minimums start at int.MaxValue and maximums at 0 so the first value read replaces them;
        /// loadLogFile recomputes the step fields.
        /// </summary>
        private int scanRoutMax = 0;
        private int scanRoutMin = int.MaxValue;
        private int scanRoutStep = 0;
        private int scanRdcdcMax = 0;
        private int scanRdcdcMin = int.MaxValue;
        private int scanWrcdcMax = 0;
        private int scanWrcdcMin = int.MaxValue;
        private int scanCdcStep = 0;
        /// <summary>
        /// Both stay -1 unless a Pass range line with two values was read.
        /// </summary>
        private int passThresholdMin = -1;  //PASS
        private int passThresholdMax = -1;  //result不等于included pass
        /// <summary>
        /// Items from &lt;info&gt; lines, keyed by the trimmed text before '#'.
        /// </summary>
        private Hashtable infoHash = new Hashtable();
        /// <summary>
        /// Prescan results: one int array per scanned rout, with one slot per cdc offset from the
        /// range minimum, set to 1 where a passing segment covers the whole pass window.
        /// </summary>
        private List<int[]> PrescanRDRes = new List<int[]>();
        private List<int[]> PrescanWRRes = new List<int[]>();

        /// <summary>
        /// The only instance, created on the first getInstance call.
        /// </summary>
        private static logAnalysis instance;
        private string logFilePath = "";
        
        private logAnalysis() { }
        //得到log analysis对象
        public static logAnalysis getInstance()
        {
            // Every call marks the data as not loaded and the prescan as not done, even when the
            // instance already holds data, so loadLogFile must run again before the getters
            // answer.
            loadFile = false;//是否有文件
            preScanOK = false;
            if (instance == null)
            {
                //如果logAnalysis对象是空的，就新建一个。文件未读入
                instance = new logAnalysis();
            }
            return instance;
        }
        //析构：删除所有object，但不包括logAnalysis对象
        ~logAnalysis()
        {
            // Clears the static arrays shared through the class and forces a garbage collection; a
            // failure there is only logged.
            try
            {
                dataArray = null;
                summary = null;
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            catch
            {
                log.error("Clean excel resource error");
            }
        }

        //初始化最小值和最大值
        private void initAllVars()
        {
            // Restores the state before any load: empty path, no data, minimums at int.MaxValue,
            // maximums and steps at 0, thresholds at -1, a fresh info table and empty prescan
            // lists.
            logFilePath = "";
            datLineCnt = 0;
            loadFile = false;
            dataArray = null;
            summary = null;
            scanRoutMin = int.MaxValue;
            scanRoutMax = 0;
            scanRoutStep = 0;
            scanRdcdcMin = int.MaxValue;
            scanWrcdcMin = int.MaxValue;
            scanRdcdcMax = 0;
            scanWrcdcMax = 0;
            scanCdcStep = 0;
            passThresholdMin = -1;
            passThresholdMax = -1;
            infoHash = new Hashtable();
            preScanOK = false;
            PrescanRDRes = new List<int[]>();
            PrescanWRRes = new List<int[]>();
        }

        //返回log file path
        public string getLogFilePath()
        {
            // Returns the path only while loaded, so a reset or failed load reports an empty
            // string.
            if (!loadFile) return "";
            else
                return logFilePath;
        }

        /* 读取log文件，并计算信息
         * 读完文件后设变量数组，知道read和write最小值，最大值，两个step，和阈值。
         * 
         * **/
        public bool loadLogFile(string filePath)
        {
            // A missing file returns before initAllVars, so a previously loaded log stays loaded.
            // Every later failure happens after the reset and leaves loadFile false.
            if (!File.Exists(filePath))  //判断文件是否存在
            {
                log.debug("The log file to be analysed not found");
                return false;
            }
            initAllVars(); //初始化全局变量
            logFilePath = filePath;
            // Together with summary these arrays take about 160 MB (eight rows of 5,000,000 ints),
            // allocated afresh on every load.
            dataArray = new int[MAX_PARS, MAX_LINE];   // Rout / RdCdc / WrCdc / ErrCntRx / ErrCntAll / TimeCntR1_ms / TimeCntR2_ms
            summary = new int[MAX_LINE];         //Error / PASS 

            scanRoutMin = int.MaxValue;//因为还要得到Rout最小值    
            scanRoutMax = 0;     //还要定义一个bool用来记录有没有cdc step的info
            // Becomes true once a Scan range line is parsed. From then on, data lines no longer
            // update the read and write cdc minimum, maximum or differences, and the step is not
            // derived from the data.
            bool stepInfoFlag = false;
            scanRdcdcMin = int.MaxValue;
            scanWrcdcMin = int.MaxValue;
            scanRdcdcMax = 0;
            scanWrcdcMax = 0;
            // Starts at int.MaxValue and is overwritten either by a Scan range line or by the step
            // derived after the read loop.
            scanCdcStep = int.MaxValue;
            // Each pre/crt pair holds the previous and current distinct value of one column; -1
            // means none seen yet, so the first value never counts as a rise.
            int preCdc = -1;
            int crtCdc = -1;
            // Distinct positive differences between successive distinct values. There is room for
            // 100; a 101st distinct difference indexes past the array, and the catch below turns
            // that into a false return.
            int[] difArryCdc = new int[100];//用于存放upcomming读到的cdc-差
            int cdcCnt = 0;
            int preRawCdc = -1;
            int crtRawCdc = -1;
            int[] difArryRawCdc = new int[100];//用于存放upcomming读到的cdccode-差
            int rawCdcCnt = 0;
            scanRoutStep = int.MaxValue;//因为不用算cdc，所以可以通过找个差值找最小差值，即两行数据间rout的变化量，对应每sample个cdc点rout的间隔
            int preRout = -1;
            int crtRout = -1;
            int[] difArryRout = new int[100];
            int routCnt = 0;
            StreamReader SR = null;

            try
            {
                // Counts accepted data lines and is the write index into dataArray and summary.
                datLineCnt = 0;//data入栈计数器
                int scanLnSmpCnt = 0;//记录每一次扫描的行数,即一次扫描下来cdc和raw会变化几次
                string datPattern = "";
                // 读取数据文件
                for (int par = 0; par < MAX_PARS; par++)  //写个pattern正则
                {
                    // Builds \s*\d+ followed by six copies of ,\s*\d+: seven unsigned integers
                    // separated by commas, with optional spaces after each comma. A space before a
                    // comma breaks the sequence.
                    if (par == 0)
                        datPattern += "\\s*\\d+";
                    else
                        datPattern += @",\s*\d+";
                }
                // The pattern is not anchored, so the first run of seven such numbers anywhere in
                // the line counts: "x 1,2,3,4,5,6,7,8" is taken as a data line holding 1 to 7, and
                // the eighth number is ignored.
                Regex regDatPattern = new Regex(datPattern);//通过正则把7组数据拍出来

                //log文件读到行尾
                SR = new StreamReader(filePath);    // 准备文件读取
                while (!SR.EndOfStream)
                {
                    string dataRow = SR.ReadLine(); //读了一行
                    Match mthDat = regDatPattern.Match(dataRow.Trim());//正则
                    // Counts every line, data or not, so MAX_LINE limits the lines read from the
                    // file. Since datLineCnt never passes this count, writes into dataArray stay
                    // in bounds.
                    scanLnSmpCnt++;
                    if (scanLnSmpCnt > MAX_LINE) break;//读到最后停止
                    // The branches are tried in this order, so a line holding seven numbers is
                    // data even if it also contains <info>, Scan range or Pass range.
                    if (mthDat.Success)   // 是数据，check
                    {
                        int succCnt = 0;
                        // Splitting the matched text rather than the whole line gives exactly the
                        // seven fields the pattern matched.
                        string[] strPars = Regex.Split(mthDat.Value, @",");    // MAX_PARS列数据从这行str进来
                        for (int par = 0; par < strPars.Length; par++)
                        {
                            // int.Parse rejects a number beyond int range with an
                            // OverflowException, which the outer catch turns into a failed load.
                            int curData = int.Parse(strPars[par].Replace("\0", "").Trim());
                            dataArray[par, datLineCnt] = curData;//把数据进栈
                            // 获取要自动分析log的信息，扫描rout并寻找step，and rawcdc
                            if (par == CUE_ROUT)
                            {
                                if (curData < scanRoutMin)  //rout最小值
                                {
                                    scanRoutMin = curData;
                                }
                                if (curData > scanRoutMax)
                                {
                                    scanRoutMax = curData;
                                }
                                //就以下几行是寻找前后两行rout的差值
                                if (curData != crtRout)
                                {
                                    preRout = crtRout;//如果crtrout不等于当前读到的rout那么就给priorrout赋值为更前一行的rout
                                    crtRout = curData;//并给compare用的rout
                                }
                                // Only rises are recorded. With rout values 10, 10, 12, 12, 14 the
                                // difference 2 is stored once. A drop from 14 back to 10 stores
                                // nothing, and the next rise from 10 to 12 finds 2 already there.
                                if (-1 != preRout && crtRout > preRout)  //把前后两行的rout差值进栈（如果两个rout不一致的话）
                                {
                                    // isNew is set to true when the difference is already in the
                                    // array; the difference is stored only when it stays false.
                                    bool isNew = false;
                                    for (int i = 0; i < routCnt; i++)
                                    {
                                        if (difArryRout[i] == crtRout - preRout)
                                        {
                                            isNew = true;
                                            break;
                                        }
                                    }
                                    if (!isNew) //如果还没有进栈，差值进栈，计数加
                                    {
                                        difArryRout[routCnt] = crtRout - preRout;
                                        routCnt++;
                                    }
                                 }
                            }//end par == ROUT
                            // Until a Scan range line appears, the read and write cdc ranges and
                            // their differences come from the data lines themselves.
                            if (!stepInfoFlag)
                            {
                                if (par == CUE_RDCDC)
                                {
                                    if (curData < scanRdcdcMin)
                                    {
                                        scanRdcdcMin = curData;
                                    }
                                    if (curData > scanRdcdcMax)
                                    {
                                        scanRdcdcMax = curData;
                                    }
                                }//end par = rdcdc
                                if (par == CUE_WRCDC)
                                {
                                    if (curData < scanWrcdcMin)
                                    {
                                        scanWrcdcMin = curData;
                                    }
                                    if (curData > scanWrcdcMax)
                                    {
                                        scanWrcdcMax = curData;
                                    }
                                }//end par = wr
                                /* 算出rdcdc的差值并放到数组里 */
                                if (par == CUE_RDCDC)
                                {
                                    // Same rise-only difference tracking as for rout: rdcdc 0, 4,
                                    // 8, 0, 4 stores just 4.
                                    if (curData != crtCdc)
                                    {
                                        preCdc = crtCdc;
                                        crtCdc = curData;
                                    }
                                    if (-1 != preCdc && crtCdc > preCdc)
                                    {
                                        bool isNew = false;
                                        for (int i = 0; i < cdcCnt; i++)
                                        {
                                            if (difArryCdc[i] == crtCdc - preCdc)
                                            {
                                                isNew = true;
                                                break;
                                            }
                                        }
                                        if (!isNew)
                                        {
                                            difArryCdc[cdcCnt] = crtCdc - preCdc;
                                            cdcCnt++;
                                        }
                                    }
                                }
                                // Same tracking for the write cdc column, kept in its own array so
                                // the two steps can be compared after the loop.
                                if (par == CUE_WRCDC)
                                {
                                    if (curData != crtRawCdc)
                                    {
                                        preRawCdc = crtRawCdc;
                                        crtRawCdc = curData;
                                    }
                                    if (-1 != preRawCdc && crtRawCdc > preRawCdc)
                                    {
                                        bool isNew = false;
                                        for (int i = 0; i < rawCdcCnt; i++)
                                        {
                                            if (difArryRawCdc[i] == crtRawCdc - preRawCdc)
                                            {
                                                isNew = true;
                                                break;
                                            }
                                        }
                                        if (!isNew)
                                        {
                                            difArryRawCdc[rawCdcCnt] = crtRawCdc - preRawCdc;
                                            rawCdcCnt++;
                                        }
                                    }
                                }
                            }//end !stepInfoFlag
                            // Columns 3 to 6 are the four counts. A line is SUM_PASS only when
                            // all four are zero; otherwise it is SUM_FAIL.
                            if (par == 3 || par == 4 || par == 5 || par == 6)
                            {
                                if (curData == 0)
                                {
                                    succCnt++;
                                }
                            }
                        }//end for ~MAX_PARS per linear read
                        // Status for each line read!!!如果四列都是0，summary进1
                        if (4 == succCnt) //if the last four are zero,then 
                        {
                            summary[datLineCnt] = SUM_PASS;
                        }
                        else
                        {
                            summary[datLineCnt] = SUM_FAIL;
                        }
                        // Advances only for lines that matched the data pattern, so dataArray and
                        // summary hold data lines only, packed without gaps.
                        datLineCnt++;//计数+1
                    }
                    else if (dataRow.Contains(INFO_HEAD))//检查这行是不是info data
                    { //得到info来填充hashtable
                        // An info line must split into exactly two parts on '#'; "a#b#c" or a line
                        // without '#' is skipped.
                        string valRow = dataRow.Replace(INFO_HEAD, "").Trim();  // Remove the header
                        string[] itmVals = valRow.Split(new char[] { '#' });    // Format: INFO_HEAD item#val
                        if (2 == itmVals.Length)
                        {
                            // Hashtable.Add throws on a key that is already present, so a repeated
                            // item name aborts the whole load through the outer catch.
                            infoHash.Add(itmVals[0].Trim(), itmVals[1].Trim());
                        }
                    }
                    else if (dataRow.Contains("Scan range"))
                    {//读扫描范围
                        // The greedy capture runs from just after the first '[' to just before the
                        // last ']' on the line.
                        string pattern = "(?i)(?<=\\[)(.*)(?=\\])";//	捕获的目标位于方括号 [] 中
                        Regex regex = new Regex(pattern);
                        Match match = regex.Match(dataRow.Trim());
                        if (match.Success)
                        {
                            // format:  Scan range ... [min,step,max]
                            string[] ItmScan = match.Value.Split(new char[] { ',' });
                            // Needs exactly three comma-separated values; a part that int.Parse
                            // cannot read throws and fails the load.
                            if (3 == ItmScan.Length)
                            {
                                // One Scan range line sets the same minimum and maximum for read
                                // and write cdc and fixes the step. A later Scan range line
                                // overwrites these, and one that follows data lines replaces what
                                // those lines gave.
                                scanRdcdcMin = int.Parse(ItmScan[0]);
                                scanWrcdcMin = int.Parse(ItmScan[0]);
                                scanCdcStep = int.Parse(ItmScan[1]);
                                scanRdcdcMax = int.Parse(ItmScan[2]);
                                scanWrcdcMax = int.Parse(ItmScan[2]);
                                stepInfoFlag = true;
                            }
                        }
                    }//end data left with scan range
                    else if (dataRow.Contains("Pass range"))
                    {//或者读阈值
                        string pattern_Pass = "(?i)(?<=\\[)(.*)(?=\\])";//	捕获的目标位于方括号 [] 中
                        Regex regex_Pass = new Regex(pattern_Pass);
                        Match match_Pass = regex_Pass.Match(dataRow.Trim());
                        if (match_Pass.Success)
                        {//[min,max]
                            string[] ItmPass = match_Pass.Value.Split(new char[] { ',' });
                            // Only a two-value bracket sets the thresholds; the last such line
                            // wins.
                            if (2 == ItmPass.Length)
                            {
                                passThresholdMin = int.Parse(ItmPass[0]);
                                passThresholdMax = int.Parse(ItmPass[1]);
                            }
                        }
                    }//end data left with Pass range
                }//end file read

                // 如果没那个cdc step，计算一下，找最小值赋值给step
                if (!stepInfoFlag)//如果文件中的stepinfo为空
                {
                    // Smallest stored rise in each column. Example: read rises {4, 8} and write
                    // rises {2} give 4 and 2, so scanCdcStep becomes 2.
                    int stepForRdCdc = int.MaxValue;
                    int stepForWrCdc = int.MaxValue;
                    for (int i = 0; i < cdcCnt; i++)
                    {
                        if (stepForRdCdc > difArryCdc[i])       // 找最小值 最差情况下为1，最理想为与rout step一致
                        {
                            stepForRdCdc = difArryCdc[i];
                        }
                    }
                    for (int i = 0; i < rawCdcCnt; i++)
                    {
                        if (stepForWrCdc > difArryRawCdc[i])
                        {
                            stepForWrCdc = difArryRawCdc[i];
                        }
                    }
                    // At least one column rose somewhere. If only one did, the other stays
                    // int.MaxValue and the minimum picks the one that rose.
                    if (int.MaxValue != stepForRdCdc || int.MaxValue != stepForWrCdc)  //如果不是在某一次扫描周期中只有cdc或raw的值变化
                    {
                        if (stepForRdCdc == stepForWrCdc)
                        {
                            scanCdcStep = stepForRdCdc; // 两者相等的情况下step为rdstep or wrstep
                        }
                        else
                        {
                            scanCdcStep = stepForRdCdc < stepForWrCdc ? stepForRdCdc : stepForWrCdc;    // 两者不相等的情况下step为min(rdstep, wrstep)
                        }
                        if (int.MaxValue == scanCdcStep)
                        {
                            log.debug("Can not caculate the cdc step!");
                            return false;
                        }
                    }
                    else
                    {
                        // Neither cdc column ever rose, so the step is 0; the analysis methods
                        // then compute cdc % 0, which throws DivideByZeroException.
                        scanCdcStep = 0;
                    }
                }//end !stepInfoFlag caculate cdc step area
                
                // The rout step is the smallest stored rise. With one rout value, or routs that
                // never rise, it stays int.MaxValue, and the prescan loops then visit only the
                // first rout.
                for (int i = 0; i < routCnt; i++)//计算rout step
                {
                    if (scanRoutStep > difArryRout[i])
                    {
                        scanRoutStep = difArryRout[i];
                    }
                }
                // Data lines are required; a file holding only info or range lines fails here and
                // loadFile stays false.
                if (datLineCnt == 0)
                {//如果没读到data 那么这个文件是错的
                    log.debug("No valid data pattern found in log file");
                    return false;
                }
                log.info("Successfully load log file " + filePath);
                // Set last, so after a failure above every getter keeps returning false.
                loadFile = true;//把这个文件状态置true并收工
            }
            catch (Exception e)
            {//如果读文件抛异常就return false
                log.error("Load the log file to be analysed error");
                log.error(e.Message);
                return false;
            }
            finally
            {
                // The file is let go on every way out of the load.
                if (SR != null) SR.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns the internal Hashtable itself, not a copy, so changes made by the caller show up
        /// in later calls until the next load replaces it.
        /// </summary>
        public bool getInfoDat(ref Hashtable tmpInfo)
        {
            if (!loadFile) return false;//如果文件没load return false
            tmpInfo = infoHash;  
            return true;
        }

        /// <summary>
        /// Runs both prescans even if the read one fails and stores their grids in PrescanRDRes and
        /// PrescanWRRes. Each returns false only when no file is loaded, so a false result here
        /// means loadLogFile has not succeeded; failures at single grid points are logged and leave
        /// zeros instead.
        /// </summary>
        public bool doPreScan()
        {
            preScanOK = true;
            //核心逻辑部分，发现一个rd pre-scan区域集合
            if (!preScanRD(ref PrescanRDRes))
            {
                preScanOK = false;
            }
            //发现一个wr pre-scan区域的集合
            if (!preScanWR(ref PrescanWRRes))
            {
                preScanOK = false;
            }
            return preScanOK;
        }

        //Get pass阈值的最小值和最大值
        public bool getPassThreshold(ref int min, ref int max)
        {
            //如果没load文件return
            if (!loadFile) return false;
            //吧初始化的值赋给申明的值，返回
            min = passThresholdMin;
            // Both come back as -1 when the log had no two-value Pass range line.
            max = passThresholdMax;
            return true;
        }

        /// <summary>
        /// routStep is int.MaxValue when rout never rose between data lines; routMin and routMax
        /// are the smallest and largest rout seen.
        /// </summary>
        public bool getRoutInfo(ref int routStep, ref int routMin, ref int routMax)
        {
            if (!loadFile) return false;
            routStep = scanRoutStep;
            routMin = scanRoutMin;
            routMax = scanRoutMax;
            return true;
        }

        /// <summary>
        /// Values come from the Scan range line when one was read, otherwise from the data; cdcStep
        /// is 0 when neither cdc column ever rose.
        /// </summary>
        public bool getCDCInfo(ref int cdcStep,
            ref int RdcdcMin, ref int RdcdcMax, ref int WrcdcMin, ref int WrcdcMax)
        {
            //如果没load就返回false
            if (!loadFile) return false;
            cdcStep = scanCdcStep;
            RdcdcMin = scanRdcdcMin;
            RdcdcMax = scanRdcdcMax;
            WrcdcMin = scanWrcdcMin;
            WrcdcMax = scanWrcdcMax;
            return true;
        }

        /// <summary>
        /// Hands out the stored lists themselves, one array per rout row; valid only after
        /// doPreScan succeeded since the last getInstance.
        /// </summary>
        public bool getPreScanRes(ref List<int[]> resRD, ref List<int[]> resWR)
        {
            if (!preScanOK) return false;
            resRD = PrescanRDRes;
            resWR = PrescanWRRes;
            return true;
        }
        /* 读analysis结果
         * 找出一个sample里出现的边界（出现1-0/0-1的边界）[这里一个1是一个pattern block]
         * **/
        public bool getAnalyseResRead(int rout, int cdc, ref List<int> resRDST, ref List<int> resRDED, ref List<int> resRD)
        {
            // Finds, for one rout and a given write cdc, which read cdc values pass. Lines of that
            // rout are grouped into blocks of consecutive lines sharing one rdcdc, and each block
            // gives one line standing for wrcdc = cdc. Runs of passing picks become pass runs, and
            // these are merged with fail gaps into segments covering scanRdcdcMin to scanRdcdcMax.
            // Returns false when not loaded or when cdc or a line's cdc is not a multiple of the
            // step; a zero step throws instead.
            if (!loadFile)//容错
            {
                log.debug("Error, File not load!");
                return false;
            }
            // Example with step 4: cdc 8 goes on, cdc 6 returns false.
            if (cdc % scanCdcStep != 0)
            {
                log.debug("Error, step(" + scanCdcStep + ") not match cdc(" + cdc + ")");
                return false;
            }

            bool matchRout = false;
            // matchCdc asks only that some line of this rout has rdcdc equal to cdc; if it or
            // matchRout stays false, the result below is empty.
            bool matchCdc = false;
            List<int> difResRDST = new List<int>();
            List<int> difResRDED = new List<int>();
            /* diffBound indicate the differences between the first and the last items
             */
            int scanFirstIdx = 0;
            int scanLastIdx = 0;
            // True once the current block has given its pick while being read, so the lines inside
            // a block yield at most one pick.
            bool diffBound = false;
            int diffBoundCnt = 0;
            // difBoundIdx holds the rdcdc of each pick and difBoundRes its pass flag, both in file
            // order.
            int[] difBoundIdx = new int[MAX_LINE];
            int[] difBoundRes = new int[MAX_LINE];
            // unScanned indicate whether the missed region be scanned
            int unScanCnt = 0;
            bool unScanned = false;
            // Start and end rdcdc of each run of passing picks.
            int[] unScanSt = new int[MAX_LINE];
            int[] unScanEd = new int[MAX_LINE];

            // Only lines whose rout equals the argument are handled; line i - 1 below may still
            // belong to another rout.
            for (int i = 0; i < datLineCnt; i++)//
            {
                if (rout == dataArray[CUE_ROUT, i])  //如果当前读到data的rout和判断的哪一个rout一致，那就读哪一行数据，查值
                {
                    // One misaligned line of this rout rejects the whole request: with step 4, a
                    // wrcdc of 6 returns false.
                    if (dataArray[CUE_RDCDC, i] % scanCdcStep != 0 //然后看读写度到的值是不是step的倍数
                        || dataArray[CUE_WRCDC, i] % scanCdcStep != 0)
                    {
                        log.info("Read or Write cdc not match spefic step");
                        return false;
                    }
                    if (!matchRout)
                    {
                        matchRout = true;
                    }
                    if (!matchCdc && cdc == dataArray[CUE_RDCDC, i])
                    {
                        matchCdc = true;
                    }
                    if (i > 0)
                    {
                        // A new rdcdc compared with the previous file line starts a new block.
                        // Before moving on, a block that gave no pick is checked at its ends, but
                        // only when the previous line has the same rout.
                        if (dataArray[CUE_RDCDC, i] != dataArray[CUE_RDCDC, i - 1])
                        {//RD改变，当前读写的sample中cdc变化，并记录changebound
                            scanLastIdx = i - 1;
                            if (!diffBound && dataArray[CUE_ROUT, i] == dataArray[CUE_ROUT, i - 1])
                            {
                                // The whole block stayed below cdc, so its last line stands for
                                // it: with cdc 4 and block wrcdc 0, 2, the wrcdc-2 line is picked.
                                if (dataArray[CUE_WRCDC, scanLastIdx] < cdc)//指数据到达cdc的前一次sample
                                {
                                    difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, scanLastIdx];
                                    difBoundRes[diffBoundCnt] = summary[scanLastIdx];
                                    diffBoundCnt++;
                                }
                                // The block started above cdc, so its first line stands for it:
                                // with cdc 4 and block wrcdc 8, 12, the wrcdc-8 line is picked.
                                if (dataArray[CUE_WRCDC, scanFirstIdx] > cdc)
                                {
                                    difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, scanFirstIdx];
                                    difBoundRes[diffBoundCnt] = summary[scanFirstIdx];
                                    diffBoundCnt++;
                                }
                            }
                            scanFirstIdx = i;   // 新一轮sample的开始
                            diffBound = false; // 新一轮sample的标志字
                        }
                        if (!diffBound)
                        {
                            // In a block, its first line included, the first line whose wrcdc
                            // equals cdc is taken. Failing that, the line just before wrcdc first
                            // steps over cdc inside the block is taken. diffBound then stops
                            // further picks from this block.
                            if (cdc == dataArray[CUE_WRCDC, i])
                            {//如果这次sample的写cdc值是要找的cdc,记录当前写cdc的rsummary数据并记录当前sample到boundary
                                difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, i];
                                difBoundRes[diffBoundCnt] = summary[i];
                                diffBoundCnt++;
                                diffBound = true;
                            }
                            else if (i != scanFirstIdx && dataArray[CUE_WRCDC, i] > cdc && dataArray[CUE_WRCDC, i - 1] < cdc)
                            {//如果这次sample的写cdc值要找的cdc要大
                                // Crossing case: with cdc 4 and wrcdc 0 then 8 in one block, the
                                // line at wrcdc 0 is picked with its pass flag.
                                difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, i - 1];
                                difBoundRes[diffBoundCnt] = summary[i - 1];
                                diffBoundCnt++;
                                diffBound = true;
                            }
                        }
                    }
                    else
                    {
                        // The first line of the data opens a block; only an exact wrcdc match can
                        // pick it, since there is no earlier line to cross from.
                        scanFirstIdx = i;
                        if (cdc == dataArray[CUE_WRCDC, i])
                        {
                            difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, i];
                            difBoundRes[diffBoundCnt] = summary[i];
                            diffBoundCnt++;
                            diffBound = true;
                        }
                    }
                }//end has rout
            }
            if (!matchRout || !matchCdc)
            {
                log.info("Not found specific ROUT in log file");
                // Not found: a start and end one above scanRdcdcMax are stored first, so the merge
                // below stops at its first entry and the method returns true with three empty
                // lists.
                difResRDST.Add(scanRdcdcMax + 1);
                difResRDED.Add(scanRdcdcMax + 1);
            }
            // Turns the picks into runs. A passing pick opens a run at its rdcdc, and a failing
            // pick closes an open run at the rdcdc of the pick before it. Picks 0 FAIL, 4 PASS, 8
            // PASS, 12 FAIL, 16 PASS give runs 4-8 and 16 to the end.
            for (int i = 0; i < diffBoundCnt; i++)
            {
                if (i != 0)
                {
                    if (unScanned)
                    {
                        if (difBoundRes[i] == SUM_FAIL)
                        {
                            unScanEd[unScanCnt] = difBoundIdx[i - 1];
                            unScanCnt++;
                            unScanned = false;
                        }
                    }
                    else
                    {
                        if (SUM_PASS == difBoundRes[i])
                        {
                            unScanned = true;
                            unScanSt[unScanCnt] = difBoundIdx[i];
                        }
                    }
                }
                else
                {
                    if (SUM_PASS == difBoundRes[i])
                    {
                        unScanned = true;
                        unScanSt[unScanCnt] = difBoundIdx[i];
                    }
                }
            }
            //下面一大片都是在处理边界问题
            // A run still open after the last pick ends at scanRdcdcMax.
            if (unScanned)
            {
                // In the example above, with maximum 20, the run opened at 16 is stored as 16-20.
                unScanEd[unScanCnt] = scanRdcdcMax;
                unScanCnt++;
            }
            for (int i = 0; i < unScanCnt; i++)
            {
                difResRDST.Add(unScanSt[i]);
                difResRDED.Add(unScanEd[i]);
            }


            // Merges the runs into segments covering scanRdcdcMin to scanRdcdcMax: FAIL before the
            // first run, each run as PASS, FAIL in each gap and after the last run. With minimum
            // 0, maximum 20, step 4 and runs 4-8 and 16-20 the output is FAIL 0-0, PASS 4-8, FAIL
            // 12-12, PASS 16-20.
            int mergeCnt = 0;
            int[] mrkSt = new int[MAX_LINE];
            int[] mrkEd = new int[MAX_LINE];
            int[] merge = new int[MAX_LINE];
            if (difResRDST.Count != 0)
            {
                for (int i = 0; i < difResRDST.Count; i++)
                {
                    if (mergeCnt == 0)
                    {
                        // Only the first entry is compared with the maximum; the not-found
                        // sentinel sits first, so this break empties the result.
                        if (difResRDST[i] > scanRdcdcMax) break;
                        if (scanRdcdcMin != difResRDST[i])
                        {
                            mrkSt[mergeCnt] = scanRdcdcMin;
                            mrkEd[mergeCnt] = difResRDST[i] - scanCdcStep;
                            merge[mergeCnt] = SUM_FAIL;
                            mergeCnt++;
                        }
                        mrkSt[mergeCnt] = difResRDST[i];
                        mrkEd[mergeCnt] = difResRDED[i];
                        merge[mergeCnt] = SUM_PASS;
                        mergeCnt++;
                    }
                    else if (difResRDST[i] == (mrkEd[mergeCnt - 1] + scanCdcStep))
                    {//如果没有出现over range，按前后的值之差放数据的位置
                        // A run starting one step after the last segment is added as its own PASS
                        // segment, not joined: runs 4-8 and 12-16 stay two entries.
                        mrkSt[mergeCnt] = difResRDST[i];
                        mrkEd[mergeCnt] = difResRDED[i];
                        merge[mergeCnt] = SUM_PASS;
                        mergeCnt++;
                    }
                    else
                    {
                        // Gap case: the FAIL segment runs from one step past the previous end to
                        // one step before this start.
                        mrkSt[mergeCnt] = mrkEd[mergeCnt - 1] + scanCdcStep;
                        mrkEd[mergeCnt] = difResRDST[i] - scanCdcStep;
                        merge[mergeCnt] = SUM_FAIL;
                        mergeCnt++;

                        mrkSt[mergeCnt] = difResRDST[i];
                        mrkEd[mergeCnt] = difResRDED[i];
                        merge[mergeCnt] = SUM_PASS;
                        mergeCnt++;
                    }
                    if (i == difResRDST.Count - 1)
                    {
                        // After the last run, any space up to the maximum becomes a FAIL segment
                        // starting one step past the run's end.
                        if (scanRdcdcMax != difResRDED[i])
                        {
                            mrkSt[mergeCnt] = difResRDED[i] + scanCdcStep;
                            mrkEd[mergeCnt] = scanRdcdcMax;
                            merge[mergeCnt] = SUM_FAIL;
                            mergeCnt++;
                        }
                    }
                }//for result boundary
            }
            else
            {
                // No runs at all: the whole range is one FAIL segment.
                mrkSt[mergeCnt] = scanRdcdcMin;
                mrkEd[mergeCnt] = scanRdcdcMax;
                merge[mergeCnt] = SUM_FAIL;
                mergeCnt++;
            }
            List<int> tmpSt = new List<int>();
            List<int> tmpEd = new List<int>();
            List<int> tmpRd = new List<int>();
            for (int i = 0; i < mergeCnt; i++)
            {
                tmpSt.Add(mrkSt[i]);
                tmpEd.Add(mrkEd[i]);
                tmpRd.Add(merge[i]);
            }
            // The out parameters are pointed at new lists, so the list objects the caller passed
            // in are left untouched.
            resRDST = tmpSt;
            resRDED = tmpEd;
            resRD = tmpRd;
            return true;
        }
        public bool getAnalyseResWrite(int rout, int cdc, ref List<int> resWRST, ref List<int> resWRED, ref List<int> resWR)
        {
            // Write-side counterpart. For one rout and a given read cdc, it walks the lines whose
            // rdcdc equals cdc in file order and collects runs of passing lines along wrcdc. It
            // then merges them with fail gaps into segments covering scanWrcdcMin to scanWrcdcMax.
            // Validation and the not-found sentinel work as in getAnalyseResRead.
            if (!loadFile)
            {
                log.debug("Error, File not load!");
                return false;
            }
            if (cdc % scanCdcStep != 0)
            {
                log.debug("Error, step(" + scanCdcStep + ") not match cdc(" + cdc + ")");  
                return false;
            }
            bool matchRout = false;
            bool matchCdc = false;
            List<int> difResWRST = new List<int>();
            List<int> difResWRED = new List<int>();
            int diffBoundCnt = 0;
            // True while a run of passing lines is open; difBoundIdx holds run starts and
            // difBoundEd run ends, both as wrcdc.
            bool matchcdcwr = false;
            int[] difBoundIdx = new int[MAX_LINE];
            int[] difBoundEd = new int[MAX_LINE];
            
            for (int i = 0; i < datLineCnt; i++)
            {
                if (rout == dataArray[CUE_ROUT, i])
                {
                    if (dataArray[CUE_RDCDC, i] % scanCdcStep != 0
                        || dataArray[CUE_WRCDC, i] % scanCdcStep != 0)
                    {
                        log.info("Read or Write cdc not match spefic step");
                        return false;
                    }
                    if (!matchRout)
                    {
                        matchRout = true;
                    }
                    if (!matchCdc && cdc == dataArray[CUE_RDCDC, i])
                    {
                        matchCdc = true;
                    }
                    if (cdc == dataArray[CUE_RDCDC, i])
                    {
                        // A pass block ends one step below the failing wrcdc that follows it at
                        // this rdcdc. A block still passing at the last such line ends there.
                        if (SUM_PASS == summary[i])
                        {
                            // A block starts at its first passing line.
                            if (!matchcdcwr)
                                difBoundIdx[diffBoundCnt] = dataArray[CUE_WRCDC, i];
                            // Example with step 2, wrcdc 0 FAIL, 2 PASS, 4 PASS, 6 FAIL, 8 PASS:
                            // runs 2-4 and 8-8, the second closed after the loop.
                            difBoundEd[diffBoundCnt] = dataArray[CUE_WRCDC, i];
                            matchcdcwr = true;
                        }
                        else if (matchcdcwr)
                        {
                            difBoundEd[diffBoundCnt] = dataArray[CUE_WRCDC, i] - scanCdcStep;
                            diffBoundCnt++;
                            matchcdcwr = false;
                        }
                    }
                }
            }//end for(datLineCnt)
            // A run still open after the last line is counted here, keeping its end at its last
            // passing line.
            if (matchcdcwr) diffBoundCnt++;
            //-------------------------------------------------------------------------
            if (!matchRout || !matchCdc)
            {
                log.info("Not found specific CDC in log file");
                // Sentinel one above the write maximum; as in the read method, the merge stops at
                // it and the result lists come back empty.
                difResWRST.Add(scanWrcdcMax + 1);
                difResWRED.Add(scanWrcdcMax + 1);
                resWRST = difResWRST;
                resWRED = difResWRED;
            }
            // Runs follow the sentinel, if any, in the order they were found.
            for (int i = 0; i < diffBoundCnt; i++)
            {
                difResWRST.Add(difBoundIdx[i]);
                difResWRED.Add(difBoundEd[i]);
            }

            int mergeCnt = 0;
            int[] mrkSt = new int[MAX_LINE];
            int[] mrkEd = new int[MAX_LINE];
            int[] merge = new int[MAX_LINE];

            // Same merge as the read method, over scanWrcdcMin to scanWrcdcMax. With minimum 0,
            // maximum 8 and the runs 2-4 and 8-8 from the example above: FAIL 0-0, PASS 2-4, FAIL
            // 6-6, PASS 8-8.
            if (difResWRST.Count != 0)
            {
                for (int i = 0; i < difResWRST.Count; i++)
                {
                    if (mergeCnt == 0)
                    {
                        if (difResWRST[i] > scanWrcdcMax) break;
                        if (scanWrcdcMin != difResWRST[i])
                        {
                            mrkSt[mergeCnt] = scanWrcdcMin;
                            mrkEd[mergeCnt] = difResWRST[i] - scanCdcStep;
                            merge[mergeCnt] = SUM_FAIL;
                            mergeCnt++;
                        }
                        mrkSt[mergeCnt] = difResWRST[i];
                        mrkEd[mergeCnt] = difResWRED[i];
                        merge[mergeCnt] = SUM_PASS;
                        mergeCnt++;
                    }
                    else if (difResWRST[i] == (mrkEd[mergeCnt - 1] + scanCdcStep))
                    {
                        mrkSt[mergeCnt] = difResWRST[i];
                        mrkEd[mergeCnt] = difResWRED[i];
                        merge[mergeCnt] = SUM_PASS;
                        mergeCnt++;
                    }
                    else
                    {
                        mrkSt[mergeCnt] = mrkEd[mergeCnt - 1] + scanCdcStep;
                        mrkEd[mergeCnt] = difResWRST[i] - scanCdcStep;
                        merge[mergeCnt] = SUM_FAIL;
                        mergeCnt++;

                        mrkSt[mergeCnt] = difResWRST[i];
                        mrkEd[mergeCnt] = difResWRED[i];
                        merge[mergeCnt] = SUM_PASS;
                        mergeCnt++;
                    }
                    if (i == difResWRST.Count - 1)
                    {
                        if (scanWrcdcMax != difResWRED[i])
                        {
                            mrkSt[mergeCnt] = difResWRED[i] + scanCdcStep;
                            mrkEd[mergeCnt] = scanWrcdcMax;
                            merge[mergeCnt] = SUM_FAIL;
                            mergeCnt++;
                        }
                    }
                }//end for(diferFistIndex)
            }
            else
            {
                mrkSt[mergeCnt] = scanWrcdcMin;
                mrkEd[mergeCnt] = scanWrcdcMax;
                merge[mergeCnt] = SUM_FAIL;
                mergeCnt++;
            }
            List<int> tmpSt = new List<int>();
            List<int> tmpEd = new List<int>();
            List<int> tmpWr = new List<int>();
            for (int i = 0; i < mergeCnt; i++)
            {
                tmpSt.Add(mrkSt[i]);
                tmpEd.Add(mrkEd[i]);
                tmpWr.Add(merge[i]);
            }
            resWRST = tmpSt;
            resWRED = tmpEd;
            resWR = tmpWr;
            return true;
        }

        /// <summary>
        /// Gets both sets of pass runs for one rout and cdc from analyseCDC in a single pass over
        /// the data, then merges each the same way as getAnalyseResRead and getAnalyseResWrite.
        /// Returns false whenever analyseCDC does, including a rout or cdc outside the scanned
        /// range; a not-found request yields empty lists.
        /// </summary>
        public bool getAnalyseRes(int rout, int cdc, ref List<int> resRDST, ref List<int> resRDED, ref List<int> resRD,
            ref List<int> resWRST, ref List<int> resWRED, ref List<int> resWR)
        {
            List<int> difResRDST = new List<int>();
            List<int> difResRDED = new List<int>();
            List<int> difResWRST = new List<int>();
            List<int> difResWRED = new List<int>();
            // On a false return here the caller's six lists are left as they were; they are
            // replaced only at the end.
            if (!analyseCDC(rout, cdc, ref difResRDST, ref difResRDED, ref difResWRST, ref difResWRED)) return false;

            int mergeRDCnt = 0;
            int[] mrkRDSt = new int[MAX_LINE];
            int[] mrkRDEd = new int[MAX_LINE];
            int[] mergeRD = new int[MAX_LINE];

            // Read side: segments over scanRdcdcMin to scanRdcdcMax, same rules and example as in
            // getAnalyseResRead.
            if (difResRDST.Count != 0)
            {
                for (int i = 0; i < difResRDST.Count; i++)
                {
                    if (mergeRDCnt == 0)
                    {
                        if (difResRDST[i] > scanRdcdcMax) break;
                        if (scanRdcdcMin != difResRDST[i])
                        {
                            mrkRDSt[mergeRDCnt] = scanRdcdcMin;
                            mrkRDEd[mergeRDCnt] = difResRDST[i] - scanCdcStep;
                            mergeRD[mergeRDCnt] = SUM_FAIL;
                            mergeRDCnt++;
                        }
                        mrkRDSt[mergeRDCnt] = difResRDST[i];
                        mrkRDEd[mergeRDCnt] = difResRDED[i];
                        mergeRD[mergeRDCnt] = SUM_PASS;
                        mergeRDCnt++;
                    }
                    else if (difResRDST[i] == (mrkRDEd[mergeRDCnt - 1] + scanCdcStep))
                    {
                        mrkRDSt[mergeRDCnt] = difResRDST[i];
                        mrkRDEd[mergeRDCnt] = difResRDED[i];
                        mergeRD[mergeRDCnt] = SUM_PASS;
                        mergeRDCnt++;
                    }
                    else
                    {
                        mrkRDSt[mergeRDCnt] = mrkRDEd[mergeRDCnt - 1] + scanCdcStep;
                        mrkRDEd[mergeRDCnt] = difResRDST[i] - scanCdcStep;
                        mergeRD[mergeRDCnt] = SUM_FAIL;
                        mergeRDCnt++;

                        mrkRDSt[mergeRDCnt] = difResRDST[i];
                        mrkRDEd[mergeRDCnt] = difResRDED[i];
                        mergeRD[mergeRDCnt] = SUM_PASS;
                        mergeRDCnt++;
                    }
                    if (i == difResRDST.Count - 1)
                    {
                        if (scanRdcdcMax != difResRDED[i])
                        {
                            mrkRDSt[mergeRDCnt] = difResRDED[i] + scanCdcStep;
                            mrkRDEd[mergeRDCnt] = scanRdcdcMax;
                            mergeRD[mergeRDCnt] = SUM_FAIL;
                            mergeRDCnt++;
                        }
                    }
                }//for(result boudnary)
            }
            else
            {
                mrkRDSt[mergeRDCnt] = scanRdcdcMin;
                mrkRDEd[mergeRDCnt] = scanRdcdcMax;
                mergeRD[mergeRDCnt] = SUM_FAIL;
                mergeRDCnt++;
            }

            int mergeWRCnt = 0;
            int[] mrkWRSt = new int[MAX_LINE];
            int[] mrkWREd = new int[MAX_LINE];
            int[] mergeWR = new int[MAX_LINE];

            // Write side over scanWrcdcMin to scanWrcdcMax; the shared scanCdcStep sets the gap
            // bounds on both axes.
            if (difResWRST.Count != 0)
            {
                for (int i = 0; i < difResWRST.Count; i++)
                {
                    if (mergeWRCnt == 0)
                    {
                        if (difResWRST[i] > scanWrcdcMax) break;
                        if (scanWrcdcMin != difResWRST[i])
                        {
                            mrkWRSt[mergeWRCnt] = scanWrcdcMin;
                            mrkWREd[mergeWRCnt] = difResWRST[i] - scanCdcStep;
                            mergeWR[mergeWRCnt] = SUM_FAIL;
                            mergeWRCnt++;
                        }
                        mrkWRSt[mergeWRCnt] = difResWRST[i];
                        mrkWREd[mergeWRCnt] = difResWRED[i];
                        mergeWR[mergeWRCnt] = SUM_PASS;
                        mergeWRCnt++;
                    }
                    else if (difResWRST[i] == (mrkWREd[mergeWRCnt - 1] + scanCdcStep))
                    {
                        mrkWRSt[mergeWRCnt] = difResWRST[i];
                        mrkWREd[mergeWRCnt] = difResWRED[i];
                        mergeWR[mergeWRCnt] = SUM_PASS;
                        mergeWRCnt++;
                    }
                    else
                    {
                        mrkWRSt[mergeWRCnt] = mrkWREd[mergeWRCnt - 1] + scanCdcStep;
                        mrkWREd[mergeWRCnt] = difResWRST[i] - scanCdcStep;
                        mergeWR[mergeWRCnt] = SUM_FAIL;
                        mergeWRCnt++;

                        mrkWRSt[mergeWRCnt] = difResWRST[i];
                        mrkWREd[mergeWRCnt] = difResWRED[i];
                        mergeWR[mergeWRCnt] = SUM_PASS;
                        mergeWRCnt++;
                    }
                    if (i == difResWRST.Count - 1)
                    {
                        if (scanWrcdcMax != difResWRED[i])
                        {
                            mrkWRSt[mergeWRCnt] = difResWRED[i] + scanCdcStep;
                            mrkWREd[mergeWRCnt] = scanWrcdcMax;
                            mergeWR[mergeWRCnt] = SUM_FAIL;
                            mergeWRCnt++;
                        }
                    }
                }//for(result boundary)
            }
            else
            {
                mrkWRSt[mergeWRCnt] = scanWrcdcMin;
                mrkWREd[mergeWRCnt] = scanWrcdcMax;
                mergeWR[mergeWRCnt] = SUM_FAIL;
                mergeWRCnt++;
            }

            List<int> tmpRDSt = new List<int>();
            List<int> tmpRDEd = new List<int>();
            List<int> tmpRd = new List<int>();
            for (int i = 0; i < mergeRDCnt; i++)
            {
                tmpRDSt.Add(mrkRDSt[i]);
                tmpRDEd.Add(mrkRDEd[i]);
                tmpRd.Add(mergeRD[i]);
            }
            List<int> tmpWRSt = new List<int>();
            List<int> tmpWREd = new List<int>();
            List<int> tmpWr = new List<int>();
            for (int i = 0; i < mergeWRCnt; i++)
            {
                tmpWRSt.Add(mrkWRSt[i]);
                tmpWREd.Add(mrkWREd[i]);
                tmpWr.Add(mergeWR[i]);
            }
            resRDST = tmpRDSt;
            resRDED = tmpRDEd;
            resRD = tmpRd;
            resWRST = tmpWRSt;
            resWRED = tmpWREd;
            resWR = tmpWr;
            return true;
        }

        /// <summary>
        /// Builds one array per rout, stepping from scanRoutMin by scanRoutStep, with one slot per
        /// read-cdc offset from scanRdcdcMin. For each step-aligned offset it calls
        /// getAnalyseResRead and sets that step's slots to 1 when a PASS segment covers the whole
        /// pass window. Returns false only when no file is loaded.
        /// </summary>
        private bool preScanRD(ref List<int[]> res)
        {
            if (!loadFile)
            {
                return false;
            }
            //for rout step
            int routCnt = scanRoutMax - scanRoutMin + 1;
            // Slots per array are the range width plus one. Rout 10 to 14 with step 2 gives three
            // arrays, for routs 10, 12 and 14; read cdc 0 to 15 gives 16 slots.
            int CdcCnt = scanRdcdcMax - scanRdcdcMin + 1;
            List<int[]> preScanRes = new List<int[]>();
            // rout is an offset from scanRoutMin; scanRoutStep is at least 1 because only positive
            // rises are stored, so the loop always ends.
            for (int rout = 0; rout < routCnt; rout += scanRoutStep)
            {
                int[] existArray = new int[CdcCnt];
                // Offsets 0, 4, 8, 12 for step 4. Each visited offset stands for itself and the
                // next step - 1 slots, cut at the array end when the width is not a multiple of
                // the step.
                for (int cdc = 0; cdc < CdcCnt; cdc += scanCdcStep)
                {
                    List<int> stAddrs = new List<int>();
                    List<int> edAddrs = new List<int>();
                    List<int> rds = new List<int>();
                    for (int i = 0; i < scanCdcStep; i++)
                    {
                        if (cdc + i < CdcCnt)
                        {
                            existArray[cdc + i] = 0;//0表示没扫到，1表示扫到的区域。
                        }
                    }
                    // The value passed as cdc is scanRdcdcMin + offset, which getAnalyseResRead
                    // matches against the wrcdc column. A false result is logged and leaves the
                    // slots at 0; if scanRdcdcMin is not a multiple of the step, every call fails
                    // its cdc check and the row stays all 0.
                    if (!getAnalyseResRead(scanRoutMin + rout, scanRdcdcMin + cdc, ref stAddrs, ref edAddrs, ref rds))//解分析log
                    {
                        log.debug("Rd Prescan Error! rdRout=" + (scanRoutMin + rout) + ", rdCDC=" + (scanRdcdcMin + cdc));
                    }
                    else
                    {
                        for (int i = 0; i < rds.Count; i++)
                        {
                            // Qualifies only if one PASS segment spans the whole window: with
                            // thresholds 8 and 12, PASS 4-16 marks the slots and PASS 8-8 does
                            // not. With no Pass range line both thresholds are -1, so a segment
                            // must start at or below -1.
                            if (SUM_PASS == rds[i] && //如果是PASS状态且最小值小于于判断值，最大值大于判断值
                                stAddrs[i] <= passThresholdMin && edAddrs[i] >= passThresholdMax)
                            {
                                for (int j = 0; j < scanCdcStep; j++)//在pre-scan结果数组填数据
                                {
                                    if (cdc + j < CdcCnt)
                                    {
                                        existArray[cdc + j] = 1;
                                    }
                                }
                                // One qualifying segment is enough for this offset.
                                break;
                            }
                        }
                    }
                }
                // Rows are added in rout order, so list index k stands for the rout offset k times
                // scanRoutStep.
                preScanRes.Add(existArray);
            }
            res = preScanRes;
            return true;
        }

        /// <summary>
        /// Write-side grid: same walk as preScanRD over scanWrcdcMin to scanWrcdcMax, using
        /// getAnalyseResWrite for each point.
        /// </summary>
        private bool preScanWR(ref List<int[]> res)
        {
            if (!loadFile)
            {
                return false;
            }
            //for rout step
            int routCnt = scanRoutMax - scanRoutMin + 1;
            // Slots span the write cdc range; the rout rows match those of the read grid.
            int CdcCnt = scanWrcdcMax - scanWrcdcMin + 1;
            List<int[]> preScanRes = new List<int[]>();
            for (int rout = 0; rout < routCnt; rout += scanRoutStep)
            {
                int[] existArray = new int[CdcCnt];
                for (int cdc = 0; cdc < CdcCnt; cdc += scanCdcStep)
                {
                    List<int> stAddrs = new List<int>();
                    List<int> edAddrs = new List<int>();
                    List<int> rds = new List<int>();
                    for (int i = 0; i < scanCdcStep; i++)
                    {
                        if (cdc + i < CdcCnt)
                        {
                            existArray[cdc + i] = 0;
                        }
                    }
                    // Here cdc is scanWrcdcMin + offset, which getAnalyseResWrite matches against
                    // the rdcdc column.
                    if (!getAnalyseResWrite(scanRoutMin + rout, scanWrcdcMin + cdc, ref stAddrs, ref edAddrs, ref rds))
                    {
                        log.debug("Wr Prescan Error! rdRout=" + (scanRoutMin + rout) + ", rdCDC=" + (scanRdcdcMin + cdc));
                    }
                    else
                    {
                        for (int i = 0; i < rds.Count; i++)
                        {
                            // Same window test as the read grid, against the write segments.
                            if (SUM_PASS == rds[i] && stAddrs[i] <= passThresholdMin && edAddrs[i] >= passThresholdMax)
                            {
                                for (int j = 0; j < scanCdcStep; j++)
                                {
                                    if (cdc + j < CdcCnt)
                                    {
                                        existArray[cdc + j] = 1;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                preScanRes.Add(existArray);
            }
            res = preScanRes;
            return true;
        }//end mthd
        /* 网页生成模块 */
        public bool saveAnalyseRes2html(string filePath, int fileType, int rout, int cdc, List<int> resST, List<int> resED, List<int> res)
        {
            // Writes one result table to a new HTML file; an empty path or a file that already
            // exists is refused.
            if ("".Equals(filePath) || File.Exists(filePath))
            {
                log.debug("Invalid log file path");
                return false;
            }
            // Empty input lists return false before the file is created.
            if (resST.Count == 0 || resED.Count == 0 || res.Count == 0)
            {
                return false;
            }
            /* 得到3个长度中最小的 */
            int resLength = int.MaxValue; 
            // Only the first resLength entries of the three lists are written, the length of the
            // shortest.
            if (resLength > resST.Count) resLength = resST.Count; 
            if (resLength > resED.Count) resLength = resED.Count; 
            if (resLength > res.Count) resLength = res.Count;
            
            string line1 = "";
            string line2 = "";
            StreamWriter htmlFile = null;

            try
            {
                // AppendText creates the file; a missing directory or denied access throws and is
                // logged as a failure.
                htmlFile = File.AppendText(filePath);//创建
                htmlFile.WriteLine("<h1>Test Results</h1>");
                htmlFile.WriteLine("<hr />");//画横线

                // The heading lines are already written, so an unknown fileType leaves a file
                // holding only them and returns false.
                if (fileType == FILETYPE_RD)   // fileType indicates read or write
                {
                    string HexCdc = Convert.ToString(cdc, 16).ToUpper();
                    /* 把10进制转换为字符 这里是阈值 */
                    string HexPassMin = Convert.ToString(passThresholdMin, 16).ToUpper();
                    // Convert.ToString with base 16 prints a negative int in two's complement, so
                    // unset thresholds of -1 appear as 0xFFFFFFFF.
                    string HexPassMax = Convert.ToString(passThresholdMax, 16).ToUpper();

                    htmlFile.WriteLine("<li>rout=" + rout + ", wrcdc=0x" + HexCdc + ", pass=<0x" + HexPassMin + ",0x" + HexPassMax + "></li>");

                    htmlFile.WriteLine("<table width=\"300\" border=\"1\" bordercolor=\"black\" cellspacing=\"1\">");
                    for (int i = 0; i < resLength; i++)
                    {
                        string item = "";
                        string result = "";
                        // A one-value segment prints as a single hex number, a longer one as
                        // start-end.
                        if (resST[i] == resED[i])
                        {
                            item = "<td>0x" + Convert.ToString(resST[i], 16).ToUpper() + "</td>";
                        }
                        else
                        {
                            item = "<td>0x" + Convert.ToString(resST[i], 16).ToUpper() + "-0x" + Convert.ToString(resED[i], 16).ToUpper() +
                                "</td>";
                        }
                        if (SUM_PASS == res[i])
                        {
                            result = "<td bgcolor=\"green\">PASS</td>";
                        }
                        else
                        {
                            result = "<td bgcolor=\"red\">FAIL</td>";
                        }
                        // Two table rows are built side by side: a label cell, then one cell per
                        // segment. The first segment opens the rows and the last closes them with
                        // </tr>; with a single segment only the opening branch runs, so no </tr>
                        // is added.
                        if (0 == i)
                        {
                            line1 = "<tr><td>rdcdc</td>" + item;
                            line2 = "<tr><td>Result</td>" + result;
                        }
                        else if ((resLength - 1) == i)
                        {
                            line1 = line1 + item + "</tr>";
                            line2 = line2 + result + "</tr>";
                        }
                        else
                        {
                            line1 = line1 + item;
                            line2 = line2 + result;
                        }
                    }
                    htmlFile.WriteLine(line1);
                    htmlFile.WriteLine(line2);
                    htmlFile.WriteLine("</table>");
                }
                else if (FILETYPE_WR == fileType)
                {
                    // Same table as the read branch with the axes swapped: the heading names rdcdc
                    // and the first row is labelled wrcdc.
                    string HexCdc = Convert.ToString(cdc, 16).ToUpper();
                    string HexPassMin = Convert.ToString(passThresholdMin, 16).ToUpper();
                    string HexPassMax = Convert.ToString(passThresholdMax, 16).ToUpper();

                    htmlFile.WriteLine("<li>rout=" + rout + ", rdcdc=0x" + HexCdc + ", pass=<0x" + HexPassMin + ",0x" + HexPassMax + "></li>");

                    htmlFile.WriteLine("<table width=\"300\" border=\"1\" bordercolor=\"black\" cellspacing=\"1\">");
                    for (int i = 0; i < resLength; i++)
                    {
                        string item = "";
                        string result = "";
                        if (resST[i] == resED[i])
                        {
                            item = "<td>0x" + Convert.ToString(resST[i], 16).ToUpper() + "</td>";
                        }
                        else
                        {
                            item = "<td>0x" + Convert.ToString(resST[i], 16).ToUpper() + "-0x" + Convert.ToString(resED[i], 16).ToUpper() +
                                "</td>";
                        }
                        if (SUM_PASS == res[i])
                        {
                            result = "<td bgcolor=\"green\">PASS</td>";
                        }
                        else
                        {
                            result = "<td bgcolor=\"red\">FAIL</td>";
                        }
                        if (0 == i)
                        {
                            line1 = "<tr><td>wrcdc</td>" + item;
                            line2 = "<tr><td>Result</td>" + result;
                        }
                        else if ((resLength - 1) == i)
                        {
                            line1 = line1 + item + "</tr>";
                            line2 = line2 + result + "</tr>";
                        }
                        else
                        {
                            line1 = line1 + item;
                            line2 = line2 + result;
                        }
                    }
                    htmlFile.WriteLine(line1);
                    htmlFile.WriteLine(line2);
                    htmlFile.WriteLine("</table>");
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                log.error("Generate html file error");
                log.error(e.Message);
                return false;
            }
            finally
            {
                // A failure while closing is only logged; the method's result does not change.
                try
                {
                    if (htmlFile != null)
                    {
                        htmlFile.Close();
                        htmlFile = null;
                    }
                }
                catch (Exception e)
                {
                    log.error("Close html file error");
                    log.error(e.Message);
                }
            }
            return true;
        }//end // end log to  htmk

        //用来分析data
        public bool analyseCDC(int rout, int cdc, ref List<int> inRdST, ref List<int> inRdED, ref List<int> inWrST, ref List<int> inWrED)
        {
            // Collects raw pass runs for one rout in a single pass: write runs along wrcdc among
            // lines whose rdcdc equals cdc, and read runs along rdcdc from picks at wrcdc = cdc.
            // It uses the same block and pick rules as getAnalyseResWrite and getAnalyseResRead,
            // but does not merge the runs; getAnalyseRes and generateReportHtml do that. It
            // returns false without logging when not loaded or when cdc is misaligned or out of
            // range.
            if (!loadFile)
            {
                return false;
            }
            if (cdc % scanCdcStep != 0)
            {
                return false;
            }
            // rout must lie within scanRoutMin to scanRoutMax, and cdc within the read cdc range
            // only.
            if ((rout < scanRoutMin || rout > scanRoutMax) 
                || (cdc < scanRdcdcMin || cdc > scanRdcdcMax))
            {
                return false;
            }
            bool matchRout = false;
            bool matchCdc = false;
            List<int> difResRDST = new List<int>();
            List<int> difResRDED = new List<int>();
            List<int> difResWRST = new List<int>();
            List<int> difResWRED = new List<int>();

            // write pass blocks at the given rdcdc
            int wrBlockCnt = 0;
            // Write runs, built as in getAnalyseResWrite: a start at the first passing line, and
            // an end moved along each passing line.
            bool matchcdcwr = false;
            int[] wrBlockSt = new int[MAX_LINE];
            int[] wrBlockEd = new int[MAX_LINE];

            // read boundaries at the given wrcdc
            int scanFirstIdx = 0;
            int scanLastIdx = 0;
            bool diffBound = false;
            int diffBoundCnt = 0;
            int[] difBoundIdx = new int[MAX_LINE];
            int[] difBoundRes = new int[MAX_LINE];

            // unScanned indicate whether the missed region be scanned
            int unScanCnt = 0;
            bool unScanned = false;
            int[] unScanSt = new int[MAX_LINE];
            int[] unScanEd = new int[MAX_LINE];

            // One loop feeds both searches over the same lines of this rout.
            for (int i = 0; i < datLineCnt; i++)            
            {
                if (rout == dataArray[CUE_ROUT, i])
                {
                    if (dataArray[CUE_RDCDC, i] % scanCdcStep != 0
                        || dataArray[CUE_WRCDC, i] % scanCdcStep != 0)
                    {
                        log.info("Read or Write cdc not match spefic step");
                        return false;
                    }
                    if (!matchRout)
                    {
                        matchRout = true;
                    }
                    if (!matchCdc && cdc == dataArray[CUE_RDCDC, i])
                    {
                        matchCdc = true;
                    }
                    if (cdc == dataArray[CUE_RDCDC, i])
                    {
                        if (SUM_PASS == summary[i])
                        {
                            if (!matchcdcwr)
                                wrBlockSt[wrBlockCnt] = dataArray[CUE_WRCDC, i];
                            wrBlockEd[wrBlockCnt] = dataArray[CUE_WRCDC, i];
                            matchcdcwr = true;
                        }//当matchcdcwr为true说明读到了一个至少有一个pass的block的状态
                        else if (matchcdcwr)
                        {
                            wrBlockEd[wrBlockCnt] = dataArray[CUE_WRCDC, i] - scanCdcStep;
                            wrBlockCnt++;
                            matchcdcwr = false;
                        }
                    }
                    // Read picks, with the same block logic as getAnalyseResRead.
                    if (i > 0)
                    {
                        if (dataArray[CUE_RDCDC, i] != dataArray[CUE_RDCDC, i - 1])
                        {
                            scanLastIdx = i - 1;
                            if (!diffBound && dataArray[CUE_ROUT, i] == dataArray[CUE_ROUT, i - 1])
                            {
                                if (dataArray[CUE_WRCDC, scanLastIdx] < cdc)
                                {
                                    difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, scanLastIdx];
                                    difBoundRes[diffBoundCnt] = summary[scanLastIdx];
                                    diffBoundCnt++;
                                }
                                if (dataArray[CUE_WRCDC, scanFirstIdx] > cdc)
                                {
                                    difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, scanFirstIdx];
                                    difBoundRes[diffBoundCnt] = summary[scanFirstIdx];
                                    diffBoundCnt++;
                                }
                            }
                            scanFirstIdx = i;
                            diffBound = false;
                        }
                        if (!diffBound)
                        {
                            if (cdc == dataArray[CUE_WRCDC, i])
                            {
                                difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, i];
                                difBoundRes[diffBoundCnt] = summary[i];
                                diffBoundCnt++;
                                diffBound = true;
                            }
                            else if (i != scanFirstIdx && dataArray[CUE_WRCDC, i] > cdc && dataArray[CUE_WRCDC, i - 1] < cdc)
                            {
                                difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, i - 1];
                                difBoundRes[diffBoundCnt] = summary[i - 1];
                                diffBoundCnt++;
                                diffBound = true;
                            }
                        }
                    }
                    else
                    {
                        scanFirstIdx = i;
                        if (cdc == dataArray[CUE_WRCDC, i])
                        {
                            difBoundIdx[diffBoundCnt] = dataArray[CUE_RDCDC, i];
                            difBoundRes[diffBoundCnt] = summary[i];
                            diffBoundCnt++;
                            diffBound = true;
                        }
                    }
                }
            }//end for(datLineCnt)
            // Closes a write run still open after the last line.
            if (matchcdcwr) wrBlockCnt++;
            //-------------------------------------------------------------------------
            if (!matchRout || !matchCdc)
            {
                log.info("Not found specific ROUT in log file");
                // Unlike the separate read and write methods, this returns at once with only the
                // sentinels, one above each maximum. The mergers then stop at the sentinel and
                // produce no segments, which generateReportHtml prints as NULL tables.
                difResRDST.Add(scanRdcdcMax + 1);
                difResRDED.Add(scanRdcdcMax + 1);
                difResWRST.Add(scanWrcdcMax + 1);
                difResWRED.Add(scanWrcdcMax + 1);
                inRdST = difResRDST;
                inRdED = difResRDED;
                inWrST = difResWRST;
                inWrED = difResWRED;
                return true;
            }
            // Same conversion from picks to read runs as in getAnalyseResRead.
            for (int i = 0; i < diffBoundCnt; i++)
            {
                if (i != 0)
                {
                    if (unScanned)
                    {
                        if (difBoundRes[i] == SUM_FAIL)
                        {
                            unScanEd[unScanCnt] = difBoundIdx[i - 1];
                            unScanCnt++;
                            unScanned = false;
                        }
                    }
                    else
                    {
                        if (SUM_PASS == difBoundRes[i])
                        {
                            unScanned = true;
                            unScanSt[unScanCnt] = difBoundIdx[i];
                        }
                    }
                }
                else
                {
                    if (SUM_PASS == difBoundRes[i])
                    {
                        unScanned = true;
                        unScanSt[unScanCnt] = difBoundIdx[i];
                    }
                }
            }
            // A run still open after the last pick ends at scanRdcdcMax.
            if (unScanned)
            {
                unScanEd[unScanCnt] = scanRdcdcMax;
                unScanCnt++;
            }
            for (int i = 0; i < unScanCnt; i++)
            {
                difResRDST.Add(unScanSt[i]);
                difResRDED.Add(unScanEd[i]);
            }
            // Write runs are copied in the order found.
            for (int i = 0; i < wrBlockCnt; i++)
            {
                difResWRST.Add(wrBlockSt[i]);
                difResWRED.Add(wrBlockEd[i]);
            }

            // The out lists are replaced only on this true return and the not-found return above.
            inRdST = difResRDST;
            inRdED = difResRDED;
            inWrST = difResWRST;
            inWrED = difResWRED;
            return true;
        }
        /*     写最后的ready html文件     */
        public bool generateReportHtml(string filePath, int[] rout, int[] cdc,
            List<int>[] inRdST, List<int>[] inRdED, List<int>[] inWrST, List<int>[] inWrED)
        {
            // Writes a report for several requests into a new HTML file. Entry i pairs rout[i] and
            // cdc[i] with the i-th read and write run lists, shaped like analyseCDC's output. Each
            // pair of lists is merged into full-range segments as in getAnalyseRes, then written
            // as a read table and a write table.
            if (!loadFile)
            {
                log.debug("The log file to be analysed not been loaded yet");
                return false;
            }
            // An empty path or an existing file is refused, as in saveAnalyseRes2html.
            if ("".Equals(filePath) || File.Exists(filePath))
            {
                log.debug("Invalid log file path");
                return false;
            }
            // Only the four list arrays are compared. A rout or cdc array shorter than them throws
            // IndexOutOfRangeException inside the try, which returns false after some entries may
            // already be written.
            if (inRdST.Length != inRdED.Length || inWrST.Length != inWrED.Length || inRdST.Length != inWrST.Length)
            {
                log.debug("Invalid input parameters for log file analysing");
                return false;
            }
            StreamWriter htmlFile = null;

            try
            {
                htmlFile = File.AppendText(filePath);//创建
                htmlFile.WriteLine("<h1>Test Results</h1>");
                htmlFile.WriteLine("<hr />");//画横线

                // Each entry allocates six int[MAX_LINE] work arrays, about 120 MB, which become
                // garbage after the entry.
                for (int i = 0; i < inRdST.Length; i++)
                {
                    // read region
                    int mergeRDCnt = 0;
                    int[] mrkRDSt = new int[MAX_LINE];
                    int[] mrkRDEd = new int[MAX_LINE];
                    int[] mergeRD = new int[MAX_LINE];
                    // Same merge as getAnalyseRes, here over the caller's lists.
                    if (inRdST[i].Count != 0)
                    {
                        for (int j = 0; j < inRdST[i].Count; j++)
                        {
                            if (mergeRDCnt == 0)
                            {
                                // A first start above the maximum, such as the not-found sentinel,
                                // ends the merge with no segments, which prints the NULL table
                                // below.
                                if (inRdST[i][j] > scanRdcdcMax) break;
                                if (scanRdcdcMin != inRdST[i][j])
                                {
                                    mrkRDSt[mergeRDCnt] = scanRdcdcMin;
                                    mrkRDEd[mergeRDCnt] = inRdST[i][j] - scanCdcStep;
                                    mergeRD[mergeRDCnt] = SUM_FAIL;
                                    mergeRDCnt++;
                                }
                                mrkRDSt[mergeRDCnt] = inRdST[i][j];
                                mrkRDEd[mergeRDCnt] = inRdED[i][j];
                                mergeRD[mergeRDCnt] = SUM_PASS;
                                mergeRDCnt++;
                            }
                            else if (inRdST[i][j] == (mrkRDEd[mergeRDCnt - 1] + scanCdcStep))
                            {
                                mrkRDSt[mergeRDCnt] = inRdST[i][j];
                                mrkRDEd[mergeRDCnt] = inRdED[i][j];
                                mergeRD[mergeRDCnt] = SUM_PASS;
                                mergeRDCnt++;
                            }
                            else
                            {
                                mrkRDSt[mergeRDCnt] = mrkRDEd[mergeRDCnt - 1] + scanCdcStep;
                                mrkRDEd[mergeRDCnt] = inRdST[i][j] - scanCdcStep;
                                mergeRD[mergeRDCnt] = SUM_FAIL;
                                mergeRDCnt++;

                                mrkRDSt[mergeRDCnt] = inRdST[i][j];
                                mrkRDEd[mergeRDCnt] = inRdED[i][j];
                                mergeRD[mergeRDCnt] = SUM_PASS;
                                mergeRDCnt++;
                            }
                            if (j == inRdST[i].Count - 1)
                            {
                                if (scanRdcdcMax != inRdED[i][j])
                                {
                                    mrkRDSt[mergeRDCnt] = inRdED[i][j] + scanCdcStep;
                                    mrkRDEd[mergeRDCnt] = scanRdcdcMax;
                                    mergeRD[mergeRDCnt] = SUM_FAIL;
                                    mergeRDCnt++;
                                }
                            }
                        }//for(fail2beModifyd)
                    }
                    else
                    {
                        mrkRDSt[mergeRDCnt] = scanRdcdcMin;
                        mrkRDEd[mergeRDCnt] = scanRdcdcMax;
                        mergeRD[mergeRDCnt] = SUM_FAIL;
                        mergeRDCnt++;
                    }

                    // write region
                    int mergeWRCnt = 0;
                    int[] mrkWRSt = new int[MAX_LINE];
                    int[] mrkWREd = new int[MAX_LINE];
                    int[] mergeWR = new int[MAX_LINE];

                    // Write lists merge the same way over scanWrcdcMin to scanWrcdcMax.
                    if (inWrST[i].Count != 0)
                    {
                        for (int j = 0; j < inWrST[i].Count; j++)
                        {
                            if (mergeWRCnt == 0)
                            {
                                if (inWrST[i][j] > scanWrcdcMax) break;
                                if (scanWrcdcMin != inWrST[i][j])
                                {
                                    mrkWRSt[mergeWRCnt] = scanWrcdcMin;
                                    mrkWREd[mergeWRCnt] = inWrST[i][j] - scanCdcStep;
                                    mergeWR[mergeWRCnt] = SUM_FAIL;
                                    mergeWRCnt++;
                                }
                                mrkWRSt[mergeWRCnt] = inWrST[i][j];
                                mrkWREd[mergeWRCnt] = inWrED[i][j];
                                mergeWR[mergeWRCnt] = SUM_PASS;
                                mergeWRCnt++;
                            }
                            else if (inWrST[i][j] == (mrkWREd[mergeWRCnt - 1] + scanCdcStep))
                            {
                                mrkWRSt[mergeWRCnt] = inWrST[i][j];
                                mrkWREd[mergeWRCnt] = inWrED[i][j];
                                mergeWR[mergeWRCnt] = SUM_PASS;
                                mergeWRCnt++;
                            }
                            else
                            {
                                mrkWRSt[mergeWRCnt] = mrkWREd[mergeWRCnt - 1] + scanCdcStep;
                                mrkWREd[mergeWRCnt] = inWrST[i][j] - scanCdcStep;
                                mergeWR[mergeWRCnt] = SUM_FAIL;
                                mergeWRCnt++;

                                mrkWRSt[mergeWRCnt] = inWrST[i][j];
                                mrkWREd[mergeWRCnt] = inWrED[i][j];
                                mergeWR[mergeWRCnt] = SUM_PASS;
                                mergeWRCnt++;
                            }
                            if (j == inWrST[i].Count - 1)
                            {
                                if (scanWrcdcMax != inWrED[i][j])
                                {
                                    mrkWRSt[mergeWRCnt] = inWrED[i][j] + scanCdcStep;
                                    mrkWREd[mergeWRCnt] = scanWrcdcMax;
                                    mergeWR[mergeWRCnt] = SUM_FAIL;
                                    mergeWRCnt++;
                                }
                            }
                        }//end for j < ~.Count
                    }
                    else
                    {
                        mrkWRSt[mergeWRCnt] = scanWrcdcMin;
                        mrkWREd[mergeWRCnt] = scanWrcdcMax;
                        mergeWR[mergeWRCnt] = SUM_FAIL;
                        mergeWRCnt++;
                    }

                    string line1 = "";
                    string line2 = "";
                    // mergeRDCnt is 0 only when the merge stopped at a first start above the
                    // maximum; an empty list still gives one FAIL segment.
                    if (mergeRDCnt != 0)
                    {
                        // Values here are lowercase hex, unlike the uppercase of
                        // saveAnalyseRes2html; the read table is headed with cdc[i] as the write
                        // cdc.
                        htmlFile.WriteLine("<li>rout=0x" + Convert.ToString(rout[i], 16) + ", wrcdc=0x" + Convert.ToString(cdc[i], 16) + "</li>");
                        htmlFile.WriteLine("<table width=\"300\" border=\"1\" bordercolor=\"black\" cellspacing=\"1\">");
                        for (int j = 0; j < mergeRDCnt; j++)
                        {
                            string item = "";
                            string result = "";
                            if (mrkRDSt[j] == mrkRDEd[j])
                            {
                                item = "<td>0x" + Convert.ToString(mrkRDSt[j], 16) + "</td>";
                            }
                            else
                            {
                                item = "<td>0x" + Convert.ToString(mrkRDSt[j], 16) + "-0x" + Convert.ToString(mrkRDEd[j], 16) + "</td>";
                            }
                            if (SUM_PASS == mergeRD[j])
                            {
                                result = "<td bgcolor=\"green\">PASS</td>";
                            }
                            else
                            {
                                result = "<td bgcolor=\"red\">FAIL</td>";
                            }
                            if (0 == j)
                            {
                                line1 = "<tr><td>rdcdc</td>" + item;
                                line2 = "<tr><td>Result</td>" + result;
                            }
                            else if ((mergeRDCnt - 1) == j)
                            {
                                line1 = line1 + item + "</tr>";
                                line2 = line2 + result + "</tr>";
                            }
                            else
                            {
                                line1 = line1 + item;
                                line2 = line2 + result;
                            }
                        }// end for(mergeRDCount)
                        htmlFile.WriteLine(line1);
                        htmlFile.WriteLine(line2);
                        htmlFile.WriteLine("</table>");
                    }
                    else
                    {
                        // Placeholder table for an entry with no read segments.
                        htmlFile.WriteLine("<li>rout=0x" + Convert.ToString(rout[i], 16) + ", wrcdc=0x" + Convert.ToString(cdc[i], 16) + "</li>");
                        htmlFile.WriteLine("<table width=\"300\" border=\"1\" bordercolor=\"black\" cellspacing=\"1\">");
                        htmlFile.WriteLine("<tr><td>rdcdc</td><td>NULL</td></tr>");
                        htmlFile.WriteLine("<tr><td>Result</td><td>NULL</td></tr>");
                        htmlFile.WriteLine("</table>");
                    }
                    // line1 and line2 still hold the read rows, but the first write segment starts
                    // them afresh.
                    if (mergeWRCnt != 0)
                    {
                        htmlFile.WriteLine("<li>rout=0x" + Convert.ToString(rout[i], 16) + ", rdcdc=0x" + Convert.ToString(cdc[i], 16) + "</li>");
                        htmlFile.WriteLine("<table width=\"300\" border=\"1\" bordercolor=\"black\" cellspacing=\"1\">");
                        for (int j = 0; j < mergeWRCnt; j++)
                        {
                            string item = "";
                            string result = "";
                            if (mrkWRSt[j] == mrkWREd[j])
                            {
                                item = "<td>0x" + Convert.ToString(mrkWRSt[j], 16) + "</td>";
                            }
                            else
                            {
                                item = "<td>0x" + Convert.ToString(mrkWRSt[j], 16) + "-0x" + Convert.ToString(mrkWREd[j], 16) + "</td>";
                            }
                            if (SUM_PASS == mergeWR[j])
                            {
                                result = "<td bgcolor=\"green\">PASS</td>";
                            }
                            else
                            {
                                result = "<td bgcolor=\"red\">FAIL</td>";
                            }
                            if (0 == j)
                            {
                                line1 = "<tr><td>wrcdc</td>" + item;
                                line2 = "<tr><td>Result</td>" + result;
                            }
                            else if ((mergeWRCnt - 1) == j)
                            {
                                line1 = line1 + item + "</tr>";
                                line2 = line2 + result + "</tr>";
                            }
                            else
                            {
                                line1 = line1 + item;
                                line2 = line2 + result;
                            }
                        }
                        htmlFile.WriteLine(line1);
                        htmlFile.WriteLine(line2);
                        htmlFile.WriteLine("</table>");
                    }
                    else
                    {
                        htmlFile.WriteLine("<li>rout=0x" + Convert.ToString(rout[i], 16) + ", rdcdc=0x" + Convert.ToString(cdc[i], 16) + "</li>");
                        htmlFile.WriteLine("<table width=\"300\" border=\"1\" bordercolor=\"black\" cellspacing=\"1\">");
                        htmlFile.WriteLine("<tr><td>wrcdc</td><td>NULL</td></tr>");
                        htmlFile.WriteLine("<tr><td>Result</td><td>NULL</td></tr>");
                        htmlFile.WriteLine("</table>");
                    }
                }//end for(inRDST.Length)
            }
            catch (Exception e)
            {
                log.error("Generate html file error");
                log.error(e.Message);
                return false;
            }
            finally
            {
                try
                {
                    if (htmlFile != null)
                    {
                        htmlFile.Close();//关闭html
                        htmlFile = null;
                    }
                }
                catch (Exception e)
                {
                    log.error("Close html file error");
                    log.error(e.Message);
                }
            }
            // True once every entry is written and the file is closed.
            return true;
        }
    }//end Class
}//end namespace
