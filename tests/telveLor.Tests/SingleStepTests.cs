/*
 * Clicks each station's single-step button on a parked rig and checks what the plant sees. Watch
 * hooks Mac.Changed to log each change of named outputs and axes in order, Colors logs the
 * button's back colours, and Follows ties an output to the input the station waits for. A step
 * counts as finished once its button has gone Lime and then Transparent. Then the trail, form
 * fields read by reflection, and the alarms are checked. Further tests cover refused clicks, the
 * stop button, and manual single scans started from the UI or from a host parameter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CPC;
using Xunit;

namespace telveLor.Tests
{
    /// <summary>Single step of each station, manual single scan (UI and host).</summary>
    public class SingleStepTests
    {
        /// <summary>
        /// Names in this list are read as axis positions by Watch; every other name is read as an
        /// output.
        /// </summary>
        static readonly string[] Axes = { "InHolderX", "Scan_1", "Scan_2", "BackPP_Z1", "BackPP_Z2", "FrontPP_Z1", "FrontPP_Z2", "BackCCDZ", "FrontCCDZ", "GapAxis" };

        /// <summary>Records each change of the watched outputs and axes as "name=value", in the order the plant sees them.</summary>
        static List<string> Watch(Rig rig, params string[] asNames)
        {
            List<string> trail = new List<string>();
            Dictionary<string, string> last = new Dictionary<string, string>();
            Func<string, string> read = s =>
            {
                lock (rig.Mac.SyncRoot)
                {
                    // Casting to object lets the double and bool branches share one conditional
                    // expression; the value is formatted as "name=value".
                    return s + "=" + (Axes.Contains(s) ? (object)rig.Mac.GetMotionCoordiance(s) : rig.Mac.GetOutIO(s));
                }
            };
            // Starting values are stored first, so only later changes are logged and never the
            // initial state.
            foreach (string s in asNames) last[s] = read(s);
            rig.Mac.Changed += () =>
            {
                // Changed can be raised while Seen copies the list from the test thread; both
                // sides lock trail.
                lock (trail)
                {
                    foreach (string s in asNames)
                    {
                        string sNow = read(s);
                        // Only changed values are appended, so X staying at 500 across many events
                        // appears once.
                        if (sNow != last[s]) trail.Add(sNow);
                        last[s] = sNow;
                    }
                }
            };
            return trail;
        }

        static string[] Seen(List<string> trail)
        {
            // Returns a snapshot taken under the lock, so asserts see a fixed array.
            lock (trail) { return trail.ToArray(); }
        }

        /// <summary>Records the colours the button takes.</summary>
        static List<Color> Colors(Rig rig, string sButton)
        {
            List<Color> colors = new List<Color>();
            Button b = rig.Find<Button>(sButton);
            // The handler is attached before the click, so every colour change is caught; two
            // entries mean started and ended.
            b.BackColorChanged += (s, e) => colors.Add(b.BackColor);
            return colors;
        }

        /// <summary>The plant: while the output is on, the input comes on.</summary>
        static void Follows(Rig rig, string sOutput, string sInput)
        {
            // The input is only ever turned on here and is never cleared when the output goes off.
            rig.Mac.Changed += () => { if (rig.Mac.GetOutIO(sOutput)) rig.Input(sInput, true); };
        }

        static bool Sent(Rig rig, string sFlag)
        {
            lock (rig.Mac.SyncRoot) { return rig.Mac.SentFlags.Contains(sFlag); }
        }

        static AutoRunData Step(Rig rig, int n)
        {
            // Reads the form's private mAutoRun array by reflection; element n holds that
            // station's bSingle and iStep.
            return ((AutoRunData[])rig.Field("mAutoRun"))[n];
        }

        /// <summary>
        /// The expected colour sequence for a step that starts and ends.
        /// </summary>
        static readonly Color[] LimeThenTransparent = { Color.Lime, Color.Transparent };

        [Fact]
        public void HolderInStepCentresTheHolderRaisesTheTrayAndMarksItReady()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                // The tray is reported present, raising Z lights the tray-position sensor, and the
                // manual has-things box is ticked, so the step has all it waits for.
                rig.Input("InHolder-HasTray-1", true);
                Follows(rig, "InHolderZ-Up", "InHolder-HasTrayPos-Sensor");
                rig.Find<CheckBox>("cb_ManualHasThings").Checked = true;
                List<string> trail = Watch(rig, "InHolderX", "InHolderZ-Up", "InHolderZ-Down");
                List<Color> colors = Colors(rig, "SingleStep_Holder_InStep");

                rig.Click("SingleStep_Holder_InStep");

                Assert.True(rig.WaitFor(() => colors.Count == 2));
                Assert.Equal(LimeThenTransparent, colors);
                // Not at the base centre: X goes there and the holder is lowered, then raised to the tray sensor.
                Assert.Equal(new[] { "InHolderX=500", "InHolderZ-Down=True", "InHolderZ-Down=False", "InHolderZ-Up=True", "InHolderZ-Up=False" }, Seen(trail));
                // The holder is marked ready for pickup, and the station's bSingle is cleared once
                // the step ends.
                Assert.True((bool)rig.Field("bInHolderReadyForGet"));
                Assert.False(Step(rig, 0).bSingle);
                Assert.Empty(rig.Mac.Alarms);
            }
        }

        [Fact]
        public void ScanStepRunsAFullExchangeOfBothHalvesAndReturnsToIdle()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                rig.Find<CheckBox>("cb_ManualHasThings").Checked = true;
                List<string> trail = Watch(rig, "Scan_1", "Scan_2", "SG_1");
                List<Color> colors = Colors(rig, "SingleStep_ScanStep");

                rig.Click("SingleStep_ScanStep");

                Assert.True(rig.WaitFor(() => colors.Count == 2));
                Assert.Equal(LimeThenTransparent, colors);
                // Each scan axis makes one stroke in each direction, with SG_1 on between them.
                Assert.Equal(new[] { "Scan_1=1000", "Scan_2=0", "SG_1=True", "Scan_2=1000", "Scan_1=0", "SG_1=False" }, Seen(trail));
                // Exactly two strings with the "12:" prefix are sent during the step.
                lock (rig.Mac.SyncRoot) { Assert.Equal(2, rig.Mac.SentStrings.Count(s => s.StartsWith("12:"))); }
                // Vacuum handed over on both halves: the back nozzles of Scan#2 hold the new part.
                Assert.False(rig.Mac.GetOutIO("Scan-2-Back-Nozzle-1-Vacuum_On"));
                // The Scan#2 half leaves the Z2 pair inspecting and the Z1 pair returned.
                Assert.Equal(rig.Mac.GetMechanism("BackPP_Z2_InspPos"), rig.Mac.GetMotionCoordiance("BackPP_Z2"));
                Assert.Equal(rig.Mac.GetMechanism("BackPP_Z1_ReturnPos"), rig.Mac.GetMotionCoordiance("BackPP_Z1"));
                Assert.Empty(rig.Mac.Alarms);
                // The emergency-stop status stays off.
                Assert.False(rig.Mac.bEMGStatue);
            }
        }

        [Fact]
        public void MiddleConveyorStepRunsTheBeltUntilTheSecondConveyorHasTheTray()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                // Running the belt lights the second conveyor's tray sensor, which ends the step.
                Follows(rig, "OutCV-1-Forward", "Middle2CV-TrayAt-1");
                rig.Find<CheckBox>("cb_ManualHasThings").Checked = true;
                List<string> trail = Watch(rig, "OutCV-1-Forward");
                List<Color> colors = Colors(rig, "SingleStep_CV_MiddleStep");

                rig.Click("SingleStep_CV_MiddleStep");

                Assert.True(rig.WaitFor(() => colors.Count == 2));
                Assert.Equal(LimeThenTransparent, colors);
                Assert.Equal(new[] { "OutCV-1-Forward=True", "OutCV-1-Forward=False" }, Seen(trail));
                Assert.Empty(rig.Mac.Alarms);
            }
        }

        [Fact]
        public void OutHolderStepRaisesTheEmptyHolderAndLowersItOnePitch()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                // The cylinder-off input is preset; raising Z lights the up sensor, and the step
                // then lowers one pitch.
                rig.Input("OutHolder-Cylinder_Off", true);
                Follows(rig, "OutHolderZ-Up", "OutHolder-UpPos-Sensor");
                List<string> trail = Watch(rig, "OutHolderZ-Up", "OutHolderZ-Down");
                List<Color> colors = Colors(rig, "SingleStep_Holder_OutStep");

                rig.Click("SingleStep_Holder_OutStep");

                Assert.True(rig.WaitFor(() => colors.Count == 2));
                Assert.Equal(LimeThenTransparent, colors);
                Assert.Equal(new[] { "OutHolderZ-Up=True", "OutHolderZ-Up=False", "OutHolderZ-Down=True", "OutHolderZ-Down=False" }, Seen(trail));
                Assert.Empty(rig.Mac.Alarms);
            }
        }

        [Fact]
        public void OutConveyorStepRunsTheBeltUntilTheStopSensorSeesTheTray()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                Follows(rig, "OutCV-3-Forward", "OutCVStop-Sensor");
                List<string> trail = Watch(rig, "OutCV-3-Forward");
                List<Color> colors = Colors(rig, "SingleStep_CV_OutStep");

                rig.Click("SingleStep_CV_OutStep");

                Assert.True(rig.WaitFor(() => colors.Count == 2));
                Assert.Equal(LimeThenTransparent, colors);
                Assert.Equal(new[] { "OutCV-3-Forward=True", "OutCV-3-Forward=False" }, Seen(trail));
                // After the out-conveyor step the ready-for-get flag stays false.
                Assert.False((bool)rig.Field("bOutCVReadyForGet"));
                Assert.Empty(rig.Mac.Alarms);
            }
        }

        [Fact]
        public void ClicksAreRefusedWhileAStepIsPendingNotHomedOrInAutoRunAndStopEndsTheStep()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                rig.Find<CheckBox>("cb_ManualHasThings").Checked = true;
                List<Color> colors = Colors(rig, "SingleStep_CV_Middle2Step");

                // The second middle conveyor alone gets ready and then waits for a tray that never comes.
                rig.Click("SingleStep_CV_Middle2Step");
                // The step is pending at iStep 70 with its belt running, waiting for a tray that
                // no plant rule ever supplies.
                Assert.True(rig.WaitFor(() => rig.Mac.GetOutIO("OutCV-2-Forward") && Step(rig, 3).iStep == 70));
                Assert.Equal(rig.Mac.GetMechanism("GapAxis_Pos"), rig.Mac.GetMotionCoordiance("GapAxis"));

                rig.Click("SingleStep_Holder_InStep");
                // Both the UI click and the host trigger are refused while another step is
                // pending, with differently cased warnings.
                rig.Form.PPCTriggerSingleInspectStep(1);
                Assert.Equal(new[] { "WARNING: CV_Middle2StepA step is running", "Warning: CV_Middle2StepA step is running" }, rig.Mac.Alarms);
                Assert.False(Step(rig, 0).bSingle);
                Assert.False(Step(rig, 1).bSingle);

                // The stop button ends the pending step: bSingle is cleared, iStep returns to 0,
                // and the button goes back to Transparent.
                rig.Click("SingleStep_CV_Middle2StepStop");
                Assert.Equal(LimeThenTransparent, colors);
                Assert.False(Step(rig, 3).bSingle);
                Assert.Equal(0, Step(rig, 3).iStep);

                // Nothing pending now: the scan step meets its own gate, a part on the middle conveyor.
                rig.Mac.Alarms.Clear();
                // Each gate is set just before its click and undone right after, so each click is
                // refused at once and the next gate is tested alone.
                rig.Input("MiddleCV-TrayAt", true);
                rig.Click("SingleStep_ScanStep");
                rig.Input("MiddleCV-TrayAt", false);
                rig.Mac.bHomeStatus = false;
                rig.Click("SingleStep_CV_OutStep");
                rig.Mac.bHomeStatus = true;
                // Auto run is flagged on with bEnterSequence off.
                rig.Mac.bEnterSequence = false;
                rig.Mac.bAutoRun = true;
                rig.Click("SingleStep_Holder_OutStep");
                rig.Mac.bAutoRun = false;
                // One warning per refused click, in click order.
                Assert.Equal(new[] { "WARNING: 中轉輸送帶(內)上有東西，無法執行此流程。", "WARNING: 全原點未執行，無法執行此流程。", "WARNING: Auto run is on: no single step" }, rig.Mac.Alarms);
                // No station among the first six is left with bSingle set.
                Assert.Equal(-1, Enumerable.Range(0, 6).ToList().FindIndex(n => Step(rig, n).bSingle));
            }
        }

        [Fact]
        public void ManualSingleScanOfScan1MakesOneStrokeToTheExchangeAndBack()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                List<string> trail = Watch(rig, "Scan_1", "Scan_2");
                List<Color> colors = Colors(rig, "SingleStep_ScanStep");
                // Enabling manual single scan also ticks cb_NeedProcess.
                rig.Find<CheckBox>("cb_Manual_SingleScanEnable").Checked = true;
                Assert.True(rig.Find<CheckBox>("cb_NeedProcess").Checked);
                rig.Find<RadioButton>("rb_ManualSingleScan_1").Checked = true;

                rig.Click("SingleStep_ScanStep");

                Assert.True(rig.WaitFor(() => colors.Count == 2));
                Assert.Equal(LimeThenTransparent, colors);
                // Only Scan_1 moves, out to the exchange and back; Scan_2 stays still.
                Assert.Equal(new[] { "Scan_1=1000", "Scan_1=0" }, Seen(trail));
                // The capture was prepared first: CCD Z at inspection height, SG counter of Scan#1 armed.
                Assert.Equal(rig.Mac.GetMechanism("BackCCDZ_InspPos"), rig.Mac.GetMotionCoordiance("BackCCDZ"));
                // 100 is the value the SG counter of Scan#1 holds after the step.
                Assert.Equal(100, rig.Mac.SGCounter[0]);
                Assert.Empty(rig.Mac.Alarms);
            }
        }

        [Fact]
        public void HostBackManualInspectArmsTheScanStepAndScan2MakesOneStrokeAfterTheVisionPcAnswers()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                // Scan#2 at the holder, Scan#1 at the exchange, Z2 pair inspecting, Z1 pair returned.
                foreach (string sPos in new[] { "Scan_1_ExChangePos", "Scan_2_InHolderPos", "BackPP_Z2_InspPos", "FrontPP_Z2_InspPos", "BackPP_Z1_ReturnPos", "FrontPP_Z1_ReturnPos" })
                {
                    // The machine's own button handler moves an axis to the position named in
                    // AccessibleDescription, which sets up the swapped pose.
                    rig.Mac.button_Click(new Button { AccessibleDescription = sPos }, EventArgs.Empty);
                }
                rig.Find<RadioButton>("rb_ManualSingleScan_2").Checked = true;
                List<string> trail = Watch(rig, "Scan_1", "Scan_2");
                List<Color> colors = Colors(rig, "SingleStep_ScanStep");

                // The host parameter ticks both manual checkboxes and arms the scan step without a
                // click.
                rig.Form.SetParameter("Back Manual Inspect", 1);

                Assert.True(rig.Find<CheckBox>("cb_NeedProcess").Checked);
                Assert.True(rig.Find<CheckBox>("cb_Manual_SingleScanEnable").Checked);
                // Waits for "1,1" to be sent; "0,1" is never sent.
                Assert.True(rig.WaitFor(() => Sent(rig, "1,1")));
                Assert.False(Sent(rig, "0,1"));
                // Nothing moves until the vision PC answers.
                Assert.Empty(Seen(trail));
                // The vision PC's answer is queued in Flags, which lets the stroke go ahead.
                lock (rig.Mac.SyncRoot) { rig.Mac.Flags.Add("1,1"); }
                Assert.True(rig.WaitFor(() => colors.Count == 2));
                Assert.Equal(LimeThenTransparent, colors);
                // Only Scan_2 moves, once out and once back, and the SG counter of Scan#2 is set
                // to 100.
                Assert.Equal(new[] { "Scan_2=1000", "Scan_2=0" }, Seen(trail));
                Assert.Equal(100, rig.Mac.SGCounter[1]);
                Assert.Empty(rig.Mac.Alarms);
            }
        }
    }
}
