/*
 * Sends touch-strip taps to a started plug-in and checks the inputs, the strip feedback and the
 * saved selection. Tapping at 150,50 is expected to select item 2, so each test sets or reads slot
 * 2 settings.
 */
using Newtonsoft.Json.Linq;

namespace MouseMove.Tests
{
    /// <summary>
    /// Touching the strip: selecting an item, its screen function, and the long touch.
    /// </summary>
    public class TouchTests
    {
        [Fact]
        public void Tap_SelectsTheItemAndRunsItsScreenFunction()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            plugin.Settings(new { sfu_s_2 = "MB", mpr_s_2 = "true" });
            // Selects item 2 and runs its screen function, a right click from mpr_s_2.
            plugin.Tap(150, 50);
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            Assert.Equal(new[] { "mousePress Right", "mouseRelease Right" }, lines.Inputs());
            JObject strip = lines.Sent("setFeedback").Last();
            // The selected item shows the selector arrow while item 1's marker is disabled.
            Assert.Equal("Images/Arrow-Selector.png", (string)strip["selected_i2"]["value"]);
            Assert.False((bool)strip["selected_i1"]["enabled"]);
            Assert.Equal("tab2", (string)lines.LastSaved()["sti"]);
        }

        [Fact]
        public void Tap_WithFirstTapSelect_OnlySelectsAnotherItem()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // With sft = SEL, a tap on an item that is not yet selected only selects it.
            plugin.Settings(new { sft = "SEL", sfu_s_2 = "KEY", mpk_s_2 = "b" });
            plugin.Tap(150, 50);
            plugin.Wait(200);
            // Checked mid-run: the first tap must not have produced any input yet.
            Assert.Empty(plugin.Lines.Inputs());
            plugin.Tap(150, 50);
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            // The second saved settings object, sent after the first tap, still carries sft = SEL.
            Assert.Equal("SEL", (string)lines.Sent("setSettings")[1]["sft"]);
            Assert.Equal(new[] { "keyPress VcB", "keyRelease VcB" }, lines.Inputs());
        }

        [Fact]
        public void LongTouch_SelectsTheItemAndSavesThePosition()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // A held tap selects item 2 and saves the pointer position into slot 2, leaving slot 1
            // at 0.
            plugin.Tap(150, 50, hold: true);
            plugin.Wait(200);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "Location saved" }, lines.Alerts());
            Assert.Equal(960, (int)lines.LastSaved()["slx_p_2"]);
            Assert.Equal(0, (int)lines.LastSaved()["slx_p_1"]);
        }
    }
}
