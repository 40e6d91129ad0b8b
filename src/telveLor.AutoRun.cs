/*
 * Runs the machine's automatic cycle and single manual scans from one polling loop on the form.
 * AutoRun arms the trigger positions and both light sources after homing, and sets bAutoRun last.
 * AutoRunReset returns each step record in mAutoRun and the shared run flags to their start state.
 * On each pass, AutoRunFlow reads those flags under their locks and checks safety and alarm
 * inputs. It then stops everything on an emergency, freezes outputs on suspend, or calls each step
 * flow once in a fixed order. PPCTriggerSingleInspectStep asks for one scan by ticking check boxes
 * and setting the scan step's bSingle flag.
 */
using System;
using System.Windows.Forms;
using CPC;
using System.IO.Ports;
using System.Runtime.InteropServices;

namespace telveLor
{
	public partial class telveLor : System.Windows.Forms.Form
	{
		/// <summary>
		/// Refused while automatic running is on or while any step is still busy; otherwise it
		/// marks the next scan as a single, processed scan. A zero nSide and any other value go
		/// through the same checks and set the same flags.
		/// </summary>
		public void PPCTriggerSingleInspectStep(int nSide)
		{
			int iStep;

			if (nSide == 0)
			{
				if (mMac.bAutoRun)
				{
					mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), CPC.MESSAGETYPE.Warning, true, false);
					return;
				}
				// The code takes -1 to mean no step is busy; any other value is cast to FlowStep
				// so the alarm can name the busy step.
				iStep = CheckAllStepDone();
				if (iStep == -1)
				{
					// Lock_ManualStart covers both check-box writes and bSingle, so other code
					// holding the same lock sees all three change together.
					lock (Lock_ManualStart)
					{
						// WinForms controls must be changed on the thread that owns them, so a
						// call from another thread goes through Invoke to SafeChangeCheckBoxState.
						if (cb_NeedProcess.InvokeRequired)
						{
							cb_NeedProcess.Invoke(new SafeChangeCheckBoxStateDelegate(SafeChangeCheckBoxState), new object[] { cb_NeedProcess, true });
						}
						else
						{
							cb_NeedProcess.Checked = true;
						}
						if (cb_Manual_SingleScanEnable.InvokeRequired)
						{
							cb_Manual_SingleScanEnable.Invoke(new SafeChangeCheckBoxStateDelegate(SafeChangeCheckBoxState), new object[] { cb_Manual_SingleScanEnable, true });
						}
						else
						{
							cb_Manual_SingleScanEnable.Checked = true;
						}
						mAutoRun[(int)FlowStep.ScanStep].bSingle = true;
					}
				}
				else
				{
					mMac.ShowAlarm(((FlowStep)iStep).ToString() + mMac.GetString("StepIsRunning"), CPC.MESSAGETYPE.Warning, true, false);
					return;
				}
			}
			else
			{
				if (mMac.bAutoRun)
				{
					mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), CPC.MESSAGETYPE.Warning, true, false);
					return;
				}
				iStep = CheckAllStepDone();
				if (iStep == -1)
				{
					lock (Lock_ManualStart)
					{
						if (cb_NeedProcess.InvokeRequired)
						{
							cb_NeedProcess.Invoke(new SafeChangeCheckBoxStateDelegate(SafeChangeCheckBoxState), new object[] { cb_NeedProcess, true });
						}
						else
						{
							cb_NeedProcess.Checked = true;
						}
						if (cb_Manual_SingleScanEnable.InvokeRequired)
						{
							cb_Manual_SingleScanEnable.Invoke(new SafeChangeCheckBoxStateDelegate(SafeChangeCheckBoxState), new object[] { cb_Manual_SingleScanEnable, true });
						}
						else
						{
							cb_Manual_SingleScanEnable.Checked = true;
						}
						mAutoRun[(int)FlowStep.ScanStep].bSingle = true;
					}
				}
				else
				{
					mMac.ShowAlarm(((FlowStep)iStep).ToString() + mMac.GetString("StepIsRunning"), CPC.MESSAGETYPE.Warning, true, false);
				}
			}
		}

		/// <summary>
		/// Invoke target that lets a worker thread set a check box on the UI thread.
		/// </summary>
		private void SafeChangeCheckBoxState(System.Windows.Forms.CheckBox oCB, bool bState)
		{
			oCB.Checked = bState;
		}

		/// <summary>
		/// Sets each step record to its idle state before a run. iNext is reset to the following
		/// index, so step 2 points at 3 and the last step points one past the end.
		/// </summary>
		public void AutoRunReset()
		{
			mMac.bFinish = false;
			int i;
			for (i = 0; i < mStepCount; i++)
			{
				mAutoRun[i].iStep = 0;
				mAutoRun[i].bWait = false;
				mAutoRun[i].bSetStop = false;
				mAutoRun[i].bStop = false;
				mAutoRun[i].bStopLog = false;
				mAutoRun[i].bReady = false;
				mAutoRun[i].bGoaway = false;
				mAutoRun[i].bHasA = false;
				mAutoRun[i].bHasB = false;
				mAutoRun[i].iNext = i + 1;
				mAutoRun[i].iCount = 0;
				mAutoRun[i].bGo = false;
				mAutoRun[i].bDelay = false;
				mAutoRun[i].iLog = -1;
			}
			int j;
			// Every named auto flag starts true.
			for (j = 0; j < mAutoFlag.sName.Count; j++)
			{
				mAutoFlag.bValue[j] = true;
			}
			Resetflag();
			ResetAllThingsInfo();
			TTObject.Reset();
			mMac.bSuspend = false;
			mMac.bResetTime = false;
			// With bEnterSequence true, the loop calls the step flows on its next unsuspended
			// pass.
			mMac.bEnterSequence = true;

			// Each stage-run flag is cleared under its own lock, the same lock that guards it
			// elsewhere.
			lock (Lock_ThingsToScan1BackStageRun)
			{
				bThingsToScan1BackStageRun = false;
			}
			lock (Lock_ThingsToScan2BackStageRun)
			{
				bThingsToScan2BackStageRun = false;
			}
			lock (Lock_ThingsToScan1FrontStageRun)
			{
				bThingsToScan1FrontStageRun = false;
			}
			lock (Lock_ThingsToScan2FrontStageRun)
			{
				bThingsToScan2FrontStageRun = false;
			}
			lock (Lock_ManualAdjustNozzleScan1Run)
			{
				bManualAdjustNozzleScan1Run = false;
			}
			lock (Lock_ManualAdjustNozzleScan2Run)
			{
				bManualAdjustNozzleScan2Run = false;
			}

			nCurContNGCount = 0;
			nCurContNFCount = 0;
			nCheckInholderLowPosCount = 0;
			// All four holder Z outputs are switched off, so after a reset neither up nor down is
			// driven.
			mMac.SetIOStatus("InHolderZ-Down", false, false);
			mMac.SetIOStatus("InHolderZ-Up", false, false);
			mMac.SetIOStatus("OutHolderZ-Down", false, false);
			mMac.SetIOStatus("OutHolderZ-Up", false, false);
		}

		/// <summary>
		/// Does nothing but warn unless homing is done. bAutoRun is set after the lights are on, so
		/// the loop sees a running state only once they are lit.
		/// </summary>
		public void AutoRun()
		{
			if (mMac.bHomeStatus)
			{
				mMac.SaveAutoLog("-------------- Start AutoRun --------------");
				mMac.StartTime = DateTime.Now;
				mMac.SaveAutoLog("-------------- 設定SG參數 --------------");
				SetCCDTriggerPos(false);
				mMac.SaveAutoLog("-------------- 開啟正檢燈源 --------------");
				mMac.LightPowerOn(0, 0, true);
				mMac.SaveAutoLog("-------------- 開啟背檢燈源 --------------");
				mMac.LightPowerOn(1, 0, true);
				mMac.SaveAutoLog("-------------- bAutoRun = true --------------");
				lock (Lock_AutoRunStatus)
				{
					mMac.bAutoRun = true;
				}
			}
			else
			{
				mMac.ShowAlarm(mMac.GetString("AllHomeNotDone"), CPC.MESSAGETYPE.Warning, true, false);
			}
		}

		/// <summary>
		/// Repeats until bAutoRunFlowStop is set. bRunning is a snapshot taken at the top of each
		/// pass, so the whole pass acts on one value of it.
		/// </summary>
		private void AutoRunFlow()
		{
			int iRet;
			bool bRunning, bManual, bEMG, bSuspend, bEnterSequence, bHasThings, bProcess, bAllStop;

			while (!bAutoRunFlowStop)
			{
				// Handles pending window messages on the calling thread between passes.
				System.Windows.Forms.Application.DoEvents();

				bRunning = false;
				lock (Lock_AutoRunStatus)
				{
					bRunning = mMac.bAutoRun;
				}
				bManual = CheckManualTrigger();
				if (bRunning || bManual)
				{
					mMac.AutoLog(ref mAutoRun);
				}

				// These safety inputs are read only when the machine is not offline. The door
				// pause fires only when InterlockBypass is on, the Door input is off and
				// ChkDoorSuspend is enabled.
				if (!mMac.bOffline)
				{
					if (bStartCheckLightCurtainSensor && mMac.GetInIO("LightCurtainSensor"))
					{
						mMac.SendFlag(16, -1);
						mMac.ShowAlarm("安全光柵遮到，系統暫停。", CPC.MESSAGETYPE.Warning, true, false);
					}
					if (mMac.GetInIO("InterlockBypass") && !mMac.GetInIO("Door") && mMac.GetCheckSetup("ChkDoorSuspend"))
					{
						mMac.SendFlag(16, -1);
						mMac.ShowAlarm("門開，系統暫停。", CPC.MESSAGETYPE.Warning, true, false);
					}
				}

				if (!mMac.bOffline)
				{
					// Any holder or conveyor alarm input sets bEMGStatue, and the block below acts
					// on it in the same pass.
					if (bRunning || bManual)
					{
						if (mMac.GetInIO("InHolder-Alarm"))
						{
							mMac.ShowAlarm("進料Holder Alarm", CPC.MESSAGETYPE.Warning, true, false);
							mMac.bEMGStatue = true;
						}
						if (mMac.GetInIO("OutHolder-Alarm"))
						{
							mMac.ShowAlarm("出料Holder Alarm", CPC.MESSAGETYPE.Warning, true, false);
							mMac.bEMGStatue = true;
						}
						if (mMac.GetInIO("OutCV-1-Alarm") || mMac.GetInIO("OutCV-2-Alarm"))
						{
							mMac.ShowAlarm("中轉輸送帶 Alarm", CPC.MESSAGETYPE.Warning, true, false);
							mMac.bEMGStatue = true;
						}
						if (mMac.GetInIO("OutCV-3-Alarm"))
						{
							mMac.ShowAlarm("出料輸送帶 Alarm", CPC.MESSAGETYPE.Warning, true, false);
							mMac.bEMGStatue = true;
						}
					}
				}

				bEMG = false;
				lock (Lock_EMGStatus)
				{
					bEMG = mMac.bEMGStatue;
				}

				// While bEMG stays true, each pass repeats the full stop sequence; bFirstEMO only
				// limits the log line to the first pass. Clearing bHomeStatus makes AutoRun refuse
				// to start until homing is done again.
				if (bEMG)
				{
					if (!bFirstEMO)
					{
						mMac.SaveAutoLog("---- EMO ----");
					}
					mMac.bAutoRun = false;
					mMac.bHomeStatus = false;
					AllFlowEnd();
					Resetflag();
					mMac.AllAxisStop();
					StopHolderIO();
					ResetManualButtonColor();
					StopAllCV();
					mMac.ClearCheckInputIO();
					lock (Lock_EnterSequence)
					{
						mMac.bEnterSequence = true;
					}
					bFirstEMO = true;
					// Clearing bFirstSuspend means outputs saved before the emergency are not
					// restored when a later pass leaves suspend.
					bFirstSuspend = false;
				}
				else
				{
					bFirstEMO = false;

					bSuspend = false;
					lock (Lock_SuspendStatus)
					{
						bSuspend = mMac.bSuspend;
					}

					if (bSuspend)
					{
						// On the first suspended pass, the seven output states are saved (only
						// while running or manual) and then switched off. Later suspended passes
						// only set bResetTime and wait 100 ms.
						if (!bFirstSuspend)
						{
							if (bRunning || bManual)
							{
								bRDOStatus_InHolderUp = mMac.GetOutIO("InHolderZ-Up");
								bRDOStatus_InHolderDown = mMac.GetOutIO("InHolderZ-Down");
								bRDOStatus_OutHolderUp = mMac.GetOutIO("OutHolderZ-Up");
								bRDOStatus_OutHolderDown = mMac.GetOutIO("OutHolderZ-Down");
								bRDOStatus_OutCV1F = mMac.GetOutIO("OutCV-1-Forward");
								bRDOStatus_OutCV2F = mMac.GetOutIO("OutCV-2-Forward");
								bRDOStatus_OutCV3F = mMac.GetOutIO("OutCV-3-Forward");
							}
							mMac.SetIOStatus("InHolderZ-Up", false, false);
							mMac.SetIOStatus("InHolderZ-Down", false, false);
							mMac.SetIOStatus("OutHolderZ-Up", false, false);
							mMac.SetIOStatus("OutHolderZ-Down", false, false);
							mMac.SetIOStatus("OutCV-1-Forward", false, false);
							mMac.SetIOStatus("OutCV-2-Forward", false, false);
							mMac.SetIOStatus("OutCV-3-Forward", false, false);
							bFirstSuspend = true;
							mMac.SaveAutoLog("Flow Suspend");
						}
						// bResetTime makes the first pass after suspend call ResetWaitTime on the
						// step array.
						mMac.bResetTime = true;
						mMac.WaitTime(100, false);
					}
					else
					{
						// On the first pass after suspend, the saved outputs are written back and
						// bWait is cleared on every step.
						if (bFirstSuspend)
						{
							if (bRunning || bManual)
							{
								mMac.SetIOStatus("InHolderZ-Up", bRDOStatus_InHolderUp, false);
								mMac.SetIOStatus("InHolderZ-Down", bRDOStatus_InHolderDown, false);
								mMac.SetIOStatus("OutHolderZ-Up", bRDOStatus_OutHolderUp, false);
								mMac.SetIOStatus("OutHolderZ-Down", bRDOStatus_OutHolderDown, false);
								mMac.SetIOStatus("OutCV-1-Forward", bRDOStatus_OutCV1F, false);
								mMac.SetIOStatus("OutCV-2-Forward", bRDOStatus_OutCV2F, false);
								mMac.SetIOStatus("OutCV-3-Forward", bRDOStatus_OutCV3F, false);
								int i;
								for (i = 0; i < mStepCount; i++)
								{
									mAutoRun[i].bWait = false;
								}
							}
							bFirstSuspend = false;
							mMac.SaveAutoLog("Flow restart and reset bWait flag");
						}

						if (mMac.bResetTime)
						{
							mMac.bResetTime = false;
							mMac.ResetWaitTime(ref mAutoRun);
						}

						bEnterSequence = false;
						lock (Lock_EnterSequence)
						{
							bEnterSequence = mMac.bEnterSequence;
						}

						bHasThings = false;
						bProcess = false;
						// In manual mode the has-things and process choices come from the check
						// boxes; in automatic mode they come from mMac.
						if (!bRunning)
						{
							bHasThings = cb_ManualHasThings.Checked;
							bProcess = cb_NeedProcess.Checked;
						}
						else
						{
							bHasThings = mMac.bHasThings;
							bProcess = mMac.bProcess;
						}

						// bEnterSequence is read once per pass, so the step flows below are called
						// in the order given or not at all. Each return code goes to
						// ShowAlarmbyError together with its own step record.
						if (bEnterSequence)
						{
							mMac.CheckInputIO();
						}
						if (bEnterSequence)
						{
							iRet = Holder_InStepFlow(ref mAutoRun[(int)FlowStep.Holder_InStep], bRunning, bHasThings);
							mMac.ShowAlarmbyError(iRet, mAutoRun[(int)FlowStep.Holder_InStep]);
						}
						if (bEnterSequence)
						{
							iRet = ScanStepFlow(ref mAutoRun[(int)FlowStep.ScanStep], bRunning, bHasThings, bProcess);
							mMac.ShowAlarmbyError(iRet, mAutoRun[(int)FlowStep.ScanStep]);
						}
						if (bEnterSequence)
						{
							iRet = CV_MiddleStepFlow(ref mAutoRun[(int)FlowStep.CV_MiddleStep], bRunning, bHasThings);
							mMac.ShowAlarmbyError(iRet, mAutoRun[(int)FlowStep.CV_MiddleStep]);
						}
						if (bEnterSequence)
						{
							iRet = CV_Middle2StepFlow(ref mAutoRun[(int)FlowStep.CV_Middle2Step], bRunning, bHasThings, bProcess);
							mMac.ShowAlarmbyError(iRet, mAutoRun[(int)FlowStep.CV_Middle2Step]);
						}
						if (bEnterSequence)
						{
							iRet = Holder_OutStepFlow(ref mAutoRun[(int)FlowStep.Holder_OutStep], bRunning, bHasThings);
							mMac.ShowAlarmbyError(iRet, mAutoRun[(int)FlowStep.Holder_OutStep]);
						}
						if (bEnterSequence)
						{
							iRet = CV_OutStepFlow(ref mAutoRun[(int)FlowStep.CV_OutStep], bRunning, bHasThings);
							mMac.ShowAlarmbyError(iRet, mAutoRun[(int)FlowStep.CV_OutStep]);
						}

						// bAllStop stays true only if every step has bStop set. With an mStepCount
						// of zero it stays true.
						bAllStop = true;
						int k;
						for (k = 0; k < mStepCount; k++)
						{
							bAllStop &= mAutoRun[k].bStop;
						}
						if (bAllStop && !mMac.bFinish)
						{
							lock (Lock_Finish)
							{
								mMac.bFinish = true;
							}
						}

						// The finish handling below runs only when automatic running is on; a
						// finish during manual operation changes nothing here.
						if (mMac.CheckFinish(ref mAutoRun))
						{
							if (bRunning)
							{
								mMac.SaveAutoLog("-------------- Finish AutoRun --------------");
								mMac.SaveAutoLog("Total Out Count = " + nOutSystemCount.ToString());
								mMac.EndTime = DateTime.Now;
								lock (Lock_AutoRunStatus)
								{
									mMac.bAutoRun = false;
								}
								lock (Lock_EnterSequence)
								{
									mMac.bEnterSequence = true;
								}
								// When bUIInspectStop is set, bEMGStatue is raised, so the next
								// pass takes the emergency path. That path clears bHomeStatus, so
								// homing is needed before the next run.
								if (bUIInspectStop)
								{
									lock (Lock_EMGStatus)
									{
										mMac.bEMGStatue = true;
									}
									mMac.ShowAlarm(mMac.GetString("AutoRunEnd") + " 下次執行檢測開始時，請確認機台內是否無料片，並且重新回原點。", CPC.MESSAGETYPE.Warning, true, false);
								}
								else
								{
									mMac.ShowAlarm(mMac.GetString("AutoRunEnd"), CPC.MESSAGETYPE.Warning, true, false);
								}
								AllFlowEnd();
								mMac.NotifyFinish();
								Resetflag();
								StopAllCV();
								mMac.LightPowerOn(0, 0, false);
								mMac.LightPowerOn(1, 0, false);
								AllVaccumOff();
								nCurContNGCount = 0;
								nCurContNFCount = 0;
								mMac.ClearCheckInputIO();
							}
						}
					}
				}

				// AutoRunStop came during a pass that ran with bRunning true: the flows are ended
				// here, so none keeps a step that the pass wrote after the stop's reset.
				if (bRunning && !mMac.bAutoRun)
				{
					AllFlowEnd();
				}
			}
		}
	}
}
