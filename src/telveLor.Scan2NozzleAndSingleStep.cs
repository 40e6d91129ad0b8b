/*
 * Runs a manual Scan#2 nozzle-adjust sequence as a step machine. It also handles the form's
 * single-step start and stop buttons, button colouring and string-keyed parameter commands.
 * ManualAdjustScan2NozzelRun runs only the case for the current mAuto.iStep on each call, so the
 * sequence advances across successive calls. Both of its preparation branches seat the Z heads and
 * place the scan axes, then rejoin at step 20 and finish at 9999. The sScanPPZMove field carries a
 * planned move list from one step to the next. The single-step handlers and CheckAllStepDone share
 * Lock_ManualStart over the mAutoRun flags, and ButtonChangeColor moves colour changes onto the
 * button's UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
 
using System.Windows.Forms;
using System.Reflection;






namespace telveLor
{
    public partial class telveLor : Form
    {
        #region -- Nozzle Scan2 Adjust --
        /// <summary>
        /// Runs one step per call, keyed on mAuto.iStep. Returns -1 when the step ran, is waiting,
        /// or raised an alarm. Returns mAuto.iError when a motion helper reports false. Alarm
        /// branches set mMac.bEMGStatue and leave iStep unchanged. From 0 the path is 5000, then
        /// either 5100 to 5120 or 5500 to 5540, both rejoining at 20, then 30, 40, 50 and 9999.
        /// </summary>
        private int ManualAdjustScan2NozzelRun(ref CPC.AutoRunData mAuto)
        {
            // Used only by the interlock in step 20, as a strict limit: a difference of exactly
            // 2.000 fails.
            double dSafetyPos = 2.000;

            // Servo limit-sensor snapshots. They are locals, so each call starts with them false,
            // and any step that tests them must read them again first.
            bool bScan1ORG = false;
            bool bScan1ELP = false;
            bool bScan2ORG = false;
            bool bScan2ELP = false;

            // Z-head sensor snapshots. Every step that tests them re-reads them, and nothing
            // carries over between calls.
            bool bBackPPZ1InspPosSensor = false;
            bool bBackPPZ1Return = false;
            bool bBackPPZ1Catch = false;
            bool bFrontPPZ1InspPosSensor = false;
            bool bFrontPPZ1Return = false;
            bool bBackPPZ2InspPosSensor = false;
            bool bBackPPZ2Return = false;
            bool bBackPPZ2Catch = false;
            bool bFrontPPZ2InspPosSensor = false;
            bool bFrontPPZ2Return = false;

            
            // A step value with no case does nothing here and still reaches the logging below and
            // returns -1.
            switch (mAuto.iStep)
            {
                    
                // no job run
                case 0:
                    // 按鈕變色
                    ButtonChangeColor(btn_manualadjustscan2nozzle.Name, true);
                    // The first real step classifies where both scan axes sit. Steps 20 to 50 are
                    // reached only after one of the two preparation branches.
                    mAuto.iStep = 5000;
                    break;
                // Common tail, entered from step 5120 or step 5540.
                case 20:
                    // Every Z head must show its sensor and also be within dSafetyPos (2.000) of its
                    // taught position. Example: a reading of 101.5 against a taught 100.0 passes,
                    // and 102.5 fails. This is the interlock that must hold before the scan axes
                    // swap places.
                    if (mMac.GetInIO("BackPP_Z1_InspPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < dSafetyPos &&
                       mMac.GetInIO("FrontPP_Z1_InspPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < dSafetyPos &&
                       mMac.GetInIO("BackPP_Z2_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < dSafetyPos &&
                       mMac.GetInIO("FrontPP_Z2_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < dSafetyPos)
                    {
                        mAuto.iStep = 30;
                    }
                    else
                    {
                        // On failure the step stays at 20 and the emergency flag is raised.
                        // Nothing in this method clears that flag.
                        mMac.ShowAlarm("Scan#1 PP Z軸不再檢測位、Scan#2 PP Z軸不再回程位，兩Scan軸無法交換。", CPC.MESSAGETYPE.WARNING, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 30:
                    // Moves Scan_2 to its holder position and Scan_1 to its exchange position, the
                    // reverse of the pose set up in steps 5106 and 5520. The trailing 10 equals
                    // the gap from 30 to case 40, the next step handled.
                    if (mMac.SubAuto2Motion(ref mAuto,
                        "Scan_2" + "_InHolderPos",
                        "Scan_1" + "_ExChangePos", 10))
                    {

                    }
                    else
                        return mAuto.iError;
                    break;
                case 40:
                    // The target is 20.000 below the taught BackPP_Z2 catch position. Example: a
                    // taught 55.000 gives a target of 35.000.
                    double dScanBackCatchPos = mMac.GetMechanism("BackPP_Z2_GetPos");
                    // Moves only BackPP_Z2 to that absolute value. The trailing 10 equals the gap
                    // from 40 to case 50.
                    if (mMac.SubAutoPosMotion(ref mAuto,
                        "BackPP_Z2",
                        dScanBackCatchPos - 20.000,
                        true, false, 1.0f, 10))
                    {

                    }
                    else
                        return mAuto.iError;
                    break;

                case 50:
                    // Hands over to step 9999 for cleanup.
                    mAuto.iStep = 9999;
                    break;

                case 5000:
                    // Reads the ORG and ELP flags of both scan servos. The alarm text in step 5107
                    // calls these the origin sensor and the positive-limit sensor.
                    CPC.ServoStatus scan1ServoStatus = new CPC.ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref scan1ServoStatus);
                    CPC.ServoStatus scan2ServoStatus = new CPC.ServoStatus();
                    mMac.GetServoStatus("Scan_2", ref scan2ServoStatus);
                    bScan1ORG = scan1ServoStatus.ORG;
                    bScan1ELP = scan1ServoStatus.ELP;
                    bScan2ORG = scan2ServoStatus.ORG;
                    bScan2ELP = scan2ServoStatus.ELP;
                    // Both axes at origin, or both at positive limit, go to branch 5500, which
                    // first checks the Z heads for interference. Example: Scan_1 ORG true and
                    // Scan_2 ORG true goes there.
                    if ((bScan1ORG && bScan2ORG) || (bScan1ELP && bScan2ELP))
                    {
                        mAuto.iStep = 5500;
                    }
                    else if ((bScan1ORG && bScan2ELP) || (bScan1ELP && bScan2ORG))
                    {
                        // One axis at each end goes to branch 5100. Any other mix, such as an axis
                        // showing neither sensor, raises the alarm below and leaves the step at
                        // 5000.
                        mAuto.iStep = 5100;
                    }
                    else
                    {
                        mMac.ShowAlarm("兩Scan軸位置無法由IO確認，請重新回原點", CPC.MESSAGETYPE.WARNING, true);
                        mMac.bEMGStatue = true;
                    }
                    break;

                case 5100:
                    // Branch for scan axes at opposite ends. Every Z-head sensor is read fresh
                    // before deciding.
                    bBackPPZ1InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bBackPPZ1Return = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bBackPPZ1Catch = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bFrontPPZ1InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bFrontPPZ1Return = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bBackPPZ2InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bBackPPZ2Return = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bBackPPZ2Catch = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bFrontPPZ2InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bFrontPPZ2Return = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Declared here but also used in case 5500. Switch sections share one scope in
                    // C#, and each use assigns the variable before reading it.
                    bool bBackPPZ1;
                    bool bFrontPPZ1;
                    // True when back Z1 and Z2 sit on opposite sensors, one at return and one at
                    // inspection. Example: Z1 return on with Z2 inspection on gives true, while
                    // both on inspection gives false.
                    bBackPPZ1 = (bBackPPZ1Return && bBackPPZ2InspPosSensor) || ((bBackPPZ1InspPosSensor && bBackPPZ2Return));
                    bFrontPPZ1 = (bFrontPPZ1Return && bFrontPPZ2InspPosSensor) || ((bFrontPPZ1InspPosSensor && bFrontPPZ2Return));

                    // Both the back pair and the front pair must be opposed before any Z move is
                    // planned. Otherwise the alarm is raised and the step stays at 5100.
                    if (bBackPPZ1 && bFrontPPZ1)
                    {
                        mAuto.iStep = 5101;
                    }
                    else
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", CPC.MESSAGETYPE.WARNING, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5101:
                    // Re-read because the locals set in step 5100 were lost when that call
                    // returned.
                    bBackPPZ1InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bBackPPZ1Return = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bBackPPZ1Catch = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bFrontPPZ1InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bFrontPPZ1Return = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bBackPPZ2InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bBackPPZ2Return = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bBackPPZ2Catch = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bFrontPPZ2InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bFrontPPZ2Return = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
                    // sScanPPZMove is a form field that step 5102 reads on a later call, so it is
                    // rebuilt from empty here.
                    if (sScanPPZMove.Count != 0)
                    {
                        sScanPPZMove.Clear();
                    }

                    // For each of the four heads, the return position wins when its return sensor
                    // is on. The inspection position is used only otherwise, and a head showing
                    // neither sensor adds nothing. Example: return off and inspection on adds
                    // BackPP_Z1_InspPos.
                    if (bBackPPZ1Return)
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    else if (bBackPPZ1InspPosSensor)
                        sScanPPZMove.Add("BackPP_Z1_InspPos");

                    if (bFrontPPZ1Return)
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    else if (bFrontPPZ1InspPosSensor)
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");

                    if (bBackPPZ2Return)
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    else if (bBackPPZ2InspPosSensor)
                        sScanPPZMove.Add("BackPP_Z2_InspPos");

                    if (bFrontPPZ2Return)
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    else if (bFrontPPZ2InspPosSensor)
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");

                    // The list must stay untouched until step 5102 consumes it on the next call.
                    mAuto.iStep = 5102;
                    break;

                case 5102:
                    // Drives each listed head to the named taught position, so heads sitting on a
                    // sensor end on its exact coordinate. The trailing 3 equals the gap from 5102
                    // to case 5105.
                    if (mMac.SubAutoMultiMotion(ref mAuto,
                        sScanPPZMove, 3))
                    {

                    }
                    else
                        return mAuto.iError;
                    break;

                case 5105:
                    CPC.ServoStatus getScan1ServoStatus = new CPC.ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref getScan1ServoStatus);
                    CPC.ServoStatus getScan2ServoStatus = new CPC.ServoStatus();
                    mMac.GetServoStatus("Scan_2", ref getScan2ServoStatus);
                    bScan1ORG = getScan1ServoStatus.ORG;
                    bScan1ELP = getScan1ServoStatus.ELP;
                    bScan2ORG = getScan2ServoStatus.ORG;
                    bScan2ELP = getScan2ServoStatus.ELP;
                    // If Scan_1 is already at origin and Scan_2 at positive limit, the scan move
                    // is skipped and the Z heads are seated directly.
                    if (bScan1ORG && bScan2ELP)
                    {
                        mAuto.iStep = 5110;
                    }
                    else
                    {
                        // Otherwise the scan axes are moved in step 5106.
                        mAuto.iStep = 5106;
                    }
                    break;

                case 5106:
                    // Scan_1 goes to its holder position and Scan_2 to its exchange position. The
                    // trailing 1 equals the gap to case 5107, which verifies the result.
                    if (mMac.SubAuto2Motion(ref mAuto,
                    "Scan_1" + "_InHolderPos",
                    "Scan_2" + "_ExChangePos", 1))
                    {
                        
                    }
                    else
                        return mAuto.iError;
                    break;

                case 5107:
                    CPC.ServoStatus eScan1ServoStatus = new CPC.ServoStatus();
                    CPC.ServoStatus eScan2ServoStatus = new CPC.ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref eScan1ServoStatus);
                    mMac.GetServoStatus("Scan_2", ref eScan2ServoStatus);
                    bScan1ORG = eScan1ServoStatus.ORG;
                    bScan1ELP = eScan1ServoStatus.ELP;
                    bScan2ORG = eScan2ServoStatus.ORG;
                    bScan2ELP = eScan2ServoStatus.ELP;
                    // Confirms the move ended with origin on Scan_1 and positive limit on Scan_2.
                    // Any other state alarms and stays at 5107.
                    if (bScan1ORG && bScan2ELP)
                    {
                        mAuto.iStep = 5110;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", CPC.MESSAGETYPE.WARNING, true);
                        mMac.bEMGStatue = true;
                    }
                    break;

                case 5110:
                    // The Z1 heads go to inspection and the Z2 heads to return. This is exactly
                    // the pose that step 20 checks before the scan axes swap.
                    List<string> scanList = new List<string>();
                    //---------Z回Wait Pos
                    scanList.Add("BackPP_Z1_InspPos");//Back_Insp
                    scanList.Add("FrontPP_Z1_InspPos");//Front_Insp
                    scanList.Add("BackPP_Z2_ReturnPos");//Back_Wait
                    scanList.Add("FrontPP_Z2_ReturnPos");//Front_Wait

                    // The trailing 10 equals the gap from 5110 to case 5120.
                    if (mMac.SubAutoMultiMotion(ref mAuto, scanList, 10))
                    {

                    }
                    else
                        return mAuto.iError;
                    break;
                case 5120:
                    // Rejoins the common tail at step 20.
                    mAuto.iStep = 20;
                    break;

                case 5500:
                    // Branch for scan axes at the same end. Every sensor is read fresh before the
                    // interference test.
                    bBackPPZ1InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bBackPPZ1Return = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bBackPPZ1Catch = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bFrontPPZ1InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bFrontPPZ1Return = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bBackPPZ2InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bBackPPZ2Return = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bBackPPZ2Catch = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bFrontPPZ2InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bFrontPPZ2Return = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
                    // Interference test. Any back pair on the same inspection, return or catch
                    // sensor stops here, as does any front pair on the same inspection or return
                    // sensor. Example: BackPP Z1 and Z2 both on return triggers the alarm.
                    if ((bBackPPZ1InspPosSensor && bBackPPZ2InspPosSensor) ||
                        (bBackPPZ1Return && bBackPPZ2Return) ||
                        (bBackPPZ1Catch && bBackPPZ2Catch) ||
                        (bFrontPPZ1InspPosSensor && bFrontPPZ2InspPosSensor) ||
                        (bFrontPPZ1Return && bFrontPPZ2Return))
                    {
                        mMac.ShowAlarm("機構干涉，請檢察機構與IO位置", CPC.MESSAGETYPE.WARNING, true);
                        mMac.bEMGStatue = true;
                    }
                    else
                    {
                        // Same opposed-pair rule as step 5100, reusing the variables declared
                        // there.
                        bBackPPZ1 = (bBackPPZ1Return && bBackPPZ2InspPosSensor) || ((bBackPPZ1InspPosSensor && bBackPPZ2Return));
                        bFrontPPZ1 = (bFrontPPZ1Return && bFrontPPZ2InspPosSensor) || ((bFrontPPZ1InspPosSensor && bFrontPPZ2Return));

                        if (bBackPPZ1 && bFrontPPZ1)
                        {
                            mAuto.iStep = 5510;
                        }
                        else
                        {
                            mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", CPC.MESSAGETYPE.WARNING, true);
                            mMac.bEMGStatue = true;
                        }
                    }
                    break;
                case 5510:
                    // Same list build as step 5101, feeding step 5511 instead of 5102.
                    bBackPPZ1InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    bBackPPZ1Return = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    bBackPPZ1Catch = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    bFrontPPZ1InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    bFrontPPZ1Return = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    bBackPPZ2InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    bBackPPZ2Return = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    bBackPPZ2Catch = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    bFrontPPZ2InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    bFrontPPZ2Return = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
                    if (sScanPPZMove.Count != 0)
                    {
                        sScanPPZMove.Clear();
                    }

                    if (bBackPPZ1Return)
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    else if (bBackPPZ1InspPosSensor)
                        sScanPPZMove.Add("BackPP_Z1_InspPos");

                    if (bFrontPPZ1Return)
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    else if (bFrontPPZ1InspPosSensor)
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");

                    if (bBackPPZ2Return)
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    else if (bBackPPZ2InspPosSensor)
                        sScanPPZMove.Add("BackPP_Z2_InspPos");

                    if (bFrontPPZ2Return)
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    else if (bFrontPPZ2InspPosSensor)
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");

                    mAuto.iStep = 5511;
                    break;

                case 5511:
                    // The trailing 9 equals the gap from 5511 to case 5520.
                    if (mMac.SubAutoMultiMotion(ref mAuto,
                        sScanPPZMove, 9))
                    {

                    }
                    else
                        return mAuto.iError;
                    break;

                case 5520:
                    // Moves Scan_1 to holder and Scan_2 to exchange with no prior check, unlike
                    // branch 5100, which skips this when the axes are already in place. The
                    // trailing 5 equals the gap to case 5525.
                    if (mMac.SubAuto2Motion(ref mAuto,
                        "Scan_1" + "_InHolderPos",
                        "Scan_2" + "_ExChangePos", 5))
                    {

                    }
                    else
                        return mAuto.iError;
                    break;
                case 5525:
                    CPC.ServoStatus gScanMotion1 = new CPC.ServoStatus();
                    CPC.ServoStatus gScanMotion2 = new CPC.ServoStatus();
                    mMac.GetServoStatus("Scan_1", ref gScanMotion1);
                    mMac.GetServoStatus("Scan_2", ref gScanMotion2);
                    bScan1ORG = gScanMotion1.ORG;
                    bScan1ELP = gScanMotion1.ELP;
                    bScan2ORG = gScanMotion2.ORG;
                    bScan2ELP = gScanMotion2.ELP;
                    // Same verification as step 5107. A mismatch alarms and stays at 5525.
                    if (bScan1ORG && bScan2ELP)
                    {
                        mAuto.iStep = 5530;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", CPC.MESSAGETYPE.WARNING, true);
                        mMac.bEMGStatue = true;
                    }
                    break;
                case 5530:
                    // Same final Z pose as step 5110, so step 20's interlock can pass.
                    List<string> scanList1 = new List<string>();
                    //---------Z回Wait Pos
                    scanList1.Add("BackPP_Z1_InspPos");//Back_Insp
                    scanList1.Add("FrontPP_Z1_InspPos");//Front_Insp
                    scanList1.Add("BackPP_Z2_ReturnPos");//Back_Wait
                    scanList1.Add("FrontPP_Z2_ReturnPos");//Front_Wait

                    if (mMac.SubAutoMultiMotion(ref mAuto, scanList1, 10))
                    {

                    }
                    else
                        return mAuto.iError;
                    break;

                case 5540:
                    // Rejoins the common tail at step 20.
                    mAuto.iStep = 20;
                    break;

                // multi job end
                case 9999:
                    //Main Loop end
                    bManualAdjustNozzleScan2Run = false;
                    // Clears the running flag and the button colour. iStep stays 9999, so any
                    // later call repeats this cleanup without writing a new log entry.
                    ButtonChangeColor(btn_manualadjustscan2nozzle.Name, false);

                    // Clears mMac's input-IO checks, as each single-step stop branch also does.
                    mMac.ClearCheckInputIO();
                    break;
            }

            // step check message
            if (nRecordManualAdjustScan2NozzelRunStep != mAuto.iStep)
            {
                // Logs only when the step changes, so a step that waits across many calls writes a
                // single entry. The field holds the last step that was logged.
                nRecordManualAdjustScan2NozzelRunStep = mAuto.iStep;

                mMac.SaveAutoLog("ManualAdjustScan2NozzelRun, Step = " + Convert.ToString(mAuto.iStep));
            }

            // Every path that does not hit a helper failure returns -1, alarms included.
            return -1;
        }
        #endregion

        /// <summary>
        /// Returns the index of the first mAutoRun entry whose bSingle flag is set, or -1 when none
        /// is. Each flag is read under Lock_ManualStart, one lock per read. Example: flags false,
        /// true, true return 1.
        /// </summary>
        private int CheckAllStepDone()
        {
            int iStep = -1;

            for (int i = 0; i < mStepCount; i++)
            {
                bool bSingle = false;
                lock (Lock_ManualStart)
                {
                    bSingle = mAutoRun[i].bSingle;
                }

                if (bSingle)
                {
                    iStep = i;
                    break;
                }
            }

            return iStep;
        }

        /// <summary>
        /// Starts one flow in single-step mode after a series of guards, each of which warns and
        /// returns without changing state. Only one single-step flow may be active at a time.
        /// </summary>
        private void SingleStep_Click(object sender, EventArgs e)
        {
            if (mMac.bAutoRun == true)
            {
                mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), CPC.MESSAGETYPE.WARNING, true);
                return;
            }
            //*** 全原點未執行不動作 ***
            if (!mMac.bHomeStatus)
            {
                mMac.ShowAlarm("全原點未執行，無法執行此流程。", CPC.MESSAGETYPE.WARNING,true);
                return;
            }

            if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun || bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)
            {
                mMac.ShowAlarm("進料流程正在執行中...", CPC.MESSAGETYPE.WARNING, true);
                return;
            }
            if (bManualAdjustNozzleScan1Run || bManualAdjustNozzleScan2Run)
            {
                mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", CPC.MESSAGETYPE.WARNING, true);
                return;
            }

            // WaitOne(0) tests the event without blocking. If it is signalled, the automatic
            // nozzle flow is treated as running.
            if (evt_AutoNozzleAdjustment.WaitOne(0))
            {
                mMac.ShowAlarm("自動吸嘴流程正在執行中....", CPC.MESSAGETYPE.WARNING, true);
                return;
            }

            // A non-negative result names the flow already in single-step. It is cast to FlowStep
            // for the warning, matching how mAutoRun is indexed below.
            int iStep = CheckAllStepDone();
            if (iStep == -1)
            {
                // The button's Name selects the flow, so each designer control name must match one
                // of the strings below.
                Button theButton = sender as Button;
                String sName = theButton.Name;
                if (sName == "SingleStep_ScanStep")
                {
                    // Only the scan flow also requires the inner middle conveyor to be empty.
                    if (CheckMiddleCVHasThings())
                    {
                        mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", CPC.MESSAGETYPE.WARNING, true);
                        return;
                    }
                }
                // This log line is written for any button name, even one that matches no branch
                // below.
                mMac.SaveAutoLog("-------------- " + sName + " --------------");
                
                lock (Lock_ManualStart)
                {
                    // Setting bSingle and calling SingleRun happen together under the lock. A name
                    // with no branch starts nothing.
                    if (sName == "SingleStep_Holder_InStep")
                    {
                        mAutoRun[(int)FlowStep.Holder_InStep].bSingle = true;
                        mMac.SingleRun();
                    }
                    else if (sName == "SingleStep_ScanStep")
                    {
                        mAutoRun[(int)FlowStep.ScanStep].bSingle = true;
                        mMac.SingleRun();
                    }
                    else if (sName == "SingleStep_CV_MiddleStep")
                    {
                        mAutoRun[(int)FlowStep.CV_MiddleStep].bSingle = true;
                        mMac.SingleRun();
                    }
                    else if (sName == "SingleStep_CV_Middle2Step")
                    {
                        mAutoRun[(int)FlowStep.CV_Middle2Step].bSingle = true;
                        mMac.SingleRun();
                    }
                    else if (sName == "SingleStep_Holder_OutStep")
                    {
                        mAutoRun[(int)FlowStep.Holder_OutStep].bSingle = true;
                        mMac.SingleRun();
                    }
                    else if (sName == "SingleStep_CV_OutStep")
                    {
                        mAutoRun[(int)FlowStep.CV_OutStep].bSingle = true;
                        mMac.SingleRun();
                    }


                }
                
            }
            else
            {
                mMac.ShowAlarm(((FlowStep)iStep).ToString() + mMac.GetString("StepIsRunning"), CPC.MESSAGETYPE.WARNING, true);
            }
        }



        /// <summary>
        /// Clears the single-run flag and resets the step to 0, so the next start begins from the
        /// start of that flow. During auto run it only warns and leaves the flows alone.
        /// </summary>
        private void SingleStepStop_Click(object sender, EventArgs e)
        {
            if (mMac.bAutoRun == true)
            {
                mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), CPC.MESSAGETYPE.WARNING, true);
                return;
            }

            // Each stop button's name is its start button's name plus "Stop", and each branch
            // recolours that start button.
            Button theButton = sender as Button;
            String sName = theButton.Name;

            // Uses the same lock as the start handler and CheckAllStepDone, so the flag and the
            // step are reset together.
            lock (Lock_ManualStart)
            {
                if (sName == "SingleStep_Holder_InStepStop")
                {
                    mAutoRun[(int)FlowStep.Holder_InStep].bSingle = false;
                    mAutoRun[(int)FlowStep.Holder_InStep].iStep = 0;
                    ButtonChangeColor(SingleStep_Holder_InStep.Name, false);
                    mMac.ClearCheckInputIO();
                }
                else if (sName == "SingleStep_ScanStepStop")
                {
                    mAutoRun[(int)FlowStep.ScanStep].bSingle = false;
                    mAutoRun[(int)FlowStep.ScanStep].iStep = 0;
                    ButtonChangeColor(SingleStep_ScanStep.Name, false);
                    mMac.ClearCheckInputIO();
                }
                else if (sName == "SingleStep_CV_MiddleStepStop")
                {
                    mAutoRun[(int)FlowStep.CV_MiddleStep].bSingle = false;
                    mAutoRun[(int)FlowStep.CV_MiddleStep].iStep = 0;
                    ButtonChangeColor(SingleStep_CV_MiddleStep.Name, false);
                    mMac.ClearCheckInputIO();
                }
                else if (sName == "SingleStep_CV_Middle2StepStop")
                {
                    mAutoRun[(int)FlowStep.CV_Middle2Step].bSingle = false;
                    mAutoRun[(int)FlowStep.CV_Middle2Step].iStep = 0;
                    ButtonChangeColor(SingleStep_CV_Middle2Step.Name, false);
                    mMac.ClearCheckInputIO();
                }
                else if (sName == "SingleStep_Holder_OutStepStop")
                {
                    mAutoRun[(int)FlowStep.Holder_OutStep].bSingle = false;
                    mAutoRun[(int)FlowStep.Holder_OutStep].iStep = 0;
                    ButtonChangeColor(SingleStep_Holder_OutStep.Name, false);
                    mMac.ClearCheckInputIO();
                }
                else if (sName == "SingleStep_CV_OutStepStop")
                {
                    mAutoRun[(int)FlowStep.CV_OutStep].bSingle = false;
                    mAutoRun[(int)FlowStep.CV_OutStep].iStep = 0;
                    ButtonChangeColor(SingleStep_CV_OutStep.Name, false);
                    mMac.ClearCheckInputIO();
                }

            }
        }

        /// <summary>
        /// Maps a control name to its button and sets it Lime while working and Transparent when
        /// idle. Names not in the list are ignored. The method can be called from a non-UI thread.
        /// </summary>
        private void ButtonChangeColor(String sButton, bool bWorking)
        {
            Button ctrlButton = null;

            if (sButton == "SingleStep_Holder_InStep")
                ctrlButton = SingleStep_Holder_InStep;
            else if (sButton == "SingleStep_ScanStep")
                ctrlButton = SingleStep_ScanStep;
            else if (sButton == "SingleStep_CV_MiddleStep")
                ctrlButton = SingleStep_CV_MiddleStep;
            else if (sButton == "SingleStep_CV_Middle2Step")
                ctrlButton = SingleStep_CV_Middle2Step;
            else if (sButton == "SingleStep_Holder_OutStep")
                ctrlButton = SingleStep_Holder_OutStep;
            else if (sButton == "SingleStep_CV_OutStep")
                ctrlButton = SingleStep_CV_OutStep;
            else if (sButton == "btn_AutoAdjustNozzle")
                ctrlButton = btn_AutoAdjustNozzle;
            else if (sButton == "btn_manualthingstoscan1back")
                ctrlButton = btn_manualthingstoscan1back;
            else if (sButton == "btn_manualthingstoscan2back")
                ctrlButton = btn_manualthingstoscan2back;
            else if (sButton == "btn_manualthingstoscan1front")
                ctrlButton = btn_manualthingstoscan1front;
            else if (sButton == "btn_manualthingstoscan2front")
                ctrlButton = btn_manualthingstoscan2front;
            else if (sButton == "btn_manualadjustscan1nozzle")
                ctrlButton = btn_manualadjustscan1nozzle;
            else if (sButton == "btn_manualadjustscan2nozzle")
                ctrlButton = btn_manualadjustscan2nozzle;
            else if (sButton == "btn_ManualANAScanNozzle")
                ctrlButton = btn_ManualANAScanNozzle;
            else if (sButton == "btn_ManualANAAdjustNozzle")
                ctrlButton = btn_ManualANAAdjustNozzle;
            else if (sButton == "btn_ManualANATestNozzle")
                ctrlButton = btn_ManualANATestNozzle;
            else
                return;

            // InvokeRequired required compares the thread ID of the 
            // calling thread to the thread ID of the creating thread. 
            // If these threads are different, it returns true. 
            if (ctrlButton.InvokeRequired)
            {
                // Re-enters this method on the button's UI thread with the same arguments. There
                // InvokeRequired is false and the colour is set, and Invoke waits for that to
                // finish.
                telveLor.SafeChangeButtonBGColorDelegate d = new telveLor.SafeChangeButtonBGColorDelegate(ButtonChangeColor);

                ctrlButton.Invoke(d, new object[] { sButton, bWorking });
            }
            else
            {
                ctrlButton.BackColor = bWorking == true ? Color.Lime : Color.Transparent;
            }
        }

        /// <summary>
        /// Checking single-scan enable also checks NeedProcess. Unchecking it leaves NeedProcess as
        /// it is.
        /// </summary>
        private void cb_Manual_SingleScanEnable_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_Manual_SingleScanEnable.Checked == true)
            {
                cb_NeedProcess.Checked = true;
            }
        }

        /// <summary>
        /// Applies a command named by sParam, and unknown names do nothing. The inspect, version,
        /// move-check and vacuum-off commands ignore iValue.
        /// </summary>
        public void SetParameter(string sParam, int iValue)
        {
            if (sParam == "Front Manual Inspect")
            {
                // Front and back are made exclusive before any stage is marked.
                bFrontEnable = true;
                bBackEnable = false;

                // With SingleTrayIn set, only stage A of both scans is marked as holding things.
                // Otherwise both A and B are marked.
                if (mMac.GetUIBool("SingleTrayIn"))
                {
                    Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings = true;
                    Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings = true;
                }
                else
                {
                    Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings = true;
                    Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings = true;
                    Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings = true;
                    Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings = true;
                }
                // The front branch passes 0 and the back branch passes 1.
                PPCTriggerSingleInspectStep(0);
            }
            else if (sParam == "Back Manual Inspect")
            {
                bFrontEnable = false;
                bBackEnable = true;

                if (mMac.GetUIBool("SingleTrayIn"))
                {
                    Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings = true;
                    Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings = true;
                }
                else
                {
                    Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings = true;
                    Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings = true;

                    Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings = true;
                    Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings = true;
                }

                PPCTriggerSingleInspectStep(1);
            }
            else if (sParam == "Scan-1-Back-Nozzle-1-Vacuum_On")
            {
                // Only 1 checks the box, and 0 or any other value clears it. The same rule holds
                // for every vacuum entry below.
                S1B1.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Back-Nozzle-2-Vacuum_On")
            {
                S1B2.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Back-Nozzle-3-Vacuum_On")
            {
                S1B3.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Back-Nozzle-4-Vacuum_On")
            {
                S1B4.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Back-Nozzle-5-Vacuum_On")
            {
                S1B5.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Back-Nozzle-6-Vacuum_On")
            {
                S1B6.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Back-Nozzle-7-Vacuum_On")
            {
                S1B7.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Back-Nozzle-8-Vacuum_On")
            {
                S1B8.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Back-Nozzle-9-Vacuum_On")
            {
                S1B9.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-1-Vacuum_On")
            {
                S2B1.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-2-Vacuum_On")
            {
                S2B2.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-3-Vacuum_On")
            {
                S2B3.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-4-Vacuum_On")
            {
                S2B4.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-5-Vacuum_On")
            {
                S2B5.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-6-Vacuum_On")
            {
                S2B6.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-7-Vacuum_On")
            {
                S2B7.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-8-Vacuum_On")
            {
                S2B8.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Back-Nozzle-9-Vacuum_On")
            {
                S2B9.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Front-1-Vacuum_On")
            {
                S1F1.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-1-Front-2-Vacuum_On")
            {
                S1F2.Checked = iValue == 1 ? true : false;
            }
            
            else if (sParam == "Scan-2-Front-1-Vacuum_On")
            {
                S2F1.Checked = iValue == 1 ? true : false;
            }
            else if (sParam == "Scan-2-Front-2-Vacuum_On")
            {
                S2F2.Checked = iValue == 1 ? true : false;
            }

            else if (sParam == "BaseThingsSizeX")
            {
                // iValue is in thousandths. Example: 12345 becomes 12.345, is shown as "12.345"
                // and is stored as that mechanism value. The 1000.0 literal forces floating
                // division, whereas integer division by 1000 would give 12.
                double dBaseThingsSizeX = iValue / 1000.0;
                BaseThingsSizeX.Text = dBaseThingsSizeX.ToString("0.000");
                mMac.SetMechanism("BaseThingsSizeX", dBaseThingsSizeX);
            }
            else if (sParam == "BaseThingsSizeY")
            {
                double dBaseThingsSizeY = iValue / 1000.0;
                BaseThingsSizeY.Text = dBaseThingsSizeY.ToString("0.000");
                mMac.SetMechanism("BaseThingsSizeY", dBaseThingsSizeY);
            }
            else if (sParam == "BaseInHolderX")
            {
                double dBaseInHolderX = iValue / 1000.0;
                BaseInHolderX.Text = dBaseInHolderX.ToString("0.000");
                mMac.SetMechanism("BaseInHolderX", dBaseInHolderX);
            }
            else if (sParam == "BaseGapAxis")
            {
                double dBaseGapAxis = iValue / 1000.0;
                BaseGapAxis.Text = dBaseGapAxis.ToString("0.000");
                mMac.SetMechanism("BaseGapAxis", dBaseGapAxis);
            }
            else if (sParam == "GetVersion")
            {
                //gassBly is the main assembly
                Assembly gassBly = System.Reflection.Assembly.GetExecutingAssembly();
                // Takes the file version of the running assembly's file and sends it through
                // mMac.SendString under code 10002.
                System.Diagnostics.FileVersionInfo fvi =
                System.Diagnostics.FileVersionInfo.GetVersionInfo(gassBly.Location);
                string sExecVersion = fvi.FileVersion;
                mMac.SendString(10002, sExecVersion);
            }
            else if(sParam == "SetMoveCheckIOData")
            {
                // Registers a one-entry check list, InBufferBaffle_Off, for the InHolderX axis.
                List<string> checkIo = new List<string>();
                checkIo.Add("InBufferBaffle_Off");
                
                mMac.SetMoveCheck("InHolderX", checkIo);
            }
            else if (sParam == "TurnOffAllVaccuum")
            {
                // Delegates to AllVaccumOff.
                AllVaccumOff();
            }
        }
    }
}
