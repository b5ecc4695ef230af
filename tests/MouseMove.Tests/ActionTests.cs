/*
 * Each test drives the plug-in through a Plugin session: it sends host events such as appear,
 * settings, dial turns and the inspector appearing, ends the session, and checks the JSON lines it
 * returns. Those lines hold the layouts and feedback drawn, the settings saved and the simulated
 * inputs. Feedback is checked against the layout files shipped beside the tests. An error line
 * from the host anywhere in the session fails AssertNoErrors.
 */
using Newtonsoft.Json.Linq;

namespace MouseMove.Tests
{
    /// <summary>
    /// Appear, settings from the property inspector, admin mode and disappear.
    /// </summary>
    public class ActionTests
    {
        /// <summary>
        /// Gives the item keys of a layout file copied next to the tests. The host rejects feedback
        /// keys outside the current layout with an error line, and this list lets a test check
        /// every drawn key directly.
        /// </summary>
        private static string[] LayoutKeys(string layout)
        {
            return JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Layouts", layout)))["items"].Select(x => (string)x["key"]).ToArray();
        }

        [Fact]
        public void ExampleSession_DrawsMovesAndSaves_WithoutErrors()
        {
            using Plugin plugin = new Plugin();
            // Replays session.jsonl line by line as raw host events, so editing that file can
            // break the assertions below.
            foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, "session.jsonl")))
            {
                plugin.SendLine(line);
            }
            List<JObject> lines = plugin.End();

            lines.AssertNoErrors();
            // Single: this session must set a layout exactly once, so a replay that switched
            // layouts fails here.
            Assert.Single(lines.Sent("setFeedbackLayout"));
            Assert.NotEmpty(lines.Sent("setFeedback"));
            Assert.NotEmpty(lines.Sent("setSettings"));
            Assert.Contains("mousePress Left", lines.Inputs());
            // The desktop pointer starts at the screen centre, 960,540, so 969,540 means the
            // session moved the pointer 9 pixels right.
            Assert.Contains("mouseMove 969,540", lines.Inputs());
        }

        [Fact]
        public void Appear_WithoutSettings_DrawsTwoItemsWithTheFirstSelectedAndSavesTheDefaults()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            // With no settings the plug-in must pick the two-item layout L2 and the 1x2
            // background, with item 1 selected and item 2 dimmed.
            Assert.Equal("Layouts/L2.json", (string)lines.Sent("setFeedbackLayout").Single()["layout"]);
            JObject strip = lines.Sent("setFeedback").First();
            Assert.Equal("Images/1x2-Background.png", (string)strip["background"]["value"]);
            Assert.Equal("Images/Arrow-Selector.png", (string)strip["selected_i1"]["value"]);
            Assert.False((bool)strip["selected_i2"]["enabled"]);
            Assert.Equal(0.4, (double)strip["dimmer_i2"]["opacity"]);
            // LastSaved is the payload of the last setSettings line. The defaults are saved here
            // because appear brought none; the next test expects no save when settings come with
            // appear.
            JObject saved = lines.LastSaved();
            Assert.Equal("RUN", (string)saved["sft"]);
            Assert.Equal("tab1", (string)saved["sti"]);
            Assert.True((bool)saved["act_2"]);
            Assert.False((bool)saved["act_3"]);
        }

        [Fact]
        public void Appear_WithSavedSettings_StartsFromThemAndSavesNothing()
        {
            using Plugin plugin = new Plugin();
            // act_4 with sti tab3 should give layout L4 with the 2x2 background and item 3
            // selected, and op 70 should give dimmer opacity 0.7.
            plugin.Appear(new { act_4 = true, sti = "tab3", op = 70 });
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            Assert.Equal("Layouts/L4.json", (string)lines.Sent("setFeedbackLayout").Single()["layout"]);
            JObject strip = lines.Sent("setFeedback").First();
            Assert.Equal("Images/2x2-Background.png", (string)strip["background"]["value"]);
            Assert.True((bool)strip["selected_i3"]["enabled"]);
            Assert.Equal(0.7, (double)strip["dimmer_i1"]["opacity"]);
            Assert.Empty(lines.Sent("setSettings"));
        }

        [Fact]
        public void Settings_ItemsThreeAndFour_RedrawWithTheirLayoutsAndSave()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // Values come as strings, as the property inspector sends them. Each item switched on
            // should move to the next layout: L2, then L3, then L4.
            plugin.Settings(new { act_3 = "true" });
            plugin.Settings(new { act_4 = "true" });
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            Assert.Equal(new[] { "Layouts/L2.json", "Layouts/L3.json", "Layouts/L4.json" }, lines.Sent("setFeedbackLayout").Select(x => (string)x["layout"]));
            // Takes the first feedback after each layout switch and checks all of its keys against
            // that layout, so no key of the previous layout is drawn on the new one.
            int l3 = lines.FindIndex(x => (string)x["payload"]?["layout"] == "Layouts/L3.json");
            int l4 = lines.FindIndex(x => (string)x["payload"]?["layout"] == "Layouts/L4.json");
            JObject drawnOnL3 = (JObject)lines.Skip(l3).First(x => (string)x["event"] == "setFeedback")["payload"];
            JObject drawnOnL4 = (JObject)lines.Skip(l4).First(x => (string)x["event"] == "setFeedback")["payload"];
            Assert.Equal("Images/1x3-Background.png", (string)drawnOnL3["background"]["value"]);
            Assert.All(drawnOnL3.Properties(), x => Assert.Contains(x.Name, LayoutKeys("L3.json")));
            Assert.True(drawnOnL4.ContainsKey("selected_i4"));
            Assert.All(drawnOnL4.Properties(), x => Assert.Contains(x.Name, LayoutKeys("L4.json")));
            Assert.True((bool)lines.LastSaved()["act_4"]);
        }

        [Fact]
        public void Settings_ShownTitle_IsDrawnOnTheStrip()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            // Title settings for item 2 are sent with the _d_2 suffix, and the saved settings are
            // expected under st_d1_2 and title_d1_2.
            plugin.Settings(new { st_d_2 = "true", title_d_2 = "Zoom", tc_d_2 = "#FF0000" });
            plugin.Wait(700);
            List<JObject> lines = plugin.Finish();

            lines.AssertNoErrors();
            // The last feedback carrying title_i2 must hold the text and colour as given.
            JObject title = (JObject)lines.Sent("setFeedback").Last(x => x["title_i2"] != null)["title_i2"];
            Assert.Equal("Zoom", (string)title["value"]);
            Assert.Equal("#FF0000", (string)title["color"]);
            Assert.True((bool)lines.LastSaved()["st_d1_2"]);
            Assert.Equal("Zoom", (string)lines.LastSaved()["title_d1_2"]);
        }

        [Fact]
        public void PropertyInspectorAppears_GetsTheSettings()
        {
            using Plugin plugin = new Plugin();
            plugin.Appear();
            plugin.Event("propertyInspectorDidAppear");
            List<JObject> lines = plugin.Finish();

            // One inspector appearance gives exactly one sendToPropertyInspector, carrying the
            // current settings, here the default tab.
            Assert.Equal("tab1", (string)lines.Sent("sendToPropertyInspector").Single()["sti"]);
        }

        [Fact]
        public void AdminWord_TogglesTheTriggerFileAndTheAdminSections()
        {
            using Plugin plugin = new Plugin();
            // EnableAdmin.txt in the session folder is what the admin word creates and removes.
            string triggerFile = Path.Combine(plugin.Folder, "EnableAdmin.txt");
            plugin.Appear();
            // Sending the same word twice toggles: the first time creates the file and sets ia,
            // the second removes the file and clears ia and ss_3.
            plugin.Settings(new { am = "Mira" });
            // Waits for a line whose payload has ia true before the file and the saved settings
            // are checked.
            plugin.WaitFor(x => (bool?)x["payload"]?["ia"] == true);
            Assert.True(File.Exists(triggerFile));
            JObject saved = plugin.Lines.LastSaved();
            // The word is saved back as empty, so it is not kept in the settings.
            Assert.Equal("", (string)saved["am"]);
            Assert.True((bool)saved["ss_3"]);
            Assert.False((bool)saved["nia"]);

            plugin.Settings(new { am = "Mira" });
            List<JObject> lines = plugin.Finish();

            Assert.False(File.Exists(triggerFile));
            Assert.False((bool)lines.LastSaved()["ia"]);
            Assert.False((bool)lines.LastSaved()["ss_3"]);
        }

        [Fact]
        public void Disappear_StopsTheTimers()
        {
            using Plugin plugin = new Plugin();
            // Item 1 maps to the key "a", so one turn should give exactly a press and release of
            // VcA.
            plugin.Appear(new { ft_1 = true, mpkc_1 = "a", act_1 = true, act_2 = true, sti = "tab1", t2 = 280 });
            plugin.Turn(1);
            // The session keeps going 800 ms after its end, so any key input or turn-end redraw
            // that arrives late still shows in the lines checked below.
            List<JObject> lines = plugin.Finish(waitAfterMs: 800);

            lines.AssertNoErrors();
            Assert.Equal(new[] { "keyPress VcA", "keyRelease VcA" }, lines.Inputs());
            // The turn's end (the direction arrow turned off) never comes.
            Assert.DoesNotContain(lines.Sent("setFeedback"), x => (bool?)x["direction"]?["enabled"] == false);
        }
    }
}
