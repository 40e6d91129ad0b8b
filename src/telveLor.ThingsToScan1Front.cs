/*
 * Runs a two-scan-axis exchange and Z-axis pick-and-place sequence as a step machine on the form,
 * called repeatedly with one switch case executed per call. Step 0 goes to 5000, which reads the
 * origin and positive-limit flags of Scan_1 and Scan_2 and picks one of two start-up branches
 * (5100 or 5500). Both branches settle the four PP Z axes and the scan axes, then join the main
 * sequence at step 20, which exchanges the scan axes, picks with the back vacuum, exchanges back
 * and hands off before cleanup at 9999. State that lasts between calls is mAuto.iStep, the
 * class-level move list sScanPPZMove and the last logged step; every local is rebuilt on each
 * call. A sub-motion helper that reports false makes the method return mAuto.iError, while a
 * failed position or vacuum check raises an alarm, sets the emergency flag and leaves the step
 * unchanged.
 */
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using CPC;
using zMachine;


namespace telveLor
{
    public partial class telveLor : System.Windows.Forms.Form
    {
        /// <summary>
        /// Runs one step per call: the chosen case either sets mAuto.iStep to a later step, leaves
        /// it alone, or passes mAuto by reference to a mMac motion or wait helper. Returns
        /// mAuto.iError when such a helper reports false, otherwise -1 after logging any step
        /// change.
        /// </summary>
        private int ThingsToScan1FrontStageRun(ref CPC.AutoRunData mAuto)
        {
            // Used at steps 20 and 95, where an axis passes only if its input is on and
            // |coordinate - taught position| < 2. For example, 100.5 against a taught 99.0
            // (difference 1.5) passes, while 102.0 against 99.0 (difference 3.0) fails.
            const double MOVE_DELTA = 2;//可容許的軸定位誤差


            #region Variable
            // Locals are recreated on every call, so each step that needs axis state reads it
            // again from the servos or inputs rather than relying on an earlier step.
            bool bScan1_ORG, bScan1_Push, bScan2_ORG, bScan2_Push = false;
            #endregion
            
            #region IOFlag
            bool IsBackPP_Z1_InspPosSensor = false;//Flag_BackPP_Z1_InspPosSensor
            bool IsBackPP_Z1_ReturnPosSensor = false;//FlagBackPP_Z1_ReturnPosSensor
            bool IsBackPP_Z1_GetPosSensor = false;//FlagBackPP_Z1_GetPosSensor
            bool IsFrontPP_Z1_InspPosSensor = false;//FlagFrontPP_Z1_InspPosSensor
            bool IsFrontPP_Z1_ReturnPosSensor = false;//Flag_FrontPP_Z1_ReturnPosSensor
            bool IsBackPP_Z2_InspPosSensor = false;//Flag_BackPP_Z2_InspPosSensor
            bool IsBackPP_Z2_ReturnPosSensor = false;//Flag_BackPP_Z2_ReturnPosSensor
            bool IsBackPP_Z2_GetPosSensor = false;//Flag_BackPP_Z2_GetPosSensor
            bool IsFrontPP_Z2_InspPosSensor = false;//Flag_FrontPP_Z2_InspPosSensor
            bool IsFrontPP_Z2_ReturnPosSensor = false;//Flag_FrontPP_Z2_ReturnPosSensor
            #endregion

            // Filled by GetServoStatus through ref; only its ORG and ELP flags are read, and the
            // alarm texts treat ELP as the positive-limit sensor.
            ServoStatus IAI_Scan1_Status = new ServoStatus();//動軸狀態

            ServoStatus IAI_Scan2_Status = new ServoStatus();//動軸狀態

            // Cases 0 to 150 and 9999 form the main sequence, and 5000 to 5540 are the start-up
            // checks; both start-up branches end by setting the step to 20. A step value with no
            // case does nothing here and returns -1.
            switch (mAuto.iStep)
            {
                #region 開 Step
                // Entry step: marks the manual button as running, then goes to the classification
                // at 5000 rather than straight to the exchange at 20.
                case 0:
                    ButtonChangeColor(btn_manualthingstoscan1front.Name, true);
                    mAuto.iStep = 5000;
                    break;

                #endregion

                #region Step R面PP位置確認
                // Precondition for the first exchange: the Z1 pair must sit at inspection and the
                // Z2 pair at return, each confirmed by its input and by a coordinate within
                // MOVE_DELTA. On failure the step stays at 20 with the alarm raised and the
                // emergency flag set.
                case 20:
                    if (mMac.GetInIO("BackPP_Z1_InspPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < MOVE_DELTA &&
                        mMac.GetInIO("FrontPP_Z1_InspPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < MOVE_DELTA &&
                        mMac.GetInIO("BackPP_Z2_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < MOVE_DELTA &&
                        mMac.GetInIO("FrontPP_Z2_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < MOVE_DELTA)
                    {
                        mAuto.iStep = 30;
                    }   
                    else
                    {
                        mMac.ShowAlarm("Scan#1 PP Z軸不再檢測位、Scan#2 PP Z軸不再回程位，兩Scan軸無法交換。", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }

                    break;
                #endregion

                #region Step Scan#2到Holder位，Scan#1到交接位
                // Moves Scan_2 to the holder and Scan_1 to the exchange position together; true
                // keeps running and false ends the call with mAuto.iError. The 5 matches the gap
                // to the next case, 35, just as each step argument in this method matches the gap
                // to the case that follows it.
                case 30:
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_2_InHolderPos", "Scan_1_ExChangePos", 5, false)) 
                        break;
                    else
                        return mAuto.iError;

                #endregion

                #region Step 等待檢知並由感應確認位置正確  Scan#1正極限，Scan#2原點
                case 35:
                                        
                    mMac.GetServoStatus("Scan_1", ref IAI_Scan1_Status);
                    mMac.GetServoStatus("Scan_2", ref IAI_Scan2_Status);
                    bScan1_ORG = IAI_Scan1_Status.ORG;
                    bScan1_Push = IAI_Scan1_Status.ELP;
                    bScan2_ORG = IAI_Scan2_Status.ORG;
                    bScan2_Push = IAI_Scan2_Status.ELP;

                    // Scan_1 must show its positive limit and Scan_2 its origin; only the servo
                    // flags are checked here, not coordinates.
                    if (bScan1_Push && bScan2_ORG)
                    {
                        mAuto.iStep = 40;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 交接位時，正極限Sensor ON；Scan#2 Holder位時，原點Sensor ON。", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }


                    break;
                #endregion

                #region Step 推出中內段R面保護料，回等待位
                case 40:


                    // Drives the Z2 pair to inspection and the Z1 pair to return in one multi-axis
                    // move, giving the layout that step 95 later checks.
                    List<string> mStringList = new List<string>();
                    mStringList.Add("BackPP_Z2_InspPos");
                    mStringList.Add("FrontPP_Z2_InspPos");
                    mStringList.Add("BackPP_Z1_ReturnPos");
                    mStringList.Add("FrontPP_Z1_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, mStringList, 10, false))
                        break;
                    else
                        return mAuto.iError;

                #endregion

                #region Step 推出中內段R面保護料，回等待位
                // Lowers only the back Z2 axis to its get position; the front Z2 stays where step
                // 40 put it.
                case 50:
                    if (mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_GetPos", 10, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion

                #region Step 循環PP取料，開收集噁
                // Switches back vacuum channel 1 and moves on at once; the pickup is confirmed
                // only by the wait at 70 and the check at 80.
                case 60:
                    BackVaccum(1, false);
                    mAuto.iStep = 70;
                    break;
                #endregion

                #region Step 等待真空建立
                // The wait time comes from the WaitVacDelayTime setting. The result of SubAutoWait
                // is not checked, so this step never returns mAuto.iError, and the 10 matches the
                // gap to step 80.
                case 70:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                #endregion

                #region Step 檢查真空。若異常，送出Alarm
                // A failed vacuum check raises an alarm and sets the emergency flag while the step
                // stays at 80, so the back Z2 axis remains at its get position.
                case 80:
                    if (!CheckBackVaccum(1))
                    {
                        mMac.ShowAlarm("背檢Scan#2 PP真空異常", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                        break;
                    }
                    mAuto.iStep = 90;
                    break;
                #endregion

                #region Step
                // Raises the back Z2 axis back to inspection, restoring the layout that step 95
                // requires.
                case 90:
                    if (mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_InspPos", 5, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion

                #region Step 等待檢知並由感應確認位置正確
                // Mirror of step 20 with the roles swapped: the Z2 pair must be at inspection and
                // the Z1 pair at return before the second exchange can run.
                case 95:
                    if (mMac.GetInIO("BackPP_Z2_InspPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_InspPos")) < MOVE_DELTA &&
                        mMac.GetInIO("FrontPP_Z2_InspPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_InspPos")) < MOVE_DELTA &&
                        mMac.GetInIO("BackPP_Z1_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_ReturnPos")) < MOVE_DELTA &&
                        mMac.GetInIO("FrontPP_Z1_ReturnPos") && Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_ReturnPos")) < MOVE_DELTA)
                    {
                        mAuto.iStep = 100;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan#2 PP Z軸不再檢測位、Scan#1 PP Z軸不再回程位，兩Scan軸無法交換。", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }

                    break;

                #endregion

                #region Step Scan#1到Holder位，Scan#2到交接位
                // Reverse exchange: Scan_1 goes to the holder and Scan_2 to the exchange position.
                case 100:

                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion

                #region Step 等待檢知並由感應確認位置正確  Scan#1原點，Scan#2正極限
                // Checks the mirror of step 35: Scan_1 must be at origin and Scan_2 at its
                // positive limit.
                case 105:
                    mMac.GetServoStatus("Scan_1", ref IAI_Scan1_Status);
                    mMac.GetServoStatus("Scan_2", ref IAI_Scan2_Status);
                    bScan1_ORG = IAI_Scan1_Status.ORG;
                    bScan1_Push = IAI_Scan1_Status.ELP;
                    bScan2_ORG = IAI_Scan2_Status.ORG;
                    bScan2_Push = IAI_Scan2_Status.ELP;

                    if (bScan1_ORG && bScan2_Push)
                    {
                        mAuto.iStep = 110;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }
                    break;
                #endregion

                #region Step Z軸移至取放位
                // Sets up the hand-off: back Z1 stays at inspection, front Z1 goes to get, back Z2
                // to put and front Z2 to return.
                case 110:
                    List<string> mStringL01 = new List<string>();
                    mStringL01.Add("BackPP_Z1_InspPos");
                    mStringL01.Add("FrontPP_Z1_GetPos");
                    mStringL01.Add("BackPP_Z2_PutPos");
                    mStringL01.Add("FrontPP_Z2_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, mStringL01, 10, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion

                #region Step 切換背面與正面真空
                // Changes back vacuum channel 1 and front vacuum channel 0 in the same step, so
                // both settle during the single wait at 130.
                case 120:
                    BackVaccum(1, true);
                    FrontVaccum(0, false);
                    mAuto.iStep = 130;
                    break;
                #endregion

                #region Step 等待真空建立
                // Same settle wait as step 70, but no vacuum check follows it.
                case 130:
                    mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10, false);
                    break;
                #endregion

                #region Step 退出內段R面保護料及內段N面保護料
                case 140:


                    // Returns the Z axes to the layout that step 20 checks, with the Z1 pair at
                    // inspection and the Z2 pair at return; the 10 leads to 150.
                    List<string> mStringL02 = new List<string>();

                    mStringL02.Add("BackPP_Z1_InspPos");
                    mStringL02.Add("FrontPP_Z1_InspPos");
                    mStringL02.Add("BackPP_Z2_ReturnPos");
                    mStringL02.Add("FrontPP_Z2_ReturnPos");

                    if (mMac.SubAutoMultiMotion(ref mAuto, mStringL02, 10, false))
                    break;
                else
                    return mAuto.iError;
                #endregion

                #region Step 結束
                // Finishes by going to 9999, where the cleanup is done.
                case 150:
                    mAuto.iStep = 9999;
                    break;
                #endregion
                // Final step: clears the run flag, turns the button colour back and clears the
                // checked inputs. The step is not changed, so any further call repeats this
                // cleanup and logs nothing new.
                case 9999:
                    bThingsToScan1FrontStageRun = false;
                    ButtonChangeColor(btn_manualthingstoscan1front.Name, false);
                    mMac.ClearCheckInputIO();
                    break;




                #region 開 Stage
                // Classifies where the two scan axes are, using only their origin and
                // positive-limit flags, before any Z motion.
                case 5000:
                    mMac.GetServoStatus("Scan_1", ref IAI_Scan1_Status);
                    mMac.GetServoStatus("Scan_2", ref IAI_Scan2_Status);
                    bScan1_ORG = IAI_Scan1_Status.ORG;
                    bScan1_Push = IAI_Scan1_Status.ELP;
                    bScan2_ORG = IAI_Scan2_Status.ORG;
                    bScan2_Push = IAI_Scan2_Status.ELP;

                    // Because != binds tighter than &&, each term reduces to a plain AND. If both
                    // axes are at origin, or both at their positive limit, the run goes to 5500;
                    // for example, bScan1_ORG and bScan2_ORG both true give 5500.
                    if (bScan1_ORG && bScan2_ORG != false || bScan1_Push && bScan2_Push != false)
                    {
                        mAuto.iStep = 5500;
                    }
                    else if (bScan1_ORG && bScan2_Push != false || bScan1_Push && bScan2_ORG != false)
                    {
                        // One axis at origin and the other at its limit, for example Scan_1 ORG
                        // with Scan_2 ELP, leads to 5100.
                        mAuto.iStep = 5100;
                    }
                    else
                    {
                        // Any other pattern, such as both flags off on Scan_1, raises the alarm
                        // and leaves the step at 5000.
                        mMac.ShowAlarm("兩Scan軸位置無法由IO確認，請重新回原點", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }

                    break;
                #endregion

                #region Step 
                
                // Reads the ten Z position sensors; the two GetPos sensors are read but take no
                // part in the tests of this step.
                case 5100://雙Z

                    IsBackPP_Z1_InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    IsBackPP_Z1_ReturnPosSensor = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    IsBackPP_Z1_GetPosSensor = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    IsFrontPP_Z1_InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    IsFrontPP_Z1_ReturnPosSensor = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    IsBackPP_Z2_InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    IsBackPP_Z2_ReturnPosSensor = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    IsBackPP_Z2_GetPosSensor = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    IsFrontPP_Z2_InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    IsFrontPP_Z2_ReturnPosSensor = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // Despite the names, isZ1 covers the back pair and isZ2 the front pair. Each
                    // needs one Z of the pair at return and the other at inspection: back Z1 at
                    // return with back Z2 at inspection makes isZ1 true, while both at return make
                    // it false.
                    bool isZ1 = (IsBackPP_Z1_ReturnPosSensor && IsBackPP_Z2_InspPosSensor || IsBackPP_Z1_InspPosSensor && IsBackPP_Z2_ReturnPosSensor);
                    bool isZ2 = (IsFrontPP_Z1_ReturnPosSensor && IsFrontPP_Z2_InspPosSensor || IsFrontPP_Z1_InspPosSensor && IsFrontPP_Z2_ReturnPosSensor);

                    if (isZ1 && isZ2)
                    {
                        mAuto.iStep = 5101;
                    }
                    else
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }

                    break;
                #endregion

                #region Step 
                // The sensors are read again because the values from step 5100 do not survive into
                // this call.
                case 5101://雙Z 先回Pos
                    IsBackPP_Z1_InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    IsBackPP_Z1_ReturnPosSensor = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    IsBackPP_Z1_GetPosSensor = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    IsFrontPP_Z1_InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    IsFrontPP_Z1_ReturnPosSensor = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    IsBackPP_Z2_InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    IsBackPP_Z2_ReturnPosSensor = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    IsBackPP_Z2_GetPosSensor = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    IsFrontPP_Z2_InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    IsFrontPP_Z2_ReturnPosSensor = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    // sScanPPZMove is a class-level list, so the targets built here outlive this
                    // call and are used by step 5102 on the next call.
                    if (sScanPPZMove.Count != 0)
                        sScanPPZMove.Clear();

                    // For each of the four Z axes, the return position wins over inspection when
                    // both sensors are on. An axis with neither sensor on adds nothing, so the
                    // list holds zero to four names, and each axis listed is commanded to the
                    // taught position matching the sensor it already reports.
                    if (IsBackPP_Z1_ReturnPosSensor)
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    else if (IsBackPP_Z1_InspPosSensor) 
                        sScanPPZMove.Add("BackPP_Z1_InspPos");

                    if (IsFrontPP_Z1_ReturnPosSensor)
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
                    else if (IsFrontPP_Z1_InspPosSensor) 
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");

                    if (IsBackPP_Z2_ReturnPosSensor)
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    else if (IsBackPP_Z2_InspPosSensor) 
                        sScanPPZMove.Add("BackPP_Z2_InspPos");

                    if (IsFrontPP_Z2_ReturnPosSensor)
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    else if (IsFrontPP_Z2_InspPosSensor) 
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");

                    mAuto.iStep = 5102;
                    break;
                #endregion
                // Runs the move list built at step 5101; the 3 matches the gap to 5105.
                case 5102:
                    if (mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 3, false))
                        break;
                    else
                        return mAuto.iError;

                #region Step
                // If Scan_1 is already at origin and Scan_2 at its limit, the exchange move is
                // skipped and the run goes to 5110. Any other flag pattern goes through the move
                // at 5106.
                case 5105:

                    mMac.GetServoStatus("Scan_1", ref IAI_Scan1_Status);
                    mMac.GetServoStatus("Scan_2", ref IAI_Scan2_Status);
                    bScan1_ORG = IAI_Scan1_Status.ORG;
                    bScan1_Push = IAI_Scan1_Status.ELP;
                    bScan2_ORG = IAI_Scan2_Status.ORG;
                    bScan2_Push = IAI_Scan2_Status.ELP;

                    if (bScan1_ORG && bScan2_Push)
                    {
                        mAuto.iStep = 5110;
                    }
                    else
                    {
                        mAuto.iStep = 5106;
                    }
                    break;
                #endregion

                #region 退出Scan#2
                // Exchange move for the other flag pattern; the step argument 1 leads to the check
                // at 5107.
                case 5106:
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 1, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion

                #region Step
                // Confirms the move made at 5106; on failure it raises the same alarm text as step
                // 105.
                case 5107://Scan Z確認進入Scan#2舊位置
                    mMac.GetServoStatus("Scan_1", ref IAI_Scan1_Status);
                    mMac.GetServoStatus("Scan_2", ref IAI_Scan2_Status);
                    bScan1_ORG = IAI_Scan1_Status.ORG;
                    bScan1_Push = IAI_Scan1_Status.ELP;
                    bScan2_ORG = IAI_Scan2_Status.ORG;
                    bScan2_Push = IAI_Scan2_Status.ELP;

                    if (bScan1_ORG && bScan2_Push)
                    {
                        mAuto.iStep = 5110;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }
                    break;
                #endregion

                #region Step 退出內段R面保護料，回等待位
                // Sets the layout that step 20 checks, with the Z1 pair at inspection and the Z2
                // pair at return, before 5120 jumps there.
                case 5110:
                    List<string> mStringL03 = new List<string>();
                    mStringL03.Add("BackPP_Z1_InspPos");
                    mStringL03.Add("FrontPP_Z1_InspPos");
                    mStringL03.Add("BackPP_Z2_ReturnPos");
                    mStringL03.Add("FrontPP_Z2_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, mStringL03, 10, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion

                #region Step 回到Step 20
                // Joins the main sequence at 20, which checks the Z layout again by both sensor
                // and coordinate.
                case 5120:
                    mAuto.iStep = 20;
                    break;
                #endregion


                // Entered when both scan axes show the same flag. The interference check comes
                // first: if the two back Z axes or the two front Z axes report the same sensor
                // position, the run stops before any move.
                case 5500://雙Z
                    IsBackPP_Z1_InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    IsBackPP_Z1_ReturnPosSensor = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    IsBackPP_Z1_GetPosSensor = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    IsFrontPP_Z1_InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    IsFrontPP_Z1_ReturnPosSensor = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    IsBackPP_Z2_InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    IsBackPP_Z2_ReturnPosSensor = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    IsBackPP_Z2_GetPosSensor = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    IsFrontPP_Z2_InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    IsFrontPP_Z2_ReturnPosSensor = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
                    if (IsBackPP_Z1_InspPosSensor && IsBackPP_Z2_InspPosSensor ||
                        IsBackPP_Z1_ReturnPosSensor && IsBackPP_Z2_ReturnPosSensor ||
                        IsBackPP_Z1_GetPosSensor && IsBackPP_Z2_GetPosSensor ||
                        IsFrontPP_Z1_InspPosSensor && IsFrontPP_Z2_InspPosSensor ||
                        IsFrontPP_Z1_ReturnPosSensor && IsFrontPP_Z2_ReturnPosSensor)
                    {
                        mMac.ShowAlarm("機構干涉，請檢察機構與IO位置", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                        break;
                    }



                    // Same return/inspection pairing test as step 5100, applied only after the
                    // interference check has passed.
                    bool isZ1_5510 = (IsBackPP_Z1_ReturnPosSensor && IsBackPP_Z2_InspPosSensor || IsBackPP_Z1_InspPosSensor && IsBackPP_Z2_ReturnPosSensor);
                    bool isZ2_5510 = (IsFrontPP_Z1_ReturnPosSensor && IsFrontPP_Z2_InspPosSensor || IsFrontPP_Z1_InspPosSensor && IsFrontPP_Z2_ReturnPosSensor);

                    if (isZ1_5510 && isZ2_5510)
                    {
                        mAuto.iStep = 5510;
                    }
                    else
                    {
                        mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }
                    break;

                #region Step 確認Z位置
                // Builds the move list the same way as step 5101: return beats inspection, and an
                // axis with neither sensor on is left out.
                case 5510:
                    IsBackPP_Z1_InspPosSensor = mMac.GetInIO("BackPP-Z1-InspPosSensor");
                    IsBackPP_Z1_ReturnPosSensor = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
                    IsBackPP_Z1_GetPosSensor = mMac.GetInIO("BackPP-Z1-GetPosSensor");
                    IsFrontPP_Z1_InspPosSensor = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
                    IsFrontPP_Z1_ReturnPosSensor = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
                    IsBackPP_Z2_InspPosSensor = mMac.GetInIO("BackPP-Z2-InspPosSensor");
                    IsBackPP_Z2_ReturnPosSensor = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
                    IsBackPP_Z2_GetPosSensor = mMac.GetInIO("BackPP-Z2-GetPosSensor");
                    IsFrontPP_Z2_InspPosSensor = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
                    IsFrontPP_Z2_ReturnPosSensor = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");

                    if (sScanPPZMove.Count != 0)
                        sScanPPZMove.Clear();

                    if (IsBackPP_Z1_ReturnPosSensor)
                        sScanPPZMove.Add("BackPP_Z1_ReturnPos");
                    else if (IsBackPP_Z1_InspPosSensor)
                        sScanPPZMove.Add("BackPP_Z1_InspPos");

                    if (IsFrontPP_Z1_ReturnPosSensor)
                        sScanPPZMove.Add("FrontPP_Z1_ReturnPos"); 
                    else if (IsFrontPP_Z1_InspPosSensor)
                        sScanPPZMove.Add("FrontPP_Z1_InspPos");

                    if (IsBackPP_Z2_ReturnPosSensor)
                        sScanPPZMove.Add("BackPP_Z2_ReturnPos");
                    else if (IsBackPP_Z2_InspPosSensor)
                        sScanPPZMove.Add("BackPP_Z2_InspPos");

                    if (IsFrontPP_Z2_ReturnPosSensor)
                        sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
                    else if (IsFrontPP_Z2_InspPosSensor)
                        sScanPPZMove.Add("FrontPP_Z2_InspPos");
                    mAuto.iStep = 5511;

                    break;
                #endregion

                #region Step 
                // The step argument 9 matches the gap from 5511 to 5520.
                case 5511:
                    if (mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 9, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion

                #region Step
                // This branch runs the exchange move without first testing the flags, unlike the
                // skip test at 5105.
                case 5520:
                    if (mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion


                #region Step 
                // Same flag check as step 105: Scan_1 must be at origin and Scan_2 at its positive
                // limit.
                case 5525:
                    mMac.GetServoStatus("Scan_1", ref IAI_Scan1_Status);
                    mMac.GetServoStatus("Scan_2", ref IAI_Scan2_Status);
                    bScan1_ORG = IAI_Scan1_Status.ORG;
                    bScan1_Push = IAI_Scan1_Status.ELP;
                    bScan2_ORG = IAI_Scan2_Status.ORG;
                    bScan2_Push = IAI_Scan2_Status.ELP;

                    if (bScan1_ORG && bScan2_Push)
                    {
                        mAuto.iStep = 5530;
                    }
                    else
                    {
                        mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.HappenError, true, false);
                        mMac.bEMGStatue = true;//急停旗誌
                    }
                    break;
                #endregion

                #region Step 退出內段R面保護料，回等待位
                // Same Z layout as step 5110; 5540 then joins step 20.
                case 5530:
                    List<string> mStringL05 = new List<string>();
                    mStringL05.Add("BackPP_Z1_InspPos");
                    mStringL05.Add("FrontPP_Z1_InspPos");
                    mStringL05.Add("BackPP_Z2_ReturnPos");
                    mStringL05.Add("FrontPP_Z2_ReturnPos");
                    if (mMac.SubAutoMultiMotion(ref mAuto, mStringL05, 10, false))
                        break;
                    else
                        return mAuto.iError;
                #endregion

                #region Step 回到Step 20
                // The second start-up branch meets the main sequence here, just as 5120 does for
                // the first.
                case 5540:
                    mAuto.iStep = 20;
                    break;
                #endregion


            }


            // nRecordThingsToScan1FrontStageRunStep is a field holding the last logged step. As a
            // result, a step held over many calls, such as one stopped by an alarm, writes one log
            // line instead of one per call.
            if (nRecordThingsToScan1FrontStageRunStep != mAuto.iStep)
            {
                nRecordThingsToScan1FrontStageRunStep = mAuto.iStep;
                mMac.SaveAutoLog("ThingsToScan1FrontStageRun, Step = " + mAuto.iStep);
            }

            // -1 is returned on every path that does not return mAuto.iError from a motion helper,
            // including the alarm paths.
            return -1;
        }
    }
}
