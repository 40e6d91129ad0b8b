/*
 * Checks the form's CheckHome and HomeDone against the rig's simulated machine. ParkWithHolders
 * sets the starting inputs and outputs, then attaches a Changed handler that makes the holder,
 * baffle and cylinder inputs follow their outputs, and only then parks. Each test calls CheckHome
 * or HomeDone and reads back what was left on the machine: the HomeOrder list, the per-axis
 * HomeCheck entries, alarms, inputs, outputs and bEMGStatue. The expected contents of each
 * HomeOrder item are built from the shared axis-and-position arrays through AssertItem.
 */
using System.Collections.Generic;
using CPC;
using Xunit;

namespace telveLor.Tests
{
    /// <summary>The host's CheckHome before homing and HomeDone after it.</summary>
    public class HomeTests
    {
        /// <summary>
        /// Start pose plus the holder and cylinder plant: a holder's low sensor comes on while its
        /// down output is on, the baffle reed switches and the out-holder cylinder's back switch
        /// follow their outputs.
        /// </summary>
        static Rig ParkWithHolders(bool bHoldersLow)
        {
            Rig rig = new Rig();
            zMachine.zMachine mac = rig.Mac;
            // The starting values are written under SyncRoot before the handler is attached, so
            // the handler cannot override them before CheckHome runs.
            lock (mac.SyncRoot)
            {
                // With bHoldersLow false, CheckHome has to lower both holders itself; the first
                // test relies on this to see the low sensors switch on.
                mac.Inputs["InHolder-LowPos-Sensor"] = bHoldersLow;
                mac.Inputs["OutHolder-LowPos-Sensor"] = bHoldersLow;
                // Both outputs start on, so a test can tell whether CheckHome switched them off or
                // left them alone.
                mac.Outputs["InBufferBaffle_On"] = true;
                mac.Outputs["OutHolder-Cylinder_On"] = true;
            }
            // The handler only ever sets the low sensors to true; nothing here clears them, so a
            // holder that has been lowered once stays reported low.
            mac.Changed += () =>
            {
                lock (mac.SyncRoot)
                {
                    if (mac.GetOutIO("InHolderZ-Down")) mac.Inputs["InHolder-LowPos-Sensor"] = true;
                    if (mac.GetOutIO("OutHolderZ-Down")) mac.Inputs["OutHolder-LowPos-Sensor"] = true;
                    bool bBaffle = mac.GetOutIO("InBufferBaffle_On");
                    mac.Inputs["InBufferBaffle_On"] = bBaffle;
                    mac.Inputs["InBufferBaffle_Off"] = !bBaffle;
                    // The cylinder's Off input is the inverse of its On output, so it reads true
                    // as soon as the output drops.
                    mac.Inputs["OutHolder-Cylinder_Off"] = !mac.GetOutIO("OutHolder-Cylinder_On");
                }
            };
            rig.Park();
            return rig;
        }

        /// <summary>
        /// Takes pairs of axis name and position name. Comparing half the array length with
        /// AxisList.Count makes an extra axis in the item fail the test; for example, sZInspFirst
        /// has 8 entries, so exactly 4 axes are expected.
        /// </summary>
        static void AssertItem(HomeItem item, params string[] axisAndPos)
        {
            Assert.Equal(axisAndPos.Length / 2, item.AxisList.Count);
            for (int i = 0; i < axisAndPos.Length; i += 2)
            {
                Assert.Equal(axisAndPos[i + 1], item.AxisList[axisAndPos[i]]);
            }
        }

        /// <summary>
        /// Z1 of each PP goes to its inspection position and Z2 to its return position.
        /// </summary>
        static readonly string[] sZInspFirst = { "BackPP_Z1", "BackPP_Z1_InspPos", "FrontPP_Z1", "FrontPP_Z1_InspPos", "BackPP_Z2", "BackPP_Z2_ReturnPos", "FrontPP_Z2", "FrontPP_Z2_ReturnPos" };
        /// <summary>
        /// Scan_1 goes to its holder position and Scan_2 to its exchange position.
        /// </summary>
        static readonly string[] sScans = { "Scan_1", "Scan_1_InHolderPos", "Scan_2", "Scan_2_ExChangePos" };

        [Fact]
        public void CheckHomeOnAClearMachineLowersRetractsAndHandsOverTheOrderAndChecks()
        {
            using (Rig rig = ParkWithHolders(false))
            {
                Assert.True(rig.Form.CheckHome());

                lock (rig.Mac.SyncRoot)
                {
                    // The holders started above their low sensors; this shows CheckHome drove them
                    // down and then released both Down outputs.
                    Assert.True(rig.Mac.Inputs["InHolder-LowPos-Sensor"] && rig.Mac.Inputs["OutHolder-LowPos-Sensor"]);
                    Assert.False(rig.Mac.Outputs["InHolderZ-Down"] || rig.Mac.Outputs["OutHolderZ-Down"]);
                    Assert.False(rig.Mac.Outputs["InBufferBaffle_On"] || rig.Mac.Outputs["OutHolder-Cylinder_On"]);
                }
                // Scan_1 at ORG and Scan_2 at ELP: the PP Z axes first, then the scans.
                Assert.Equal(3, rig.Mac.HomeOrder.Count);
                // The first item moves the in-holder X and the camera Z and gap axes, whichever of
                // the two orders the later items take.
                AssertItem(rig.Mac.HomeOrder[0], "InHolderX", "InHolderX_BaseCenter", "FrontCCDZ", "FrontCCDZ_InspPos", "BackCCDZ", "BackCCDZ_InspPos", "GapAxis", "GapAxis_Pos");
                AssertItem(rig.Mac.HomeOrder[1], sZInspFirst);
                AssertItem(rig.Mac.HomeOrder[2], sScans);

                // The HomeCheck values differ in type by key: a ServoStatus for the scan axes and
                // a List<string> of sensor names for the PP Z axes.
                ServoStatus stScan1 = (ServoStatus)rig.Mac.HomeCheck["Scan_1"];
                ServoStatus stScan2 = (ServoStatus)rig.Mac.HomeCheck["Scan_2"];
                Assert.True(stScan1.ORG && !stScan1.ELP);
                Assert.True(stScan2.ELP && !stScan2.ORG);
                Assert.Equal(new[] { "BackPP-Z1-InspPosSensor" }, (List<string>)rig.Mac.HomeCheck["BackPP_Z1"]);
                Assert.Equal(new[] { "BackPP-Z2-ReturnPosSensor" }, (List<string>)rig.Mac.HomeCheck["BackPP_Z2"]);
                Assert.Equal(new[] { "FrontPP-Z1-InspPosSensor" }, (List<string>)rig.Mac.HomeCheck["FrontPP_Z1"]);
                Assert.Equal(new[] { "FrontPP-Z2-ReturnPosSensor" }, (List<string>)rig.Mac.HomeCheck["FrontPP_Z2"]);
                // A successful check leaves the emergency flag clear.
                Assert.False(rig.Mac.bEMGStatue);
            }
        }

        [Fact]
        public void CheckHomeRefusesPartsOnTheMiddleConveyorOrHoldersWithoutEmergency()
        {
            using (Rig rig = ParkWithHolders(true))
            {
                // In each case the first string is the expected alarm and the rest are the inputs
                // that trigger it; the out-holder case needs both of its inputs on.
                string[][] cases =
                {
                    new[] { "中轉輸送帶(內)上有異物", "MiddleCV-TrayAt" },
                    new[] { "進料Holder有料片存在", "InHolder-HasTray-1" },
                    new[] { "出料Holder與出料Buffer都有料片存在", "OutHolder-HasTray-1", "OutBuffer-HasTray-2" },
                };
                foreach (string[] c in cases)
                {
                    // The inputs are raised for one case and cleared again afterwards, so each
                    // refusal is caused only by its own inputs.
                    for (int i = 1; i < c.Length; i++) rig.Input(c[i], true);
                    Assert.False(rig.Form.CheckHome());
                    Assert.True(rig.Has(rig.Mac.Alarms, c[0]), c[0]);
                    for (int i = 1; i < c.Length; i++) rig.Input(c[i], false);
                }
                // No refusal hands over a home order, and none sets the emergency flag, unlike the
                // PP Z refusal below.
                Assert.Empty(rig.Mac.HomeOrder);
                Assert.False(rig.Mac.bEMGStatue);
                // The baffle output that ParkWithHolders switched on is still on after every
                // refusal.
                Assert.True(rig.Mac.GetOutIO("InBufferBaffle_On"));
            }
        }

        [Fact]
        public void CheckHomeWithOneScanAwayHomesTheScansFirstAndRefusesPPZOffTheirSensors()
        {
            using (Rig rig = ParkWithHolders(true))
            {
                // At 500, Scan_2 is at neither of its positions, and the scan item moves ahead of
                // the Z item (index 1 instead of 2).
                rig.Place("Scan_2", 500);
                Assert.True(rig.Form.CheckHome());
                Assert.Equal(3, rig.Mac.HomeOrder.Count);
                AssertItem(rig.Mac.HomeOrder[1], sScans);
                AssertItem(rig.Mac.HomeOrder[2], sZInspFirst);

                // A Z at 50 matches none of the taught Z positions (10, 20, 90, 100), so CheckHome
                // fails with an alarm and also sets the emergency flag.
                rig.Place("BackPP_Z1", 50);
                Assert.False(rig.Form.CheckHome());
                Assert.True(rig.Has(rig.Mac.Alarms, "循環PP Z軸位置不再Sensor位"));
                Assert.True(rig.Mac.bEMGStatue);
            }
        }

        /// <summary>
        /// Runs once for each PP side.
        /// </summary>
        [Theory]
        [InlineData("BackPP")]
        [InlineData("FrontPP")]
        public void CheckHomeFreesAPPZFromItsGetSensorAndHandsOverTheOrder(string sSide)
        {
            // The host suspends if CheckHome is still busy after 20 s.
            using (Rig rig = ParkWithHolders(true))
            using (new System.Threading.Timer(_ => rig.Mac.bSuspend = true, null, 20000, -1))
            {
                // Both scans at the holder (ORG), the side's Z1 on its Get sensor, its Z2 at return.
                rig.Place("Scan_2", rig.Mac.GetMechanism("Scan_2_InHolderPos"));
                // With Z1 on its Get position, CheckHome has to move it off before handing over
                // the order.
                rig.Place(sSide + "_Z1", rig.Mac.GetMechanism(sSide + "_Z1_GetPos"));
                Assert.True(rig.Form.CheckHome());
                // Afterwards Z1 is on its inspection sensor and no longer on its Get sensor, and
                // Z2 is on its return sensor.
                Assert.True(rig.Mac.GetInIO(sSide + "-Z1-InspPosSensor") && rig.Mac.GetInIO(sSide + "-Z2-ReturnPosSensor"));
                Assert.False(rig.Mac.GetInIO(sSide + "-Z1-GetPosSensor"));
                Assert.Equal(3, rig.Mac.HomeOrder.Count);
                AssertItem(rig.Mac.HomeOrder[1], sScans);
                AssertItem(rig.Mac.HomeOrder[2], sZInspFirst);
                Assert.False(rig.Mac.bEMGStatue);
            }
        }

        [Fact]
        public void HomeDoneExtendsTheBaffleOnlyPast450AndTurnsEveryVacuumOff()
        {
            using (Rig rig = new Rig())
            {
                // This builds 18 back nozzle names (2 scans × 9) and 4 front ones (2 × 2).
                List<string> sBack = new List<string>(), sFront = new List<string>();
                for (int n = 1; n <= 2; n++)
                {
                    for (int m = 1; m <= 9; m++) sBack.Add("Scan-" + n + "-Back-Nozzle-" + m + "-Vacuum_On");
                    for (int m = 1; m <= 2; m++) sFront.Add("Scan-" + n + "-Front-" + m + "-Vacuum_On");
                }
                lock (rig.Mac.SyncRoot)
                {
                    // Every nozzle sucking (back on = false, front on = true), one of each kind disabled.
                    foreach (string s in sBack) rig.Mac.Outputs[s] = false;
                    foreach (string s in sFront) rig.Mac.Outputs[s] = true;
                    // One back nozzle and one front nozzle are disabled, yet the loops below
                    // expect them to be driven like all the others: HomeDone switches every vacuum
                    // off regardless of the enable setting.
                    rig.Mac.Settings["Scan-1-Back-Nozzle-2-Vacuum_On"] = "False";
                    rig.Mac.Settings["Scan-2-Front-1-Vacuum_On"] = "False";
                    // 450.5 is past the threshold, so HomeDone extends the baffle.
                    rig.Mac.Coordinates["InHolderX"] = 450.5;
                }
                rig.Form.HomeDone();
                Assert.True(rig.Mac.GetOutIO("InBufferBaffle_On"));
                foreach (string s in sBack) Assert.True(rig.Mac.GetOutIO(s), s);
                foreach (string s in sFront) Assert.False(rig.Mac.GetOutIO(s), s);

                // The baffle output is reset first, so that at exactly 450 a false reading shows
                // that HomeDone left it off, meaning the threshold is strictly greater than 450.
                rig.Mac.SetIOStatus("InBufferBaffle_On", false);
                lock (rig.Mac.SyncRoot) { rig.Mac.Coordinates["InHolderX"] = 450; }
                rig.Form.HomeDone();
                Assert.False(rig.Mac.GetOutIO("InBufferBaffle_On"));
            }
        }
    }
}
