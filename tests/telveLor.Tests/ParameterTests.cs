/*
 * Tests how tray-size positions are calculated from the base values, how host parameter commands
 * are applied, and how strings are sent to the host. Each test builds a Rig and drives it through
 * button clicks or Form.SetParameter. It then checks the text boxes, the mechanism values and what
 * was sent or set on the machine.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace telveLor.Tests
{
    /// <summary>Tray-size positions and the host's parameters.</summary>
    public class ParameterTests
    {
        /// <summary>
        /// Calls the protected Control.OnMouseUp by reflection with the right button, which raises
        /// MouseUp without any real mouse input.
        /// </summary>
        static void RightClick(Control c)
        {
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0) });
        }

        [Fact]
        public void CalculatePosCentresTheHolderAndGapForTheTraySizeAndLocksTheBaseValues()
        {
            using (Rig rig = new Rig())
            {
                // Base values from the settings: BaseThingsSizeX 300, BaseInHolderX 500, BaseGapAxis 190.
                foreach (string[] c in new[] { new[] { "340", "520.000", "170.000" }, new[] { "250", "475.000", "215.000" } })
                {
                    // Worked numbers for 340: the holder centre is 500 + (340 − 300) / 2 = 520 and
                    // the gap is 190 − 20 = 170. For 250: the holder centre is 500 − 25 = 475 and
                    // the gap is 190 + 25 = 215.
                    rig.Find<TextBox>("TraySizeX").Text = c[0];
                    rig.Click("btn_CalculatePos");
                    Assert.Equal(c[1], rig.Find<TextBox>("InHolderX_BaseCenter").Text);
                    Assert.Equal(c[2], rig.Find<TextBox>("GapAxis_Pos").Text);
                    // The calculated values are written to the mechanism as well as to the text
                    // boxes.
                    Assert.Equal(double.Parse(c[1]), rig.Mac.GetMechanism("InHolderX_BaseCenter"));
                    Assert.Equal(double.Parse(c[2]), rig.Mac.GetMechanism("GapAxis_Pos"));
                }
                GroupBox gbBase = rig.Find<GroupBox>("groupBox27");
                // Calculating locks the base-value group.
                Assert.False(gbBase.Enabled);

                Button btnCalc = rig.Find<Button>("btn_CalculatePos");
                // One right click leaves the group locked; only the second unlocks it.
                RightClick(btnCalc);
                Assert.False(gbBase.Enabled);
                RightClick(btnCalc);
                Assert.True(gbBase.Enabled);
            }
        }

        [Fact]
        public void SetParameterAppliesEachHostCommand()
        {
            using (Rig rig = new Rig())
            {
                // Values are in thousandths: 123456 becomes 123.456 in both the text box and the
                // mechanism. Adding 1111 each time keeps every key's value distinct.
                int nValue = 123456;
                foreach (string sKey in new[] { "BaseThingsSizeX", "BaseThingsSizeY", "BaseInHolderX", "BaseGapAxis" })
                {
                    rig.Form.SetParameter(sKey, nValue);
                    Assert.Equal((nValue / 1000.0).ToString("0.000"), rig.Find<TextBox>(sKey).Text);
                    Assert.Equal(nValue / 1000.0, rig.Mac.GetMechanism(sKey));
                    nValue += 1111;
                }

                Dictionary<string, string> nozzles = new Dictionary<string, string>();
                for (int n = 1; n <= 2; n++)
                {
                    // Maps 22 vacuum outputs (nine back and two front per scan) to their
                    // checkboxes, which SetParameter must tick on 1 and clear on 0.
                    for (int m = 1; m <= 9; m++) nozzles["Scan-" + n + "-Back-Nozzle-" + m + "-Vacuum_On"] = "S" + n + "B" + m;
                    for (int m = 1; m <= 2; m++) nozzles["Scan-" + n + "-Front-" + m + "-Vacuum_On"] = "S" + n + "F" + m;
                }
                foreach (KeyValuePair<string, string> kv in nozzles)
                {
                    rig.Form.SetParameter(kv.Key, 1);
                    Assert.True(rig.Find<CheckBox>(kv.Value).Checked, kv.Key);
                    rig.Form.SetParameter(kv.Key, 0);
                    Assert.False(rig.Find<CheckBox>(kv.Value).Checked, kv.Key);
                }

                rig.Form.SetParameter("GetVersion", 0);
                string sVersion = FileVersionInfo.GetVersionInfo(typeof(telveLor).Assembly.Location).FileVersion;
                Assert.False(string.IsNullOrEmpty(sVersion));
                // The version is sent with code 10002 as the file version of the telveLor
                // assembly.
                Assert.Contains("10002:" + sVersion, rig.Mac.SentStrings);

                rig.Form.SetParameter("SetMoveCheckIOData", 0);
                Assert.Equal(new[] { "InBufferBaffle_Off" }, rig.Mac.MoveCheck["InHolderX"]);

                // The two outputs are set opposite to their expected end states, so the asserts
                // show the command changed both.
                rig.Mac.SetIOStatus("Scan-2-Back-Nozzle-5-Vacuum_On", false);
                rig.Mac.SetIOStatus("Scan-1-Front-2-Vacuum_On", true);
                rig.Form.SetParameter("TurnOffAllVaccuum", 0);
                Assert.True(rig.Mac.GetOutIO("Scan-2-Back-Nozzle-5-Vacuum_On"));
                Assert.False(rig.Mac.GetOutIO("Scan-1-Front-2-Vacuum_On"));
            }
        }

        [Fact]
        public void BasicInfoAndLockButtonsSendTheirStringsToTheHost()
        {
            using (Rig rig = new Rig())
            {
                rig.Click("btn_savebasicproductinfo");
                rig.Click("btn_testFuncLock");
                rig.Click("btn_testFuncUnLock");
                // Each button sends one string, in click order: product info with code 10001 and
                // both lock states with code 10000.
                Assert.Equal(new[] { "10001:SaveBasicProductInfo", "10000:Lock", "10000:UnLock" }, rig.Mac.SentStrings);
            }
        }
    }
}
