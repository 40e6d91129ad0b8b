/*
 * Sets up the machine-control form, starts its worker threads and prepares homing. The constructor
 * names the six flow steps and creates the locks, events and handshake flags that the worker
 * threads share. Init binds the form to a zMachine, loads its panels and starts five background
 * threads: auto run, gauge-counter reading, main control, nozzle adjustment and test run. CleanUp
 * stops three of them through stop flags and joins. CheckHome checks tray sensors, lowers the
 * holders, retracts the baffle and cylinder, then picks a three-stage homing order from the
 * scan-axis limit states and registers the expected end states on mMac. HomeDone, the two click
 * handlers and everything in CheckHome call mMac, so Init must run first.
 */
using System;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CPC;
using zMachine;

namespace telveLor
{		
    public partial class telveLor : System.Windows.Forms.Form
    {
        #region Var. ==================================================================================================
        /// <summary>
        /// Fixed in-holder X and Y sizes, kept as doubles; nothing in this file changes them.
        /// </summary>
        private double fInHolderXSize = 428;
        private double fInHolderYSize = 660;

        /// <summary>
        /// Gap-axis maximum and buffer distance, as doubles; neither is read or changed in this
        /// file.
        /// </summary>
        private double fGapAxisMax = 480;
        private double fGapAxisBufferDis = 10;

        /// <summary>
        /// Length of the mAutoRun array built in the constructor, which indexes it with FlowStep
        /// values; every FlowStep value used there must be below this count, or that assignment
        /// throws IndexOutOfRangeException.
        /// </summary>
        int mStepCount = 6;

        List<string> sScanPPZMove = new List<string>();
        AutoRunData ANA = new AutoRunData();
        int nNeedToAdjustCount = 15;
        int nSGTriggerBaseValue = 100;
        double fCountTransfer = 1000;

        int nRecordThingsToScan1BackStageRunStep = -1;
        int nRecordThingsToScan2BackStageRunStep = -1;
        int nRecordThingsToScan1FrontStageRunStep = -1;
        int nRecordThingsToScan2FrontStageRunStep = -1;
        int nRecordManualAdjustScan1NozzelRunStep = -1;
        int nRecordManualAdjustScan2NozzelRunStep = -1;
        int nRecordANAStep = -1;
        #endregion

        /// <summary>
        /// Write-only: the setter stores the delegate in m_DelegateShowMsg and there is no getter,
        /// so callers can only assign a handler.
        /// </summary>
        public virtual DelegateShowMsg OnShowMsg
        {
            set
            {
                m_DelegateShowMsg = value;
            }
        }

        /// <summary>
        /// Everything here runs before Init, so no worker thread exists yet; the locks, events and
        /// flags below are ready before any thread that may use them is started.
        /// </summary>
        public telveLor()
        {
            InitializeComponent();

            // One AutoRunData per flow step, each tagged with a log name; six slots for six
            // FlowStep entries.
            mAutoRun = new AutoRunData[mStepCount];
            mAutoRun[(int)FlowStep.Holder_InStep].sLog = "Holder_InStep";
            mAutoRun[(int)FlowStep.ScanStep].sLog = "ScanStep";
            mAutoRun[(int)FlowStep.CV_MiddleStep].sLog = "CV_MiddleStep";
            mAutoRun[(int)FlowStep.CV_Middle2Step].sLog = "CV_Middle2Step";
            mAutoRun[(int)FlowStep.Holder_OutStep].sLog = "Holder_OutStep";
            mAutoRun[(int)FlowStep.CV_OutStep].sLog = "CV_OutStep";            

            // Starts empty; CheckHome clears and refills it on every call before passing it to
            // mMac.SetHomeOrder.
            mHomeOrder = new List<HomeItem>();

            // Lock objects shared between the UI thread and the worker threads; CheckHome takes
            // Lock_SuspendStatus each time it reads mMac.bSuspend.
            Lock_AutoRunStatus = new object();
            Lock_EMGStatus = new object();
            Lock_SuspendStatus = new object();
            Lock_EnterSequence = new object();
            Lock_Finish = new object();
            Lock_ManualStart = new object();

            Lock_SGCounter = new object();
            // Both auto-reset events start unsignaled; CleanUp sets them after raising
            // bGetSGCounterValueStop so that any thread blocked on them is released before the
            // join.
            evt_FrontSGCounterRead = new AutoResetEvent(false);
            evt_BackSGCounterRead = new AutoResetEvent(false);

            // The MCF object is created and reset here, before Init starts any thread.
            oMCFObject = new MCFObject();
            oMCFObject.Reset();
            Lock_MCFStatus = new object();

            Lock_AutoNozzleAdjustment = new object();
            // The outer list always gets exactly two inner lists, so indices 0 and 1 are valid
            // from construction on.
            oAutoNozzleAdjustmentInfo = new List<List<Point[]>>();
            oAutoNozzleAdjustmentInfo.Add(new List<Point[]>());
            oAutoNozzleAdjustmentInfo.Add(new List<Point[]>());
            bANASingle = false;
            nANASingleStep = -1;
            bANAManualAdjustByStep = false;
            bBlock = false;
            Lock_ANABlock = new object();

            // Handshake flags start cleared; note that nInSystemCount starts at 1 while
            // nOutSystemCount starts at 0.
            bInHolderReadyForGet = false;
            bMiddleCVReadyForGet = false;
            bMiddleCV2ReadyForGet = false;
            bOutHolderReadyForPut = false;
            bNoThingsMiddleFlag = false;
            bOutCVReadyForGet = false;
            nNoTrayRunCount = 0;
            nScanProcessNumber = -1;
            nInSystemCount = 1;
            nOutSystemCount = 0;
            bMiddle2CVBaffleBackDone = false;
            bStartCheckLightCurtainSensor = false;
            nCheckInholderLowPosCount = 0;

            InitWorkpieceMem();

            // The TT calculator is created and reset before the threads start, like the MCF
            // object.
            TTObject = new TTCalculator();
            TTObject.Reset();

            Lock_ThingsToScan1BackStageRun = new object();
            Lock_ThingsToScan2BackStageRun = new object();
            Lock_ThingsToScan1FrontStageRun = new object();
            Lock_ThingsToScan2FrontStageRun = new object();
            Lock_ManualAdjustNozzleScan1Run = new object();
            Lock_ManualAdjustNozzleScan2Run = new object();

            bUIInspectStop = false;
        }

        /// <summary>
        /// The finalizer runs on the finalizer thread and calls CleanUp, which blocks on Join;
        /// calling CleanUp twice is harmless, because Join on a thread that has already ended
        /// returns at once.
        /// </summary>
        ~telveLor()
        {
            CleanUp();
        }

        /// <summary>
        /// Stops the auto-run, gauge-counter and test-run threads in that order: it raises each
        /// stop flag, then waits for the thread. The main-control and nozzle-adjustment threads are
        /// not joined here; as background threads they do not keep the process alive.
        /// </summary>
        public void CleanUp()
        {
            // The flag must be set before Join; Join waits with no timeout, so it only returns
            // once AutoRunFlow sees the flag and exits.
            bAutoRunFlowStop = true;
            if (Th_AutoRun != null)
            {
                Th_AutoRun.Join();
            }

            bGetSGCounterValueStop = true;
            // The events are set after the stop flag, so a thread woken by them already sees
            // bGetSGCounterValueStop as true.
            evt_FrontSGCounterRead.Set();
            evt_BackSGCounterRead.Set();
            if (Th_GetSGCounterValue != null)
            { Th_GetSGCounterValue.Join(); }

            bTestRunStop = true;
            if (Th_TestRun != null)
            { Th_TestRun.Join(); }
        }
        #region 副程式區域 =============================================================================================
        /// <summary>
        /// 中央控制類別的初始化
        /// (1)Motion初始化
        /// (2)訊號初始化
        /// (3)各元件連結初始化,畫面初始化
        /// (4)核心線的程式啟動及初始化
        /// </summary>
        /// <param name="aMac"></param>
        public void Init(zMachine.zMachine aMac)
        {
            // mMac is stored first because every later call in Init, CheckHome, HomeDone and the
            // click handlers goes through it.
            mMac = aMac;

            // mAutoFlag has to exist before it is passed by ref to LoadMechanism, which loads into
            // panel1; LoadSingle then fills panel2.
            mAutoFlag = new AutoFlag();
            mMac.LoadMechanism(panel1, ref mAutoFlag);
            mMac.LoadSingle(panel2);
            mMac.bAutoRun = false;
            mMac.bEnterSequence = true;

            #region 初始化自動跑的Thread

            //AutoRun Thread初始化
            bAutoRunFlowStop = false;
            // Each thread's stop flag is cleared before Start, so its loop does not exit on its
            // first check; IsBackground means none of these threads blocks process exit.
            Th_AutoRun = new System.Threading.Thread(new ThreadStart(AutoRunFlow));
            Th_AutoRun.IsBackground = true;
            Th_AutoRun.Name = "AutoRunFlow";
            Th_AutoRun.Start();
            #endregion

            #region 初始化讀取SGCounter的Thread
            //讀取Sencond Gauge Counter Value
            bGetSGCounterValueStop = false;
            // The gauge-counter thread starts with its stop flag already cleared; the two
            // auto-reset events it may wait on were created in the constructor.
            Th_GetSGCounterValue = new System.Threading.Thread(new ThreadStart(GetSGCounterFlow));
            Th_GetSGCounterValue.Name = "Th_GetSGCounterValue";
            Th_GetSGCounterValue.IsBackground = true;
            Th_GetSGCounterValue.Start();
            #endregion

            #region 初始化主流程的Thread
            bMainControlFlowStop = false;
            // The main control flow thread also gets its stop flag cleared before Start; CleanUp
            // does not join this thread.
            Th_MainControlFlow = new System.Threading.Thread(new ThreadStart(MainControlFlow));
            Th_MainControlFlow.IsBackground = true;
            Th_MainControlFlow.Name = "Th_MainControlFlow";
            Th_MainControlFlow.Start();

            #endregion

            #region 初始化自動噴頭校正輔助的Thread
            // Start and stop flags and the event are all set before the thread starts. The
            // ManualResetEvent starts unsignaled and, once set, stays set until it is reset,
            // unlike the two AutoResetEvents.
            bAutoNozzleAdjustmentStart = false;
            bAutoNozzleAdjustmentStop = false;
            evt_AutoNozzleAdjustment = new ManualResetEvent(false);

            Th_AutoNozzleAdjustment = new System.Threading.Thread(new ThreadStart(AutoNozzleAdjustment));
            Th_AutoNozzleAdjustment.IsBackground = true;
            Th_AutoNozzleAdjustment.Name = "Th_AutoNozzleAdjustment";
            Th_AutoNozzleAdjustment.Start();
            #endregion

            #region 初始化運轉稼動流程的Thread
            // All test-run request flags are cleared before TestRunFlow starts; unlike the other
            // threads, this one is given no Name.
            bThingsToScan1BackStageRun = false;
            bThingsToScan2BackStageRun = false;
            bThingsToScan1FrontStageRun = false;
            bThingsToScan2FrontStageRun = false;
            bManualAdjustNozzleScan1Run = false;
            bManualAdjustNozzleScan2Run = false;
            bTestRunStop = false;
            Th_TestRun = new System.Threading.Thread(new ThreadStart(TestRunFlow));
            Th_TestRun.IsBackground = true;
            Th_TestRun.Start();
            #endregion
        }

        /// <summary>
        /// Returns false at the first blocking condition, and sets mMac.bEMGStatue on timeouts and
        /// bad axis states. Returns true only after three home stages are given to
        /// mMac.SetHomeOrder and the end-state checks are registered. Its wait loops poll with
        /// Sleep(1) and Application.DoEvents, so the UI keeps pumping messages when this runs on
        /// the UI thread.
        /// </summary>
        public bool CheckHome()
        {
            // Removes the stages built by an earlier call so they are not homed twice.
            if (mHomeOrder.Count != 0)
            {
                mHomeOrder.Clear();
            }

            // This check comes before any output changes, so a foreign object on the middle
            // conveyor aborts with the machine untouched.
            if (CheckMiddleCVHasThings() == true)
            {
                mMac.SaveAutoLog("小片料片模式 = " + mMac.GetUIBool("SmallThings"));
                mMac.ShowAlarm("中轉輸送帶(內)上有異物，請排除後在重新執行全原點", MESSAGETYPE.WARNING);
                return false;
            }
            //檢查進出料Holder可否下降
            int tt0 = 0;
            // The low-position states are read once; they decide below whether the lowering loop
            // runs at all.
            bool bHolderLowPos = mMac.GetInIO("InHolder-LowPos-Sensor");
            bool bOutHolderLowPos = mMac.GetInIO("OutHolder-LowPos-Sensor");

            // A tray counts as present when either of its two sensors is on; the same rule holds
            // for all four areas.
            bool bInHolderHaveTray = (mMac.GetInIO("InHolder-HasTray-1") || mMac.GetInIO("InHolder-HasTray-2"));
            bool bInBufferHaveTray = (mMac.GetInIO("InBuffer-HasTray-1") || mMac.GetInIO("InBuffer-HasTray-2"));

            bool bOutHolderHaveTray = (mMac.GetInIO("OutHolder-HasTray-1") || mMac.GetInIO("OutHolder-HasTray-2"));
            bool bOutBufferHaveTray = (mMac.GetInIO("OutBuffer-HasTray-1") || mMac.GetInIO("OutBuffer-HasTray-2"));

            // Any in-holder tray aborts homing; when the in-buffer also holds a tray, a different
            // warning is shown. For the out side, only a tray on both holder and buffer aborts.
            if (bInHolderHaveTray == true)            
            {
                if (bInBufferHaveTray == true)                
                {
                    mMac.ShowAlarm("進料Holder與進料Buffer都有料片存在，進料Holder無法回原點。", MESSAGETYPE.WARNING);
                    return false;
                }               
            }

            if (bInHolderHaveTray == true)
            {
                mMac.ShowAlarm("進料Holder有料片存在，進料Holder無法回原點。", MESSAGETYPE.WARNING);
                return false;
            }

            if (bOutHolderHaveTray == true)
            {
                if (bOutBufferHaveTray == true)
                {
                    mMac.ShowAlarm("出料Holder與出料Buffer都有料片存在，出料汽缸無法退回。", MESSAGETYPE.WARNING);
                    return false;                
                }            
            }            

            mMac.SaveAutoLog("進料Buffer隔板退回後位");
            // Only the baffle retract output is switched here; the second wait loop below confirms
            // through its sensors that it has moved.
            mMac.SetIOStatus("InBufferBaffle_On", false);


            // Skipped entirely when both holders already report low position.
            if (!bHolderLowPos || !bOutHolderLowPos)
            {
                mMac.ShowAlarm("進出料Holder下降中...");
                bool bInFlag= true;
                bool bOutFlag = true;
                if (!bHolderLowPos)
                {
                    mMac.SaveAutoLog("原點前，進料Holder下降");
                    mMac.SetIOStatus("InHolderZ-Down", true);
                }
                if (!bOutHolderLowPos)
                {
                    mMac.SaveAutoLog("原點前，出料Holder下降");
                    mMac.SetIOStatus("OutHolderZ-Down", true);
                }
                // Both flags start true, so the "reached" log is written only on a false-to-true
                // change, not when a holder is already in place on the first pass.
                bInFlag = true;
                bOutFlag = true;
                tt0 = Environment.TickCount;
                
                while (true)
                {                                        
                    // The target depends on the tray states read earlier: with an in-buffer tray,
                    // or with no tray at all, the holder must reach its low sensor. Once it is
                    // reached, the down output is switched off on every pass.
                    if ((bInBufferHaveTray && mMac.GetInIO("InHolder-LowPos-Sensor")) || (bInHolderHaveTray && mMac.GetInIO("InHolder-HomePos-Sensor")) || ((!bInHolderHaveTray && !bInBufferHaveTray && mMac.GetInIO("InHolder-LowPos-Sensor"))))
                    {                    
                        if (!bInFlag)
                        {
                            mMac.SaveAutoLog("進料Holder已達下位或Home位");
                        }
                        mMac.SetIOStatus("InHolderZ-Down", false);
                        bInFlag = true;
                    }
                    else
                    {
                        bInFlag = false;
                    }

                    // Same rule for the out-holder: a holder tray stops it at home position; a
                    // buffer tray, or no tray, stops it at the low sensor.
                    if ((bOutHolderHaveTray && mMac.GetInIO("OutHolder-HomePos-Sensor")) || (bOutBufferHaveTray && mMac.GetInIO("OutHolder-LowPos-Sensor")) || ((!bOutHolderHaveTray && !bOutBufferHaveTray && mMac.GetInIO("OutHolder-LowPos-Sensor"))))
                    {                    
                        if (!bOutFlag)
                        {
                            mMac.SaveAutoLog("出料Holder已達下位或Home位");
                        }
                        mMac.SetIOStatus("OutHolderZ-Down", false);
                        bOutFlag = true;
                    }
                    else
                    {
                        bOutFlag = false;
                    }

                    // bSuspend is read under Lock_SuspendStatus. A suspend switches off both down
                    // outputs and returns false without an alarm.
                    bool bSuspend = false;
                    lock (Lock_SuspendStatus)
                    {
                        bSuspend = mMac.bSuspend;
                    }

                    if (bSuspend == true)
                    {
                        mMac.SetIOStatus("InHolderZ-Down", false);
                        mMac.SetIOStatus("OutHolderZ-Down", false);
                        return false;
                    }

                    // The loop ends only when both holders meet their targets in the same pass.
                    if (bInFlag == true && bOutFlag == true)
                    {                    
                        break;
                    }

                    // TickCount is in milliseconds, so the limit is 100 seconds; in the default
                    // unchecked context the int subtraction still gives the elapsed time when
                    // TickCount wraps.
                    if ((Environment.TickCount - tt0) > 100000) //Holder下降超時
                    {
                        mMac.ShowAlarm("Holder下降異常", MESSAGETYPE.WARNING);
                        mMac.bEMGStatue = true;
                        return false;
                    }

                    Thread.Sleep(1);
                    Application.DoEvents();
                }
                mMac.ShowAlarm("進出料Holder下降完成");
            }

            mMac.ShowAlarm("出料Holder回出料位、進料檔板退回中...");
            mMac.SaveAutoLog("出料Holder退回後位");
            // Switching this output off drives the out-holder cylinder back; the loop below waits
            // for its off sensor.
            mMac.SetIOStatus("OutHolder-Cylinder_On", false);

            tt0 = Environment.TickCount;
            while (true)
            {
                bool bSuspend = false;
                lock (Lock_SuspendStatus)
                {
                    bSuspend = mMac.bSuspend;
                }
                if (bSuspend == true)
                {
                    return false;
                }

                // Done only when all four hold: baffle extended sensor off, baffle retracted
                // sensor on, baffle output read back off, and cylinder off sensor on.
                if (mMac.GetInIO("InBufferBaffle_On") == false && mMac.GetInIO("InBufferBaffle_Off") == true &&
                    mMac.GetOutIO("InBufferBaffle_On") == false && mMac.GetInIO("OutHolder-Cylinder_Off") == true)
                {
                    mMac.SaveAutoLog("進料Buffer隔板與出料Holder已到後位");
                    break;
                }

                if ((Environment.TickCount - tt0) > 100000)
                {
                    // The message lists only the unmet conditions; for example, if just the
                    // cylinder off sensor is still false, only that clause appears before the
                    // closing text.
                    string sMsg = "";
                    if (mMac.GetInIO("InBufferBaffle_On") == true)
                    {
                        sMsg += "DI37(進料平台擋板伸出磁簧開關)未Off, ";
                    }
                    if (mMac.GetInIO("InBufferBaffle_Off") == false)
                    {
                        sMsg += "DI38(進料平台擋板收回磁簧開關)未On, ";
                    }

                    if (mMac.GetOutIO("InBufferBaffle_On") == true)
                    {
                        sMsg += "DO16(進料平台檔板前後電磁閥)未Off, ";
                    }
                    if (mMac.GetInIO("OutHolder-Cylinder_Off") == false)
                    {
                        sMsg += "DI80(OK 移載台_出料位磁簧開關)未On, ";
                    }

                    mMac.ShowAlarm(sMsg + "請檢察。", MESSAGETYPE.WARNING);
                    mMac.bEMGStatue = true;
                    return false;
                }

                Thread.Sleep(1);
                Application.DoEvents();
            }
            mMac.ShowAlarm("出料Holder回出料位、進料檔板退回完成");

            // HomeItem is a struct, declared without new and filled field by field. Its AxisList
            // maps axis name to target position name and is a SortedList, so entries are ordered
            // by key, and adding the same axis twice throws ArgumentException.
            HomeItem stHomeItem;
            stHomeItem.AxisList = new SortedList<string, string>();
            stHomeItem.IOList = new List<HomeIO>();

            stHomeItem.AxisList.Add("InHolderX", "InHolderX_BaseCenter");
            stHomeItem.AxisList.Add("FrontCCDZ", "FrontCCDZ_InspPos");
            stHomeItem.AxisList.Add("BackCCDZ", "BackCCDZ_InspPos");
            stHomeItem.AxisList.Add("GapAxis", "GapAxis_Pos");
            mHomeOrder.Add(stHomeItem);

            #region 判斷掃描Scan1,Scan2是否連跳或離開設定原點位置
            // Origin (ORG) and positive-limit (ELP) flags of both scan axes, read once; these four
            // values choose one of the branches below.
            bool bScan1ORG = false;
            bool bScan1ELP = false;
            ServoStatus stScan1Status = new ServoStatus();
            mMac.GetServoStatus("Scan_1", ref stScan1Status);
            bScan1ORG = stScan1Status.ORG;
            bScan1ELP = stScan1Status.ELP;

            bool bScan2ORG = false;
            bool bScan2ELP = false;
            ServoStatus stScan2Status = new ServoStatus();
            mMac.GetServoStatus("Scan_2", ref stScan2Status);
            bScan2ORG = stScan2Status.ORG;
            bScan2ELP = stScan2Status.ELP;
            #endregion

            #region 判斷循環PP Z軸位置
            //檢查循環PPZ1/PPZ2位置可否直接Home
            bool bBackPP_Z1_InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
            bool bBackPP_Z1_ReturnPosSensor = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
            bool bBackPP_Z1_GetPosSensor = mMac.GetInIO("BackPP-Z1-GetPosSensor");
            bool bFrontPP_Z1_InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
            bool bFrontPP_Z1_ReturnPosSensor = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
            bool bFrontPP_Z1_GetPosSensor = mMac.GetInIO("FrontPP-Z1-GetPosSensor");

            bool bBackPP_Z2_InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
            bool bBackPP_Z2_ReturnPosSensor = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
            bool bBackPP_Z2_GetPosSensor = mMac.GetInIO("BackPP-Z2-GetPosSensor");

            bool bFrontPP_Z2_InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
            bool bFrontPP_Z2_ReturnPosSensor = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
            bool bFrontPP_Z2_GetPosSensor = mMac.GetInIO("FrontPP-Z2-GetPosSensor");
            #endregion

            // Stages two and three; which one gets the scan axes and which the PP Z axes depends
            // on the branch taken.
            HomeItem stHomeItem1;
            stHomeItem1.AxisList = new SortedList<string, string>();
            stHomeItem1.IOList = new List<HomeIO>();

            HomeItem stHomeItem2;
            stHomeItem2.AxisList = new SortedList<string, string>();
            stHomeItem2.IOList = new List<HomeIO>();

            #region 判斷要優先歸原點的順序
            // Set only when Scan_2 is at origin and Scan_1 at its positive limit; it swaps the
            // Z1/Z2 targets and the Z sensor checks registered at the end.
            bool bOrderChanged = false;
            // First branch: one scan axis at origin, the other at its positive limit. Here the Z
            // axes home first and the scan axes second. For example, Scan_1 ORG with Scan_2 ELP
            // sends both Z1 axes to InspPos and both Z2 axes to ReturnPos.
            if ((bScan1ORG == true && bScan2ELP == true) || (bScan2ORG == true && bScan1ELP == true))
            {
                if (bScan1ORG == true)
                {                    
                    stHomeItem1.AxisList.Add("BackPP_Z1", "BackPP_Z1_InspPos");
                    stHomeItem1.AxisList.Add("FrontPP_Z1", "FrontPP_Z1_InspPos");
                    stHomeItem1.AxisList.Add("BackPP_Z2", "BackPP_Z2_ReturnPos");
                    stHomeItem1.AxisList.Add("FrontPP_Z2", "FrontPP_Z2_ReturnPos");
                }
                else if (bScan2ORG == true)
                {
                    bOrderChanged = true;
                    stHomeItem1.AxisList.Add("BackPP_Z1", "BackPP_Z1_ReturnPos");
                    stHomeItem1.AxisList.Add("FrontPP_Z1", "FrontPP_Z1_ReturnPos");
                    stHomeItem1.AxisList.Add("BackPP_Z2", "BackPP_Z2_InspPos");
                    stHomeItem1.AxisList.Add("FrontPP_Z2", "FrontPP_Z2_InspPos");
                }

                stHomeItem2.AxisList.Add("Scan_1", "Scan_1_InHolderPos");
                stHomeItem2.AxisList.Add("Scan_2", "Scan_2_ExChangePos");
            }
            else if ((bScan1ORG == true && bScan2ORG == true) || (bScan1ELP == true && bScan2ELP == true))
            {
                if ((bBackPP_Z1_InspPosSensor == true && bBackPP_Z2_InspPosSensor == true) ||
                    (bBackPP_Z1_ReturnPosSensor == true && bBackPP_Z2_ReturnPosSensor == true) ||
                    (bBackPP_Z1_GetPosSensor == true && bBackPP_Z2_GetPosSensor == true) ||
                    (bFrontPP_Z1_InspPosSensor == true && bFrontPP_Z2_InspPosSensor == true) ||
                    (bFrontPP_Z1_ReturnPosSensor == true && bFrontPP_Z2_ReturnPosSensor == true) ||
                    (bFrontPP_Z1_GetPosSensor == true && bFrontPP_Z2_GetPosSensor == true))
                {
                    mMac.ShowAlarm("循環PP Z軸干涉，無法執行全原點", MESSAGETYPE.WARNING);
                    mMac.bEMGStatue = true;
                    return false;
                }

                // A row passes when one Z is at return and the other at inspection or get. For
                // example, back Z1 at return with back Z2 at get gives true; both off every sensor
                // gives false and aborts.
                bool bBackPPInspZIsBack = ((bBackPP_Z1_ReturnPosSensor == true && (bBackPP_Z2_InspPosSensor == true || bBackPP_Z2_GetPosSensor == true)) ||
                    (bBackPP_Z2_ReturnPosSensor == true && (bBackPP_Z1_InspPosSensor == true || bBackPP_Z1_GetPosSensor == true)));

                bool bFrontPPInspZIsBack = ((bFrontPP_Z1_ReturnPosSensor == true && (bFrontPP_Z2_InspPosSensor == true || bFrontPP_Z2_GetPosSensor == true)) ||
                    (bFrontPP_Z2_ReturnPosSensor == true && (bFrontPP_Z1_InspPosSensor == true || bFrontPP_Z1_GetPosSensor == true)));


                if (bBackPPInspZIsBack == false || bFrontPPInspZIsBack == false)
                {
                    mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行全原點", MESSAGETYPE.WARNING);
                    mMac.bEMGStatue = true;
                    return false;
                }

                string[] sAxisName = new string[2];//Axis1 , Axis2
                string[] sSensorName = new string[2]; //Axis1 , Axis2
                // When one back Z sits at get, the other Z is first driven to its return sensor,
                // and then the get-side Z is driven to its inspection sensor. If neither back Z is
                // at get, no back-row moves are made.
                if (bBackPP_Z1_GetPosSensor == true)
                {
                    //料片在後排PP Z1(GET)，使用後排PP Z2先到料片與取料可位
                    sAxisName[0] = "BackPP_Z2";
                    sAxisName[1] = "BackPP_Z1";
                    sSensorName[0] = "BackPP-Z2-ReturnPosSensor";
                    sSensorName[1] = "BackPP-Z1-InspPosSensor";
                }
                else if (bBackPP_Z2_GetPosSensor == true)
                {
                    //料片在後排PP Z2(GET)，使用後排PP Z1先到料片與取料可位
                    sAxisName[0] = "BackPP_Z1";
                    sAxisName[1] = "BackPP_Z2";
                    sSensorName[0] = "BackPP-Z1-ReturnPosSensor";
                    sSensorName[1] = "BackPP-Z2-InspPosSensor";
                }


                if ((bBackPP_Z1_GetPosSensor == true) || (bBackPP_Z2_GetPosSensor == true))
                {
                    AutoRunData rd = new AutoRunData();
                    rd.iStep = 0;
                    while (true)
                    {                        
                        bool bSuspend = false;
                        lock (Lock_SuspendStatus)
                        {
                            bSuspend = mMac.bSuspend;
                        }
                        if (bSuspend == true)
                        {
                            mMac.AxisStop(sAxisName[0]);
                            return false;
                        }

                        // SubAutoPosIOMotion advances rd one step per call; the loop polls until
                        // rd.iStep equals 10, the value also passed as the last argument. A false
                        // return only raises an alarm; the loop ends only on step 10 or a suspend.
                        if (mMac.SubAutoPosIOMotion(ref rd, sAxisName[0], sSensorName[0], -1000, true, 10) == false)
                        {
                            mMac.ShowAlarm(sAxisName[0] + " to " + sAxisName[0] + " Error", MESSAGETYPE.WARNING);
                        }

                        if (rd.iStep == 10)
                        {
                            break;
                        }
                        Thread.Sleep(1);
                        Application.DoEvents();
                    }

                    // The same rd is reused for the second axis, so its step must go back to 0
                    // first.
                    rd.iStep = 0;
                    while (true)
                    {                        
                        bool bSuspend = false;
                        lock (Lock_SuspendStatus)
                        {
                            bSuspend = mMac.bSuspend;
                        }
                        if (bSuspend == true)
                        {
                            mMac.AxisStop(sAxisName[1]);
                            return false;
                        }

                        if (mMac.SubAutoPosIOMotion(ref rd, sAxisName[1], sSensorName[1], -1000, true, 10) == false)
                        {
                            mMac.ShowAlarm(sAxisName[1] + " to " + sAxisName[1] + " Error", MESSAGETYPE.WARNING);
                        }

                        if (rd.iStep == 10)
                        {
                            break;
                        }
                        Thread.Sleep(1);
                        Application.DoEvents();
                    }
                }

                // Both names are cleared so that back-row names are not reused when no front Z is
                // at get.
                for (int i = 0; i < 2; i++)
                {
                    sAxisName[i] = "";
                    sSensorName[i] = "";
                }

                if (bFrontPP_Z1_GetPosSensor == true)
                {
                    //料片在前排PP Z1(GET)，使用前排PP Z2先到料片與取料可位
                    sAxisName[0] = "FrontPP_Z2";
                    sAxisName[1] = "FrontPP_Z1";
                    sSensorName[0] = "FrontPP-Z2-ReturnPosSensor";
                    sSensorName[1] = "FrontPP-Z1-InspPosSensor";
                }
                else if (bFrontPP_Z2_GetPosSensor == true)
                {
                    //料片在前排PP Z2(GET)，使用前排PP Z1先到料片與取料可位
                    sAxisName[0] = "FrontPP_Z1";
                    sAxisName[1] = "FrontPP_Z2";
                    sSensorName[0] = "FrontPP-Z1-ReturnPosSensor";
                    sSensorName[1] = "FrontPP-Z2-InspPosSensor";
                }


                if ((bFrontPP_Z1_GetPosSensor == true) || (bFrontPP_Z2_GetPosSensor == true))
                {
                    AutoRunData rd = new AutoRunData();
                    rd.iStep = 0;
                    while (true)
                    {
                        bool bSuspend = false;
                        lock (Lock_SuspendStatus)
                        {
                            bSuspend = mMac.bSuspend;
                        }
                        if (bSuspend == true)
                        {
                            mMac.AxisStop(sAxisName[0]);
                            return false;
                        }

                        // Front-row moves pass 1000 where the back-row moves pass -1000; otherwise
                        // the two sequences are the same.
                        if (mMac.SubAutoPosIOMotion(ref rd, sAxisName[0], sSensorName[0], 1000, true, 10) == false)
                        {
                            mMac.ShowAlarm(sAxisName[0] + " to " + sAxisName[0] + " Error", MESSAGETYPE.WARNING);
                        }

                        if (rd.iStep == 10)
                        {
                            break;
                        }
                        Thread.Sleep(1);
                        Application.DoEvents();
                    }

                    rd.iStep = 0;
                    while (true)
                    {
                        bool bSuspend = false;
                        lock (Lock_SuspendStatus)
                        {
                            bSuspend = mMac.bSuspend;
                        }
                        if (bSuspend == true)
                        {
                            mMac.AxisStop(sAxisName[1]);
                            return false;
                        }

                        if (mMac.SubAutoPosIOMotion(ref rd, sAxisName[1], sSensorName[1], 1000, true, 10) == false)
                        {
                            mMac.ShowAlarm(sAxisName[1] + " to " + sAxisName[1] + " Error", MESSAGETYPE.WARNING);
                        }

                        if (rd.iStep == 10)
                        {
                            break;
                        }
                        Thread.Sleep(1);
                        Application.DoEvents();
                    }
                }


                // In this branch the scan axes form stage two and the Z axes stage three, the
                // reverse of the first branch.
                stHomeItem1.AxisList.Add("Scan_1", "Scan_1_InHolderPos");
                stHomeItem1.AxisList.Add("Scan_2", "Scan_2_ExChangePos");

                stHomeItem2.AxisList.Add("BackPP_Z1", "BackPP_Z1_InspPos");
                stHomeItem2.AxisList.Add("FrontPP_Z1", "FrontPP_Z1_InspPos");
                stHomeItem2.AxisList.Add("BackPP_Z2", "BackPP_Z2_ReturnPos");
                stHomeItem2.AxisList.Add("FrontPP_Z2", "FrontPP_Z2_ReturnPos");
            }
            else if ((bScan1ORG == true && bScan2ELP == false && bScan2ORG == false)
                    || (bScan1ELP == true && bScan2ELP == false && bScan2ORG == false)
                    || (bScan2ORG == true && bScan1ELP == false && bScan1ORG == false)
                    || (bScan2ELP == true && bScan1ELP == false && bScan1ORG == false))
            {
                bool bBackPPInspZIsBack = ((bBackPP_Z1_ReturnPosSensor == true && (bBackPP_Z2_InspPosSensor == true || bBackPP_Z2_GetPosSensor == true)) ||
                    (bBackPP_Z2_ReturnPosSensor == true && (bBackPP_Z1_InspPosSensor == true || bBackPP_Z1_GetPosSensor == true)));

                bool bFrontPPInspZIsBack = ((bFrontPP_Z1_ReturnPosSensor == true && (bFrontPP_Z2_InspPosSensor == true || bFrontPP_Z2_GetPosSensor == true)) ||
                    (bFrontPP_Z2_ReturnPosSensor == true && (bFrontPP_Z1_InspPosSensor == true || bFrontPP_Z1_GetPosSensor == true)));


                if (bBackPPInspZIsBack == false || bFrontPPInspZIsBack == false)
                {
                    mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行全原點", MESSAGETYPE.WARNING);
                    mMac.bEMGStatue = true;
                    return false;
                }


                stHomeItem1.AxisList.Add("Scan_1", "Scan_1_InHolderPos");
                stHomeItem1.AxisList.Add("Scan_2", "Scan_2_ExChangePos");

                stHomeItem2.AxisList.Add("BackPP_Z1", "BackPP_Z1_InspPos");
                stHomeItem2.AxisList.Add("FrontPP_Z1", "FrontPP_Z1_InspPos");
                stHomeItem2.AxisList.Add("BackPP_Z2", "BackPP_Z2_ReturnPos");
                stHomeItem2.AxisList.Add("FrontPP_Z2", "FrontPP_Z2_ReturnPos");
            }
            else
            {
                mMac.ShowAlarm("循環PP無法判別位置，無法執行全原點", MESSAGETYPE.WARNING);
                mMac.bEMGStatue = true;
                return false;                
            }
            #endregion

            // Final order: stage one (InHolderX, both CCD Z axes, GapAxis), then the two branch
            // stages. Add copies each struct, but the lists inside are shared references.
            mHomeOrder.Add(stHomeItem1);
            mHomeOrder.Add(stHomeItem2);

            mMac.SetHomeOrder(mHomeOrder);

            #region 原點完成時Scan1與Scan2位置判斷
            // Old checks are cleared first. In every branch, Scan_1 is expected to end at origin
            // only and Scan_2 at its positive limit only.
            mMac.ClearHomeCheck();
            ServoStatus stScanStatus1 = new ServoStatus();
            stScanStatus1.ELP = false;
            stScanStatus1.ELN = false;
            stScanStatus1.ORG = true;
            mMac.SetHomeCheck("Scan_1", null, stScanStatus1);

            ServoStatus stScanStatus2 = new ServoStatus();
            stScanStatus2.ELP = true;
            stScanStatus2.ELN = false;
            stScanStatus2.ORG = false;
            mMac.SetHomeCheck("Scan_2", null, stScanStatus2);
            #endregion

            #region 原點完成時循環PP1/PP2Z軸位置判斷
            // The expected Z sensors match the targets given above: swapped order expects Z1 at
            // return and Z2 at inspection; otherwise Z1 at inspection and Z2 at return.
            if (bOrderChanged == true)
            {
                List<string> sFrontZ1SensorList = new List<string>();
                sFrontZ1SensorList.Add("FrontPP-Z1-ReturnPosSensor"); //避免Z1取料時把料另外兩吸嘴吸取盤給撞掉
                mMac.SetHomeCheck("FrontPP_Z1", sFrontZ1SensorList);

                List<string> sFrontZ2SensorList = new List<string>();
                sFrontZ2SensorList.Add("FrontPP-Z2-InspPosSensor"); //避免Z1取料時把料另外兩吸嘴吸取盤給撞掉
                mMac.SetHomeCheck("FrontPP_Z2", sFrontZ2SensorList); 

                List<string> sBackZ1SensorList = new List<string>();
                sBackZ1SensorList.Add("BackPP-Z1-ReturnPosSensor");//避免Z1取料時把料另外兩吸嘴吸取盤給撞掉
                mMac.SetHomeCheck("BackPP_Z1", sBackZ1SensorList);

                List<string> sBackZ2SensorList = new List<string>();
                sBackZ2SensorList.Add("BackPP-Z2-InspPosSensor"); //避免Z1取料時把料另外兩吸嘴吸取盤給撞掉
                mMac.SetHomeCheck("BackPP_Z2", sBackZ2SensorList);
            }
            else
            {
                List<string> sFrontZ1SensorList = new List<string>();
                sFrontZ1SensorList.Add("FrontPP-Z1-InspPosSensor");//避免Z1取料時把料另外兩吸嘴吸取盤給撞掉
                mMac.SetHomeCheck("FrontPP_Z1", sFrontZ1SensorList);

                List<string> sFrontZ2SensorList = new List<string>();
                sFrontZ2SensorList.Add("FrontPP-Z2-ReturnPosSensor"); //避免Z1取料時把料另外兩吸嘴吸取盤給撞掉
                mMac.SetHomeCheck("FrontPP_Z2", sFrontZ2SensorList);

                List<string> sBackZ1SensorList = new List<string>();
                sBackZ1SensorList.Add("BackPP-Z1-InspPosSensor"); //避免Z1取料時把料另外兩吸嘴吸取盤給撞掉
                mMac.SetHomeCheck("BackPP_Z1", sBackZ1SensorList);

                List<string> sBackZ2SensorList = new List<string>();
                sBackZ2SensorList.Add("BackPP-Z2-ReturnPosSensor");//避免Z1取料時把料另外兩吸嘴吸取盤給撞掉
                mMac.SetHomeCheck("BackPP_Z2", sBackZ2SensorList);
            }
            #endregion

            // CheckHome itself issues no move for the axes listed in mHomeOrder; it only hands
            // over the order and the checks.
            return true;
        }

        /// <summary>
        /// Extends the in-buffer baffle only when InHolderX is past 450: 460 extends it, while 450
        /// exactly leaves it as is. Then it always calls AllVaccumOff.
        /// </summary>
        public void HomeDone()
        {            
            double fDownSetPoint = 450;
            double fInHolderX = mMac.GetMotionCoordiance("InHolderX");

            if (fInHolderX > fDownSetPoint)
            {
                mMac.SetIOStatus("InBufferBaffle_On", true, false);
            }

            //除了全干涉原點動作，每次跑完原點需要把進料傳送帶與出料傳送帶做真空出氣
            AllVaccumOff();
        }

        /// <summary>
        /// The IO name comes from the label's AccessibleDescription; the cast throws
        /// InvalidCastException if the sender is not a Label, and the click reaches mMac only when
        /// IOActionSafetyCheck returns true.
        /// </summary>
        private void labelIO_Click(object sender, System.EventArgs e)
        {
            string sIOName = ((Label)sender).AccessibleDescription;
            if (IOActionSafetyCheck(sIOName))
            {
                mMac.labelIO_Click(sender, e);
            }
        }

        /// <summary>
        /// Same gate for buttons: the position name comes from AccessibleDescription, and
        /// AxisMoveSafetyCheck must return true before mMac.button_Click runs.
        /// </summary>
        private void button_Click(object sender, System.EventArgs e)
        {
            string sPosName = ((Button)sender).AccessibleDescription;
            if (AxisMoveSafetyCheck(sPosName))
            {
                mMac.button_Click(sender, e);
            }
        }
        
        #endregion
    }
}
