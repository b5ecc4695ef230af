/*
 * Checks that a custom strip file replaces the strip's built-in images with images beside it, and
 * that each edit to the file is redrawn. When the file names an image that does not exist, the
 * background goes back to the built-in one. One PNG is copied under four names so that every image
 * the file names exists.
 */
using Newtonsoft.Json.Linq;

namespace MouseMove.Tests
{
    public class CustomImageTests
    {
        /// <summary>
        /// Only the background name changes between calls; the selector and right arrow stay
        /// sel.png and right.png.
        /// </summary>
        private static void WriteStrip(string file, string background)
        {
            File.WriteAllText(file, $"<DialStrip><Multi><Background1x2 image=\"{background}\" /><Selected image=\"sel.png\" /><DirectionRight image=\"right.png\" /></Multi></DialStrip>");
        }

        private static Func<JObject, bool> Background(string value)
        {
            return x => (string)x["payload"]?["background"]?["value"] == value;
        }

        [Fact]
        public void CustomFile_ReplacesTheStripImages_AndRedrawsWhenItChanges()
        {
            using Plugin plugin = new Plugin();
            Directory.CreateDirectory(Path.Combine(plugin.Folder, "Documents", "Trevliga Spel"));
            string folder = Directory.CreateDirectory(Path.Combine(plugin.Folder, "strip")).FullName;
            foreach (string image in new[] { "bg.png", "bg2.png", "sel.png", "right.png" })
            {
                File.Copy(Path.Combine(AppContext.BaseDirectory, "Images", "Left.png"), Path.Combine(folder, image));
            }
            string file = Path.Combine(folder, "strip.xml");
            WriteStrip(file, "bg.png");

            plugin.Appear();
            // The path arrives as a browser file input gives it, with an escaped C:\fakepath\
            // prefix. The saved b1 must still be the real path and bif the file name.
            plugin.Settings(new { bi = Uri.EscapeDataString(@"C:\fakepath\") + file });
            plugin.WaitFor(Background(Path.Combine(folder, "bg.png")));
            plugin.Turn(3);
            plugin.WaitFor(x => (string)x["payload"]?["direction"]?["value"] == Path.Combine(folder, "right.png"));
            WriteStrip(file, "bg2.png");
            plugin.WaitFor(Background(Path.Combine(folder, "bg2.png")));
            WriteStrip(file, "missing.png");
            // missing.png does not exist, so the background falls back to the built-in 1x2 image.
            // The selector drawn last is still expected to be the custom sel.png.
            plugin.WaitFor(Background("Images/1x2-Background.png"));
            plugin.Wait(500);
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            Assert.Equal(Path.Combine(folder, "sel.png"), (string)lines.Sent("setFeedback").Last(x => x["selected_i1"] != null)["selected_i1"]["value"]);
            Assert.Equal("Images/1x2-Background.png", (string)lines.Sent("setFeedback").Last(x => x["background"] != null)["background"]["value"]);
            JObject saved = lines.LastSaved();
            Assert.Equal(file, (string)saved["b1"]);
            Assert.Equal("strip.xml", (string)saved["bif"]);
            Assert.True((bool)saved["sbib"]);
        }
    }
}
