/*
 * Runs two conveyor stages as step machines that are polled repeatedly, each pass handling one
 * step of mAuto.iStep and returning -4 once stopped, mAuto.iError when a helper reports failure,
 * or -1 otherwise. CV_MiddleStepFlow feeds the second middle conveyor, and CV_Middle2StepFlow
 * moves the tray on, records an inspection result for each slot, and either turns and releases
 * good pieces or lets the rest pass. The two stages coordinate through shared fields:
 * bMiddleCVReadyForGet, bMiddleCV2ReadyForGet, bNoThingsMiddleFlag, bOutHolderReadyForPut and
 * bOutCVReadyForGet. CountInspectResult keeps the consecutive NG and NF counters that can set
 * mMac.bFinish.
 */
using System.Windows.Forms;


using CPC;
using zMachine;

namespace telveLor
{
    public partial class telveLor : Form 
	{
        /// <summary>
        /// Step machine for the first middle conveyor, called once per poll with the same mAuto.
        /// Steps that call an mMac.SubAuto helper set no next step themselves, and the number
        /// passed to the helper matches the gap to the next case label (10 to 20, 60 to 65). With
        /// bAutoRun false, the flow waits at step 0 for mAuto.bSingle, runs once through step 80,
        /// and then returns to 0.
        /// </summary>
        int CV_MiddleStepFlow(ref AutoRunData mAuto, bool bAutoRun, bool bHasTray)
		{
            // A stopped flow does nothing and reports -4 on every call until something outside
            // this method resets bStop.
            if(mAuto.bStop) 
            {
                return -4;
            }

			// nNext is the index of the next flow in mAutoRun; a stop request here is passed on to
			// that flow so the downstream stage halts too.
			int nNext;
			//Init
			nNext = mAuto.iNext;

			// Each case either does one action and moves iStep, or leaves iStep alone so the same
			// case runs again on the next call. That is how every wait in this flow is made.
			switch (mAuto.iStep)
			{
                // In auto mode the flow starts at once. In manual mode it starts only after
                // bSingle is seen true under Lock_ManualStart, and the single-step button is then
                // coloured as running.
                case 0:
                    if (bAutoRun)
                    {
                        mAuto.iStep = 10;
                    }
                    else
                    {
                        bool bOK = false;
                        lock (Lock_ManualStart)
                        {
                            bOK = mAuto.bSingle;
                        }
                        if (bOK)
                        {
                            mAuto.iStep = 10;
                            ButtonChangeColor(SingleStep_CV_MiddleStep.Name, true);
                        }
                    }
                    break;
				// Drives OutCV-1-Forward off before anything else, so every cycle starts with the
				// conveyor output off. On success the helper leads to step 20.
				case 10:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-1-Forward", false, true, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				// Raises bMiddleCVReadyForGet for the stage that feeds this conveyor. Step 30 then
				// holds until that flag is false again in auto mode.
				case 20:
                    bMiddleCVReadyForGet = true;
					mAuto.iStep =30;
					break;			
				// The condition reduces to "manual mode, or the ready flag has been cleared".
				// Without a tray, SendFlag(13, …) is sent with 1 in single tray mode and 2
				// otherwise, the same values used after inspection in the second flow. While
				// waiting, a pending bSetStop stops this flow and passes the request on to
				// mAutoRun[nNext].
				case 30:
                    if ((bAutoRun && !bMiddleCVReadyForGet) || (!bAutoRun))
					{
                        if (!bHasTray)
                        {
                            if (mMac.GetUIBool("SingleTrayIn"))
                            {
                                mMac.SendFlag(13, 1);
                            }
                            else
                            {
                                mMac.SendFlag(13, 2);
                            }
                        }
                        mAuto.iStep = 40;
					}
					else if (mAuto.bSetStop)
                    {
                        mAuto.bStop = true;
                        mAutoRun[nNext].bSetStop = true;
                    }
					break;
				// Holds until the second middle conveyor has raised bMiddleCV2ReadyForGet (its
				// step 50), so the conveyor does not run into an unready stage. Manual mode skips
				// the wait.
				case 40:
                    if (bMiddleCV2ReadyForGet || !bAutoRun)
					{
						mAuto.iStep = 50;
					}
					break;
				// Turns OutCV-1-Forward on to carry the tray across. Increment 5 leads to step 55.
				case 50:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-1-Forward", true, true, 5, false))
					{
                        return mAuto.iError; 
					}
					break;
                // For a tray-less cycle, bNoThingsMiddleFlag tells CV_Middle2StepFlow at its step
                // 60 that a cycle was sent without a tray. Both branches go on to step 60.
                case 55:
                    if (!bHasTray)
                    {
                        bNoThingsMiddleFlag = true;
                        mAuto.iStep = 60;
                    }
                    else
                    {
                        mAuto.iStep = 60;
                    }
                    break;
                // Lets the conveyor run for 1000 before the hand-over check at 65. The helper's
                // result is not tested here, so an error from this wait is not returned on this
                // pass.
                case 60:
                    mMac.SubAutoWait(ref mAuto, 1000, 5, false);
                    break;
				case 65:
                    // With a tray, the hand-over counts as done only when the tray sensor on the
                    // second conveyor sees it: sensor 1 in single tray mode, either sensor in
                    // double mode; without a tray, at once. Clearing bMiddleCV2ReadyForGet keeps
                    // this flow from feeding a second tray until the next conveyor is ready again.
                    if (bHasTray)
                    {
                        if (mMac.GetUIBool("SingleTrayIn"))
                        {
                            if (mMac.GetInIO("Middle2CV-TrayAt-1"))
                            {
                                bMiddleCV2ReadyForGet = false;
                                mAuto.iStep = 70;
                            }
                        }
                        else
                        {
                            if (mMac.GetInIO("Middle2CV-TrayAt-1") || mMac.GetInIO("Middle2CV-TrayAt-2"))
                            {
                                bMiddleCV2ReadyForGet = false;
                                mAuto.iStep =70;
                            }
                        }
                    }
                    else
                    {
                        bMiddleCV2ReadyForGet = false;
                        mAuto.iStep = 70;
                    }
					break;
				// Stops OutCV-1-Forward once the hand-over is confirmed. Increment 10 leads to the
				// end step 80.
				case 70:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-1-Forward", false, true, 10, false))
					{
                        return mAuto.iError; 
					}
					break;
				// Manual mode restores the button colour, clears bSingle under the same lock used
				// at step 0, returns to step 0 and clears the checked input list. Auto mode loops
				// straight back to step 10, so step 0 runs only once per auto run.
				case 80:
					////MIDDLE STEP END
                    if (!bAutoRun)
                    {
                        ButtonChangeColor(SingleStep_CV_MiddleStep.Name, false);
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
                    else
                    {
                        mAuto.iStep=10;
                    }
					break;
			}
			return -1;
		}

        /// <summary>
        /// Keeps the consecutive-failure counters for CV_Middle2StepFlow. OK clears both counters.
        /// NG adds one to the NG counter only, and NF adds one to the NF counter only, so an NF
        /// between two NGs does not break the NG run. Any other value changes nothing. For example,
        /// with ContNGNum 3 and ContNGStop on, the results NG, NG, NG set mMac.bFinish on the
        /// third. With OK after the second NG, the count restarts at 0.
        /// </summary>
        void CountInspectResult(int nResult)
        {
            if (nResult == (int)InspectResult.OK)
            {
                nCurContNGCount = 0;
                nCurContNFCount = 0;
            }
            else if (nResult == (int)InspectResult.NG)
            {
                nCurContNGCount++;
                // The limit is tested with >=, so a count already past the limit, as happens when
                // double mode adds 2 at once, still triggers. The stop applies only when
                // ContNGStop is enabled.
                if (nCurContNGCount >= mMac.GetUIInt("ContNGNum") && mMac.GetUIBool("ContNGStop"))
                {
                    mMac.bFinish = true;
                }
            }
            else if (nResult == (int)InspectResult.NF)
            {
                nCurContNFCount++;
                // Same rule for NF results, using ContNFNum and ContNFStop.
                if (nCurContNFCount >= mMac.GetUIInt("ContNFNum") && mMac.GetUIBool("ContNFStop"))
                {
                    mMac.bFinish = true;
                }
            }
        }

        /// <summary>
        /// Step machine for the second middle conveyor and the out station. It takes a tray from
        /// CV_MiddleStepFlow, moves its piece records from CVMiddle to CVOut, and gets a result for
        /// each slot. The result comes from inspection when bProcess is true (step 200), or from
        /// the NoWait switches or a simulated value otherwise (step 210). Good pieces are then
        /// turned before release: the 300 branch handles single tray mode and the 400 branch
        /// handles double mode. Both branches return to step 140, which ends the cycle once the out
        /// slots read empty.
        /// </summary>
        int CV_Middle2StepFlow(ref AutoRunData mAuto, bool bAutoRun, bool bHasTray, bool bProcess)
		{
            // As in the first flow, a stopped flow returns -4 without touching any state.
            if (mAuto.bStop)
            {
                return -4;
            }
			//Init
            int nNext = mAuto.iNext;

			switch (mAuto.iStep)
			{
                // Same start rule as CV_MiddleStepFlow: auto starts immediately, manual waits for
                // bSingle under Lock_ManualStart.
                case 0:
                    if (bAutoRun)
                    {
                        mAuto.iStep = 10;
                    }
                    else
                    {
                        bool bOK = false;
                        lock (Lock_ManualStart)
                        {
                            bOK = mAuto.bSingle;
                        }
                        if (bOK)
                        {
                            mAuto.iStep = 10;
                            ButtonChangeColor(SingleStep_CV_Middle2Step.Name, true);
                        }
                    }
                    break;
				// Moves GapAxis_Pos first. A failed motion returns iError and leaves iStep at 10,
				// so the next call retries the move.
				case 10:
                    if (!mMac.SubAutoMotion(ref mAuto, "GapAxis_Pos", 10, false))
					{
                        return mAuto.iError;
					}
					break;
				// Both rotate cylinders are driven on together. Increment 10 leads to step 30.
				case 20:
                    if (!mMac.SubAuto2IO(ref mAuto, "FrontRotateCylinder_On", true, "BackRotateCylinder_On", true, true, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				// Baffle 1 is set on and baffle 2 off at this point. Increment 5 leads to step 35.
				case 30:
                    if (!mMac.SubAuto2IO(ref mAuto, "Middle2CVBaffle-1-Cylinder_On", true, "Middle2CVBaffle-2-Cylinder_On", false, true, 5, false))
					{
                        return mAuto.iError;
					}
					break;
                // Writes ULCV_1_Spd to channel 0 of the Adam4520 output, then steps by one to the
                // 500 wait at 36. After the wait, increment 1 leads to 37, which writes ULCV_2_Spd
                // to channel 1.
                case 35:
                    mMac.Adam4520SetValue(0, 0, 0, mMac.GetMechanism("ULCV_1_Spd"));
                    mAuto.iStep++;
                    break;
                case 36:
                    if (!mMac.SubAutoWait(ref mAuto, 500, 1,false))
                    {
                        return mAuto.iError;
                    }
                    break;
                case 37:
                    mMac.Adam4520SetValue(0, 0, 1, mMac.GetMechanism("ULCV_2_Spd"));
                    mAuto.iStep = 40;
                    break;
                // Starts OutCV-2-Forward ahead of the hand-over. Increment 10 leads to step 50.
                case 40:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-2-Forward", true, true, 10, false))
                    {
                        return mAuto.iError;
                    }
                    break;
                // Raising bMiddleCV2ReadyForGet releases CV_MiddleStepFlow from its step 40. That
                // flow clears the flag again once the tray sensor confirms the hand-over, which
                // step 70 here waits for.
                case 50:
                    bMiddleCV2ReadyForGet = true;
                    mAuto.iStep = 60;
                    break;
				// With a tray, the flow goes straight on. Without a tray, it waits until
				// CV_MiddleStepFlow has set bNoThingsMiddleFlag at its step 55, and consumes the
				// flag so each tray-less cycle is matched once. A pending bSetStop is honoured
				// while waiting.
				case 60:
                    if (!bHasTray)
                    {
                        if (bNoThingsMiddleFlag)
                        {
                            mAuto.iStep = 70;
                            bNoThingsMiddleFlag = false;
                        }
                        else if (mAuto.bSetStop)
                        {
                            mAuto.bStop = true;
                            mAutoRun[nNext].bSetStop = true;
                        }
                    }
                    else
                    {
                        mAuto.iStep = 70;
                    }
					break;
				// Moves piece records from CVMiddle to CVOut once the first flow has cleared
				// bMiddleCV2ReadyForGet, and counts each transfer in nOutSystemCount. With a tray,
				// a tray sensor and a CVMiddle slot holding a piece are also required. In double
				// mode either sensor and either slot is enough, and both A and B records are
				// exchanged.
				case 70:
                    if (bHasTray && !bMiddleCV2ReadyForGet)
					{
                        if (mMac.GetUIBool("SingleTrayIn"))
                        {
                            if (mMac.GetInIO("Middle2CV-TrayAt-1") && Station[(int)StationNumber.CVMiddle][(int)StagePostion.A].bHasThings)
                            {
                                WorkpieceExchange((int)StationNumber.CVMiddle, (int)StagePostion.A, (int)StationNumber.CVOut, (int)StagePostion.A);
                                nOutSystemCount++;
                                mAuto.iStep = 80;
                            }
                            else if (mAuto.bSetStop)
                            {
                                mAuto.bStop = true;
                                mAutoRun[nNext].bSetStop = true;
                            }
                        }
                        else if (!mMac.GetUIBool("SingleTrayIn"))
						{
                            if ((mMac.GetInIO("Middle2CV-TrayAt-1") || mMac.GetInIO("Middle2CV-TrayAt-2"))
                                    && (Station[(int)StationNumber.CVMiddle][(int)StagePostion.A].bHasThings || Station[(int)StationNumber.CVMiddle][(int)StagePostion.B].bHasThings))
                            {
                                WorkpieceExchange((int)StationNumber.CVMiddle, (int)StagePostion.A, (int)StationNumber.CVOut, (int)StagePostion.A);
                                WorkpieceExchange((int)StationNumber.CVMiddle, (int)StagePostion.B, (int)StationNumber.CVOut, (int)StagePostion.B);
                                nOutSystemCount++;
                                mAuto.iStep = 80;
                            }
                            else if (mAuto.bSetStop)
                            {
                                mAuto.bStop = true;
                                mAutoRun[nNext].bSetStop = true;
                            }
						}
					}

                    else if (mAuto.bSetStop)
                    {
                        mAuto.bStop = true;
                        mAutoRun[nNext].bSetStop = true;
                    }
                    // Tray-less path: no sensor is checked, only the CVMiddle slot records decide
                    // whether a transfer happens. If nothing is there, the flow stays at step 70
                    // unless bSetStop stops it.
                    if (!bHasTray && !bMiddleCV2ReadyForGet)
                    {
                        if (mMac.GetUIBool("SingleTrayIn"))
                        {
                            if (Station[(int)StationNumber.CVMiddle][(int)StagePostion.A].bHasThings)
                            {
                                WorkpieceExchange((int)StationNumber.CVMiddle, (int)StagePostion.A, (int)StationNumber.CVOut, (int)StagePostion.A);
                                bMiddleCV2ReadyForGet = false;
                                nOutSystemCount++;
                                mAuto.iStep = 80;
                            }
                            else if (mAuto.bSetStop)
                            {
                                mAuto.bStop = true;
                                mAutoRun[nNext].bSetStop = true;
                            }
                        }
                        else if (!mMac.GetUIBool("SingleTrayIn"))
                        {
                            if ((Station[(int)StationNumber.CVMiddle][(int)StagePostion.A].bHasThings || Station[(int)StationNumber.CVMiddle][(int)StagePostion.B].bHasThings))
                            {
                                WorkpieceExchange((int)StationNumber.CVMiddle, (int)StagePostion.A, (int)StationNumber.CVOut, (int)StagePostion.A);
                                WorkpieceExchange((int)StationNumber.CVMiddle, (int)StagePostion.B, (int)StationNumber.CVOut, (int)StagePostion.B);
                                bMiddleCV2ReadyForGet = false;
                                nOutSystemCount++;
                                mAuto.iStep = 80;
                            }
                            else if (mAuto.bSetStop)
                            {
                                mAuto.bStop = true;
                                mAutoRun[nNext].bSetStop = true;
                            }
                        }
                    }
                    else if (!bHasTray && mAuto.bSetStop)
                    {
                        mAuto.bStop = true;
                        mAutoRun[nNext].bSetStop = true;
                    }
					break;
				// Stops OutCV-2-Forward after the transfer. Increment 10 leads to the baffle step
				// 90.
				case 80:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-2-Forward", false, true, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				// Raises only baffle 1 in single tray mode, or both baffles in double mode.
				case 90:
                    if (mMac.GetUIBool("SingleTrayIn"))
                    {
                        if (!mMac.SubAutoIO(ref mAuto, "Middle2CVBaffle-1-Cylinder_On", true, true, 10, false))
                        {
                            return mAuto.iError;
                        }
                    }
                    else
                    {
                        if (!mMac.SubAuto2IO(ref mAuto, "Middle2CVBaffle-1-Cylinder_On", true, "Middle2CVBaffle-2-Cylinder_On", true, true, 10, false))
                        {
                            return mAuto.iError;
                        }
                    }
					break;
				// Steps 100 to 120 pulse OutCV-2-Forward on for a 500 wait and then off again,
				// before the result step at 130.
				case 100:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-2-Forward", true, true, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				case 110:
                    if (!mMac.SubAutoWait(ref mAuto, 500, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				case 120:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-2-Forward", false, true, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				// bProcess chooses how results are obtained: 200 queries inspection, and 210 uses
				// the NoWait switches or GetSimResult. Both then go to 140.
				case 130:
                    if (bProcess)
					{
						mAuto.iStep = 200;
					}
					else
					{
						mAuto.iStep = 210;
					}
					break;
				// Central decision point after results and after each release. In manual
				// single-step mode the out holder is treated as ready, so the flow does not wait
				// for another stage. If a CVOut slot still holds a piece, the flow goes to 300
				// (single) or 400 (double). Otherwise the cycle ends: manual mode resets to step 0
				// and the button, and auto mode loops to step 10.
				case 140:
                    if (!bAutoRun && mAuto.bSingle)
                    {
                        bOutHolderReadyForPut = true;
                    }
					if (bOutHolderReadyForPut)
					{
                        if (mMac.GetUIBool("SingleTrayIn"))
                        {
                            if (Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings)
                            {
                                mAuto.iStep = 300;
                            }
                            else
                            {
                                bOutHolderReadyForPut = false;
                                if (!bAutoRun)
                                {
                                    mAuto.iStep = 0;
                                    ButtonChangeColor(SingleStep_CV_Middle2Step.Name, false);
                                    lock (Lock_ManualStart)
                                    {
                                        if (mAuto.bSingle)
                                        {
                                            mAuto.bSingle = false;
                                        }
                                    }
                                    mMac.ClearCheckInputIO();
                                }
                                else
                                {
                                    mAuto.iStep = 10;
                                }
                            }
                        }
                        else
                        {
                            if (Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings || Station[(int)StationNumber.CVOut][(int)StagePostion.B].bHasThings)
                            {
                                mAuto.iStep = 400;
                            }
                            else
                            {
                                bOutHolderReadyForPut = false;
                                if (!bAutoRun)
                                {
                                    mAuto.iStep = 0;
                                    ButtonChangeColor(SingleStep_CV_Middle2Step.Name, false);
                                    lock (Lock_ManualStart)
                                    {
                                        if (mAuto.bSingle)
                                        {
                                            mAuto.bSingle = false;
                                        }
                                    }
                                    mMac.ClearCheckInputIO();
                                }
                                else
                                {
                                    mAuto.iStep = 10;
                                }
                            }
                        }
					}
					break;
                // NoWaitInspResOK is tested before NoWaitInspResNG, so OK wins if both are set. A
                // forced NG in double mode adds 2 to nCurContNGCount at once. Without those
                // switches, InspectDone is asked once per occupied slot using the slot's sID
                // parsed as an int, so a non-numeric sID makes int.Parse throw. The result goes
                // through CountInspectResult.
                case 200:
                    if (mMac.GetUIBool("SingleTrayIn"))
                    {
                        bool bInspDone = false;
                        int nInspResult = -1;
                        if (mMac.GetUIBool("NoWaitInspResOK") || mMac.GetUIBool("NoWaitInspResNG"))
                        {
                            if (mMac.GetUIBool("NoWaitInspResOK"))
                            {
                                Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult = (int)InspectResult.OK;
                                nCurContNGCount = 0;
                                nCurContNFCount = 0;
                            }
                            else
                            {
                                Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult = (int)InspectResult.NG;
                                nCurContNGCount++;
                                if (nCurContNGCount >= mMac.GetUIInt("ContNGNum") && mMac.GetUIBool("ContNGStop"))
                                {
                                    mMac.bFinish = true;
                                }
                            }
                            mMac.SendFlag(13, 1);
                        }
                        else if (Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings)
                        {
                            // The returned bInspDone is not consulted. Whatever nInspResult holds
                            // after the call is stored and counted, and the flow moves to 140 in
                            // the same pass.
                            mMac.InspectDone(int.Parse(Station[(int)StationNumber.CVOut][(int)StagePostion.A].sID), ref bInspDone, ref nInspResult);
                            Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult = nInspResult;
                            CountInspectResult(Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult);
                        }
                    }
                    else
                    {
                        bool bInspDone = false;
                        int nInspResult = -1;
                        if (mMac.GetUIBool("NoWaitInspResOK") || mMac.GetUIBool("NoWaitInspResNG"))
                        {
                            if (mMac.GetUIBool("NoWaitInspResOK"))
                            {
                                Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult = (int)InspectResult.OK;
                                Station[(int)StationNumber.CVOut][(int)StagePostion.B].nInspectResult = (int)InspectResult.OK;
                                nCurContNGCount = 0;
                                nCurContNFCount = 0;
                            }
                            else
                            {
                                Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult = (int)InspectResult.NG;
                                Station[(int)StationNumber.CVOut][(int)StagePostion.B].nInspectResult = (int)InspectResult.NG;
                                nCurContNGCount += 2;
                                if (nCurContNGCount >= mMac.GetUIInt("ContNGNum") && mMac.GetUIBool("ContNGStop"))
                                {
                                    mMac.bFinish = true;
                                }
                            }
                            mMac.SendFlag(13, 2);
                        }
                        else
                        {
                            for (int nSlot = 0; nSlot < 2; nSlot++)
                            {
                                if (Station[(int)StationNumber.CVOut][nSlot].bHasThings)
                                {
                                    mMac.InspectDone(int.Parse(Station[(int)StationNumber.CVOut][nSlot].sID), ref bInspDone, ref nInspResult);
                                    Station[(int)StationNumber.CVOut][nSlot].nInspectResult = nInspResult;
                                    CountInspectResult(Station[(int)StationNumber.CVOut][nSlot].nInspectResult);
                                }
                            }
                        }
                    }
                    mAuto.iStep = 140;
                    break;
                // Simulated result path. In manual mode an empty CVOut slot is marked as holding a
                // piece, so the release steps have something to act on. Here NoWaitInspResNG is
                // tested before NoWaitInspResOK, the reverse of step 200. In double mode a forced
                // NG adds 2 to the NG count even if only one slot is occupied.
                case 210:
                    if (mMac.GetUIBool("SingleTrayIn"))
                    {
                        if (!bAutoRun && !Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings)
                        {
                            Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings = true;
                        }
                        if (mMac.GetUIBool("NoWaitInspResNG"))
                        {
                            Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult = (int)InspectResult.NG;
                            nCurContNGCount++;
                            if (nCurContNGCount >= mMac.GetUIInt("ContNGNum") && mMac.GetUIBool("ContNGStop"))
                            {
                                mMac.bFinish = true;
                            }
                        }
                        else if (mMac.GetUIBool("NoWaitInspResOK"))
                        {
                            Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult = (int)InspectResult.OK;
                            nCurContNGCount = 0;
                            nCurContNFCount = 0;
                        }
                        else
                        {
                            // GetSimResult supplies the value when neither NoWait switch is set,
                            // and it is counted like a real result.
                            Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult = mMac.GetSimResult();
                            CountInspectResult(Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult);
                        }
                        mMac.SendFlag(13, 1);
                    }
                    else
                    {
                        for (int nSlot = 0; nSlot < 2; nSlot++)
                        {
                            if (!bAutoRun && !Station[(int)StationNumber.CVOut][nSlot].bHasThings)
                            {
                                Station[(int)StationNumber.CVOut][nSlot].bHasThings = true;
                            }
                        }
                        if (mMac.GetUIBool("NoWaitInspResNG"))
                        {
                            for (int nSlot = 0; nSlot < 2; nSlot++)
                            {
                                if (Station[(int)StationNumber.CVOut][nSlot].bHasThings)
                                {
                                    Station[(int)StationNumber.CVOut][nSlot].nInspectResult = (int)InspectResult.NG;
                                }
                            }
                            nCurContNGCount += 2;
                            if (nCurContNGCount >= mMac.GetUIInt("ContNGNum") && mMac.GetUIBool("ContNGStop"))
                            {
                                mMac.bFinish = true;
                            }
                        }
                        else if (mMac.GetUIBool("NoWaitInspResOK"))
                        {
                            for (int nSlot = 0; nSlot < 2; nSlot++)
                            {
                                if (Station[(int)StationNumber.CVOut][nSlot].bHasThings)
                                {
                                    Station[(int)StationNumber.CVOut][nSlot].nInspectResult = (int)InspectResult.OK;
                                }
                            }
                            nCurContNGCount = 0;
                            nCurContNFCount = 0;
                        }
                        else
                        {
                            for (int nSlot = 0; nSlot < 2; nSlot++)
                            {
                                if (Station[(int)StationNumber.CVOut][nSlot].bHasThings)
                                {
                                    Station[(int)StationNumber.CVOut][nSlot].nInspectResult = mMac.GetSimResult();
                                    CountInspectResult(Station[(int)StationNumber.CVOut][nSlot].nInspectResult);
                                }
                            }
                        }
                        mMac.SendFlag(13, 2);
                    }
                    mAuto.iStep = 140;
                    break;
                // Single tray release. A good piece in slot A, or a tray-less cycle, waits
                // RotationDelayWorkTime, raised to at least 500 (200 becomes 500, 800 stays 800),
                // and then turns at 305. Any other case skips rotation and goes to 330 to wait for
                // the out conveyor.
                case 300:
                    if ((Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult == (int)InspectResult.OK) || !bHasTray)
                    {
                        int nDelayTime = mMac.GetUIInt("RotationDelayWorkTime");
                        if (nDelayTime < 500)
                        {
                            nDelayTime = 500;
                        }
                        mMac.SubAutoWait(ref mAuto, nDelayTime, 5, false);
                    }
                    else
                    {
                        mAuto.iStep = 330;
                    }
                    break;
                // Sets both rotate cylinders off to turn the piece. Increment 5 leads to the
                // settle wait at 310.
                case 305:
                    if (!mMac.SubAuto2IO(ref mAuto, "FrontRotateCylinder_On", false, "BackRotateCylinder_On", false, true, 5, false))
                    {
                        return mAuto.iError;
                    }
                    break;
                // RotationDelayTime is held to a minimum of 500 the same way, giving the turn time
                // to finish before step 320.
                case 310:
                    {
                        int nDelayTime = mMac.GetUIInt("RotationDelayTime");
                        if (nDelayTime < 500)
                        {
                            nDelayTime = 500;
                        }
                        if (!mMac.SubAutoWait(ref mAuto, nDelayTime, 10, false))
                        {
                            return mAuto.iError;
                        }
                    }
                    break;
				// Turns both rotate cylinders back on and lowers both baffles in one helper call.
				// Increment 20 skips 330 and 335 and goes to 340, because the baffles are already
				// down.
				case 320:
                    if (!mMac.SubAuto4IO(ref mAuto, "FrontRotateCylinder_On", true, "BackRotateCylinder_On", true, "Middle2CVBaffle-1-Cylinder_On", false, "Middle2CVBaffle-2-Cylinder_On", false, true, 20, false))
					{
                        return mAuto.iError;
					}
					break;
				// Used only when rotation was skipped. The flow waits for bOutCVReadyForGet and
				// then lowers the baffles at 335, which leads to 340 by increment 5.
				case 330:
                    if (bOutCVReadyForGet)
					{
						mAuto.iStep = 335;
					}
					break;
                case 335:
                    if (!mMac.SubAuto2IO(ref mAuto, "Middle2CVBaffle-1-Cylinder_On", false, "Middle2CVBaffle-2-Cylinder_On", false, true, 5, false))
                    {
                        return mAuto.iError;
                    }
                    break;
				// Takes the slot A record off CVOut, then runs the conveyor for 1000 (steps
				// 350–360). Step 370 returns to 140, which re-checks the slots.
				case 340:
					GetWorkpiece((int)StationNumber.CVOut, (int)StagePostion.A);
					mAuto.iStep =350;
					break;
				case 350:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-2-Forward", true, true, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				case 360:
                    if (!mMac.SubAutoWait(ref mAuto, 1000, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				case 370:
					mAuto.iStep = 140;
					break;
                // Double mode release starts with the same RotationDelayWorkTime wait, at least
                // 500, with no condition attached. Increment 5 leads to 405.
                case 400:
                    {
                        int nDelayTime = mMac.GetUIInt("RotationDelayWorkTime");
                        if (nDelayTime < 500)
                        {
                            nDelayTime = 500;
                        }
                        mMac.SubAutoWait(ref mAuto, nDelayTime, 5, false);
                    }
                    break;
                case 405:
                    // In double mode only the slots that hold a good piece are turned, whether the
                    // other slot holds an NG piece or none. If neither slot is good, the flow skips
                    // rotation and goes to 430.
                    if (Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult == (int)InspectResult.OK && Station[(int)StationNumber.CVOut][(int)StagePostion.B].bHasThings && Station[(int)StationNumber.CVOut][(int)StagePostion.B].nInspectResult == (int)InspectResult.OK)
                    {
                        if (!mMac.SubAuto2IO(ref mAuto, "FrontRotateCylinder_On", false, "BackRotateCylinder_On", false, true, 5, false))
                        {
                            return mAuto.iError;
                        }
                    }
                    else if (Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult == (int)InspectResult.OK)
                    {
                        if (!mMac.SubAutoIO(ref mAuto, "FrontRotateCylinder_On", false, true, 5, false))
                        {
                            return mAuto.iError;
                        }
                    }
                    else if (Station[(int)StationNumber.CVOut][(int)StagePostion.B].bHasThings && Station[(int)StationNumber.CVOut][(int)StagePostion.B].nInspectResult == (int)InspectResult.OK)
                    {
                        if (!mMac.SubAutoIO(ref mAuto, "BackRotateCylinder_On", false, true, 5, false))
                        {
                            return mAuto.iError;
                        }
                    }
                    // Without a tray and with no good piece to go by, the front cylinder is turned.
                    else if (!bHasTray)
                    {
                        if (!mMac.SubAutoIO(ref mAuto, "FrontRotateCylinder_On", false, true, 5, false))
                        {
                            return mAuto.iError;
                        }
                    }
                    else
                    {
                        mAuto.iStep = 430;
                    }
                    break;
                // Settle time after the turn, at least 500. Increment 10 leads to 420.
                case 410:
                    {
                        int nDelayTime = mMac.GetUIInt("RotationDelayTime");
                        if (nDelayTime < 500)
                        {
                            nDelayTime = 500;
                        }
                        if (!mMac.SubAutoWait(ref mAuto, nDelayTime, 10, false))
                        {
                            return mAuto.iError;
                        }
                    }
                    break;
				// bMiddle2CVBaffleBackDone is set before the helper call, so it stays true across
				// retries of this step. Step 430 uses it to skip lowering the baffles a second
				// time.
				case 420:
                    bMiddle2CVBaffleBackDone = true;
                    if (!mMac.SubAuto4IO(ref mAuto, "FrontRotateCylinder_On", true, "BackRotateCylinder_On", true, "Middle2CVBaffle-1-Cylinder_On", false, "Middle2CVBaffle-2-Cylinder_On", false, true, 5, false))
					{
                        return mAuto.iError;
					}
					break;
                // If any occupied slot is not OK, the flow waits for the out conveyor at 430. If
                // every occupied slot is good, it goes directly to 435 without checking
                // bOutCVReadyForGet.
                case 425:
                    if ((Station[(int)StationNumber.CVOut][(int)StagePostion.A].bHasThings && Station[(int)StationNumber.CVOut][(int)StagePostion.A].nInspectResult != (int)InspectResult.OK)
                        || (Station[(int)StationNumber.CVOut][(int)StagePostion.B].bHasThings && Station[(int)StationNumber.CVOut][(int)StagePostion.B].nInspectResult != (int)InspectResult.OK))
                    {
                        mAuto.iStep = 430;
                    }
                    else
                    {
                        mAuto.iStep = 435;
                    }
                    break;
				// Waits for bOutCVReadyForGet. If step 420 already lowered the baffles, the flow
				// continues to 435. Otherwise, when coming from 405 with no good piece, it lowers
				// them here, and increment 5 also leads to 435.
				case 430:
                    if (bOutCVReadyForGet)
					{
                        if (bMiddle2CVBaffleBackDone)
                        {
                            mAuto.iStep = 435;
                        }
                        else if(!mMac.SubAuto2IO(ref mAuto, "Middle2CVBaffle-1-Cylinder_On", false, "Middle2CVBaffle-2-Cylinder_On", false, true, 5, false))
                        {
                            return mAuto.iError;
                        }
					}
					break;
				// Clears the baffle flag for the next cycle and takes both CVOut slot records.
				// Step 440 only passes on to 450.
				case 435:
                    bMiddle2CVBaffleBackDone = false;
					GetWorkpiece((int)StationNumber.CVOut, (int)StagePostion.A);
					GetWorkpiece((int)StationNumber.CVOut, (int)StagePostion.B);
					mAuto.iStep=440;
					break;
				case 440:
					mAuto.iStep=450;
					break;
				// Runs OutCV-2-Forward and waits 2000, twice the single tray wait. Step 470
				// returns to 140, which ends the cycle once both CVOut slots read empty.
				case 450:
                    if (!mMac.SubAutoIO(ref mAuto, "OutCV-2-Forward", true, true, 10, false))
					{
                        return mAuto.iError;
					}
					break;
				case 460:
                    if (!mMac.SubAutoWait(ref mAuto, 2000, 10, false))
					{
                        return mAuto.iError;
					}
					break;
                case 470:
                    mAuto.iStep = 140;
                    break;
			}
			return -1;
		}
	}	
}
