/*
 * Runs the automatic nozzle adjustment as a state machine that does one step per call and keeps
 * its place in mAuto.iStep, so the caller has to call it repeatedly until a branch ends the run.
 * The run homes the two scan axes and their pick-and-place Z axes (6000–6540), then scans nozzle
 * positions on each scan axis (1000–1160). It then moves each nozzle from its measured position to
 * its target position (2000–2999), swapping which scan axis sits at the holder (2500–2650), and
 * finally tests suction on a tray loaded into the in-holder (3000–5000). State carried between
 * calls is held in mAuto (iStep, iBackStep, dTime) and in the form fields nScanNo,
 * nAlreadyAdjustCount, sScanPPZMove and oAutoNozzleAdjustmentInfo. Every other value is re-read
 * from the hardware on each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CPC;
using zMachine;

namespace telveLor
{
    public partial class telveLor : Form
    {
		/// <summary>
		/// Advances the flow by one step and returns -1, or returns mAuto.iError as soon as an
		/// mMac.SubAuto* helper reports failure. bProcess selects the real process: vision flags,
		/// data taken from the UI, gripper and vacuum actions. When it is false, those steps are
		/// skipped or replaced with waits and dummy nozzle data. Steps that call an mMac.SubAuto*
		/// helper never set iStep themselves. The next case equals the step plus the helper's last
		/// argument (40 + 10 = 50, 2040 + 5 = 2045), so renumbering a case or changing that
		/// argument breaks the chain.
		/// </summary>
		private int AutoNozzleAdjustmentFlow(ref AutoRunData mAuto, bool bProcess)
		{
			// Sensor and servo flags are locals that start false on every call, so nothing read in
			// one step survives into the next. Each step that tests positions reads them again,
			// and offline runs pass only because of the explicit "|| mMac.bOffline".
			bool bScan1ORG = false;
			bool bScan1ELP = false;
			bool bScan2ORG = false;
			bool bScan2ELP = false;
			bool bStatusSensor_1 = false;
			bool bReturnPosSensor_1 = false;
			bool bNozzleSensor_1 = false;
			bool bStatusSensor_2 = false;
			bool bReturnPosSensor_2 = false;
			bool bStatusSensor_3 = false;
			bool bReturnPosSensor_3 = false;
			bool bNozzleSensor_3 = false;
			bool bStatusSensor_4 = false;
			bool bReturnPosSensor_4 = false;
			ServoStatus stateScanX1 = new ServoStatus();
			ServoStatus stateScanX2 = new ServoStatus();
			double dInHolderXPos = 0.0f;
			double dScanXPos = 0.0f;
			string sScanName = string.Empty;
			bool bOK = false;
			bool bCheck = false;
			// A case that sets no step and calls no helper leaves iStep unchanged, so the same
			// case runs again on the next call. The wait and timeout steps rely on this.
			switch (mAuto.iStep)
			{
				#region 流程 0 - 60：吸嘴侦测-初始化作业
				// Every entry first goes through the homing check at 6000 and stores in iBackStep
				// where to continue afterwards. For a full run that is 10 (scan), and for single
				// runs with nANASingleStep 1 or 2 it is 2000 (adjust) or 3000 (suction test).
				case 0:
					{
						// A full run needs nANASingleStep == -1 and bANASingle false. With
						// bANASingle false and any other nANASingleStep, no branch matches and the
						// flow stays at step 0.
						if (nANASingleStep == -1 && !bANASingle)
						{
							SetANAInfo("確認初始Scan與PP Z軸位置");
							mAuto.iStep = 6000;
							mAuto.iBackStep = 10;
						}
						else if (bANASingle)
						{
							// In single mode, nANASingleStep 0 runs the scan section only, 1 runs
							// the adjustment only, and 2 runs the suction test only. Each of these
							// ends at its own closing step instead of falling through.
							if (nANASingleStep == 0)
							{
								SetANAInfo("確認初始Scan與PP Z軸位置");
								mAuto.iStep = 6000;
								mAuto.iBackStep = 10;
							}
							else if (nANASingleStep == 1)
							{
								SetANAInfo("確認初始Scan與PP Z軸位置");
								mAuto.iStep = 6000;
								mAuto.iBackStep = 2000;
							}
							else if (nANASingleStep == 2)
							{
								SetANAInfo("確認初始Scan與PP Z軸位置");
								mAuto.iStep = 6000;
								mAuto.iBackStep = 3000;
							}
						}
					}
					break;
				case 10:
					{
						// Without the process, the vision handshake at 20–30 is skipped and the
						// flow goes straight to positioning the CCD Z axis.
						if (bProcess)
							mAuto.iStep = 20;
						else
							mAuto.iStep = 40;
					}
					break;
				case 20:
					{
						SetANAInfo("通知PPC啟動掃描吸嘴模式");
						mMac.SaveAutoLog("---- 通知PPC啟動掃描吸嘴模式 ----");
						// Raises output flag 28. Step 30 then polls input flag 9 as the reply, and
						// dTime starts the 10-second window for it.
						mMac.SendFlag(28, -1);

						mAuto.iStep = 30;
						mAuto.dTime = Environment.TickCount;
					}
					break;
				case 30:
					{
						SetANAInfo("等待PPC掃描吸嘴模式啟動完成");
						mMac.CheckFlag(9, -1, ref bCheck);
						if (bCheck)
						{
							mMac.SaveAutoLog("---- PPC掃描吸嘴模式啟動完成 ----");

							mAuto.iStep = 40;
						}
						else
						{
							// TickCount is in milliseconds, so 10000 means 10 s. For example, if
							// dTime was 5000 and TickCount is now 15001, the difference is 10001
							// and the alarm fires.
							if (Environment.TickCount - mAuto.dTime > 10000)
							{
								mMac.ShowAlarm("PPC準備自動調整吸嘴狀態逾時", MESSAGETYPE.ERROR_RESTART, true, false);
								// After the end call the step is not changed here, so any further
								// calls land on this case again.
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 40:
					{
						SetANAInfo("背檢CCD Z軸移動到取像位");
						if (mMac.bOffline)
						{
							// Offline, a timed wait stands in for the motion and carries the same
							// gap of 10 to step 50.
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						}
						else
						{
							// A failed move returns iError at once. Because mAuto is passed by
							// ref, whatever the helper wrote into it stays visible to the caller.
							if (!mMac.SubAutoMotion(ref mAuto, "BackCCDZ_InspPos", 10))
								return mAuto.iError;
						}
					}
					break;
				case 50:
					{
						// The trigger position is set only for the real process. Without it the
						// flow moves directly to 60.
						if (bProcess)
						{	//設定SG位置
							SetANAInfo("設定SG位置");
							if (mMac.bOffline)
							{
								mMac.SubAutoWait(ref mAuto, 1000, 10);
								// This break leaves the switch before iStep = 60. The offline wait
								// helper is then what moves the flow on to 60.
								break;
							}
							SetCCDTriggerPos(true);
						}
						mAuto.iStep = 60;
					}
					break;
				case 60:
					{
						SetANAInfo("吸嘴位置Scan流程");
						mAuto.iStep = 1000;
					}
					break;
				#endregion

				#region 流程 1000 - 1160：吸嘴侦测-吸嘴位置Scan流程
				// Before the first scan pass, Scan_1 must read its ORG flag and Scan_2 its ELP
				// flag, both Z1 axes must be at inspection and both Z2 axes at return. Across this
				// file, ORG marks an axis at the holder and ELP an axis at the exchange position.
				case 1000:
					{
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ORG = stateScanX1.ORG;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ELP = stateScanX2.ELP;
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						// Offline skips every hardware check. Online, any one missing sensor sets
						// the emergency flag and ends the run.
						if ((bScan1ORG && bStatusSensor_1 && bStatusSensor_2 && bScan2ELP && bReturnPosSensor_3 && bReturnPosSensor_4) || mMac.bOffline)
						{
							if (bProcess)
							{
								SetANAInfo("通知PPC背檢StartLive");
								// Steps 1010–1020 send flag 1 and wait up to 10 s for flag 1 to
								// come back. Only then does the scan axis move, so the camera is
								// live before it starts.
								mAuto.iStep = 1010;
							}
							else
							{
								SetANAInfo("Scan#1移動到交接位、Scan#2移動到Holder位");
								mAuto.iStep = 1030;
							}
						}
						else
						{
							mMac.ShowAlarm("循環PP位置異常，請重新原點後再執行", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 1010:
					{
						mMac.SaveAutoLog("通知PPC準備取像 SetStartLive");
						mMac.SendFlag(1, -1);

						mAuto.dTime = Environment.TickCount;
						mAuto.iStep = 1020;
					}
					break;
				case 1020:
					{
						SetANAInfo("等待PPC回復準備完成");
						mMac.CheckFlag(1, -1, ref bCheck);
						if (bCheck)
						{
							SetANAInfo("Scan#1移動到交接位、Scan#2移動到Holder位");
							mMac.SaveAutoLog("PPC回復StartLive完成");

							mAuto.iStep = 1030;
						}
						else
						{
							if (Environment.TickCount - mAuto.dTime > 10000)
							{
								mMac.ShowAlarm("PPC Start Live完成逾時", MESSAGETYPE.ERROR_RESTART, true, false);
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 1030:
					{
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						}
						else
						{
							// Moves both scan axes together so that Scan_1 leaves the holder while
							// Scan_2 comes in. The gap of 10 leads on to 1040.
							if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_ExChangePos", "Scan_2_InHolderPos", 10))
								return mAuto.iError;
						}
					}
					break;
				case 1040:
					{
						SetANAInfo("取得吸嘴資訊");
						// The 10-second wait for flag 10 in step 1050 starts from this timestamp.
						mAuto.dTime = Environment.TickCount;
						mAuto.iStep = 1050;
					}
					break;
				case 1050:
					{
						// Flag 10 signals that the nozzle data is ready. Until it arrives the step
						// repeats, and after 10 s it raises an alarm and ends.
						mMac.CheckFlag(10, -1, ref bCheck);
						if (bCheck)
						{
							if (bProcess)
							{

								// The list is passed through an object variable. Only changes the
								// helper makes inside this existing list reach
								// oAutoNozzleAdjustmentInfo[0], because reassigning obj would
								// replace just the local reference.
								object obj = oAutoNozzleAdjustmentInfo[0];
								mMac.GetObjectFromUI(ref obj);
							}
							else
							{
								// Without the process, four dummy entries replace the scan result.
								// Each entry is a pair of points: index 0 is the current nozzle
								// offset used at 2020, and index 1 is the target offset used at
								// 2130.
								oAutoNozzleAdjustmentInfo[0].Clear();
								for (int i = 0; i < 4; i++)
								{
									// Each offset adds X to the in-holder base position and Y to
									// the scan axis base position. The dummy values therefore move
									// the in-holder to base −100 and the scan axis first to base
									// +100, then to base +200.
									Point[] pEachNoozle = new Point[2];
									pEachNoozle[0].X = -100;
									pEachNoozle[0].Y = 100;
									pEachNoozle[1].X = -100;
									pEachNoozle[1].Y = 200;
									oAutoNozzleAdjustmentInfo[0].Add(pEachNoozle);
								}
							}
							mAuto.iStep = 1060;
						}
						else
						{
							if (Environment.TickCount - mAuto.dTime > 10000)
							{
								mMac.ShowAlarm("向PPC 取得吸嘴資訊逾時", MESSAGETYPE.ERROR_RESTART, true, false);
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 1060:
					{
						SetANAInfo("確認Scan軸位置，Scan#1在交接位、Scan#2在Holder位");
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ELP = stateScanX1.ELP;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ORG = stateScanX2.ORG;
						// After the swap, Scan_1 must read ELP (exchange) and Scan_2 ORG (holder)
						// before any Z axis moves.
						if ((bScan1ELP && bScan2ORG) || mMac.bOffline)
						{
							SetANAInfo("移動PP Z軸，Scan#1 PP Z軸到回程位、Scan#2 PP Z軸到檢測位");
							mAuto.iStep = 1070;
						}
						else
						{
							mMac.ShowAlarm("Scan軸不再正確位置上，Scan#1在交接位、Scan#2在Holder位。", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 1070:
					{
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						}
						else
						{
							// These four Z targets put the pick-and-place heads of Scan_1 at
							// return and those of Scan_2 at inspection. This is the crossed layout
							// that step 1080 checks.
							List<string> sPPZMove = new List<string>();
							sPPZMove.Add("BackPP_Z1_ReturnPos");
							sPPZMove.Add("FrontPP_Z1_ReturnPos");
							sPPZMove.Add("BackPP_Z2_InspPos");
							sPPZMove.Add("FrontPP_Z2_InspPos");
							if (!mMac.SubAutoMultiMotion(ref mAuto, sPPZMove, 10))
								return mAuto.iError;
						}
					}
					break;
				case 1080:
					{
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ELP = stateScanX1.ELP;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ORG = stateScanX2.ORG;
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						// Same pattern as 1000 with the roles swapped: the heads of Scan_2 are now
						// checked at inspection and those of Scan_1 at return.
						if ((bScan1ELP && bReturnPosSensor_1 && bReturnPosSensor_2 && bScan2ORG && bStatusSensor_3 && bStatusSensor_4) || mMac.bOffline)
						{
							if (bProcess)
							{
								SetANAInfo("通知PPC背檢StartLive");
								mAuto.iStep = 1090;
							}
							else
							{
								SetANAInfo("Scan#1移動到Holder位、Scan#2移動到交接位");
								mAuto.iStep = 1110;
							}
						}
						else
						{
							mMac.ShowAlarm("循環PP位置異常，請重新原點後再執行", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 1090:
					{
						mMac.SaveAutoLog("通知PPC準備取像 SetStartLive");
						mMac.SendFlag(1, -1);

						mAuto.dTime = Environment.TickCount;
						mAuto.iStep = 1100;
					}
					break;
				case 1100:
					{
						SetANAInfo("等待PPC回復準備完成");
						mMac.CheckFlag(1, -1, ref bCheck);
						if (bCheck)
						{
							SetANAInfo("Scan#1移到Holder位、Scan#2移到交接位");
							mMac.SaveAutoLog("PPC回復StartLive完成");

							mAuto.iStep = 1110;
						}
						else
						{
							if (Environment.TickCount - mAuto.dTime > 10000)
							{
								mMac.ShowAlarm("PPC Start Live完成逾時", MESSAGETYPE.ERROR_RESTART, true, false);
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 1110:
					{
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						}
						else
						{
							// The second pass brings Scan_1 back to the holder and sends Scan_2 to
							// exchange. The results of this pass go into
							// oAutoNozzleAdjustmentInfo[1].
							if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 10))
								return mAuto.iError;
						}
					}
					break;
				case 1120:
					{
						SetANAInfo("取得吸嘴資訊");
						mAuto.dTime = Environment.TickCount;
						mAuto.iStep = 1130;
					}
					break;
				case 1130:
					{
						mMac.CheckFlag(10, -1, ref bCheck);
						if (bCheck)
						{
							if (bProcess)
							{

								// This fills the second list in the same way as step 1050 fills
								// the first. The index matches nScanNo = 1 used later in the
								// adjustment loop.
								object obj = oAutoNozzleAdjustmentInfo[1];
								mMac.GetObjectFromUI(ref obj);
							}
							else
							{
								oAutoNozzleAdjustmentInfo[1].Clear();
								for (int i = 0; i < 4; i++)
								{
									Point[] pEachNoozle = new Point[2];
									pEachNoozle[0].X = -100;
									pEachNoozle[0].Y = 100;
									pEachNoozle[1].X = -100;
									pEachNoozle[1].Y = 200;
									oAutoNozzleAdjustmentInfo[1].Add(pEachNoozle);
								}
							}
							mAuto.iStep = 1140;
						}
						else
						{
							if (Environment.TickCount - mAuto.dTime > 10000)
							{
								mMac.ShowAlarm("向PPC 取得吸嘴資訊逾時", MESSAGETYPE.ERROR_RESTART, true, false);
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 1140:
					{
						SetANAInfo("確認Scan軸位置，Scan#1在Holder位、Scan#2在交接位");
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ORG = stateScanX1.ORG;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ELP = stateScanX2.ELP;
						// Scan_1 at ORG and Scan_2 at ELP means the scan axes are back in their
						// starting arrangement.
						if ((bScan1ORG && bScan2ELP) || mMac.bOffline)
						{
							SetANAInfo("移動PP Z軸，Scan#1 PP Z軸到檢測位、Scan#2 PP Z軸到回程位");
							mAuto.iStep = 1150;
						}
						else
						{
							mMac.ShowAlarm("Scan軸不再正確位置上，Scan#1在Holder位、Scan#2在交接位。", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 1150:
					{
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						}
						else
						{
							// This restores the Z layout required at 1000, with Scan_1 heads at
							// inspection and Scan_2 heads at return. The adjustment loop at 2015
							// expects this layout when nScanNo is 0.
							List<string> sPPZMove = new List<string>();
							sPPZMove.Add("BackPP_Z1_InspPos");
							sPPZMove.Add("FrontPP_Z1_InspPos");
							sPPZMove.Add("BackPP_Z2_ReturnPos");
							sPPZMove.Add("FrontPP_Z2_ReturnPos");
							if (!mMac.SubAutoMultiMotion(ref mAuto, sPPZMove, 10))
								return mAuto.iError;
						}
					}
					break;
				case 1160:
					{
						SetANAInfo("吸嘴掃描流程結束");
						// A single scan run stops here. A full run continues directly into the
						// adjustment.
						if (bANASingle)
						{
							AutoNozzleAdjustmentEnd();
							ButtonChangeColor(btn_ManualANAScanNozzle.Name, false);
							mMac.ClearCheckInputIO();
						}
						else
							mAuto.iStep = 2000;
					}
					break;
				#endregion

				#region 流程 2000 - 2999 : 吸嘴侦测-位置调整流程
				case 2000:
					{
						SetExcuteScanNo(0);
						SetANAInfo("吸嘴位置調整流程");
						// The adjustment loop always starts on Scan_1 (nScanNo 0) with no nozzles
						// done.
						nAlreadyAdjustCount = 0;
						nScanNo = 0;
						mAuto.iStep = 2010;
					}
					break;
				case 2010:
					{
						SetAlreadyAdjustNozzleNum(nAlreadyAdjustCount);
						// This indexes oAutoNozzleAdjustmentInfo with nScanNo before the bound
						// check, so nScanNo must still be 0 or 1 whenever the flow enters this
						// step.
						SetANAInfo(string.Format("Scan#[{0}]，已調整數量[{1}]，目標數量[{2}]",
													nScanNo, nAlreadyAdjustCount, oAutoNozzleAdjustmentInfo[nScanNo].Count));

						// Example with four entries per list: after the fourth nozzle, the count
						// is 4 ≥ 4, so nScanNo becomes 1 and the swap at 2500 returns to 2010 with
						// the count at 0. After the next four, nScanNo becomes 2 and the swap at
						// 2600 returns to 2999. An empty list skips its scan axis at once.
						if (nAlreadyAdjustCount >= oAutoNozzleAdjustmentInfo[nScanNo].Count)
						{
							nScanNo++;

							if (nScanNo >= 2)
							{
								nAlreadyAdjustCount = 0;
								mAuto.iBackStep = 2999;
								mAuto.iStep = 2600;
							}
							else
							{
								nAlreadyAdjustCount = 0;
								mAuto.iBackStep = 2010;
								mAuto.iStep = 2500;
							}
						}
						else
							mAuto.iStep = 2015;
					}
					break;
				case 2015:
					{
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ORG = stateScanX1.ORG;
						bScan1ELP = stateScanX1.ELP;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ORG = stateScanX2.ORG;
						bScan2ELP = stateScanX2.ELP;
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						// The expected Z layout depends on which scan axis is at the holder. For
						// nScanNo 0 it is Scan_1 heads at inspection; otherwise it is the mirrored
						// layout set by the swap at 2500.
						if (nScanNo == 0)
						{
							if ((bStatusSensor_1 && bStatusSensor_2 && bReturnPosSensor_3 && bReturnPosSensor_4) || mMac.bOffline)
							{
								// AskForNextStep is called only in single, step-by-step mode. The
								// same guard appears before each movement stage below.
								if (bANASingle && bANAManualAdjustByStep)
								{
									AskForNextStep();
									SetANAInfo("下一步：移動Scan#1與InHolder X軸到吸嘴位置");
								}

								mAuto.iStep = 2020;
							}
							else
							{
								mMac.ShowAlarm("PP Z軸不在正確位置上，Scan#1 PP Z軸在檢測位；Scan#2 PP Z軸在回程位。", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
								AutoNozzleAdjustmentEnd();
							}
						}
						else
						{
							if ((bReturnPosSensor_1 && bReturnPosSensor_2 && bStatusSensor_3 && bStatusSensor_4) || mMac.bOffline)
							{
								if (bANASingle && bANAManualAdjustByStep)
								{
									AskForNextStep();
									SetANAInfo("下一步：移動Scan#2與InHolder X軸到吸嘴位置");
								}

								mAuto.iStep = 2020;
							}
							else
							{
								mMac.ShowAlarm("PP Z軸不在正確位置上，Scan#1 PP Z軸在回程位；Scan#2 PP Z軸在檢測位。", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 2020:
					{
						SetExcuteANAStep(0);
						SetANAInfo("移動Scan#1與InHolder X軸到吸嘴位置");
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						}
						else
						{
							if (nScanNo == 0)
							{
								// The ANA base positions are read from the mechanism table for
								// whichever scan axis is active, and the entry's offset is added
								// to them.
								dInHolderXPos = mMac.GetMechanism("InHolderX_Scan_1_ANABasePos");
								dScanXPos = mMac.GetMechanism("Scan_1_ANABasePos");
								sScanName = "Scan_1";
							}
							else
							{
								dInHolderXPos = mMac.GetMechanism("InHolderX_Scan_2_ANABasePos");
								dScanXPos = mMac.GetMechanism("Scan_2_ANABasePos");
								sScanName = "Scan_2";
							}

							// Point [0] is the measured position. For example, a base of 50.0 plus
							// X = −100 sends InHolderX to −50.0. The scan axis target is its base
							// plus Y in the same way.
							double InHolderXPos = dInHolderXPos + oAutoNozzleAdjustmentInfo[nScanNo][nAlreadyAdjustCount][0].X;
							double ScanXPos = dScanXPos + oAutoNozzleAdjustmentInfo[nScanNo][nAlreadyAdjustCount][0].Y;

							if (!mMac.SubAuto2PosMotion(ref mAuto, "InHolderX", sScanName, InHolderXPos, ScanXPos, 10))
								return mAuto.iError;
						}
					}
					break;
				case 2030:
					{
						// The gripper is commanded open before the cylinder lifts it, so it rises
						// without holding anything. Without the process, the flow jumps to 2040.
						if (bProcess)
						{
							SetANAInfo("夾爪打開");
							if (!mMac.SubAutoIO(ref mAuto, "Gripper_On", false, true, 10))
								return mAuto.iError;
						}
						else
							mAuto.iStep = 2040;
					}
					break;
				case 2040:
					{
						if (bProcess)
						{
							SetANAInfo("夾爪汽缸上升");
							// The gap of 5 here, but 10 in step 2030, is what lets 2030 → 2040 →
							// 2045 meet the pause step numbering.
							if (!mMac.SubAutoIO(ref mAuto, "GripperCylinder_On", true, true, 5))
								return mAuto.iError;
						}
						else
							mMac.SubAutoWait(ref mAuto, 500, 5);
					}
					break;
				// Pause points like this one sit between motion steps, so step mode can stop
				// before each move. In normal runs they only pass the flow on.
				case 2045:
					{
						if (bANASingle && bANAManualAdjustByStep)
						{
							AskForNextStep();
							SetANAInfo("下一步：背檢PP下降到調整吸嘴高度");
						}
						mAuto.iStep = 2050;

					}
					break;
				case 2050:
					{
						SetExcuteANAStep(1);
						SetANAInfo("背檢PP下降到調整吸嘴高度");
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 5);
						}
						else
						{
							// Lowers the active back Z axis to its nozzle-gripping height. The
							// axis is BackPP_Z1 for nScanNo 0 and BackPP_Z2 otherwise.
							if (nScanNo == 0)
							{
								if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_GetNozzlePos", 5))
									return mAuto.iError;
							}
							else
							{
								if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_GetNozzlePos", 5))
									return mAuto.iError;
							}
						}
					}
					break;
				case 2055:
					{
						if (bANASingle && bANAManualAdjustByStep)
						{
							AskForNextStep();
							SetANAInfo("下一步：夾爪夾 -> 背檢PP上升");
						}

						mAuto.iStep = 2060;
					}
					break;
				case 2060:
					{
						// Stage numbers 0–6 reported through SetExcuteANAStep follow the order of
						// the movements. Step 2999 resets them to -1.
						SetExcuteANAStep(2);//夾持吸嘴
						if (bProcess)
						{
							if (!mMac.SubAutoIO(ref mAuto, "Gripper_On", true, true, 5))
								return mAuto.iError;
						}
						else
							mAuto.iStep = 2065;
					}
					break;
				case 2065:
					{
						SetANAInfo("背檢PP上升" + mMac.GetMechanism("AutoNozzleUpDist").ToString("0.00") + "，使吸嘴脫離背檢PP載台");
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 5);
						}
						else
						{
							if (nScanNo == 0)
							{
								// The lift target is the grip height minus AutoNozzleUpDist. For
								// example, 12.00 − 2.00 gives 10.00, and the same distance is
								// shown in the status text with two decimals.
								if (!mMac.SubAutoPosMotion(ref mAuto, "BackPP_Z1", mMac.GetMechanism("BackPP_Z1_GetNozzlePos") - mMac.GetMechanism("AutoNozzleUpDist"), true, false, 1f, 5))
									return mAuto.iError;
							}
							else
							{
								if (!mMac.SubAutoPosMotion(ref mAuto, "BackPP_Z2", mMac.GetMechanism("BackPP_Z2_GetNozzlePos") - mMac.GetMechanism("AutoNozzleUpDist"), true, false, 1f, 5))
									return mAuto.iError;
							}
						}
					}
					break;
				case 2070:
					{
						// While the Z axis is lifted, the gripper opens (2070), waits 500 ms
						// (2080) and closes again (2090) before any vacuum change.
						if (bProcess)
						{
							SetANAInfo("夾爪打開");
							if (!mMac.SubAutoIO(ref mAuto, "Gripper_On", false, true, 10))
								return mAuto.iError;
						}
						else
							mAuto.iStep = 2080;
					}
					break;
				case 2080:
					{
						mMac.SubAutoWait(ref mAuto, 500, 10);
					}
					break;
				case 2090:
					{
						if (bProcess)
						{
							if (!mMac.SubAutoIO(ref mAuto, "Gripper_On", true, true, 10))
								return mAuto.iError;
						}
						else
							mAuto.iStep = 2100;
					}
					break;
				case 2100:
					{
						SetANAInfo("背檢吸嘴全吸氣");
						// Both vacuum calls are skipped offline or without the process. Step 2110
						// then uses nAlreadyAdjustCount as the valve index instead of detecting
						// it.
						if (!mMac.bOffline && bProcess)
							ForceAllBackVaccum(nScanNo, false);

						mAuto.iStep = 2105;
					}
					break;
				case 2105:
					{
						// Waits 500 ms after the forced vacuum, then continues at 2110 through the
						// gap of 5, before the valve states are read.
						mMac.SubAutoWait(ref mAuto, 500, 5);
					}
					break;
				case 2110:
					{
						List<int> iVacIndex = new List<int>();
						// Exactly one valve index must be found. Zero or several indices each set
						// the emergency flag and end the run, and the break skips ChooseVaccum.
						if (mMac.bOffline || !bProcess)
							iVacIndex.Add(nAlreadyAdjustCount);
						else
							iVacIndex = FindVaccumIndex(nScanNo);

						if (iVacIndex.Count == 0)
						{
							mMac.ShowAlarm("找不到當下夾爪上，對應吸嘴的電磁閥編號。", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
							break;
						}
						if (iVacIndex.Count > 1)
						{
							mMac.ShowAlarm("出現多個電磁閥真空狀態，無法判定當下夾爪上，對應吸嘴的電磁閥編號。", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
							break;
						}
						// The single index found selects the valve for the active scan axis. Step
						// 2120 then switches the back vacuum for that axis.
						ChooseVaccum(nScanNo, iVacIndex[0]);
						mAuto.iStep = 2120;
					}
					break;
				case 2120:
					{
						if (!mMac.bOffline && bProcess)
							BackVaccum(nScanNo, true);
						mAuto.iStep = 2125;
					}
					break;
				case 2125:
					{
						if (bANASingle && bANAManualAdjustByStep)
						{
							AskForNextStep();
							SetANAInfo("下一步：Scan軸與InHolder X軸移動到新的吸嘴位置");
						}

						mAuto.iStep = 2130;
					}
					break;
				case 2130:
					{
						SetExcuteANAStep(3);
						SetANAInfo("Scan軸與InHolder X軸移動到新的吸嘴位置");
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 5);
						}
						else
						{
							if (nScanNo == 0)
							{
								dInHolderXPos = mMac.GetMechanism("InHolderX_Scan_1_ANABasePos");
								dScanXPos = mMac.GetMechanism("Scan_1_ANABasePos");
								sScanName = "Scan_1";
							}
							else
							{
								dInHolderXPos = mMac.GetMechanism("InHolderX_Scan_2_ANABasePos");
								dScanXPos = mMac.GetMechanism("Scan_2_ANABasePos");
								sScanName = "Scan_2";
							}

							// Point [1] is the target position and is applied the same way as
							// point [0] at 2020. The gripper still holds the nozzle during this
							// move, since it closed at 2090.
							double InHolderXPos = dInHolderXPos + oAutoNozzleAdjustmentInfo[nScanNo][nAlreadyAdjustCount][1].X;
							double ScanXPos = dScanXPos + oAutoNozzleAdjustmentInfo[nScanNo][nAlreadyAdjustCount][1].Y;
							if (!mMac.SubAuto2PosMotion(ref mAuto, "InHolderX", sScanName, InHolderXPos, ScanXPos, 5))
								return mAuto.iError;
						}
					}
					break;
				case 2135:
					{
						if (bANASingle && bANAManualAdjustByStep)
						{
							AskForNextStep();
							SetANAInfo("下一步：背檢載台移回調整吸嘴高度");
						}
						mAuto.iStep = 2140;
					}
					break;
				case 2140:
					{
						SetExcuteANAStep(4);
						SetANAInfo("背檢載台移回調整吸嘴高度");
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 5);
						}
						else
						{
							if (nScanNo == 0)
							{
								// Lowers the back Z axis to the same grip height used at 2050, so
								// the nozzle is set down at the new position.
								if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_GetNozzlePos", 5))
									return mAuto.iError;
							}
							else
							{
								if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_GetNozzlePos", 5))
									return mAuto.iError;
							}
						}
					}
					break;
				case 2145:
					{
						if (bANASingle && bANAManualAdjustByStep)
						{
							AskForNextStep();
							SetANAInfo("下一步：夾爪放開+下降");
						}
						mAuto.iStep = 2150;
					}
					break;
				case 2150:
					{
						SetExcuteANAStep(5);
						if (bProcess)
						{
							// Releases the gripper, then step 2160 retracts the cylinder. Without
							// the process, a 500 ms wait replaces the retraction.
							if (!mMac.SubAutoIO(ref mAuto, "Gripper_On", false, true, 10))
								return mAuto.iError;
						}
						else
							mAuto.iStep = 2160;
					}
					break;
				case 2160:
					{
						if (bProcess)
						{
							if (!mMac.SubAutoIO(ref mAuto, "GripperCylinder_On", false, true, 5))
								return mAuto.iError;
						}
						else
							mMac.SubAutoWait(ref mAuto, 500, 5);
					}
					break;
				case 2165:
					{
						if (bANASingle && bANAManualAdjustByStep)
						{
							AskForNextStep();
							SetANAInfo("下一步：背檢載台移回檢測位");
						}
						mAuto.iStep = 2170;
					}
					break;
				case 2170:
					{
						SetExcuteANAStep(6);
						SetANAInfo("背檢載台移回檢測位");
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						}
						else
						{
							// Returns the active back Z axis to inspection. This restores the
							// layout that 2015 checks before the next nozzle.
							if (nScanNo == 0)
							{
								if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_InspPos", 10))
									return mAuto.iError;
							}
							else
							{
								if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_InspPos", 10))
									return mAuto.iError;
							}
						}
					}
					break;
				case 2180:
					{
						// Counts this nozzle as done and goes back to 2010, which decides between
						// the next nozzle, a swap, or the end.
						nAlreadyAdjustCount++;
						mAuto.iStep = 2010;
					}
					break;
				case 2999:
					{
						// Clears the progress indicators with -1. Single mode ends here, and a
						// full run continues with the suction test at 3000.
						SetExcuteANAStep(-1);
						SetExcuteScanNo(-1);
						SetAlreadyAdjustNozzleNum(-1);
						SetANAInfo("吸嘴調整流程結束");
						if (bANASingle)
						{
							AutoNozzleAdjustmentEnd();
							ButtonChangeColor(btn_ManualANAAdjustNozzle.Name, false);
							mMac.ClearCheckInputIO();
						}
						else
							mAuto.iStep = 3000;
					}
					break;
				#endregion

				#region 流程 2500 - 2650 : 吸嘴侦测-交换Scan轴流程
				case 2500:
					{
						// The swap at 2500 hands over from Scan_1 to Scan_2, and the swap at 2600
						// does the reverse. Both return to the step the caller stored in
						// iBackStep.
						SetExcuteScanNo(1);
						SetANAInfo("Scan軸交換");
						if (mMac.bOffline)
						{
							// Offline, a 5 s wait with iBackStep and true replaces the whole swap.
							// This wait is given the return step rather than a gap.
							mMac.SubAutoWait(ref mAuto, 5000, mAuto.iBackStep, true);
						}
						else
						{
							bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
							bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
							bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
							bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
							bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
							bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
							bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
							bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
							bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
							bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
							// Either crossed Z layout is accepted before the scan axes move, so no
							// head is lowered at a point where the axes could meet.
							if ((bStatusSensor_1 && bStatusSensor_2 && bReturnPosSensor_3 && bReturnPosSensor_4) ||
								(bReturnPosSensor_1 && bReturnPosSensor_2 && bStatusSensor_3 && bStatusSensor_4))
							{
								mAuto.iStep = 2510;
							}
							else
							{
								mMac.ShowAlarm("PP Z軸不再交錯位置，無法交換Scan軸。", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 2510:
					{
						// Sends Scan_1 to exchange and Scan_2 to the holder. Steps 2520 and 2540
						// then confirm the limit flags and the Z sensors.
						if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_ExChangePos", "Scan_2_InHolderPos", 10))
							return mAuto.iError;
					}
					break;
				case 2520:
					{
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ORG = stateScanX1.ORG;
						bScan1ELP = stateScanX1.ELP;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ORG = stateScanX2.ORG;
						bScan2ELP = stateScanX2.ELP;
						// This check has no offline bypass, but an offline run never reaches it
						// because step 2500 jumps straight to iBackStep.
						if (bScan1ELP && bScan2ORG)
							mAuto.iStep = 2530;
						else
						{
							mMac.ShowAlarm("Scan#1不在交接位，Scan#2不在Holder位", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 2530:
					{
						// After the swap, the Scan_2 heads go to inspection and the Scan_1 heads
						// to return. This is the layout 2015 expects when nScanNo is 1.
						List<string> sPPZMove = new List<string>();
						sPPZMove.Add("BackPP_Z2_InspPos");
						sPPZMove.Add("FrontPP_Z2_InspPos");
						sPPZMove.Add("BackPP_Z1_ReturnPos");
						sPPZMove.Add("FrontPP_Z1_ReturnPos");
						if (!mMac.SubAutoMultiMotion(ref mAuto, sPPZMove, 10))
							return mAuto.iError;
					}
					break;
				case 2540:
					{
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						if (bReturnPosSensor_1 && bReturnPosSensor_2 && bStatusSensor_3 && bStatusSensor_4)
							mAuto.iStep = 2550;
						else
						{
							mMac.ShowAlarm("Scan#1 PP Z軸不在回程位、Scan#2 PP Z軸不在檢測位", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 2550:
					{
						// Hands control back to the step stored by the caller. That is 2010 from
						// the adjustment loop and 3270 from the suction test.
						mAuto.iStep = mAuto.iBackStep;
					}
					break;
				case 2600:
					{
						SetExcuteScanNo(0);
						SetANAInfo("Scan軸交換");
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 5000, mAuto.iBackStep, true);
						}
						else
						{
							bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
							bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
							bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
							bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
							bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
							bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
							bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
							bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
							bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
							bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
							if ((bStatusSensor_1 && bStatusSensor_2 && bReturnPosSensor_3 && bReturnPosSensor_4) ||
								(bReturnPosSensor_1 && bReturnPosSensor_2 && bStatusSensor_3 && bStatusSensor_4))
							{
								mAuto.iStep = 2610;
							}
							else
							{
								mMac.ShowAlarm("PP Z軸不再交錯位置，無法交換Scan軸。", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 2610:
					{
						// The mirror of 2510: Scan_2 goes to exchange and Scan_1 back to the
						// holder. The Z layout at 2630 then restores Scan_1 heads to inspection.
						if (!mMac.SubAuto2Motion(ref mAuto, "Scan_2_ExChangePos", "Scan_1_InHolderPos", 10))
							return mAuto.iError;
					}
					break;
				case 2620:
					{
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ORG = stateScanX1.ORG;
						bScan1ELP = stateScanX1.ELP;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ORG = stateScanX2.ORG;
						bScan2ELP = stateScanX2.ELP;
						if (bScan1ORG && bScan2ELP)
							mAuto.iStep = 2630;
						else
						{
							mMac.ShowAlarm("Scan#1不在Holder位，Scan#2不在交接位", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 2630:
					{
						List<string> sPPZMove = new List<string>();
						sPPZMove.Add("BackPP_Z1_InspPos");
						sPPZMove.Add("FrontPP_Z1_InspPos");
						sPPZMove.Add("BackPP_Z2_ReturnPos");
						sPPZMove.Add("FrontPP_Z2_ReturnPos");
						if (!mMac.SubAutoMultiMotion(ref mAuto, sPPZMove, 10))
							return mAuto.iError;
					}
					break;
				case 2640:
					{
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						if (bStatusSensor_1 && bStatusSensor_2 && bReturnPosSensor_3 && bReturnPosSensor_4)
							mAuto.iStep = 2650;
						else
						{
							mMac.ShowAlarm("Scan#1 PP Z軸不在檢測位、Scan#2 PP Z軸不在回程位", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 2650:
					{
						// Returns to 2999 after the adjustment loop and to 5000 after the suction
						// test.
						mAuto.iStep = mAuto.iBackStep;
					}
					break;
				#endregion

				#region 流程 3000 - 3170 : 吸嘴侦测-取料位流程
				case 3000:
					{
						// Extends the in-buffer baffle before the operator is asked to load a
						// tray. Step 3040 retracts it only after a tray is detected.
						SetANAInfo("進料Buffer檔板伸出");
						if (mMac.bOffline)
						{
							mMac.SubAutoWait(ref mAuto, 1000, 10);
						}
						else
						{
							if (!mMac.SubAutoIO(ref mAuto, "InBufferBaffle_On", true, true, 10))
								return mAuto.iError;
						}
					}
					break;
				case 3010:
					{
						SetANAInfo("彈出視窗 -> 通知使用者放入測試吸附用料片");
						// Flag 22 (with argument 3) asks for the tray. Step 3020 waits for flag 8
						// without any time limit, so the flow stays there until the operator
						// confirms.
						mMac.SendFlag(22, 3);
						mAuto.iStep = 3020;
					}
					break;
				case 3020:
					{
						mMac.CheckFlag(8, 3, ref bCheck);
						if (!bCheck)
							break;

						mAuto.iStep = 3030;
					}
					break;
				case 3030:
					{
						SetANAInfo("確認進料Buffer區是否有料");
						if (mMac.bOffline)
						{
							mAuto.iStep = 3040;
						}
						else
						{
							//如果InHolder與料片X軸方向要乘載的Holder模數一樣，表示是雙片進料，則機構不可以單片進料
							bool isDouble = mMac.GetMechanism("TraySizeY") / 2.0 > fInHolderYSize / 2.0;
							// Only one sensor is checked when the tray is not double and the
							// SingleTrayIn UI option is set. In every other case both sensors must
							// read a tray.
							if (isDouble || !mMac.GetUIBool("SingleTrayIn"))
								bOK = (mMac.GetInIO("InBuffer-HasTray-1")) && (mMac.GetInIO("InBuffer-HasTray-2"));
							else
								bOK = mMac.GetInIO("InBuffer-HasTray-1");

							if (bOK)
								mAuto.iStep = 3040;
							else
							{
								mMac.ShowAlarm("進料Buffer區，沒有偵測到料片，吸附能力測試流程結束。", MESSAGETYPE.ERROR_RESTART, true, false);
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 3040:
					{
						SetANAInfo("確認有料，進料Buffer檔板退回");
						if (mMac.bOffline)
							mMac.SubAutoWait(ref mAuto, 1000, 10);
						else
						{
							if (!mMac.SubAutoIO(ref mAuto, "InBufferBaffle_On", false, true, 10))
								return mAuto.iError;
						}
					}
					break;
				case 3050:
					{
						SetANAInfo("進料Holder牙插下降");
						// Offline skips the lowering and its wait, and goes straight to the step
						// that clears the output.
						if (mMac.bOffline)
							mAuto.iStep = 3070;
						else
						{
							// The down output stays on until 3070 (or until the timeout) clears
							// it, so the cylinder is driven only between the command and the
							// sensor.
							mMac.SetIOStatus("InHolderZ-Down", true);
							mAuto.iStep = 3060;
							mAuto.dTime = Environment.TickCount;
						}
					}
					break;
				case 3060:
					{
						SetANAInfo("等待進料Holder牙插到達下位");
						if (mMac.GetInIO("InHolder-LowPos-Sensor"))
						{
							SetANAInfo("進料Holder到達下位");
							mAuto.iStep = 3070;
						}
						else
						{
							// The limit here is 500000 ms, about 8.3 minutes, far longer than the
							// 10 s used for the vision flags.
							if (Environment.TickCount - mAuto.dTime > 500000)
							{
								// The output is turned off before the alarm, so the cylinder is no
								// longer driven once the run ends.
								mMac.SetIOStatus("InHolderZ-Down", false);
								mMac.ShowAlarm("進料Holder下降異常", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 3070:
					{
						SetANAInfo("進料Holder牙插停止下降");
						if (mMac.bOffline)
							mAuto.iStep = 3080;
						else
						{
							mMac.SetIOStatus("InHolderZ-Down", false);
							mAuto.iStep = 3080;
						}
					}
					break;
				case 3080:
					{
						SetANAInfo("進料Holder移動到取料位");
						if (mMac.bOffline)
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						else
						{
							// With the forks lowered, the in-holder moves to the pick position
							// (gap 10 to 3090) before they rise to lift the tray.
							if (!mMac.SubAutoMotion(ref mAuto, "InHolderX_GetPos", 10))
								return mAuto.iError;
						}
					}
					break;
				case 3090:
					{
						SetANAInfo("進料Holder牙插上升");
						// There is no case 3110. Both the offline path and the sensor wait at 3100
						// jump directly to 3120.
						if (mMac.bOffline)
							mAuto.iStep = 3120;
						else
						{
							mMac.SetIOStatus("InHolderZ-Up", true);
							mAuto.iStep = 3100;
							mAuto.dTime = Environment.TickCount;
						}
					}
					break;
				case 3100:
					{
						SetANAInfo("等待進料Holder牙插到Home位");
						// This rise ends on the home sensor. The later rise at 3160 ends on the
						// tray sensor or the upper sensor instead.
						if (mMac.GetInIO("InHolder-HomePos-Sensor"))
						{
							SetANAInfo("進料Holder牙插到達Home位");
							mAuto.iStep = 3120;
						}
						else
						{
							if (Environment.TickCount - mAuto.dTime > 500000)
							{
								mMac.SetIOStatus("InHolderZ-Up", false);
								mMac.ShowAlarm("進料Holder上升異常", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 3120:
					{
						SetANAInfo("進料Holder牙插停止上升");
						if (mMac.bOffline)
							mAuto.iStep = 3130;
						else
						{
							mMac.SetIOStatus("InHolderZ-Up", false);
							mAuto.iStep = 3130;
						}
					}
					break;
				case 3130:
					{
						SetANAInfo("再次確認進料Holder牙插上是否有料");
						if (mMac.bOffline)
							mAuto.iStep = 3140;
						else
						{
							//如果InHolder與料片X軸方向要乘載的Holder模數一樣，表示是雙片進料，則機構不可以單片進料
							bool isDouble = mMac.GetMechanism("TraySizeY") / 2.0 > fInHolderYSize / 2.0;
							// The same single/double rule as 3030, now applied to the in-holder
							// presence sensors after the tray has been lifted off the buffer.
							if (isDouble || !mMac.GetUIBool("SingleTrayIn"))
								bOK = (mMac.GetInIO("InHolder-HasTray-1")) && (mMac.GetInIO("InHolder-HasTray-2"));
							else
								bOK = mMac.GetInIO("InHolder-HasTray-1");

							if (bOK)
								mAuto.iStep = 3140;
							else
							{
								mMac.ShowAlarm("InHolder在席沒有偵測到料", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 3140:
					{
						SetANAInfo("進料Holder移動到進料位");
						if (mMac.bOffline)
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						else
						{
							// Moves the in-holder to the InHolderX_BaseCenter value as an absolute
							// position (gap 10 to 3150).
							if (!mMac.SubAutoPosMotion(ref mAuto, "InHolderX", mMac.GetMechanism("InHolderX_BaseCenter"), true, false, 1f, 10))
								return mAuto.iError;
						}
					}
					break;
				case 3150:
					{
						SetANAInfo("進料Holder牙插上升");
						if (mMac.bOffline)
							mAuto.iStep = 3170;
						else
						{
							mMac.SetIOStatus("InHolderZ-Up", true);
							mAuto.iStep = 3160;
							mAuto.dTime = Environment.TickCount;
						}
					}
					break;
				case 3160:
					{
						SetANAInfo("等待料片被偵料Sensor遮到或牙插到達上位");
						// Either the tray sensor or the upper sensor ends the rise, so the forks
						// stop at the first of the two.
						if (mMac.GetInIO("InHolder-HasTrayPos-Sensor") || mMac.GetInIO("InHolder-UpPos-Sensor"))
						{
							SetANAInfo("料片被偵料Sensor遮到或牙插到達上位");
							mAuto.iStep = 3170;
						}
						else
						{
							if (Environment.TickCount - mAuto.dTime > 500000)
							{
								mMac.SetIOStatus("InHolderZ-Up", false);
								mMac.ShowAlarm("進料Holder上升異常", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 3170:
					{
						SetANAInfo("進料Holder牙插停止上升");
						if (mMac.bOffline)
							mAuto.iStep = 3180;
						else
						{
							mMac.SetIOStatus("InHolderZ-Up", false);
							mAuto.iStep = 3180;
						}
					}
					break;
				#endregion

				#region 流程 3180 - 3340 :  吸嘴侦测-循环PP取料流程
				case 3180:
					{
						// The suction test starts from the layout left by the adjustment swap at
						// 2600: Scan_1 at the holder (ORG) and Scan_2 at exchange (ELP).
						SetANAInfo("確認Scan軸是否在正確的位置，Scan#1在Holder位、Scan#2在交接位");
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ORG = stateScanX1.ORG;
						bScan1ELP = stateScanX1.ELP;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ORG = stateScanX2.ORG;
						bScan2ELP = stateScanX2.ELP;
						if ((bScan1ORG && bScan2ELP) || mMac.bOffline)
							mAuto.iStep = 3190;
						else
						{
							mMac.ShowAlarm("Scan軸不再正確位置上，Scan#1在Holder位、Scan#2在交接位。", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
							AutoNozzleAdjustmentEnd();
						}
					}
					break;
				case 3190:
					{
						SetANAInfo("移動Scan#1 Back到取料位");
						if (mMac.bOffline)
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						else
						{
							// Lowers the Scan_1 back head to its pick position over the tray (gap
							// 10 to 3200).
							if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_GetPos", 10))
								return mAuto.iError;
						}
					}
					break;
				case 3200:
					{
						SetANAInfo("Scan#1 Back 吸氣測試");
						// The false call comes before the vacuum check and the true call after it,
						// so the nozzle on Scan_1 is tested while it sits on the tray.
						if (!mMac.bOffline)
							BackVaccum(0, false);
						mAuto.iStep = 3210;
					}
					break;
				case 3210:
					{
						// The settle time comes from the WaitVacDelayTime time setup, not from a
						// fixed value, before the vacuum is read at 3220.
						mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10);
					}
					break;
				case 3220:
					{
						SetANAInfo("確認Scan#1 Back對應吸嘴真空是否建立");
						if (mMac.bOffline)
							mAuto.iStep = 3230;
						else
						{
							// CheckBackVaccum(0) must report vacuum for the Scan_1 heads. A
							// failure ends the run without setting the emergency flag, unlike the
							// position alarms.
							bOK = CheckBackVaccum(0);
							if (bOK)
								mAuto.iStep = 3230;
							else
							{
								mMac.ShowAlarm("吸嘴吸附異常，請確認吸嘴位置", MESSAGETYPE.ERROR_RESTART, true, false);
								// This step is reset to 0 before the end call, so a later call
								// would start again at the homing dispatch.
								mAuto.iStep = 0;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 3230:
					{
						SetANAInfo("Scan#1 Back關氣");
						if (!mMac.bOffline)
							BackVaccum(0, true);
						mAuto.iStep = 3240;
					}
					break;
				case 3240:
					{
						mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10);
					}
					break;
				case 3250:
					{
						SetANAInfo("移動Scan#1 Back到檢測位");
						if (mMac.bOffline)
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						else
						{
							if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z1_InspPos", 10))
								return mAuto.iError;
						}
					}
					break;
				case 3260:
					{
						SetANAInfo("切換Scan位置");
						// The swap at 2500 brings Scan_2 to the holder, and iBackStep 3270 resumes
						// the test on the Scan_2 heads.
						mAuto.iBackStep = 3270;
						mAuto.iStep = 2500;
					}
					break;
				case 3270:
					{
						SetANAInfo("移動Scan#2 Back到取料位");
						if (mMac.bOffline)
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						else
						{
							// Steps 3270–3330 repeat 3190–3250 for BackPP_Z2, with index 1 passed
							// to the vacuum calls.
							if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_GetPos", 10))
								return mAuto.iError;
						}
					}
					break;
				case 3280:
					{
						SetANAInfo("Scan#2 Back 吸氣測試");
						if (!mMac.bOffline)
							BackVaccum(1, false);
						mAuto.iStep = 3290;
					}
					break;
				case 3290:
					{
						mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10);
					}
					break;
				case 3300:
					{
						SetANAInfo("確認Scan#2 Back對應吸嘴真空是否建立");
						if (mMac.bOffline)
							mAuto.iStep = 3310;
						else
						{
							bOK = CheckBackVaccum(1);
							if (bOK)
								mAuto.iStep = 3310;
							else
							{
								mMac.ShowAlarm("吸嘴吸附異常，請確認吸嘴位置", MESSAGETYPE.ERROR_RESTART, true, false);
								mAuto.iStep = 0;
								AutoNozzleAdjustmentEnd();
							}
						}
					}
					break;
				case 3310:
					{
						SetANAInfo("Scan#2 Back關氣");
						if (!mMac.bOffline)
							BackVaccum(1, true);
						mAuto.iStep = 3320;
					}
					break;
				case 3320:
					{
						mMac.SubAutoWait(ref mAuto, mMac.GetTimeSetup("WaitVacDelayTime"), 10);
					}
					break;
				case 3330:
					{
						SetANAInfo("移動Scan#2 Back到檢測位");
						if (mMac.bOffline)
							mMac.SubAutoWait(ref mAuto, 2000, 10);
						else
						{
							if (!mMac.SubAutoMotion(ref mAuto, "BackPP_Z2_InspPos", 10))
								return mAuto.iError;
						}
					}
					break;
				case 3340:
					{
						// The swap at 2600 returns the axes to the starting layout, then continues
						// at 5000 to finish the run.
						mAuto.iBackStep = 5000;
						mAuto.iStep = 2600;
					}
					break;
				#endregion

				#region 流程 5000 - 6540 : 吸嘴侦测-结束回原点流程
				case 5000:
					{
						SetANAInfo("吸嘴吸附能力測試流程結束");
						// Both branches end the run. They differ only in which button is turned
						// back to its idle colour.
						if (bANASingle)
						{
							AutoNozzleAdjustmentEnd();
							ButtonChangeColor(btn_ManualANATestNozzle.Name, false);
							mMac.ClearCheckInputIO();
						}
						else
						{
							AutoNozzleAdjustmentEnd();
							ButtonChangeColor(btn_AutoAdjustNozzle.Name, false);
							mMac.ClearCheckInputIO();
						}
					}
					break;
				case 6000:
					{
						if (mMac.bOffline)
						{
							// Offline, a wait jumps straight to the continuation stored in
							// iBackStep, and every homing check is skipped.
							mMac.SubAutoWait(ref mAuto, 5000, mAuto.iBackStep, true);
						}
						else
						{
							mMac.GetServoStatus("Scan_1", ref stateScanX1);
							bScan1ORG = stateScanX1.ORG;
							bScan1ELP = stateScanX1.ELP;
							mMac.GetServoStatus("Scan_2", ref stateScanX2);
							bScan2ORG = stateScanX2.ORG;
							bScan2ELP = stateScanX2.ELP;
							// Both axes at the same end (both ORG or both ELP) go through the
							// interference check at 6500. A crossed pair goes to 6100.
							if ((bScan1ORG && bScan2ORG) || (bScan1ELP && bScan2ELP))
								mAuto.iStep = 6500;
							else if ((bScan1ORG && bScan2ELP) || (bScan1ELP && bScan2ORG))
								mAuto.iStep = 6100;
							else
							{
								// The step is not changed here, so the same check runs and raises
								// this alarm again on each call.
								mMac.ShowAlarm("兩Scan軸位置無法由IO確認，請重新回原點", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
							}
						}
					}
					break;
				case 6100:
					{
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						// These flags are reused to mean "this head pair is crossed". For example,
						// BackPP-Z1 at return with BackPP-Z2 at inspection gives true for the back
						// pair, and the front pair is checked the same way.
						bReturnPosSensor_1 = (bReturnPosSensor_1 && bStatusSensor_3) || (bReturnPosSensor_3 && bStatusSensor_1);
						bReturnPosSensor_2 = (bReturnPosSensor_2 && bStatusSensor_4) || (bReturnPosSensor_4 && bStatusSensor_2);
						if (!bReturnPosSensor_1 || !bReturnPosSensor_2)
						{
							mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
						}
						else
							mAuto.iStep = 6101;
					}
					break;
				case 6101:
					{
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						// sScanPPZMove is a field so that step 6102, running on a later call, can
						// use the list built here. It is cleared first so targets from an earlier
						// run do not remain.
						if (sScanPPZMove.Count != 0)
							sScanPPZMove.Clear();

						// Each Z axis is sent to the position its own sensor already shows, with
						// return taking priority over inspection. An axis with neither sensor on
						// adds nothing to the list.
						if (bReturnPosSensor_1)
							sScanPPZMove.Add("BackPP_Z1_ReturnPos");
						else if (bStatusSensor_1)
							sScanPPZMove.Add("BackPP_Z1_InspPos");

						if (bReturnPosSensor_2)
							sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
						else if (bStatusSensor_2)
							sScanPPZMove.Add("FrontPP_Z1_InspPos");

						if (bReturnPosSensor_3)
							sScanPPZMove.Add("BackPP_Z2_ReturnPos");
						else if (bStatusSensor_3)
							sScanPPZMove.Add("BackPP_Z2_InspPos");

						if (bReturnPosSensor_4)
							sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
						else if (bStatusSensor_4)
							sScanPPZMove.Add("FrontPP_Z2_InspPos");

						mAuto.iStep = 6102;
					}
					break;
				case 6102:
					{
						// The gap of 3 leads to 6105, where the flow checks whether the scan axes
						// still need to move.
						if (!mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 3))
							return mAuto.iError;
					}
					break;
				case 6105:
					{
						mMac.GetServoStatus("Scan_1", ref stateScanX1);
						bScan1ORG = stateScanX1.ORG;
						bScan1ELP = stateScanX1.ELP;
						mMac.GetServoStatus("Scan_2", ref stateScanX2);
						bScan2ORG = stateScanX2.ORG;
						bScan2ELP = stateScanX2.ELP;
						// If Scan_1 is already at ORG and Scan_2 at ELP, the scan move is skipped.
						if (bScan1ORG && bScan2ELP)
							mAuto.iStep = 6110;
						else
							mAuto.iStep = 6106;
					}
					break;
				case 6106:
					{
						// Gap 1 leads to 6107, which confirms the limit flags after the move.
						if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 1))
							return mAuto.iError;
					}
					break;
				case 6107:
					{
						ServoStatus stateScan1 = new ServoStatus();
						ServoStatus stateScan2 = new ServoStatus();
						mMac.GetServoStatus("Scan_1", ref stateScan1);
						mMac.GetServoStatus("Scan_2", ref stateScan2);
						bScan1ORG = stateScan1.ORG;
						bScan1ELP = stateScan1.ELP;
						bScan2ORG = stateScan2.ORG;
						bScan2ELP = stateScan2.ELP;
						if (bScan1ORG && bScan2ELP)
							mAuto.iStep = 6110;
						else
						{
							mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
						}
					}
					break;
				case 6110:
					{
						List<string> sPPZMove = new List<string>();
						sPPZMove.Add("BackPP_Z1_InspPos");
						sPPZMove.Add("FrontPP_Z1_InspPos");
						sPPZMove.Add("BackPP_Z2_ReturnPos");
						sPPZMove.Add("FrontPP_Z2_ReturnPos");
						// This sets the standard Z layout (Scan_1 heads at inspection, Scan_2
						// heads at return) before step 6120 returns to iBackStep.
						if (!mMac.SubAutoMultiMotion(ref mAuto, sPPZMove, 10))
							return mAuto.iError;
					}
					break;
				case 6120:
					{
						mAuto.iStep = mAuto.iBackStep;
					}
					break;
				case 6500:
					{
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						// With both scan axes at the same end, a Z1/Z2 pair showing the same
						// sensor is treated as a collision risk and raises an alarm. Only the back
						// heads check the get-position sensors.
						if ((bStatusSensor_1 && bStatusSensor_3) || (bReturnPosSensor_1 && bReturnPosSensor_3) || (bNozzleSensor_1 && bNozzleSensor_3) ||
							(bStatusSensor_2 && bStatusSensor_4) || (bReturnPosSensor_2 && bReturnPosSensor_4))
						{
							mMac.ShowAlarm("機構干涉，請檢察機構與IO位置", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
						}
						else
						{
							// After the interference check, this is the same crossed-pair test as
							// 6100.
							bReturnPosSensor_1 = (bReturnPosSensor_1 && bStatusSensor_3) || (bReturnPosSensor_3 && bStatusSensor_1);
							bReturnPosSensor_2 = (bReturnPosSensor_2 && bStatusSensor_4) || (bReturnPosSensor_4 && bStatusSensor_2);
							if (!bReturnPosSensor_1 || !bReturnPosSensor_2)
							{
								mMac.ShowAlarm("循環PP Z軸位置不再Sensor位，無法執行循環PP動作", MESSAGETYPE.ERROR_RESTART, true, false);
								mMac.bEMGStatue = true;
							}
							else
								mAuto.iStep = 6510;
						}
					}
					break;
				case 6510:
					{
						bStatusSensor_1 = mMac.GetInIO("BackPP-Z1-InspPosSensor");
						bReturnPosSensor_1 = mMac.GetInIO("BackPP-Z1-ReturnPosSensor");
						bNozzleSensor_1 = mMac.GetInIO("BackPP-Z1-GetPosSensor");
						bStatusSensor_2 = mMac.GetInIO("FrontPP-Z1-InspPosSensor");
						bReturnPosSensor_2 = mMac.GetInIO("FrontPP-Z1-ReturnPosSensor");
						bStatusSensor_3 = mMac.GetInIO("BackPP-Z2-InspPosSensor");
						bReturnPosSensor_3 = mMac.GetInIO("BackPP-Z2-ReturnPosSensor");
						bNozzleSensor_3 = mMac.GetInIO("BackPP-Z2-GetPosSensor");
						bStatusSensor_4 = mMac.GetInIO("FrontPP-Z2-InspPosSensor");
						bReturnPosSensor_4 = mMac.GetInIO("FrontPP-Z2-ReturnPosSensor");
						// Builds the Z target list from the current sensors, as step 6101 does.
						if (sScanPPZMove.Count != 0)
						{
							sScanPPZMove.Clear();
						}

						if (bReturnPosSensor_1)
							sScanPPZMove.Add("BackPP_Z1_ReturnPos");
						else if (bStatusSensor_1)
							sScanPPZMove.Add("BackPP_Z1_InspPos");

						if (bReturnPosSensor_2)
							sScanPPZMove.Add("FrontPP_Z1_ReturnPos");
						else if (bStatusSensor_2)
							sScanPPZMove.Add("FrontPP_Z1_InspPos");

						if (bReturnPosSensor_3)
							sScanPPZMove.Add("BackPP_Z2_ReturnPos");
						else if (bStatusSensor_3)
							sScanPPZMove.Add("BackPP_Z2_InspPos");

						if (bReturnPosSensor_4)
							sScanPPZMove.Add("FrontPP_Z2_ReturnPos");
						else if (bStatusSensor_4)
							sScanPPZMove.Add("FrontPP_Z2_InspPos");

						mAuto.iStep = 6511;
					}
					break;
				case 6511:
					{
						// Gap 9 leads to 6520, which moves the scan axes into the standard
						// arrangement.
						if (!mMac.SubAutoMultiMotion(ref mAuto, sScanPPZMove, 9))
							return mAuto.iError;
					}
					break;
				case 6520:
					{
						// Gap 5 leads to 6525, which confirms Scan_1 at ORG and Scan_2 at ELP.
						if (!mMac.SubAuto2Motion(ref mAuto, "Scan_1_InHolderPos", "Scan_2_ExChangePos", 5))
							return mAuto.iError;
					}
					break;
				case 6525:
					{
						ServoStatus stateScan1 = new ServoStatus();
						ServoStatus stateScan2 = new ServoStatus();
						mMac.GetServoStatus("Scan_1", ref stateScan1);
						mMac.GetServoStatus("Scan_2", ref stateScan2);
						bScan1ORG = stateScan1.ORG;
						bScan1ELP = stateScan1.ELP;
						bScan2ORG = stateScan2.ORG;
						bScan2ELP = stateScan2.ELP;
						if (bScan1ORG && bScan2ELP)
							mAuto.iStep = 6530;
						else
						{
							mMac.ShowAlarm("Scan軸不在正確的位置上，請確認Scan#1 Holder位時，原點Sensor ON；Scan#2 交接位時，正極限Sensor ON。", MESSAGETYPE.ERROR_RESTART, true, false);
							mMac.bEMGStatue = true;
						}
					}
					break;
				case 6530:
					{
						List<string> sPPZMove = new List<string>();
						sPPZMove.Add("BackPP_Z1_InspPos");
						sPPZMove.Add("FrontPP_Z1_InspPos");
						sPPZMove.Add("BackPP_Z2_ReturnPos");
						sPPZMove.Add("FrontPP_Z2_ReturnPos");
						// This ends homing in the same Z layout as 6110. Step 6540 then returns to
						// the step stored at case 0.
						if (!mMac.SubAutoMultiMotion(ref mAuto, sPPZMove, 10))
							return mAuto.iError;
					}
					break;
				case 6540:
					{
						mAuto.iStep = mAuto.iBackStep;
					}
					break;
				#endregion
			}

			// Steps that neither fail nor return early all end here with -1. Progress is reported
			// only through mAuto.iStep.
			return -1;
		}
    }
}
