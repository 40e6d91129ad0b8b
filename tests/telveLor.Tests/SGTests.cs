/*
 * Presses the trigger-card buttons through Rig.Click and checks what reaches the machine's SG
 * counters, directions and start positions. Values are typed into text boxes first, so the parsing
 * rules show up in the stored numbers. The get buttons read back into display boxes for whichever
 * scan radio button and channel are selected. AutoRun loads the card from the settings instead of
 * the boxes.
 */
using System.Windows.Forms;
using Xunit;

namespace telveLor.Tests
{
    public class SGTests
    {
        static void Set(Rig rig, string sTextBox, string sText)
        {
            rig.Find<TextBox>(sTextBox).Text = sText;
        }

        /// <summary>Clicks the three get buttons and reads direction, resolution and trigger position back.</summary>
        static string[] GetAll(Rig rig)
        {
            rig.Click("btn_GetTriDir");
            rig.Click("btn_GetResolution");
            rig.Click("btn_GetTriPos");
            return new[] { rig.Find<TextBox>("tb_ShowTriDir").Text, rig.Find<TextBox>("tb_ShowResolution").Text, rig.Find<TextBox>("tb_ShowTriPos").Text };
        }

        [Fact]
        public void SetButtonsWriteEachScansRegistersAndGetButtonsAndReadOnceShowThem()
        {
            using (Rig rig = new Rig())
            {
                Set(rig, "tb_Scan1TargerCounter", "111");
                Set(rig, "tb_Scan2TargerCounter", "222");
                Set(rig, "tb_Scan1TargetResolution", "3");
                Set(rig, "tb_Scan2TargetResolution", "4");
                Set(rig, "tb_Scan1TriggerPos_Back", "2.5");
                Set(rig, "tb_Scan1TriggerPos_Front", "3");
                Set(rig, "tb_Scan2TriggerPos_Back", "1");
                // "x" is not a number; it is read back below as 100.
                Set(rig, "tb_Scan2TriggerPos_Front", "x");
                // Direction B for Scan#1 is read back as 1; Scan#2 keeps its default and reads 0.
                rig.Find<RadioButton>("rb_Scan1DirB").Checked = true;
                foreach (string sButton in new[] { "btn_Scan1SetCounter", "btn_Scan2SetCounter", "btn_Scan1SetTriDir", "btn_Scan2SetTriDir",
                    "btn_Scan1SetResolution", "btn_Scan2SetResolution", "btn_Scan1SetTriPos", "btn_Scan2SetTriPos" })
                {
                    rig.Click(sButton);
                }
                // Eight clicks leave four flags, alternating values 1 and 2, so only some of the
                // set buttons send a flag.
                Assert.Equal(new[] { "19,1", "19,2", "19,1", "19,2" }, rig.Mac.SentFlags.ToArray());

                rig.Find<ComboBox>("cb_channelNo").SelectedIndex = 0;
                // The expected trigger positions match the typed value × 1000 + 100: 2.5 gives
                // 2600, and "x", taken as 0, gives 100.
                Assert.Equal(new[] { "1", "3", "2600" }, GetAll(rig));

                rig.Find<RadioButton>("rb_DataScan2SG").Checked = true;
                rig.Find<ComboBox>("cb_channelNo").SelectedIndex = 1;
                Assert.Equal(new[] { "0", "4", "100" }, GetAll(rig));

                rig.Click("btn_SGCounterReadOnce");
                // The read-once result is waited for rather than read at once; it must show the
                // counters typed earlier, 111 and 222.
                Assert.True(rig.WaitFor(() => rig.Find<TextBox>("tb_Scan1SGCounter").Text == "111" && rig.Find<TextBox>("tb_Scan2SGCounter").Text == "222"));

                rig.Click("btn_Scan1ClearData");
                // Clearing Scan#1 zeroes only its back entry; Scan#2's back entry keeps 1100,
                // which is 1 × 1000 + 100.
                Assert.Equal(0, rig.Mac.SGStartPosition[0, 0]);
                Assert.Equal(1100, rig.Mac.SGStartPosition[1, 0]);
            }
        }

        [Fact]
        public void ManualSetAllParsesWholeNumbersAndWritesNonNumbersAsZero()
        {
            using (Rig rig = new Rig())
            {
                Set(rig, "tb_Scan1TargerCounter", "abc");
                Set(rig, "tb_Scan2TargerCounter", "7");
                Set(rig, "tb_Scan1TriggerPos_Back", "2.5");
                Set(rig, "tb_Scan1TriggerPos_Front", "3");
                rig.Click("btn_ManualSetSGTriggerPos");
                // "abc" is stored as 0 rather than rejected.
                Assert.Equal(new[] { 0, 7 }, rig.Mac.SGCounter);
                // 2.5 is not a whole number and is stored as 0, while 3 becomes 3000; there is no
                // extra 100 here, unlike the set buttons.
                Assert.Equal(0, rig.Mac.SGStartPosition[0, 0]);
                Assert.Equal(3000, rig.Mac.SGStartPosition[0, 1]);
            }
        }

        [Fact]
        public void AutoRunSetsTheTriggerCardFromTheSettings()
        {
            using (Rig rig = new Rig())
            {
                rig.Mac.bHomeStatus = true;
                rig.Mac.Settings["Scan2CCD_BackTrigger"] = "40";
                // AutoRun needs homing, set just above; the asserts follow the immediate stop with
                // no wait, so the card is written within AutoRun itself.
                rig.Form.AutoRun();
                rig.Form.AutoRunStop();
                Assert.Equal(new[] { 100, 100 }, rig.Mac.SGCounter);
                Assert.Equal(new[] { 0, 1 }, rig.Mac.SGDirection);
                // 40100 matches the back-trigger setting of 40 × 1000 + 100; the other entries
                // come from settings left unchanged.
                Assert.Equal(new[] { 100100, 200100, 40100, 200100 },
                    new[] { rig.Mac.SGStartPosition[0, 0], rig.Mac.SGStartPosition[0, 1], rig.Mac.SGStartPosition[1, 0], rig.Mac.SGStartPosition[1, 1] });
            }
        }
    }
}
