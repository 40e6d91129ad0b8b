/*
 * Drives the form through its controls, by clicking named buttons and labels, setting text boxes
 * and check boxes, and in one case invoking a private click handler through reflection. Each test
 * then reads the outcome from the rig's machine: output states, axis coordinates, alarms, sent
 * strings and Adam values. Several tests first set a coordinate or a setting directly on the
 * machine to steer the form toward acceptance or refusal.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace telveLor.Tests
{
    /// <summary>Vacuum, manual IO and axis buttons with their interlocks, unloader conveyor speed.</summary>
    public class IOTests
    {
        /// <summary>
        /// Returns the current coordinate of the named axis.
        /// </summary>
        static double At(Rig rig, string sAxis)
        {
            return rig.Mac.GetMotionCoordiance(sAxis);
        }

        [Fact]
        public void VacuumOnAndOffDriveTheEnabledNozzlesOfTheChosenScanAndSide()
        {
            using (Rig rig = new Rig())
            {
                lock (rig.Mac.SyncRoot)
                {
                    // Writing "False" to a nozzle's setting disables it, and the vacuum buttons
                    // then skip that nozzle.
                    rig.Mac.Settings["Scan-2-Back-Nozzle-3-Vacuum_On"] = "False";
                    rig.Mac.Settings["Scan-1-Front-2-Vacuum_On"] = "False";
                }
                // Scan#2, back: on = false, off = true; the disabled nozzle 3 stays off.
                rig.Click("rb_Scan2");
                // button26 switches the vacuum on. On the back side "on" means writing false, so
                // the disabled nozzle 3 keeps its off value (true) while the others read false.
                rig.Click("button26");
                for (int m = 1; m <= 9; m++)
                {
                    Assert.Equal(m == 3, rig.Mac.GetOutIO("Scan-2-Back-Nozzle-" + m + "-Vacuum_On"));
                    // Only the chosen scan and side are written; the Scan#1 back outputs and the
                    // Scan#2 front outputs are never created.
                    Assert.False(rig.Mac.Outputs.ContainsKey("Scan-1-Back-Nozzle-" + m + "-Vacuum_On"));
                }
                Assert.False(rig.Mac.Outputs.ContainsKey("Scan-2-Front-1-Vacuum_On"));
                // button27 switches the vacuum off by writing true to every back nozzle, including
                // the disabled nozzle 3.
                rig.Click("button27");
                for (int m = 1; m <= 9; m++) Assert.True(rig.Mac.GetOutIO("Scan-2-Back-Nozzle-" + m + "-Vacuum_On"));

                // Scan#1, front: on = true, off = false; the disabled nozzle 2 stays off.
                rig.Click("rb_Scan1");
                rig.Click("rb_front");
                rig.Click("button26");
                Assert.True(rig.Mac.GetOutIO("Scan-1-Front-1-Vacuum_On"));
                // The front side has the opposite polarity (on = true), so the disabled nozzle 2
                // stays false.
                Assert.False(rig.Mac.GetOutIO("Scan-1-Front-2-Vacuum_On"));
                Assert.False(rig.Mac.Outputs.ContainsKey("Scan-1-Back-Nozzle-1-Vacuum_On"));
                rig.Click("button27");
                Assert.False(rig.Mac.GetOutIO("Scan-1-Front-1-Vacuum_On"));
            }
        }

        [Fact]
        public void NozzleEnableBoxTellsTheHostItsState()
        {
            using (Rig rig = new Rig())
            {
                rig.Find<CheckBox>("S2F1").Checked = true;
                rig.Find<CheckBox>("S1B7").Checked = true;
                rig.Find<CheckBox>("S1B7").Checked = false;
                // Every change, unchecking included, sends one "9999:<output name>=<state>" string
                // in the order the changes were made; S2F1 maps to Scan-2-Front-1 and S1B7 to
                // Scan-1-Back-Nozzle-7.
                Assert.Equal(new[] { "9999:Scan-2-Front-1-Vacuum_On=True", "9999:Scan-1-Back-Nozzle-7-Vacuum_On=True", "9999:Scan-1-Back-Nozzle-7-Vacuum_On=False" }, rig.Mac.SentStrings);
            }
        }

        [Fact]
        public void IOLabelTogglesItsOutputAndTheBaffleIsRefusedNearTheHolderOrigin()
        {
            using (Rig rig = new Rig())
            {
                // Each click inverts the output named by the label, so two clicks bring it back
                // off.
                rig.Click("lb_OutCV_Power");
                Assert.True(rig.Mac.GetOutIO("OutCV-Power"));
                rig.Click("lb_OutCV_Power");
                Assert.False(rig.Mac.GetOutIO("OutCV-Power"));

                // The IO page has no label for InBufferBaffle_On: a label carrying its name is clicked.
                Label lbBaffle = new Label { AccessibleDescription = "InBufferBaffle_On" };
                // The private handler takes its output name from the sender label's
                // AccessibleDescription, which is why a free-standing Label is enough here.
                MethodInfo click = typeof(telveLor).GetMethod("labelIO_Click", BindingFlags.NonPublic | BindingFlags.Instance);
                // At 449.9 the baffle is refused with an alarm, while at 450 it is allowed, so
                // this check accepts 450 itself.
                lock (rig.Mac.SyncRoot) { rig.Mac.Coordinates["InHolderX"] = 449.9; }
                click.Invoke(rig.Form, new object[] { lbBaffle, EventArgs.Empty });
                Assert.True(rig.Has(rig.Mac.Alarms, "進料Holder太靠近原點"));
                Assert.False(rig.Mac.GetOutIO("InBufferBaffle_On"));
                lock (rig.Mac.SyncRoot) { rig.Mac.Coordinates["InHolderX"] = 450; }
                click.Invoke(rig.Form, new object[] { lbBaffle, EventArgs.Empty });
                Assert.True(rig.Mac.GetOutIO("InBufferBaffle_On"));
            }
        }

        [Fact]
        public void GoToPositionButtonsMoveOnlyWhenTheInterlockAllows()
        {
            using (Rig rig = new Rig())
            {
                // In the parked pose the scans sit at opposite ends, which is the pose the
                // interlock checks below depend on.
                rig.Park();
                // Scans at opposite ends: BackPP_Z1 may go to return, leaving both back Z at return.
                rig.Click("button7");
                Assert.Equal(rig.Mac.GetMechanism("BackPP_Z1_ReturnPos"), At(rig, "BackPP_Z1"));

                // Moving Scan_1 is refused with an alarm, and the scan stays at 0.
                rig.Click("button4");
                Assert.True(rig.Has(rig.Mac.Alarms, "有PP軸不再Sensor位置"));
                Assert.Equal(0, At(rig, "Scan_1"));

                // Scan_2 is at the exchange, not at its holder end: no back PP Z2 Get.
                rig.Click("button14");
                Assert.True(rig.Has(rig.Mac.Alarms, "Scan不再對應的位置上"));
                Assert.Equal(rig.Mac.GetMechanism("BackPP_Z2_ReturnPos"), At(rig, "BackPP_Z2"));

                // After button8, the same button4 click that was refused before moves Scan_1 to
                // its exchange position.
                rig.Click("button8");
                rig.Click("button4");
                Assert.Equal(rig.Mac.GetMechanism("Scan_1_ExChangePos"), At(rig, "Scan_1"));
            }
        }

        [Fact]
        public void Button32SendsZ1BackToInspectionOnlyWithScan1AtTheHolder()
        {
            using (Rig rig = new Rig())
            {
                rig.Park();
                rig.Click("button7");
                // With Scan_1 at 500, away from its holder position, the move is refused and
                // BackPP_Z1 stays at its return position.
                rig.Place("Scan_1", 500);
                rig.Click("button32");
                Assert.True(rig.Has(rig.Mac.Alarms, "Scan#1不在Holder位"));
                Assert.Equal(rig.Mac.GetMechanism("BackPP_Z1_ReturnPos"), At(rig, "BackPP_Z1"));

                // Once Scan_1 is back at its holder position, the same button sends BackPP_Z1 to
                // its inspection position.
                rig.Place("Scan_1", rig.Mac.GetMechanism("Scan_1_InHolderPos"));
                rig.Click("button32");
                Assert.Equal(rig.Mac.GetMechanism("BackPP_Z1_InspPos"), At(rig, "BackPP_Z1"));
            }
        }

        [Fact]
        public void UnloaderConveyorSpeedIsClampedToTen()
        {
            using (Rig rig = new Rig())
            {
                // 12 is stored as 10, while 4 is stored unchanged. The two conveyors write to the
                // AdamValues keys "0,0,0" and "0,0,1".
                rig.Find<TextBox>("tULCV_1_Spd").Text = "12";
                rig.Click("button28");
                rig.Find<TextBox>("tULCV_2_Spd").Text = "4";
                rig.Click("button29");
                Assert.Equal(10, rig.Mac.AdamValues["0,0,0"]);
                Assert.Equal(4, rig.Mac.AdamValues["0,0,1"]);
            }
        }
    }
}
