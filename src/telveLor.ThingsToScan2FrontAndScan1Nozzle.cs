/*
 * Two manual step sequences drive two Scan axes and four pick-and-place Z axes (Back and Front, Z1
 * and Z2), one tick per call. Each call runs one case of a switch on mAuto.iStep and returns -1 to
 * continue, or mAuto.iError when a motion helper reports failure. Both sequences start at step 0
 * and jump to a shared preparation block (5000 and up). That block reads the Scan limit sensors
 * and Z position sensors, re-seats every Z axis at the taught position it already reads at, and
 * puts Scan#1 at the holder and Scan#2 at the exchange position before returning to step 20. The
 * field sScanPPZMove carries the re-seat target list between calls, and each method logs step
 * changes through its own record field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace telveLor
{
    public partial class telveLor : Form
    {
        #region ThingsToScan2Front
        /// <summary>
        /// 物料回前站
        /// </summary>
        private int ThingsToScan2FrontStageRun(ref CPC.AutoRunData mAuto)
        {
            // Allowed gap between a Z axis's actual coordinate and its taught position in the step
            // 75 interlock. For example, taught 15.0 and actual 16.5 gives 1.5, which passes;
            // actual 17.2 gives 2.2, which fails.
            double dSafetyPos = 2.0;

            // All locals are rebuilt on every call, so only mAuto.iStep and class fields carry
            // state from one tick to the next. Each case must read the sensors it uses itself.
            bool bScan1ORG = false;
            bool bScan1ELP = false;
            bool bScan2ORG = false;
            bool bScan2ELP = false;

            // Sensor flags for the four Z axes. Only the Back axes have a GetPos sensor, and those
            // flags are only used in the interference test at step 5500.
            bool bInspPosSensor_Back_Z1 = false;
            bool bReturnPosSensor_Back_Z1 = false;
            bool bGetPosSensor_Back_Z1 = false;

            bool bInspPosSensor_Front_Z1 = false;
            bool bReturnPosSensor_Front_Z1 = false;

            bool bInspPosSensor_Back_Z2 = false;
            bool bReturnPosSensor_Back_Z2 = false;
            bool bGetPosSensor_Back_Z2 = false;

            bool bInspPosSensor_Front_Z2 = false;
            bool bReturnPosSensor_Front_Z2 = false;

            // Filled by mMac.GetServoStatus. ORG and ELP are then copied into the four Scan flags
            // above.
            CPC.ServoStatus mServoStatus_1 = new CPC.ServoStatus();
            CPC.ServoStatus mServoStatus_2 = new CPC.ServoStatus();
            // A fresh list on each call, so a multi-axis step rebuilds the same four targets every
            // tick until the motion helper moves on.
            List<string> sList = new List<string>();

            // bZ1Move is computed from the Back pair and bZ2Move from the Front pair. Each is true
            // when that pair's Z1 and Z2 read at opposite Return/Insp sensors.
            bool bZ1Move = false;
            bool bZ2Move = false;

            #region case
            // Case numbers after a motion or wait call are spaced by the number passed to that
            // call: 30 with 10 is followed by 40, and 70 with 5 by 75. Renumbering a case means
            // keeping that gap in step.
            switch (mAuto.iStep)
            {
                // Lights the button and goes to the preparation block first. Steps 20 to 130 are
                // only reached through 5120 or 5540.
                case 0:
                    ButtonChangeColor(btn_manualthingstoscan2front.Name, true);
                    mAuto.iStep = 5000;
                    break;
                // Entry check for the transfer itself. Scan#1 must read its origin sensor and
                // Scan#2 its positive limit, which is the state the preparation block leaves.
                case 20:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;

                    if (bScan1ORG && bScan2ELP)
                        mAuto.iStep = 30;
                    else
                    {
                        // On failure the step is left unchanged and the emergency flag is raised,
                        // so a later call would run this same check again.
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;

                case 30:
                    // Lowers Back Z1 to its get position. An empty true branch means the helper
                    // moves the step on itself, and false returns the error code at once.
                    if (mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_GetPos", 10, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 40:
                    // Vacuum call on channel 0 before the settle wait. The result is checked only
                    // after the configured WaitVacDelayTime has passed at step 50.
                    BackVaccum(0, false);
                    mAuto.iStep = 50;
                    break;
                case 50:
                    // Waits the configured delay. The 10 passed here matches the gap to case 60.
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                case 60:
                    // If the vacuum check on channel 0 fails, the sequence stops with an alarm
                    // before any Z axis leaves the get position.
                    if (CheckBackVaccum(0))
                    {
                        mAuto.iStep = 70;
                    }
                    else
                    {
                        mMac.ShowAlarm("背檢Scan#1 PP真空異常", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 70:
                    // Raises Back Z1 to the inspection position. The 5 passed here matches the gap
                    // to the interlock at 75.
                    if (mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_InspPos", 5, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 75:
                    // Swap interlock: Z1 on both sides must be at InspPos and Z2 on both sides at
                    // ReturnPos. Each axis must pass both its input and a coordinate within
                    // dSafetyPos of its taught value, so one failing axis blocks the Scan
                    // exchange.
                    if (mMac.GetInIO("BackPP_Z1_InspPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < dSafetyPos &&
                         mMac.GetInIO("FrontPP_Z1_InspPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < dSafetyPos &&
                         mMac.GetInIO("BackPP_Z2_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < dSafetyPos &&
                         mMac.GetInIO("FrontPP_Z2_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < dSafetyPos)
                        mAuto.iStep = 80;
                    else
                    {
                        // Alarm text: the Scan#1 PP Z axes are not at the inspection position or
                        // the Scan#2 PP Z axes are not at the return position, so the two Scan
                        // axes cannot exchange.
                        mMac.ShowAlarm("Scan#1 PP Z軸不再檢測位、Scan#2 PP Z軸不再回程位，兩Scan軸無法交換。", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 80:
                    // Exchanges the two Scan axes in one call: Scan_2 goes to the holder and
                    // Scan_1 to the exchange position, the reverse of the preparation layout.
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_2_InHolderPos", "Scan_1_ExChangePos", 5, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 85:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;

                    // Confirms the reversed layout: Scan#1 must read its positive limit and Scan#2
                    // its origin. This is the mirror of the check at step 20.
                    if (bScan1ELP && bScan2ORG)
                        mAuto.iStep = 90;
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 交接位時，正極限Sensor ON；Scan#2 Holder位時，原點Sensor ON。", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 90:
                    // Puts down on the Scan#1 side and picks up on the Scan#2 side in one
                    // multi-axis motion. Back Z1 goes to PutPos and Front Z2 to GetPos, while the
                    // other two axes hold Insp/Return.
                    sList.Add("BackPP_Z2_InspPos");
                    sList.Add("FrontPP_Z2_GetPos");
                    sList.Add("BackPP_Z1_PutPos");
                    sList.Add("FrontPP_Z1_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, sList, 10, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;

                case 100:
                    // Changes the vacuum on Back channel 0 and Front channel 1 together. No vacuum
                    // check follows this step, only the timed wait at 110.
                    BackVaccum(0, true);
                    FrontVaccum(1, false);
                    mAuto.iStep = 110;
                    break;
                case 110:
                    // Same WaitVacDelayTime setting as step 50, here letting the vacuum change
                    // settle before the Z axes lift at 120.
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                case 120:
                    // Final lift: both Z2 axes go to InspPos and both Z1 axes to ReturnPos, ending
                    // with the two pairs in opposite positions.
                    sList.Add("BackPP_Z2_InspPos");
                    sList.Add("FrontPP_Z2_InspPos");
                    sList.Add("BackPP_Z1_ReturnPos");
                    sList.Add("FrontPP_Z1_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, sList, 10, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;

                case 130:
                    // Step 130 only forwards to the finish step, so the sequence ends after the
                    // lift completes.
                    mAuto.iStep = 9999;
                    break;

                #region 增加IO檢查狀態，是否回Normal Sensor位
                case 5000:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;
                    // Routing by Scan limit sensors. Both axes on the same sensor (both origin or
                    // both limit) go to the 5500 path, which adds an interference test; opposite
                    // sensors go to 5100. Any other mix, such as neither axis on a sensor, raises
                    // an alarm.
                    if ((bScan1ORG && bScan2ORG) || (bScan1ELP && bScan2ELP))
                        mAuto.iStep = 5500;
                    else if ((bScan1ORG && bScan2ELP) || (bScan1ELP && bScan2ORG))
                        mAuto.iStep = 5100;
                    else
                    {
                        // Alarm text: the two Scan axis positions cannot be confirmed from IO, and
                        // the axes should be homed again.
                        mMac.ShowAlarm("兩Scan軸位置無法由IO確認，請重新回原點", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5100:
                    bInspPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bReturnPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bGetPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");

                    bInspPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bReturnPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");

                    bInspPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bReturnPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bGetPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-GetPosSensor");

                    bInspPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bReturnPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Example: Back Z1 at ReturnPos and Back Z2 at InspPos makes bZ1Move true.
                    // Back Z1 at InspPos with Back Z2 off both sensors makes it false and raises
                    // the alarm below.
                    bZ1Move = (bReturnPosSensor_Back_Z1 && bInspPosSensor_Back_Z2 || (bInspPosSensor_Back_Z1 && bReturnPosSensor_Back_Z2)) ? true : false;
                    bZ2Move = (bReturnPosSensor_Front_Z1 && bInspPosSensor_Front_Z2 || (bInspPosSensor_Front_Z1 && bReturnPosSensor_Front_Z2)) ? true : false;

                    if (bZ1Move && bZ2Move)
                        mAuto.iStep = 5101;
                    else
                    {
                        // Alarm text: the cycling PP Z axes are not at a sensor position, so the
                        // cycling PP action cannot run.
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5101:
                    // Sensors are read again because this is a new call. The list below reflects
                    // the state at this tick, not the one checked at 5100.
                    bInspPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bReturnPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bGetPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");

                    bInspPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bReturnPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");

                    bInspPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bReturnPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bGetPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-GetPosSensor");

                    bInspPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bReturnPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // sScanPPZMove is a class field so the list survives until step 5102 finishes
                    // over later calls. It is emptied first so targets from an earlier run are not
                    // added to.
                    if (sScanPPZMove.Count != 0)
                        sScanPPZMove.Clear();

                    // Each axis is sent back to the taught position whose sensor it already reads,
                    // with ReturnPos taken first if both are on. An axis on neither sensor gets no
                    // entry and is not moved.
                    if (bReturnPosSensor_Back_Z1)
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    else if (bInspPosSensor_Back_Z1)
                        sScanPPZMove.Add("BackPP_Z1_InspPos");

                    if (bReturnPosSensor_Front_Z1)
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    else if (bInspPosSensor_Front_Z1)
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");

                    if (bReturnPosSensor_Back_Z2)
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    else if (bInspPosSensor_Back_Z2)
                        sScanPPZMove.Add("BackPP_Z2_InspPos");

                    if (bReturnPosSensor_Front_Z2)
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    else if (bInspPosSensor_Front_Z2)
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");

                    // The list is built in one tick and moved in the next, so the motion sees a
                    // fixed target set.
                    mAuto.iStep = 5102;
                    break;
                case 5102:
                    // Re-seats the Z axes at the positions collected at 5101. The 3 passed matches
                    // the gap to 5105.
                    if (mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 3, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 5105:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;

                    // If Scan#1 already reads its origin and Scan#2 its positive limit, the Scan
                    // move is skipped and the flow goes straight to the Z move at 5110.
                    if (bScan1ORG)
                    {
                        if (bScan2ELP)
                        {//Scan#1 Holder位時，Sensor ON；Scan#2 交接位時，Sensor ON，二邊都到位
                            mAuto.iStep = 5110;
                            break;
                        }
                    }
                    mAuto.iStep = 5106;
                    break;
                case 5106:
                    // Puts Scan_1 in the holder and Scan_2 at the exchange position. The 1 passed
                    // matches the gap to the recheck at 5107.
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 1, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 5107:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;

                    if (bScan1ORG)
                    {
                        if (bScan2ELP)
                        {//Scan#1 Holder位時，Sensor ON；Scan#2 交接位時，Sensor ON，二邊都到位
                            mAuto.iStep = 5110;
                            break;
                        }
                    }
                    // Reached only when the move at 5106 finished without both sensors showing the
                    // expected layout, so the alarm halts here instead of looping back to move
                    // again.
                    mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", CPC.MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                    break;
                case 5110:
                    // Leaves both Z1 axes at InspPos and both Z2 axes at ReturnPos. This is the
                    // exact layout that the step 75 interlock and its coordinate tolerance later
                    // require.
                    sList.Add("BackPP_Z1_InspPos");
                    sList.Add("FrontPP_Z1_InspPos");
                    sList.Add("BackPP_Z2_ReturnPos");
                    sList.Add("FrontPP_Z2_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, sList, 10, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return     
                    break;
                case 5120:
                    // Returns to the sequence's own step 20, which re-verifies the Scan sensors
                    // before any transfer motion.
                    mAuto.iStep = 20;
                    break;

                case 5500:
                    bInspPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bReturnPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bGetPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");

                    bInspPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bReturnPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");

                    bInspPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bReturnPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bGetPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-GetPosSensor");

                    bInspPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bReturnPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
                    // Interference test: on either side, Z1 and Z2 reading the same sensor
                    // together means the mechanism is in an impossible or colliding state, so it
                    // alarms and stops before any motion. The break skips the bZ1Move test for
                    // this tick.
                    if ((bInspPosSensor_Back_Z1 && bInspPosSensor_Back_Z2) || (bReturnPosSensor_Back_Z1 && bReturnPosSensor_Back_Z2)
                        || (bGetPosSensor_Back_Z1 && bGetPosSensor_Back_Z2) || (bInspPosSensor_Front_Z1 && bInspPosSensor_Front_Z2)
                        || (bReturnPosSensor_Front_Z1 && bReturnPosSensor_Front_Z2))
                    {
                        // Alarm text: mechanism interference, and the mechanism and IO positions
                        // should be checked.
                        mMac.ShowAlarm("機構干涉，請檢察機構與IO位置", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                        break;
                    }

                    // Same pair test as step 5100, so this path also needs each side's Z1 and Z2
                    // at opposite Return/Insp sensors.
                    bZ1Move = (bReturnPosSensor_Back_Z1 && bInspPosSensor_Back_Z2 || (bInspPosSensor_Back_Z1 && bReturnPosSensor_Back_Z2)) ? true : false;
                    bZ2Move = (bReturnPosSensor_Front_Z1 && bInspPosSensor_Front_Z2 || (bInspPosSensor_Front_Z1 && bReturnPosSensor_Front_Z2)) ? true : false;

                    if (bZ1Move && bZ2Move)
                        mAuto.iStep = 5510;
                    else
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5510:
                    bInspPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bReturnPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bGetPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");

                    bInspPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bReturnPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");

                    bInspPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bReturnPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bGetPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-GetPosSensor");

                    bInspPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bReturnPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Rebuilds the shared re-seat list exactly as step 5101 does, using the same
                    // Return-before-Insp preference for each axis.
                    if (sScanPPZMove.Count != 0)
                        sScanPPZMove.Clear();

                    if (bReturnPosSensor_Back_Z1)
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    else if (bInspPosSensor_Back_Z1)
                        sScanPPZMove.Add("BackPP_Z1_InspPos");

                    if (bReturnPosSensor_Front_Z1)
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    else if (bInspPosSensor_Front_Z1)
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");

                    if (bReturnPosSensor_Back_Z2)
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    else if (bInspPosSensor_Back_Z2)
                        sScanPPZMove.Add("BackPP_Z2_InspPos");

                    if (bReturnPosSensor_Front_Z2)
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    else if (bInspPosSensor_Front_Z2)
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");

                    mAuto.iStep = 5511;
                    break;
                case 5511:
                    // The 9 passed matches the gap to 5520 in this path. The same motion is given
                    // 3 on the 5100 path, where the next case is 5105.
                    if (mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 9, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 5520:
                    // Unlike the 5100 path, the Scan move is always made here, since the axes
                    // start on the same sensor and cannot already be in the holder/exchange
                    // layout.
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 5525:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;

                    // Post-move check with no retry: anything other than Scan#1 at origin and
                    // Scan#2 at its positive limit raises the alarm and keeps the step at 5525.
                    if (bScan1ORG)
                    {
                        if (bScan2ELP)
                        {//Scan#1 Holder位時，Sensor ON；Scan#2 交接位時，Sensor ON，二邊都到位
                            mAuto.iStep = 5530;
                            break;
                        }
                    }
                    mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", CPC.MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                    break;
                case 5530:
                    // Same target layout as step 5110, so both preparation paths hand over to step
                    // 20 in one state.
                    sList.Add("BackPP_Z1_InspPos");
                    sList.Add("FrontPP_Z1_InspPos");
                    sList.Add("BackPP_Z2_ReturnPos");
                    sList.Add("FrontPP_Z2_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, sList, 10, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return     
                    break;
                case 5540:
                    // End of the same-sensor path; it rejoins the transfer at step 20 just as 5120
                    // does.
                    mAuto.iStep = 20;
                    break;
                case 9999:
                    // Clears the run flag and the button color and calls ClearCheckInputIO. The
                    // step stays 9999, so any further call repeats these three actions without
                    // moving anything.
                    bThingsToScan2FrontStageRun = false;
                    ButtonChangeColor(btn_manualthingstoscan2front.Name, false);
                    mMac.ClearCheckInputIO();
                    break;
                #endregion
            }
            #endregion

            // Logs only when the step differs from the last one logged for this sequence. Because
            // this runs after the switch, the logged value is the step that the next call will
            // execute.
            if (nRecordThingsToScan2FrontStageRunStep != mAuto.iStep)
            {
                nRecordThingsToScan2FrontStageRunStep = mAuto.iStep;
                mMac.SaveAutoLog("ThingsToScan2FrontStageRun, Step = " + mAuto.iStep);
            }

            // -1 means still running. Error exits return mAuto.iError from inside the switch and
            // skip the step log above.
            return -1;  //注意Normal需要在最後return -1
        }
        #endregion
        #region ManualAdjustScan1NozzelRun
        /// <summary>
        /// Manual Scan#1 nozzle adjustment sequence. It uses the same preparation block as the
        /// transfer sequence, then moves Back Z1 to a fixed offset from its taught get position and
        /// finishes. It returns -1 to continue or mAuto.iError on a motion failure.
        /// </summary>
        private int ManualAdjustScan1NozzelRun(ref CPC.AutoRunData mAuto)
        {
            bool bScan1ORG = false;
            bool bScan1ELP = false;
            bool bScan2ORG = false;
            bool bScan2ELP = false;

            bool bInspPosSensor_Back_Z1 = false;
            bool bReturnPosSensor_Back_Z1 = false;
            bool bGetPosSensor_Back_Z1 = false;

            bool bInspPosSensor_Front_Z1 = false;
            bool bReturnPosSensor_Front_Z1 = false;

            bool bInspPosSensor_Back_Z2 = false;
            bool bReturnPosSensor_Back_Z2 = false;
            bool bGetPosSensor_Back_Z2 = false;

            bool bInspPosSensor_Front_Z2 = false;
            bool bReturnPosSensor_Front_Z2 = false;

            CPC.ServoStatus mServoStatus_1 = new CPC.ServoStatus();
            CPC.ServoStatus mServoStatus_2 = new CPC.ServoStatus();
            // Kept for the 5110 and 5530 multi-axis steps, which rebuild it on each call as in the
            // transfer sequence.
            List<string> sList = new List<string>();

            bool bZ1Move = false;
            bool bZ2Move = false;

            // Steps 5000 to 5540 mirror the transfer sequence case for case. Only steps 20 and 30,
            // the button, the run flag and the log record field differ.
            switch (mAuto.iStep)
            {
                case 0:
                    // Starts by lighting this sequence's own button, then goes to the preparation
                    // block at 5000.
                    ButtonChangeColor(btn_manualadjustscan1nozzle.Name, true);
                    mAuto.iStep = 5000;
                    break;
                case 20:
                    // The target is computed on each call from the taught BackPP_Z1_GetPos value.
                    // For example, a taught 35.0 gives a target of 15.0, 20.0 less than the get
                    // position.
                    double z_get = mMac.GetMechanism("BackPP_Z1_GetPos");
                    // Single-axis move of BackPP_Z1 to the computed coordinate. The 10 passed
                    // matches the gap to case 30.
                    if (mMac.SubAutoPosMotion(ref mAuto, "BackPP_Z1", z_get-20.0, true, false, 1f, 10, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return 
                    
                    break;

                case 30:
                    // Once the offset move completes, the sequence ends with no vacuum or Scan
                    // action.
                    mAuto.iStep = 9999;
                    break;

                #region 增加IO檢查狀態，是否回Normal Sensor位
                case 5000:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;
                    // Same sensor routing as the transfer sequence: same-sensor Scan axes take the
                    // 5500 path and opposite-sensor axes the 5100 path.
                    if ((bScan1ORG && bScan2ORG) || (bScan1ELP && bScan2ELP))
                        mAuto.iStep = 5500;
                    else if ((bScan1ORG && bScan2ELP) || (bScan1ELP && bScan2ORG))
                        mAuto.iStep = 5100;
                    else
                    {
                        mMac.ShowAlarm("兩Scan軸位置無法由IO確認，請重新回原點", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5100:
                    bInspPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bReturnPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bGetPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");

                    bInspPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bReturnPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");

                    bInspPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bReturnPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bGetPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-GetPosSensor");

                    bInspPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bReturnPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Back pair feeds bZ1Move and Front pair feeds bZ2Move. Both must read at
                    // opposite Return/Insp sensors before any Z axis is re-seated.
                    bZ1Move = (bReturnPosSensor_Back_Z1 && bInspPosSensor_Back_Z2 || (bInspPosSensor_Back_Z1 && bReturnPosSensor_Back_Z2)) ? true : false;
                    bZ2Move = (bReturnPosSensor_Front_Z1 && bInspPosSensor_Front_Z2 || (bInspPosSensor_Front_Z1 && bReturnPosSensor_Front_Z2)) ? true : false;

                    if (bZ1Move && bZ2Move)
                        mAuto.iStep = 5101;
                    else
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5101:
                    bInspPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bReturnPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bGetPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");

                    bInspPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bReturnPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");

                    bInspPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bReturnPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bGetPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-GetPosSensor");

                    bInspPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bReturnPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // This sequence writes to the same sScanPPZMove field as the transfer
                    // sequence. The field is cleared and refilled here before step 5102 reads it.
                    if (sScanPPZMove.Count != 0)
                        sScanPPZMove.Clear();

                    if (bReturnPosSensor_Back_Z1)
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    else if (bInspPosSensor_Back_Z1)
                        sScanPPZMove.Add("BackPP_Z1_InspPos");

                    if (bReturnPosSensor_Front_Z1)
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    else if (bInspPosSensor_Front_Z1)
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");

                    if (bReturnPosSensor_Back_Z2)
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    else if (bInspPosSensor_Back_Z2)
                        sScanPPZMove.Add("BackPP_Z2_InspPos");

                    if (bReturnPosSensor_Front_Z2)
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    else if (bInspPosSensor_Front_Z2)
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");

                    mAuto.iStep = 5102;
                    break;
                case 5102:
                    // The 3 passed matches the gap to case 5105, as in the transfer sequence.
                    if (mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 3, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 5105:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;

                    // An already correct Scan layout skips the Scan move and goes straight to
                    // 5110.
                    if (bScan1ORG)
                    {
                        if (bScan2ELP)
                        {//Scan#1 Holder位時，Sensor ON；Scan#2 交接位時，Sensor ON，二邊都到位
                            mAuto.iStep = 5110;
                            break;
                        }
                    }
                    mAuto.iStep = 5106;
                    break;
                case 5106:
                    // Moves Scan_1 to the holder and Scan_2 to the exchange position, with the gap
                    // of 1 to the recheck at 5107.
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 1, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 5107:
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;

                    if (bScan1ORG)
                    {
                        if (bScan2ELP)
                        {//Scan#1 Holder位時，Sensor ON；Scan#2 交接位時，Sensor ON，二邊都到位
                            mAuto.iStep = 5110;
                            break;
                        }
                    }
                    // The move at 5106 did not leave the required sensor layout, so it alarms and
                    // stays at 5107 without retrying.
                    mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", CPC.MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                    break;
                case 5110:
                    // Parks both Z1 axes at InspPos and both Z2 axes at ReturnPos before the
                    // offset move at step 20.
                    sList.Add("BackPP_Z1_InspPos");
                    sList.Add("FrontPP_Z1_InspPos");
                    sList.Add("BackPP_Z2_ReturnPos");
                    sList.Add("FrontPP_Z2_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, sList, 10, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return     
                    break;
                case 5120:
                    // Hands over to step 20, which has no Scan sensor check in this sequence.
                    mAuto.iStep = 20;
                    break;

                case 5500:
                    bInspPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bReturnPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bGetPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");

                    bInspPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bReturnPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");

                    bInspPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bReturnPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bGetPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-GetPosSensor");

                    bInspPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bReturnPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
                    // Same interference test as the transfer sequence: Z1 and Z2 on one side
                    // reading the same sensor stops with an alarm.
                    if ((bInspPosSensor_Back_Z1 && bInspPosSensor_Back_Z2) || (bReturnPosSensor_Back_Z1 && bReturnPosSensor_Back_Z2)
                        || (bGetPosSensor_Back_Z1 && bGetPosSensor_Back_Z2) || (bInspPosSensor_Front_Z1 && bInspPosSensor_Front_Z2)
                        || (bReturnPosSensor_Front_Z1 && bReturnPosSensor_Front_Z2))
                    {
                        mMac.ShowAlarm("機構干涉，請檢察機構與IO位置", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                        break;
                    }

                    bZ1Move = (bReturnPosSensor_Back_Z1 && bInspPosSensor_Back_Z2 || (bInspPosSensor_Back_Z1 && bReturnPosSensor_Back_Z2)) ? true : false;
                    bZ2Move = (bReturnPosSensor_Front_Z1 && bInspPosSensor_Front_Z2 || (bInspPosSensor_Front_Z1 && bReturnPosSensor_Front_Z2)) ? true : false;

                    if (bZ1Move && bZ2Move)
                        mAuto.iStep = 5510;
                    else
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", CPC.MESSAGETYPE.ERROR, true, false);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5510:
                    // Sensors are read again at this tick to build the re-seat list for step 5511.
                    bInspPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bReturnPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bGetPosSensor_Back_Z1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");

                    bInspPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bReturnPosSensor_Front_Z1 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");

                    bInspPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bReturnPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bGetPosSensor_Back_Z2 = mMac.GetInIO("BackPP-Z2-GetPosSensor");

                    bInspPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bReturnPosSensor_Front_Z2 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    if (sScanPPZMove.Count != 0)
                        sScanPPZMove.Clear();

                    if (bReturnPosSensor_Back_Z1)
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    else if (bInspPosSensor_Back_Z1)
                        sScanPPZMove.Add("BackPP_Z1_InspPos");

                    if (bReturnPosSensor_Front_Z1)
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    else if (bInspPosSensor_Front_Z1)
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");

                    if (bReturnPosSensor_Back_Z2)
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    else if (bInspPosSensor_Back_Z2)
                        sScanPPZMove.Add("BackPP_Z2_InspPos");

                    if (bReturnPosSensor_Front_Z2)
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    else if (bInspPosSensor_Front_Z2)
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");

                    mAuto.iStep = 5511;
                    break;
                case 5511:
                    // The 9 passed matches the gap to 5520.
                    if (mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 9, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 5520:
                    // Always moves the Scan axes on this path, with the 5 passed matching the gap
                    // to 5525.
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return            
                    break;
                case 5525:
                    // Checks only the layout reached at 5520, and raises an alarm rather than
                    // retrying.
                    mMac.GetServoStatus("Scan_1", ref mServoStatus_1);
                    mMac.GetServoStatus("Scan_2", ref mServoStatus_2);
                    bScan1ORG = mServoStatus_1.ORG;
                    bScan1ELP = mServoStatus_1.ELP;
                    bScan2ORG = mServoStatus_2.ORG;
                    bScan2ELP = mServoStatus_2.ELP;

                    if (bScan1ORG)
                    {
                        if (bScan2ELP)
                        {//Scan#1 Holder位時，Sensor ON；Scan#2 交接位時，Sensor ON，二邊都到位
                            mAuto.iStep = 5530;
                            break;
                        }
                    }
                    mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", CPC.MESSAGETYPE.ERROR, true, false);
                    mMac.bEMGStatue = true;
                    break;
                case 5530:
                    // Same final Z layout as step 5110 before this sequence's own step 20.
                    sList.Add("BackPP_Z1_InspPos");
                    sList.Add("FrontPP_Z1_InspPos");
                    sList.Add("BackPP_Z2_ReturnPos");
                    sList.Add("FrontPP_Z2_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, sList, 10, false))
                    {
                    }
                    else
                        return mAuto.iError;  //注意Error需要在最後return     
                    break;
                case 5540:
                    // End of the same-sensor path, going on to the BackPP_Z1 offset move at 20.
                    mAuto.iStep = 20;
                    break;
                case 9999:
                    // Clears this sequence's run flag and button. Like the transfer sequence, it
                    // stays at 9999 and repeats this on any later call.
                    bManualAdjustNozzleScan1Run = false;
                    ButtonChangeColor(btn_manualadjustscan1nozzle.Name, false);
                    mMac.ClearCheckInputIO();
                    break;
                #endregion
            }

            // Uses its own record field, so the two sequences' step logs do not suppress each
            // other.
            if (nRecordManualAdjustScan1NozzelRunStep != mAuto.iStep)
            {
                nRecordManualAdjustScan1NozzelRunStep = mAuto.iStep;
                mMac.SaveAutoLog("ManualAdjustScan1NozzelRun, Step = " + mAuto.iStep);
            }

            // -1 means still running. A motion failure returns mAuto.iError earlier and is not
            // logged here.
            return -1;  //注意Normal需要在最後return -1
        }
        #endregion
    }
}
