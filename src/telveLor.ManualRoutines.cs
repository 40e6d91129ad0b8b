/*
 * Runs the manual-mode safety checks and single-run transfer and nozzle-adjust flows.
 * AxisMoveSafetyCheck and IOActionSafetyCheck decide whether a named move or output action may go
 * ahead, using sensor inputs, axis coordinates, stored mechanism positions and servo status flags,
 * and raising a critical alarm when they refuse. Six button handlers each run the same chain of
 * guards under their own lock, then set one run flag and call SingleRun. The stop handler clears a
 * single flag by button name. TestRunFlow loops until bTestRunStop is set, calls the step function
 * of each flagged flow with that flow's AutoRunData, and clears every flag on emergency stop or
 * suspend.
 */
using System;
using System.Windows.Forms;
using CPC;
using zMachine;


namespace telveLor
{
    public partial class telveLor
    {
        /// <summary>
        /// 檢查軸在一個安全範圍之內，才可以執行動作。
        /// </summary>
        /// <param name="sName">要動作的座標。</param>
        bool AxisMoveSafetyCheck(string sName)
        {
            // Position tolerance in the units GetMotionCoordiance returns. A Z axis counts as at a
            // stored position only when its sensor input is on and |coordinate − mechanism value|
            // < 2. For example, a target of 100 with a reading of 101.5 passes, while 102 fails
            // because the test is strict.
            const double dSafetyPos = 2;

            //檢查PP軸有沒有在Sensor在Stop的位置上。
            bool bBPPZ1 = mMac.GetInIO("BackPP-Z1-InspPosSensor") &&
                Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < dSafetyPos;  //n1作業位(取料)  BackPP_Z1_InspPos
            bool bBPPZ1Return = mMac.GetInIO("BackPP-Z1-ReturnPosSensor") &&
                Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_ReturnPos")) < dSafetyPos; //回程位 BackPP_Z1_ReturnPos
            bool bFPPZ1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor") &&
                Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < dSafetyPos;
            bool bFPPZ1Return = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor") &&
                Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_ReturnPos")) < dSafetyPos;
            bool bBPPZ2 = mMac.GetInIO("BackPP-Z2-InspPosSensor") &&
                Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_InspPos")) < dSafetyPos;
            bool bBPPZ2Return = mMac.GetInIO("BackPP-Z2-ReturnPosSensor") &&
                Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < dSafetyPos;
            bool bFPPZ2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor") &&
                Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_InspPos")) < dSafetyPos;
            bool bFPPZ2Return = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor") &&
                Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < dSafetyPos;

            // A PP side is safe only when one Z axis is at its insp position and the other is at
            // its return position. With BackPP Z1 at insp and Z2 at return, bBPP is true. With
            // both at insp or both at return, it is false.
            bool bBPP = (bBPPZ1 && bBPPZ2Return) || (bBPPZ2 && bBPPZ1Return);
            bool bFPP = (bFPPZ1 && bFPPZ2Return) || (bFPPZ2 && bFPPZ1Return); //一個在量測位置、另一個在回程位置時才可以進行動作。
            
            //檢查Scan軸是否有在兩側的Stop位置來判定是否可以移動或是兩scan的座標要相差夠遠
            ServoStatus status1 = new ServoStatus();
            // GetServoStatus fills the struct passed by ref. Each scan is read once here, so every
            // branch below works from the same snapshot.
            mMac.GetServoStatus("Scan_1", ref status1);      //右側    
            // bRight takes Scan_1's ORG flag and bBPPZ1PutPos its ELP flag. These locals pair scan
            // states with the back PP Get/Put targets further down.
            bool bRight = status1.ORG;      //Return  右側只有response位
            bool bBPPZ1PutPos = status1.ELP;             //Put
            ServoStatus status2 = new ServoStatus();
            // bLeft and bBPPZ2PutPos come from Scan_2's ORG and ELP flags in the same way.
            mMac.GetServoStatus("Scan_2", ref status2);      //左側 
            bool bLeft = status2.ORG;       //Return
            bool bBPPZ2PutPos = status2.ELP;             //Get

            // Raw scan coordinates, used only for the spacing test in the PP Z branch.
            double dScan_1 = mMac.GetMotionCoordiance("Scan_1");
            double dScan_2 = mMac.GetMotionCoordiance("Scan_2");
            // Minimum scan separation. Scans at 100 and 950 give 850 > 800 and pass. Scans exactly
            // 800 apart fail, because the comparison is strict.
            const double dScanDistance = 800; //兩個Scan之間的距離要安全。

            //兩個PP Z軸之間的距離要安全，入料PP在最小取料位置或是兩個PP的回程位置。
            if (sName == "Scan_1_InHolderPos" || sName == "Scan_1_ExChangePos" || sName == "Scan_2_InHolderPos" || sName == "Scan_2_ExChangePos" )
            {
                // Scan pickup/exchange targets need both the back pair and the front pair in the
                // insp/return arrangement. If either side fails, the alarm quoting the tolerance
                // is shown.
                if (bBPP && bFPP)//Scan預備取放料位，PP需同時在安全位置。
                {
                    return true;
                }
                else
                {
                    mMac.ShowAlarm("有PP軸不再Sensor位置或是距離設定位置大於" + dSafetyPos.ToString() + "mm，請確認後再移動", MESSAGETYPE.CriticalMsg);
                    return false;
                }
            }
            //兩個Scan可以在各PP軸沒有在取放料位置時做任何動作。
            if (sName == "BackPP_Z1_ReturnPos" || sName == "BackPP_Z1_InspPos" || sName == "FrontPP_Z1_GetPos"      ||
                sName == "FrontPP_Z1_InspPos" || sName == "FrontPP_Z1_ReturnPos" || sName == "BackPP_Z2_ReturnPos"  ||
                sName == "BackPP_Z2_InspPos" || sName == "FrontPP_Z2_GetPos" || sName == "FrontPP_Z2_InspPos"       ||
                sName == "FrontPP_Z2_ReturnPos")
            {
                // A PP Z target is allowed when Scan_1 is at ORG with Scan_2 at ELP, when Scan_2
                // is at ORG with Scan_1 at ELP, or when the scans are more than 800 apart. BackPP
                // Get/Put targets are not in this list and are decided by the next block.
                if ((bRight && bBPPZ2PutPos) || (bLeft && bBPPZ1PutPos) || Math.Abs(dScan_1 - dScan_2) > dScanDistance)
                {
                    // Front PP return targets also need the middle conveyor to be empty. The
                    // logged value and the tested value come from two separate calls to
                    // CheckMiddleCVHasThings.
                    if(sName == "FrontPP_Z1_ReturnPos" || sName == "FrontPP_Z2_ReturnPos")
                    {
                        mMac.SaveAutoLog("機構頁面 - " + sName + " Press, 中轉有料 = " + CheckMiddleCVHasThings());

                        if(CheckMiddleCVHasThings())
                        {
                            mMac.ShowAlarm("中轉輸送帶(內)上有東西，正檢載台無法到回程位。", MESSAGETYPE.CriticalMsg);
                            // Refused because a middle-conveyor sensor reports a tray.
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    // Neither scan pairing holds and the scans are not far enough apart.
                    mMac.ShowAlarm("Scan軸不再兩側或是兩Scan的間隔小於" + dScanDistance.ToString() + "mm，請確認後再移動", MESSAGETYPE.CriticalMsg);
                    return false;
                }
            }

            //Scan可以在PP取放料位時動作。
            if ((sName == "BackPP_Z1_GetPos" || sName == "BackPP_Z1_PutPos" || sName == "BackPP_Z2_GetPos" || sName == "BackPP_Z2_PutPos") &&
                (bRight && sName == "BackPP_Z1_GetPos" || bBPPZ1PutPos && sName == "BackPP_Z1_PutPos" ||
                bLeft && sName == "BackPP_Z2_GetPos" || bBPPZ2PutPos && sName == "BackPP_Z2_PutPos"))
            {
                // This point is reached for a back PP Get/Put target whose matching scan flag is
                // set. Z1 Get needs Scan_1 ORG, Z1 Put needs Scan_1 ELP, Z2 Get needs Scan_2 ORG,
                // and Z2 Put needs Scan_2 ELP. Because && binds tighter than ||, each flag pairs
                // only with its own name.
                return true;
            }
            else if (sName == "BackPP_Z1_GetPos" || sName == "BackPP_Z1_PutPos" || sName == "BackPP_Z2_GetPos" || sName == "BackPP_Z2_PutPos")
            {
                // The same four targets end here when their matching flag is clear.
                mMac.ShowAlarm("Scan不再對應的位置上，有撞燈的風險，請確認後再移動", MESSAGETYPE.CriticalMsg);
                return false;
            }

            // Only this target checks the baffle. The move is allowed only while the
            // InBufferBaffle_Off input is on.
            if (sName == "InHolderX_GetPos")   //入料holder JOG到戳料位(原點位附近) , 靠位板關閉才可以移動
            {   
                if (mMac.GetInIO("InBufferBaffle_Off"))
                {
                    return true;
                }

                mMac.ShowAlarm("進料靠位檔板未退回，進料Holder無法到取料位，請確認後再移動。", MESSAGETYPE.CriticalMsg);
                return false;
            }

            // Any name not matched above, including an unknown string, is allowed with no check. A
            // new guarded position needs its own branch before this line.
            return true;
        }

        /// <summary>
        /// Returns true when the tray sensor chosen by the SmallThings UI setting is on
        /// (SmallTrayAt in small mode, TrayAt otherwise), or when TrayOut is on in either mode.
        /// &amp;&amp; binds before ||.
        /// </summary>
        private bool CheckMiddleCVHasThings()
        {
            if (mMac.GetUIBool("SmallThings") && mMac.GetInIO("MiddleCV-SmallTrayAt") ||
                !mMac.GetUIBool("SmallThings") && mMac.GetInIO("MiddleCV-TrayAt") ||
                mMac.GetInIO("MiddleCV-TrayOut"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Logical opposite of CheckMiddleCVHasThings, built from the same reads. It is true only
        /// when the mode-selected tray sensor is off and TrayOut is off.
        /// </summary>
        private bool CheckMiddleCVHasNOThings()
        {
            if ((mMac.GetUIBool("SmallThings") && !mMac.GetInIO("MiddleCV-SmallTrayAt") ||
                !mMac.GetUIBool("SmallThings") && !mMac.GetInIO("MiddleCV-TrayAt")) &&
                !mMac.GetInIO("MiddleCV-TrayOut"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only InBufferBaffle_On is guarded here. Every other action name returns true.
        /// </summary>
        bool IOActionSafetyCheck(string sName)
        {
            //靠位檔板伸出動作前之安全確認。  
            if (sName == "InBufferBaffle_On")
            {
                //手臂X軸不能離原點(0.45m)太近，會使靠位檔板伸出時發生撞擊。
                const double dInBufferMinX = 450;  //將手臂移至X軸距離軸起點0.45m以上才可以進行靠位板伸出檢測
                // Compared against 450 with a strict <. A reading of 300 is refused, and exactly
                // 450 passes.
                double dInHolderX = mMac.GetMotionCoordiance("InHolderX");
                if (dInHolderX < dInBufferMinX)
                {
                    mMac.ShowAlarm("進料Holder太靠近原點，汽缸伸出有撞擊風險。", MESSAGETYPE.CriticalMsg);
                    return false;
                }
            }   

            return true;
        }

        /// <summary>
        /// Starts the Scan1 back-stage transfer flow. The guards run in order and the first failing
        /// one alarms and returns: a running step, homing not done, suspend, any transfer flow
        /// running, any manual nozzle flow running, the auto nozzle event set, then a tray on the
        /// middle conveyor.
        /// </summary>
        private void btn_manualthingstoscan1back_Click(object sender, EventArgs e)
        {
            // The same lock object guards bThingsToScan1BackStageRun in the stop handler and in
            // TestRunFlow, so the flag is checked and set here while holding it.
            lock (Lock_ThingsToScan1BackStageRun)
            {
                // CheckAllStepDone returns -1 when no step is busy. Any other value is cast to
                // FlowStep so that the alarm names that step.
                int iRet = CheckAllStepDone();

                if (iRet != -1)
                {
                    mMac.ShowAlarm(((FlowStep)iRet) + mMac.GetString("StepIsRunning"), MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bHomeStatus)            //沒做全原點不可以執行。
                {
                    mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (mMac.bSuspend)   //暫停時不可以動作，必須解除暫停後才能動作。
                {
                    mMac.ShowAlarm("系統暫停中，請先解除暫停再執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                // This includes the flow's own flag, so clicking again while the flow runs is
                // refused.
                if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun ||
                    bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)         //取放料流程正在執行
                {
                    mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bManualAdjustNozzleScan1Run || bManualAdjustNozzleScan2Run)         //手動調整吸嘴流程正在執行
                {
                    mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                // WaitOne(0) polls the event without blocking and returns true only if it is
                // signalled.
                if (evt_AutoNozzleAdjustment.WaitOne(0))        //自動吸嘴流程正在執行
                {
                    mMac.ShowAlarm("自動吸嘴流程正在執行中....", MESSAGETYPE.CriticalMsg);
                    return;
                }

                // Uses the same mode-dependent sensor test as the return-position check in
                // AxisMoveSafetyCheck.
                if (CheckMiddleCVHasThings()
                    )
                {
                    mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }
                
                // The flag set here is what TestRunFlow polls. SingleRun is called only after the
                // flag is true.
                if (!mMac.bAutoRun)
                {
                    mMac.SaveAutoLog("-------------- btn_manualthingstoscan1back_Click --------------");

                    bThingsToScan1BackStageRun = true;
                    mMac.SingleRun();
                }
                else if (mMac.bAutoRun)
                {
                    // During auto run the flag stays false and the flow is not started.
                    mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.CriticalMsg);
                    return;
                }
            }
        }

        /// <summary>
        /// Same guard chain as the Scan1 back-stage handler, but it holds
        /// Lock_ThingsToScan2BackStageRun and sets bThingsToScan2BackStageRun.
        /// </summary>
        private void btn_manualthingstoscan2back_Click(object sender, EventArgs e)
        {
            lock (Lock_ThingsToScan2BackStageRun)
            {
                int iRet = CheckAllStepDone();

                if (iRet != -1)
                {
                    mMac.ShowAlarm(((FlowStep)iRet) + mMac.GetString("StepIsRunning"), MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bHomeStatus)            //沒做全原點不可以執行。
                {
                    mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (mMac.bSuspend)   //暫停時不可以動作，必須解除暫停後才能動作。
                {
                    mMac.ShowAlarm("系統暫停中，請先解除暫停再執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun ||
                    bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)         //取放料流程正在執行
                {
                    mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bManualAdjustNozzleScan1Run || bManualAdjustNozzleScan2Run)         //手動調整吸嘴流程正在執行
                {
                    mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (evt_AutoNozzleAdjustment.WaitOne(0))        //自動吸嘴流程正在執行
                {
                    mMac.ShowAlarm("自動吸嘴流程正在執行中....", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (CheckMiddleCVHasThings()
                    )
                {
                    mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }
                if (!mMac.bAutoRun)
                {
                    mMac.SaveAutoLog("-------------- btn_manualthingstoscan2back_Click --------------");

                    // Once this flag is set, TestRunFlow drives ThingsToScan2BackStageRun on each
                    // pass.
                    bThingsToScan2BackStageRun = true;
                    mMac.SingleRun();
                }
                else if (mMac.bAutoRun)
                {
                    mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.CriticalMsg);
                    return;
                }
            }
        }

        /// <summary>
        /// Same guard chain, this time for the Scan1 front-stage transfer flow and its own lock.
        /// </summary>
        private void btn_manualthingstoscan1front_Click(object sender, EventArgs e)
        {
            lock (Lock_ThingsToScan1FrontStageRun)
            {
                int iRet = CheckAllStepDone();

                if (iRet != -1)
                {
                    mMac.ShowAlarm(((FlowStep)iRet) + mMac.GetString("StepIsRunning"), MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bHomeStatus)            //沒做全原點不可以執行。
                {
                    mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (mMac.bSuspend)   //暫停時不可以動作，必須解除暫停後才能動作。
                {
                    mMac.ShowAlarm("系統暫停中，請先解除暫停再執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun ||
                    bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)         //取放料流程正在執行
                {
                    mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bManualAdjustNozzleScan1Run || bManualAdjustNozzleScan2Run)         //手動調整吸嘴流程正在執行
                {
                    mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (evt_AutoNozzleAdjustment.WaitOne(0))        //自動吸嘴流程正在執行
                {
                    mMac.ShowAlarm("自動吸嘴流程正在執行中....", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (CheckMiddleCVHasThings()
                    )
                {
                    mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bAutoRun)
                {
                    mMac.SaveAutoLog("-------------- btn_manualthingstoscan1front_Click --------------");
                    // Polled by TestRunFlow, which calls ThingsToScan1FrontStageRun while it stays
                    // true.
                    bThingsToScan1FrontStageRun = true;
                    mMac.SingleRun();
                }
                else if (mMac.bAutoRun)
                {
                    mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.CriticalMsg);
                    return;
                }
            }
        }

        /// <summary>
        /// Same guard chain, for the Scan2 front-stage transfer flow.
        /// </summary>
        private void btn_manualthingstoscan2front_Click(object sender, EventArgs e)
        {
            lock (Lock_ThingsToScan2FrontStageRun)
            {
                int iRet = CheckAllStepDone();

                if (iRet != -1)
                {
                    mMac.ShowAlarm(((FlowStep)iRet) + mMac.GetString("StepIsRunning"), MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bHomeStatus)            //沒做全原點不可以執行。
                {
                    mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (mMac.bSuspend)   //暫停時不可以動作，必須解除暫停後才能動作。
                {
                    mMac.ShowAlarm("系統暫停中，請先解除暫停再執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun ||
                    bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)         //取放料流程正在執行
                {
                    mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bManualAdjustNozzleScan1Run || bManualAdjustNozzleScan2Run)         //手動調整吸嘴流程正在執行
                {
                    mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (evt_AutoNozzleAdjustment.WaitOne(0))        //自動吸嘴流程正在執行
                {
                    mMac.ShowAlarm("自動吸嘴流程正在執行中....", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (CheckMiddleCVHasThings()
                    )
                {
                    mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bAutoRun)
                {

                    mMac.SaveAutoLog("-------------- btn_manualthingstoscan2front_Click --------------");
                    // Polled by TestRunFlow, which calls ThingsToScan2FrontStageRun while it stays
                    // true.
                    bThingsToScan2FrontStageRun = true;
                    mMac.SingleRun();
                }
                else if (mMac.bAutoRun)
                {
                    mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.CriticalMsg);
                    return;
                }
            }
        }

        /// <summary>
        /// Same guard chain, for manual nozzle adjustment on Scan1. The middle-conveyor guard
        /// applies here as well.
        /// </summary>
        private void btn_manualadjustscan1nozzle_Click(object sender, EventArgs e)
        {
            lock (Lock_ManualAdjustNozzleScan1Run)
            {

                int iRet = CheckAllStepDone();

                if (iRet != -1)
                {
                    mMac.ShowAlarm(((FlowStep)iRet) + mMac.GetString("StepIsRunning"), MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bHomeStatus)            //沒做全原點不可以執行。
                {
                    mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (mMac.bSuspend)   //暫停時不可以動作，必須解除暫停後才能動作。
                {
                    mMac.ShowAlarm("系統暫停中，請先解除暫停再執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun ||
                    bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)         //取放料流程正在執行
                {
                    mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                // Either nozzle flag blocks, so the two nozzle flows cannot be started together
                // from these buttons.
                if (bManualAdjustNozzleScan1Run || bManualAdjustNozzleScan2Run)         //手動調整吸嘴流程正在執行
                {
                    mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (evt_AutoNozzleAdjustment.WaitOne(0))        //自動吸嘴流程正在執行
                {
                    mMac.ShowAlarm("自動吸嘴流程正在執行中....", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (CheckMiddleCVHasThings()
                    )
                {
                    mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bAutoRun)
                {

                    mMac.SaveAutoLog("-------------- btn_manualadjustscan1nozzle_Click --------------");
                    // Polled by TestRunFlow, which calls ManualAdjustScan1NozzelRun while it stays
                    // true.
                    bManualAdjustNozzleScan1Run = true;
                    mMac.SingleRun();
                }
                else if (mMac.bAutoRun)
                {
                    mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.CriticalMsg);
                    return;
                }
            }
        }

        /// <summary>
        /// Same guard chain, for manual nozzle adjustment on Scan2.
        /// </summary>
        private void btn_manualadjustscan2nozzle_Click(object sender, EventArgs e)
        {
            lock (Lock_ManualAdjustNozzleScan2Run)
            {

                int iRet = CheckAllStepDone();

                if (iRet != -1)
                {
                    mMac.ShowAlarm(((FlowStep)iRet) + mMac.GetString("StepIsRunning"), MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bHomeStatus)            //沒做全原點不可以執行。
                {
                    mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (mMac.bSuspend)   //暫停時不可以動作，必須解除暫停後才能動作。
                {
                    mMac.ShowAlarm("系統暫停中，請先解除暫停再執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun ||
                    bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)         //取放料流程正在執行
                {
                    mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (bManualAdjustNozzleScan1Run || bManualAdjustNozzleScan2Run)         //手動調整吸嘴流程正在執行
                {
                    mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (evt_AutoNozzleAdjustment.WaitOne(0))        //自動吸嘴流程正在執行
                {
                    mMac.ShowAlarm("自動吸嘴流程正在執行中....", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (CheckMiddleCVHasThings()
                    )
                {
                    mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", MESSAGETYPE.CriticalMsg);
                    return;
                }

                if (!mMac.bAutoRun)
                {

                    mMac.SaveAutoLog("-------------- btn_manualadjustscan2nozzle_Click --------------");
                    // Polled by TestRunFlow, which calls ManualAdjustScan2NozzelRun while it stays
                    // true.
                    bManualAdjustNozzleScan2Run = true;
                    mMac.SingleRun();
                }
                else if (mMac.bAutoRun)
                {
                    mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.CriticalMsg);
                    return;
                }
            }
        }

        private void ManualMoveThingsFlowStop_Click(object sender, EventArgs e)
        {

            // During an auto run the stop only warns.
            if (mMac.bAutoRun)
            {
                // No flag is cleared in this case.
                mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.CriticalMsg);
                return;
            }

            Button btn = sender as Button;

            // The clicked button's Name selects the one flow to stop. Each case clears that flag
            // under its own lock and then resets the start button's colour.
            switch (btn.Name)
            {
                case "btn_manualthingstoscan1backstop":

                    lock (Lock_ThingsToScan1BackStageRun)
                    {
                        // TestRunFlow stops calling the step function on its next pass and resets
                        // that flow's step to idle.
                        bThingsToScan1BackStageRun = false;
                    }
                    ButtonChangeColor(btn_manualthingstoscan1back.Name, false);

                    break;

                case "btn_manualthingstoscan2backstop":

                    lock (Lock_ThingsToScan2BackStageRun)
                    {
                        bThingsToScan2BackStageRun = false;
                    }
                    ButtonChangeColor(btn_manualthingstoscan2back.Name, false);

                    break;

                case "btn_manualthingstoscan1frontstop":

                    lock (Lock_ThingsToScan1FrontStageRun)
                    {
                        bThingsToScan1FrontStageRun = false;
                    }
                    ButtonChangeColor(btn_manualthingstoscan1front.Name, false);

                    break;

                case "btn_manualthingstoscan2frontstop":

                    lock (Lock_ThingsToScan2FrontStageRun)
                    {
                        bThingsToScan2FrontStageRun = false;
                    }
                    ButtonChangeColor(btn_manualthingstoscan2front.Name, false);

                    break;

                case "btn_manualadjustscan1nozzlestop":

                        lock (Lock_ManualAdjustNozzleScan1Run)
                        {
                            bManualAdjustNozzleScan1Run = false;
                        }
                        ButtonChangeColor(btn_manualadjustscan1nozzle.Name, false);

                        break;

                case "btn_manualadjustscan2nozzlestop":

                        lock (Lock_ManualAdjustNozzleScan2Run)
                        {
                            bManualAdjustNozzleScan2Run = false;
                        }
                        ButtonChangeColor(btn_manualadjustscan2nozzle.Name, false);

                        break;

                default:
                    // An unrecognised button name returns early, so ClearCheckInputIO is skipped.
                    return;
            }

            // Runs once after any recognised stop.
            mMac.ClearCheckInputIO();   //清除需要確認的IO。

        }

        /// <summary>
        /// 手動放料流程執行。
        /// </summary>
        void TestRunFlow()
        {
            // Each flow keeps its own AutoRunData across loop passes, so its step function resumes
            // from the stored iStep on every call.
            int iRet;
            AutoRunData BackStage1Data = new AutoRunData();
            AutoRunData BackStage2Data = new AutoRunData();
            AutoRunData FrontStage1Data = new AutoRunData();
            AutoRunData FrontStage2Data = new AutoRunData();

            AutoRunData ScanNozzleAdjust1Data = new AutoRunData();
            AutoRunData ScanNozzleAdjust2Data = new AutoRunData();

            // bTestRunStop is re-read at the top of every pass. All six flows are advanced from
            // this one loop, one call each per pass.
            while (!bTestRunStop) // 手動流程沒有停止就一直跑
            {

                bool bEMG = false;
                // EMG and suspend are copied under their own locks into locals, so the rest of the
                // pass uses a single reading.
                lock (Lock_EMGStatus)
                {
                    bEMG = mMac.bEMGStatue;
                }

                bool bSus = false;
                lock (Lock_SuspendStatus)
                {
                    bSus = mMac.bSuspend;
                }

                // Clears all six flags, recolours their buttons and clears the pending IO checks.
                // Because this happens before the step calls below, the same pass skips every flow
                // and drops its step to idle.
                if (bEMG || bSus)    //EMG或是Suspend中時需要把所有流程終止。
                {
                    // Each flag is read outside its lock but written inside it, using the same
                    // lock object the button handlers use.
                    if (bThingsToScan1BackStageRun)
                    {
                        lock (Lock_ThingsToScan1BackStageRun)
                        {
                            bThingsToScan1BackStageRun = false;
                        }
                        ButtonChangeColor(btn_manualthingstoscan1back.Name, false);
                    }
                    if (bThingsToScan2BackStageRun)
                    {
                        lock (Lock_ThingsToScan2BackStageRun)
                        {
                            bThingsToScan2BackStageRun = false;
                        }
                        ButtonChangeColor(btn_manualthingstoscan2back.Name, false);
                    }
                    if(bThingsToScan1FrontStageRun)
                    {
                        lock (Lock_ThingsToScan1FrontStageRun)
                        {
                            bThingsToScan1FrontStageRun = false;
                        }
                        ButtonChangeColor(btn_manualthingstoscan1front.Name, false);
                    }
                    if (bThingsToScan2FrontStageRun)
                    {
                        lock (Lock_ThingsToScan2FrontStageRun)
                        {
                            bThingsToScan2FrontStageRun = false;
                        }
                        ButtonChangeColor(btn_manualthingstoscan2front.Name, false);
                    }
                    if (bManualAdjustNozzleScan1Run)
                    {
                        lock (Lock_ManualAdjustNozzleScan1Run)
                        {
                            bManualAdjustNozzleScan1Run = false;
                        }
                        ButtonChangeColor(btn_manualadjustscan1nozzle.Name, false);
                    }
                    if (bManualAdjustNozzleScan2Run)
                    {
                        lock (Lock_ManualAdjustNozzleScan2Run)
                        {
                            bManualAdjustNozzleScan2Run = false;
                        }
                        ButtonChangeColor(btn_manualadjustscan2nozzle.Name, false);
                    }

                    mMac.ClearCheckInputIO();   //清除需要確認的IO。
                }

                if (bThingsToScan1BackStageRun)
                {
                    // Called once per pass while the flag is set. ShowAlarmbyError gets iRet and
                    // iErrorType after every call, including calls that did not fail.
                    iRet = ThingsToScan1BackStageRun(ref BackStage1Data);
                    mMac.ShowAlarmbyError(iRet, BackStage1Data.iErrorType);
                }
                else if (!bThingsToScan1BackStageRun)
                {
                    // Resetting iStep while the flag is off makes the next start begin at idle
                    // instead of the step where the flow was stopped. Other AutoRunData fields are
                    // not reset here.
                    BackStage1Data.iStep = (int)RunStep.mStep_idle;
                }

                if (bThingsToScan2BackStageRun)
                {
                    // Same pattern for the Scan2 back-stage flow and its own data.
                    iRet = ThingsToScan2BackStageRun(ref BackStage2Data);
                    mMac.ShowAlarmbyError(iRet, BackStage2Data.iErrorType);
                }
                else if (!bThingsToScan2BackStageRun)
                {
                    BackStage2Data.iStep = (int)RunStep.mStep_idle;
                }

                if (bThingsToScan1FrontStageRun)
                {
                    // Same pattern for the Scan1 front-stage flow.
                    iRet = ThingsToScan1FrontStageRun(ref FrontStage1Data);
                    mMac.ShowAlarmbyError(iRet, FrontStage1Data.iErrorType);
                }
                else if (!bThingsToScan1FrontStageRun)
                {
                    FrontStage1Data.iStep = (int)RunStep.mStep_idle;
                }

                if (bThingsToScan2FrontStageRun)
                {
                    // Same pattern for the Scan2 front-stage flow.
                    iRet = ThingsToScan2FrontStageRun(ref FrontStage2Data);
                    mMac.ShowAlarmbyError(iRet, FrontStage2Data.iErrorType);
                }
                else if (!bThingsToScan2FrontStageRun)
                {
                    FrontStage2Data.iStep = (int)RunStep.mStep_idle;
                }

                if (bManualAdjustNozzleScan1Run)
                {
                    // Nozzle adjustment on Scan1 advances one step per pass with
                    // ScanNozzleAdjust1Data.
                    iRet = ManualAdjustScan1NozzelRun(ref ScanNozzleAdjust1Data);
                    mMac.ShowAlarmbyError(iRet, ScanNozzleAdjust1Data.iErrorType);
                }
                else if (!bManualAdjustNozzleScan1Run)
                {
                    ScanNozzleAdjust1Data.iStep = (int)RunStep.mStep_idle;
                }

                if (bManualAdjustNozzleScan2Run)
                {
                    // Nozzle adjustment on Scan2 advances one step per pass with
                    // ScanNozzleAdjust2Data.
                    iRet = ManualAdjustScan2NozzelRun(ref ScanNozzleAdjust2Data);
                    mMac.ShowAlarmbyError(iRet, ScanNozzleAdjust2Data.iErrorType);
                }
                else if (!bManualAdjustNozzleScan2Run)
                {
                    // Reset to idle on every pass while this flow is off.
                    ScanNozzleAdjust2Data.iStep = (int)RunStep.mStep_idle;
                }
            }//bTestRunStop
        }
    }
}
