/*
 * Switching the el setting on and off should create and then delete EnableLogging.txt. Lines are
 * written to MouseMove.log only while that file exists.
 */
namespace MouseMove.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void LoggingSetting_CreatesTheTriggerFile_AndLogsOnlyWhileItExists()
        {
            using Plugin plugin = new Plugin();
            string triggerFile = Path.Combine(plugin.Folder, "EnableLogging.txt");
            string log = Path.Combine(plugin.Folder, "MouseMove.log");
            plugin.Appear();
            plugin.Settings(new { el = "true" });
            plugin.Turn(3);
            plugin.Wait(600);
            plugin.WaitFor(x => (string)x["payload"]?["direction"]?["value"] == "Images/Right.png");
            Assert.True(File.Exists(triggerFile));

            plugin.Settings(new { el = "false" });
            // Waits up to 10 s for the delete, then 300 ms more so a pending write lands before
            // the log is read.
            Assert.True(SpinWait.SpinUntil(() => !File.Exists(triggerFile), 10000));
            Thread.Sleep(300);
            string logged = File.ReadAllText(log);
            plugin.Turn(3);
            plugin.Wait(600);
            plugin.Finish();

            Assert.Contains("DEBUG Dial_Common:DialRotate_NotPressed", logged);
            // The second turn must add nothing: the log has to equal the copy read after logging
            // was turned off.
            Assert.Equal(logged, File.ReadAllText(log));
        }
    }
}
