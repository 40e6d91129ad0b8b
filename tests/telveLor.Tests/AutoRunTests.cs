using System;
using System.Collections.Generic;
using System.Linq;
using CPC;
using Xunit;

namespace telveLor.Tests
{
    /// <summary>The host starts the automatic run (AutoRunReset, AutoRun); the tests play the host and the plant.</summary>
    public class AutoRunTests
    {
        static AutoRunData[] Flows(Rig rig)
        {
            return (AutoRunData[])rig.Field("mAutoRun");
        }

        /// <summary>
        /// The plant: the holders follow their valves (up: to the top, or with a tray to its
        /// place; down: one pitch with a tray under the out-holder's top, otherwise to the bottom),
        /// the out-holder cylinder's Off sensor follows its valve, and the one tray goes from the
        /// in-holder to the scan (a back Z at its get position over the raised holder), to the
        /// second middle conveyor (first belt on), to the out-holder (second belt on, baffles down)
        /// and into the out buffer (cylinder On).
        /// </summary>
        sealed class Plant
        {
            readonly Rig rig;
            public string sTray = "";
            /// <summary>Where the tray has been, in order; and whether both SG outputs were seen on.</summary>
            public string sPath = "";
            public bool bSGOn;

            public Plant(Rig r, bool bTray)
            {
                rig = r;
                sTray = bTray ? "InHolder" : "";
                rig.Mac.Changed += Follow;
                Follow();
            }

            bool In(string s) { return rig.Mac.GetInIO(s); }
            bool Out(string s) { return rig.Mac.GetOutIO(s); }
            void Set(string s, bool b) { rig.Mac.Inputs[s] = b; }
            readonly Dictionary<string, bool> was = new Dictionary<string, bool>();
            bool Was(string s) { bool b; return was.TryGetValue(s, out b) && b; }
            void Was(string s, bool b) { was[s] = b; }

            void Follow()
            {
                lock (rig.Mac.SyncRoot)
                {
                    if (sTray == "InHolder" && In("InHolder-HasTrayPos-Sensor")
                        && new[] { "BackPP_Z1", "BackPP_Z2" }.Any(z => rig.Mac.GetMotionCoordiance(z) == rig.Mac.GetMechanism(z + "_GetPos"))) sTray = "Scan";
                    if (sTray == "Scan" && Out("OutCV-1-Forward")) sTray = "Middle2";
                    if (sTray == "Middle2" && Out("OutCV-2-Forward") && !Out("Middle2CVBaffle-1-Cylinder_On")) sTray = "OutHolder";
                    if (sTray == "OutHolder" && Out("OutHolder-Cylinder_On")) sTray = "OutBuffer";
                    if (!sPath.EndsWith(sTray)) sPath += ">" + sTray;
                    bSGOn |= Out("SG_1") && Out("SG_2");
                    foreach (string sHolder in new[] { "InHolder", "OutHolder" })
                    {
                        bool bTray = sTray == sHolder;
                        bool bUp = Out(sHolder + "Z-Up"), bDown = Out(sHolder + "Z-Down");
                        if (bUp && !Was(sHolder + "Z-Up"))
                        {
                            Set(sHolder + "-UpPos-Sensor", !bTray || sHolder == "InHolder");
                            Set(sHolder + "-HomePos-Sensor", true);
                            Set(sHolder + "-LowPos-Sensor", false);
                        }
                        if (bDown && !Was(sHolder + "Z-Down"))
                        {
                            if (!(bTray && sHolder == "OutHolder" && In("OutHolder-UpPos-Sensor")))
                            {
                                Set(sHolder + "-HomePos-Sensor", false);
                                Set(sHolder + "-LowPos-Sensor", true);
                            }
                            Set(sHolder + "-UpPos-Sensor", false);
                        }
                        Was(sHolder + "Z-Up", bUp);
                        Was(sHolder + "Z-Down", bDown);
                        Set(sHolder + "-HasTray-1", bTray);
                        Set(sHolder + "-HasTrayPos-Sensor", bTray && (sHolder == "OutHolder" || !In("InHolder-LowPos-Sensor")));
                    }
                    Set("Middle2CV-TrayAt-1", sTray == "Middle2");
                    Set("OutBuffer-HasTray-1", sTray == "OutBuffer");
                    Set("OutHolder-Cylinder_Off", !Out("OutHolder-Cylinder_On"));
                }
            }

            /// <summary>The host and the vision PC: each capture start is acknowledged, a full out buffer is emptied.</summary>
            public void Answer()
            {
                lock (rig.Mac.SyncRoot)
                {
                    foreach (string s in rig.Mac.SentFlags.Where(f => f.StartsWith("0,") || f.StartsWith("1,"))) rig.Mac.Flags.Add(s);
                    if (rig.Mac.SentFlags.Contains((int)FLAGS.C_OutHolder_Refill_Tray + ",2") && sTray == "OutBuffer")
                    {
                        sTray = "Out";
                        sPath += ">Out";
                        rig.Mac.Flags.Add((int)FLAGS.P_OutHolder_Refill_Tray + ",0");
                    }
                }
                Follow();
            }
        }

        static void Start(Rig rig)
        {
            rig.Form.AutoRunReset();
            rig.Form.AutoRun();
        }

        /// <summary>
        /// The end-of-run block has gone through: the lights, which only it switches off, are off,
        /// and every vacuum output is as its last output step, AllVaccumOff, leaves it (front off,
        /// each back nozzle on).
        /// </summary>
        static bool Ended(Rig rig)
        {
            lock (rig.Mac.SyncRoot)
            {
                return !rig.Mac.Lights["0,0"] && !rig.Mac.Lights["1,0"]
                    && new[] { 1, 2 }.All(s => new[] { 1, 2 }.All(n => !rig.Mac.GetOutIO("Scan-" + s + "-Front-" + n + "-Vacuum_On"))
                        && Enumerable.Range(1, 9).All(n => rig.Mac.GetOutIO("Scan-" + s + "-Back-Nozzle-" + n + "-Vacuum_On")));
            }
        }

        static string Steps(Rig rig)
        {
            return string.Join(" | ", Flows(rig).Select(f => f.sLog + "=" + f.iStep + (f.bStop ? " stop" : "") + (f.bSetStop ? " setstop" : "")));
        }

        static readonly string[] Holders = { "InHolderZ-Up", "InHolderZ-Down", "OutHolderZ-Up", "OutHolderZ-Down" };
        static readonly string[] Belts = { "OutCV-1-Forward", "OutCV-2-Forward", "OutCV-3-Forward" };
        static readonly string[] HeldOn = { "InHolderZ-Up", "OutHolderZ-Up", "OutCV-2-Forward", "OutCV-3-Forward" };

        /// <summary>
        /// A run with one tray in the in-holder and no plant: it holds with both holders rising
        /// (waiting for their sensors), the second middle and the out conveyors running, the
        /// first middle conveyor stopped and the scan waiting for the in-holder (step 300).
        /// </summary>
        static void StartHeld(Rig rig)
        {
            rig.Park();
            rig.Input("InHolder-HasTray-1", true);
            rig.Input("OutHolder-Cylinder_Off", true);
            rig.Mac.bHasThings = true;
            Start(rig);
            Assert.True(rig.WaitFor(() => HeldOn.All(rig.Mac.GetOutIO) && Flows(rig)[1].iStep == 300), Steps(rig));
        }

        [Fact]
        public void AutoRunRefusesWhenNotHomed()
        {
            using (Rig rig = new Rig())
            {
                Start(rig);
                Assert.True(rig.Has(rig.Mac.Alarms, "Homing is not done"));
                Assert.False(rig.Mac.bAutoRun);
                Assert.False(rig.Has(rig.Mac.Logs, "Start AutoRun"));
                Assert.False(rig.Mac.Lights.ContainsKey("0,0"));
            }
        }

        [Theory]
        [InlineData("True")]
        [InlineData("False")]
        public void DryRunCyclesAndFinishesByItself(string sSingleTrayIn)
        {
            using (Rig rig = new Rig())
            {
                lock (rig.Mac.SyncRoot) rig.Mac.Settings["SingleTrayIn"] = sSingleTrayIn;
                rig.Park();
                new Plant(rig, false);
                Start(rig);
                Assert.True(rig.Mac.bAutoRun);
                Assert.Equal(new[] { 100100, 200100 }, new[] { rig.Mac.SGStartPosition[0, 0], rig.Mac.SGStartPosition[0, 1] });
                Assert.Equal(new[] { 100100, 200100 }, new[] { rig.Mac.SGStartPosition[1, 0], rig.Mac.SGStartPosition[1, 1] });
                Assert.True(rig.Mac.Lights["0,0"] && rig.Mac.Lights["1,0"]);

                Assert.True(rig.WaitFor(() => Ended(rig), 30000), Steps(rig));
                Assert.True(rig.Has(rig.Mac.Alarms, "Auto run ended"));
                lock (rig.Mac.SyncRoot)
                {
                    // Holder_In went round NoTrayRunTimes (3) times, the scan did both halves, CV_Middle sent its
                    // no-tray flag, and CV_Middle2 passed each of the 3 cycles on.
                    Assert.Equal(3, rig.Mac.Logs.Count(l => l == "Holder_InStep Step = 110"));
                    Assert.True(rig.Mac.SentStrings.Count(l => l.StartsWith("12:")) >= 2);
                    Assert.Contains(sSingleTrayIn == "True" ? "13,1" : "13,2", rig.Mac.SentFlags);
                    Assert.Contains("Total Out Count = 3", rig.Mac.Logs);
                }
                Assert.False(rig.Mac.Lights["0,0"] || rig.Mac.Lights["1,0"]);
                Assert.False(rig.Mac.GetOutIO("Scan-1-Front-1-Vacuum_On") || rig.Mac.GetOutIO("Scan-2-Front-2-Vacuum_On"));
                Assert.True(rig.Mac.GetOutIO("Scan-1-Back-Nozzle-1-Vacuum_On") && rig.Mac.GetOutIO("Scan-2-Back-Nozzle-9-Vacuum_On"));
                Assert.False(Belts.Any(rig.Mac.GetOutIO));
                Assert.All(Flows(rig), f => Assert.Equal(0, f.iStep));
            }
        }

        [Fact]
        public void OneTrayGoesFromTheInHolderToTheOutBuffer()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                Plant plant = new Plant(rig, true);
                rig.Mac.bHasThings = true;
                rig.Mac.bProcess = true;
                rig.Mac.InspectResults[1] = 0;
                Start(rig);
                Assert.True(rig.WaitFor(() => { plant.Answer(); return Ended(rig); }, 30000), plant.sTray + " " + Steps(rig));
                Assert.Equal(">InHolder>Scan>Middle2>OutHolder>OutBuffer>Out", plant.sPath);
                lock (rig.Mac.SyncRoot)
                {
                    // The tray is workpiece 1; both captures of it were started and acknowledged with the next id, 2.
                    Assert.Contains("1,2", rig.Mac.SentFlags);
                    Assert.Contains("0,2", rig.Mac.SentFlags);
                    Assert.Equal(2, rig.Mac.Logs.Count(l => l == "ScanStep: PPC回復StartLive完成"));
                    Assert.Contains((int)FLAGS.C_OutHolder_Refill_Tray + ",2", rig.Mac.SentFlags);
                    Assert.Contains("Total Out Count = 1", rig.Mac.Logs);
                    Assert.Contains("Warning: Auto run ended", rig.Mac.Alarms);
                }
                Assert.True(plant.bSGOn);
                Assert.False(rig.Mac.GetOutIO("SG_1") || rig.Mac.GetOutIO("SG_2"));
            }
        }

        [Fact]
        public void AutoRunStopSendsEveryFlowBackToStepZero()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                new Plant(rig, false);
                Start(rig);
                Assert.True(rig.WaitFor(() => rig.Has(rig.Mac.SentStrings, "12:")), Steps(rig));
                // The host's one stop comes while a pass is under way.
                rig.InsidePass(rig.Form.AutoRunStop);
                Assert.False(rig.Mac.bAutoRun);
                rig.WaitFor(() => false, 300);
                Assert.All(Flows(rig), f => Assert.True(f.iStep == 0 && !f.bStop && !f.bSetStop, Steps(rig)));
                Func<string> Seen = () => { lock (rig.Mac.SyncRoot) return string.Join(";", rig.Mac.SentFlags.Concat(rig.Mac.SentStrings).Concat(rig.Mac.Coordinates.Select(c => c.Key + "=" + c.Value))); };
                string sSeen = Seen();
                rig.WaitFor(() => false, 1000);
                Assert.Equal(sSeen, Seen());
                Assert.All(Flows(rig), f => Assert.Equal(0, f.iStep));
            }
        }

        [Fact]
        public void EmergencyStopsAxesHoldersAndConveyorsAndClearsHoming()
        {
            using (Rig rig = new Rig())
            {
                StartHeld(rig);
                rig.Mac.bEMGStatue = true;
                Assert.True(rig.WaitFor(() => rig.Has(rig.Mac.Logs, "AllAxisStop")));
                Assert.True(rig.WaitFor(() => !Holders.Concat(Belts).Any(rig.Mac.GetOutIO)));
                Assert.False(rig.Mac.bAutoRun);
                Assert.False(rig.Mac.bHomeStatus);
                Assert.True(rig.Has(rig.Mac.Logs, "---- EMO ----"));
                Assert.All(Flows(rig), f => Assert.Equal(0, f.iStep));
            }
        }

        [Fact]
        public void StopButtonsOnlyWarnDuringAutoRun()
        {
            using (Rig rig = new Rig())
            {
                StartHeld(rig);
                string sInfo = rig.Find<System.Windows.Forms.Label>("lb_ManualANAInfo").Text;
                lock (rig.Mac.SyncRoot) rig.Mac.Logs.Clear();
                foreach (string sStop in new[] { "SingleStep_ScanStepStop", "btn_ManualANAScanNozzleStop", "btn_manualthingstoscan1backstop" }) rig.Click(sStop);
                rig.WaitFor(() => false, 300);
                Assert.Equal(3, rig.Mac.Alarms.Count(a => a.EndsWith("Auto run is on: no single step")));
                // The scan still waits for the in-holder at 300; the nozzle adjustment's stop left its label alone.
                Assert.False(rig.Has(rig.Mac.Logs, "ScanStep Step ="), Steps(rig));
                Assert.Equal(300, Flows(rig)[1].iStep);
                Assert.Equal(sInfo, rig.Find<System.Windows.Forms.Label>("lb_ManualANAInfo").Text);
            }
        }

        [Fact]
        public void SuspendSwitchesHoldersAndConveyorsOffAndResumeGivesThemBack()
        {
            using (Rig rig = new Rig())
            {
                StartHeld(rig);
                rig.Mac.bSuspend = true;
                Assert.True(rig.WaitFor(() => rig.Has(rig.Mac.Logs, "Flow Suspend")));
                Assert.False(Holders.Concat(Belts).Any(rig.Mac.GetOutIO));

                rig.Mac.bSuspend = false;
                Assert.True(rig.WaitFor(() => rig.Has(rig.Mac.Logs, "Flow restart and reset bWait flag")));
                Assert.True(HeldOn.All(rig.Mac.GetOutIO));
                Assert.False(Holders.Concat(Belts).Except(HeldOn).Any(rig.Mac.GetOutIO));
                Assert.True(rig.Mac.bAutoRun);
            }
        }

        [Fact]
        public void AnIdleSuspendAndResumeLogsTheRestartOnce()
        {
            using (Rig rig = new Rig())
            {
                rig.Mac.bSuspend = true;
                Assert.True(rig.WaitFor(() => rig.Has(rig.Mac.Logs, "Flow Suspend")));
                rig.Mac.bSuspend = false;
                Assert.True(rig.WaitFor(() => rig.Has(rig.Mac.Logs, "Flow restart and reset bWait flag")));
                rig.WaitFor(() => false, 300);
                lock (rig.Mac.SyncRoot) Assert.Equal(1, rig.Mac.Logs.Count(l => l == "Flow restart and reset bWait flag"));
            }
        }
    }
}
