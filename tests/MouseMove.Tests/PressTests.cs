/*
 * Drives a separately started plug-in through dial presses and checks the simulated inputs, alerts
 * and saved settings it prints. Each test opens the action, sets the slot's settings, then sends
 * presses, turns and waits in order; Finish ends the input, and the lines collected up to the exit
 * are checked. A press held for 1400 ms is the long press, and 100 ms is a short one. Starting
 * from 960,540, three ticks move the pointer to 969,540 (3 × 3), a value several tests build on.
 * The window tests write windows.tsv in the plug-in's folder before or while it runs.
 */
using System.Diagnostics;
using Newtonsoft.Json.Linq;

namespace MouseMove.Tests
{
    /// <summary>
    /// Pressing the dial: the short-press functions, and the long press that saves the position.
    /// </summary>
    public class PressTests
    {
        [Fact]
        public void ShortPress_ClicksTheButtons_OrPressesTheKeyWithItsModifier()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // MB with mpl_p_1 gives one left click; the Wait after the press keeps the next
            // settings change from landing before the click is printed.
            plugin.Settings(new { sfu_p_1 = "MB", mpl_p_1 = "true" });
            plugin.Press();
            plugin.Wait(200);
            // With kms_p_1 set, the test expects LeftShift to be pressed before Enter and released
            // after it, so the modifier wraps the key.
            plugin.Settings(new { sfu_p_1 = "KEY", mpk_p_1 = "Enter", kms_p_1 = "true" });
            plugin.Press();
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            Assert.Equal(new[] { "mousePress Left", "mouseRelease Left", "keyPress VcLeftShift", "keyPress VcEnter", "keyRelease VcEnter", "keyRelease VcLeftShift" }, lines.Inputs());
        }

        [Fact]
        public void LongPress_SavesTheAbsolutePosition_ThatLocSnapsTo()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            plugin.Settings(new { sfu_p_1 = "LOC", mpl_1 = "false" });
            // Held long enough to count as a long press, which stores the current pointer position
            // 960,540 in slx_p_1 and sly_p_1 instead of running LOC.
            plugin.Press(1400);
            plugin.Turn(3);
            plugin.Wait(600);
            plugin.Press();
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "Location saved" }, lines.Alerts());
            Assert.Equal(960, (int)lines.LastSaved()["slx_p_1"]);
            Assert.Equal(540, (int)lines.LastSaved()["sly_p_1"]);
            // The turn goes to 969,540, and the later short press with LOC snaps back to the saved
            // 960,540.
            Assert.Equal(new[] { "mouseMove 969,540", "mouseMove 960,540" }, lines.Inputs());
        }

        [Fact]
        public void LongPress_WhenLocked_SavesNothingAndSaysLocked()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // t4 and t5 together lock the action; the long press then saves nothing, so slx_p_1
            // keeps its default of 0.
            plugin.Settings(new { t4 = "true", t5 = "true" });
            plugin.Press(1400);
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "Locked" }, lines.Alerts());
            Assert.Equal(0, (int)lines.LastSaved()["slx_p_1"]);
        }

        [Fact]
        public void ShortPress_Aloc_GoesBackToWhereTheTurnStarted()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // ALOC needs no saved position: the test expects the short press to return to 960,540,
            // where the three-tick turn began.
            plugin.Settings(new { sfu_p_1 = "ALOC", mpl_1 = "false" });
            plugin.Turn(3);
            plugin.Wait(600);
            plugin.Press();
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "mouseMove 969,540", "mouseMove 960,540" }, lines.Inputs());
        }

        [Fact]
        public void ShortPress_Toggle_SwapsTheAxisAndSavesIt()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            plugin.Settings(new { sfu_p_1 = "TOG", mpl_1 = "false" });
            // TOG swaps the axis from left-right to up-down and saves it, so the two-tick turn
            // moves up to 960,536 (540 − 2 × 2).
            plugin.Press();
            plugin.Wait(200);
            plugin.Turn(2);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "mouseMove 960,536" }, lines.Inputs());
            Assert.True((bool)lines.LastSaved()["mvu_1"]);
            Assert.False((bool)lines.LastSaved()["mvl_1"]);
        }

        [Fact]
        public void Position_RelativeToAWindow_IsSavedAndFoundWhereTheWindowMoved()
        {
            using Plugin plugin = new Plugin();
            // The test's own process id is used, so the window rows point to a running process
            // whose module name the plug-in can report.
            int pid = Environment.ProcessId;
            // Two rows; the test expects the position to be taken relative to the Editor row,
            // whose last two numbers are 500 and 200: 960 − 500 = 460 and 540 − 200 = 340.
            File.WriteAllText(plugin.WindowsFile, $"Menu\tBar\t{pid}\t25\t1920|30|0|0\nEditor\tNotes\t{pid}\t0\t800|600|500|200\n");
            plugin.Appear();
            plugin.Settings(new { rab_p_1 = "false", rtw_p_1 = "true", sfu_p_1 = "LOC", mpl_1 = "false" });
            plugin.Press(1400);
            // Lines is a snapshot, so the test polls until the alert is printed before reading the
            // saved settings.
            plugin.WaitFor(x => (string)x["payload"]?["alerttext"]?["value"] == "Location saved");

            JObject saved = plugin.Lines.LastSaved();
            Assert.Equal(460, (int)saved["slx_p_1"]);
            Assert.Equal(340, (int)saved["sly_p_1"]);
            Assert.Equal(Process.GetCurrentProcess().MainModule.ModuleName, (string)saved["module_p_1"]);
            Assert.Equal("Notes", (string)saved["title_p_1"]);

            // The window now sits at 300,150, so LOC must go to 300 + 460 = 760 and 150 + 340 =
            // 490.
            File.WriteAllText(plugin.WindowsFile, $"Editor\tNotes\t{pid}\t0\t800|600|300|150\n");
            plugin.Turn(3);
            plugin.Wait(600);
            plugin.Press();
            // Waiting for the move before deleting the file makes sure the first LOC press
            // resolved the window while it was still listed.
            plugin.WaitFor(x => (int?)x["x"] == 760);
            File.Delete(plugin.WindowsFile);
            // With the file gone, the press finds no window: no move is printed, only the alert,
            // and the message is saved in msg_p_1.
            plugin.Press();
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "mouseMove 969,540", "mouseMove 760,490" }, lines.Inputs());
            Assert.Equal(new[] { "Location saved", "Window not found" }, lines.Alerts());
            Assert.Equal("Window 'Notes' cannot be found.", (string)lines.LastSaved()["msg_p_1"]);
        }

        [Fact]
        public void Position_OnAWindowWithoutTitleOrProcess_IsSavedAndLogged()
        {
            using Plugin plugin = new Plugin();
            // The file's presence makes the plug-in write MouseMove.log into its folder, which the
            // test reads after exit.
            File.WriteAllText(Path.Combine(plugin.Folder, "EnableLogging.txt"), "insane");
            // A row with an empty title and process id 0, to check that saving against such a
            // window works and is logged.
            File.WriteAllText(plugin.WindowsFile, "Finder\t\t0\t0\t1920|1080|0|0\n");
            plugin.Appear();
            plugin.Settings(new { rab_p_1 = "false", rtw_p_1 = "true", sfu_p_1 = "LOC", mpl_1 = "false" });
            plugin.Press(1400);
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "Location saved" }, lines.Alerts());
            Assert.Equal(string.Empty, (string)lines.LastSaved()["title_p_1"]);
            string log = File.ReadAllText(Path.Combine(plugin.Folder, "MouseMove.log"));
            // Expects the owner name right-aligned in 20 characters and an empty module name, with
            // no exception logged.
            Assert.Contains($"Owner({"Finder",20}), Module()", log);
            Assert.DoesNotContain("Exception", log);
        }
    }
}
