/*
 * Keeps the form's in-memory model of workpieces on six stations with two positions each, drives
 * the back and front vacuum nozzle outputs of the two scan stages, and reads and configures the
 * two SG counters. Workpiece records are copied field by field into and out of the shared Station
 * array, and reading a slot through GetWorkpiece also clears it. The vacuum helpers turn
 * per-nozzle checkboxes into IO names through each checkbox's AccessibleDescription and pass them
 * to mMac. GetSGCounterFlow steps one small state machine per SG counter in a loop until
 * bGetSGCounterValueStop is set. The auto nozzle adjustment helpers push progress to the UI,
 * marshalling to the UI thread through Invoke whenever a control requires it.
 */
using CPC;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using zMachine;
using System.Xml.Serialization;
 
 
namespace telveLor
{
	public partial class telveLor : System.Windows.Forms.Form
	{
		#region AutoNozzleAdjustment
		/// <summary>
		/// Returns the auto nozzle adjustment state to idle: it resets the wait event and the start
		/// and single-step flags, puts ANA back at step 0, and clears the highlight on all four
		/// adjustment buttons.
		/// </summary>
		private void AutoNozzleAdjustmentEnd()
		{
			evt_AutoNozzleAdjustment.Reset();
			bAutoNozzleAdjustmentStart = false;
			ANA.iStep = 0;
			bANASingle = false;
			nANASingleStep = -1;
			ButtonChangeColor(btn_ManualANAScanNozzle.Name, false);
			ButtonChangeColor(btn_ManualANAAdjustNozzle.Name, false);
			ButtonChangeColor(btn_ManualANATestNozzle.Name, false);
			ButtonChangeColor(btn_AutoAdjustNozzle.Name, false);
		}
        /// <summary>
        /// When called from a worker thread, the update is marshalled with a synchronous Invoke, so
        /// the caller waits until the label has changed. Both paths put the same fixed prefix
        /// before the message.
        /// </summary>
        private void SetANAInfo(string sMsg)
		{
			if (this.lb_ManualANAInfo.InvokeRequired)
			{
				SafeChangeLabelValueDelegate d = new SafeChangeLabelValueDelegate(this.SafeChangeLabelValue);
				base.Invoke(d, new object[]
				{
					this.lb_ManualANAInfo,
					sMsg
				});
				return;
			}
			this.lb_ManualANAInfo.Text = "自動吸嘴流程：" + sMsg;
		}
		private void SafeChangeLabelValue(Label oLB, string sMsg)
		{
			oLB.Text = "自動吸嘴流程：" + sMsg;
		}
		/// <summary>
		/// Sets bBlock under Lock_ANABlock before enabling the Next Step button, so the flag is
		/// already set by the time the operator can press the button.
		/// </summary>
		private void AskForNextStep()
		{
			lock (Lock_ANABlock)
			{
				this.bBlock = true;
			}
			if (this.btn_ManualANANextStep.InvokeRequired)
			{
				SafeChangeButtonEnableDelegate d = new SafeChangeButtonEnableDelegate(this.SafeChangeButtonEnable);
				base.Invoke(d, new object[]
				{
					this.btn_ManualANANextStep,
					true
				});
				return;
			}
			this.btn_ManualANANextStep.Enabled = true;
		}
		private void SafeChangeButtonEnable(Button oBT, bool bState)
		{
			oBT.Enabled = bState;
		}
        /// <summary>
        /// Checks only the checkbox whose zero-based index equals nStep and clears the other six.
        /// An out-of-range value such as -1 or 7 clears all seven. Each box is set on its own,
        /// through Invoke when called off the UI thread.
        /// </summary>
        private void SetExcuteANAStep(int nStep)
		{
			List<CheckBox> list = new List<CheckBox>();
			list.Add(this.ANAAdjustStep_1);
			list.Add(this.ANAAdjustStep_2);
			list.Add(this.ANAAdjustStep_3);
			list.Add(this.ANAAdjustStep_4);
			list.Add(this.ANAAdjustStep_5);
			list.Add(this.ANAAdjustStep_6);
			list.Add(this.ANAAdjustStep_7);
			bool bChecked = false;
			for (int i = 0; i < list.Count; i++)
			{
				if (i == nStep)
				{
					bChecked = true;
				}
				else
				{
					bChecked = false;
				}
				if (list[i].InvokeRequired)
				{
					SafeChangeCheckBoxStateDelegate d = new SafeChangeCheckBoxStateDelegate(this.SafeChangeCheckBoxState);
					base.Invoke(d, new object[]
					{
						list[i],
						bChecked
					});
				}
				else
				{
					list[i].Checked = bChecked;
				}
			}
		}
        /// <summary>
        /// Marks scan 0 or 1 in the same way as SetExcuteANAStep, then shows that scan's entry
        /// count from oAutoNozzleAdjustmentInfo as the target number. Any other nScan clears both
        /// boxes and shows 0.
        /// </summary>
        private void SetExcuteScanNo(int nScan)
		{
			List<CheckBox> list = new List<CheckBox>();
			list.Add(this.ANAAdjustScan_1);
			list.Add(this.ANAAdjustScan_2);
			bool bChecked = false;
			for (int i = 0; i < list.Count; i++)
			{
				if (i == nScan)
				{
					bChecked = true;
				}
				else
				{
					bChecked = false;
				}
				if (list[i].InvokeRequired)
				{
					SafeChangeCheckBoxStateDelegate d = new SafeChangeCheckBoxStateDelegate(this.SafeChangeCheckBoxState);
					base.Invoke(d, new object[]
					{
						list[i],
						bChecked
					});
				}
				else
				{
					list[i].Checked = bChecked;
				}
			}
			// Stays 0 unless nScan is 0 or 1, so oAutoNozzleAdjustmentInfo is indexed only with
			// those two values.
			int nTargetNum = 0;
			if (nScan == 0)
			{
				nTargetNum = this.oAutoNozzleAdjustmentInfo[0].Count;
			}
			else if (nScan == 1)
			{
				nTargetNum = this.oAutoNozzleAdjustmentInfo[1].Count;
			}
			if (this.tb_ANAAdjustTargetNum.InvokeRequired)
			{
				SafeChangeMechanismValueDelegate d2 = new SafeChangeMechanismValueDelegate(this.SafeChangeMechanismValue);
				base.Invoke(d2, new object[]
				{
					this.tb_ANAAdjustTargetNum,
					nTargetNum
				});
				return;
			}
			this.tb_ANAAdjustTargetNum.Text = nTargetNum.ToString();
		}
        /// <summary>
        /// -1 is shown as 0. Any other value, including other negatives, is shown as given.
        /// </summary>
        private void SetAlreadyAdjustNozzleNum(int nNum)
		{
			int nShowNum = 0;
			if (nNum == -1)
			{
				nShowNum = 0;
			}
			else
			{
				nShowNum = nNum;
			}
			if (this.tb_ANAAdjustCurNum.InvokeRequired)
			{
				SafeChangeMechanismValueDelegate d = new SafeChangeMechanismValueDelegate(this.SafeChangeMechanismValue);
				base.Invoke(d, new object[]
				{
					this.tb_ANAAdjustCurNum,
					nShowNum
				});
				return;
			}
			this.tb_ANAAdjustCurNum.Text = nShowNum.ToString();
		}
        #endregion

        #region 資料區
        /// <summary>
        /// Builds the 6 x 2 Station array with a fresh, reset WorkpieceObject in every slot. The
        /// other data helpers index Station without checks, so this must run before any of them.
        /// </summary>
        private void InitWorkpieceMem()
		{
			this.Station = new WorkpieceObject[6][];
			for (int i = 0; i < 6; i++)
			{
				this.Station[i] = new WorkpieceObject[2];
				for (int j = 0; j < 2; j++)
				{
					this.Station[i][j] = new WorkpieceObject("");
					this.Station[i][j].Reset();
				}
			}
		}
        /// <summary>
        /// Copies five fields of wp into the object already in the slot. The slot keeps its own
        /// instance, so later changes to wp do not reach Station.
        /// </summary>
        private void SetWorkpiece(WorkpieceObject wp, int StageNumber, int Position)
		{
			this.Station[StageNumber][Position].sID = wp.sID;
			this.Station[StageNumber][Position].bHasThings = wp.bHasThings;
			this.Station[StageNumber][Position].nInspectResult = wp.nInspectResult;
			this.Station[StageNumber][Position].s2DCodeResult = wp.s2DCodeResult;
			this.Station[StageNumber][Position].tStart = wp.tStart;
		}
        /// <summary>
        /// Works as a take: the returned object is a new copy of the slot's five fields, and the
        /// slot itself is then reset.
        /// </summary>
        private WorkpieceObject GetWorkpiece(int StageNumber, int Position)
		{
			WorkpieceObject workpieceObject = new WorkpieceObject("");
			workpieceObject.sID = this.Station[StageNumber][Position].sID;
			workpieceObject.bHasThings = this.Station[StageNumber][Position].bHasThings;
			workpieceObject.nInspectResult = this.Station[StageNumber][Position].nInspectResult;
			workpieceObject.s2DCodeResult = this.Station[StageNumber][Position].s2DCodeResult;
			workpieceObject.tStart = this.Station[StageNumber][Position].tStart;
			this.Station[StageNumber][Position].Reset();
			return workpieceObject;
		}
        /// <summary>
        /// Moves a record from one slot to another by copying the five fields and then resetting
        /// the source. If source and destination are the same slot, the reset runs last and the
        /// slot ends empty.
        /// </summary>
        private void WorkpieceExchange(int FromStageNumber, int FPosition, int ToStageNumber, int TPosition)
		{
			this.Station[ToStageNumber][TPosition].sID = this.Station[FromStageNumber][FPosition].sID;
			this.Station[ToStageNumber][TPosition].bHasThings = this.Station[FromStageNumber][FPosition].bHasThings;
			this.Station[ToStageNumber][TPosition].nInspectResult = this.Station[FromStageNumber][FPosition].nInspectResult;
			this.Station[ToStageNumber][TPosition].s2DCodeResult = this.Station[FromStageNumber][FPosition].s2DCodeResult;
			this.Station[ToStageNumber][TPosition].tStart = this.Station[FromStageNumber][FPosition].tStart;
			this.Station[FromStageNumber][FPosition].Reset();
		}
        /// <summary>
        /// Scans all twelve slots for an occupied one whose sID matches. If more than one matches,
        /// the last one in station-then-position order gets the result. Returns false, and changes
        /// nothing, when no occupied slot has that ID.
        /// </summary>
        private bool SetInspectResult(string sID, int Side, int _InspectResult, int _InspectPointNum)
		{
			int nStation = -1;
			int nPosition = -1;
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 2; j++)
				{
					if (this.Station[i][j].bHasThings && this.Station[i][j].sID == sID)
					{
						nStation = i;
						nPosition = j;
					}
				}
			}
			if (nStation == -1 || nPosition == -1)
			{
				return false;
			}
			this.Station[nStation][nPosition].nInspectResult = _InspectResult;
			return true;
		}
        /// <summary>
        /// Returns true as soon as any station holds something in position A or B, and false only
        /// when all twelve slots are empty.
        /// </summary>
        private bool CheckAllHasThing()
		{
			for (int i = 0; i < 6; i++)
			{
				if (this.Station[i][(int)StagePostion.A].bHasThings || this.Station[i][(int)StagePostion.B].bHasThings)
				{
					return true;
				}
			}
			return false;
		}
        /// <summary>
        /// Covers only the four scan stations (Scan 1 and Scan 2, back and front), each in both
        /// positions.
        /// </summary>
        private bool CheckCirclePPHasThings()
		{
			return this.Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.A].bHasThings || this.Station[(int)StationNumber.Scan_1_Back][(int)StagePostion.B].bHasThings ||
				this.Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.A].bHasThings || this.Station[(int)StationNumber.Scan_1_Front][(int)StagePostion.B].bHasThings ||
				this.Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.A].bHasThings || this.Station[(int)StationNumber.Scan_2_Back][(int)StagePostion.B].bHasThings ||
				this.Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.A].bHasThings || this.Station[(int)StationNumber.Scan_2_Front][(int)StagePostion.B].bHasThings;
		}
        /// <summary>
        /// Calls GetWorkpiece for its reset side effect and discards the returned copies, which
        /// empties every slot.
        /// </summary>
        private void ResetAllThingsInfo()
		{
			for (int i = 0; i < 6; i++)
			{
				this.GetWorkpiece(i, (int)StagePostion.A);
				this.GetWorkpiece(i, (int)StagePostion.B);
			}
		}
        /// <summary>
        /// Each of the nine back nozzles whose checkbox is enabled in the UI gets bState. A
        /// disabled nozzle is always driven to true, whatever bState is.
        /// </summary>
        private void BackVaccum(int nScanNo, bool bState)
		{
			List<CheckBox> list = new List<CheckBox>();
			if (nScanNo == 0)
			{
				list.Add(this.S1B1);
				list.Add(this.S1B2);
				list.Add(this.S1B3);
				list.Add(this.S1B4);
				list.Add(this.S1B5);
				list.Add(this.S1B6);
				list.Add(this.S1B7);
				list.Add(this.S1B8);
				list.Add(this.S1B9);
			}
			else
			{
				list.Add(this.S2B1);
				list.Add(this.S2B2);
				list.Add(this.S2B3);
				list.Add(this.S2B4);
				list.Add(this.S2B5);
				list.Add(this.S2B6);
				list.Add(this.S2B7);
				list.Add(this.S2B8);
				list.Add(this.S2B9);
			}
			// Indexes the list up to 9, which holds because both branches add exactly nine
			// checkboxes.
			for (int i = 0; i < 9; i++)
			{
				if (this.mMac.GetUIBool(list[i].AccessibleDescription))
				{
					this.mMac.SetIOStatus(list[i].AccessibleDescription, bState, false);
				}
				else
				{
					this.mMac.SetIOStatus(list[i].AccessibleDescription, true, false);
				}
			}
		}
        /// <summary>
        /// Same nozzle list as BackVaccum, but it writes bState to all nine outputs and ignores the
        /// UI enable setting.
        /// </summary>
        private void ForceAllBackVaccum(int nScanNo, bool bState)
		{
			List<CheckBox> list = new List<CheckBox>();
			if (nScanNo == 0)
			{
				list.Add(this.S1B1);
				list.Add(this.S1B2);
				list.Add(this.S1B3);
				list.Add(this.S1B4);
				list.Add(this.S1B5);
				list.Add(this.S1B6);
				list.Add(this.S1B7);
				list.Add(this.S1B8);
				list.Add(this.S1B9);
			}
			else
			{
				list.Add(this.S2B1);
				list.Add(this.S2B2);
				list.Add(this.S2B3);
				list.Add(this.S2B4);
				list.Add(this.S2B5);
				list.Add(this.S2B6);
				list.Add(this.S2B7);
				list.Add(this.S2B8);
				list.Add(this.S2B9);
			}
			for (int i = 0; i < 9; i++)
			{
				this.mMac.SetIOStatus(list[i].AccessibleDescription, bState, false);
			}
		}
        /// <summary>
        /// Returns the zero-based indices (0 to 8) of the back nozzles whose vacuum-check input is
        /// currently true. For example, if only nozzles 2 and 5 report, the result is [1, 4]. Any
        /// nScanNo other than 0 reads the Scan 2 inputs.
        /// </summary>
        private List<int> FindVaccumIndex(int nScanNo)
		{
			List<int> nIndexList = new List<int>();
			List<string> sCheckIOList = new List<string>();
			if (nScanNo == 0)
			{
				sCheckIOList.Add("Scan-1-Back-Nozzle-1-VacuumCheck");
				sCheckIOList.Add("Scan-1-Back-Nozzle-2-VacuumCheck");
				sCheckIOList.Add("Scan-1-Back-Nozzle-3-VacuumCheck");
				sCheckIOList.Add("Scan-1-Back-Nozzle-4-VacuumCheck");
				sCheckIOList.Add("Scan-1-Back-Nozzle-5-VacuumCheck");
				sCheckIOList.Add("Scan-1-Back-Nozzle-6-VacuumCheck");
				sCheckIOList.Add("Scan-1-Back-Nozzle-7-VacuumCheck");
				sCheckIOList.Add("Scan-1-Back-Nozzle-8-VacuumCheck");
				sCheckIOList.Add("Scan-1-Back-Nozzle-9-VacuumCheck");
			}
			else
			{
				sCheckIOList.Add("Scan-2-Back-Nozzle-1-VacuumCheck");
				sCheckIOList.Add("Scan-2-Back-Nozzle-2-VacuumCheck");
				sCheckIOList.Add("Scan-2-Back-Nozzle-3-VacuumCheck");
				sCheckIOList.Add("Scan-2-Back-Nozzle-4-VacuumCheck");
				sCheckIOList.Add("Scan-2-Back-Nozzle-5-VacuumCheck");
				sCheckIOList.Add("Scan-2-Back-Nozzle-6-VacuumCheck");
				sCheckIOList.Add("Scan-2-Back-Nozzle-7-VacuumCheck");
				sCheckIOList.Add("Scan-2-Back-Nozzle-8-VacuumCheck");
				sCheckIOList.Add("Scan-2-Back-Nozzle-9-VacuumCheck");
			}
			for (int i = 0; i < 9; i++)
			{
				if (this.mMac.GetInIO(sCheckIOList[i]))
				{
					nIndexList.Add(i);
				}
			}
			return nIndexList;
		}
        /// <summary>
        /// Only ever checks a box; it never unchecks one. An index of 9 or more is ignored without
        /// effect.
        /// </summary>
        private void ChooseVaccum(int nScanNo, int nInd)
		{
			List<CheckBox> list = new List<CheckBox>();
			if (nScanNo == 0)
			{
				list.Add(this.S1B1);
				list.Add(this.S1B2);
				list.Add(this.S1B3);
				list.Add(this.S1B4);
				list.Add(this.S1B5);
				list.Add(this.S1B6);
				list.Add(this.S1B7);
				list.Add(this.S1B8);
				list.Add(this.S1B9);
			}
			else
			{
				list.Add(this.S2B1);
				list.Add(this.S2B2);
				list.Add(this.S2B3);
				list.Add(this.S2B4);
				list.Add(this.S2B5);
				list.Add(this.S2B6);
				list.Add(this.S2B7);
				list.Add(this.S2B8);
				list.Add(this.S2B9);
			}
			if (nInd >= 9)
			{
				return;
			}
			if (list[nInd].InvokeRequired)
			{
				SafeChangeCheckBoxStateDelegate d = new SafeChangeCheckBoxStateDelegate(this.SafeChangeCheckBoxState);
				base.Invoke(d, new object[]
				{
					list[nInd],
					true
				});
			}
			else
			{
				list[nInd].Checked = true;
			}
		}
        /// <summary>
        /// Reports whether every enabled back nozzle of the chosen scan sees vacuum. Disabled
        /// nozzles are skipped, so with all nine disabled the result stays true. Every input is
        /// still read even after result has become false.
        /// </summary>
        private bool CheckBackVaccum(int nScanNo)
		{
			bool result = true;
			if (nScanNo == 0)
			{
				if (this.mMac.GetUIBool(this.S1B1.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-1-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S1B2.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-2-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S1B3.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-3-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S1B4.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-4-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S1B5.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-5-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S1B6.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-6-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S1B7.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-7-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S1B8.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-8-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S1B9.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-1-Back-Nozzle-9-VacuumCheck");
				}
			}
			else
			{
				if (this.mMac.GetUIBool(this.S2B1.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-1-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S2B2.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-2-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S2B3.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-3-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S2B4.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-4-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S2B5.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-5-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S2B6.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-6-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S2B7.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-7-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S2B8.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-8-VacuumCheck");
				}
				if (this.mMac.GetUIBool(this.S2B9.AccessibleDescription))
				{
					result &= this.mMac.GetInIO("Scan-2-Back-Nozzle-9-VacuumCheck");
				}
			}
			return result;
		}
        /// <summary>
        /// Mirrors BackVaccum for the two front nozzles, but a disabled front nozzle is driven to
        /// false rather than true.
        /// </summary>
        private void FrontVaccum(int nScanNo, bool bState)
		{
			List<CheckBox> list = new List<CheckBox>();
			if (nScanNo == 0)
			{
				list.Add(this.S1F1);
				list.Add(this.S1F2);
			}
			else
			{
				list.Add(this.S2F1);
				list.Add(this.S2F2);
			}
			for (int i = 0; i < 2; i++)
			{
				if (this.mMac.GetUIBool(list[i].AccessibleDescription))
				{
					this.mMac.SetIOStatus(list[i].AccessibleDescription, bState, false);
				}
				else
				{
					this.mMac.SetIOStatus(list[i].AccessibleDescription, false, false);
				}
			}
		}
        private bool CheckFrontVaccum()
		{
			return true;
		}
        /// <summary>
        /// Applies the radio-button choice of scan and side. This handler passes false to the back
        /// nozzles and true to the front ones, and button27_Click passes the opposite values. If
        /// neither scan radio button is checked, nothing is sent.
        /// </summary>
        private void button26_Click(object sender, System.EventArgs e)
		{
			if (this.rb_Scan1.Checked)
			{
				if (this.rb_back.Checked)
				{
					this.BackVaccum(0, false);
					return;
				}
				if (this.rb_front.Checked)
				{
					this.FrontVaccum(0, true);
					return;
				}
			}
			else if (this.rb_Scan2.Checked)
			{
				if (this.rb_back.Checked)
				{
					this.BackVaccum(1, false);
					return;
				}
				if (this.rb_front.Checked)
				{
					this.FrontVaccum(1, true);
				}
			}
		}
        private void button27_Click(object sender, System.EventArgs e)
		{
			if (this.rb_Scan1.Checked)
			{
				if (this.rb_back.Checked)
				{
					this.BackVaccum(0, true);
					return;
				}
				if (this.rb_front.Checked)
				{
					this.FrontVaccum(0, false);
					return;
				}
			}
			else if (this.rb_Scan2.Checked)
			{
				if (this.rb_back.Checked)
				{
					this.BackVaccum(1, true);
					return;
				}
				if (this.rb_front.Checked)
				{
					this.FrontVaccum(1, false);
				}
			}
		}
        /// <summary>
        /// Sends "&lt;IO name&gt;=True" or "=False" on channel 9999 whenever an enable checkbox
        /// changes. The text comes from bool.ToString.
        /// </summary>
        private void VaccumEnable_CheckedChanged(object sender, System.EventArgs e)
		{
			this.mMac.SendString(9999, ((CheckBox)sender).AccessibleDescription + "=" + ((CheckBox)sender).Checked);
		}
        /// <summary>
        /// Front outputs get false and back outputs get true. Because of the fallbacks in
        /// FrontVaccum and BackVaccum, disabled nozzles get the same values too.
        /// </summary>
        private void AllVaccumOff()
		{
			this.FrontVaccum(0, false);
			this.FrontVaccum(1, false);
			this.BackVaccum(0, true);
			this.BackVaccum(1, true);
		}
        #endregion

        #region SGCounter的判讀常式與元件
        /// <summary>
        /// Runs both counter state machines in turn on the calling thread until
        /// bGetSGCounterValueStop is set. Because step 0 blocks on a wait handle, a counter that is
        /// waiting for its read event also holds up the other one. The AutoRunData objects live
        /// only inside this loop, so each call starts both machines at step 0.
        /// </summary>
        private void GetSGCounterFlow()
		{
			CPC.AutoRunData FrontSGData = new CPC.AutoRunData();
			CPC.AutoRunData BackSGData = new CPC.AutoRunData();
			while (!this.bGetSGCounterValueStop)
			{
				if (this.bGetSGCounterValueStop)
				{
					return;
				}
				this.GetSingleSGCounterValue((int)SG.Scan1, ref FrontSGData);
				this.GetSingleSGCounterValue((int)SG.Scan2, ref BackSGData);
			}
		}
        /// <summary>
        /// One call advances the machine by a single step. Step 0 waits for that counter's read
        /// event, step 5 requests the value, step 10 passes straight through, step 20 reads, stores
        /// and shows the value, step 30 hands control to SubAutoWait with 1000 and 10, and step 40
        /// starts the cycle again. Any other step value does nothing.
        /// </summary>
        private void GetSingleSGCounterValue(int SGID, ref CPC.AutoRunData mAuto)
		{
			switch (mAuto.iStep)
			{
			case 0:
				if (SGID == (int)SG.Scan1)
				{
					this.evt_FrontSGCounterRead.WaitOne();
				}
				else
				{
					this.evt_BackSGCounterRead.WaitOne();
				}
				mAuto.iStep = 5;
				return;
			case 5:
				this.mMac.Get_SG_Counter(SGID);
				mAuto.iStep = 10;
				return;
			case 10:
				mAuto.iStep = 20;
				return;
			// The stop flag is checked again here because the wait at step 0 may have lasted a
			// long time. Even when stopping, the step still moves to 30.
			case 20:
			{
				if (!this.bGetSGCounterValueStop)
				{
					// The value fields are written under Lock_SGCounter, so other code that takes
					// the same lock sees a complete update. The 100 ms wait happens while the lock
					// is held.
					lock (Lock_SGCounter)
					{
						if (SGID == (int)SG.Scan1)
						{
							this.nFrontSGCounterValue = this.mMac.SG_CounterValue(SGID);
							this.ShowSGCounterValue_Front(this.tb_Scan1SGCounter.Name, this.nFrontSGCounterValue);
							this.mMac.WaitTime(100, false);
						}
						else
						{
							this.nBackSGCounterValue = this.mMac.SG_CounterValue(SGID);
							this.ShowSGCounterValue_Back(this.tb_Scan2SGCounter.Name, this.nBackSGCounterValue);
							this.mMac.WaitTime(100, false);
						}
					}
				}
				mAuto.iStep = 30;
				return;
			}
			case 30:
				this.mMac.SubAutoWait(ref mAuto, 1000L, 10, false);
				return;
			case 40:
				mAuto.iStep = 0;
				return;
			default:
				return;
			}
		}
        /// <summary>
        /// Unknown names are ignored. Off the UI thread, the method calls itself again through
        /// Invoke with the same arguments, and on that second pass InvokeRequired is false.
        /// ShowSGCounterValue_Back does the same thing.
        /// </summary>
        private void ShowSGCounterValue_Front(string sTBName, int nCounter)
		{
			TextBox textBox;
			if (sTBName == "tb_Scan1SGCounter")
			{
				textBox = this.tb_Scan1SGCounter;
			}
			else if (sTBName == "tb_Scan2SGCounter")
			{
				textBox = this.tb_Scan2SGCounter;
			}
			else
			{
				return;
			}
			if (textBox.InvokeRequired)
			{
				SafeChangeSGCounterValueDelegate d = new SafeChangeSGCounterValueDelegate(this.ShowSGCounterValue_Front);
				base.Invoke(d, new object[]
				{
					sTBName,
					nCounter
				});
				return;
			}
			textBox.Text = nCounter.ToString();
		}
        private void ShowSGCounterValue_Back(string sTBName, int nCounter)
		{
			TextBox textBox;
			if (sTBName == "tb_Scan1SGCounter")
			{
				textBox = this.tb_Scan1SGCounter;
			}
			else if (sTBName == "tb_Scan2SGCounter")
			{
				textBox = this.tb_Scan2SGCounter;
			}
			else
			{
				return;
			}
			if (textBox.InvokeRequired)
			{
				SafeChangeSGCounterValueDelegate d = new SafeChangeSGCounterValueDelegate(this.ShowSGCounterValue_Back);
				base.Invoke(d, new object[]
				{
					sTBName,
					nCounter
				});
				return;
			}
			textBox.Text = nCounter.ToString();
		}
		/// <summary>
		/// Dispatches on the name of the button that was pressed. Each branch sends one SG command,
		/// or a sequence of them, for Scan1 or Scan2 and then returns. Names that do not match any
		/// branch do nothing.
		/// </summary>
		private void SingleSGFunction(object sender, EventArgs e)
		{
			Button button = sender as Button;
			if (button.Name == "btn_Scan1ClearData")
			{
				this.mMac.Set_SG_ClearData((int)SG.Scan1);
				return;
			}
			if (button.Name == "btn_Scan2ClearData")
			{
				this.mMac.Set_SG_ClearData((int)SG.Scan2);
				return;
			}
			if (button.Name == "btn_Scan1SetCounter")
			{
				// If the text is not a valid integer, TryParse sets counter to 0, and 0 is what
				// gets sent. The same applies to every TryParse in this method.
				int counter = 100;
				int.TryParse(this.tb_Scan1TargerCounter.Text, out counter);
				this.mMac.Set_SG_Counter((int)SG.Scan1, counter);
				return;
			}
			if (button.Name == "btn_Scan2SetCounter")
			{
				int counter = 100;
				int.TryParse(this.tb_Scan2TargerCounter.Text, out counter);
				this.mMac.Set_SG_Counter((int)SG.Scan2, counter);
				return;
			}
			if (button.Name == "btn_Scan1SetTriDir")
			{
				if (this.rb_Scan1DirF.Checked)
				{
					this.mMac.Set_SG_TriggerDir((int)SG.Scan1, (int)TriggerDirectrion.Forward);
					return;
				}
				this.mMac.Set_SG_TriggerDir((int)SG.Scan1, (int)TriggerDirectrion.Backward);
				return;
			}
			else if (button.Name == "btn_Scan2SetTriDir")
			{
				if (this.rb_Scan2DirF.Checked)
				{
					this.mMac.Set_SG_TriggerDir((int)SG.Scan2, (int)TriggerDirectrion.Forward);
					return;
				}
				this.mMac.Set_SG_TriggerDir((int)SG.Scan2, (int)TriggerDirectrion.Backward);
				return;
			}
			else
			{
				if (button.Name == "btn_Scan1SetResolution")
				{
					int nResolution = 1;
					int.TryParse(this.tb_Scan1TargetResolution.Text, out nResolution);
					this.mMac.Set_SG_Resolution((int)SG.Scan1, nResolution);
					return;
				}
				if (button.Name == "btn_Scan2SetResolution")
				{
					int nResolution = 1;
					int.TryParse(this.tb_Scan2TargetResolution.Text, out nResolution);
					this.mMac.Set_SG_Resolution((int)SG.Scan2, nResolution);
					return;
				}
				// Brackets the writes with flag 19 set to 1 before and 2 after. Channel 0 gets the
				// back position and channel 1 the front position, each as nSGTriggerBaseValue +
				// (int)(mm * fCountTransfer), and channels 2 to 31 are set to 0. For example, with
				// a base of 1000 and a transfer factor of 100, a back entry of 12.5 gives 1000 +
				// 1250 = 2250. The cast truncates toward zero.
				if (button.Name == "btn_Scan1SetTriPos")
				{
					this.mMac.SendFlag(19, 1);
					double fBackPos = 0.0;
					double fFrontPos = 0.0;
					double.TryParse(this.tb_Scan1TriggerPos_Back.Text, out fBackPos);
					double.TryParse(this.tb_Scan1TriggerPos_Front.Text, out fFrontPos);
					this.mMac.Set_SG_StartPosition((int)SG.Scan1, 0, this.nSGTriggerBaseValue + (int)(fBackPos * this.fCountTransfer));
					this.mMac.WaitTime(100, false);
					this.mMac.Set_SG_StartPosition((int)SG.Scan1, 1, this.nSGTriggerBaseValue + (int)(fFrontPos * this.fCountTransfer));
					this.mMac.WaitTime(100, false);
					// Thirty writes with 100 ms waits between them, so this handler runs for more
					// than three seconds.
					for (int i = 2; i < 32; i++)
					{
						this.mMac.Set_SG_StartPosition((int)SG.Scan1, i, 0);
						this.mMac.WaitTime(100, false);
					}
					this.mMac.SendFlag(19, 2);
					return;
				}
				if (button.Name == "btn_Scan2SetTriPos")
				{
					this.mMac.SendFlag(19, 1);
					double fBackPos = 0.0;
					double fFrontPos = 0.0;
					double.TryParse(this.tb_Scan2TriggerPos_Back.Text, out fBackPos);
					double.TryParse(this.tb_Scan2TriggerPos_Front.Text, out fFrontPos);
					this.mMac.Set_SG_StartPosition((int)SG.Scan2, 0, this.nSGTriggerBaseValue + (int)(fBackPos * this.fCountTransfer));
					this.mMac.WaitTime(100, false);
					this.mMac.Set_SG_StartPosition((int)SG.Scan2, 1, this.nSGTriggerBaseValue + (int)(fFrontPos * this.fCountTransfer));
					this.mMac.WaitTime(100, false);
					for (int i = 2; i < 32; i++)
					{
						this.mMac.Set_SG_StartPosition((int)SG.Scan2, i, 0);
						this.mMac.WaitTime(100, false);
					}
					this.mMac.SendFlag(19, 2);
					return;
				}
				// Sends the read request and pumps the message loop once with DoEvents, then shows
				// whatever value mMac holds for that counter at that moment. The other two Get
				// handlers work the same way.
				if (button.Name == "btn_GetTriDir")
				{
					if (this.rb_DataScan1SG.Checked)
					{
						this.mMac.Get_SG_TriggerDir((int)SG.Scan1);
						Application.DoEvents();
						this.tb_ShowTriDir.Text = this.mMac.SG_DirectionValue((int)SG.Scan1).ToString();
						return;
					}
					this.mMac.Get_SG_TriggerDir((int)SG.Scan2);
					Application.DoEvents();
					this.tb_ShowTriDir.Text = this.mMac.SG_DirectionValue((int)SG.Scan2).ToString();
					return;
				}
				else
				{
					if (button.Name == "btn_GetResolution")
					{
						if (this.rb_DataScan1SG.Checked)
						{
							this.mMac.Get_SG_Resolution((int)SG.Scan1);
							Application.DoEvents();
							this.tb_ShowResolution.Text = this.mMac.SG_ResolutionValue((int)SG.Scan1).ToString();
							return;
						}
						this.mMac.Get_SG_Resolution((int)SG.Scan2);
						Application.DoEvents();
						this.tb_ShowResolution.Text = this.mMac.SG_ResolutionValue((int)SG.Scan2).ToString();
						return;
					}
					else if (button.Name == "btn_GetTriPos")
					{
						// SelectedIndex is -1 when no channel is chosen. In that case a prompt is
						// shown and nothing is sent.
						int selectedIndex = this.cb_channelNo.SelectedIndex;
						if (selectedIndex == -1)
						{
							this.tb_ShowTriPos.Text = "Channel No Choose";
							return;
						}
						this.mMac.WaitTime(200, false);
						if (this.rb_DataScan1SG.Checked)
						{
							this.mMac.Get_SG_StartPosition((int)SG.Scan1, selectedIndex);
							Application.DoEvents();
							this.tb_ShowTriPos.Text = this.mMac.SG_TriggerPosValue((int)SG.Scan1).ToString();
							return;
						}
						this.mMac.Get_SG_StartPosition((int)SG.Scan2, selectedIndex);
						Application.DoEvents();
						this.tb_ShowTriPos.Text = this.mMac.SG_TriggerPosValue((int)SG.Scan2).ToString();
						return;
					}
					else
					{
						// Sends counter, direction, resolution and the channel 0 and 1 positions
						// to both SG counters, with a 100 ms Thread.Sleep after each command.
						// Unlike the SetTriPos handlers, positions here are parsed as integers and
						// scaled by fCountTransfer without adding nSGTriggerBaseValue, so an entry
						// such as 12.5 does not parse and becomes 0.
						if (button.Name == "btn_ManualSetSGTriggerPos")
						{
							int counter = 100;
							int.TryParse(this.tb_Scan1TargerCounter.Text, out counter);
							this.mMac.Set_SG_Counter((int)SG.Scan1, counter);
							Thread.Sleep(100);
							counter = 100;
							int.TryParse(this.tb_Scan2TargerCounter.Text, out counter);
							this.mMac.Set_SG_Counter((int)SG.Scan2, counter);
							Thread.Sleep(100);
							if (this.rb_Scan1DirF.Checked)
							{
								this.mMac.Set_SG_TriggerDir((int)SG.Scan1, (int)TriggerDirectrion.Forward);
							}
							else
							{
								this.mMac.Set_SG_TriggerDir((int)SG.Scan1, (int)TriggerDirectrion.Backward);
							}
							Thread.Sleep(100);
							if (this.rb_Scan2DirF.Checked)
							{
								this.mMac.Set_SG_TriggerDir((int)SG.Scan2, (int)TriggerDirectrion.Forward);
							}
							else
							{
								this.mMac.Set_SG_TriggerDir((int)SG.Scan2, (int)TriggerDirectrion.Backward);
							}
							Thread.Sleep(100);
							int nResolution = 1;
							int.TryParse(this.tb_Scan1TargetResolution.Text, out nResolution);
							this.mMac.Set_SG_Resolution((int)SG.Scan1, nResolution);
							Thread.Sleep(100);
							nResolution = 1;
							int.TryParse(this.tb_Scan2TargetResolution.Text, out nResolution);
							this.mMac.Set_SG_Resolution((int)SG.Scan2, nResolution);
							Thread.Sleep(100);
							int nBackPos = 0;
							int nFrontPos = 0;
							int.TryParse(this.tb_Scan1TriggerPos_Back.Text, out nBackPos);
							int.TryParse(this.tb_Scan1TriggerPos_Front.Text, out nFrontPos);
							this.mMac.Set_SG_StartPosition((int)SG.Scan1, 0, (int)(nBackPos * this.fCountTransfer));
							Thread.Sleep(100);
							this.mMac.Set_SG_StartPosition((int)SG.Scan1, 1, (int)(nFrontPos * this.fCountTransfer));
							Thread.Sleep(100);
							nBackPos = 0;
							nFrontPos = 0;
							int.TryParse(this.tb_Scan2TriggerPos_Back.Text, out nBackPos);
							int.TryParse(this.tb_Scan2TriggerPos_Front.Text, out nFrontPos);
							this.mMac.Set_SG_StartPosition((int)SG.Scan2, 0, (int)(nBackPos * this.fCountTransfer));
							Thread.Sleep(100);
							this.mMac.Set_SG_StartPosition((int)SG.Scan2, 1, (int)(nFrontPos * this.fCountTransfer));
							Thread.Sleep(100);
							return;
						}
						return;
					}
				}
			}
		}
        #endregion
    }
}
