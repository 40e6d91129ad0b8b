using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace telveLor.Tests
{
    /// <summary>
    /// The manual material routines and the manual nozzle adjustment, run by the
    /// Th_TestRun runner one step per pass, started and stopped by their buttons.
    /// </summary>
    public class ManualRoutineTests
    {
        // Taught positions in telveLor.ini: holder 0, exchange 1000; Z Insp 10, Return 20, Get 100, Put 90.

        /// <summary>
        /// Homed pose, or (swapped) Scan_1 at the exchange and Scan_2 at the holder with the Z roles
        /// swapped; back vacuum outputs off (true) and front ones on (true), so that the routines
        /// are seen to drive them.
        /// </summary>
        static void Pose(Rig rig, bool bSwapped, bool bPark = true)
        {
            if (bPark) rig.Park();
            lock (rig.Mac.SyncRoot)
            {
                rig.Mac.Coordinates["Scan_1"] = bSwapped ? 1000 : 0;
                rig.Mac.Coordinates["Scan_2"] = bSwapped ? 0 : 1000;
                foreach (string sZ in new[] { "BackPP_Z1", "FrontPP_Z1" }) rig.Mac.Coordinates[sZ] = bSwapped ? 20 : 10;
                foreach (string sZ in new[] { "BackPP_Z2", "FrontPP_Z2" }) rig.Mac.Coordinates[sZ] = bSwapped ? 10 : 20;
            }
            for (int n = 1; n <= 2; n++)
            {
                for (int m = 1; m <= 9; m++) rig.Mac.SetIOStatus("Scan-" + n + "-Back-Nozzle-" + m + "-Vacuum_On", true);
                for (int m = 1; m <= 2; m++) rig.Mac.SetIOStatus("Scan-" + n + "-Front-" + m + "-Vacuum_On", true);
            }
        }

        /// <summary>Every axis coordinate and output value the plant has been through, as "name=value".</summary>
        static HashSet<string> Trace(Rig rig)
        {
            HashSet<string> seen = new HashSet<string>();
            rig.Mac.Changed += () =>
            {
                lock (rig.Mac.SyncRoot)
                {
                    foreach (KeyValuePair<string, double> kv in rig.Mac.Coordinates) seen.Add(kv.Key + "=" + kv.Value);
                    foreach (KeyValuePair<string, bool> kv in rig.Mac.Outputs) seen.Add(kv.Key + "=" + kv.Value);
                }
            };
            return seen;
        }

        /// <summary>The plant stalls the first move that a worker thread commands, until released.</summary>
        sealed class Stall : IDisposable
        {
            readonly Rig rig;
            readonly int nUiThread = Thread.CurrentThread.ManagedThreadId;
            readonly ManualResetEvent evtGo = new ManualResetEvent(false);
            public volatile bool bHeld;

            public Stall(Rig r)
            {
                rig = r;
                rig.Mac.Changed += Hold;
            }

            void Hold()
            {
                if (Thread.CurrentThread.ManagedThreadId == nUiThread || bHeld) return;
                bHeld = true;
                evtGo.WaitOne();
            }

            public void Dispose()
            {
                rig.Mac.Changed -= Hold;
                evtGo.Set();
            }
        }

        static string Now(Rig rig, string sName)
        {
            lock (rig.Mac.SyncRoot)
            {
                bool b;
                return sName + "=" + (rig.Mac.Outputs.TryGetValue(sName, out b) ? b.ToString() : rig.Mac.GetMotionCoordiance(sName).ToString());
            }
        }

        static List<string> Steps(Rig rig, string sRoutine)
        {
            lock (rig.Mac.SyncRoot)
            {
                return rig.Mac.Logs.Where(s => s.StartsWith(sRoutine + ", Step = ")).Select(s => s.Substring(sRoutine.Length + 9)).ToList();
            }
        }

        static bool HasAlarm(Rig rig, int nFrom, string sText)
        {
            lock (rig.Mac.SyncRoot) { return rig.Mac.Alarms.Skip(nFrom).Any(s => s.Contains(sText)); }
        }

        /// <summary>The click is refused with the alarm and starts no routine.</summary>
        static void Refused(Rig rig, string sButton, string sFlag, string sAlarm)
        {
            int n;
            lock (rig.Mac.SyncRoot) { n = rig.Mac.Alarms.Count; }
            rig.Click(sButton);
            Assert.True(HasAlarm(rig, n, sAlarm), sButton + ": " + sAlarm);
            Assert.False((bool)rig.Field(sFlag), sButton);
        }

        [Theory]
        [InlineData("btn_manualthingstoscan1back", "bThingsToScan1BackStageRun", "ThingsToScan1BackStageRun", true,
            "Scan_1=0 BackPP_Z1=100 Scan-1-Back-Nozzle-1-Vacuum_On=False",
            "Scan_1=0 Scan_2=1000 BackPP_Z1=10 FrontPP_Z1=10 BackPP_Z2=20 FrontPP_Z2=20 Scan-1-Back-Nozzle-9-Vacuum_On=False Scan-2-Back-Nozzle-1-Vacuum_On=True")]
        [InlineData("btn_manualthingstoscan2back", "bThingsToScan2BackStageRun", "ThingsToScan2BackStageRun", false,
            "BackPP_Z2=100",
            "Scan_1=1000 Scan_2=0 BackPP_Z2=10 FrontPP_Z2=10 BackPP_Z1=20 FrontPP_Z1=20 Scan-2-Back-Nozzle-9-Vacuum_On=False Scan-1-Back-Nozzle-1-Vacuum_On=True")]
        [InlineData("btn_manualthingstoscan1front", "bThingsToScan1FrontStageRun", "ThingsToScan1FrontStageRun", false,
            "Scan_2=0 BackPP_Z2=100 Scan-2-Back-Nozzle-1-Vacuum_On=False BackPP_Z2=90 FrontPP_Z1=-80",
            "Scan_1=0 Scan_2=1000 BackPP_Z1=10 FrontPP_Z1=10 BackPP_Z2=20 FrontPP_Z2=20 Scan-2-Back-Nozzle-9-Vacuum_On=True Scan-1-Front-1-Vacuum_On=False Scan-2-Front-1-Vacuum_On=True")]
        [InlineData("btn_manualthingstoscan2front", "bThingsToScan2FrontStageRun", "ThingsToScan2FrontStageRun", true,
            "Scan_1=0 BackPP_Z1=100 Scan-1-Back-Nozzle-1-Vacuum_On=False BackPP_Z1=90 FrontPP_Z2=-80",
            "Scan_1=1000 Scan_2=0 BackPP_Z2=10 FrontPP_Z2=10 BackPP_Z1=20 FrontPP_Z1=20 Scan-1-Back-Nozzle-9-Vacuum_On=True Scan-2-Front-2-Vacuum_On=False Scan-1-Front-1-Vacuum_On=True")]
        [InlineData("btn_manualadjustscan1nozzle", "bManualAdjustNozzleScan1Run", "ManualAdjustScan1NozzelRun", false,
            "BackPP_Z1=80",
            "Scan_1=0 Scan_2=1000 BackPP_Z1=80 FrontPP_Z1=10 BackPP_Z2=20 FrontPP_Z2=20 Scan-1-Back-Nozzle-1-Vacuum_On=True")]
        [InlineData("btn_manualadjustscan2nozzle", "bManualAdjustNozzleScan2Run", "ManualAdjustScan2NozzelRun", true,
            "Scan_1=0 Scan_2=1000 BackPP_Z2=80",
            "Scan_1=1000 Scan_2=0 BackPP_Z2=80 BackPP_Z1=10 FrontPP_Z1=10 FrontPP_Z2=20 Scan-2-Back-Nozzle-1-Vacuum_On=True")]
        public void RoutineRunsFromItsButtonToItsEndAndItsStopButtonEndsIt(string sButton, string sFlag, string sRoutine, bool bSwapped, string sSeen, string sEnd)
        {
            using (Rig rig = new Rig())
            {
                Pose(rig, bSwapped);
                HashSet<string> seen = Trace(rig);

                rig.Click(sButton);
                // At 9999 the run flag is cleared, then the button colour (through the UI thread).
                Assert.True(rig.WaitFor(() => Steps(rig, sRoutine).Contains("9999") && !(bool)rig.Field(sFlag)
                    && rig.Find<Button>(sButton).BackColor == Color.Transparent));
                List<string> steps = Steps(rig, sRoutine);
                Assert.Equal("5000", steps[0]);
                Assert.Contains("20", steps);
                lock (rig.Mac.SyncRoot) { Assert.Empty(rig.Mac.Alarms); }
                foreach (string s in sSeen.Split(' ')) Assert.Contains(s, seen);
                foreach (string s in sEnd.Split(' ')) Assert.Equal(s, Now(rig, s.Substring(0, s.IndexOf('='))));

                // Started again from the start pose, it is held in its first move (the plant stalls) and stopped.
                Pose(rig, bSwapped, false);
                int nHeldAt;
                using (Stall stall = new Stall(rig))
                {
                    rig.Click(sButton);
                    Assert.True(rig.WaitFor(() => stall.bHeld));
                    Assert.Equal(Color.Lime, rig.Find<Button>(sButton).BackColor);
                    rig.Click(sButton.Replace("nozzle", "nozzlestop").Replace("back", "backstop").Replace("front", "frontstop"));
                    nHeldAt = Steps(rig, sRoutine).Count;
                }
                Assert.False((bool)rig.Field(sFlag));
                Assert.Equal(Color.Transparent, rig.Find<Button>(sButton).BackColor);

                // The held move completes and the routine goes no further, while another routine now runs to its end.
                string sOther = sButton == "btn_manualadjustscan1nozzle" ? "ManualAdjustScan2NozzelRun" : "ManualAdjustScan1NozzelRun";
                rig.Click(sOther == "ManualAdjustScan1NozzelRun" ? "btn_manualadjustscan1nozzle" : "btn_manualadjustscan2nozzle");
                Assert.True(rig.WaitFor(() => Steps(rig, sOther).Contains("9999")));
                Assert.Equal(nHeldAt + 1, Steps(rig, sRoutine).Count);
                Assert.False((bool)rig.Field(sFlag));
                Assert.Equal(Color.Transparent, rig.Find<Button>(sButton).BackColor);
            }
        }

        [Fact]
        public void ButtonsRefuseWithTheirAlarmsWhileTheGatesAreClosed()
        {
            using (Rig rig = new Rig())
            {
                Pose(rig, false);

                rig.Mac.bHomeStatus = false;
                Refused(rig, "btn_manualthingstoscan1back", "bThingsToScan1BackStageRun", "全原點未執行");
                rig.Mac.bHomeStatus = true;

                rig.Mac.bSuspend = true;
                Refused(rig, "btn_manualthingstoscan2back", "bThingsToScan2BackStageRun", "系統暫停中");
                rig.Mac.bSuspend = false;

                rig.Input("MiddleCV-TrayAt", true);
                Refused(rig, "btn_manualthingstoscan1front", "bThingsToScan1FrontStageRun", "中轉輸送帶(內)上有東西");
                rig.Input("MiddleCV-TrayAt", false);

                // While a routine is running (held in its first move) the others are refused.
                using (Stall stall = new Stall(rig))
                {
                    rig.Click("btn_manualadjustscan1nozzle");
                    Assert.True(rig.WaitFor(() => stall.bHeld));
                    Refused(rig, "btn_manualthingstoscan2front", "bThingsToScan2FrontStageRun", "手動吸嘴調整流程正在執行中");
                    Refused(rig, "btn_manualadjustscan2nozzle", "bManualAdjustNozzleScan2Run", "手動吸嘴調整流程正在執行中");
                }
                Assert.True(rig.WaitFor(() => Steps(rig, "ManualAdjustScan1NozzelRun").Contains("9999") && !(bool)rig.Field("bManualAdjustNozzleScan1Run")));
                Pose(rig, false, false);

                using (Stall stall = new Stall(rig))
                {
                    rig.Click("btn_manualthingstoscan2back");
                    Assert.True(rig.WaitFor(() => stall.bHeld));
                    Refused(rig, "btn_manualadjustscan2nozzle", "bManualAdjustNozzleScan2Run", "進料流程正在執行中");
                    Refused(rig, "btn_manualthingstoscan1back", "bThingsToScan1BackStageRun", "進料流程正在執行中");
                }
                Assert.True(rig.WaitFor(() => Steps(rig, "ThingsToScan2BackStageRun").Contains("9999") && !(bool)rig.Field("bThingsToScan2BackStageRun")));

                // A single step of a station is pending (held in its first move).
                using (Stall stall = new Stall(rig))
                {
                    rig.Click("SingleStep_Holder_InStep");
                    Assert.True(rig.WaitFor(() => stall.bHeld));
                    Refused(rig, "btn_manualthingstoscan1back", "bThingsToScan1BackStageRun", "Holder_InStep" + rig.Mac.GetString("StepIsRunning"));
                    rig.Click("SingleStep_Holder_InStepStop");
                }

                // Auto run is on (the host holds the sequence so the flows do not move meanwhile);
                // last, as the flow thread ends every flow once the run drops.
                rig.Mac.bEnterSequence = false;
                rig.Mac.bAutoRun = true;
                Refused(rig, "btn_manualadjustscan1nozzle", "bManualAdjustNozzleScan1Run", rig.Mac.GetString("AutoRunningCanNotSingleStep"));
                rig.Mac.bAutoRun = false;
                rig.Mac.bEnterSequence = true;
            }
        }

        [Fact]
        public void FailedVacuumCheckRaisesAlarmAndEmergencyAndTheRunnerClearsTheRoutine()
        {
            using (Rig rig = new Rig())
            {
                Pose(rig, false);
                // Nozzle 5 of Scan#1 back does not hold: its vacuum check stays off.
                rig.Mac.Changed += () => rig.Input("Scan-1-Back-Nozzle-5-VacuumCheck", false);

                rig.Click("btn_manualthingstoscan1back");
                Assert.True(rig.WaitFor(() => rig.Mac.bEMGStatue && !(bool)rig.Field("bThingsToScan1BackStageRun")));
                Assert.True(HasAlarm(rig, 0, "背檢Scan#1 PP真空異常"));
                Assert.True(rig.WaitFor(() => rig.Find<Button>("btn_manualthingstoscan1back").BackColor == Color.Transparent));
                List<string> steps = Steps(rig, "ThingsToScan1BackStageRun");
                Assert.Equal("60", steps.Last());
                Assert.Equal("Scan-1-Back-Nozzle-5-Vacuum_On=False", Now(rig, "Scan-1-Back-Nozzle-5-Vacuum_On"));
                // The PP is not raised with a part that may be unheld.
                Assert.Equal(100, rig.Mac.GetMotionCoordiance("BackPP_Z1"));
            }
        }
    }
}
