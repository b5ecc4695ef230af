/*
 * Turns the dial of a started plug-in and checks the pointer moves, wheel steps and keystrokes it
 * prints. The default slot moves right with the left button held, by ticks × ticks pixels from
 * 960,540, and releases after an idle pause, which is why most turns are followed by a Wait of 600
 * ms or more before the next step. Settings sent between turns switch speed, direction, return
 * mode, action order and the wheel or keystroke functions, and a test often compares only the part
 * of the input list that it changes. The pressed-turn tests send dialDown, turns with pressed set
 * and dialUp by hand, so the function used while pressed runs.
 */
using Newtonsoft.Json.Linq;

[assembly: CollectionBehavior(MaxParallelThreads = 2)]

namespace MouseMove.Tests
{
    /// <summary>
    /// Turning the dial: pointer moves with their action order and return modes, the wheel,
    /// keystrokes, and turning while pressed.
    /// </summary>
    public class TurnTests
    {
        [Fact]
        public void Turn_MovesByTicksTimesTicks_HoldingTheButtonUntilIdle()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // Three ticks go 9 pixels right to 969,540; the next −2 ticks go 4 pixels left to
            // 965,540.
            plugin.Turn(3);
            plugin.Wait(600);
            plugin.Turn(-2);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            Assert.Equal(new[] { "mousePress Left", "mouseMove 969,540", "mouseRelease Left", "mousePress Left", "mouseMove 965,540", "mouseRelease Left" }, lines.Inputs());
            // Only feedback that sets the arrow counts; a null value, when the arrow is cleared
            // after the turn, is shown as off.
            List<string> arrows = lines.Sent("setFeedback").Where(x => x["direction"] != null).Select(x => (string)x["direction"]["value"] ?? "off").ToList();
            Assert.Equal(new[] { "Images/Right.png", "off", "Images/Left.png", "off" }, arrows);
        }

        [Fact]
        public void Turn_WithoutHold_ClicksTheButtonBeforeMoving()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // With mph_1 off, the button is clicked once before the move instead of being held
            // through it.
            plugin.Settings(new { mph_1 = "false" });
            plugin.Turn(3);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "mousePress Left", "mouseRelease Left", "mouseMove 969,540" }, lines.Inputs());
        }

        [Fact]
        public void Turn_FixedSpeedUpDown_MovesUpByTicksTimesSpeed()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // Fixed speed 20 moving up: the test expects three ticks to raise the pointer six
            // pixels, from 540 to 534.
            plugin.Settings(new { spd_1 = "false", spf_1 = "true", rsp_1 = "20", mvl_1 = "false", mvu_1 = "true", mpl_1 = "false" });
            plugin.Turn(3);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "mouseMove 960,534" }, lines.Inputs());
            // The arrow shown for an up move is the Down image.
            Assert.Equal("Images/Down.png", (string)lines.Sent("setFeedback").First(x => x["direction"] != null)["direction"]["value"]);
        }

        [Fact]
        public void Turn_ReturnModes_InitGoesBackToTheStart_SnapToTheSnappedPosition()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            plugin.Settings(new { sret_1 = "Init" });
            plugin.Turn(3);
            plugin.Wait(800);
            plugin.Settings(new { sret_1 = "Snap", snap_1 = "true", slx_p_1 = "100", sly_p_1 = "200" });
            plugin.Turn(3);
            plugin.Wait(800);
            List<JObject> lines = plugin.Finish();

            List<string> inputs = lines.Inputs();
            int snap = inputs.IndexOf("mouseMove 100,200");
            // The Init turn ends at 969,540, and the next input is the return move the test
            // expects, 968,540.
            Assert.Equal(new[] { "mousePress Left", "mouseMove 969,540", "mouseRelease Left", "mouseMove 968,540" }, inputs.Take(4));
            // Before snapping, the pointer is expected at 960,540 again.
            Assert.Equal("mouseMove 960,540", inputs[snap - 1]);
            // Snap goes to the saved 100,200 first, then the turn moves from there by 9, and Snap
            // returns to 100,200 at the end.
            Assert.Equal(new[] { "mouseMove 100,200", "mousePress Left", "mouseMove 109,200", "mouseRelease Left" }, inputs.Skip(snap).Take(4));
            Assert.Equal("mouseMove 100,200", inputs.Last());
        }

        [Fact]
        public void Turn_ReturnSave_KeepsTheEndForLoc()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // Save keeps where the turn ended; LOC on a short press then goes there.
            plugin.Settings(new { sret_1 = "Save", sfu_p_1 = "LOC", mpl_1 = "false" });
            plugin.Turn(3);
            plugin.Wait(600);
            plugin.Settings(new { sret_1 = "None" });
            plugin.Turn(2);
            plugin.Wait(600);
            plugin.Press();
            plugin.Wait(300);
            List<JObject> lines = plugin.Finish();

            // The None turn starts at the kept 969 and ends at 973 (969 + 2 × 2); the press goes
            // back to the kept 969.
            Assert.Equal(new[] { "mouseMove 969,540", "mouseMove 973,540", "mouseMove 969,540" }, lines.Inputs());
        }

        [Fact]
        public void Turn_CustomActionOrder_DoubleClicksAndTypesBeforeMoving()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // Custom action order cao_1 = dwk: the test expects a double click and the key x,
            // without hold, all before the move.
            plugin.Settings(new { sao_1 = "C", cao_1 = "dwk", mplx_1 = "true", mpk_1 = "x", mphk_1 = "false" });
            plugin.Turn(3);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "mousePress Left", "mouseRelease Left", "mousePress Left", "mouseRelease Left", "keyPress VcX", "keyRelease VcX", "mouseMove 969,540" }, lines.Inputs());
        }

        [Fact]
        public void Turn_SnapWithoutAPosition_StopsTheTurn()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // Snap is on but slot 1 has no saved position, so nothing moves and an alert is shown.
            plugin.Settings(new { snap_1 = "true" });
            plugin.Turn(3);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            Assert.Empty(lines.Inputs());
            Assert.Equal(new[] { "No position is defined" }, lines.Alerts());
        }

        [Fact]
        public void Turn_Wheel_TurnsAgainstTheTicks_OrWithThemWhenReversed()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // The wheel turns against the ticks: 2 ticks give −4; with rdi_1 the sign follows
            // them, −3 ticks giving −9.
            plugin.Settings(new { fw_1 = "true" });
            plugin.Turn(2);
            plugin.Wait(600);
            plugin.Settings(new { rdi_1 = "true" });
            plugin.Turn(-3);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            Assert.Equal(new[] { "wheel -4", "wheel -9" }, lines.Inputs().Where(x => x.StartsWith("wheel")));
        }

        [Fact]
        public void Turn_Keystroke_SendsTheClockwiseOrCounterClockwiseKeyWithItsModifiers()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // Clockwise sends a with Shift from kmsc_1; counterclockwise sends F5, with no
            // modifier.
            plugin.Settings(new { ft_1 = "true", mpkc_1 = "a", mpkcc_1 = "F5", kmsc_1 = "true", mpl_1 = "false" });
            plugin.Turn(1);
            plugin.Wait(600);
            plugin.Turn(-2);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            string[] f5 = { "keyPress VcF5", "keyRelease VcF5" };
            // One tick sends the shifted a once; two counterclockwise ticks send F5 four times, as
            // in 2 × 2.
            Assert.Equal(new[] { "keyPress VcLeftShift", "keyPress VcA", "keyRelease VcA", "keyRelease VcLeftShift" }.Concat(f5).Concat(f5).Concat(f5).Concat(f5), lines.Inputs().Where(x => x.StartsWith("key")));
        }

        [Fact]
        public void Turn_Keystroke_MapsShiftedCharactersAndSkipsUnknownText()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // A question mark is typed as Shift plus Slash; the text Nothing then yields no key at
            // all.
            plugin.Settings(new { ft_1 = "true", mpkc_1 = "?", mpl_1 = "false" });
            plugin.Turn(1);
            plugin.Wait(600);
            plugin.Settings(new { mpkc_1 = "Nothing" });
            plugin.Turn(1);
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            Assert.Equal(new[] { "keyPress VcLeftShift", "keyPress VcSlash", "keyRelease VcSlash", "keyRelease VcLeftShift" }, lines.Inputs().Where(x => x.StartsWith("key")));
        }

        [Fact]
        public void TurnWhilePressed_MovesUntilReleased_OrTurnsTheWheel()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // MM moves the pointer while the dial is held; MW turns the wheel instead.
            plugin.Settings(new { sfu_wp_1 = "MM" });
            plugin.Event("dialDown");
            plugin.Turn(2, pressed: true);
            plugin.Wait(100);
            plugin.Event("dialUp");
            plugin.Wait(600);
            plugin.Settings(new { sfu_wp_1 = "MW" });
            plugin.Event("dialDown");
            plugin.Turn(-2, pressed: true);
            plugin.Wait(100);
            plugin.Event("dialUp");
            plugin.Wait(600);
            List<JObject> lines = plugin.Finish();

            List<string> inputs = lines.Inputs();
            // The pressed turn of 2 ticks moves up to 960,536 with the button held, then the
            // pointer moves to 960,537.
            Assert.Equal(new[] { "mousePress Left", "mouseMove 960,536", "mouseRelease Left", "mouseMove 960,537" }, inputs.Take(4));
            // Before the wheel turn the pointer is at 960,540; −2 pressed ticks give a wheel step
            // of 4 with the button held.
            Assert.Equal(new[] { "mouseMove 960,540", "mousePress Left", "wheel 4", "mouseRelease Left" }, inputs.Skip(inputs.IndexOf("wheel 4") - 2));
        }

        [Fact]
        public void TurnWhilePressed_Reset_ClearsTheKeptPositionAndGoesToTheSavedOne()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            plugin.Settings(new { sret_1 = "Save", sfu_p_1 = "LOC", sfu_wp_1 = "RE", slx_p_1 = "100", sly_p_1 = "200", mpl_1 = "false" });
            plugin.Turn(3);
            plugin.Wait(600);
            plugin.Event("dialDown");
            // A turn while pressed with RE clears the position kept by Save and goes to the saved
            // 100,200.
            plugin.Turn(1, pressed: true);
            plugin.Turn(1, pressed: true);
            plugin.Event("dialUp");
            plugin.Wait(300);
            plugin.Settings(new { sret_1 = "None" });
            plugin.Turn(2);
            plugin.Wait(600);
            plugin.Press();
            plugin.Wait(300);
            List<JObject> lines = plugin.Finish();

            // The None turn starts at 100,200 and ends at 104,200; LOC then goes to the saved
            // 100,200, not to the cleared 969,540.
            Assert.Equal(new[] { "mouseMove 969,540", "mouseMove 100,200", "mouseMove 104,200", "mouseMove 100,200" }, lines.Inputs());
        }
    }
}
