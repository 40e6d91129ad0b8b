/*
 * Sets up position triggering for the two scan stations and handles several manual buttons on the
 * form: conveyor speed, holder coordinate calculation, return to the inspection position, and
 * start, stop and step of the manual ANA nozzle flow. SetCCDTriggerPos loads each SG channel with
 * nSGTriggerBaseValue. It then sets a direction and two start positions, each found by scaling a
 * mechanism value with fCountTransfer and adding the base. Most manual handlers run the same
 * checks in the same order before acting: no flow step running, homing done, no feed stage, no
 * manual nozzle flow, and not in auto run. The nozzle buttons start the ANA flow by writing shared
 * mode fields and then setting evt_AutoNozzleAdjustment. The Next Step button releases a held step
 * by clearing bBlock under Lock_ANABlock.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Threading;

using CPC;
using System.Net.Sockets;
using zMachine;

namespace telveLor
{
    public partial class telveLor : Form
    {

        #region # 吸嘴調整流程
        /// <summary>
        /// Programs both SG channels in a fixed order: clear data, preload the counter, set the
        /// direction, then two start positions per channel. Slot 0 takes the back trigger and slot
        /// 1 the front trigger. bANA changes only which back-trigger keys are read; the
        /// front-trigger keys are the same in both modes.
        /// </summary>
        private void SetCCDTriggerPos(bool bANA = false)
        {
            //重置SG
            mMac.Set_SG_ClearData((int)SG.Scan1);
            mMac.Set_SG_ClearData((int)SG.Scan2);

            //設定SGCounter 和GPIO初始值
            mMac.Set_SG_Counter((int)SG.Scan1, nSGTriggerBaseValue);
            // Both counters start from nSGTriggerBaseValue so the start positions, which are
            // computed as offsets from that same base, line up. ResetSGCount later restores this
            // same value.
            mMac.Set_SG_Counter((int)SG.Scan2, nSGTriggerBaseValue);

            //設定Counter方向
            if (!mMac.GetUIBool("SGFrontTriggerInvert"))
                mMac.Set_SG_TriggerDir((int)SG.Scan1, (int)TriggerDirectrion.Forward);
            else
                mMac.Set_SG_TriggerDir((int)SG.Scan1, (int)TriggerDirectrion.Backward);

            // This 100 ms pause follows every direction and start-position write in this method.
            mMac.WaitTime(100);

            if (!mMac.GetUIBool("SGBackTriggerInvert"))
                mMac.Set_SG_TriggerDir((int)SG.Scan2, (int)TriggerDirectrion.Forward);
            else
                mMac.Set_SG_TriggerDir((int)SG.Scan2, (int)TriggerDirectrion.Backward);

            mMac.WaitTime(100);

            //設定SG Trigger State
            int nPos = 0;
            int nPosValue = 0;

            // Only the slot 0 (back) position depends on bANA.
            if (bANA)
                nPos = (int)mMac.GetMechanism("Scan1CCD_ANABackTrigger");
            else
                nPos = (int)mMac.GetMechanism("Scan1CCD_BackTrigger");
            // The mechanism value is cast to int before scaling, so its fraction is dropped, and
            // the product is truncated again. Example: base 10000, mechanism 50.7 gives nPos 50;
            // with fCountTransfer 20 that is 1000 counts, so nPosValue is 11000.
            nPosValue = nSGTriggerBaseValue + ((int)(nPos * fCountTransfer));
            // The second argument is the slot: 0 holds the back trigger and 1 the front trigger,
            // on both channels.
            mMac.Set_SG_StartPosition((int)SG.Scan1, 0, nPosValue);

            mMac.WaitTime(100);

            nPos = (int)mMac.GetMechanism("Scan1CCD_FrontTrigger");
            nPosValue = nSGTriggerBaseValue + ((int)(nPos * fCountTransfer));
            mMac.Set_SG_StartPosition((int)SG.Scan1, 1, nPosValue);

            mMac.WaitTime(100);

            if (bANA)
                nPos = (int)mMac.GetMechanism("Scan2CCD_ANABackTrigger");
            else
                nPos = (int)mMac.GetMechanism("Scan2CCD_BackTrigger");
            nPosValue = nSGTriggerBaseValue + ((int)(nPos * fCountTransfer));
            mMac.Set_SG_StartPosition((int)SG.Scan2, 0, nPosValue);

            mMac.WaitTime(100);

            nPos = (int)mMac.GetMechanism("Scan2CCD_FrontTrigger");
            nPosValue = nSGTriggerBaseValue + ((int)(nPos * fCountTransfer));
            mMac.Set_SG_StartPosition((int)SG.Scan2, 1, nPosValue);

            mMac.WaitTime(100);

        }
        /// <summary>
        /// 0 selects Scan1, and any other value selects Scan2.
        /// </summary>
        private void ResetSGCount(int nScanNo)
        {
            if (nScanNo == 0)
                mMac.Set_SG_Counter((int)SG.Scan1, nSGTriggerBaseValue);
            else
                mMac.Set_SG_Counter((int)SG.Scan2, nSGTriggerBaseValue);
        }
        /// <summary>
        /// Sets the front and back counter-read events in one click.
        /// </summary>
        private void btn_SGCounterReadOnce_Click(object sender, EventArgs e)
        {
            evt_FrontSGCounterRead.Set();
            evt_BackSGCounterRead.Set();
        }
        #endregion

        /// <summary>
        /// Shared handler for both speed buttons, chosen by AccessibleDescription; a button with
        /// any other description does nothing. ULCV_1 writes with third argument 0 and ULCV_2 with
        /// 1.
        /// </summary>
        private void SingleULCVSpd(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn.AccessibleDescription == "ULCV_1")
            {
                double fSpeed = 0.0;
                // TryParse leaves fSpeed at 0 when the text does not parse, so invalid text sends
                // 0. Example: "12.5" is clamped to 10, "-3" to 0 and "abc" gives 0.
                double.TryParse(tULCV_1_Spd.Text, out fSpeed);
                if (fSpeed < 0.0)
                    fSpeed = 0.0;
                if (fSpeed > 10.0)
                    fSpeed = 10.0;
                mMac.Adam4520SetValue(0, 0, 0, fSpeed);
            }
            else if (btn.AccessibleDescription == "ULCV_2")
            {
                double fSpeed = 0.0;
                double.TryParse(tULCV_2_Spd.Text, out fSpeed);
                if (fSpeed < 0.0)
                    fSpeed = 0.0;
                if (fSpeed > 10.0)
                    fSpeed = 10.0;
                mMac.Adam4520SetValue(0, 0, 1, fSpeed);
            }
        }

        #region # 背板吊裝台移動座標計算
        /// <summary>色塊灰片</summary>
        class WorkpieceObject
        {
            public string sID;
            public bool bHasThings;
            public int nInspectResult;
            public string s2DCodeResult;
            public DateTime tStart;
            /// <summary>建構子</summary>
            /// <param name="sID">灰片ID</param>
            public WorkpieceObject(string sID)
            {
                this.sID = sID;
                this.bHasThings = true;
                this.nInspectResult = -1;
                this.s2DCodeResult = "";
                this.tStart = DateTime.Now;
            }
            /// <summary>重置灰片資料</summary>
            public void Reset()
            {
                this.sID = "";
                this.bHasThings = false;
                this.nInspectResult = -1;
                this.s2DCodeResult = "";
            }
        }
        /// <summary>
        /// Keeps a rolling average of the seconds between successive TimeTick calls, over at most
        /// the 50 latest intervals. The first tick after construction or Reset only records the
        /// start time. Example: ticks at 0 s, 2 s and 5 s store {2, 3}, and GetTT returns 2.5.
        /// </summary>
        class TTCalculator
        {
            //偵測是否屬於第一次量測時間
            private bool bIsFirstTime;          
            //記錄時間序列的容器
            private Queue<double> queue;
            //實際放置的時間序列容器數量
            private int nQueueCount;
            //開始計時的時間
            private DateTime tStart;
            /// <summary>建構子，初始化私有欄位</summary>
            public TTCalculator()
            {
                queue = new Queue<double>();
                bIsFirstTime = true;
                nQueueCount = 0;
            }
            /// <summary>重設</summary>
            public void Reset()
            {
                // nQueueCount always changes together with the queue, so this loop dequeues every
                // entry and leaves the queue empty.
                for (int i = 0; i < nQueueCount; i++)
                {
                    if (queue.Count != 0)
                        queue.Dequeue();
                }
                nQueueCount = 0;
                bIsFirstTime = true;
            }
            /// <summary>時間流逝的點，用於計算流程內某兩點位消逝的時間，單位秒</summary>
            public void TimeTick()
            {
                //紀錄時間點
                if (bIsFirstTime)
                {
                    tStart = DateTime.Now;
                    bIsFirstTime = false;
                }
                //計算時間差給進時間序列中
                else
                {
                    DateTime tEnd = DateTime.Now;
                    TimeSpan tRun = tEnd - tStart;
                    // Moving tStart to tEnd makes each entry the gap since the previous tick
                    // rather than since the first one.
                    tStart = tEnd;
                    // At 50 entries the oldest is dropped before the new one is added, so the
                    // count stays at 50.
                    if (nQueueCount == 50)
                    {
                        queue.Dequeue();
                        nQueueCount--;
                        queue.Enqueue(tRun.TotalSeconds);
                        nQueueCount++;
                    }
                    else
                    {
                        queue.Enqueue(tRun.TotalSeconds);
                        nQueueCount++;
                    }
                }                
            }
            /// <summary>取得流程中兩點位的時間差，單位秒</summary>
            /// <returns>時間差，單位秒</returns>
            public double GetTT()
            {
                double TT = 0.0;
                // With fewer than two ticks the queue is empty and 0 is returned, which also
                // avoids dividing by a zero nQueueCount.
                if (queue.Count != 0)
                {
                    foreach (double value in queue)
                        TT = TT + value;
                    TT = TT / nQueueCount;
                }
                return TT;
            }
        }
        /// <summary>GAP算式計算</summary>
        private void btn_CalculatePos_Click(object sender, EventArgs e)
        {
            //取出需要計算的機構值
            double fBaseSizeX = mMac.GetMechanism("BaseThingsSizeX");
            double fBaseSizeY = mMac.GetMechanism("BaseThingsSizeY");
            double fBaseMaskX = mMac.GetMechanism("BaseInHolderX");
            double fBaseGapX = mMac.GetMechanism("BaseGapAxis");
            double fTraySizeX = mMac.GetMechanism("TraySizeX");
            double fTraySizeY = mMac.GetMechanism("TraySizeY");

            //進料臺X座標(JIGA中心)計算公式           =(TraySizeX - BaseThingsSizeX )/2 +BaseInHolderX
            double fHolderYAxisToCenterX = (fTraySizeX - fBaseSizeX) / 2;
            // Example: TraySizeX 300, BaseThingsSizeX 200 and BaseInHolderX 10 give a half
            // difference of 50, so fAxisPosX is 60. With BaseGapAxis 80, fAxisPosGapX is 30.
            double fAxisPosX = fBaseMaskX + fHolderYAxisToCenterX;
            //加GAP偏移量                           BaseGapAxis - fHolderYAxisToCenterX
            double fAxisPosGapX = fBaseGapX - fHolderYAxisToCenterX;            

            //寫到ui和更新機構            
            InHolderX_BaseCenter.Text = fAxisPosX.ToString("0.000");
            GapAxis_Pos.Text = fAxisPosGapX.ToString("0.000");
            // Both results are shown with three decimals and also written back as mechanism
            // values. groupBox27 is then disabled until a double right click on the button toggles
            // it.
            mMac.SetMechanism("InHolderX_BaseCenter", fAxisPosX);
            mMac.SetMechanism("GapAxis_Pos", fAxisPosGapX);

            //disable掉groupBox
            this.groupBox27.Enabled = false;
        }
        /// <summary>
        /// After all checks pass, replays the button8 click, but only when the Scan_1 servo reports
        /// its ORG flag, which this code treats as being at the holder.
        /// </summary>
        private void button32_Click(object sender, EventArgs e)
        {
            var iStep = CheckAllStepDone();
            if (iStep != -1)
            {
                // The index from CheckAllStepDone is cast to FlowStep to name the running step; -1
                // means none is running.
                mMac.ShowAlarm(((FlowStep)iStep).ToString() + mMac.GetString("StepIsRunning"), MESSAGETYPE.OK_ONLY);
                return;
            }
            if (!mMac.bHomeStatus)
            {
                mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.OK_ONLY);
                return;
            }

            if(bThingsToScan1BackStageRun || bThingsToScan2BackStageRun || bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)
            {
                mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.OK_ONLY);
                return;
            }

            if (this.bManualAdjustNozzleScan1Run || this.bManualAdjustNozzleScan2Run)
            {
                mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.OK_ONLY);
                return;
            }
            if (mMac.bAutoRun)
            {
                mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.OK_ONLY);
                return;
            }

            CPC.ServoStatus status = new ServoStatus();
            mMac.GetServoStatus("Scan_1", ref status);
            bool bInHolder = status.ORG;
            if (bInHolder)
            {
                // Passes button8 as the sender and null event args, so button_Click must act on
                // the sender alone.
                button_Click(this.button8, null);
            }
            else
            {
                mMac.ShowAlarm("Scan#1不在Holder位，無法回檢測位。", MESSAGETYPE.OK_ONLY);
            }
        }

        /// <summary>
        /// Same checks and order as button32_Click, but reads the Scan_2 servo and replays
        /// button15.
        /// </summary>
        private void button33_Click(object sender, EventArgs e)
        {
            var iStep = CheckAllStepDone();
            if (iStep != -1)
            {
                mMac.ShowAlarm(((FlowStep)iStep).ToString() + mMac.GetString("StepIsRunning"), MESSAGETYPE.OK_ONLY);
                return;
            }
            if (!mMac.bHomeStatus)
            {
                mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.OK_ONLY);
                return;
            }

            if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun || bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)
            {
                mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.OK_ONLY);
                return;
            }

            if (this.bManualAdjustNozzleScan1Run || this.bManualAdjustNozzleScan2Run)
            {
                mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.OK_ONLY);
                return;
            }
            if (mMac.bAutoRun)
            {
                mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.OK_ONLY);
                return;
            }

            CPC.ServoStatus status = new ServoStatus();
            mMac.GetServoStatus("Scan_2", ref status);
            bool bInHolder = status.ORG;
            if (bInHolder)
            {
                button_Click(this.button15, null);
            }
            else
            {
                mMac.ShowAlarm("Scan#2不在Holder位，無法回檢測位。", MESSAGETYPE.OK_ONLY);
            }
        }

        private void btn_testFuncLock_Click(object sender, EventArgs e)
        {
            // Sends the literal command with first argument 10000. UnLock uses the same 10000,
            // while the product-info save uses 10001.
            mMac.SendString(10000, "Lock");
        }

        private void btn_testFuncUnLock_Click(object sender, EventArgs e)
        {
            mMac.SendString(10000, "UnLock");

        }

        #endregion

        #region - 進料臺gap調整UI顯示
        /// <summary>
        /// Counts right-button releases only. The second one toggles groupBox27 and resets the
        /// count. There is no time limit, so two right clicks any time apart toggle it, and left
        /// clicks neither count nor reset.
        /// </summary>
        private void btn_CalculatePos_MouseUp(object sender, MouseEventArgs e)
        {
            if(e.Button == MouseButtons.Right)
            {                
                nMouseClickCount += 1;
                if(nMouseClickCount >= 2)
                {                    
                    this.groupBox27.Enabled = !this.groupBox27.Enabled;                    
                    this.nMouseClickCount = 0;                    
                }
                
            }
        }
        #endregion


        #region -定位量測功能-

        private void btn_savebasicproductinfo_Click(object sender, EventArgs e)
        {
            mMac.SendString(10001, "SaveBasicProductInfo");
        }
        #endregion

        #region -吸嘴點檢功能-
        #region - 手動吸嘴調整
        private void btn_test_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by three start buttons. Besides the usual checks, it also refuses while
        /// suspended, while the inner middle conveyor holds something, or while
        /// evt_AutoNozzleAdjustment is already signalled.
        /// </summary>
        private void btn_ManualANANozzle_Click(object sender, EventArgs e)
        {
            var iStep = CheckAllStepDone();
            if (iStep != -1)
            {
                mMac.ShowAlarm(((FlowStep)iStep).ToString() + mMac.GetString("StepIsRunning"), MESSAGETYPE.OK_ONLY);
                return;
            }
            if (!mMac.bHomeStatus)
            {
                mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.OK_ONLY);
                return;
            }

            if (mMac.bSuspend)
            {
                mMac.ShowAlarm("系統暫停中，請先解除暫停再執行此流程。", MESSAGETYPE.OK_ONLY);
                return;
            }


            if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun || bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)
            {
                mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.OK_ONLY);
                return;
            }

            if (this.bManualAdjustNozzleScan1Run || this.bManualAdjustNozzleScan2Run)
            {
                mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.OK_ONLY);
                return;
            }

            if (CheckMiddleCVHasThings())
            {
                mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", MESSAGETYPE.OK_ONLY);
                return;
            }

            // WaitOne(0) tests the event without blocking; a signalled event means a nozzle flow
            // is already under way.
            if (evt_AutoNozzleAdjustment.WaitOne(0))
            {
                mMac.ShowAlarm("自動吸嘴流程正在執行中....", MESSAGETYPE.OK_ONLY);
                return;
            }
            if (!mMac.bAutoRun)
            {
                Button btn = sender as Button;
                string bt_name = btn.Name;
                mMac.SaveAutoLog("-------------- " + bt_name + " --------------");
                // ANA.iStep is reset to 0 before the name is matched, even if the name matches
                // none of the three buttons.
                ANA.iStep = 0;
                // The branch is chosen by the control's Name string, giving nANASingleStep 0 for
                // scan, 1 for adjust and 2 for test. Renaming a button in the designer would leave
                // it starting nothing.
                if (bt_name == "btn_ManualANAScanNozzle")
                {
                    // The mode fields are written before evt_AutoNozzleAdjustment.Set(), so they
                    // are already in place when the event becomes signalled.
                    bANASingle = true;
                    nANASingleStep = 0;
                    mMac.SingleRun();
                    nRecordANAStep = -1;//單支，所以不需要曾紀錄step
                    evt_AutoNozzleAdjustment.Set();
                    ButtonChangeColor(btn_ManualANAScanNozzle.Name, true);
                }
                else if (bt_name == "btn_ManualANAAdjustNozzle")
                {
                    bANASingle = true;
                    nANASingleStep = 1;
                    mMac.SingleRun();
                    nRecordANAStep = -1;//單支，所以不需要曾紀錄step
                    evt_AutoNozzleAdjustment.Set();
                    ButtonChangeColor(btn_ManualANAAdjustNozzle.Name, true);
                }
                else if (bt_name == "btn_ManualANATestNozzle")
                {
                    bANASingle = true;
                    nANASingleStep = 2;
                    mMac.SingleRun();
                    nRecordANAStep = -1;//單支，所以不需要曾紀錄step
                    evt_AutoNozzleAdjustment.Set();
                    ButtonChangeColor(btn_ManualANATestNozzle.Name, true);
                }
            }
            else if (mMac.bAutoRun)
            {
                mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.OK_ONLY);
                return;
            }
        }

        /// <summary>
        /// Checks only bAutoRun. Each stop ends the nozzle flow, records the button text with
        /// SetANAInfo, restores the start button colour and clears the input checks.
        /// </summary>
        private void btn_ManualANANozzleStop_Click(object sender, EventArgs e)
        {
            if (mMac.bAutoRun)
            {
                mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.OK_ONLY);
                return;
            }
            Button btn = sender as Button;
            string bt_name = btn.Name;
            mMac.SaveAutoLog("-------------- " + bt_name + " --------------");
            if (bt_name == "btn_ManualANAScanNozzleStop")
            {
                //Stop步驟
                AutoNozzleAdjustmentEnd();

                SetANAInfo(btn.Text);

                ButtonChangeColor(btn_ManualANAScanNozzle.Name, false);

                mMac.ClearCheckInputIO();
            }
            else if (bt_name == "btn_ManualANAAdjustNozzleStop")
            {
                //Stop步驟
                AutoNozzleAdjustmentEnd();

                SetANAInfo(btn.Text);

                // Only the adjust stop also resets the executing step, scan number and
                // adjusted-nozzle count to -1.
                SetExcuteANAStep(-1);

                SetExcuteScanNo(-1);

                SetAlreadyAdjustNozzleNum(-1);

                ButtonChangeColor(btn_ManualANAAdjustNozzle.Name, false);

                mMac.ClearCheckInputIO();
            }
            else if (bt_name == "btn_ManualANATestNozzleStop")
            {
                AutoNozzleAdjustmentEnd();

                SetANAInfo(btn.Text);

                ButtonChangeColor(btn_ManualANATestNozzle.Name, false);

                mMac.ClearCheckInputIO();
            }
        }

        private void cb_ManualAdjustByStep_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the checkbox state into bANAManualAdjustByStep on every change.
            bANAManualAdjustByStep = ((CheckBox)sender).Checked;
        }

        private void btn_ManualANANextStep_Click(object sender, EventArgs e)
        {
            //收到Blocking後所有步驟會hold在特定的點等這個訊號
            lock (Lock_ANABlock)
            {
                // Clearing bBlock under Lock_ANABlock releases the step that is held at a blocking
                // point.
                this.bBlock = false;
            }
            // Disabling the button means one click releases one held point; a second click is not
            // possible until the button is enabled again.
            this.btn_ManualANANextStep.Enabled = false;
        }
        #endregion //手動吸嘴調整
        #endregion

        public delegate void DelegateShowMsg(string s, ref string rs);

        /// <summary>
        /// CheckAllStepDone's return value is cast to this enum, so its indices must match these
        /// values.
        /// </summary>
        private enum FlowStep : int
        {
            Holder_InStep = 0,
            ScanStep = 1,
            CV_MiddleStep = 2,
            CV_Middle2Step = 3,
            Holder_OutStep = 4,
            CV_OutStep = 5,
        }

        /// <summary>
        /// WorkpieceObject.nInspectResult starts at -1, which is outside these values.
        /// </summary>
        private enum InspectResult : int
        {
            OK = 0,
            NG = 1,
            NF = 2,
        }

        /// <summary>
        /// Cast to int for every Set_SG_* call. Scan1 being 0 matches ResetSGCount, where nScanNo 0
        /// selects Scan1.
        /// </summary>
        private enum SG : int
        {
            Scan1 = 0,
            Scan2 = 1,
        }

        private delegate void SafeChangeButtonBGColorDelegate(string sButtonName, bool bState);
        private delegate void SafeChangeButtonEnableDelegate(Button oBT, bool bState);
        private delegate void SafeChangeCheckBoxStateDelegate(CheckBox oCB, bool bState);
        private delegate void SafeChangeLabelValueDelegate(Label oLB, string sMsg);
        private delegate void SafeChangeMechanismValueDelegate(TextBox oTB, double fValue);
        private delegate void SafeChangeSGCounterValueDelegate(string sTBName, int nCounter);

        private enum StagePostion : int
        {
            A = 0,
            B = 1,
        }

        private enum StationNumber : int
        {
            Scan_1_Back = 0,
            Scan_1_Front = 1,
            Scan_2_Back = 2,
            Scan_2_Front = 3,
            CVMiddle = 4,
            CVOut = 5,
        }

        /// <summary>
        /// Cast to int for Set_SG_TriggerDir. Forward is used when the matching UI inversion flag
        /// is off.
        /// </summary>
        private enum TriggerDirectrion : int
        {
            Forward = 0,
            Backward = 1,
        }
    }
}
