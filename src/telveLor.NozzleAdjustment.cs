/*
 * Runs the automatic nozzle adjustment sequence from a start button, a stop button and a
 * background worker loop. The start handler refuses to start unless a series of conditions hold,
 * then checks the positions of both Scan axes and the four PP Z axes. Only when all of these pass
 * does it reset ANA.iStep and set evt_AutoNozzleAdjustment. The worker waits on that event and on
 * each pass calls AutoNozzleAdjustmentFlow, which moves through its steps using ANA passed by
 * reference. The stop handler ends the flow and resets the step under Lock_AutoNozzleAdjustment.
 */
using System;
using System.Windows.Forms;
using CPC;

namespace telveLor
{
	public partial class telveLor : System.Windows.Forms.Form
	{
		private void btn_AutoAdjustNozzle_Click(object sender, System.EventArgs e)
		{
			//檢查當流程已經啟動過時，就不再啟動
			int iIndex = CheckAllStepDone();

			if (iIndex != -1)
			{
				mMac.ShowAlarm(((FlowStep)iIndex).ToString() + mMac.GetString("StepIsRunning"), MESSAGETYPE.WARING, true);
				return;
			}
					
			if (!mMac.bHomeStatus)
			{
				mMac.ShowAlarm("全原點未執行，無法執行此流程。", MESSAGETYPE.WARING, true);
				return;
			}
			
			if (mMac.bSuspend)
			{
				mMac.ShowAlarm("系統暫停中，請先解除暫停再執行此流程。", MESSAGETYPE.WARING, true);
				return;
			}
			
			// 進料流程是否有正在進行
			if (bThingsToScan1BackStageRun || bThingsToScan2BackStageRun || bThingsToScan1FrontStageRun || bThingsToScan2FrontStageRun)
			{
				mMac.ShowAlarm("進料流程正在執行中...", MESSAGETYPE.WARING, true);
				return;
			}
			
			// 手動吸嘴調整流程是否有正在進行
			if (bManualAdjustNozzleScan1Run || bManualAdjustNozzleScan2Run)
			{
				mMac.ShowAlarm("手動吸嘴調整流程正在執行中...", MESSAGETYPE.WARING, true);
				return;
			}

			// 中轉輸送帶(內)是否有東西
			if (CheckMiddleCVHasThings())
			{
				mMac.ShowAlarm("中轉輸送帶(內)上有東西，無法執行此流程。", MESSAGETYPE.WARING, true);
				return;
			}
			
			// A zero-timeout wait that succeeds means the event is already set, and that is
			// treated as the sequence already running.
			if (evt_AutoNozzleAdjustment.WaitOne(0))
			{
				mMac.ShowAlarm("自動吸嘴流程正在執行中....",MESSAGETYPE.WARING,true);
				return;
			}
			
			//判斷自動運轉是否有運行
			if (mMac.bAutoRun)
			{
				//自動模式不能單步
				mMac.ShowAlarm(mMac.GetString("AutoRunningCanNotSingleStep"), MESSAGETYPE.WARING, true);
				return;//不能在自動模式下單個測試某步能，如需要可以先停止後就可以在半自動模式下單個運行
			}

			double dSafetyPos = 2;
			// Each flag needs both the position sensor on and the axis within dSafetyPos of its
			// taught position. For example, a coordinate of 10.5 against a taught 12 differs by
			// 1.5, which passes; a coordinate of 14.1 differs by 2.1, which fails.
			bool bBackPP_Z1_InspPos = (mMac.GetInIO("BackPP-Z1-InspPosSensor") && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_InspPos")) < dSafetyPos));
			bool bBackPP_Z1_ReturnPos = (mMac.GetInIO("BackPP-Z1-ReturnPosSensor") && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z1") - mMac.GetMechanism("BackPP_Z1_ReturnPos")) < dSafetyPos));
			bool bFrontPP_Z1_InspPos = (mMac.GetInIO("FrontPP-Z1-InspPosSensor") && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_InspPos")) < dSafetyPos));
			bool bFrontPP_Z1_ReturnPos = (mMac.GetInIO("FrontPP-Z1-ReturnPosSensor") && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z1") - mMac.GetMechanism("FrontPP_Z1_ReturnPos")) < dSafetyPos));
			bool bBackPP_Z2_InspPos = (mMac.GetInIO("BackPP-Z2-InspPosSensor") && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_InspPos")) < dSafetyPos));
			bool bBackPP_Z2_ReturnPos = (mMac.GetInIO("BackPP-Z2-ReturnPosSensor") && (Math.Abs(mMac.GetMotionCoordiance("BackPP_Z2") - mMac.GetMechanism("BackPP_Z2_ReturnPos")) < dSafetyPos));
			bool bFrontPP_Z2_InspPos = (mMac.GetInIO("FrontPP-Z2-InspPosSensor") && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_InspPos")) < dSafetyPos));
			bool bFrontPP_Z2_ReturnPos = (mMac.GetInIO("FrontPP-Z2-ReturnPosSensor") && (Math.Abs(mMac.GetMotionCoordiance("FrontPP_Z2") - mMac.GetMechanism("FrontPP_Z2_ReturnPos")) < dSafetyPos));
			
			//檢查PP吸嘴位置是否正確
			bool bPPPosR1 = (bBackPP_Z1_InspPos && bBackPP_Z2_ReturnPos);
			bool bPPPosR2 = (bFrontPP_Z1_InspPos && bFrontPP_Z2_ReturnPos);
				
			//檢查Scan吸嘴位置是否正確
			ServoStatus sScan1 = new ServoStatus();
			mMac.GetServoStatus("Scan_1", ref sScan1);
			// Scan_1 is accepted only with its ORG bit set, and Scan_2 only with its ELP bit set.
			bool bOrigin1 = sScan1.ORG;
			
			ServoStatus sScan2 = new ServoStatus();
			mMac.GetServoStatus("Scan_2", ref sScan2);
			bool bElp2 = sScan2.ELP;
			
			if (bOrigin1 && bElp2 && bPPPosR1 && bPPPosR2)
			{
				// The step is zeroed before the event is set, so the worker's first pass starts
				// the flow from step 0.
				ANA.iStep = 0;
				
				//開啟自動紀録
				mMac.SaveAutoLog("====自動吸嘴調整流程開始====");
				
				evt_AutoNozzleAdjustment.Set();
				
				ButtonChangeColor(btn_AutoAdjustNozzle.Name, true);
			}
			else
			{
				// Only one message is shown, and the Scan check is reported first. The PP message
				// appears only when both Scan conditions already pass.
				if (!bOrigin1 || !bElp2)
				{
					mMac.ShowAlarm("請確認Scan#1是否在Holder位、Scan#2是否在交接位。", MESSAGETYPE.WARING, true);
				}
				else if (!bPPPosR1 || !bPPPosR2)
				{
					mMac.ShowAlarm("請確認Scan#1 PP在檢測位、Scan#2 PP在回程位。", MESSAGETYPE.WARING, true);
				}
			}
		}

		private void btn_AutoAdjustNozzleStop_Click(object sender, System.EventArgs e)
		{
			AutoNozzleAdjustmentEnd();
			
			//強制停止進入Sequence
			lock (Lock_AutoNozzleAdjustment)
			{
				ButtonChangeColor(btn_AutoAdjustNozzle.Name, false);
				ANA.iStep = 0;
			}
		}

		private void AutoNozzleAdjustment()
		{
			int result = 0;
			
			// Waking with bAutoNozzleAdjustmentStop set ends the thread, both here and at the
			// check straight after the wait.
			while (!bAutoNozzleAdjustmentStop)
			{
				evt_AutoNozzleAdjustment.WaitOne();
				
				if (bAutoNozzleAdjustmentStop)
				{
					return;
				}
				
				bool bEMGStaus = false;
				lock (Lock_EMGStatus)
				{
					bEMGStaus = mMac.bEMGStatue;
				}
				
				if (bEMGStaus)
				{
					// On emergency, all axes stop and the flow is ended, then the loop goes back
					// to waiting on the event.
					mMac.AllAxisStop();
					AutoNozzleAdjustmentEnd();
					continue;
				}
				
				bool bSuspend = false;
				lock (Lock_SuspendStatus)
				{
					bSuspend = mMac.bSuspend;
				}
				
				if (bSuspend)
				{
					// While suspended, the loop rechecks every 100 without advancing any step.
					mMac.WaitTime(100, false);
					continue;
				}
				
				bool bEnterSequence = false;
				lock (Lock_EnterSequence)
				{
					bEnterSequence = mMac.bEnterSequence;
				}

				bool bNeedProcess = cb_NeedProcess.Checked;
						
				//執行單步測試和自動運行按鈕不能同步生效，所以加了以下判斷
				//否則調試起來比較麻煩，可以不依賴此判斷
				if (bANASingle && bANAManualAdjustByStep && bBlock)
				{
					
				}
				else
				{
					//每次進來之前運行一次流程函數，函數通過step判斷當前步驟進行到哪一步
					if (bEnterSequence)
					{
						// The flow reads ANA.iStep to find the current step and may change it. Its
						// result and ANA.iErrorType are passed on to the alarm display.
						result = AutoNozzleAdjustmentFlow(ref ANA, bNeedProcess);
						
						//顯示警報
						mMac.ShowAlarmbyError(result, ANA.iErrorType);
					}
	
					// A log entry is written only when the step changes, not on every pass.
					if (nRecordANAStep != ANA.iStep)
					{
						nRecordANAStep = ANA.iStep;
						
						mMac.SaveAutoLog("ANA, Step = " + ANA.iStep);
					}
				}
				
			}
		}
	}
}
