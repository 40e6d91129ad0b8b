/*
 * Drives the input holder through one step of a polled state machine per call. mAuto.iStep selects
 * the block to run, and each block sets the next step. Waits work by returning and re-checking on
 * a later call against a timeout measured from mAuto.dTime. From step 10 the flow branches on
 * whether a tray sits on the holder: with one it raises the holder (20-60), waits for the shared
 * bInHolderReadyForGet flag to be cleared, then lowers it (70-110); without one it fetches a tray
 * from the input buffer (1000-1170), or first recentres X (2000-2040), both rejoining at step 20.
 * In manual mode a pass runs only after mAuto.bSingle is set under Lock_ManualStart and ends back
 * at step 0.
 */
using System;
using System.Windows.Forms;
using CPC;
using zMachine;

namespace telveLor

{
    public partial class telveLor : Form
    {
        /// <summary>
        /// Returns -4 once mAuto.bStop is set, the helper's mAuto.iError when a sub-motion or
        /// sub-IO call returns false, and -1 otherwise. bHasTray false is a dry run without trays:
        /// tray sensors are treated as satisfied and some sensor waits are skipped.
        /// </summary>
        private int Holder_InStepFlow(ref AutoRunData mAuto, bool bAutoRun, bool bHasTray)
        {
            // Checked before any step, so a stop takes effect without touching any output.
            if (mAuto.bStop)
                return -4;

            bool bFlag = false;
            bool bTrayOK = false, bHasBuffer = false;
            // Index into mAutoRun of the following flow; several stop paths set bSetStop on that
            // entry so the downstream flow halts too.
            int nNext = mAuto.iNext;
            if (mAuto.iStep == 0) //初始化
            {
                // In auto mode the cycle starts at once; in manual mode step 0 is polled until a
                // single-step request arrives.
                if (bAutoRun)
                    mAuto.iStep = 10;
                else
                {
                    bool bSingle = false;
                    // bSingle is shared with the manual-start side, so it is read under the same
                    // lock that guards its reset at the end of a single pass.
                    lock (Lock_ManualStart)
                    {
                        bSingle = mAuto.bSingle;
                    }

                    if (bSingle)
                    {
                        mAuto.iStep = 10;
                        ButtonChangeColor(SingleStep_Holder_InStep.Name, true);
                    }
                }
            }
            else if (mAuto.iStep == 10) //查看是否要退Holder回去
            {
                // The X position is compared with the base-centre value below; a gap under 1 unit
                // counts as centred.
                double fX = mMac.GetMotionCoordiance("InHolderX");
                double fBaseCenter = mMac.GetMechanism("InHolderX_BaseCenter");

                // TraySizeY and fInHolderYSize are both halved, so this is simply TraySizeY >
                // fInHolderYSize. With the default of 660, a TraySizeY of 700 gives true and a
                // TraySizeY of 600 gives false.
                bHasBuffer = ((mMac.GetMechanism("TraySizeY") / 2) > (fInHolderYSize / 2));
                // Both tray sensors must see the tray when the tray is longer than the holder or
                // single-tray input is off; otherwise a short single tray only needs to cover
                // sensor 1.
                bTrayOK = false;
                if (bHasBuffer || !mMac.GetUIBool("SingleTrayIn"))
                {
                    bTrayOK = mMac.GetInIO("InHolder-HasTray-1") && mMac.GetInIO("InHolder-HasTray-2");
                }
                else
                {
                    bTrayOK = mMac.GetInIO("InHolder-HasTray-1");
                }
                // Dry run: treat the holder as loaded so the raise and lower cycle still runs.
                if (!bHasTray) bTrayOK = true;

                // A present, centred tray (for example X 100.4 against a centre of 100.0, gap 0.4)
                // goes straight to raising; a gap of 1 or more first recentres through 2000; no
                // tray goes to fetch one from the buffer at 1000.
                if (bTrayOK)
                {
                    if (Math.Abs(fX - fBaseCenter) < 1)
                        mAuto.iStep = 20;
                    else
                        mAuto.iStep = 2000;//生產站退出
                }
                else
                    mAuto.iStep = 1000;//Holder退出


            }
            else if (mAuto.iStep == 20) //沒料上升 
            {
                mMac.SetIOStatus("InHolderZ-Up", true);
                mAuto.iStep = 30;
                // The start time lets step 30 time out the raise.
                mAuto.dTime = Environment.TickCount;
            }
            else if (mAuto.iStep == 30) //沒料 等待上升到位
            {
                // Either the tray-position sensor or the up sensor ends the wait. TickCount counts
                // milliseconds, so the alarm comes after 1000000 ms, while a dry run moves on
                // after just over 10 ms without either sensor.
                if ((mMac.GetInIO("InHolder-HasTrayPos-Sensor") || mMac.GetInIO("InHolder-UpPos-Sensor")))
                {
                    mAuto.iStep = 40;
                }
                else if ((Environment.TickCount - mAuto.dTime) > 1000000)
                {
                    mMac.ShowAlarm("進料Holder上升異常", MESSAGETYPE.ERROR, true, false);
                    // The step is left unchanged on an alarm, so this same check runs again on
                    // each later call while the condition holds.
                    mMac.bEMGStatue = true;
                }
                else if (!bHasTray && (Environment.TickCount - mAuto.dTime) > 10)
                {
                    mAuto.iStep = 40;
                }

            }
            else if (mAuto.iStep == 40) //關上升訊號
            {
                // The up output is switched off once the wait ends, before step 50 confirms the
                // position.
                mMac.SetIOStatus("InHolderZ-Up", false);
                mAuto.iStep = 50;
            }
            else if (mAuto.iStep == 50) //已上升到位
            {
                // With a tray expected, step 50 waits here until the tray-position sensor is on.
                // The up sensor on while that sensor is still off is treated as a sensor error.
                // Dry runs skip the check.
                if (!mMac.GetInIO("InHolder-HasTrayPos-Sensor") && bHasTray)
                {
                    if (mMac.GetInIO("InHolder-UpPos-Sensor"))
                    {
                        mMac.ShowAlarm("進料Holder達上位，但在席有料，Sensor異常", MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                }
                else
                    mAuto.iStep = 60;

            }
            else if (mAuto.iStep == 60) //已上升到位
            {
                // Tells the consumer that the holder is up with a tray; step 70 waits for this
                // flag to be cleared elsewhere before lowering.
                bInHolderReadyForGet = true;
                if (bAutoRun)
                    mAuto.iStep = 70;
                else
                {

                    ButtonChangeColor(SingleStep_Holder_InStep.Name, false);

                    // Ends a manual pass: the request is cleared under the lock so the next pass
                    // needs a new one, and step 0 is resumed.
                    lock (Lock_ManualStart)
                    {
                        if (mAuto.bSingle)
                        {
                            mAuto.bSingle = false;
                        }
                    }

                    mAuto.iStep = 0;
                    mMac.ClearCheckInputIO();
                }
            }
            else if (mAuto.iStep == 70) //撿查生產站料是否有拿走
            {
                // While the flag stays set, a finish request (mMac.bFinish) stops UI inspection,
                // this flow and the next flow instead of lowering.
                if (!bInHolderReadyForGet)
                    mAuto.iStep = 80;
                else if (mMac.bFinish)
                {
                    bUIInspectStop = true;
                    mAuto.bStop = true;
                    mAutoRun[nNext].bSetStop = true;
                }
            }
            else if (mAuto.iStep == 80) //進料Holder下降
            {
                mMac.SetIOStatus("InHolderZ-Down", true);
                mAuto.iStep = 90;
                mAuto.dTime = Environment.TickCount;
            }
            else if (mAuto.iStep == 90) //等下降到位
            {
                // Lowering counts as done when the tray has left the tray-position sensor or the
                // low sensor is on; the timeout is 10000 ms.
                if ((!mMac.GetInIO("InHolder-HasTrayPos-Sensor") || mMac.GetInIO("InHolder-LowPos-Sensor")))
                {
                    mAuto.iStep = 100;
                }
                else if ((Environment.TickCount - mAuto.dTime) > 10000)
                {
                    mMac.ShowAlarm("進料Holder下降異常", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }

            }
            else if (mAuto.iStep == 100) //關下降訊號
            {
                mMac.SetIOStatus("InHolderZ-Down", false);
                mAuto.iStep = 110;
            }
            else if (mAuto.iStep == 110) //已下降到位
            {
                // The cycle continues only with the tray-position sensor clear. The low sensor on
                // while it is still on is a sensor error; with neither sensor on, the step waits.
                if (!mMac.GetInIO("InHolder-HasTrayPos-Sensor"))
                {
                    if (bAutoRun)
                    {
                        // Dry runs loop straight back to raising and count cycles. With
                        // NoTrayRunTimes 3, the third pass makes nNoTrayRunCount 3, and 3 <= 3
                        // stops both flows. nNoTrayRunCount is not reset in this method.
                        if (!bHasTray)
                        {
                            mAuto.iStep = 20;
                            nNoTrayRunCount++;
                            if (mMac.GetUIInt("NoTrayRunTimes") <= nNoTrayRunCount)
                            {
                                mAuto.bStop = true;
                                mAutoRun[nNext].bSetStop = true;
                            }
                        }
                        else
                            mAuto.iStep = 10;
                    }
                    else
                        mAuto.iStep = 0;

                    if (!bAutoRun)
                    {
                        ButtonChangeColor(SingleStep_Holder_InStep.Name, false);
                        lock (Lock_ManualStart)
                        {
                            if (mAuto.bSingle)
                            {
                                mAuto.bSingle = false;
                            }
                        }

                        mMac.ClearCheckInputIO();
                    }
                }
                else if (mMac.GetInIO("InHolder-LowPos-Sensor"))
                {
                    mMac.ShowAlarm("進料Holder達下位，但偵料Sensor有料，Sensor異常", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }

            }
            else if (mAuto.iStep == 1000) //InX到基準位置上，如果有料
            {
                // Uses the same length and single-tray rule as step 10, applied to the buffer
                // sensors, to decide whether a tray is waiting to be fetched.
                bHasBuffer = ((mMac.GetMechanism("TraySizeY") / 2) > (fInHolderYSize / 2));
                bTrayOK = false;
                if (bHasBuffer || !mMac.GetUIBool("SingleTrayIn"))
                {
                    bTrayOK = mMac.GetInIO("InBuffer-HasTray-1") && mMac.GetInIO("InBuffer-HasTray-2");
                }
                else
                {
                    bTrayOK = mMac.GetInIO("InBuffer-HasTray-1");
                }
                if (bTrayOK)
                    mAuto.iStep = 1030;
                else
                {
                    // If the operator is not to be asked, the downstream flow is stopped now; the
                    // holder is still lowered before step 1010 stops this flow.
                    if (!mMac.GetUIBool("NoThingsAskUserPut"))
                    {
                        mAutoRun[nNext].bSetStop = true;
                    }
                    mAuto.iStep = 1001;
                }

            }
            else if (mAuto.iStep == 1001) //開下降訊號
            {
                mMac.SetIOStatus("InHolderZ-Down", true);
                mAuto.iStep = 1002;
                mAuto.dTime = Environment.TickCount;
            }
            else if (mAuto.iStep == 1002) //等下降到位
            {
                // The timeout here is 100000 ms, longer than the 10000 ms used in steps 90, 1140
                // and 2020.
                if (mMac.GetInIO("InHolder-LowPos-Sensor"))
                    mAuto.iStep = 1003;
                else if ((Environment.TickCount - mAuto.dTime) > 100000)
                {
                    mMac.ShowAlarm("進料Holder下降異常", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }

            }
            else if (mAuto.iStep == 1003) //關下降訊號
            {
                mMac.SetIOStatus("InHolderZ-Down", false);
                mAuto.iStep = 1010;
            }
            else if (mAuto.iStep == 1010) //達下位
            {
                // With asking enabled the operator is prompted. Otherwise a manual pass ends with
                // an alarm and back at step 0, and auto mode stops both flows.
                if (mMac.GetUIBool("NoThingsAskUserPut"))
                    mAuto.iStep = 1020;
                else
                {
                    if (!bAutoRun)
                    {
                        ButtonChangeColor(SingleStep_Holder_InStep.Name, false);
                        lock (Lock_ManualStart)
                        {
                            if (mAuto.bSingle)
                            {
                                mAuto.bSingle = false;
                            }
                        }

                        mMac.ShowAlarm("進料Buffer區無料，單步流程停止。", MESSAGETYPE.ERROR, true, false);
                        mAuto.iStep = 0;
                        mMac.ClearCheckInputIO();
                    }
                    else
                    {
                        mAuto.bStop = true;
                        mAutoRun[nNext].bSetStop = true;
                    }
                }
            }
            else if (mAuto.iStep == 1020) //詢問是否放料
            {
                // Flag 22 index 1 is raised to prompt the operator; step 1021 then polls for the
                // answer.
                mMac.SendFlag(22, 1);
                mAuto.iStep = 1021;
            }
            else if (mAuto.iStep == 1021) //收詢問結果
            {
                // Nothing changes until CheckFlag(8, 0) reads true. Then CheckFlag(8, 1) true
                // re-checks the buffer from step 1000, and false stops this flow and the next one.
                mMac.CheckFlag(8, 0, ref bFlag);
                if (bFlag)
                {
                    mMac.CheckFlag(8, 1, ref bFlag);
                    if (bFlag)
                        mAuto.iStep = 1000;
                    else
                    {
                        mAuto.bStop = true;
                        mAutoRun[nNext].bSetStop = true;
                    }
                }
            }
            else if (mAuto.iStep == 1030) //取料動作：開Input Baffle
            {
                // Nothing in this method sets step 1040, so leaving 1030 depends on SubAutoIO,
                // which receives mAuto by ref; a false result hands mAuto.iError back to the
                // caller.
                if (mMac.SubAutoIO(ref mAuto, "InBufferBaffle_On", false, true, 10))
                    return -1;
                else
                    return mAuto.iError;
            }
            else if (mAuto.iStep == 1040) //Buffer下降Baffle，放Mask
            {
                mMac.SetIOStatus("InHolderZ-Down", true);
                mAuto.iStep = 1050;
                mAuto.dTime = Environment.TickCount;
            }
            else if (mAuto.iStep == 1050) //等下降到位
            {
                if (mMac.GetInIO("InHolder-LowPos-Sensor"))
                    mAuto.iStep = 1060;
                else if ((Environment.TickCount - mAuto.dTime) > 100000)
                {
                    mMac.ShowAlarm("進料Holder下降異常", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }

            }
            else if (mAuto.iStep == 1060) //關下降訊號
            {
                mMac.SetIOStatus("InHolderZ-Down", false);
                mAuto.iStep = 1065;
            }
            else if (mAuto.iStep == 1065) //已下降到位
            {
                // A missing low sensor retries the lowering through steps 4000-4020, which add one
                // to nCheckInholderLowPosCount each time. Failures at counts 0 and 1 retry; the
                // third failure, at count 2, raises the alarm. Success resets the count.
                if (mMac.GetInIO("InHolder-LowPos-Sensor"))
                {
                    mAuto.iStep = 1070;
                    nCheckInholderLowPosCount = 0;
                }
                else
                {
                    if (nCheckInholderLowPosCount >= 2)
                    {
                        mMac.ShowAlarm("進料Holder牙插無法下降到下位，以重複執行" + nCheckInholderLowPosCount.ToString() + "次。請檢察IO狀態。", MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    else
                    {
                        mAuto.iStep = 4000;
                    }
                }
            }
            else if (mAuto.iStep == 1070) //InX回到生產站內
            {
                // As at step 1030, step 1080 is never set in this method; moving on depends on
                // SubAutoMotion.
                if (mMac.SubAutoMotion(ref mAuto, "InHolderX_GetPos", 10))
                    return -1;
                else
                    return mAuto.iError;
            }
            else if (mAuto.iStep == 1080) //Holder上升
            {
                mMac.SetIOStatus("InHolderZ-Up", true);
                mAuto.iStep = 1090;
                mAuto.dTime = Environment.TickCount;
            }
            else if (mAuto.iStep == 1090) //等上升到位
            {
                // This raise ends on the home-position sensor, not the up sensor used in step 30,
                // and times out after 20000 ms.
                if (mMac.GetInIO("InHolder-HomePos-Sensor"))
                    mAuto.iStep = 1100;
                else if ((Environment.TickCount - mAuto.dTime) > 20000)
                {
                    mMac.ShowAlarm("進料Holder上升異常", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }
            }
            else if (mAuto.iStep == 1100) //關上升訊號
            {
                mMac.SetIOStatus("InHolderZ-Up", false);
                mAuto.iStep = 1110;
            }
            else if (mAuto.iStep == 1110) //對料
            {
                // After the tray is carried in, the holder sensors must confirm it by the same
                // rule as step 10; a missing tray is an alarm rather than a retry.
                bHasBuffer = ((mMac.GetMechanism("TraySizeY") / 2) > (fInHolderYSize / 2));
                bTrayOK = false;
                if (bHasBuffer || !mMac.GetUIBool("SingleTrayIn"))
                {
                    bTrayOK = mMac.GetInIO("InHolder-HasTray-1") && mMac.GetInIO("InHolder-HasTray-2");
                }
                else
                {
                    bTrayOK = mMac.GetInIO("InHolder-HasTray-1");
                }
                if (!bHasTray) bTrayOK = true;

                if (bTrayOK)
                    mAuto.iStep = 1120;
                else
                {
                    mMac.ShowAlarm("InHolder在席沒有偵測到料", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }
            }
            else if (mAuto.iStep == 1120) //InX到基準位置上
            {
                // Recentres X on the base-centre value with a tolerance of 1f, matching the check
                // in step 10; step 1130 is reached only through this helper.
                if (mMac.SubAutoPosMotion(ref mAuto, "InHolderX", mMac.GetMechanism("InHolderX_BaseCenter"), true, false, 1f, 10))
                    return -1;
                else
                    return mAuto.iError;
            }
            else if (mAuto.iStep == 1130) //進料Holder下降
            {
                mMac.SetIOStatus("InHolderZ-Down", true);
                mAuto.iStep = 1140;
                mAuto.dTime = Environment.TickCount;
            }
            else if (mAuto.iStep == 1140) //等下降到位
            {
                if ((!mMac.GetInIO("InHolder-HasTrayPos-Sensor") || mMac.GetInIO("InHolder-LowPos-Sensor")))
                    mAuto.iStep = 1150;
                else if ((Environment.TickCount - mAuto.dTime) > 10000)
                {
                    mMac.ShowAlarm("進料Holder下降異常", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }

            }
            else if (mAuto.iStep == 1150) //關下降訊號
            {
                mMac.SetIOStatus("InHolderZ-Down", false);
                mAuto.iStep = 1160;
            }
            else if (mAuto.iStep == 1160) //等料進來
            {
                // Same helper as step 1030 but with the second argument true; step 1170 is reached
                // only through it.
                if (mMac.SubAutoIO(ref mAuto, "InBufferBaffle_On", true, true, 10))
                    return -1;
                else
                    return mAuto.iError;
            }
            else if (mAuto.iStep == 1170) //料進來擋板打開
            {
                // Rejoins the raise sequence with the new tray on the holder.
                mAuto.iStep = 20;
            }
            else if (mAuto.iStep == 2000) //上升前，移到取料位
            {
                // The tray is on the holder but X is off centre, so X is recentred before the
                // holder is lowered and then raised again from step 20.
                if (mMac.SubAutoPosMotion(ref mAuto, "InHolderX", mMac.GetMechanism("InHolderX_BaseCenter"), true, false, 1f, 10))
                    return -1;
                else
                    return mAuto.iError;
            }
            else if (mAuto.iStep == 2010) //與PC2進行入料收尾，進料Stage下降
            {
                mMac.SetIOStatus("InHolderZ-Down", true);
                mAuto.iStep = 2020;
                mAuto.dTime = Environment.TickCount;
            }
            else if (mAuto.iStep == 2020) //等下降到位
            {
                if ((!mMac.GetInIO("InHolder-HasTrayPos-Sensor") || mMac.GetInIO("InHolder-LowPos-Sensor")))
                {
                    mAuto.iStep = 2030;
                }
                else if ((Environment.TickCount - mAuto.dTime) > 10000)
                {
                    mMac.ShowAlarm("進料Holder下降異常", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }
            }
            else if (mAuto.iStep == 2030) //關下降訊號
            {
                mMac.SetIOStatus("InHolderZ-Down", false);
                mAuto.iStep = 2040;
            }
            else if (mAuto.iStep == 2040) //去20狀態
            {
                // Rejoins the normal raise at step 20.
                mAuto.iStep = 20;
            }
            else if (mAuto.iStep == 4000) //空出來的，下降到下位
            {
                // Retry path from step 1065: lower again, then step 4020 counts the attempt and
                // returns to 1065 for the check.
                mMac.SetIOStatus("InHolderZ-Down", true);
                mAuto.iStep = 4010;
                mAuto.dTime = Environment.TickCount;
            }
            else if (mAuto.iStep == 4010) //等下降到位
            {
                if (mMac.GetInIO("InHolder-LowPos-Sensor"))
                    mAuto.iStep = 4020;
                else if ((Environment.TickCount - mAuto.dTime) > 100000)
                {
                    mMac.ShowAlarm("進料Holder下降異常", MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                }

            }
            else if (mAuto.iStep == 4020) //關下降訊號
            {
                mMac.SetIOStatus("InHolderZ-Down", false);
                mAuto.iStep = 1065;
                nCheckInholderLowPosCount++;
            }

            // Steps that only wait, and step numbers not matched above, fall through to -1.
            return -1;
        }
    }
}
