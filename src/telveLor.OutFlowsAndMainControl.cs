/*
 * Drives the outfeed end of the machine and the recipe sequence through polled step machines.
 * Holder_OutStepFlow and CV_OutStepFlow each read mAuto.iStep, act on I/O through mMac and set the
 * next step. They return -1 to go on, -4 once bStop is set, or mAuto.iError when a SubAutoIO call
 * fails. The two flows trade trays with other flows through shared flags such as
 * bOutHolderReadyForPut and bOutCVReadyForGet, and take manual single-step requests through
 * bSingle under Lock_ManualStart. MainControlFlow loops until bMainControlFlowStop is set,
 * stepping MainControlFlowStep to create or load a recipe, while the stop and reset helpers clear
 * outputs, flags and step state.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;

namespace telveLor
{
    public partial class telveLor : Form
    {
        #region Step Setting

        /// <summary>
        /// Advances the outfeed holder by one step per call. Every branch that waits for a sensor
        /// just breaks, so the caller must keep calling with the same mAuto until the step changes;
        /// the ref parameter carries the step, timer and flags between calls. bAutoRun picks
        /// continuous running over a manual single step, and bHasTray picks whether a lowering move
        /// waits for sensors or only for a short delay.
        /// </summary>
        private int Holder_OutStepFlow(ref CPC.AutoRunData mAuto, bool bAutoRun, bool bHasTray)
        {

            //---if setstop is set , just stop step
            if (mAuto.bStop) return -4;
            //---

            //parameters...
            bool bCylinderOff = false, bValue = false;
            // Index of the flow that receives the stop request; it is used only at step 1000 when
            // a stop finishes.
            int nNext = mAuto.iNext;

            switch (mAuto.iStep)
            {
                case 0:
                    // In auto run the flow starts at once; in manual mode it waits at step 0 until
                    // a single-step request sets bSingle.
                    if (bAutoRun)
                        mAuto.iStep = 10;
                    else
                    {
                        bool bTrigger = false;
                        // bSingle is read under Lock_ManualStart because CheckManualTrigger and
                        // the end-of-cycle branches read or clear it under the same lock.
                        lock (Lock_ManualStart)
                        {
                            bTrigger = mAuto.bSingle;
                        }
                        if (bTrigger)
                        {
                            mAuto.iStep = 10;

                            // Marks the manual button as running; steps 530 and 1000 turn it off
                            // again when the cycle ends.
                            ButtonChangeColor(SingleStep_Holder_OutStep.Name, true);
                        }
                    }
                    break;
                case 10:
                    // A tray already seen by either holder sensor sends the flow to 2000 to reseat
                    // it before the normal cycle; an empty holder goes on to the cylinder check.
                    if (mMac.GetInIO("OutHolder-HasTray-1") || mMac.GetInIO("OutHolder-HasTray-2"))
                    {
                        mAuto.iStep = 2000;
                    }
                    else
                    {
                        mAuto.iStep = 20;
                    }
                    break;
                case 20:
                    // If the cylinder is already off the holder can be raised at 50; otherwise
                    // step 30 switches it first.
                    bCylinderOff = mMac.GetInIO("OutHolder-Cylinder_Off");
                    if (bCylinderOff)
                    {
                        mAuto.iStep = 50;
                    }
                    else
                    {
                        mAuto.iStep = 30;
                    }
                    break;
                case 30:
                    // Nothing in this file sets step 40, so moving on from 30 rests on SubAutoIO;
                    // in every SubAutoIO call here the case that follows is the current step plus
                    // the last argument (30 + 10 = 40). A false result returns mAuto.iError to the
                    // caller.
                    if (!mMac.SubAutoIO(ref mAuto, "OutHolder-Cylinder_On", false, true, 10)) return mAuto.iError;
                    break;
                case 40:
                    // Goes back to 20 so the cylinder-off input is read again after the switch.
                    mAuto.iStep = 20;
                    break;
                case 50:
                    // The up output stays on until a sensor confirms the move; dTime starts the
                    // timeout clock in milliseconds from Environment.TickCount.
                    mMac.SetIOStatus("OutHolderZ-Up", true);
                    mAuto.iStep = 60;
                    mAuto.dTime = Environment.TickCount;
                    break;
                case 60:
                    // Either the has-tray position sensor or the up position sensor ends the rise.
                    // If neither is seen within 100000 ms (100 s), the output is dropped, an alarm
                    // is shown and the emergency flag is set, and the step stays at 60.
                    if (mMac.GetInIO("OutHolder-HasTrayPos-Sensor") || mMac.GetInIO("OutHolder-UpPos-Sensor"))
                    {
                        mAuto.iStep = 70;
                    }
                    else if (Environment.TickCount - mAuto.dTime > 100000)
                    {
                        mMac.SetIOStatus("OutHolderZ-Up", false);
                        mMac.ShowAlarm("出料Holder上升異常", CPC.MESSAGETYPE.Abnormal, true);
                        //緊急停止
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 70:
                    // Turns the up output off once step 60 has seen a position sensor.
                    mMac.SetIOStatus("OutHolderZ-Up", false);
                    mAuto.iStep = 80;
                    break;
                case 80:
                    // This flag tells the feeding flow that the holder can accept a tray. It is
                    // set again on every return to 80 during auto run; in auto run step 90 waits
                    // until CV_Middle2 has put its tray and cleared it.
                    bOutHolderReadyForPut = true;
                    mAuto.iStep = 90;
                    break;

                // In auto run this waits until another flow clears bOutHolderReadyForPut. In
                // manual mode bSingle is still set from step 0, so the flow goes straight to
                // lowering. A stop request while waiting skips to 1000 and turns on the light
                // curtain check.
                case 90:
                    //-----------------------
                    if ((bAutoRun && !bOutHolderReadyForPut) || (!bAutoRun && mAuto.bSingle))
                    {
                        mAuto.iStep = 500;
                    }
                    else if (mAuto.bSetStop)
                    {
                        mAuto.iStep = 1000;
                        bStartCheckLightCurtainSensor = true;
                    }
                    break;
                case 500:
                    // Starts lowering and the timer that 510 checks.
                    mMac.SetIOStatus("OutHolderZ-Down", true);
                    mAuto.iStep = 510;
                    mAuto.dTime = Environment.TickCount;
                    break;
                case 510:
                    // Without a tray the step only waits more than 10 ms. With a tray the move
                    // ends once the has-tray position sensor is on and the low position sensor is
                    // off; after 100000 ms the output is cut, an alarm is shown and the emergency
                    // flag is set.
                    if (!bHasTray)
                    {
                        if (Environment.TickCount - mAuto.dTime > 10)
                        {
                            mAuto.iStep = 520;
                        }
                    }
                    else if (mMac.GetInIO("OutHolder-HasTrayPos-Sensor")
                        && mMac.GetInIO("OutHolder-LowPos-Sensor") == false)
                    {
                        mAuto.iStep = 520;
                    }
                    else if (Environment.TickCount - mAuto.dTime > 100000)
                    {
                        mMac.SetIOStatus("OutHolderZ-Down", false);
                        mMac.ShowAlarm("出料Holder下降異常", CPC.MESSAGETYPE.Abnormal, true);
                        //緊急停止
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 520:
                    // Cuts the down output before the position check in 530.
                    mMac.SetIOStatus("OutHolderZ-Down", false);
                    mAuto.iStep = 530;
                    break;
                case 530:
                    // The test reads as has-tray position OR low position. Either sensor on goes
                    // to 1000, the unloading branch; both off means the holder can take another
                    // tray, so auto run goes back to 80 to set the ready flag again and manual
                    // mode ends the single step.
                    if (!(!mMac.GetInIO("OutHolder-HasTrayPos-Sensor") && !mMac.GetInIO("OutHolder-LowPos-Sensor")))
                    {
                        mAuto.iStep = 1000;
                        bStartCheckLightCurtainSensor = true;
                    }
                    else
                    {
                        if (bAutoRun == true)
                        {
                            mAuto.iStep = 80;
                        }
                        else
                        {
                            // Ends the manual cycle: step back to 0, button colour off, bSingle
                            // cleared under the lock, then ClearCheckInputIO is called.
                            mAuto.iStep = 0;
                            ButtonChangeColor(SingleStep_Holder_OutStep.Name, false);
                            lock (Lock_ManualStart)
                            {
                                if (mAuto.bSingle)
                                    mAuto.bSingle = false;
                            }
                            mMac.ClearCheckInputIO();
                        }
                    }
                    
                    break;
                case 1000:
                    // Buffer and holder sensors are read fresh on each pass, since both the 1010
                    // to 1040 branch and the 1500 to 1630 branch loop back here.
                    bool bOutBufferHaveTray = mMac.GetInIO("OutBuffer-HasTray-1") || mMac.GetInIO("OutBuffer-HasTray-2");
                    bool bOutHolderHaveTray = mMac.GetInIO("OutHolder-HasTray-1") || mMac.GetInIO("OutHolder-HasTray-2");

                    // A tray on the buffer is handled first; the holder is unloaded through 1500
                    // only when the buffer is empty. With neither present the cycle ends.
                    if( bOutBufferHaveTray )
                    {
                        mAuto.iStep = 1010;
                    }
                    else if (bOutHolderHaveTray && !bOutBufferHaveTray)
                    {
                        //在取料位置而且Buffer沒有放置滿料
                        mAuto.iStep = 1500;
                    }
                    else
                    {
                        //---if set stop = true, process stop
                        if (mAuto.bSetStop)
                        {
                            // A finished stop sets bStop on this flow and passes the stop request
                            // on to the flow at index nNext.
                            mAuto.bStop = true;
                            mAutoRun[nNext].bSetStop = true;
                        }
                        else
                        {
                            mAuto.iStep = 0;
                            ButtonChangeColor(SingleStep_Holder_OutStep.Name, false);
                            lock (Lock_ManualStart)
                            {
                                if (mAuto.bSingle)
                                    mAuto.bSingle = false;
                            }
                            mMac.ClearCheckInputIO();
                        }
                        // The light curtain check turned on at 90 or 530 is turned off on both
                        // exits of this branch.
                        bStartCheckLightCurtainSensor = false;
                    }
                    
                    break;
                case 1010:
                    bCylinderOff = mMac.GetInIO("OutHolder-Cylinder_Off");
                    if (bCylinderOff)
                    {
                        // With the cylinder off the refill request is sent with flag value 2 and
                        // 1020 waits for the answer; with it on, 1030 first switches it.
                        mMac.SendFlag((int)CPC.FLAGS.C_OutHolder_Refill_Tray, 2);
                        mAuto.iStep = 1020;
                    }
                    else
                    {
                        mAuto.iStep = 1030;
                    }
                    break;
                case 1020:
                    // Polls P_OutHolder_Refill_Tray with 0; once that check is true it is checked
                    // again with 2 and the flow returns to 1000 to read the sensors. The result of
                    // the second check is not read here.
                    mMac.CheckFlag((int)CPC.FLAGS.P_OutHolder_Refill_Tray, 0, ref bValue);
                    if (bValue)
                    {
                        mMac.CheckFlag((int)CPC.FLAGS.P_OutHolder_Refill_Tray, 2, ref bValue);
                        mAuto.iStep = 1000;
                    }
                    break;
                case 1030:
                    if (!mMac.SubAutoIO(ref mAuto, "OutHolder-Cylinder_On", false, true, 10)) return mAuto.iError;
                    break;
                case 1040:
                    // Back to 1000 after the SubAutoIO call at 1030 has finished.
                    mAuto.iStep = 1000;
                    break;
                //========================================
                case 1500:
                    // This branch needs the cylinder off; otherwise an alarm and the emergency
                    // flag are raised and the step stays at 1500.
                    bCylinderOff = mMac.GetInIO("OutHolder-Cylinder_Off");
                    if (bCylinderOff)
                    {
                        mAuto.iStep = 1510;
                    }
                    else
                    {
                        mMac.ShowAlarm("出料狀態異常(滿料+出料Buffer沒有在席+出料Buffer在取料位置)", CPC.MESSAGETYPE.Abnormal, true);
                        //緊急停止
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 1510:
                    mMac.SetIOStatus("OutHolderZ-Down", true);
                    mAuto.iStep = 1520;
                    mAuto.dTime = Environment.TickCount;
                    break;
                case 1520:
                    // Either the low or the home position sensor ends the move down, with a 100000
                    // ms timeout.
                    if (mMac.GetInIO("OutHolder-LowPos-Sensor") || mMac.GetInIO("OutHolder-HomePos-Sensor"))
                    {
                        mAuto.iStep = 1530;
                    }
                    else if (Environment.TickCount - mAuto.dTime > 100000)
                    {
                        mMac.ShowAlarm("出料Holder下降異常", CPC.MESSAGETYPE.Abnormal, true);
                        //緊急停止
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 1530:
                    mMac.SetIOStatus("OutHolderZ-Down", false);
                    mAuto.iStep = 1540;
                    break;
                case 1540:
                    // The two sensors decide the route: at the low position the holder is raised
                    // back to home through 1550 to 1570; already at home it goes straight to 1580.
                    // With neither sensor on this step waits with no timeout.
                    if (mMac.GetInIO("OutHolder-LowPos-Sensor"))
                    {
                        mAuto.iStep = 1550;
                    }
                    else if (mMac.GetInIO("OutHolder-HomePos-Sensor"))
                    {
                        //抓到底部下一步驟
                        mAuto.iStep = 1580;
                    }
                    break;
                case 1550:
                    mMac.SetIOStatus("OutHolderZ-Up", true);
                    mAuto.iStep = 1560;
                    mAuto.dTime = Environment.TickCount;
                    break;
                case 1560:
                    // Only the home position sensor ends this rise.
                    if (mMac.GetInIO("OutHolder-HomePos-Sensor"))
                    {
                        mAuto.iStep = 1570;
                    }
                    else if (Environment.TickCount - mAuto.dTime > 100000)
                    {
                        mMac.ShowAlarm("出料Holder取料上位Sensor異常", CPC.MESSAGETYPE.Abnormal, true);
                        //緊急停止
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 1570:
                    mMac.SetIOStatus("OutHolderZ-Up", false);
                    mAuto.iStep = 1580;
                    break;
                case 1580:
                    // Switches the cylinder with true this time; 1590 then lowers to the low
                    // position and 1620 switches it back with false before 1630 returns to 1000.
                    if (!mMac.SubAutoIO(ref mAuto, "OutHolder-Cylinder_On", true, true, 10)) return mAuto.iError;
                    break;
                case 1590:
                    mMac.SetIOStatus("OutHolderZ-Down", true);
                    mAuto.iStep = 1600;
                    mAuto.dTime = Environment.TickCount;
                    break;
                case 1600:
                    if (mMac.GetInIO("OutHolder-LowPos-Sensor"))
                    {
                        mAuto.iStep = 1610;
                    }
                    else if (Environment.TickCount - mAuto.dTime > 100000)
                    {
                        mMac.ShowAlarm("出料Holder下降異常", CPC.MESSAGETYPE.Abnormal, true);
                        //緊急停止
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 1610:
                    mMac.SetIOStatus("OutHolderZ-Down", false);
                    mAuto.iStep = 1620;
                    break;
                case 1620:
                    if (!mMac.SubAutoIO(ref mAuto, "OutHolder-Cylinder_On", false, true, 10)) return mAuto.iError;
                    break;
                case 1630:
                    // Re-enters 1000, which decides from the sensors whether more unloading is
                    // needed.
                    mAuto.iStep = 1000;
                    break;
                //========================================
                //有料Tray到抗下降的位置
                case 2000:
                    // Reseat path for a tray found at step 10: raise to home, switch the cylinder
                    // off, lower, then 2070 restarts at 10.
                    mMac.SetIOStatus("OutHolderZ-Up", true);
                    mAuto.iStep = 2010;
                    mAuto.dTime = Environment.TickCount;
                    break;
                case 2010:
                    if (mMac.GetInIO("OutHolder-HomePos-Sensor"))
                    {
                        mAuto.iStep = 2020;
                    }
                    else if (!mMac.GetInIO("OutHolder-HasTrayPos-Sensor") && Environment.TickCount - mAuto.dTime > 100000)
                    {
                        mMac.ShowAlarm("出料Holder上升異常", CPC.MESSAGETYPE.Abnormal, true);
                        //緊急停止
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 2020:
                    mMac.SetIOStatus("OutHolderZ-Up", false);
                    mAuto.iStep = 2030;
                    break;
                case 2030:
                    if (!mMac.SubAutoIO(ref mAuto, "OutHolder-Cylinder_On", false, true, 10)) return mAuto.iError;
                    break;
                case 2040:
                    mMac.SetIOStatus("OutHolderZ-Down", true);
                    mAuto.iStep = 2050;
                    mAuto.dTime = Environment.TickCount;
                    break;
                case 2050:
                    // Same end test as 510, but with no tray the delay here is more than 500 ms.
                    if (!bHasTray)
                    {
                        if (Environment.TickCount - mAuto.dTime > 500)
                        {
                            mAuto.iStep = 2060;
                        }
                    }
                    else if (mMac.GetInIO("OutHolder-HasTrayPos-Sensor")
                        && mMac.GetInIO("OutHolder-LowPos-Sensor") == false)
                    {
                        mAuto.iStep = 2060;
                    }
                    else if (Environment.TickCount - mAuto.dTime > 100000)
                    {
                        mMac.ShowAlarm("出料Holder下降異常", CPC.MESSAGETYPE.Abnormal, true);
                        //緊急停止
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 2060:
                    mMac.SetIOStatus("OutHolderZ-Down", false);
                    mAuto.iStep = 2070;
                    break;
                case 2070:
                    // Back to 10 so the tray sensors are read again after reseating.
                    mAuto.iStep = 10;
                    break;
                //========================================
            }
            // Every pass that is neither stopped nor failed returns -1.
            return -1;
        }
        /// <summary>
        /// Runs the outfeed conveyor: it turns OutCV-3-Forward on, sets bOutCVReadyForGet while it
        /// waits, and turns the conveyor off once the stop sensor sees a tray. Return values follow
        /// Holder_OutStepFlow: -4 when stopped, mAuto.iError on a failed SubAutoIO call, otherwise
        /// -1.
        /// </summary>
        private int CV_OutStepFlow(ref CPC.AutoRunData mAuto, bool bAutoRun, bool bHasTray)
        {
            //---if setstop is set , just stop step
            if (mAuto.bStop) return -4;
            //---

            //parameters...
            bool bValue = false;

            switch (mAuto.iStep)
            {
                case 0:
                    // Same start rule as the holder flow: at once in auto run, on bSingle in
                    // manual mode.
                    if (bAutoRun)
                        mAuto.iStep = 10;
                    else
                    {
                        bool bTrigger = false;
                        lock (Lock_ManualStart)
                        {
                            bTrigger = mAuto.bSingle;
                        }
                        if (bTrigger)
                        {
                            mAuto.iStep = 10;

                            ButtonChangeColor(SingleStep_CV_OutStep.Name, true);
                        }
                    }
                    break;
                case 10:
                    // Nothing here sets step 15; moving on is left to SubAutoIO, and the last
                    // argument 5 matches the gap from 10 to 15.
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-3-Forward", true, true, 5)) return mAuto.iError;
                    break;
                case 15:
                    // Set once the conveyor runs and cleared in step 20 when the stop sensor sees
                    // a tray.
                    bOutCVReadyForGet = true;
                    mAuto.iStep = 20;
                    break;
                case 20:
                    bValue = mMac.GetInIO("OutCVStop-Sensor");
                    // A tray at the stop sensor withdraws the ready flag and goes to 30; while no
                    // tray has arrived, a stop request ends the flow here.
                    if (bValue)
                    {
                        //-------------
                        bOutCVReadyForGet = false;
                        mAuto.iStep = 30;
                    }
                    else
                    {
                        //---if set stop = true, process stop
                        if (mAuto.bSetStop)
                        {
                            mAuto.bStop = true;
                        }
                    }
                    break;
                case 30:
                    // Turns the conveyor output off; step 40 follows.
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-3-Forward", false, true, 10)) return mAuto.iError;
                    break;
                case 40:
                    // Manual mode ends after one tray. In auto run the conveyor restarts at 10
                    // only after the stop sensor clears; while the tray is still there a stop
                    // request ends the flow, and otherwise the step waits.
                    if (bAutoRun == false)
                    {
                        mAuto.iStep = 0;

                        ButtonChangeColor(SingleStep_CV_OutStep.Name, false);
                        lock (Lock_ManualStart)
                        {
                            if (mAuto.bSingle)
                                mAuto.bSingle = false;
                        }
                        mMac.ClearCheckInputIO();
                    }
                    else
                    {
                        bValue = mMac.GetInIO("OutCVStop-Sensor");
                        if (!bValue)
                        {
                            mAuto.iStep = 10;
                        }
                        else
                        {
                            //---if set stop = true, process stop
                            if (mAuto.bSetStop)
                            {
                                mAuto.bStop = true;
                            }
                        }
                    }
                    break;
            }
            return -1;
        }
        #endregion

        #region AutoRun Action
        /// <summary>
        /// Clears bAutoRun under Lock_AutoRunStatus, then resets the flow step data through
        /// AllFlowEnd.
        /// </summary>
        public void AutoRunStop()
        {
            lock (Lock_AutoRunStatus)
            {
                mMac.bAutoRun = false;
            }
            AllFlowEnd();
        }
        
        /// <summary>
        /// Resets the first mStepCount entries of mAutoRun to step 0 and clears their stop,
        /// stop-log, stop-request and single-step flags, so a flow that returned -4 can run again.
        /// bFinish is cleared too.
        /// </summary>
        private void AllFlowEnd()
        {
            mMac.bFinish = false;
            for (int i = 0; i < mStepCount; i++)
            {
                mAutoRun[i].iStep = 0;
                mAutoRun[i].bStop = false;
                mAutoRun[i].bStopLog = false;
                mAutoRun[i].bSetStop = false;
                mAutoRun[i].bSingle = false;
            }
        }

        public void NotifySingle()
        {
            if (mMac.bEMGStatue)
            {

            }
            else
            {

            }
        }

        /// <summary>
        /// Reports whether any of the first mStepCount flows has a pending single-step request. The
        /// scan holds Lock_ManualStart and stops at the first hit; with mStepCount 0 it returns
        /// false.
        /// </summary>
        private bool CheckManualTrigger()
        {
            bool bResult = false;
            lock (Lock_ManualStart)
            {
                //-------------------------------------
                for (int i = 0; i < mStepCount;i++ )
                {
                    if (mAutoRun[i].bSingle)
                    {
                        bResult = true;
                        break;
                    }
                }
            }
            return bResult;
        }
        /// <summary>
        /// Puts the hand-over flags between flows, the tray counters and the background scan and
        /// nozzle run flags back to their start values. The counters do not all start at zero:
        /// nScanProcessNumber becomes -1 and nInSystemCount 1.
        /// </summary>
        private void Resetflag()
        {
            bInHolderReadyForGet = false;
            bMiddleCVReadyForGet = false;
            bMiddleCV2ReadyForGet = false;
            bOutHolderReadyForPut = false;
            bOutCVReadyForGet = false;
            nNoTrayRunCount = 0;
            nScanProcessNumber = -1;
            nInSystemCount = 1;
            nOutSystemCount = 0;
            bMiddle2CVBaffleBackDone = false;
            bStartCheckLightCurtainSensor = false;
            bThingsToScan1BackStageRun = false;
            bThingsToScan2BackStageRun = false;
            bThingsToScan1FrontStageRun = false;
            bThingsToScan2FrontStageRun = false;
            bManualAdjustNozzleScan1Run = false;
            bManualAdjustNozzleScan2Run = false;
            bUIInspectStop = false;
        }
        #endregion

        #region Stop

        /// <summary>
        /// Turns the single-step and manual action buttons off by control name; the holder and
        /// conveyor flows use the same names through the Name property of SingleStep_Holder_OutStep
        /// and SingleStep_CV_OutStep.
        /// </summary>
        private void ResetManualButtonColor()
        {
            ButtonChangeColor("SingleStep_Holder_InStep", false);
            ButtonChangeColor("SingleStep_ScanStep", false);
            ButtonChangeColor("SingleStep_CV_MiddleStep", false);
            ButtonChangeColor("SingleStep_CV_Middle2Step", false);
            ButtonChangeColor("SingleStep_Holder_OutStep", false);
            ButtonChangeColor("SingleStep_CV_OutStep", false);

            ButtonChangeColor("btn_manualthingstoscan1back", false);
            ButtonChangeColor("btn_manualthingstoscan2back", false);
            ButtonChangeColor("btn_manualthingstoscan1front", false);
            ButtonChangeColor("btn_manualthingstoscan2front", false);

            ButtonChangeColor("btn_manualadjustscan1nozzle", false);
            ButtonChangeColor("btn_manualadjustscan2nozzle", false);
        }
        /// <summary>
        /// Drops the up and down outputs of both holders so no Z move is left driven. The log line
        /// is written only when bFirstEMO is false.
        /// </summary>
        private void StopHolderIO()
        {
            if (!bFirstEMO)
            {
                mMac.SaveAutoLog("---- 關閉InHolder與OutHolder輸出DO ----");
            }
            mMac.SetIOStatus("InHolderZ-Down", false);
            mMac.SetIOStatus("InHolderZ-Up", false);
            mMac.SetIOStatus("OutHolderZ-Down", false);
            mMac.SetIOStatus("OutHolderZ-Up", false);
        }
        /// <summary>
        /// Switches off all three outfeed conveyor forward outputs.
        /// </summary>
        private void StopAllCV()
        {
            mMac.SetIOStatus("OutCV-1-Forward", false);
            mMac.SetIOStatus("OutCV-2-Forward", false);
            mMac.SetIOStatus("OutCV-3-Forward", false);
        }

        
        #endregion

        #region Distinct Mode

        /// <summary>
        /// Runs the recipe sequence until bMainControlFlowStop is set. Its step state lives in the
        /// local MCF, so each call of this method starts at step 0. Each pass checks the emergency
        /// flag first, then suspend, and steps MainControlFlowStep only while bEnterSequence is
        /// set.
        /// </summary>
        private void MainControlFlow()
        {
            //宣告MCF內部使用的自動運作資料
            CPC.AutoRunData MCF = new CPC.AutoRunData();
            while (bMainControlFlowStop == false)
            {
                if (bMainControlFlowStop)
                {
                    return;
                }
                bool bEMG = false;
                lock (Lock_EMGStatus)
                {
                    bEMG = mMac.bEMGStatue;
                }
                // An emergency clears the shared oMCFObject and sets MCF back to 0, so a sequence
                // in progress is dropped rather than resumed.
                if (bEMG)
                {
                    oMCFObject.Reset();
                    MCF.iStep = 0;
                    continue;
                }

                bool bSuspend = false;
                lock (Lock_SuspendStatus)
                {
                    bSuspend = mMac.bSuspend;
                }
                // While suspended the loop calls WaitTime(100) on each pass and keeps the current
                // step, so the sequence goes on where it paused.
                if (bSuspend)
                {
                    mMac.WaitTime(100);
                    continue;
                }
                else
                {
                    bool bEnterSequence = false;
                    lock (Lock_EnterSequence)
                    {
                        bEnterSequence = mMac.bEnterSequence;
                    }
                    // Without bEnterSequence the pass does nothing.
                    if (bEnterSequence)
                    {
                        MainControlFlowStep(ref MCF);
                    }
                }
            }
        }
        /// <summary>
        /// Advances the recipe sequence by one step per call. Steps 1000 to 1190 create a recipe:
        /// send the CAM file name, wait for the PPC reply, shift the stages, lift the nozzle axis,
        /// run nozzle adjustment, wait for trays, then start auto run and a stop-waiting run. Steps
        /// 2000 to 2160 load a recipe: wait for trays, run nozzle adjustment, optionally inspect,
        /// then optionally start auto run. Each failure shows an alarm, clears oMCFObject and
        /// returns to 0.
        /// </summary>
        private void MainControlFlowStep(ref CPC.AutoRunData MCF)
        {
            bool bValue = false;
            // Works on a local reference to oMCFObject; GetObjectFromUI takes it by ref, and later
            // steps read bThingsHasPutIn, the tray sizes and bStartAutoRun from what that call
            // leaves there.
            object oTempMCFObject = oMCFObject;

            switch (MCF.iStep)
            {
                case 0:
                    mMac.GetObjectFromUI(ref oTempMCFObject);
                    // Create is checked before load, so if both flags are set the create path
                    // runs.
                    if (((CPC.MCFObject)oTempMCFObject).bCreate)
                    {
                        mMac.SaveAutoLog("MCF - 建立料號");
                        MCF.iStep = 1000;
                    }
                    else if (((CPC.MCFObject)oTempMCFObject).bLoad)
                    {
                        mMac.SaveAutoLog("MCF - 載入料號");
                        MCF.iStep = 2000;
                    }
                    break;

                case 1000:
                    MCF.iStep = 1010;
                    break;
                case 1010:
                    // Sends the tray name as the CAM file name and starts the reply timer for
                    // 1020.
                    mMac.SendString((int)CPC.FLAGS.C_SendCAMFileName, ((CPC.MCFObject)oTempMCFObject).sTrayName);
                    MCF.iStep = 1020;
                    MCF.dTime = Environment.TickCount;
                    break;
                case 1020:
                    // Polls P_CAMFileNameRespond with -1. A reply sets nStep 10 and calls
                    // GetObjectFromUI again, after which the tray size is printed and later used
                    // at 1040. The timeout is the UI value MCFPPCHandshakeTimeOut in milliseconds,
                    // e.g. 5000 gives 5 s.
                    mMac.CheckFlag((int)CPC.FLAGS.P_CAMFileNameRespond, -1, ref bValue);
                    if (bValue)
                    {
                        ((CPC.MCFObject)oTempMCFObject).nStep = 10;
                        mMac.GetObjectFromUI(ref oTempMCFObject);
                        Console.WriteLine("TraySize = [{0},{1}]", ((CPC.MCFObject)oTempMCFObject).fTraySizeX,
                                                                  ((CPC.MCFObject)oTempMCFObject).fTraySizeY);
                        MCF.iStep = 1030;
                    }
                    else if (Environment.TickCount - MCF.dTime > mMac.GetUIInt("MCFPPCHandshakeTimeOut"))
                    {
                        mMac.ShowAlarm("PPC Load CAM File Time Out", CPC.MESSAGETYPE.Abnormal, true);
                        //Clear MCF
                        oMCFObject.Reset();
                        MCF.iStep = 0;
                    }
                    break;
                case 1030:
                    // Checked once, not polled: if P_CAMFileExist is not true on this pass the
                    // sequence aborts.
                    mMac.CheckFlag((int)CPC.FLAGS.P_CAMFileExist, -1, ref bValue);
                    if (bValue)
                    {
                        MCF.iStep = 1040;
                    }
                    else
                    {
                        mMac.ShowAlarm("PPC Has No CAM File", CPC.MESSAGETYPE.Abnormal, true);
                        //Clear MCF
                        oMCFObject.Reset();
                        MCF.iStep = 0;
                    }
                    break;
                //-------------------
                //----對治具定位----
                case 1040:
                    // Shifts the in-holder X centre and the gap axis to fit the tray size read
                    // after the CAM reply.
                    CalculateStagesShiftPos(((CPC.MCFObject)oTempMCFObject).fTraySizeX, ((CPC.MCFObject)oTempMCFObject).fTraySizeY);
                    //----------------------
                    MCF.iStep = 1050;
                    break;
                //----送Flag移動到CAM位置運動-----
                case 1050:
                    //Move Out Axis To Up Position
                    mMac.SendFlag((int)CPC.FLAGS.C_AutoNozzleAdjustment_Up, CPC.FLAGCONSTDATA.FORCECMD);
                    // Step 1060 then waits on bHomeStatus with no timeout before nozzle adjustment
                    // starts.
                    MCF.iStep = 1060;
                    break;
                case 1060:
                    //Wait All Home done
                    if (!mMac.bHomeStatus)
                    {
                        break;
                    }
                    MCF.iStep = 1070;
                    break;
                case 1070:
                    lock (Lock_AutoNozzleAdjustment)
                    {
                        // The start flag and the event are set together under the lock.
                        // AutoNozzleAdjustmentEnd clears the flag when the adjustment ends, and
                        // step 1090 waits for that.
                        bAutoNozzleAdjustmentStart = true;
                        evt_AutoNozzleAdjustment.Set();
                    }
                    MCF.iStep = 1080;
                    break;
                case 1080:
                    // Nothing in this file sets step 1090, so moving on is left to SubAutoWait.
                    mMac.SubAutoWait(ref MCF, 100);
                    break;
                case 1090:
                    bool bAutoNozzleAdjustmentRunning = false;
                    lock (Lock_AutoNozzleAdjustment)
                    {
                        // The adjustment counts as running while bAutoNozzleAdjustmentStart is
                        // set; this step waits, with no timeout, until it is cleared.
                        bAutoNozzleAdjustmentRunning = bAutoNozzleAdjustmentStart;
                    }
                    if (bAutoNozzleAdjustmentRunning)
                    {
                        break;
                    }
                    MCF.iStep = 1100;
                    break;
                //----送Flag讓產品放進治具---
                case 1100:
                    //有Step訊號,開始自動化
                    ((CPC.MCFObject)oTempMCFObject).nStep = 20;
                    mMac.GetObjectFromUI(ref oTempMCFObject);
                    MCF.iStep = 1110;
                    break;
                case 1110:
                    // Waits until the put-in flag is set. In single-tray mode the first input
                    // buffer sensor is enough; otherwise both must be on. A missing tray sends the
                    // flow back to 1100, which calls GetObjectFromUI again.
                    if (((CPC.MCFObject)oTempMCFObject).bThingsHasPutIn == false)
                    {
                        break;
                    }
                    if (mMac.GetUIBool("SingleTrayIn"))
                    {
                        //放置一片模式
                        if (mMac.GetInIO("InBuffer-HasTray-1"))
                        {
                            MCF.iStep = 1120;
                        }
                        else
                        {
                            MCF.iStep = 1100;
                        }
                    }
                    else
                    {
                        //放置兩片模式
                        if (mMac.GetInIO("InBuffer-HasTray-1") && mMac.GetInIO("InBuffer-HasTray-2"))
                        {
                            MCF.iStep = 1120;
                        }
                        else
                        {
                            MCF.iStep = 1100;
                        }
                    }
                    break;
                //----Flag通知是否為空跑----
                case 1120:
                    // C_AutoRunStart is sent with value 10; 1140 reads bAutoRun only after the
                    // wait in 1130.
                    mMac.SendFlag((int)CPC.FLAGS.C_AutoRunStart, 10);
                    MCF.iStep = 1130;
                    break;
                case 1130:
                    mMac.SubAutoWait(ref MCF, 1000);
                    break;
                case 1140:
                    // Waits while auto run is on. When it ends, the emergency flag separates a
                    // failed run from a finished one: failure aborts the sequence, a clean end
                    // moves to 1150.
                    if (mMac.bAutoRun)
                    {
                        break;
                    }
                    else
                    {
                        if (mMac.bEMGStatue)
                        {
                            mMac.ShowAlarm("空跑異常", CPC.MESSAGETYPE.Abnormal, true);
                            //Clear MCF
                            oMCFObject.Reset();
                            MCF.iStep = 0;
                        }
                        else
                        {
                            MCF.iStep = 1150;
                        }
                    }
                    break;
                //------送Flag停止待料-------
                case 1150:
                    // Same send, wait and watch pattern as 1120 to 1140, with the
                    // stop-waiting-for-tray command.
                    mMac.SendFlag((int)CPC.FLAGS.C_StopWaitTrayState, CPC.FLAGCONSTDATA.FORCECMD);
                    MCF.iStep = 1160;
                    break;
                case 1160:
                    mMac.SubAutoWait(ref MCF, 1000);
                    break;
                case 1170:
                    if (mMac.bAutoRun)
                    {
                        break;
                    }
                    else
                    {
                        if (mMac.bEMGStatue)
                        {
                            mMac.ShowAlarm("待料空跑異常", CPC.MESSAGETYPE.Abnormal, true);
                            //Clear MCF
                            oMCFObject.Reset();
                            MCF.iStep = 0;
                        }
                        else
                        {
                            MCF.iStep = 1180;
                        }
                    }
                    break;
                //----自動運動復歸---
                case 1180:
                    //結束Step訊號,完成自動化
                    mMac.SendFlag((int)CPC.FLAGS.C_SendCAMModeFinish, CPC.FLAGCONSTDATA.FORCECMD);
                    // After the finish command, 1190 clears oMCFObject and returns to step 0 to
                    // wait for a new create or load request.
                    MCF.iStep = 1190;
                    break;
                case 1190:
                    //Clear MCF
                    oMCFObject.Reset();
                    MCF.iStep = 0;
                    break;
                //========================================
                //----載入料號----
                case 2000:
                    MCF.iStep = 2010;
                    break;
                case 2010:
                    ((CPC.MCFObject)oTempMCFObject).nStep = 20;
                    // The load path skips the CAM handshake and stage shift and starts with the
                    // same tray put-in wait as 1100 to 1110.
                    mMac.GetObjectFromUI(ref oTempMCFObject);
                    MCF.iStep = 2020;
                    break;
                case 2020:
                    if (((CPC.MCFObject)oTempMCFObject).bThingsHasPutIn == false)
                    {
                        break;
                    }
                    if (mMac.GetUIBool("SingleTrayIn"))
                    {
                        //放置一片模式
                        if (mMac.GetInIO("InBuffer-HasTray-1"))
                        {
                            MCF.iStep = 2030;
                        }
                        else
                        {
                            MCF.iStep = 2010;
                        }
                    }
                    else
                    {
                        //放置兩片模式
                        if (mMac.GetInIO("InBuffer-HasTray-1") && mMac.GetInIO("InBuffer-HasTray-2"))
                        {
                            MCF.iStep = 2030;
                        }
                        else
                        {
                            MCF.iStep = 2010;
                        }
                    }
                    break;
                case 2030:
                    //Move Out Axis To Up Position
                    mMac.SendFlag((int)CPC.FLAGS.C_AutoNozzleAdjustment_Up, CPC.FLAGCONSTDATA.FORCECMD);
                    MCF.iStep = 2040;
                    break;
                case 2040:
                    //Wait All Home done
                    if (!mMac.bHomeStatus)
                    {
                        break;
                    }
                    MCF.iStep = 2050;
                    break;
                case 2050:
                    lock (Lock_AutoNozzleAdjustment)
                    {
                        bAutoNozzleAdjustmentStart = true;
                        evt_AutoNozzleAdjustment.Set();
                    }
                    MCF.iStep = 2060;
                    break;
                case 2060:
                    mMac.SubAutoWait(ref MCF, 100);
                    break;
                case 2070:
                    lock (Lock_AutoNozzleAdjustment)
                    {
                        bValue = bAutoNozzleAdjustmentStart;
                    }
                    if (bValue)
                    {
                        break;
                    }
                    MCF.iStep = 2080;
                    break;
                case 2080:
                    ((CPC.MCFObject)oTempMCFObject).nStep = 30;
                    // nStep 30 goes to GetObjectFromUI; 2090 then decides whether to inspect.
                    mMac.GetObjectFromUI(ref oTempMCFObject);
                    MCF.iStep = 2090;
                    break;
                case 2090:
                    // If bThingsHasPutIn is false here, inspection is skipped and the flow goes
                    // straight to 2130. If true, the same tray sensor rule as 1110 must hold
                    // before the inspection run at 2100; otherwise it goes back to 2080.
                    if (((CPC.MCFObject)oTempMCFObject).bThingsHasPutIn)
                    {
                        if (mMac.GetUIBool("SingleTrayIn"))
                        {
                            //放置一片模式
                            if (mMac.GetInIO("InBuffer-HasTray-1"))
                            {
                                MCF.iStep = 2100;
                            }
                            else
                            {
                                MCF.iStep = 2080;
                            }
                        }
                        else
                        {
                            //放置兩片模式
                            if (mMac.GetInIO("InBuffer-HasTray-1") && mMac.GetInIO("InBuffer-HasTray-2"))
                            {
                                MCF.iStep = 2100;
                            }
                            else
                            {
                                MCF.iStep = 2080;
                            }
                        }
                    }
                    else
                    {
                        MCF.iStep = 2130;
                    }
                    break;
                case 2100:
                    // Starts the inspection run; after the wait in 2110, 2120 watches bAutoRun the
                    // same way as 1140.
                    mMac.SendFlag((int)CPC.FLAGS.C_AutoRunInspectStart, CPC.FLAGCONSTDATA.FORCECMD);
                    MCF.iStep = 2110;
                    break;
                case 2110:
                    mMac.SubAutoWait(ref MCF, 1000);
                    break;
                case 2120:
                    if (mMac.bAutoRun)
                    {
                        break;
                    }
                    else
                    {
                        if (mMac.bEMGStatue)
                        {
                            mMac.ShowAlarm("測試檢測異常", CPC.MESSAGETYPE.Abnormal, true);
                            //Clear MCF
                            oMCFObject.Reset();
                            MCF.iStep = 0;
                        }
                        else
                        {
                            MCF.iStep = 2130;
                        }
                    }
                    break;
                case 2130:
                    ((CPC.MCFObject)oTempMCFObject).nStep = 40;
                    // nStep 40 goes to GetObjectFromUI before 2140 reads bStartAutoRun.
                    mMac.GetObjectFromUI(ref oTempMCFObject);
                    MCF.iStep = 2140;
                    break;
                case 2140:
                    // Auto run starts only if the UI asks for it, and uses the same
                    // inspection-start flag as step 2100, with the same 1 s wait before 2150 checks
                    // bAutoRun.
                    if (((CPC.MCFObject)oTempMCFObject).bStartAutoRun)
                    {
                        mMac.SendFlag((int)CPC.FLAGS.C_AutoRunInspectStart, CPC.FLAGCONSTDATA.FORCECMD);
                        MCF.iStep = 2145;
                    }
                    else
                    {
                        MCF.iStep = 2160;
                    }
                    break;
                case 2145:
                    // This wait passes two more arguments; nothing in this file sets step 2150, so
                    // moving on is left to SubAutoWait.
                    mMac.SubAutoWait(ref MCF, 1000, 5, false);
                    break;
                case 2150:
                    // Same watch as 2120; both a clean end and skipping the run finish at 2160.
                    if (mMac.bAutoRun)
                    {
                        break;
                    }
                    else
                    {
                        if (mMac.bEMGStatue)
                        {
                            mMac.ShowAlarm("AutoRun異常", CPC.MESSAGETYPE.Abnormal, true);
                            //Clear MCF
                            oMCFObject.Reset();
                            MCF.iStep = 0;
                        }
                        else
                        {
                            MCF.iStep = 2160;
                        }
                    }
                    break;
                case 2160:
                    //Clear MCF
                    oMCFObject.Reset();
                    MCF.iStep = 0;
                    break;
            }
        }
        /// <summary>
        /// Places the in-holder X centre and the gap axis for a tray of the given size, stores both
        /// through SetMechanism and shows them in their text boxes. MainControlFlowStep calls it
        /// from the control loop, so each box update goes through Invoke when InvokeRequired is
        /// true.
        /// </summary>
        private void CalculateStagesShiftPos(double fTraySizeX, double fTraySizeY)
        { 
            //計算InHolder的位置
            double fInHolderXPos = mMac.GetMechanismBasic("InHolderX_BaseCenter") - (fInHolderXSize - fTraySizeX) / 2;
            mMac.SetMechanism("InHolderX_BaseCenter", fInHolderXPos);
            // InvokeRequired is true when called off the UI thread; Invoke runs
            // SafeChangeMechanismValue on the UI thread and blocks until it returns. Either way
            // the box shows two decimals, e.g. 50 as 50.00.
            if (InHolderX_BaseCenter.InvokeRequired)
            {
                SafeChangeMechanismValueDelegate d = new SafeChangeMechanismValueDelegate(SafeChangeMechanismValue);
                InHolderX_BaseCenter.Invoke(d, new object[] { InHolderX_BaseCenter, fInHolderXPos });
            }
            else
            {
                InHolderX_BaseCenter.Text = fInHolderXPos.ToString("#0.00");
            }
            //---------------
            //計算GapAxis_Pos的位置
            double fGapAxisPos = fGapAxisMax - (fTraySizeX - fGapAxisBufferDis);
            mMac.SetMechanism("GapAxis_Pos", fGapAxisPos);
            if (GapAxis_Pos.InvokeRequired)
            {
                SafeChangeMechanismValueDelegate d = new SafeChangeMechanismValueDelegate(SafeChangeMechanismValue);
                GapAxis_Pos.Invoke(d, new object[] { GapAxis_Pos, fGapAxisPos });
            }
            else
            {
                GapAxis_Pos.Text = fGapAxisPos.ToString("#0.00");
            }
        }


        /// <summary>
        /// Invoke target for CalculateStagesShiftPos; it runs on the UI thread and writes the value
        /// with the same two-decimal format.
        /// </summary>
        private void SafeChangeMechanismValue(TextBox oTB, double fValue)
        {
            oTB.Text = fValue.ToString("#0.00");
        }
        #endregion
    }
}
