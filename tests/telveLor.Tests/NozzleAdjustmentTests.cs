/*
 * Tests for the automatic and manual nozzle adjustment against a simulated machine from Rig.
 * NozzlePlant sets up the simulated plant: it hooks handlers onto the machine's Changed event so
 * that sensors follow outputs, and it seeds the inputs, flags and vision data the run expects.
 * Each test parks the rig, calls Play (and Vision where nozzle data is needed), then clicks
 * buttons and waits on NozzlePlant.Ended. After that it checks the info label, step logs, sent
 * flags, alarms and final coordinates. Vision must come after Play, and both must come after Park.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace telveLor.Tests
{
    /// <summary>The plant, the operator and the vision PC around the automatic nozzle adjustment (call after rig.Park()).</summary>
    static class NozzlePlant
    {
        /// <summary>
        /// The holder fork's sensors follow its outputs, a test tray lies in the in-buffer and on the
        /// fork, the operator has confirmed the tray (flag 8,3) and the vision PC has nozzle data (10).
        /// </summary>
        public static void Play(Rig rig)
        {
            zMachine.zMachine mac = rig.Mac;
            // The handler runs on every machine change, which may come from the worker thread, so
            // it takes SyncRoot before touching inputs. When both Z outputs are off, the sensors
            // keep their last values.
            mac.Changed += () =>
            {
                lock (mac.SyncRoot)
                {
                    bool bDown = mac.GetOutIO("InHolderZ-Down"), bUp = mac.GetOutIO("InHolderZ-Up");
                    if (bDown || bUp)
                    {
                        mac.Inputs["InHolder-LowPos-Sensor"] = bDown;
                        // A raised fork reports both home position and tray-present; a lowered one
                        // reports only the low sensor.
                        mac.Inputs["InHolder-HomePos-Sensor"] = mac.Inputs["InHolder-HasTrayPos-Sensor"] = bUp;
                    }
                }
            };
            // These inputs and flags are set under the lock because the handler above may already
            // be running.
            lock (mac.SyncRoot)
            {
                mac.Inputs["InBuffer-HasTray-1"] = mac.Inputs["InHolder-HasTray-1"] = true;
                mac.Flags.Add("8,3");
                mac.Flags.Add("10,-1");
            }
        }

        /// <summary>
        /// cb_NeedProcess ticked; the vision PC answers flags 9 and 1 and hands the two nozzle lists in
        /// order. The nozzles hold no part, so while the gripper closes on nozzle i of scan n (the
        /// stages at the ANA base plus its current offset) and every back valve of that scan sucks,
        /// only valve valves[n][i] reads vacuum.
        /// </summary>
        public static void Vision(Rig rig, List<Point[]>[] lists, int[][] valves)
        {
            zMachine.zMachine mac = rig.Mac;
            // The checkbox is ticked before the flags and lists are queued, so the run takes the
            // vision path as soon as it reads them.
            rig.Find<CheckBox>("cb_NeedProcess").Checked = true;
            lock (mac.SyncRoot)
            {
                mac.Flags.Add("9,-1");
                mac.Flags.Add("1,-1");
                // The lists are queued in scan order: the first is read for scan 1 and the second
                // for scan 2.
                mac.UIObjects.Add(lists[0]);
                mac.UIObjects.Add(lists[1]);
            }
            mac.Changed += () =>
            {
                lock (mac.SyncRoot)
                {
                    // Vacuum is only simulated while the gripper output is on.
                    if (!mac.GetOutIO("Gripper_On")) return;
                    for (int n = 1; n <= 2; n++)
                    {
                        bool bAllSuck = true;
                        // The nozzle loop below runs for scan n only when all nine of its back
                        // Vacuum_On outputs read false.
                        for (int m = 1; m <= 9; m++) bAllSuck &= !mac.GetOutIO("Scan-" + n + "-Back-Nozzle-" + m + "-Vacuum_On");
                        for (int i = 0; bAllSuck && i < lists[n - 1].Count; i++)
                        {
                            // Only the first point of each pair (the offset) is matched, using
                            // exact equality. For example, the second test expects
                            // "Scan_1:310,520" for offset (10,20), so both bases there are 300 and
                            // 500.
                            if (mac.GetMotionCoordiance("InHolderX") != mac.GetMechanism("InHolderX_Scan_" + n + "_ANABasePos") + lists[n - 1][i][0].X ||
                                mac.GetMotionCoordiance("Scan_" + n) != mac.GetMechanism("Scan_" + n + "_ANABasePos") + lists[n - 1][i][0].Y) continue;
                            // Only the valve with index valves[n-1][i] reads true; the other eight
                            // are set false. For example, valves {2,6} light S1B3 and S1B7.
                            for (int m = 1; m <= 9; m++) mac.Inputs["Scan-" + n + "-Back-Nozzle-" + m + "-VacuumCheck"] = m - 1 == valves[n - 1][i];
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Packs each four ints into one nozzle as {offset, target}. For example,
        /// Nozzles(10,20,30,40) gives one entry {(10,20),(30,40)}. A length that is not a multiple
        /// of four throws an IndexOutOfRangeException.
        /// </summary>
        public static List<Point[]> Nozzles(params int[] nXY)
        {
            List<Point[]> list = new List<Point[]>();
            for (int i = 0; i < nXY.Length; i += 4) list.Add(new[] { new Point(nXY[i], nXY[i + 1]), new Point(nXY[i + 2], nXY[i + 3]) });
            return list;
        }

        /// <summary>The adjustment has ended: its event is reset and the button is back to Transparent.</summary>
        public static bool Ended(Rig rig, string sButton)
        {
            // WaitOne(0) polls without blocking. Both conditions must hold, so a reset event alone
            // while the button is still coloured counts as not ended.
            return !((ManualResetEvent)rig.Field("evt_AutoNozzleAdjustment")).WaitOne(0) && rig.Find<Button>(sButton).BackColor == Color.Transparent;
        }
    }

    public class NozzleAdjustmentTests
    {
        /// <summary>
        /// The prefix that every adjustment message written to lb_ManualANAInfo starts with.
        /// </summary>
        const string sInfo = "自動吸嘴流程：";

        /// <summary>
        /// Checks that the expected messages appear in seen as a subsequence, in order, matching
        /// greedily. Extra or repeated messages in between are ignored. On failure, the message
        /// names the first unmatched entry and lists everything seen.
        /// </summary>
        static void InOrder(List<string> seen, params string[] expected)
        {
            int n = 0;
            foreach (string s in seen) if (n < expected.Length && s == sInfo + expected[n]) n++;
            Assert.True(n == expected.Length, "missing " + (n < expected.Length ? expected[n] : "") + " in " + string.Join(" | ", seen));
        }

        [Fact]
        public void FullRunWithoutVisionPcAdjustsTheFixedNozzlesTestsSuctionAndEnds()
        {
            // Runs without calling Vision, so the flow works with its fixed nozzle set.
            using (Rig rig = new Rig())
            {
                rig.Park();
                NozzlePlant.Play(rig);
                List<string> infos = new List<string>(), ticked = new List<string>();
                List<double> counts = new List<double>();
                // Every text change is recorded so that transient messages and counts can be
                // checked afterwards.
                rig.Find<Label>("lb_ManualANAInfo").TextChanged += (s, e) => infos.Add(((Control)s).Text);
                rig.Find<TextBox>("tb_ANAAdjustCurNum").TextChanged += (s, e) => counts.Add(double.Parse(((Control)s).Text, CultureInfo.InvariantCulture));
                for (int i = 1; i <= 7; i++)
                {
                    // Only transitions to checked are recorded, so unticking at the end adds
                    // nothing.
                    rig.Find<CheckBox>("ANAAdjustStep_" + i).CheckedChanged += (s, e) => { if (((CheckBox)s).Checked) ticked.Add(((Control)s).Name); };
                }

                rig.Click("btn_AutoAdjustNozzle");
                // The button turns Lime as soon as the click starts the run, before the worker
                // finishes.
                Assert.Equal(Color.Lime, rig.Find<Button>("btn_AutoAdjustNozzle").BackColor);
                Assert.True(rig.WaitFor(() => NozzlePlant.Ended(rig, "btn_AutoAdjustNozzle"), 60000));

                // Step 5000 is checked in the log as the final step of the full run.
                Assert.True(rig.IndexOf(rig.Mac.Logs, "ANA, Step = 5000") >= 0);
                InOrder(infos, "確認初始Scan與PP Z軸位置", "吸嘴位置Scan流程", "吸嘴掃描流程結束", "吸嘴位置調整流程",
                        "移動Scan#1與InHolder X軸到吸嘴位置", "吸嘴調整流程結束", "彈出視窗 -> 通知使用者放入測試吸附用料片",
                        "確認Scan#2 Back對應吸嘴真空是否建立", "吸嘴吸附能力測試流程結束");
                // Four fixed nozzles on each scan, counted up and cleared at the end.
                Assert.Equal(new double[] { 0, 1, 2, 3, 4, 0, 1, 2, 3, 4, 0 }, counts.ToArray());
                // The HashSet counts distinct boxes, so a box ticked twice still counts once; all
                // seven must have been ticked.
                Assert.Equal(7, new HashSet<string>(ticked).Count);
                for (int i = 1; i <= 7; i++) Assert.False(rig.Find<CheckBox>("ANAAdjustStep_" + i).Checked);
                // Without vision data, flag 28,-1 must never go out, while 22,3 must.
                Assert.Contains("22,3", rig.Mac.SentFlags);
                Assert.DoesNotContain("28,-1", rig.Mac.SentFlags);
                Assert.Empty(rig.Mac.Alarms);
                // Back in the start pose, the holder at its centre after the suction test.
                Assert.Equal(0, rig.Mac.Coordinates["Scan_1"]);
                Assert.Equal(1000, rig.Mac.Coordinates["Scan_2"]);
                Assert.Equal(10, rig.Mac.Coordinates["BackPP_Z1"]);
                Assert.Equal(20, rig.Mac.Coordinates["BackPP_Z2"]);
                Assert.Equal(500, rig.Mac.Coordinates["InHolderX"]);
            }
        }

        [Fact]
        public void WithVisionPcEachNozzleGoesFromBasePlusItsOffsetToBasePlusItsTarget()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                NozzlePlant.Play(rig);
                // Scan 1 has two nozzles, offsets (10,20) and (-5,7) with targets (30,40) and
                // (15,-3). Scan 2 has one nozzle, (1,2) to (3,4). Their valves are 2 and 6 on scan
                // 1 and 4 on scan 2.
                NozzlePlant.Vision(rig, new[] { NozzlePlant.Nozzles(10, 20, 30, 40, -5, 7, 15, -3), NozzlePlant.Nozzles(1, 2, 3, 4) }, new[] { new[] { 2, 6 }, new[] { 4 } });
                HashSet<string> stands = new HashSet<string>();
                // Every pose of InHolderX against each scan axis is collected, so passing poses
                // are caught as well as final ones.
                rig.Mac.Changed += () =>
                {
                    lock (rig.Mac.SyncRoot)
                    {
                        foreach (string sScan in new[] { "Scan_1", "Scan_2" }) stands.Add(sScan + ":" + rig.Mac.GetMotionCoordiance("InHolderX") + "," + rig.Mac.GetMotionCoordiance(sScan));
                    }
                };

                rig.Click("btn_AutoAdjustNozzle");
                Assert.True(rig.WaitFor(() => NozzlePlant.Ended(rig, "btn_AutoAdjustNozzle"), 60000));

                Assert.Empty(rig.Mac.Alarms);
                Assert.True(rig.IndexOf(rig.Mac.Logs, "ANA, Step = 5000") >= 0);
                // Each nozzle is visited at base plus offset and at base plus target. For example,
                // 300+30 and 500+40 give 330,540.
                foreach (string s in new[] { "Scan_1:310,520", "Scan_1:330,540", "Scan_1:295,507", "Scan_1:315,497", "Scan_2:301,502", "Scan_2:303,504" })
                {
                    Assert.Contains(s, stands);
                }
                // Flag 28,-1 must be sent before flag 1,-1.
                Assert.True(rig.IndexOf(rig.Mac.SentFlags, "28,-1") < rig.IndexOf(rig.Mac.SentFlags, "1,-1"));
                // The valve found for each gripped nozzle is ticked; the others are left alone.
                Assert.True(rig.Find<CheckBox>("S1B3").Checked && rig.Find<CheckBox>("S1B7").Checked && rig.Find<CheckBox>("S2B5").Checked);
                Assert.False(rig.Find<CheckBox>("S1B1").Checked || rig.Find<CheckBox>("S2B1").Checked);
                // The gripper is released at the end of the run.
                Assert.False(rig.Mac.GetOutIO("Gripper_On") || rig.Mac.GetOutIO("GripperCylinder_On"));
            }
        }

        [Fact]
        public void EachSinglePhaseEndsByItselfAndByStepHoldsAtEachMarkUntilNextStep()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                NozzlePlant.Play(rig);
                // One nozzle per scan, using valve 0 on scan 1 and valve 1 on scan 2, which light
                // S1B1 and S2B2.
                NozzlePlant.Vision(rig, new[] { NozzlePlant.Nozzles(10, 20, 30, 40), NozzlePlant.Nozzles(1, 2, 3, 4) }, new[] { new[] { 0 }, new[] { 1 } });
                Label lbInfo = rig.Find<Label>("lb_ManualANAInfo");
                Button btnNext = rig.Find<Button>("btn_ManualANANextStep");

                // Scan alone: ends at 1160, before any adjusting.
                rig.Click("btn_ManualANAScanNozzle");
                Assert.True(rig.WaitFor(() => NozzlePlant.Ended(rig, "btn_ManualANAScanNozzle")));
                Assert.Equal(sInfo + "吸嘴掃描流程結束", lbInfo.Text);
                Assert.True(rig.IndexOf(rig.Mac.Logs, "ANA, Step = 1160") >= 0);
                Assert.Equal(-1, rig.IndexOf(rig.Mac.Logs, "ANA, Step = 2000"));

                // Adjust alone, by step: it holds at the first mark with the stages unmoved.
                rig.Find<CheckBox>("cb_ManualAdjustByStep").Checked = true;
                // Logs are cleared so that later step checks see only the adjust phase.
                lock (rig.Mac.SyncRoot) rig.Mac.Logs.Clear();
                rig.Click("btn_ManualANAAdjustNozzle");
                Assert.True(rig.WaitFor(() => btnNext.Enabled));
                // Used only as a 300 ms pause, to show that the hold does not release by itself.
                rig.WaitFor(() => false, 300);
                Assert.True(btnNext.Enabled);
                Assert.Equal(sInfo + "下一步：移動Scan#1與InHolder X軸到吸嘴位置", lbInfo.Text);
                // The stages have not moved yet, so the first hold comes before any motion.
                Assert.Equal(0, rig.Mac.GetMotionCoordiance("InHolderX"));
                int nHolds = 1;
                while (true)
                {
                    rig.Click("btn_ManualANANextStep");
                    // The Next button is disabled as soon as it is pressed, until the next hold or
                    // the end of the phase.
                    Assert.False(btnNext.Enabled);
                    Assert.True(rig.WaitFor(() => btnNext.Enabled || NozzlePlant.Ended(rig, "btn_ManualANAAdjustNozzle")));
                    if (!btnNext.Enabled) break;
                    nHolds++;
                }
                // Fourteen holds in all, counting the first one before the loop.
                Assert.Equal(14, nHolds);
                Assert.Equal(sInfo + "吸嘴調整流程結束", lbInfo.Text);
                // The adjust phase alone logs neither the scan step 1000 nor the test step 3000.
                Assert.Equal(-1, rig.IndexOf(rig.Mac.Logs, "ANA, Step = 1000"));
                Assert.Equal(-1, rig.IndexOf(rig.Mac.Logs, "ANA, Step = 3000"));
                Assert.True(rig.Find<CheckBox>("S1B1").Checked && rig.Find<CheckBox>("S2B2").Checked);
                rig.Find<CheckBox>("cb_ManualAdjustByStep").Checked = false;

                // Suction test alone: 3000 to 5000.
                lock (rig.Mac.SyncRoot) rig.Mac.Logs.Clear();
                rig.Click("btn_ManualANATestNozzle");
                Assert.True(rig.WaitFor(() => NozzlePlant.Ended(rig, "btn_ManualANATestNozzle")));
                Assert.Equal(sInfo + "吸嘴吸附能力測試流程結束", lbInfo.Text);
                Assert.Contains("22,3", rig.Mac.SentFlags);
                Assert.Equal(-1, rig.IndexOf(rig.Mac.Logs, "ANA, Step = 2000"));
                Assert.Empty(rig.Mac.Alarms);
            }
        }

        [Fact]
        public void APhasePressedAfterAStopRunsThatPhase()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                // The scan phase waits at 1050 for nozzle data that never comes. The stop comes while
                // the worker is inside a pass, which then goes on at step 0.
                rig.Click("btn_ManualANAScanNozzle");
                // No Vision call is made, so the run waits at step 1050 for nozzle data.
                Assert.True(rig.WaitFor(() => rig.IndexOf(rig.Mac.Logs, "ANA, Step = 1050") >= 0));
                lock (rig.Mac.SyncRoot) rig.Mac.Logs.Clear();
                // Rig.InsidePass makes the stop click land while the worker is inside a pass.
                rig.InsidePass(() => rig.Click("btn_ManualANAScanNozzleStop"));
                Assert.True(rig.WaitFor(() => rig.IndexOf(rig.Mac.Logs, "ANA, Step = 6000") >= 0));
                // Returns the scans to the pose the start gate checks: scan 1 at the holder and
                // scan 2 at the exchange position.
                rig.Place("Scan_1", rig.Mac.GetMechanism("Scan_1_InHolderPos"));
                rig.Place("Scan_2", rig.Mac.GetMechanism("Scan_2_ExChangePos"));
                // Play runs again because it was not called earlier in this test.
                NozzlePlant.Play(rig);
                lock (rig.Mac.SyncRoot) rig.Mac.Logs.Clear();

                rig.Click("btn_ManualANATestNozzle");
                Assert.True(rig.WaitFor(() => NozzlePlant.Ended(rig, "btn_ManualANATestNozzle")));
                Assert.Equal(sInfo + "吸嘴吸附能力測試流程結束", rig.Find<Label>("lb_ManualANAInfo").Text);
                Assert.True(rig.IndexOf(rig.Mac.Logs, "ANA, Step = 3000") >= 0);
                // The test phase enters at 3000 and never logs step 10.
                Assert.Equal(-1, rig.IndexOf(rig.Mac.Logs, "ANA, Step = 10"));
            }
        }

        [Fact]
        public void BothScansAtOneEndAndBothBackZAtTheirGetSensorsStopAsInterference()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                // This pose is checked as interference when the scan phase starts, which raises
                // the emergency state.
                rig.Place("Scan_2", rig.Mac.GetMechanism("Scan_2_InHolderPos"));
                rig.Place("BackPP_Z1", rig.Mac.GetMechanism("BackPP_Z1_GetPos"));
                rig.Place("BackPP_Z2", rig.Mac.GetMechanism("BackPP_Z2_GetPos"));
                rig.Click("btn_ManualANAScanNozzle");
                Assert.True(rig.WaitFor(() => rig.Mac.bEMGStatue));
                Assert.Equal("ERROR_RESTART: 機構干涉，請檢察機構與IO位置", rig.Mac.Alarms[0]);
            }
        }

        [Fact]
        public void StartGatesRefuseWithTheirAlarmsAndStopEndsTheRun()
        {
            using (Rig rig = new Rig())
            {
                // Without Park no homing has run, so both starts are refused. The auto button
                // raises a WARING alarm and the manual button an OK_ONLY alarm.
                rig.Click("btn_AutoAdjustNozzle");
                rig.Click("btn_ManualANATestNozzle");
                Assert.Equal(new[] { "WARING: 全原點未執行，無法執行此流程。", "OK_ONLY: 全原點未執行，無法執行此流程。" }, rig.Mac.Alarms.ToArray());

                rig.Park();
                // Each start gate is tripped on its own and then cleared, so each click adds
                // exactly one alarm.
                rig.Mac.bSuspend = true;
                rig.Click("btn_AutoAdjustNozzle");
                rig.Mac.bSuspend = false;
                rig.Input("BackPP-Z1-InspPosSensor", false);
                rig.Click("btn_AutoAdjustNozzle");
                rig.Input("BackPP-Z1-InspPosSensor", true);
                Assert.Equal(new[] { "WARING: 系統暫停中，請先解除暫停再執行此流程。", "WARING: 請確認Scan#1 PP在檢測位、Scan#2 PP在回程位。" },
                             rig.Mac.Alarms.GetRange(2, 2).ToArray());

                // Running: a second start is refused; the vision PC's nozzle data never comes, so
                // the run waits at 1050 until Stop.
                rig.Click("btn_AutoAdjustNozzle");
                // While a run is active, a second auto start and a manual scan start are each
                // refused with their own alarm.
                rig.Click("btn_AutoAdjustNozzle");
                rig.Click("btn_ManualANAScanNozzle");
                Assert.Equal(new[] { "WARING: 自動吸嘴流程正在執行中....", "OK_ONLY: 自動吸嘴流程正在執行中...." }, rig.Mac.Alarms.GetRange(4, 2).ToArray());
                Assert.True(rig.WaitFor(() => rig.IndexOf(rig.Mac.Logs, "ANA, Step = 1050") >= 0));
                rig.Click("btn_AutoAdjustNozzleStop");
                Assert.True(rig.WaitFor(() => NozzlePlant.Ended(rig, "btn_AutoAdjustNozzle")));

                // The stopped run left the scans swapped: the start refuses until they are parked.
                rig.Click("btn_AutoAdjustNozzle");
                // Exactly one new alarm is raised, and the refused start leaves the run ended.
                Assert.Equal("WARING: 請確認Scan#1是否在Holder位、Scan#2是否在交接位。", rig.Mac.Alarms[6]);
                Assert.Equal(7, rig.Mac.Alarms.Count);
                Assert.True(NozzlePlant.Ended(rig, "btn_AutoAdjustNozzle"));
            }
        }
    }
}
