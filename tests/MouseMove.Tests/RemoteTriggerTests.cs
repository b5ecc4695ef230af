/*
 * Runs the multi-dial action inside the test process instead of as a child process, capturing its
 * printed lines by redirecting Console.Out. A Remote ID stored on slot 2 lets RadioController
 * trigger that slot's function by name; the test changes settings between sends and checks the
 * inputs added each time.
 */
using BarRaider.SdTools;
using Newtonsoft.Json.Linq;

namespace MouseMove.Tests
{
    /// <summary>
    /// The remote trigger runs inside the plug-in: a sender hands a Remote ID to the radio.
    /// </summary>
    public class RemoteTriggerTests
    {
        [Fact]
        public void RemoteId_TapsOrPressesTheAttachedSlot_UntilItIsCleared()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // The action prints its inputs and settings as JSON lines to the console, so they land
            // in output; the finally block restores the real writer.
            Console.SetOut(output);
            try
            {
                SDConnection connection = new SDConnection("remote", "d1");
                using PluginActionMouseMultiDial action = new PluginActionMouseMultiDial(connection, new InitialPayload { Settings = new JObject() });
                void Settings(object settings) => action.ReceivedSettings(new ReceivedSettingsPayload { Settings = JObject.FromObject(settings) });
                List<JObject> Printed() => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(JObject.Parse).ToList();

                // ri_2 attaches R7 to slot 2, whose screen function is a left click and whose
                // press function is the key z.
                Settings(new { ri_2 = "R7", sfu_s_2 = "MB", mpl_s_2 = "true", sfu_p_2 = "KEY", mpk_p_2 = "z" });
                RadioController.Instance.Send("R7");
                Assert.Equal(new[] { "mousePress Left", "mouseRelease Left" }, Printed().Inputs());
                Settings(new { op = "50" });
                // Any settings change makes the action save again; the saved sti shows that the
                // trigger also selected slot 2.
                Assert.Equal("tab2", (string)Printed().LastSaved()["sti"]);

                // srix_2 = P switches the trigger to the press function, so the next send types z.
                Settings(new { srix_2 = "P" });
                RadioController.Instance.Send("R7");
                Assert.Equal(new[] { "keyPress VcZ", "keyRelease VcZ" }, Printed().Inputs().Skip(2));

                Settings(new { ri_2 = "" });
                RadioController.Instance.Send("R7");
                // After ri_2 is cleared the send does nothing: the count stays at the four inputs
                // of the first two sends.
                Assert.Equal(4, Printed().Inputs().Count);
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
