/*
 * Runs two step-driven sequences that pass a part to a back PP Z axis of one of the two Scan axes.
 * Each call runs one step of a switch on mAuto.iStep, so the caller must call repeatedly until the
 * step reaches 9999. Both methods start with the same homing branch. That branch reads the Scan
 * axes' ORG/ELP inputs and the PP Z position sensors, then brings the machine to one layout:
 * Scan_1 at its holder position, Scan_2 at the exchange position, the Z1 axes at inspection and
 * the Z2 axes at return. From there ThingsToScan1BackStageRun does the get, vacuum and inspect
 * cycle on back PP #1. ThingsToScan2BackStageRun first swaps the Scan axes and Z roles, then does
 * the same cycle on back PP #2. Both methods rebuild the shared sScanPPZMove list and log each
 * step change through their own recorded-step field.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using CPC;

namespace telveLor
{
    public partial class telveLor : Form
    {
        #region 兩個scan軸去換親檢板回來後，兩個後折PP Z軸移回檢測位
        /// <summary>
        /// Step machine for Scan#1, started at step 0 and finished at step 9999. It returns -1
        /// after a normal pass and mAuto.iError when a motion helper reports failure. The order of
        /// steps is 0, 5000, then either 5100–5120 or 5500–5540, then 20–80 and 9999. Steps 20–80
        /// are only reached after the homing branch has moved everything into the Scan_1-holder /
        /// Scan_2-exchange layout.
        /// </summary>
        int ThingsToScan1BackStageRun(ref AutoRunData mAuto)
        {
            bool bScanORG;
            bool bScanELP;
            bool bScanORG2;
            bool bScanELP2;
            bool bIsPPZ1BackInsp;
            bool bIsPPZ1BackReturn;
            bool bIsPPZ1BackGet;
            bool bIsPPZ1FrontInsp;
            bool bIsPPZ1FrontReturn;
            bool bIsPPZ2BackInsp;
            bool bIsPPZ2BackReturn;
            bool bIsPPZ2BackGet;
            bool bIsPPZ2FrontInsp;
            bool bIsPPZ2FrontReturn;
            bool bCheckPPZ1Good;
            bool bCheckPPZ2Good;
            // The locals are read fresh in whichever case uses them, so no sensor value carries
            // over from one call to the next.
            switch (mAuto.iStep)
            {
                case 0: //起始點
                    // The button highlight set here is cleared again at step 9999.
                    ButtonChangeColor(btn_manualthingstoscan1back.Name, true);
                    // The sequence always starts with the position checks at 5000, never directly
                    // at the PP cycle at step 20.
                    mAuto.iStep = 5000;
                    break;
                // In this method step 20 is only a pass-through into 30. The method for Scan#2
                // puts its position interlock at this step.
                case 20:
                    mAuto.iStep = 30;
                    break;
                case 30:
                    // Nothing assigns iStep here, so advancing after the move is left to
                    // SubAutoMotion. The last argument matches the gap to the next case label (30
                    // + 10 = 40). A false result returns mAuto.iError to the caller at once.
                    if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_GetPos", 10))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 40://後折PP#1真空吸放打開
                    // Index 0 pairs with CheckBackVaccum(0) at step 60 and with the Scan#1 alarm
                    // text. The Scan#2 method uses index 1.
                    BackVaccum(0, false);
                    mAuto.iStep = 50;
                    break;
                case 50://後折PP#1真空吸放打開延遲
                    // The delay comes from the "WaitVacDelayTime" time setup, and the step gap 50
                    // + 10 = 60 matches the last argument. The vacuum check runs only after this
                    // wait.
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10);
                    break;
                case 60://後折PP#1真空檢測
                    // On a failed check the step stays at 60, so the same check runs again on the
                    // next call. The alarm and bEMGStatue are set each time it fails.
                    if (CheckBackVaccum(0) == false)
                    {
                        mMac.ShowAlarm("背檢Scan#1 PP真空異常", MESSAGETYPE.ERROR, true);
                        // Every alarm in this method raises bEMGStatue together with ShowAlarm,
                        // and none of them changes iStep.
                        mMac.bEMGStatue = true;
                    }
                    else
                    {
                        mAuto.iStep = 70;
                    }
                    break;
                case 70://後折PP#1 Z軸移OUT
                    // The Z axis moves back to inspection only after the vacuum check has passed.
                    // The gap 70 + 10 = 80 leads to the end step.
                    if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_InspPos", 10))
                    {
                        return mAuto.iError;
                    }
                    break;

                case 80://結束

                    // Step 9999 does the cleanup; the sequence has no other exit except a motion
                    // failure return.
                    mAuto.iStep = 9999;

                    break;

                case 5000:
                    // A new ServoStatus is filled by reference for each axis, so the ORG/ELP flags
                    // reflect this call only.
                    ServoStatus mScanStatus = new ServoStatus();
                    ServoStatus mScanStatus2 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mScanStatus);
                    mMac.GetServoStatus("Scan_2", ref mScanStatus2);
                    bScanORG = mScanStatus.ORG;
                    bScanELP = mScanStatus.ELP;
                    bScanORG2 = mScanStatus2.ORG;
                    bScanELP2 = mScanStatus2.ELP;
                    // Example: both axes on ORG, or both on ELP, goes to the 5500 branch. Scan_1
                    // on ORG with Scan_2 on ELP, or the reverse, goes to 5100. Any other pattern,
                    // such as Scan_2 with neither ORG nor ELP on, raises the alarm.
                    if ((bScanORG == true && bScanORG2 == true) || (bScanELP == true && bScanELP2 == true))
                    {
                        mAuto.iStep = 5500;
                    }
                    else if ((bScanORG == true && bScanELP2 == true) || (bScanELP == true && bScanORG2 == true))
                    {
                        mAuto.iStep = 5100;
                    }
                    else
                    {
                        // The step stays at 5000, so this check repeats if the method is called
                        // again.
                        mMac.ShowAlarm("兩Scan軸位置無法由IO確認，請重新回原點", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5100://確認循環PP 是否在所有所有檢測位上
                    // The sensors are read again in 5101 rather than reused from this step,
                    // because locals do not survive between calls.
                    bIsPPZ1BackInsp = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bIsPPZ1BackReturn = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bIsPPZ1BackGet = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bIsPPZ1FrontInsp = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bIsPPZ1FrontReturn = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bIsPPZ2BackInsp = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bIsPPZ2BackReturn = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bIsPPZ2BackGet = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bIsPPZ2FrontInsp = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bIsPPZ2FrontReturn = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
                    // Back and front are each checked alone. On the back, one Z axis must be at
                    // return and the other at inspection, and the front must show the same kind of
                    // split. Example: back Z1 return plus back Z2 inspect, with front Z1 inspect
                    // plus front Z2 return, passes. Both back axes at inspection fails.
                    if (((bIsPPZ1BackReturn == true && bIsPPZ2BackInsp == true) || (bIsPPZ1BackInsp == true && bIsPPZ2BackReturn == true)) && ((bIsPPZ1FrontReturn == true && bIsPPZ2FrontInsp == true) || (bIsPPZ1FrontInsp == true && bIsPPZ2FrontReturn == true)))
                    {
                        mAuto.iStep = 5101;
                    }
                    else
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5101://判斷PP Z1要移哪裡
                    bIsPPZ1BackInsp = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bIsPPZ1BackReturn = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bIsPPZ1BackGet = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bIsPPZ1FrontInsp = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bIsPPZ1FrontReturn = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bIsPPZ2BackInsp = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bIsPPZ2BackReturn = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bIsPPZ2BackGet = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bIsPPZ2FrontInsp = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bIsPPZ2FrontReturn = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // sScanPPZMove is a field that both methods rebuild. Its contents are only
                    // meaningful between this build step and the motion step that follows it.
                    if (sScanPPZMove.Count != 0)
                    {
                        sScanPPZMove.Clear();
                    }
                    // Each of the four axes adds at most one entry, and the return sensor wins
                    // over the inspection sensor. An axis with neither sensor on adds nothing. The
                    // list therefore re-commands each axis to the taught point it already reports,
                    // which lines it up on that point before the Scan axes move.
                    if (bIsPPZ1BackReturn == true)
                    {
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    }
                    else if (bIsPPZ1BackInsp == true)
                    {
                        sScanPPZMove.Add("BackPP_Z1_InspPos");
                    }

                    // Same rule for front Z1, then back Z2 and front Z2 in that order. The list
                    // order follows the order of these checks.
                    if (bIsPPZ1FrontReturn == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    }
                    else if (bIsPPZ1FrontInsp == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");
                    }

                    if (bIsPPZ2BackReturn == true)
                    {
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    }
                    else if (bIsPPZ2BackInsp == true)
                    {
                        sScanPPZMove.Add("BackPP_Z2_InspPos");
                    }

                    if (bIsPPZ2FrontReturn == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    }
                    else if (bIsPPZ2FrontInsp == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");
                    }

                    // Moving the list is a separate step so that the list is complete before
                    // SubAutoMultiMotion first sees it.
                    mAuto.iStep = 5102;
                    break;
                case 5102:
                    // The gap 5102 + 3 = 5105 matches the last argument, which leads to the Scan
                    // position check after the Z axes settle.
                    if (!mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 3))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5105:
                    ServoStatus mScanStatus3 = new ServoStatus();
                    ServoStatus mScanStatus4 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mScanStatus3);
                    mMac.GetServoStatus("Scan_2", ref mScanStatus4);
                    bScanORG = mScanStatus3.ORG;
                    bScanELP = mScanStatus3.ELP;
                    bScanORG2 = mScanStatus4.ORG;
                    bScanELP2 = mScanStatus4.ELP;
                    // Only Scan_1 on ORG with Scan_2 on ELP skips the Scan move. The reverse
                    // layout, Scan_1 ELP with Scan_2 ORG, goes to 5106 to be moved.
                    if ((bScanORG == true && bScanELP2 == true))
                    {
                        mAuto.iStep = 5110;
                    }
                    else
                    {
                        mAuto.iStep = 5106;
                    }
                    break;
                case 5106:
                    // This sends Scan_1 to its holder position and Scan_2 to the exchange
                    // position. The gap 5106 + 1 = 5107 leads to the check of the result.
                    if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 1, false))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5107:
                    ServoStatus mScanStatus5 = new ServoStatus();
                    ServoStatus mScanStatus6 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mScanStatus5);
                    mMac.GetServoStatus("Scan_2", ref mScanStatus6);
                    bScanORG = mScanStatus5.ORG;
                    bScanELP = mScanStatus5.ELP;
                    bScanORG2 = mScanStatus6.ORG;
                    bScanELP2 = mScanStatus6.ELP;
                    // After the move the expected sensors must be on. If not, the sequence stops
                    // here with an alarm instead of retrying the move.
                    if ((bScanORG == true && bScanELP2 == true))
                    {
                        mAuto.iStep = 5110;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;

                case 5110:
                    // The targets are fixed, whatever the current positions are: Z1 back and front
                    // to inspection, and Z2 back and front to return. This is the layout step 20
                    // starts from.
                    List<string> sMoveList2 = new List<string>();
                    sMoveList2.Add("BackPP_Z1_InspPos");
                    sMoveList2.Add("FrontPP_Z1_InspPos");
                    sMoveList2.Add("BackPP_Z2_ReturnPos");
                    sMoveList2.Add("FrontPP_Z2_ReturnPos");

                    // The gap 5110 + 10 = 5120.
                    if (!mMac.SubAutoMultiMotion(ref mAuto, sMoveList2, 10))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5120:
                    // Both homing branches end here and join the PP cycle at step 20.
                    mAuto.iStep = 20;
                    break;
                case 5500://確認所有Z軸是否都出來了
                    bIsPPZ1BackInsp = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bIsPPZ1BackReturn = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bIsPPZ1BackGet = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bIsPPZ1FrontInsp = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bIsPPZ1FrontReturn = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bIsPPZ2BackInsp = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bIsPPZ2BackReturn = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bIsPPZ2BackGet = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bIsPPZ2FrontInsp = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bIsPPZ2FrontReturn = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Two Z axes of the same side on the same sensor means both claim one
                    // position, so that is treated as a mechanical clash. Example: back Z1 and
                    // back Z2 both reporting the get position raises the alarm before any move.
                    if (bIsPPZ1BackInsp == true && bIsPPZ2BackInsp == true || bIsPPZ1BackReturn == true && bIsPPZ2BackReturn == true || bIsPPZ1BackGet == true && bIsPPZ2BackGet == true || bIsPPZ1FrontInsp == true && bIsPPZ2FrontInsp == true || bIsPPZ1FrontReturn == true && bIsPPZ2FrontReturn == true)
                    {
                        mMac.ShowAlarm("機構干涉，請檢察機構與IO位置", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    else
                    {
                        // This is the same back and front split rule that 5100 uses, applied only
                        // after no clash was found.
                        bCheckPPZ1Good = ((bIsPPZ1BackReturn == true && bIsPPZ2BackInsp == true) || (bIsPPZ1BackInsp == true && bIsPPZ2BackReturn == true));
                        bCheckPPZ2Good = ((bIsPPZ1FrontReturn == true && bIsPPZ2FrontInsp == true) || (bIsPPZ1FrontInsp == true && bIsPPZ2FrontReturn == true));
                        if ((bCheckPPZ1Good == true) && (bCheckPPZ2Good == true))
                        {
                            mAuto.iStep = 5510;
                        }
                        else
                        {
                            mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;
                case 5510://判斷PP Z1要移哪裡
                    bIsPPZ1BackInsp = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bIsPPZ1BackReturn = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bIsPPZ1BackGet = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bIsPPZ1FrontInsp = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bIsPPZ1FrontReturn = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bIsPPZ2BackInsp = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bIsPPZ2BackReturn = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bIsPPZ2BackGet = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bIsPPZ2FrontInsp = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bIsPPZ2FrontReturn = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // The list is built the same way as in 5101. Each axis is re-commanded to the
                    // sensor position it reports, with return checked before inspection.
                    if (sScanPPZMove.Count != 0)
                    {
                        sScanPPZMove.Clear();
                    }
                    if (bIsPPZ1BackReturn == true)
                    {
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    }
                    else if (bIsPPZ1BackInsp == true)
                    {
                        sScanPPZMove.Add("BackPP_Z1_InspPos");
                    }

                    if (bIsPPZ1FrontReturn == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    }
                    else if (bIsPPZ1FrontInsp == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");
                    }

                    if (bIsPPZ2BackReturn == true)
                    {
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    }
                    else if (bIsPPZ2BackInsp == true)
                    {
                        sScanPPZMove.Add("BackPP_Z2_InspPos");
                    }

                    if (bIsPPZ2FrontReturn == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    }
                    else if (bIsPPZ2FrontInsp == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");
                    }

                    mAuto.iStep = 5511;
                    break;
                case 5511:
                    // The gap 5511 + 9 = 5520.
                    if (!mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 9))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5520:
                    // Unlike the 5100 branch, this branch always commands the Scan move. Both axes
                    // start on the same kind of sensor here, so at least one of them has to move.
                    // The gap 5520 + 5 = 5525.
                    if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5, false))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5525:
                    ServoStatus mScanStatus51 = new ServoStatus();
                    ServoStatus mScanStatus61 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mScanStatus51);
                    mMac.GetServoStatus("Scan_2", ref mScanStatus61);
                    bScanORG = mScanStatus51.ORG;
                    bScanELP = mScanStatus51.ELP;
                    bScanORG2 = mScanStatus61.ORG;
                    bScanELP2 = mScanStatus61.ELP;
                    // This check has the same rule as 5107: only Scan_1 ORG with Scan_2 ELP lets
                    // the sequence continue.
                    if ((bScanORG == true && bScanELP2 == true))
                    {
                        mAuto.iStep = 5530;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5530:
                    // This sets the same fixed Z layout as 5110, so both branches hand over the
                    // same state at step 20.
                    List<string> sMoveList3 = new List<string>();
                    sMoveList3.Add("BackPP_Z1_InspPos");
                    sMoveList3.Add("FrontPP_Z1_InspPos");
                    sMoveList3.Add("BackPP_Z2_ReturnPos");
                    sMoveList3.Add("FrontPP_Z2_ReturnPos");

                    // The gap 5530 + 10 = 5540.
                    if (!mMac.SubAutoMultiMotion(ref mAuto, sMoveList3, 10))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5540:
                    mAuto.iStep = 20;
                    break;
                case 9999:
                    // Nothing changes iStep here, so the step stays 9999. Clearing
                    // bThingsToScan1BackStageRun is how the end of the sequence is marked.
                    bThingsToScan1BackStageRun = false;
                    ButtonChangeColor(btn_manualthingstoscan1back.Name, false);
                    // ClearCheckInputIO is called only at the end, after the button highlight is
                    // reset.
                    mMac.ClearCheckInputIO();
                    break;
            }

            // The comparison runs after the switch, so step changes made inside the motion helpers
            // are logged too. A step repeated across calls is logged once.
            if (nRecordThingsToScan1BackStageRunStep != mAuto.iStep)
            {
                nRecordThingsToScan1BackStageRunStep = mAuto.iStep;
                mMac.SaveAutoLog("ThingsToScan1BackStageRun, Step = " + mAuto.iStep);
            }

            // A return of -1 means no motion error in this pass, whether the step advanced, waited
            // or raised an alarm.
            return -1;
        }
        #endregion

        #region 兩個scan軸去換親檢板回來後，兩個後折PP Z軸移回檢測位
        /// <summary>
        /// Step machine for Scan#2. It runs the same homing branch as the Scan#1 method, then swaps
        /// the Scan axes and the Z roles at steps 20–40 before cycling back PP #2. It returns -1
        /// normally and mAuto.iError when a motion helper fails.
        /// </summary>
        int ThingsToScan2BackStageRun(ref AutoRunData mAuto)
        {
            // This is the tolerance for the interlock at step 20, and the comparison is strict.
            // Example: a taught point of 100.0 and a reading of 101.5 give 1.5, which passes. A
            // reading of 102.0 gives exactly 2.0, which fails.
            double dSafetyPos = 2.0;
            bool bScanORG;
            bool bScanELP;
            bool bScanORG2;
            bool bScanELP2;
            bool bIsPPZ1BackInsp;
            bool bIsPPZ1BackReturn;
            bool bIsPPZ1BackGet;
            bool bIsPPZ1FrontInsp;
            bool bIsPPZ1FrontReturn;
            bool bIsPPZ2BackInsp;
            bool bIsPPZ2BackReturn;
            bool bIsPPZ2BackGet;
            bool bIsPPZ2FrontInsp;
            bool bIsPPZ2FrontReturn;
            ServoStatus mServoStatus;
            ServoStatus mServoStatus2;
            bool bCheckPPZ1Good;
            bool bCheckPPZ2Good;
            // The steps from 5000 to 5540 match the Scan#1 method case for case and end at step
            // 20. Only steps 20–100 and the flag and button used at start and end differ.
            switch (mAuto.iStep)
            {
                case 0: //起始點
                    // This is the Scan#2 button, which step 9999 resets.
                    ButtonChangeColor(btn_manualthingstoscan2back.Name, true);
                    mAuto.iStep = 5000;
                    break;
                case 20:
                    // Before swapping the stages, each Z axis must show both its IO bit on and its
                    // coordinate within dSafetyPos of the taught point. Either check failing
                    // alarms, so a sensor alone cannot clear the interlock.
                    if (mMac.GetInIO("BackPP_Z1_InspPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < dSafetyPos
                        && mMac.GetInIO("FrontPP_Z1_InspPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < dSafetyPos
                        && mMac.GetInIO("BackPP_Z2_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < dSafetyPos
                        && mMac.GetInIO("FrontPP_Z2_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < dSafetyPos)
                    {
                        mAuto.iStep = 30;
                    }
                    else
                    {
                        // Step 20 holds until all eight conditions pass. The alarm repeats on each
                        // call until then.
                        mMac.ShowAlarm("Scan#1 PP Z軸不再檢測位、Scan#2 PP Z軸不再回程位，兩Scan軸無法交換。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 30://Scan#1 移到交接位 , Scan#2 移到Holder位
                    // This is the reverse of step 5106: Scan_2 goes to its holder position and
                    // Scan_1 to the exchange position. The gap 30 + 5 = 35.
                    if (!mMac.SubAuto2Motion(ref mAuto, "Scan_2_InHolderPos", "Scan_1_ExChangePos", 5, false))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 35://Scan#1 移到交接位 , Scan#2 移到Holder位
                    mServoStatus = new ServoStatus();
                    mServoStatus2 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mServoStatus);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus2);
                    bScanORG = mServoStatus.ORG;
                    bScanELP = mServoStatus.ELP;
                    bScanORG2 = mServoStatus2.ORG;
                    bScanELP2 = mServoStatus2.ELP;
                    // The expected sensors are now swapped compared with the homing branch: Scan_1
                    // ELP and Scan_2 ORG.
                    if (bScanELP == true && bScanORG2 == true)
                    {
                        mAuto.iStep = 40;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 交接位時，正極限Sensor ON；Scan#2 Holder位時，原點Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 40://Scan#1 PP Z軸移到回程位 Scan#2 PP移到交接位
                    // The Z roles swap as well, Z2 to inspection and Z1 to return. This mirrors
                    // the layout that step 20 checked.
                    List<string> sMoveList2 = new List<string>();
                    
                    sMoveList2.Add("BackPP_Z2_InspPos");
                    sMoveList2.Add("FrontPP_Z2_InspPos");
                    sMoveList2.Add("BackPP_Z1_ReturnPos");
                    sMoveList2.Add("FrontPP_Z1_ReturnPos");
                    // The gap 40 + 10 = 50.
                    if (!mMac.SubAutoMultiMotion(ref mAuto, sMoveList2, 10))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 50://Scan#2 移動後折PP Z軸到交接位
                    // The cycle runs on BackPP_Z2 here. The Scan#1 method uses BackPP_Z1 for the
                    // same steps.
                    if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_GetPos", 10))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 60://後折PP#2真空吸放打開
                    // Index 1 matches CheckBackVaccum(1) at step 80.
                    BackVaccum(1, false);
                    mAuto.iStep = 70;
                    break;
                case 70://後折PP#2真空吸放打開延遲
                    // The delay uses the same time setup as Scan#1. The gap 70 + 10 = 80.
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10);
                    break;
                case 80://後折PP#2真空檢測
                    // On failure the step stays at 80 and the check repeats on the next call.
                    if (CheckBackVaccum(1) == false)
                    {
                        mMac.ShowAlarm("背檢Scan#2 PP真空異常", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    else
                    {
                        mAuto.iStep = 90;
                    }
                    break;
                case 90://後折PP#2 Z軸移OUT
                    // The gap 90 + 10 = 100 leads to the end step.
                    if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_InspPos", 10))
                    {
                        return mAuto.iError;
                    }
                    break;

                case 100://結束

                    // From here the cleanup at 9999 clears the Scan#2 flag instead of the Scan#1
                    // flag.
                    mAuto.iStep = 9999;

                    break;

                case 5000:
                    ServoStatus mScanStatus = new ServoStatus();
                    ServoStatus mScanStatus2 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mScanStatus);
                    mMac.GetServoStatus("Scan_2", ref mScanStatus2);
                    bScanORG = mScanStatus.ORG;
                    bScanELP = mScanStatus.ELP;
                    bScanORG2 = mScanStatus2.ORG;
                    bScanELP2 = mScanStatus2.ELP;
                    // The routing is the same as in the Scan#1 method: same kind of sensor on both
                    // axes goes to 5500, opposite kinds go to 5100, anything else alarms.
                    if ((bScanORG == true && bScanORG2 == true) || (bScanELP == true && bScanELP2 == true))
                    {
                        mAuto.iStep = 5500;
                    }
                    else if ((bScanORG == true && bScanELP2 == true) || (bScanELP == true && bScanORG2 == true))
                    {
                        mAuto.iStep = 5100;
                    }
                    else
                    {
                        mMac.ShowAlarm("兩Scan軸位置無法由IO確認，請重新回原點", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5100://確認循環PP 是否在所有所有檢測位上
                    bIsPPZ1BackInsp = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bIsPPZ1BackReturn = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bIsPPZ1BackGet = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bIsPPZ1FrontInsp = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bIsPPZ1FrontReturn = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bIsPPZ2BackInsp = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bIsPPZ2BackReturn = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bIsPPZ2BackGet = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bIsPPZ2FrontInsp = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bIsPPZ2FrontReturn = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
                    // This is the same back and front split rule as in the Scan#1 method.
                    if (((bIsPPZ1BackReturn == true && bIsPPZ2BackInsp == true) || (bIsPPZ1BackInsp == true && bIsPPZ2BackReturn == true)) && ((bIsPPZ1FrontReturn == true && bIsPPZ2FrontInsp == true) || (bIsPPZ1FrontInsp == true && bIsPPZ2FrontReturn == true)))
                    {
                        mAuto.iStep = 5101;
                    }
                    else
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5101://判斷PP Z1要移哪裡
                    bIsPPZ1BackInsp = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bIsPPZ1BackReturn = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bIsPPZ1BackGet = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bIsPPZ1FrontInsp = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bIsPPZ1FrontReturn = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bIsPPZ2BackInsp = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bIsPPZ2BackReturn = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bIsPPZ2BackGet = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bIsPPZ2FrontInsp = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bIsPPZ2FrontReturn = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // The same shared sScanPPZMove field is rebuilt here, overwriting whatever the
                    // Scan#1 method left in it.
                    if (sScanPPZMove.Count != 0)
                    {
                        sScanPPZMove.Clear();
                    }
                    if (bIsPPZ1BackReturn == true)
                    {
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    }
                    else if (bIsPPZ1BackInsp == true)
                    {
                        sScanPPZMove.Add("BackPP_Z1_InspPos");
                    }

                    if (bIsPPZ1FrontReturn == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    }
                    else if (bIsPPZ1FrontInsp == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");
                    }

                    if (bIsPPZ2BackReturn == true)
                    {
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    }
                    else if (bIsPPZ2BackInsp == true)
                    {
                        sScanPPZMove.Add("BackPP_Z2_InspPos");
                    }

                    if (bIsPPZ2FrontReturn == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    }
                    else if (bIsPPZ2FrontInsp == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");
                    }

                    mAuto.iStep = 5102;
                    break;
                case 5102:
                    // The gap 5102 + 3 = 5105.
                    if (!mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 3))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5105:
                    ServoStatus mScanStatus3 = new ServoStatus();
                    ServoStatus mScanStatus4 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mScanStatus3);
                    mMac.GetServoStatus("Scan_2", ref mScanStatus4);
                    bScanORG = mScanStatus3.ORG;
                    bScanELP = mScanStatus3.ELP;
                    bScanORG2 = mScanStatus4.ORG;
                    bScanELP2 = mScanStatus4.ELP;
                    // Only Scan_1 ORG with Scan_2 ELP skips the Scan move at 5106.
                    if ((bScanORG == true && bScanELP2 == true))
                    {
                        mAuto.iStep = 5110;
                    }
                    else
                    {
                        mAuto.iStep = 5106;
                    }
                    break;
                case 5106:
                    // The gap 5106 + 1 = 5107.
                    if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 1, false))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5107:
                    ServoStatus mScanStatus5 = new ServoStatus();
                    ServoStatus mScanStatus6 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mScanStatus5);
                    mMac.GetServoStatus("Scan_2", ref mScanStatus6);
                    bScanORG = mScanStatus5.ORG;
                    bScanELP = mScanStatus5.ELP;
                    bScanORG2 = mScanStatus6.ORG;
                    bScanELP2 = mScanStatus6.ELP;
                    if ((bScanORG == true && bScanELP2 == true))
                    {
                        mAuto.iStep = 5110;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;

                case 5110:
                    // These are the fixed targets that step 20 then checks against the taught
                    // positions.
                    List<string> sMoveList3 = new List<string>();
                    sMoveList3.Add("BackPP_Z1_InspPos");
                    sMoveList3.Add("FrontPP_Z1_InspPos");
                    sMoveList3.Add("BackPP_Z2_ReturnPos");
                    sMoveList3.Add("FrontPP_Z2_ReturnPos");

                    if (!mMac.SubAutoMultiMotion(ref mAuto, sMoveList3, 10))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5120:
                    // The homing branch ends here and the swap interlock at step 20 runs next.
                    mAuto.iStep = 20;
                    break;
                case 5500://確認所有Z軸是否都出來了
                    bIsPPZ1BackInsp = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bIsPPZ1BackReturn = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bIsPPZ1BackGet = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bIsPPZ1FrontInsp = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bIsPPZ1FrontReturn = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bIsPPZ2BackInsp = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bIsPPZ2BackReturn = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bIsPPZ2BackGet = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bIsPPZ2FrontInsp = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bIsPPZ2FrontReturn = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Any same-side pair of Z axes on one sensor raises the clash alarm before any
                    // motion.
                    if (bIsPPZ1BackInsp == true && bIsPPZ2BackInsp == true || bIsPPZ1BackReturn == true && bIsPPZ2BackReturn == true || bIsPPZ1BackGet == true && bIsPPZ2BackGet == true || bIsPPZ1FrontInsp == true && bIsPPZ2FrontInsp == true || bIsPPZ1FrontReturn == true && bIsPPZ2FrontReturn == true)
                    {
                        mMac.ShowAlarm("機構干涉，請檢察機構與IO位置", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    else
                    {
                        // The split rule is applied only after the clash check has passed.
                        bCheckPPZ1Good = ((bIsPPZ1BackReturn == true && bIsPPZ2BackInsp == true) || (bIsPPZ1BackInsp == true && bIsPPZ2BackReturn == true));
                        bCheckPPZ2Good = ((bIsPPZ1FrontReturn == true && bIsPPZ2FrontInsp == true) || (bIsPPZ1FrontInsp == true && bIsPPZ2FrontReturn == true));
                        if ((bCheckPPZ1Good == true) && (bCheckPPZ2Good == true))
                        {
                            mAuto.iStep = 5510;
                        }
                        else
                        {
                            mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;
                case 5510://判斷PP Z1要移哪裡
                    bIsPPZ1BackInsp = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bIsPPZ1BackReturn = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bIsPPZ1BackGet = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bIsPPZ1FrontInsp = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bIsPPZ1FrontReturn = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bIsPPZ2BackInsp = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bIsPPZ2BackReturn = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bIsPPZ2BackGet = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bIsPPZ2FrontInsp = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bIsPPZ2FrontReturn = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Each axis is re-commanded to the sensor position it reports, with return
                    // checked before inspection.
                    if (sScanPPZMove.Count != 0)
                    {
                        sScanPPZMove.Clear();
                    }
                    if (bIsPPZ1BackReturn == true)
                    {
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    }
                    else if (bIsPPZ1BackInsp == true)
                    {
                        sScanPPZMove.Add("BackPP_Z1_InspPos");
                    }

                    if (bIsPPZ1FrontReturn == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    }
                    else if (bIsPPZ1FrontInsp == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");
                    }

                    if (bIsPPZ2BackReturn == true)
                    {
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    }
                    else if (bIsPPZ2BackInsp == true)
                    {
                        sScanPPZMove.Add("BackPP_Z2_InspPos");
                    }

                    if (bIsPPZ2FrontReturn == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    }
                    else if (bIsPPZ2FrontInsp == true)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");
                    }

                    mAuto.iStep = 5511;
                    break;
                case 5511:
                    // The gap 5511 + 9 = 5520.
                    if (!mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 9))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5520:
                    // The Scan move is always commanded on this branch. The gap 5520 + 5 = 5525.
                    if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5, false))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5525:
                    ServoStatus mScanStatus51 = new ServoStatus();
                    ServoStatus mScanStatus61 = new ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref mScanStatus51);
                    mMac.GetServoStatus("Scan_2", ref mScanStatus61);
                    bScanORG = mScanStatus51.ORG;
                    bScanELP = mScanStatus51.ELP;
                    bScanORG2 = mScanStatus61.ORG;
                    bScanELP2 = mScanStatus61.ELP;
                    // Only Scan_1 ORG with Scan_2 ELP continues to 5530.
                    if ((bScanORG == true && bScanELP2 == true))
                    {
                        mAuto.iStep = 5530;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5530:
                    // This is the same fixed Z layout as 5110, which leads into the interlock at
                    // step 20.
                    List<string> sMoveList4 = new List<string>();
                    sMoveList4.Add("BackPP_Z1_InspPos");
                    sMoveList4.Add("FrontPP_Z1_InspPos");
                    sMoveList4.Add("BackPP_Z2_ReturnPos");
                    sMoveList4.Add("FrontPP_Z2_ReturnPos");

                    if (!mMac.SubAutoMultiMotion(ref mAuto, sMoveList4, 10))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 5540:
                    // Both branches rejoin at the interlock at step 20.
                    mAuto.iStep = 20;
                    break;
                case 9999:
                    // The step stays 9999, and clearing bThingsToScan2BackStageRun marks the
                    // sequence as finished.
                    bThingsToScan2BackStageRun = false;
                    ButtonChangeColor(btn_manualthingstoscan2back.Name, false);
                    mMac.ClearCheckInputIO();
                    break;
            }

            // The log uses its own recorded-step field, separate from the Scan#1 method, so the
            // two logs do not mask each other's changes.
            if (nRecordThingsToScan2BackStageRunStep != mAuto.iStep)
            {
                nRecordThingsToScan2BackStageRunStep = mAuto.iStep;
                mMac.SaveAutoLog("ThingsToScan2BackStageRun, Step = " + mAuto.iStep);
            }

            // A return of -1 means no motion error in this call.
            return -1;
        }
        #endregion
    }
}
