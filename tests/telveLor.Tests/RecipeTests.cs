/*
 * Drives a recipe request from a host through the form and checks what the machine is told. Each
 * test puts an MCFObject into the machine's UIObjects under SyncRoot, then pumps the UI with
 * WaitFor. On every poll, Host records the nStep the flow reports. Afterwards the tests check sent
 * flags and strings, mechanism values, text boxes, logs and alarms, and compare positions within
 * SentFlags to prove the order of requests. The cases are a Create request, a Load request that
 * waits for homing and later an auto run, and a vision PC that never answers the CAM name.
 */
using System.Collections.Generic;
using System.Drawing;
using CPC;
using Xunit;

namespace telveLor.Tests
{
    public class RecipeTests
    {
        /// <summary>
        /// Builds the "number,value" text that the Flags and SentFlags lists hold; a flag whose
        /// integer is 5 with value -1 gives "5,-1".
        /// </summary>
        static string Flag(FLAGS flag, int nValue)
        {
            return (int)flag + "," + nValue;
        }

        /// <summary>
        /// The host's side of the request: keeps each nStep the flow reports and clears its request
        /// once the flow has taken it.
        /// </summary>
        static void Host(Rig rig, MCFObject oHost, List<int> steps)
        {
            lock (rig.Mac.SyncRoot)
            {
                // A step is recorded only when it differs from the last recorded one, with 0
                // assumed before anything is recorded, so a step seen over many polls appears once
                // and a leading 0 never appears; polls of 0, 10, 10, 20, 0 give 10, 20, 0.
                if (oHost.nStep != (steps.Count > 0 ? steps[steps.Count - 1] : 0)) steps.Add(oHost.nStep);
                // Both request flags are cleared together whichever one was set, under the same
                // lock the flow uses for the lists.
                if (oHost.nStep != 0) oHost.bCreate = oHost.bLoad = false;
            }
        }

        /// <summary>The machine in its start pose, the plant and the vision PC for a short nozzle adjustment (one nozzle a scan).</summary>
        static Rig Machine()
        {
            Rig rig = new Rig();
            // Park runs before the plant starts so the axes already sit at their start positions
            // and the sensors match them.
            rig.Park();
            NozzlePlant.Play(rig);
            NozzlePlant.Vision(rig, new[] { NozzlePlant.Nozzles(10, 20, 30, 40), NozzlePlant.Nozzles(1, 2, 3, 4) }, new[] { new[] { 0 }, new[] { 0 } });
            return rig;
        }

        [Fact]
        public void CreateSendsTheCamNameShiftsTheStagesAdjustsTheNozzlesAndAsksForTheDryRun()
        {
            using (Rig rig = Machine())
            {
                // A tray width of 328 is the figure the expected InHolderX_BaseCenter and
                // GapAxis_Pos below are derived from.
                MCFObject oHost = new MCFObject { bCreate = true, sTrayName = "TrayA", fTraySizeX = 328, fTraySizeY = 400, bThingsHasPutIn = true };
                List<int> steps = new List<int>();
                lock (rig.Mac.SyncRoot)
                {
                    // Both CAM answers are queued with value -1 before the request is added, so
                    // the flow finds them when it asks; the lists change under SyncRoot because
                    // the flow threads read them.
                    rig.Mac.Flags.Add(Flag(FLAGS.P_CAMFileNameRespond, -1));
                    rig.Mac.Flags.Add(Flag(FLAGS.P_CAMFileExist, -1));
                    rig.Mac.UIObjects.Add(oHost);
                }

                // Waits up to 60000 ms for the mode-finish flag and for the request to be back at
                // step 0; Host runs on every poll, so steps are collected while waiting.
                Assert.True(rig.WaitFor(() =>
                {
                    Host(rig, oHost, steps);
                    return rig.IndexOf(rig.Mac.SentFlags, Flag(FLAGS.C_SendCAMModeFinish, 1)) >= 0 && oHost.nStep == 0;
                }, 60000));

                // SentStrings entries read "flag number:text", so this proves the tray name went
                // out with the CAM file-name flag.
                Assert.Contains((int)FLAGS.C_SendCAMFileName + ":TrayA", rig.Mac.SentStrings);
                // InHolderX_BaseCenter = 500 - (428 - 328) / 2; GapAxis_Pos = 480 - (328 - 10).
                Assert.Equal(450, rig.Mac.GetMechanism("InHolderX_BaseCenter"));
                Assert.Equal(162, rig.Mac.GetMechanism("GapAxis_Pos"));
                // The text boxes show the new values with two decimals, so the screen was
                // refreshed along with the mechanism store.
                Assert.Equal("450.00", rig.Find<System.Windows.Forms.TextBox>("InHolderX_BaseCenter").Text);
                Assert.Equal("162.00", rig.Find<System.Windows.Forms.TextBox>("GapAxis_Pos").Text);
                // Homing asked, then the whole adjustment (its suction test leaves the holder at the new centre), then the dry run.
                int nUp = rig.IndexOf(rig.Mac.SentFlags, Flag(FLAGS.C_AutoNozzleAdjustment_Up, 1));
                int nAdjust = rig.IndexOf(rig.Mac.SentFlags, "28,-1");
                int nSuction = rig.IndexOf(rig.Mac.SentFlags, "22,3");
                int nDryRun = rig.IndexOf(rig.Mac.SentFlags, Flag(FLAGS.C_AutoRunStart, 10));
                // A missing flag gives -1 and breaks the chain, because nUp is at least 0; the
                // joined SentFlags becomes the failure message.
                Assert.True(0 <= nUp && nUp < nAdjust && nAdjust < nSuction && nSuction < nDryRun, string.Join(" ", rig.Mac.SentFlags));
                Assert.True(rig.IndexOf(rig.Mac.Logs, "ANA, Step = 5000") >= 0);
                // Coordinates holds where the axis actually is, as opposed to the stored setting
                // checked earlier.
                Assert.Equal(450, rig.Mac.Coordinates["InHolderX"]);
                Assert.Contains(Flag(FLAGS.C_StopWaitTrayState, 1), rig.Mac.SentFlags);
                // The Create request passes through steps 10 and 20 and comes back to 0.
                Assert.Equal(new[] { 10, 20, 0 }, steps.ToArray());
                Assert.Empty(rig.Mac.Alarms);
            }
        }

        [Fact]
        public void LoadWaitsForHomingAdjustsTheNozzlesAndAsksForTheInspectionRun()
        {
            using (Rig rig = Machine())
            {
                // With homing off, the flow has to wait; the poll below turns it on only after the
                // homing request flag has been sent.
                rig.Mac.bHomeStatus = false;
                // There are no tray sizes and no CAM answers: the later asserts show that no CAM
                // name is sent for a Load request.
                MCFObject oHost = new MCFObject { bLoad = true, sTrayName = "TrayA", bThingsHasPutIn = true, bStartAutoRun = true };
                List<int> steps = new List<int>();
                bool bQueued = false;
                lock (rig.Mac.SyncRoot) rig.Mac.UIObjects.Add(oHost);

                Assert.True(rig.WaitFor(() =>
                {
                    Host(rig, oHost, steps);
                    // The host homes the machine when asked (it is already in its start pose), and
                    // queues its next, empty request once the inspection run is asked for.
                    if (rig.IndexOf(rig.Mac.SentFlags, Flag(FLAGS.C_AutoNozzleAdjustment_Up, 1)) >= 0) rig.Mac.bHomeStatus = true;
                    // bQueued makes sure the empty follow-up request is added once, even though
                    // this poll runs many times while nStep stays at 30.
                    if (oHost.nStep == 30 && !bQueued)
                    {
                        bQueued = true;
                        lock (rig.Mac.SyncRoot) rig.Mac.UIObjects.Add(new MCFObject());
                    }
                    // This wait ends at step 40, not at a return to 0.
                    return oHost.nStep == 40;
                }, 60000));

                int nUp = rig.IndexOf(rig.Mac.SentFlags, Flag(FLAGS.C_AutoNozzleAdjustment_Up, 1));
                int nAdjust = rig.IndexOf(rig.Mac.SentFlags, "28,-1");
                int nSuction = rig.IndexOf(rig.Mac.SentFlags, "22,3");
                int nInspect = rig.IndexOf(rig.Mac.SentFlags, Flag(FLAGS.C_AutoRunInspectStart, 1));
                Assert.True(0 <= nUp && nUp < nAdjust && nAdjust < nSuction && nSuction < nInspect, string.Join(" ", rig.Mac.SentFlags));
                // Steps 20, 30 and 40 are recorded, and no 10.
                Assert.Equal(new[] { 20, 30, 40 }, steps.ToArray());
                Assert.DoesNotContain(Flag(FLAGS.C_AutoRunStart, 10), rig.Mac.SentFlags);
                Assert.Empty(rig.Mac.SentStrings.FindAll(s => s.StartsWith((int)FLAGS.C_SendCAMFileName + ":")));
                Assert.Empty(rig.Mac.Alarms);

                // The host starts the auto run it is asked for a second time; the request stays until that run ends.
                MCFObject oFlow = (MCFObject)rig.Field("oMCFObject");
                // The inspection-start flag appearing a second time is the repeated request.
                Assert.True(rig.WaitFor(() => { lock (rig.Mac.SyncRoot) return rig.Mac.SentFlags.FindAll(s => s == Flag(FLAGS.C_AutoRunInspectStart, 1)).Count == 2; }));
                rig.Form.AutoRunReset();
                rig.Form.AutoRun();
                // A condition that is never true turns WaitFor into a 300 ms UI pump; its false
                // result is ignored.
                rig.WaitFor(() => false, 300);
                Assert.True(rig.Mac.bAutoRun);
                Assert.Equal("TrayA", oFlow.sTrayName);
                rig.Form.AutoRunStop();
                // The name changes only once the run is stopped, which shows the request was held
                // for the whole run.
                Assert.True(rig.WaitFor(() => oFlow.sTrayName != "TrayA"));
            }
        }

        [Fact]
        public void VisionPcThatDoesNotAnswerTheCamNameAlarmsResetsTheRequestAndReturnsToStepZero()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                // The handshake timeout setting is shortened to 200 so the alarm arrives within
                // the default wait.
                lock (rig.Mac.SyncRoot) rig.Mac.Settings["MCFPPCHandshakeTimeOut"] = "200";
                MCFObject oFlow = (MCFObject)rig.Field("oMCFObject");
                // Two trays in a row show that after a timeout the flow takes a fresh request.
                foreach (string sTray in new[] { "TrayB", "TrayC" })
                {
                    // The host hands each request over once.
                    MCFObject oHost = new MCFObject { bCreate = true, sTrayName = sTray, fTraySizeX = 328, fTraySizeY = 400 };
                    lock (rig.Mac.SyncRoot) rig.Mac.UIObjects.Add(oHost);
                    Assert.True(rig.WaitFor(() => rig.IndexOf(rig.Mac.SentStrings, (int)FLAGS.C_SendCAMFileName + ":" + sTray) >= 0));
                    // Because the request is removed as soon as its name is sent, a second name in
                    // SentStrings can only come from the next tray.
                    lock (rig.Mac.SyncRoot) rig.Mac.UIObjects.Remove(oHost);
                    // The flow's own copy must have bCreate cleared and an empty tray name, as
                    // well as the timeout alarm being raised.
                    Assert.True(rig.WaitFor(() => rig.IndexOf(rig.Mac.Alarms, "Abnormal: PPC Load CAM File Time Out") >= 0 && !oFlow.bCreate && oFlow.sTrayName == ""));
                    // Alarms are cleared so the next tray waits for its own alarm and not this
                    // one.
                    lock (rig.Mac.SyncRoot) rig.Mac.Alarms.Clear();
                }
                // Each request was taken once, at step 0, and none went further.
                Assert.Equal(new[] { (int)FLAGS.C_SendCAMFileName + ":TrayB", (int)FLAGS.C_SendCAMFileName + ":TrayC" }, rig.Mac.SentStrings.ToArray());
                Assert.Empty(rig.Mac.SentFlags);
                // The base centre keeps its value of 500, so no shift happened without the vision
                // PC's answer.
                Assert.Equal(500, rig.Mac.GetMechanism("InHolderX_BaseCenter"));
            }
        }
    }
}
