/*
 * Checks that a new Rig shows two tabs and the loaded settings, that editing TraySizeY changes the
 * mechanism value, and that Dispose stops its three threads.
 */
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace telveLor.Tests
{
    public class StartTests
    {
        [Fact]
        public void InitShowsTheTabsAndSettingsAndCleanUpEndsTheThreads()
        {
            Rig rig = new Rig();
            Assert.Equal(2, rig.Find<TabControl>("tabControl1").TabPages.Count);
            Assert.Equal("400", rig.Find<TextBox>("TraySizeY").Text);
            Assert.Equal("1000", rig.Find<TextBox>("Scan_1_ExChangePos").Text);
            // No save call comes between the edit and GetMechanism, so the text change alone must
            // yield 420.
            rig.Find<TextBox>("TraySizeY").Text = "420";
            Assert.Equal(420, rig.Mac.GetMechanism("TraySizeY"));
            rig.Dispose();
            foreach (string sThread in new[] { "Th_AutoRun", "Th_GetSGCounterValue", "Th_TestRun" })
            {
                // Each named thread must have ended by the time Dispose returns.
                Assert.False(((Thread)rig.Field(sThread)).IsAlive);
            }
        }
    }
}
