// Stand-in for the StreamDeck-Tools SDK's connection to the Stream Deck host. What the plug-in sends is
// written to standard output, one JSON line each. Like the real host, it loads the layout it is told to
// use and the images it is told to draw, and reports what it cannot draw as an {"error":...} line.
using Newtonsoft.Json.Linq;

namespace BarRaider.SdTools
{
    public class SDConnection
    {
        private readonly object drawLock = new object();

        /// <summary>
        /// Item key to item type of the current layout; null while no layout is loaded.
        /// </summary>
        private Dictionary<string, string> layoutItems = null;

        public SDConnection(string contextId, string deviceId)
        {
            ContextId = contextId;
            DeviceId = deviceId;
        }

        public string ContextId { get; }

        public string DeviceId { get; }

        public event EventHandler OnPropertyInspectorDidAppear;

        internal void RaisePropertyInspectorDidAppear()
        {
            OnPropertyInspectorDidAppear?.Invoke(this, EventArgs.Empty);
        }

        public Task SetFeedbackLayoutAsync(string layout)
        {
            lock (drawLock)
            {
                Send("setFeedbackLayout", new JObject { ["layout"] = layout });
                layoutItems = null;
                try
                {
                    JObject layoutFile = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, layout)));
                    layoutItems = layoutFile["items"].ToDictionary(item => (string)item["key"], item => (string)item["type"]);
                }
                catch (Exception e)
                {
                    SDWrapper.WriteError($"{ContextId}: layout '{layout}' cannot be loaded: {e.Message}");
                }
            }
            return Task.CompletedTask;
        }

        public Task SetFeedbackAsync(Dictionary<string, object> feedback)
        {
            lock (drawLock)
            {
                JObject payload = JObject.FromObject(feedback);
                Send("setFeedback", payload);
                foreach (JProperty item in payload.Properties())
                {
                    if (layoutItems == null || !layoutItems.TryGetValue(item.Name, out string type))
                    {
                        SDWrapper.WriteError($"{ContextId}: '{item.Name}' is not an item of the current layout");
                    }
                    else if (type == "pixmap" && ImageOf(item.Value) is string image && !File.Exists(Path.Combine(AppContext.BaseDirectory, image)))
                    {
                        SDWrapper.WriteError($"{ContextId}: image '{image}' of '{item.Name}' does not exist");
                    }
                }
            }
            return Task.CompletedTask;
        }

        public Task SetSettingsAsync(JObject settings)
        {
            Send("setSettings", settings);
            return Task.CompletedTask;
        }

        public Task SendToPropertyInspectorAsync(JObject settings)
        {
            Send("sendToPropertyInspector", settings);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The image a pixmap value names: the value itself when it is a string, else its "value" field.
        /// </summary>
        private static string ImageOf(JToken value)
        {
            if (value is JObject item) return (string)item["value"];
            return value.Type == JTokenType.String ? (string)value : null;
        }

        private void Send(string eventName, JObject payload)
        {
            SDWrapper.Write(new JObject { ["event"] = eventName, ["context"] = ContextId, ["payload"] = payload });
        }
    }
}
