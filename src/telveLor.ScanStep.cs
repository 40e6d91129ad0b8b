using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using CPC;

namespace telveLor
{
    public partial class telveLor : Form
    {

        /// <summary>
        /// Runs exactly one case per call, chosen by mAuto.iStep, so it only makes progress when it
        /// is called again and again. mAuto is passed by ref, so the step, wait, timer and error
        /// fields written here and by the mMac helpers carry over to the next call. bAutoRun
        /// selects the production path, bHasTray gates every vacuum command, and bProcess puts the
        /// capture handshake at 2000 in front of each holder slide.
        /// </summary>
        private int ScanStepFlow(ref CPC.AutoRunData mAuto, bool bAutoRun, bool bHasTray, bool bProcess)
        {
            #region 聲明區
            // A stopped runner does no work at all and returns -4, which differs from the -1
            // returned after any normal step. Steps 510 and 1010 set bStop but leave iStep where
            // it is, so their next call ends here.
            if (mAuto.bStop)
            {
                return -4;
            }


            // The holder and Z sensor flags are locals that are reset on every call. Each step
            // that uses them reads the servo status or inputs again in that same step, so nothing
            // is remembered between calls.
            bool bHolder1_Org = false;
            bool bHolder1_Pos = false;
            bool bHolder2_Org = false;
            bool bHolder2_Pos = false;

            // These ten flags are filled only in steps 5100, 5101, 5500 and 5510, from the named
            // input sensors of the back and front PP Z axes.
            bool bBackZ1AtInspPos = false;
            bool bBackZ1AtReturnPos = false;
            bool bBackZ1AtGetPos = false;
            bool bFrontZ1AtInspPos = false;
            bool bFrontZ1AtReturnPos = false;
            bool bBackZ2AtInspPos = false;
            bool bBackZ2AtReturnPos = false;
            bool bBackZ2AtGetPos = false;
            bool bFrontZ2AtInspPos = false;
            bool bFrontZ2AtReturnPos = false;

            // Tolerance for the position checks in steps 500, 505, 1000 and 1005. The gap between
            // GetMotionCoordiance for the axis and GetMechanism for the named position must be
            // strictly less than this, and the alarm text reports it in mm. Example: a configured
            // position of 50.0 with a reading of 51.9 passes, while 52.0 fails.
            double dCheckFogPPZPosError = 2.0;
            // Single-scan mode needs both a manual run and the checkbox; autorun ignores the
            // checkbox and the radio buttons entirely. In single mode the radio buttons choose
            // which holder layout is scanned. With neither button checked, both bScanA and bScanB
            // stay false.
            bool bSingle = !bAutoRun && cb_Manual_SingleScanEnable.Checked;
            bool bScanA = false;
            bool bScanB = false;
            if (!bAutoRun)
            {
                if (bSingle)
                {
                    bScanA = rb_ManualSingleScan_1.Checked;
                    bScanB = rb_ManualSingleScan_2.Checked;
                }
            }

            // New status objects are made on every call and filled by ref through GetServoStatus.
            // Only the ORG and ELP flags are read, which the alarm texts describe as the origin
            // sensor and the positive-limit sensor.
            ServoStatus stScan1Status = new ServoStatus();
            ServoStatus stScan2Status = new ServoStatus();

            // Scratch list of position names for SubAutoMultiMotion. Because it is a local, it
            // starts empty on each call and is rebuilt in full by each step that passes it, so it
            // never carries names over from an earlier step.
            List<string> sSensor = new List<string>();
            #endregion 聲明區
            // The next runner's index is captured before the switch so that steps 510 and 1010 can
            // set bSetStop on its entry in mAutoRun.
            int nNext = mAuto.iNext;
            #region 狀態區

            // Each case is one step. A case that calls a motion or wait helper without assigning
            // iStep relies on that helper to advance it. The numeric argument after the position
            // names or wait time equals the gap to the next existing case: 40 plus 5 reaches 45,
            // 60 plus 10 reaches 70, and 152 plus 1 reaches 153.
            switch (mAuto.iStep)
            {
                // Idle. Autorun leaves at once for the start-up sequence. A manual run stays here
                // until a single-step request arrives in mAuto.bSingle.
                case 0: //Idle

                    if (bAutoRun)
                    {
                        mAuto.iStep = 10;
                        break;
                    }
                    
                    bool bSingleRequest = false;
                    // The request flag is read under Lock_ManualStart, the same lock that steps
                    // 525, 1025 and 1030 take when they clear it at the end of a manual run.
                    lock (Lock_ManualStart)
                    {
                        bSingleRequest = mAuto.bSingle;
                    }

                    if (!bSingleRequest)
                    {
                        break;
                    }

                    // A manual request skips the start-up alignment at 5000 and goes to the holder
                    // layout check at 15. The step button's color is changed here and changed back
                    // by 525, 1025 or 1030.
                    mAuto.iStep = 15;
                    ButtonChangeColor(SingleStep_ScanStep.Name, true);
                    break;
                #region 檢查軸狀態
                // Autorun always passes through the start-up sequence at 5000, which aligns the
                // holders and Z axes before the exchange loop starts at 20.
                case 10:
                    mAuto.iStep = 5000;
                    break;
                // Manual entry check. The manual path moves no holder before step 20, so the
                // layout the request expects must already be in place. Scan A and non-single runs
                // need Scan_1 at origin and Scan_2 at positive limit; Scan B needs the reverse.
                case 15:
                    mMac.GetServoStatus("Scan_1", ref stScan1Status);
                    mMac.GetServoStatus("Scan_2", ref stScan2Status);
                    bHolder1_Org = stScan1Status.ORG;
                    bHolder1_Pos = stScan1Status.ELP;
                    bHolder2_Org = stScan2Status.ORG;
                    bHolder2_Pos = stScan2Status.ELP;

                    // Each matching case sets iStep to 20 and breaks out of the switch at once, so
                    // only a layout mismatch falls through to the alarm block.
                    if (bSingle)
                    {
                        if (bScanA)
                        {
                            if (bHolder1_Org && bHolder2_Pos)
                            {
                                mAuto.iStep = 20;
                                break;
                            }
                        }
                    }

                    if (bSingle)
                    {
                        if (bScanB)
                        {
                            if (bHolder2_Org && bHolder1_Pos)
                            {
                                mAuto.iStep = 20;
                                break;
                            }
                        }
                    }

                    if (!bSingle)
                    {
                        if (bHolder1_Org && bHolder2_Pos)
                        {
                            mAuto.iStep = 20;
                            break;
                        }
                    }
                    // The alarm text names the layout expected for the request. With single mode
                    // on and neither radio button checked, none of these alarms is shown, but the
                    // emergency flag below is still raised.
                    if (bSingle && bScanA)
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                    }
                    else if (bSingle && bScanB)
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#2 Holder位時，原點Sensor ON；Scan#1 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                    }
                    else if (!bSingle)
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                    }
                    // Alarms in this flow set bEMGStatue and leave iStep unchanged, so the failing
                    // step runs again on the next call.
                    mMac.bEMGStatue = true;
                    break;
                #endregion 檢查軸狀態
                #region 確認料片與手臂位置
                // Start of the Scan#1 half. A manual single Scan A goes straight to its position
                // check at 505 with SG_1 and SG_2 low; Scan B goes to 1005 with them high. Every
                // other run picks a path from bInHolderReadyForGet and bMiddleCVReadyForGet,
                // always with SG_1 and SG_2 low.
                case 20:
                    if (!bAutoRun && mAuto.bSingle)
                    {
                        if (bSingle)
                        {
                            if (bScanA)
                            {
                                #region SoftWare
                                mMac.SetIOStatus("SG_1", false);
                                mMac.SetIOStatus("SG_2", false);

                                mAuto.iStep = 505;
                                #endregion
                                break;
                            }
                            else if (bScanB)
                            {
                                #region SoftWare
                                mMac.SetIOStatus("SG_1", true);
                                mMac.SetIOStatus("SG_2", true);

                                mAuto.iStep = 1005;
                                #endregion
                                break;
                            }
                            // Single mode with neither radio button checked leaves iStep at 20.
                            break;
                        }
                    }

                    // Both readiness flags, or any manual request that reaches here, select path
                    // 30, where the Z moves for both sides run in one combined step. When neither
                    // flag is set in autorun, no branch matches and step 20 polls again on the
                    // next call.
                    if ((bInHolderReadyForGet && bMiddleCVReadyForGet) || (!bAutoRun && mAuto.bSingle))
                    {
                        mMac.SetIOStatus("SG_1", false);
                        mMac.SetIOStatus("SG_2", false);

                        mAuto.iStep = 30;
                    }
                    else if (bInHolderReadyForGet && !bMiddleCVReadyForGet)
                    {
                        #region SoftWare
                        // Only the in-holder side is ready. Path 110 does the back Z1 pick first
                        // and leaves the middle conveyor hand-off for later.
                        mMac.SetIOStatus("SG_1", false);
                        mMac.SetIOStatus("SG_2", false);

                        // Cleared so that step 160 can tell whether the conveyor hand-off at 153
                        // happened on this pass; step 153 sets it again.
                        bMiddleCVPutDone = false;
                        mAuto.iStep = 110;
                        #endregion
                    }
                    else if (bMiddleCVReadyForGet && !bInHolderReadyForGet)
                    {
                        // Only the middle conveyor is ready. When stopping, path 30 is taken
                        // anyway, because its bSetStop branches leave out the back Z1 pick.
                        // Otherwise path 220 serves the conveyor first.
                        if (mAuto.bSetStop)
                        {
                            #region SoftWare
                            mMac.SetIOStatus("SG_1", false);
                            mMac.SetIOStatus("SG_2", false);
                            mAuto.iStep = 30;

                            #endregion
                        }
                        else
                        {
                            #region SoftWare
                            mMac.SetIOStatus("SG_1", false);
                            mMac.SetIOStatus("SG_2", false);
                            // Cleared so that step 290 knows whether the back Z1 pick at 281 to
                            // 282 happened; step 282 sets it.
                            bInHolderGetDone = false;
                            mAuto.iStep = 220;
                            #endregion
                        }
                    }
                    break;
                #endregion 確認料片與手臂位置

                // Full path, Scan#1 side. FrontVaccum(1, true) is issued ahead of the Z moves when
                // a tray is present. Without a tray, no vacuum command is sent anywhere in this
                // flow.
                case 30:
                    if (bHasTray)
                    {
                        FrontVaccum(1, true);
                    }
                    mAuto.iStep = 35;
                    break;
                // The Z moves in step 40 are refused while CheckMiddleCVHasNOThings reports a
                // piece; the alarm text says a piece on the inner middle conveyor prevents
                // lowering. The alarm leaves iStep at 35, so the check repeats.
                case 35:
                    if (CheckMiddleCVHasNOThings())
                    {
                        mAuto.iStep = 40;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)料片存在，無法下降。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }

                // When stopping, back Z1 does not go to its get position, so no new in-holder
                // workpiece is picked; front Z1 get, back Z2 put and front Z2 return still run.
                // The normal branch moves all four axes together. Both branches continue to 45
                // through the helper's increment of 5.
                case 40:
                    if (mAuto.bSetStop) //SelectOne
                    {
                        if (mMac.SubAuto3Motion(ref mAuto, "FrontPP_Z1_GetPos", "BackPP_Z2_PutPos", "FrontPP_Z2_ReturnPos", 5, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else //Normal
                    {
                        if (sSensor.Count != 0)
                        {
                            sSensor.Clear();
                        }
                        sSensor.Add("BackPP_Z1_GetPos");
                        sSensor.Add("FrontPP_Z1_GetPos");
                        sSensor.Add("BackPP_Z2_PutPos");
                        sSensor.Add("FrontPP_Z2_ReturnPos");

                        // A false result means the helper reported a failure, and its code in
                        // mAuto.iError is returned instead of -1.
                        if (mMac.SubAutoMultiMotion(ref mAuto, sSensor, 5, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            break;
                        }
                    }
                // Tracking update after the moves. The parts on Scan_2_Front are recorded as moved
                // to the middle conveyor and bMiddleCVReadyForGet is cleared. After
                // TTObject.TimeTick, the value of GetTT is sent on string channel 9.
                case 45:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            bMiddleCVReadyForGet = false;

                            TTObject.TimeTick();
                            // Format "#0.00" gives at least one integer digit and exactly two
                            // decimals, so 7.1 is sent as "7.10" and 0.456 as "0.46".
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    else //Double Tray
                    {
                        // Double-tray mode records the hand-off only when stage positions A and B
                        // both hold parts. With just one part, nothing is recorded,
                        // bMiddleCVReadyForGet stays set and nothing is sent.
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.B, (int)StationNumber.CVMiddle, (int)StagePostion.B);
                            bMiddleCVReadyForGet = false;

                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    mAuto.iStep = 50;
                    break;
                // Vacuum hand-off after the moves, when a tray is present. Both branches call
                // BackVaccum(1, true) and FrontVaccum(0, false); the normal branch also calls
                // BackVaccum(0, false), the channel that step 70 then checks. Without a tray, the
                // wait and check are skipped and the flow goes straight to the return move at 80.
                case 50:
                    if (bHasTray)
                    {
                        if (mAuto.bSetStop)
                        {
                            BackVaccum(1, true);
                            FrontVaccum(0, false);
                        }
                        else //Putdone 
                        {
                            BackVaccum(1, true);
                            FrontVaccum(0, false);
                            BackVaccum(0, false);
                        }
                        mAuto.iStep = 60;
                    }
                    else
                    {
                        mAuto.iStep = 80;
                    }
                    break;
                // Settling delay taken from the WaitVacDelayTime setting; the helper then advances
                // by 10 to step 70.
                case 60:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                // When stopping, the check is skipped because that branch of step 50 never
                // switched back channel 0. A failed CheckBackVaccum(0) alarms and repeats this
                // step.
                case 70:
                    if (mAuto.bSetStop) //SelectOne
                    {
                        mAuto.iStep = 80;
                    }
                    else
                    {
                        if (CheckBackVaccum(0) == true)
                        {
                            mAuto.iStep = 80;
                        }
                        else
                        {
                            mMac.ShowAlarm("背檢Scan#1 PP真空異常", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;
                // Moves back Z1 and front Z1 to inspection and back Z2 to return. Front Z2 was
                // already sent to its return position in step 40, so all four axes now match the
                // layout that step 500 checks.
                case 80:
                    if (mMac.SubAuto3Motion(ref mAuto, "BackPP_Z1_InspPos", "BackPP_Z2_ReturnPos", "FrontPP_Z1_InspPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                // Tracking for the parts now on the Scan#1 side. Unless stopping, new workpiece
                // objects are placed on Scan_1_Back, each named by nInSystemCount before it is
                // incremented. Then the parts on Scan_2_Back are recorded as moved to
                // Scan_1_Front.
                case 90:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (!mAuto.bSetStop) {
                            WorkpieceObject pSrc_1 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_1, (int)StationNumber.Scan_1_Back, (int)StagePostion.A);
                        }
                        
                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.A, (int)StationNumber.Scan_1_Front, (int)StagePostion.A);
                        }
                    }
                    else //Double Tray
                    {
                        if (!mAuto.bSetStop)
                        {
                            WorkpieceObject pSrc_1 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_1, (int)StationNumber.Scan_1_Back, (int)StagePostion.A);

                            // Example: with nInSystemCount at 7, position A gets a workpiece named
                            // "7", position B one named "8", and the count ends at 9.
                            WorkpieceObject pSrc_2 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_2, (int)StationNumber.Scan_1_Back, (int)StagePostion.B);
                        }
                        
                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.A, (int)StationNumber.Scan_1_Front, (int)StagePostion.A);
                        }
                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.B, (int)StationNumber.Scan_1_Front, (int)StagePostion.B);
                        }
                    }
                    mAuto.iStep = 100;
                    break;
                // Consumes in-holder readiness unless stopping, so the next cycle waits for it to
                // be set again. A stopping run did no back pick and leaves the flag as it is.
                case 100:
                    if (!mAuto.bSetStop)
                    {
                        bInHolderReadyForGet = false;
                    }
                    mAuto.iStep = 500;
                    break;
                // In-holder-only path: back Z1 and front Z1 go to get and back Z2 goes to put,
                // while front Z2 is not moved. If the middle conveyor is ready once the move
                // returns true, iStep is overridden to 30 so the full path runs instead, and bWait
                // is reset along with that jump. Otherwise the helper continues to 120.
                case 110:
                    if (mAuto.bSetStop)
                    {
                        if (mMac.SubAuto2Motion(ref mAuto, "FrontPP_Z1_GetPos", "BackPP_Z2_PutPos", 10, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            if (bMiddleCVReadyForGet)
                            {
                                mAuto.bWait = false;
                                mAuto.iStep = 30;
                            }
                        }
                    }
                    else //Normal
                    {
                        if (sSensor.Count != 0)
                        {
                            sSensor.Clear();
                        }
                        sSensor.Add("BackPP_Z1_GetPos");
                        sSensor.Add("FrontPP_Z1_GetPos");
                        sSensor.Add("BackPP_Z2_PutPos");

                        if (mMac.SubAutoMultiMotion(ref mAuto, sSensor, 10, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            if (bMiddleCVReadyForGet)
                            {
                                mAuto.bWait = false;
                                mAuto.iStep = 30;
                            }
                        }
                    }
                    break;
                // Same vacuum hand-off as step 50. With a tray it goes to 130 for the wait and
                // check; without one it goes straight to the move at 150.
                case 120:
                    if (bHasTray)
                    {
                        if (mAuto.bSetStop)
                        {
                            BackVaccum(1, true);
                            FrontVaccum(0, false);
                        }
                        else //Putdone 
                        {
                            BackVaccum(1, true);
                            FrontVaccum(0, false);
                            BackVaccum(0, false);
                        }
                        mAuto.iStep = 130;
                    }
                    else
                    {
                        mAuto.iStep = 150;
                    }
                    break;
                // Vacuum settling delay; the helper advances by 10 to 140.
                case 130:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                // Same check as step 70: skipped when stopping, otherwise a failed
                // CheckBackVaccum(0) alarms and repeats.
                case 140:
                    if (mAuto.bSetStop) 
                    {
                        mAuto.iStep = 150;
                    }
                    else
                    {
                        if (CheckBackVaccum(0) == true)
                        {
                            mAuto.iStep = 150;
                        }
                        else
                        {
                            mMac.ShowAlarm("背檢Scan#1 PP真空異常", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;
                // Raises back Z1 and front Z1 to inspection and sends back Z2 to return. If the
                // middle conveyor is ready and empty by now, the flow diverts to 151 so the
                // conveyor is served before the scan. Otherwise the helper goes on to 160 and the
                // conveyor is served later, at 180 to 210.
                case 150:
                    if (mMac.SubAuto3Motion(ref mAuto, "BackPP_Z1_InspPos", "BackPP_Z2_ReturnPos", "FrontPP_Z1_InspPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {

                        if (bMiddleCVReadyForGet)
                        {
                            if (CheckMiddleCVHasNOThings())
                            {
                                mAuto.bWait = false;
                                mAuto.iStep = 151;
                            }
                        }
                    }
                    break;

                // Late conveyor service: FrontVaccum(1, true) if a tray is present, then step 152.
                case 151:
                    if (bHasTray)
                    {
                        FrontVaccum(1, true);
                    }
                    mAuto.iStep = 152;
                    break;

                // Sends all four axes to the Scan#1 inspection layout. Three of them are already
                // there from step 150, so in effect only front Z2 moves, to its return position.
                // Increment 1 leads to 153.
                case 152:
                    if (sSensor.Count != 0)
                    {
                        sSensor.Clear();
                    }
                    sSensor.Add("BackPP_Z1_InspPos");
                    sSensor.Add("BackPP_Z2_ReturnPos");
                    sSensor.Add("FrontPP_Z1_InspPos");
                    sSensor.Add("FrontPP_Z2_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, sSensor, 1, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }

                // Records the conveyor hand-off with the same single- and double-tray rules as
                // step 45. It also sets bMiddleCVPutDone so that step 160 goes straight to the
                // scan check.
                case 153:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.B, (int)StationNumber.CVMiddle, (int)StagePostion.B);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    bMiddleCVPutDone = true;
                    mAuto.iStep = 160;
                    break;
                // Same workpiece creation and Scan_2_Back to Scan_1_Front move as step 90.
                // bMiddleCVPutDone then shows whether the conveyor was already served at 151 to
                // 153.
                case 160:

                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (!mAuto.bSetStop)
                        {
                            WorkpieceObject pSrc_2 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_2, (int)StationNumber.Scan_1_Back, (int)StagePostion.A);
                        }
                        
                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.A, (int)StationNumber.Scan_1_Front, (int)StagePostion.A);
                        }
                    }
                    else //Double Tray
                    {
                        if (!mAuto.bSetStop)
                        {
                            WorkpieceObject pSrc_2 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_2, (int)StationNumber.Scan_1_Back, (int)StagePostion.A);

                            WorkpieceObject pSrc_3 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_3, (int)StationNumber.Scan_1_Back, (int)StagePostion.B);
                        }

                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.A, (int)StationNumber.Scan_1_Front, (int)StagePostion.A);
                        }

                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.B, (int)StationNumber.Scan_1_Front, (int)StagePostion.B);
                        }
                    }

                    // In-holder readiness is consumed here directly, because this branch skips
                    // step 170.
                    if (bMiddleCVPutDone)
                    {
                        if (!mAuto.bSetStop)
                        {
                            bInHolderReadyForGet = false;
                        }
                        mAuto.iStep = 500;
                    }
                    else
                    {
                        // The conveyor has not been served yet. Step 170 consumes in-holder
                        // readiness and step 180 waits for the conveyor.
                        mAuto.iStep = 170;
                    }
                    break;
                case 170:
                    if (!mAuto.bSetStop)
                    {
                        bInHolderReadyForGet = false;
                    }
                    mAuto.iStep = 180;
                    break;
                // Waits for bMiddleCVReadyForGet with no alarm and no timeout, and nothing moves
                // in the meantime.
                case 180:
                    if (bMiddleCVReadyForGet)
                    {
                        mAuto.iStep = 190;
                    }
                    break;
                // Conveyor service after the in-holder work: FrontVaccum(1, true) if a tray is
                // present, then the emptiness check at 195.
                case 190:
                    if (bHasTray)
                    {
                        FrontVaccum(1, true);
                    }
                    mAuto.iStep = 195;
                    break;
                // Same emptiness check as step 35, run before front Z2 is lowered at 200.
                case 195:
                    if (CheckMiddleCVHasNOThings())
                    {
                        mAuto.iStep = 200;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)料片存在，無法下降。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }
                // Only front Z2 moves, to its return position. Increment 10 leads to 210.
                case 200:
                    if (mMac.SubAutoMotion(ref mAuto, "FrontPP_Z2_ReturnPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;
                // Records the conveyor hand-off as in step 45 and joins the Scan#1 check at 500.
                // bMiddleCVPutDone is not set on this route.
                case 210:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.B, (int)StationNumber.CVMiddle, (int)StagePostion.B);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    mAuto.iStep = 500;
                    break;
                // Conveyor-only path: FrontVaccum(1, true) if a tray is present, an emptiness
                // check at 225, then the conveyor-side moves at 230 without the back Z1 pick.
                case 220:
                    if (bHasTray)
                    {
                        FrontVaccum(1, true);
                    }
                    mAuto.iStep = 225;
                    break;
                case 225:
                    if (CheckMiddleCVHasNOThings())
                    {
                        mAuto.iStep = 230;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)料片存在，無法下降。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }
                // Front Z1 goes to get, back Z2 to put and front Z2 to return. If the in-holder
                // side is ready once the move returns true, iStep jumps to 40, whose normal branch
                // adds the back Z1 pick. Otherwise the helper goes on to 240.
                case 230:
                    if (mAuto.bSetStop) //SelectOne
                    {
                        if (mMac.SubAuto3Motion(ref mAuto, "FrontPP_Z1_GetPos", "BackPP_Z2_PutPos", "FrontPP_Z2_ReturnPos", 10, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            if (bInHolderReadyForGet)
                            {
                                mAuto.bWait=false;
                                mAuto.iStep=40;
                            }
                        }
                    }
                    else //Normal
                    {
                        if (sSensor.Count != 0)
                        {
                            sSensor.Clear();
                        }
                        sSensor.Add("FrontPP_Z1_GetPos");
                        sSensor.Add("BackPP_Z2_PutPos");
                        sSensor.Add("FrontPP_Z2_ReturnPos");

                        if (mMac.SubAutoMultiMotion(ref mAuto, sSensor, 10, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            if (bInHolderReadyForGet)
                            {
                                mAuto.bWait = false;
                                mAuto.iStep = 40;
                            }
                        }
                    }
                    break;
                // Records the Scan_2_Front to middle conveyor hand-off with the same rules as step
                // 45.
                case 240:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            WorkpieceExchange((int)StationNumber.Scan_2_Front, (int)StagePostion.B, (int)StationNumber.CVMiddle, (int)StagePostion.B);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    mAuto.iStep = 250;
                    break;
                // Vacuum hand-off on this path. Unlike step 50, back channel 0 is not switched off
                // here; that happens at 320, after the back Z1 pick.
                case 250:
                    if (bHasTray)
                    {
                        if (mAuto.bSetStop)
                        {
                            BackVaccum(1, true);
                            FrontVaccum(0, false);
                        }
                        else //Putdone 
                        {
                            BackVaccum(1, true);
                            FrontVaccum(0, false);
                        }
                        mAuto.iStep = 260;
                    }
                    else
                    {
                        mAuto.iStep = 280;
                    }
                    break;
                // Settling delay; the helper advances by 10 to 270.
                case 260:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                // Both branches go to 280, so no vacuum check is made on this path at this point;
                // the check comes later at 340.
                case 270:
                    if (mAuto.bSetStop) 
                    {
                        mAuto.iStep = 280;
                    }
                    else
                    {
                        mAuto.iStep = 280;
                    }
                    break;
                // Moves back Z2 to return and front Z1 to inspection. If the in-holder side is
                // ready once the move returns true, step 281 adds the back Z1 pick and step 282
                // marks it done. Otherwise the helper continues to 290 with bInHolderGetDone still
                // false.
                case 280:
                    if (mMac.SubAuto2Motion(ref mAuto, "BackPP_Z2_ReturnPos", "FrontPP_Z1_InspPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        if (bInHolderReadyForGet)
                        {
                            mAuto.bWait = false;
                            mAuto.iStep = 281;
                        }
                    }
                    break;
                // Back Z1 goes to its get position, while the other two axes are commanded to
                // where step 280 left them. Increment 1 lands on 282.
                case 281:
                    if (mMac.SubAuto3Motion(ref mAuto, "BackPP_Z1_GetPos", "BackPP_Z2_ReturnPos", "FrontPP_Z1_InspPos", 1, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                // Marks the back pick as done, so step 290 goes straight to the vacuum step at
                // 320.
                case 282:
                    bInHolderGetDone = true;
                    mAuto.iStep = 290;
                    break;
                // Records the Scan_2_Back parts as moved to Scan_1_Front. No new workpiece is
                // created here; that waits until step 360, after the back Z1 pick.
                case 290:


                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.A, (int)StationNumber.Scan_1_Front, (int)StagePostion.A);
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.A, (int)StationNumber.Scan_1_Front, (int)StagePostion.A);
                        }

                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_2_Back, (int)StagePostion.B, (int)StationNumber.Scan_1_Front, (int)StagePostion.B);
                        }
                    }
                    if (bInHolderGetDone)
                    {
                        mAuto.iStep = 320;
                    }
                    else
                    {
                        mAuto.iStep = 300;
                    }
                    break;

                // Waits for in-holder readiness before the back pick. When stopping, the pick is
                // dropped: the flow goes to the back Z1 inspection move at 350, and step 360 then
                // creates no workpiece.
                case 300:
                    if (bInHolderReadyForGet)
                    {
                        mAuto.iStep = 310;
                    }
                    else
                    {
                        if (mAuto.bSetStop)
                        {
                            mAuto.iStep = 350;
                        }
                    }
                    break;
                // Back Z1 pick on its own; increment 10 leads to 320.
                case 310:
                    if (mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_GetPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;
                // With a tray, back channel 0 is switched off after the pick, then the delay runs
                // at 330 and the check at 340. Without a tray, the flow goes to 350.
                case 320:
                    if (bHasTray)
                    {
                        BackVaccum(0, false);                            
                        mAuto.iStep = 330;
                    }
                    else
                    {
                        mAuto.iStep = 350;
                    }
                    break;
                // Settling delay; the helper advances by 10 to 340.
                case 330: 
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                // Skipped when stopping; otherwise a failed CheckBackVaccum(0) alarms and repeats
                // this step.
                case 340: 
                    if (mAuto.bSetStop) 
                    {
                        mAuto.iStep = 350;
                    }
                    else
                    {
                        if (CheckBackVaccum(0) == true)
                        {
                            mAuto.iStep = 350;
                        }
                        else
                        {
                            mMac.ShowAlarm("背檢Scan#1 PP真空異常", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;
                // Back Z1 returns to inspection, which completes the Scan#1 layout. Increment 10
                // leads to 360.
                case 350:
                    if (mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_InspPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;
                // Creates the workpieces for the back pick with the same naming as step 90, and
                // skips this when stopping. The Scan_2_Back parts were already moved over at 290.
                case 360:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (!mAuto.bSetStop) 
                        {

                            WorkpieceObject pSrc_1 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_1, (int)StationNumber.Scan_1_Back, (int)StagePostion.A);
                        }
                    }
                    else //Double Tray
                    {
                        if (!mAuto.bSetStop) 
                        {
                            WorkpieceObject pSrc_1 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_1, (int)StationNumber.Scan_1_Back, (int)StagePostion.A);

                            WorkpieceObject pSrc_2 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_2, (int)StationNumber.Scan_1_Back, (int)StagePostion.B);
                        }
                    }
                    mAuto.iStep = 370;
                    break;

                // Consumes in-holder readiness unless stopping. Every Scan#1 path meets at 500.
                case 370:
                    if (!mAuto.bSetStop)
                    {
                        bInHolderReadyForGet = false;
                    }
                    mAuto.iStep = 500;
                    break;
                // Precondition for the Scan#1 scan: each of the four Z axes must show its position
                // input and lie within dCheckFogPPZPosError of its configured position. A failure
                // raises an alarm that states the tolerance and leaves iStep at 500, so the check
                // repeats.
                case 500:
                    #region #設定Vision All必須要讀值的軸停在正確位置

                    // Example: with BackPP_Z1_InspPos at 10.0, a reading of 11.5 gives a gap of
                    // 1.5 and passes. A reading of 8.0 gives a gap of 2.0, which equals the limit
                    // and fails.
                    if ((mMac.GetInIO("BackPP_Z1_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < dCheckFogPPZPosError))
                    {
                        if ((mMac.GetInIO("FrontPP_Z1_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < dCheckFogPPZPosError))
                        {
                            if ((mMac.GetInIO("BackPP_Z2_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < dCheckFogPPZPosError))
                            {
                                if ((mMac.GetInIO("FrontPP_Z2_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < dCheckFogPPZPosError))
                                {
                                    mAuto.iStep = 510;
                                    break;
                                }
                            }
                        }
                    }
                    mMac.ShowAlarm("PP Z軸位置不正確或是與設定位置大於" + dCheckFogPPZPosError.ToString() + "mm，無法執行Scan#1掃描。", MESSAGETYPE.ERROR, true);
                    mMac.bEMGStatue = true;

                    #endregion #設定Vision All必須要讀值的軸停在正確位置
                    break;

                // Manual single entry check, reached from step 20 for Scan A. Unlike step 500, a
                // failure here also ends the manual request by clearing bSingle and returning to
                // idle. The Scan A branch checks the Scan#1 layout and the Scan B branch the
                // mirrored one; both continue at 510.
                case 505:
                    #region #設定Vision All必須要讀值的軸停在正確位置

                    if (bScanA)
                    {
                        if ((mMac.GetInIO("BackPP_Z1_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < dCheckFogPPZPosError))
                        {
                            if ((mMac.GetInIO("FrontPP_Z1_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < dCheckFogPPZPosError))
                            {
                                if ((mMac.GetInIO("BackPP_Z2_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < dCheckFogPPZPosError))
                                {
                                    if ((mMac.GetInIO("FrontPP_Z2_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < dCheckFogPPZPosError))
                                    {
                                        mAuto.iStep = 510;
                                        break;
                                    }
                                }
                            }
                        }
                        mMac.ShowAlarm("PP Z軸位置不正確或是與設定位置大於" + dCheckFogPPZPosError.ToString() + "mm，無法執行Scan#1掃描。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        mAuto.bSingle = false;
                        mAuto.iStep = 0;
                        break;
                    }
                    else if (bScanB)
                    {
                        if ((mMac.GetInIO("BackPP_Z2_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_InspPos")) < dCheckFogPPZPosError))
                        {
                            if ((mMac.GetInIO("FrontPP_Z2_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_InspPos")) < dCheckFogPPZPosError))
                            {
                                if ((mMac.GetInIO("BackPP_Z1_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_ReturnPos")) < dCheckFogPPZPosError))
                                {
                                    if ((mMac.GetInIO("FrontPP_Z1_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_ReturnPos")) < dCheckFogPPZPosError))
                                    {
                                        mAuto.iStep = 510;
                                        break;
                                    }
                                }
                            }
                        }
                        mMac.ShowAlarm("PP Z軸位置不正確或是與設定位置大於" + dCheckFogPPZPosError.ToString() + "mm，無法執行Scan#2掃描。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        mAuto.bSingle = false;
                        mAuto.iStep = 0;
                        break;
                    }

                    #endregion #設定Vision All必須要讀值的軸停在正確位置
                    break;
                // In autorun, an empty circulating PP stops this runner and sets the next one's bSetStop.
                // With bProcess set, the capture handshake runs first as scan number 1. Otherwise
                // the step moves the holders directly at 520.
                case 510:

                    // The stop leaves iStep at 510, so the next call returns -4 from the check at
                    // the top.
                    if (bAutoRun && !CheckCirclePPHasThings()) 
                    {
                        mAuto.bStop = true;
                        mAutoRun[nNext].bSetStop = true;
                        break;
                    }
                    // Manual single scans leave bFrontEnable and bBackEnable as they are, so the
                    // manual handshake reads and flags only the sides that are already enabled.
                    // Autorun and manual non-single runs switch both on. Autorun ignores both
                    // flags in the handshake steps.
                    if (bProcess)
                    {
                        mAuto.iStep = 2000;
                        if (!bSingle || bAutoRun)
                        {
                            bFrontEnable = true;
                            bBackEnable = true;
                        }
                        
                        // Selects the Scan#1 stations in steps 2000 to 2020 and the return to 520
                        // at step 2040.
                        nScanProcessNumber = 1;
                    }
                    else
                    {
                        mAuto.iStep = 520;
                    }
                    break;
                // Holder slide for Scan#1. A manual single scan moves only Scan_1 to its exchange
                // position; then 521 returns it to its in-holder position and 525 ends the run.
                // Otherwise Scan_1 goes to exchange and Scan_2 to in-holder together, and
                // increment 8 reaches 528.
                case 520:
                    #region 手臂與Scan1交換位,Scan1與Scan2,Scan1與Scan3

                    if (!bAutoRun && mAuto.bSingle)
                    {
                        if (bSingle)
                        {
                            if (mMac.SubAutoMotion(ref mAuto, "Scan_1_ExChangePos", 1, false) == false)
                            {
                                return mAuto.iError;
                            }
                            break;
                        }
                    }
                    

                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_ExChangePos", "Scan_2_InHolderPos", 8, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;

                // Returns Scan_1 to its in-holder position after the single-scan pass; increment 4
                // leads to 525.
                case 521:
                    if (mMac.SubAutoMotion(ref mAuto, "Scan_1_InHolderPos", 4, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;
                // Ends a manual run: changes the step button's color back, clears the request
                // under Lock_ManualStart, returns to idle and calls ClearCheckInputIO. In autorun
                // this step does nothing and iStep stays at 525.
                case 525:
                    if (bAutoRun)
                    {
                        break;
                    }
                    ButtonChangeColor(SingleStep_ScanStep.Name, false);
                    lock (Lock_ManualStart)
                    {
                        if (mAuto.bSingle)
                        {
                            mAuto.bSingle = false;
                        }
                    }

                    mAuto.iStep = 0;
                    mMac.ClearCheckInputIO();
                    break;

                #endregion 手臂與Scan1交換位,Scan1與Scan2,Scan1與Scan3
                // Sends the time since tScanStart on string channel 12 as two digits each for
                // hours, minutes and seconds; 1 minute 5 seconds is sent as "000105". Only the
                // Hours component is used, so whole days are not counted. tScanStart is set only
                // at 2040, so a run without bProcess measures from whatever value it last
                // received.
                case 528:
                    tScanEnd = System.DateTime.Now;
                    ts = tScanEnd - tScanStart;
                    mMac.SendString(12, ts.Hours.ToString("#00") + ts.Minutes.ToString("#00") + ts.Seconds.ToString("#00"));

                    // After the slide, Scan_1 must be at its positive limit and Scan_2 at origin,
                    // the reverse of the layout checked at 15; otherwise the alarm repeats here.
                    mMac.GetServoStatus("Scan_1", ref stScan1Status);
                    mMac.GetServoStatus("Scan_2", ref stScan2Status);
                    bHolder1_Org = stScan1Status.ORG;
                    bHolder1_Pos = stScan1Status.ELP;
                    bHolder2_Org = stScan2Status.ORG;
                    bHolder2_Pos = stScan2Status.ELP;

                    if (bHolder1_Pos && bHolder2_Org)
                    {
                        mAuto.iStep = 530;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 交接位時，正極限Sensor ON；Scan#2 Holder位時，原點Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;

                // Start of the Scan#2 half, which mirrors step 20 with SG_1 and SG_2 driven high.
                // Path 550 is the full path, 630 serves the in-holder side first, and 740 serves
                // the middle conveyor first. When neither flag is set in autorun, the step polls.
                case 530:
                    #region #設定BlowerOnly
                    if (bInHolderReadyForGet && bMiddleCVReadyForGet || (!bAutoRun && mAuto.bSingle))
                    {
                        mMac.SetIOStatus("SG_1", true);
                        mMac.SetIOStatus("SG_2", true);
                        mAuto.iStep = 550;
                    }
                    else if (bInHolderReadyForGet && !bMiddleCVReadyForGet)
                    {
                        mMac.SetIOStatus("SG_1", true);
                        mMac.SetIOStatus("SG_2", true);
                        // Cleared so that step 680 can tell whether the hand-off at 673 happened
                        // on this pass.
                        bMiddleCVPutDone = false;
                        mAuto.iStep = 630;
                    }
                    else if (bMiddleCVReadyForGet && !bInHolderReadyForGet)
                    {
                        if (mAuto.bSetStop)
                        {
                            mMac.SetIOStatus("SG_1", true);
                            mMac.SetIOStatus("SG_2", true);
                            mAuto.iStep = 550;
                        }
                        else
                        {
                            mMac.SetIOStatus("SG_1", true);
                            mMac.SetIOStatus("SG_2", true);
                            // Cleared so that step 810 can tell whether the back Z2 pick at 801 to
                            // 802 happened.
                            bInHolderGetDone = false;
                            mAuto.iStep = 740;
                        }
                    }
                    #endregion #設定BlowerOnly
                    break;
                // Full path, Scan#2 side: FrontVaccum(0, true) ahead of the moves, on the channel
                // opposite to the one used in step 30.
                case 550:
                    if (bHasTray)
                    {
                        FrontVaccum(0, true);
                    }
                    mAuto.iStep = 555;
                    break;

                // Same emptiness check as step 35, run before the Scan#2 Z moves at 560.
                case 555:
                    if (CheckMiddleCVHasNOThings())
                    {
                        mAuto.iStep = 560;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)料片存在，無法下降。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }
                // Mirror of step 40 with Z1 and Z2 swapped. When stopping, back Z2 does not go to
                // get; otherwise back Z2 and front Z2 go to get, back Z1 to put and front Z1 to
                // return. Increment 5 leads to 565.
                case 560:
                    if (mAuto.bSetStop) //SelectOne
                    {
                        if (mMac.SubAuto3Motion(ref mAuto, "FrontPP_Z2_GetPos", "BackPP_Z1_PutPos", "FrontPP_Z1_ReturnPos", 5, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else //Normal
                    {
                        if (sSensor.Count != 0)
                        {
                            sSensor.Clear();
                        }
                        sSensor.Add("BackPP_Z2_GetPos");
                        sSensor.Add("FrontPP_Z2_GetPos");
                        sSensor.Add("BackPP_Z1_PutPos");
                        sSensor.Add("FrontPP_Z1_ReturnPos");

                        if (mMac.SubAutoMultiMotion(ref mAuto, sSensor, 5, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            break;
                        }
                    }
                // Records the Scan_1_Front parts as moved to the middle conveyor, clears
                // bMiddleCVReadyForGet and sends the TTObject value on channel 9, with the same
                // double-tray rule as step 45.
                case 565:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.B, (int)StationNumber.CVMiddle, (int)StagePostion.B);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    mAuto.iStep = 570;
                    break;
                // Vacuum hand-off with the channels swapped from step 50: back 0 on and front 1
                // off, and in the normal branch back 1 off, which step 590 checks. Without a tray
                // the flow goes to 600.
                case 570:
                    if (bHasTray)
                    {
                        if (mAuto.bSetStop)
                        {
                            BackVaccum(0, true);
                            FrontVaccum(1, false);
                        }
                        else //Putdone 
                        {
                            BackVaccum(0, true);
                            FrontVaccum(1, false);
                            BackVaccum(1, false);
                        }
                        mAuto.iStep = 580;
                    }
                    else
                    {
                        mAuto.iStep = 600;
                    }
                    break;
                // Settling delay; the helper advances by 10 to 590.
                case 580:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                // Skipped when stopping; otherwise a failed CheckBackVaccum(1) alarms and repeats.
                case 590:
                    if (mAuto.bSetStop) //SelectOne
                    {
                        mAuto.iStep = 600;
                    }
                    else
                    {
                        if (CheckBackVaccum(1) == true)
                        {
                            mAuto.iStep = 600;
                        }
                        else
                        {
                            mMac.ShowAlarm("背檢Scan#2 PP真空異常", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;

                // Moves back Z2 and front Z2 to inspection and back Z1 to return. Front Z1 is
                // already at return from step 560, so this is the layout that step 1000 checks.
                case 600:
                    if (mMac.SubAuto3Motion(ref mAuto, "BackPP_Z2_InspPos", "BackPP_Z1_ReturnPos", "FrontPP_Z2_InspPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                // Mirror of step 90. Unless stopping, new workpieces are placed on Scan_2_Back and
                // named from nInSystemCount; the Scan_1_Back parts are recorded as moved to
                // Scan_2_Front.
                case 610:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (!mAuto.bSetStop) 
                        {
                            WorkpieceObject pSrc_1 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_1, (int)StationNumber.Scan_2_Back, (int)StagePostion.A);
                        }
                        
                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.A, (int)StationNumber.Scan_2_Front, (int)StagePostion.A);
                        }
                    }
                    else //Double Tray
                    {
                        if (!mAuto.bSetStop)
                        {
                            WorkpieceObject pSrc_1 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_1, (int)StationNumber.Scan_2_Back, (int)StagePostion.A);

                            WorkpieceObject pSrc_2 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_2, (int)StationNumber.Scan_2_Back, (int)StagePostion.B);
                        }
                        
                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.A, (int)StationNumber.Scan_2_Front, (int)StagePostion.A);
                        }
                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.B, (int)StationNumber.Scan_2_Front, (int)StagePostion.B);
                        }
                    }
                    mAuto.iStep = 620;
                    break;
                // Consumes in-holder readiness unless stopping, then goes to the Scan#2 check at
                // 1000.
                case 620:
                    if (!mAuto.bSetStop)
                    {
                        bInHolderReadyForGet = false;
                    }
                    mAuto.iStep = 1000;
                    break;
                // Mirror of step 110. In the normal branch, the redirect to 550 also requires
                // CheckMiddleCVHasNOThings, which the stopping branch does not. Without a
                // redirect, the helper continues to 640.
                case 630:
                    if (mAuto.bSetStop)
                    {
                        if (mMac.SubAuto2Motion(ref mAuto, "FrontPP_Z2_GetPos", "BackPP_Z1_PutPos", 10, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            if (bMiddleCVReadyForGet)
                            {
                                mAuto.bWait = false;
                                mAuto.iStep = 550;
                            }
                        }
                    }
                    else //Normal
                    {
                        if (sSensor.Count != 0)
                        {
                            sSensor.Clear();
                        }
                        sSensor.Add("BackPP_Z2_GetPos");
                        sSensor.Add("FrontPP_Z2_GetPos");
                        sSensor.Add("BackPP_Z1_PutPos");

                        if (mMac.SubAutoMultiMotion(ref mAuto, sSensor, 10, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            if (bMiddleCVReadyForGet)
                            {
                                if (CheckMiddleCVHasNOThings())
                                {
                                    mAuto.bWait = false;
                                    mAuto.iStep = 550;
                                }
                            }
                        }
                    }
                    break;

                // Same vacuum hand-off as step 570, going to 650 with a tray or to 670 without
                // one.
                case 640:
                    if (bHasTray)
                    {
                        if (mAuto.bSetStop)
                        {
                            BackVaccum(0, true);
                            FrontVaccum(1, false);
                        }
                        else //Putdone 
                        {
                            BackVaccum(0, true);
                            FrontVaccum(1, false);
                            BackVaccum(1, false);
                        }
                        mAuto.iStep = 650;
                    }
                    else
                    {
                        mAuto.iStep = 670;
                    }
                    break;
                // Settling delay; the helper advances by 10 to 660.
                case 650:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                // Skipped when stopping; otherwise a failed CheckBackVaccum(1) alarms and repeats.
                case 660:
                    if (mAuto.bSetStop) 
                    {
                        mAuto.iStep = 670;
                    }
                    else
                    {
                        if (CheckBackVaccum(1) == true)
                        {
                            mAuto.iStep = 670;
                        }
                        else
                        {
                            mMac.ShowAlarm("背檢Scan#2 PP真空異常", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;
                // Moves back Z2 and front Z2 to inspection and back Z1 to return. If the middle
                // conveyor is ready and empty, the flow diverts to 671 to serve it before the
                // scan; otherwise the helper goes on to 680.
                case 670:
                    if (mMac.SubAuto3Motion(ref mAuto, "BackPP_Z2_InspPos", "BackPP_Z1_ReturnPos", "FrontPP_Z2_InspPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {

                        if (bMiddleCVReadyForGet)
                        {
                            if (CheckMiddleCVHasNOThings())
                            {
                                mAuto.bWait = false;
                                mAuto.iStep = 671;
                            }
                        }
                    }
                    break;
                // Late conveyor service on the Scan#2 side: FrontVaccum(0, true) if a tray is
                // present, then step 672.
                case 671:
                    if (bHasTray)
                    {
                        FrontVaccum(0, true);
                    }
                    mAuto.iStep = 672;
                    break;
                // Sends all four axes to the Scan#2 layout, adding front Z1 to its return
                // position. Increment 1 leads to 673.
                case 672:
                    if (sSensor.Count != 0)
                    {
                        sSensor.Clear();
                    }
                    sSensor.Add("BackPP_Z2_InspPos");
                    sSensor.Add("BackPP_Z1_ReturnPos");
                    sSensor.Add("FrontPP_Z2_InspPos");
                    sSensor.Add("FrontPP_Z1_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, sSensor, 1, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                // Records the Scan_1_Front to conveyor hand-off and sets bMiddleCVPutDone, so step
                // 680 goes straight to the check at 1000.
                case 673:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.B, (int)StationNumber.CVMiddle, (int)StagePostion.B);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    bMiddleCVPutDone = true;
                    mAuto.iStep = 680;
                    break;
                // Mirror of step 160: workpiece creation on Scan_2_Back and the move from
                // Scan_1_Back to Scan_2_Front. bMiddleCVPutDone then picks between step 1000 and
                // the conveyor wait that starts at 690.
                case 680:

                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (!mAuto.bSetStop)
                        {
                            WorkpieceObject pSrc_2 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_2, (int)StationNumber.Scan_2_Back, (int)StagePostion.A);
                        }
                        
                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.A, (int)StationNumber.Scan_2_Front, (int)StagePostion.A);                            
                        }
                    }
                    else //Double Tray
                    {
                        if (!mAuto.bSetStop)
                        {
                            WorkpieceObject pSrc_2 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_2, (int)StationNumber.Scan_2_Back, (int)StagePostion.A);

                            WorkpieceObject pSrc_3 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_3, (int)StationNumber.Scan_2_Back, (int)StagePostion.B);
                        }

                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.A, (int)StationNumber.Scan_2_Front, (int)StagePostion.A);                            
                        }

                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.B, (int)StationNumber.Scan_2_Front, (int)StagePostion.B);
                        }
                    }

                    if (bMiddleCVPutDone)
                    {
                        if (!mAuto.bSetStop)
                        {
                            bInHolderReadyForGet = false;
                        }
                        mAuto.iStep = 1000;
                    }
                    else
                    {
                        mAuto.iStep = 690;
                    }
                    break;
                // Consumes in-holder readiness unless stopping, before the conveyor wait at 700.
                case 690:
                    if (!mAuto.bSetStop)
                    {
                        bInHolderReadyForGet = false;
                    }
                    mAuto.iStep = 700;
                    break;
                // Waits for bMiddleCVReadyForGet with no alarm and no timeout.
                case 700:
                    if (bMiddleCVReadyForGet)
                    {
                        mAuto.iStep = 710;
                    }
                    break;
                // Conveyor service: FrontVaccum(0, true) if a tray is present, then the emptiness
                // check at 715.
                case 710:
                    if (bHasTray)
                    {
                        FrontVaccum(0, true);
                    }
                    mAuto.iStep = 715;
                    break;
                // Same emptiness check as step 35, run before front Z1 moves at 720.
                case 715:
                    if (CheckMiddleCVHasNOThings())
                    {
                        mAuto.iStep = 720;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)料片存在，無法下降。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }
                // Only front Z1 moves, to its return position; increment 10 leads to 730.
                case 720:
                    if (mMac.SubAutoMotion(ref mAuto, "FrontPP_Z1_ReturnPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;
                // Records the hand-off as in step 565 and joins the Scan#2 check at 1000 without
                // setting bMiddleCVPutDone.
                case 730:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.B, (int)StationNumber.CVMiddle, (int)StagePostion.B);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    mAuto.iStep = 1000;
                    break;
                // Conveyor-only path on the Scan#2 side: FrontVaccum(0, true), the emptiness check
                // at 745, then the moves at 750 without the back Z2 pick.
                case 740:
                    if (bHasTray)
                    {
                        FrontVaccum(0, true);
                    }
                    mAuto.iStep = 745;
                    break;
                case 745:
                    if (CheckMiddleCVHasNOThings())
                    {
                        mAuto.iStep = 750;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)料片存在，無法下降。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }
                // Front Z2 goes to get, back Z1 to put and front Z1 to return. If the in-holder
                // side is ready once the move returns true, iStep jumps to 560, whose normal
                // branch adds the back Z2 pick. Otherwise the helper goes on to 760.
                case 750:
                    if (mAuto.bSetStop) //SelectOne
                    {
                        if (mMac.SubAuto3Motion(ref mAuto, "FrontPP_Z2_GetPos", "BackPP_Z1_PutPos", "FrontPP_Z1_ReturnPos", 10, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            if (bInHolderReadyForGet)
                            {
                                mAuto.bWait=false;
                                mAuto.iStep=560;
                            }
                        }
                    }
                    else //Normal
                    {
                        if (sSensor.Count != 0)
                        {
                            sSensor.Clear();
                        }
                        sSensor.Add("FrontPP_Z2_GetPos");
                        sSensor.Add("BackPP_Z1_PutPos");
                        sSensor.Add("FrontPP_Z1_ReturnPos");

                        if (mMac.SubAutoMultiMotion(ref mAuto, sSensor, 10, false) == false)
                        {
                            return mAuto.iError;
                        }
                        else
                        {
                            if (bInHolderReadyForGet)
                            {
                                mAuto.bWait = false;
                                mAuto.iStep = 560;
                            }
                        }
                    }
                    break;

                // Records the Scan_1_Front to conveyor hand-off with the same rules as step 565.
                case 760:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.A, (int)StationNumber.CVMiddle, (int)StagePostion.A);
                            WorkpieceExchange((int)StationNumber.Scan_1_Front, (int)StagePostion.B, (int)StationNumber.CVMiddle, (int)StagePostion.B);
                            bMiddleCVReadyForGet = false;
                            TTObject.TimeTick();
                            mMac.SendString(9, TTObject.GetTT().ToString("#0.00"));
                        }
                    }
                    mAuto.iStep = 770;
                    break;
                // Unlike step 570, back channel 1 is not switched off here; that happens at 840,
                // after the back Z2 pick.
                case 770:
                    if (bHasTray)
                    {
                        if (mAuto.bSetStop)
                        {
                            BackVaccum(0, true);
                            FrontVaccum(1, false);
                        }
                        else //Putdone 
                        {
                            BackVaccum(0, true);
                            FrontVaccum(1, false);
                        }
                        mAuto.iStep = 780;
                    }
                    else
                    {
                        mAuto.iStep = 800;
                    }
                    break;
                // Settling delay; the helper advances by 10 to 790.
                case 780:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                // Both branches go to 800; on this path the vacuum check comes later at 860.
                case 790:
                    if (mAuto.bSetStop) 
                    {
                        mAuto.iStep = 800;
                    }
                    else
                    {
                        mAuto.iStep = 800;
                    }
                    break;
                // Moves back Z1 to return and front Z2 to inspection. If the in-holder side is
                // ready once the move returns true, step 801 adds the back Z2 pick and step 802
                // marks it done. Otherwise the helper continues to 810 with bInHolderGetDone still
                // false.
                case 800:
                    if (mMac.SubAuto2Motion(ref mAuto, "BackPP_Z1_ReturnPos", "FrontPP_Z2_InspPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        if (bInHolderReadyForGet)
                        {
                            mAuto.bWait = false;
                            mAuto.iStep = 801;
                        }
                    }
                    break;
                // Back Z2 goes to get, while the other two axes are commanded to where step 800
                // left them. Increment 1 lands on 802.
                case 801:
                    if (mMac.SubAuto3Motion(ref mAuto, "BackPP_Z2_GetPos", "BackPP_Z1_ReturnPos", "FrontPP_Z2_InspPos", 1, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                // Marks the back pick as done, so step 810 goes straight to 840.
                case 802:
                    bInHolderGetDone = true;
                    mAuto.iStep = 810;
                    break;
                // Records the Scan_1_Back parts as moved to Scan_2_Front; new workpieces are
                // created later, at 880.
                case 810:


                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.A, (int)StationNumber.Scan_2_Front, (int)StagePostion.A);
                        }
                    }
                    else //Double Tray
                    {
                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.A, (int)StationNumber.Scan_2_Front, (int)StagePostion.A);
                        }

                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings)
                        {
                            WorkpieceExchange((int)StationNumber.Scan_1_Back, (int)StagePostion.B, (int)StationNumber.Scan_2_Front, (int)StagePostion.B);
                        }
                    }
                    if (bInHolderGetDone)
                    {
                        mAuto.iStep = 840;
                    }
                    else
                    {
                        mAuto.iStep = 820;
                    }
                    break;

                // Waits for in-holder readiness. When stopping, the pick is dropped and the flow
                // goes to the back Z2 inspection move at 870; step 880 then creates nothing.
                case 820:
                    if (bInHolderReadyForGet)
                    {
                        mAuto.iStep = 830;
                    }
                    else
                    {
                        if (mAuto.bSetStop)
                        {
                            mAuto.iStep = 870;
                        }
                    }
                    break;
                // Back Z2 pick on its own; increment 10 leads to 840.
                case 830:
                    if (mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_GetPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;
                // With a tray, back channel 1 is switched off after the pick, followed by the
                // delay at 850 and the check at 860. Without a tray the flow goes to 870.
                case 840:
                    if (bHasTray)
                    {
                        BackVaccum(1, false);
                        mAuto.iStep = 850;
                    }
                    else
                    {
                        mAuto.iStep = 870;
                    }
                    break;
                // Settling delay; the helper advances by 10 to 860.
                case 850:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                // Skipped when stopping; otherwise a failed CheckBackVaccum(1) alarms and repeats.
                case 860:
                    if (mAuto.bSetStop) 
                    {
                        mAuto.iStep = 870;
                    }
                    else
                    {
                        if (CheckBackVaccum(1) == true)
                        {
                            mAuto.iStep = 870;
                        }
                        else
                        {
                            mMac.ShowAlarm("背檢Scan#2 PP真空異常", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;
                // Back Z2 returns to inspection, which completes the Scan#2 layout. Increment 10
                // leads to 880.
                case 870:
                    if (mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_InspPos", 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;
                // Creates workpieces on Scan_2_Back for the back pick, named from nInSystemCount,
                // and skips this when stopping.
                case 880:
                    if (mMac.GetUIBool("SingleTrayIn")) //Single Tray
                    {
                        if (!mAuto.bSetStop)
                        {
                            WorkpieceObject pSrc_1 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_1, (int)StationNumber.Scan_2_Back, (int)StagePostion.A);
                        }

                    }
                    else //Double Tray
                    {
                        if (!mAuto.bSetStop) 
                        {
                            WorkpieceObject pSrc_2 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_2, (int)StationNumber.Scan_2_Back, (int)StagePostion.A);

                            WorkpieceObject pSrc_3 = new WorkpieceObject(nInSystemCount.ToString());
                            nInSystemCount++;
                            SetWorkpiece(pSrc_3, (int)StationNumber.Scan_2_Back, (int)StagePostion.B);
                        }
                    }
                    mAuto.iStep = 890;
                    break;

                // Consumes in-holder readiness unless stopping. Every Scan#2 path meets at 1000.
                case 890:
                    if (!mAuto.bSetStop)
                    {
                        bInHolderReadyForGet = false;
                    }
                    mAuto.iStep = 1000;
                    break;
                // Precondition for the Scan#2 scan and the mirror of step 500: back and front Z2
                // at inspection and back and front Z1 at return, each with its input on and within
                // the tolerance. A failure alarms and the check repeats.
                case 1000:
                    #region #設定Vision All必須要讀值的軸停在正確位置

                    if ((mMac.GetInIO("BackPP_Z2_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_InspPos")) < dCheckFogPPZPosError))
                    {
                        if ((mMac.GetInIO("FrontPP_Z2_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_InspPos")) < dCheckFogPPZPosError))
                        {
                            if ((mMac.GetInIO("BackPP_Z1_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_ReturnPos")) < dCheckFogPPZPosError))
                            {
                                if ((mMac.GetInIO("FrontPP_Z1_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_ReturnPos")) < dCheckFogPPZPosError))
                                {
                                    mAuto.iStep = 1010;
                                    break;
                                }
                            }
                        }
                    }
                    mMac.ShowAlarm("PP Z軸位置不正確或是與設定位置大於" + dCheckFogPPZPosError.ToString() + "mm，無法執行Scan#2掃描。", MESSAGETYPE.ERROR, true);
                    mMac.bEMGStatue = true;

                    #endregion #設定Vision All必須要讀值的軸停在正確位置
                    break;

                // Manual single entry check, reached from step 20 for Scan B. It has the same two
                // branches as step 505 but continues at 1010; a failure also ends the manual
                // request and returns to idle.
                case 1005:
                    #region #設定Vision All必須要讀值的軸停在正確位置

                    if (bScanA)
                    {
                        if ((mMac.GetInIO("BackPP_Z1_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < dCheckFogPPZPosError))
                        {
                            if ((mMac.GetInIO("FrontPP_Z1_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < dCheckFogPPZPosError))
                            {
                                if ((mMac.GetInIO("BackPP_Z2_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < dCheckFogPPZPosError))
                                {
                                    if ((mMac.GetInIO("FrontPP_Z2_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < dCheckFogPPZPosError))
                                    {
                                        mAuto.iStep = 1010;
                                        break;
                                    }
                                }
                            }
                        }
                        mMac.ShowAlarm("PP Z軸位置不正確或是與設定位置大於" + dCheckFogPPZPosError.ToString() + "mm，無法執行Scan#1掃描。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        mAuto.bSingle = false;
                        mAuto.iStep = 0;
                        break;
                    }
                    else if (bScanB)
                    {
                        if ((mMac.GetInIO("BackPP_Z2_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_InspPos")) < dCheckFogPPZPosError))
                        {
                            if ((mMac.GetInIO("FrontPP_Z2_InspPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_InspPos")) < dCheckFogPPZPosError))
                            {
                                if ((mMac.GetInIO("BackPP_Z1_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_ReturnPos")) < dCheckFogPPZPosError))
                                {
                                    if ((mMac.GetInIO("FrontPP_Z1_ReturnPos")) && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_ReturnPos")) < dCheckFogPPZPosError))
                                    {
                                        mAuto.iStep = 1010;
                                        break;
                                    }
                                }
                            }
                        }
                        mMac.ShowAlarm("PP Z軸位置不正確或是與設定位置大於" + dCheckFogPPZPosError.ToString() + "mm，無法執行Scan#2掃描。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        mAuto.bSingle = false;
                        mAuto.iStep = 0;
                        break;
                    }

                    #endregion #設定Vision All必須要讀值的軸停在正確位置
                    break;

                case 1010:
                    // Same stop rule as step 510. iStep stays at 1010, so the next call returns
                    // -4.
                    if (bAutoRun && !CheckCirclePPHasThings())
                    {
                        mAuto.bStop = true;
                        mAutoRun[nNext].bSetStop = true;
                        break;
                    }
                    // With bProcess set, the handshake runs as scan number 2 and resumes at 1020.
                    // The enable rule is the same as in step 510.
                    if (bProcess)
                    {
                        mAuto.iStep = 2000;
                        if (!bSingle || bAutoRun)
                        {
                            bFrontEnable = true;
                            bBackEnable = true;                            
                        }
                        nScanProcessNumber = 2;
                        
                    }
                    else
                    {
                        mAuto.iStep = 1020;
                    }
                    break;
                // Holder slide for Scan#2. A manual single scan moves only Scan_2 to its exchange
                // position; then 1021 returns it and 1025 ends the run. Otherwise Scan_2 goes to
                // exchange and Scan_1 to in-holder together, and increment 8 reaches 1028.
                case 1020:
                    #region 手臂與Scan2交換位
                                       
                    if (!bAutoRun && mAuto.bSingle)
                    {
                        if (bSingle)
                        {
                            if (mMac.SubAutoMotion(ref mAuto, "Scan_2_ExChangePos", 1, false) == false)
                            {
                                return mAuto.iError;
                            }
                            break;
                        }
                    }            
                    

                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_2_ExChangePos", "Scan_1_InHolderPos", 8, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;

                // Returns Scan_2 to its in-holder position; increment 4 leads to 1025.
                case 1021:
                    if (mMac.SubAutoMotion(ref mAuto, "Scan_2_InHolderPos", 4, false) == false)
                    {
                        return mAuto.iError;
                    }
                    break;
                // Ends a manual run in the same way as step 525. In autorun nothing happens and
                // iStep stays at 1025.
                case 1025:
                    if (bAutoRun)
                    {
                        break;
                    }
                    ButtonChangeColor(SingleStep_ScanStep.Name, false);
                    lock (Lock_ManualStart)
                    {
                        if (mAuto.bSingle)
                        {
                            mAuto.bSingle = false;
                        }
                    }

                    mAuto.iStep = 0;
                    mMac.ClearCheckInputIO();
                    break;

                #endregion 手臂與Scan2交換位
                // Reports the Scan#2 elapsed time on channel 12 in the same six-digit form as step
                // 528. It then requires the starting layout again, Scan_1 at origin and Scan_2 at
                // positive limit, before moving to 1030.
                case 1028:
                    tScanEnd = System.DateTime.Now;
                    ts = tScanEnd - tScanStart;
                    mMac.SendString(12, ts.Hours.ToString("#00") + ts.Minutes.ToString("#00") + ts.Seconds.ToString("#00"));

                    mMac.GetServoStatus("Scan_1", ref stScan1Status);
                    mMac.GetServoStatus("Scan_2", ref stScan2Status);
                    bHolder1_Org = stScan1Status.ORG;
                    bHolder1_Pos = stScan1Status.ELP;
                    bHolder2_Org = stScan2Status.ORG;
                    bHolder2_Pos = stScan2Status.ELP;
                    if (bHolder1_Org && bHolder2_Pos)
                    {
                        mAuto.iStep = 1030;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;

                // Ends the Scan#2 half. A manual run finishes as in step 525 and also drives SG_1
                // and SG_2 low. Autorun drives them low and loops back to step 20 for the next
                // Scan#1 exchange.
                case 1030:
                    if (!bAutoRun)
                    {
                        ButtonChangeColor(SingleStep_ScanStep.Name, false);
                        lock (Lock_ManualStart)
                        {
                            if (mAuto.bSingle)
                            {
                                mAuto.bSingle = false;
                            }
                        }
                        mMac.SetIOStatus("SG_1", false);
                        mMac.SetIOStatus("SG_2", false);
                        mAuto.iStep = 0;
                        mMac.ClearCheckInputIO();
                        break;
                    }
                    mMac.SetIOStatus("SG_1", false);
                    mMac.SetIOStatus("SG_2", false);
                    mAuto.iStep = 20;
                    break;

                // First handshake step. BackCCDZ and FrontCCDZ move together to BackCCDZ_InspPos
                // and FrontCCDZ_InspPos from the mechanism table, the same targets for both scan
                // numbers. Increment 1 leads to 2001.
                case 2000:
                    if (nScanProcessNumber == 1)
                    {
                        mMac.GetDistSetup("InspectShift");
                        double dBackCCD_Z_End = mMac.GetMechanism("BackCCDZ_InspPos");
                        double dFrontCCD_Z_End = mMac.GetMechanism("FrontCCDZ_InspPos");

                        if (mMac.SubAuto2PosMotion(ref mAuto, "BackCCDZ", "FrontCCDZ", dBackCCD_Z_End, dFrontCCD_Z_End, 1, false) == false)
                        {
                            return mAuto.iError;
                        }
                    }
                    else if (nScanProcessNumber == 2)
                    {
                        mMac.GetDistSetup("InspectShift");
                        double dBackCCD_Z_End = mMac.GetMechanism("BackCCDZ_InspPos");
                        double dFrontCCD_Z_End = mMac.GetMechanism("FrontCCDZ_InspPos");

                        if (mMac.SubAuto2PosMotion(ref mAuto, "BackCCDZ", "FrontCCDZ", dBackCCD_Z_End, dFrontCCD_Z_End, 1, false) == false)
                        {
                            return mAuto.iError;
                        }
                    }
                    break;

                // Loads the SG counter of the holder about to be scanned with nSGTriggerBaseValue,
                // ahead of the slide at 520 or 1020.
                case 2001:
                    if (nScanProcessNumber == 1)
                    {
                        mMac.Set_SG_Counter((int)SG.Scan1, nSGTriggerBaseValue);
                    }
                    else if (nScanProcessNumber == 2)
                    {
                        mMac.Set_SG_Counter((int)SG.Scan2, nSGTriggerBaseValue);
                    }
                    mAuto.iStep = 2002;
                    break;
                // Fixed wait of 200 through SubAutoWait; increment 3 leads to 2005.
                case 2002:
                    mMac.SubAutoWait(ref mAuto, 200, 3, false);
                    break;
                // Waits until the image buffer counts read with GetInt (channel 0 for front, 1 for
                // back) are both below the SetImageBuffer setting. Manual runs pass 1 as the
                // second argument and read only the enabled sides; autorun passes nInSystemCount.
                // A side whose two stations hold no part is not read and stays at 0.
                case 2005:
                    #region #等待掃描成功
                    int iSetImageBuffer = mMac.GetCountSetup("SetImageBuffer");
                    int iFrontWorkpiece = 0;
                    int iBackWorkpiece = 0;
                    if (!bAutoRun)
                    {
                        if (nScanProcessNumber == 1)
                        {
                            if (bFrontEnable)
                            {
                                if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings == true)
                                {
                                    mMac.GetInt(0, 1, ref iFrontWorkpiece);
                                }
                            }

                            if (bBackEnable)
                            {
                                if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings == true)
                                {
                                    mMac.GetInt(1, 1, ref iBackWorkpiece);
                                }
                            }
                        }
                        else if (nScanProcessNumber == 2)
                        {
                            if (bFrontEnable)
                            {
                                if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings == true)
                                {
                                    mMac.GetInt(0, 1, ref iFrontWorkpiece);
                                }
                            }

                            if (bBackEnable)
                            {
                                if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings == true)
                                {
                                    mMac.GetInt(1, 1, ref iBackWorkpiece);
                                }
                            }
                        }
                    }
                    else if(nScanProcessNumber == 1)
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings == true)
                        {
                            mMac.GetInt(0, nInSystemCount , ref iFrontWorkpiece);
                        }

                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings == true)
                        {
                            mMac.GetInt(1, nInSystemCount, ref iBackWorkpiece);
                        }
                    }
                    else if (nScanProcessNumber == 2)
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings == true)
                        {
                            mMac.GetInt(0, nInSystemCount, ref iFrontWorkpiece);
                        }

                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings == true)
                        {
                            mMac.GetInt(1, nInSystemCount, ref iBackWorkpiece);
                        }
                    }

                    

                    // Both counts must be strictly below the setting. Example: with a setting of
                    // 4, front 3 and back 0 passes, while front 4 keeps polling here with no
                    // timeout.
                    if ((iFrontWorkpiece < iSetImageBuffer) && (iBackWorkpiece < iSetImageBuffer))
                    {
                        mAuto.iStep = 2010;
                    }
                    #endregion
                    break;
                // Requests capture. The message is logged, then SendFlag goes out on channel 0 for
                // the front side and channel 1 for the back side when that side holds a part,
                // always with nInSystemCount. Autorun also logs the A and B occupancy of each
                // side.
                case 2010:
                    #region #通知PPC準備取像

                    mAuto.sMessage = "通知PPC準備取像 SetStartLive";
                    mMac.SaveAutoMessageLog(ref mAuto);

                    if (!bAutoRun)
                    {
                        if (nScanProcessNumber == 1)
                        {
                            if (bFrontEnable)
                            {
                                if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings == true)
                                {
                                    mMac.SendFlag(0, nInSystemCount);
                                }
                            }

                            if (bBackEnable)
                            {
                                if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings == true)
                                {
                                    mMac.SendFlag(1, nInSystemCount);                                    
                                }
                            }
                        }
                        else if (nScanProcessNumber == 2)
                        {
                            if (bFrontEnable)
                            {
                                if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings == true)
                                {
                                    mMac.SendFlag(0, nInSystemCount);
                                }
                            }

                            if (bBackEnable)
                            {
                                if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings == true)
                                {
                                    mMac.SendFlag(1, nInSystemCount);                                   
                                }
                            }
                        }
                    }
                    else if (nScanProcessNumber == 1)
                    {
                        if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings == true)
                        {
                            mMac.SendFlag(0, nInSystemCount);
                            mMac.SaveAutoLog("Scan#1 FrontStartLive, Things["+ Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings.ToString() + "," + Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings.ToString()+"]");
                        }

                        if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings == true)
                        {
                            mMac.SendFlag(1, nInSystemCount);
                            mMac.SaveAutoLog("Scan#1 BackStartLive, Things[" + Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings.ToString() + "," + Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings.ToString() + "]");
                        }
                    }
                    else if (nScanProcessNumber == 2)
                    {
                        if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings == true)
                        {
                            mMac.SendFlag(0, nInSystemCount);
                            mMac.SaveAutoLog("Scan#2 FrontStartLive, Things[" + Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings.ToString() + "," + Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings.ToString() + "]");
                        }

                        if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings == true)
                        {
                            mMac.SendFlag(1, nInSystemCount);
                            mMac.SaveAutoLog("Scan#2 BackStartLive, Things[" + Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings.ToString() + "," + Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings.ToString() + "]");
                        }
                    }
                    // Start tick for the reply timeout checked in step 2020.
                    mAuto.dTime = Environment.TickCount;
                    mAuto.iStep = 2015;
                    #endregion
                    break;

                // Pass-through step between the request and the reply polling.
                case 2015:
                    mAuto.iStep = 2020;
                    break;

                // Polls the replies with CheckFlag on the same channels and index as the request.
                // A side without parts counts as answered, so an empty side never holds up the
                // scan.
                case 2020:
                    #region #等待掃描成功 與 確認料片狀態 
                    {
                        bool bCheckBackPPResult = false;
                        bool bCheckFrontPPResult = false;

                        if (!bAutoRun)
                        {
                            if (nScanProcessNumber == 1)
                            {
                                if (bFrontEnable)
                                {
                                    if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings == true)
                                    {
                                        mMac.CheckFlag(0, nInSystemCount, ref bCheckFrontPPResult);
                                    }
                                    else
                                    {
                                        bCheckFrontPPResult = true;
                                    }
                                }
                                if (bBackEnable)
                                {
                                    if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings == true)
                                    {
                                        mMac.CheckFlag(1, nInSystemCount, ref bCheckBackPPResult);
                                    }
                                    else
                                    {
                                        bCheckBackPPResult = true;
                                    }
                                }
                            }
                            else if (nScanProcessNumber == 2)
                            {
                                if (bFrontEnable)
                                {
                                    if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings == true)
                                    {
                                        mMac.CheckFlag(0, nInSystemCount, ref bCheckFrontPPResult);
                                    }
                                    else
                                    {
                                        bCheckFrontPPResult = true;
                                    }
                                }
                                if (bBackEnable)
                                {
                                    if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings == true)
                                    {
                                        mMac.CheckFlag(1, nInSystemCount, ref bCheckBackPPResult);
                                    }
                                    else
                                    {
                                        bCheckBackPPResult = true;
                                    }
                                }
                            }
                        }
                        else if (nScanProcessNumber == 1)
                        {
                            if (Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings == true)
                            {
                                mMac.CheckFlag(1, nInSystemCount, ref bCheckBackPPResult);
                            }
                            else
                            {
                                bCheckBackPPResult = true;
                            }
                            if (Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings == true)
                            {
                                mMac.CheckFlag(0, nInSystemCount, ref bCheckFrontPPResult);
                            }
                            else
                            {
                                bCheckFrontPPResult = true;
                            }
                        }
                        else if (nScanProcessNumber == 2)
                        {
                            if (Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings == true)
                            {
                                mMac.CheckFlag(1, nInSystemCount, ref bCheckBackPPResult);
                            }
                            else
                            {
                                bCheckBackPPResult = true;
                            }
                            if (Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings == true || Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings == true)
                            {
                                mMac.CheckFlag(0, nInSystemCount, ref bCheckFrontPPResult);
                            }
                            else
                            {
                                bCheckFrontPPResult = true;
                            }
                        }
                        // Manual runs require only the enabled sides, and with neither side
                        // enabled bRun stays true. Autorun always requires both replies.
                        bool bRun = true;
                        if (!bAutoRun)
                        {
                            
                            if (bFrontEnable && !bBackEnable)
                            {
                                bRun &= bCheckFrontPPResult;
                            }
                            else if (bBackEnable && !bFrontEnable)
                            {
                                bRun &= bCheckBackPPResult;
                            }
                            else if (bFrontEnable && bBackEnable)
                            {
                                bRun &= bCheckFrontPPResult && bCheckBackPPResult;
                            }
        
                        }
                        else
                        {
                            bRun &= bCheckFrontPPResult && bCheckBackPPResult;
                        }

                        
                        
                        if (bRun)
                        {
                            mAuto.sMessage = "PPC回復StartLive完成";
                            mMac.SaveAutoMessageLog(ref mAuto);
                            mAuto.iStep = 2030;
                        }
                        else if ((Environment.TickCount - mAuto.dTime) > 1000000)
                        {                            
                            // Environment.TickCount counts milliseconds, so this alarm fires once
                            // more than 1000000 ms (1000 seconds) have passed since the request at
                            // 2010. iStep stays at 2020, so polling continues.
                            mMac.ShowAlarm("PPC Start Live完成逾時", MESSAGETYPE.ERROR, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    #endregion
                    break;
                // Pass-through step.
                case 2030:
                    mAuto.iStep = 2040;
                    break;

                // Marks the scan start for the elapsed time sent at 528 or 1028, then resumes at
                // the holder slide of the scan that ran the handshake.
                case 2040:
                    if (nScanProcessNumber ==  1)
                    {
                        mAuto.iStep = 520;
                        tScanStart = System.DateTime.Now;
                        
                    }
                    else if (nScanProcessNumber == 2)
                    {
                        mAuto.iStep = 1020;
                        tScanStart = System.DateTime.Now;
                    }
                    break;

                // Start-up holder check. Both holders at origin, or both at positive limit, go to
                // 5500, which adds an interference check; one at each goes to 5100. Any other mix
                // raises an alarm asking for a return to origin and stays here.
                case 5000:
                    #region #Scan軸第一次的狀態判斷
                    mMac.GetServoStatus("Scan_1", ref stScan1Status);
                    mMac.GetServoStatus("Scan_2", ref stScan2Status);
                    bHolder1_Org = stScan1Status.ORG;
                    bHolder1_Pos = stScan1Status.ELP;
                    bHolder2_Org = stScan2Status.ORG;
                    bHolder2_Pos = stScan2Status.ELP;

                    if ((bHolder1_Org && bHolder2_Org) || (bHolder1_Pos && bHolder2_Pos))
                    {
                        mAuto.iStep = 5500;
                        break;
                    }

                    if ((bHolder1_Org && bHolder2_Pos) || (bHolder1_Pos && bHolder2_Org))
                    {
                        mAuto.iStep = 5100;
                        break;
                    }
                    mMac.ShowAlarm("兩Scan軸位置無法由IO確認，請重新回原點", MESSAGETYPE.ERROR, true);
                    mMac.bEMGStatue = true;
                    break;
                #endregion #Scan軸第一次的狀態判斷

                // For the back PP and the front PP separately, one Z axis must be on its return
                // sensor and the other on its inspection sensor; anything else alarms and stays
                // here.
                case 5100:
                    #region #取得Back PP Z軸所有COnfigutation 數值
                    bBackZ1AtInspPos = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bBackZ1AtReturnPos = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bBackZ1AtGetPos = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bFrontZ1AtInspPos = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bFrontZ1AtReturnPos = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bBackZ2AtInspPos = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bBackZ2AtReturnPos = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bBackZ2AtGetPos = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bFrontZ2AtInspPos = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bFrontZ2AtReturnPos = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");



                    // Example: back Z1 at return with back Z2 at inspection passes. Both at
                    // return, or one axis with neither sensor on, fails.
                    if (!((bBackZ1AtReturnPos && bBackZ2AtInspPos) || (bBackZ1AtInspPos && bBackZ2AtReturnPos)))
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }

                    if (!((bFrontZ1AtReturnPos && bFrontZ2AtInspPos) || (bFrontZ1AtInspPos && bFrontZ2AtReturnPos)))
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }
                    mAuto.iStep = 5101;
                    #endregion #取得Back PP Z軸所有COnfigutation 數值
                    break;

                // Builds one target per Z axis from the sensor it is on now, with return taking
                // precedence over inspection; an axis with neither sensor on gets no entry.
                // sScanPPZMove is not a local, so the list is still there when step 5102 passes it
                // on the next call.
                case 5101:
                    #region #取得Back PP Z軸所有COnfigutation 數值
                    bBackZ1AtInspPos = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bBackZ1AtReturnPos = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bBackZ1AtGetPos = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bFrontZ1AtInspPos = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bFrontZ1AtReturnPos = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bBackZ2AtInspPos = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bBackZ2AtReturnPos = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bBackZ2AtGetPos = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bFrontZ2AtInspPos = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bFrontZ2AtReturnPos = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    if (sScanPPZMove.Count != 0)
                    {
                        sScanPPZMove.Clear();
                    }

                    if (bBackZ1AtReturnPos)
                    {
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    }
                    else if (bBackZ1AtInspPos)
                    {
                        sScanPPZMove.Add("BackPP_Z1_InspPos");
                    }

                    if (bFrontZ1AtReturnPos)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    }
                    else if (bFrontZ1AtInspPos)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");
                    }

                    if (bBackZ2AtReturnPos)
                    {
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    }
                    else if (bBackZ2AtInspPos)
                    {
                        sScanPPZMove.Add("BackPP_Z2_InspPos");
                    }

                    if (bFrontZ2AtReturnPos)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    }
                    else if (bFrontZ2AtInspPos)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");
                    }

                    mAuto.iStep = 5102;
                    #endregion #取得Back PP Z軸所有COnfigutation 數值
                    break;

                // Drives each Z axis to the position it already reports; increment 3 leads to
                // 5105.
                case 5102:
                    #region #PP移動至InspPosSensor位
                    if (mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 3) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                #endregion #PP移動至InspPosSensor位

                // If Scan_1 is already at origin and Scan_2 at positive limit, the slide at 5106
                // is skipped.
                case 5105:
                    mMac.GetServoStatus("Scan_1", ref stScan1Status);
                    mMac.GetServoStatus("Scan_2", ref stScan2Status);
                    bHolder1_Org = stScan1Status.ORG;
                    bHolder1_Pos = stScan1Status.ELP;
                    bHolder2_Org = stScan2Status.ORG;
                    bHolder2_Pos = stScan2Status.ELP;

                    if (bHolder1_Org && bHolder2_Pos)
                    {
                        mAuto.iStep = 5110;
                        break;
                    }
                    mAuto.iStep = 5106;
                    break;

                // Moves Scan_1 to its in-holder position and Scan_2 to its exchange position
                // together; increment 1 leads to 5107.
                case 5106:
                    #region #移動Scan1與Scan2
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 1) == false)
                    {
                        return mAuto.iError;
                    }
                    #endregion
                    break;

                // Confirms the slide through the sensors before any Z axis is lowered.
                case 5107:
                    mMac.GetServoStatus("Scan_1", ref stScan1Status);
                    mMac.GetServoStatus("Scan_2", ref stScan2Status);
                    bHolder1_Org = stScan1Status.ORG;
                    bHolder1_Pos = stScan1Status.ELP;
                    bHolder2_Org = stScan2Status.ORG;
                    bHolder2_Pos = stScan2Status.ELP;
                    if (bHolder1_Org && bHolder2_Pos)
                    {
                        mAuto.iStep = 5110;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                #region #確認第二站軸位置與無料片

                // The Z moves at 5120 are refused while the middle conveyor still reports a piece.
                case 5110:

                    if (CheckMiddleCVHasNOThings())
                    {
                        mAuto.iStep = 5120;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)料片存在，無法下降。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }

                #endregion #確認第二站軸位置與無料片
                // Sets the Z layout that the Scan#1 half starts from: back and front Z1 at
                // inspection, back and front Z2 at return. Increment 10 leads to 5130.
                case 5120:

                    List<string> sSensorMove = new List<string>();
                    sSensorMove.Add("BackPP_Z1_InspPos");
                    sSensorMove.Add("FrontPP_Z1_InspPos");
                    sSensorMove.Add("BackPP_Z2_ReturnPos");
                    sSensorMove.Add("FrontPP_Z2_ReturnPos");
                    #region #PP移動至InspPosSensor位
                    if (mMac.SubAutoMultiMotion(ref mAuto, sSensorMove, 10, false) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                #endregion #PP移動至InspPosSensor位
                // Start-up is done; the exchange loop begins at 20.
                case 5130:
                    mAuto.iStep = 20;
                    break;


                // Holders were found in the same state. Before anything moves, a PP whose two Z
                // axes both report the same position sensor is treated as an interference and
                // raises an alarm. After that, the same return/inspection pairing as step 5100 is
                // required.
                case 5500:
                    #region #取得Back PP Z軸所有COnfigutation 數值

                    bBackZ1AtInspPos = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bBackZ1AtReturnPos = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bBackZ1AtGetPos = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bFrontZ1AtInspPos = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bFrontZ1AtReturnPos = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bBackZ2AtInspPos = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bBackZ2AtReturnPos = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bBackZ2AtGetPos = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bFrontZ2AtInspPos = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bFrontZ2AtReturnPos = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Example: back Z1 and Z2 both on their get sensors raises the alarm here.
                    // Back Z1 on get and back Z2 on inspection passes this test but fails the
                    // pairing test below.
                    if ((bBackZ1AtInspPos && bBackZ2AtInspPos) || (bBackZ1AtReturnPos && bBackZ2AtReturnPos) || (bBackZ1AtGetPos && bBackZ2AtGetPos) || (bFrontZ1AtInspPos && bFrontZ2AtInspPos) || (bFrontZ1AtReturnPos && bFrontZ2AtReturnPos))
                    {
                        mMac.ShowAlarm("機構干涉，請檢察機構與IO位置", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }

                    if (!((bBackZ1AtReturnPos && bBackZ2AtInspPos) || (bBackZ1AtInspPos && bBackZ2AtReturnPos)))
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }

                    if (!((bFrontZ1AtReturnPos && bFrontZ2AtInspPos) || (bFrontZ1AtInspPos && bFrontZ2AtReturnPos)))
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }
                    mAuto.iStep = 5510;
                    #endregion #取得Back PP Z軸所有COnfigutation 數值
                    break;

                // Builds the same target list as step 5101 into sScanPPZMove, from the sensor each
                // Z axis is on now.
                case 5510:
                    #region #取得Back PP Z軸所有COnfigutation 數值

                    bBackZ1AtInspPos = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bBackZ1AtReturnPos = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bBackZ1AtGetPos = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bFrontZ1AtInspPos = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bFrontZ1AtReturnPos = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bBackZ2AtInspPos = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bBackZ2AtReturnPos = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bBackZ2AtGetPos = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bFrontZ2AtInspPos = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bFrontZ2AtReturnPos = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    if (sScanPPZMove.Count != 0)
                    {
                        sScanPPZMove.Clear();
                    }

                    if (bBackZ1AtReturnPos)
                    {
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    }
                    else if (bBackZ1AtInspPos)
                    {
                        sScanPPZMove.Add("BackPP_Z1_InspPos");
                    }

                    if (bFrontZ1AtReturnPos)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    }
                    else if (bFrontZ1AtInspPos)
                    {
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");
                    }

                    if (bBackZ2AtReturnPos)
                    {
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    }
                    else if (bBackZ2AtInspPos)
                    {
                        sScanPPZMove.Add("BackPP_Z2_InspPos");
                    }

                    if (bFrontZ2AtReturnPos)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    }
                    else if (bFrontZ2AtInspPos)
                    {
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");
                    }

                    mAuto.iStep = 5511;
                    #endregion #取得Back PP Z軸所有COnfigutation 數值
                    break;

                // Drives each Z axis to the position it already reports; increment 9 leads to
                // 5520.
                case 5511:
                    #region #PP移動至InspPosSensor位
                    if (mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 9) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                #endregion #PP移動至InspPosSensor位

                // Slides the holders into a known layout. A manual Scan B uses increment 6 to
                // reach 5526, which checks the mirrored sensors; Scan A and every other run use
                // increment 5 to reach 5525.
                case 5520:


                    #region #移動Scan2與Scan1
                    if (!bAutoRun && mAuto.bSingle)
                    {
                        if (bSingle)
                        {
                            if (bScanA)
                            {
                                if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5) == false)
                                {
                                    return mAuto.iError;
                                }
                                break;
                            }
                            else if (bScanB)
                            {
                                if (mMac.SubAuto2Motion(ref mAuto, "Scan_2_InHolderPos", "Scan_1_ExChangePos", 6) == false)
                                {
                                    return mAuto.iError;
                                }
                                break;
                            }
                            // Single mode with neither radio button checked leaves iStep at 5520.
                            break;
                        }
                    }
                    
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5) == false)
                    {
                        return mAuto.iError;
                    }
                    #endregion
                    break;

                // Requires Scan_1 at origin and Scan_2 at positive limit, then continues to the
                // conveyor check at 5530.
                case 5525:
                    mMac.GetServoStatus("Scan_1", ref stScan1Status);
                    mMac.GetServoStatus("Scan_2", ref stScan2Status);
                    bHolder1_Org = stScan1Status.ORG;
                    bHolder1_Pos = stScan1Status.ELP;
                    bHolder2_Org = stScan2Status.ORG;
                    bHolder2_Pos = stScan2Status.ELP;
                    if (bHolder1_Org && bHolder2_Pos)
                    {
                        mAuto.iStep = 5530;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;

                // Requires the mirrored layout after a manual Scan B slide: Scan_1 at positive
                // limit and Scan_2 at origin.
                case 5526:
                    mMac.GetServoStatus("Scan_1", ref stScan1Status);
                    mMac.GetServoStatus("Scan_2", ref stScan2Status);
                    bHolder1_Org = stScan1Status.ORG;
                    bHolder1_Pos = stScan1Status.ELP;
                    bHolder2_Org = stScan2Status.ORG;
                    bHolder2_Pos = stScan2Status.ELP;
                    if (bHolder1_Pos && bHolder2_Org)
                    {
                        mAuto.iStep = 5530;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 交接位時，正極限Sensor ON；Scan#2 Holder位時，原點Sensor ON。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                #region #確認第二站軸位置與無料片

                // Same conveyor emptiness check as step 5110, run before the Z moves at 5540.
                case 5530:

                    if (CheckMiddleCVHasNOThings())
                    {
                        mAuto.iStep = 5540;
                        break;
                    }
                    else
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)料片存在，無法下降。", MESSAGETYPE.ERROR, true);
                        mMac.bEMGStatue = true;
                        break;
                    }

                #endregion #確認第二站軸位置與無料片
                // Chooses the Z layout that matches the holder layout just set: the Scan#1 layout
                // for normal runs and Scan A, the mirrored one for a manual Scan B. A manual
                // single request with neither radio button checked gets an empty list.
                case 5540:

                    List<string> sSensorNext = new List<string>();
                    if (!bAutoRun && mAuto.bSingle && bSingle)
                    {
                        if (bScanA)
                        {
                            sSensorNext.Add("BackPP_Z1_InspPos");
                            sSensorNext.Add("FrontPP_Z1_InspPos");
                            sSensorNext.Add("BackPP_Z2_ReturnPos");
                            sSensorNext.Add("FrontPP_Z2_ReturnPos");
                        }
                        else if (bScanB)
                        {
                            sSensorNext.Add("BackPP_Z2_InspPos");
                            sSensorNext.Add("FrontPP_Z2_InspPos");
                            sSensorNext.Add("BackPP_Z1_ReturnPos");
                            sSensorNext.Add("FrontPP_Z1_ReturnPos");
                        }
                    }
                    else
                    {
                        sSensorNext.Add("BackPP_Z1_InspPos");
                        sSensorNext.Add("FrontPP_Z1_InspPos");
                        sSensorNext.Add("BackPP_Z2_ReturnPos");
                        sSensorNext.Add("FrontPP_Z2_ReturnPos");
                    }
                    #region #PP移動至InspPosSensor位
                    if (mMac.SubAutoMultiMotion(ref mAuto, sSensorNext, 10) == false)
                    {
                        return mAuto.iError;
                    }
                    else
                    {
                        break;
                    }
                #endregion #PP移動至InspPosSensor位

                // Start-up is done. The exchange loop begins at 20, where a manual Scan B goes on
                // to 1005.
                case 5550:
                    mAuto.iStep = 20;
                    break;
            }
            #endregion 狀態區
            // Returned after every step that did not return early, whether or not iStep changed;
            // only helper failures return mAuto.iError.
            return -1;

        }
    }
}
