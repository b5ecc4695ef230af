// Stand-in for the StreamDeck-Tools SDK (BarRaider.SdTools), which is not served here: the action base
// class, the payloads the host hands to an action, and the attribute that names an action.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BarRaider.SdTools
{
    public enum TracingLevel
    {
        DEBUG,
        WARN,
        ERROR
    }

    /// <summary>
    /// Names the action (the manifest's UUID) that the host creates this class for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PluginActionIdAttribute : Attribute
    {
        public PluginActionIdAttribute(string actionId)
        {
            ActionId = actionId;
        }

        public string ActionId { get; }
    }

    public class KeyCoordinates
    {
        [JsonProperty("column")]
        public int Column { get; set; }

        [JsonProperty("row")]
        public int Row { get; set; }
    }

    /// <summary>
    /// What the host hands to a new action: its saved settings and its place on the device.
    /// </summary>
    public class InitialPayload
    {
        [JsonProperty("settings")]
        public JObject Settings { get; set; }

        [JsonProperty("coordinates")]
        public KeyCoordinates Coordinates { get; set; } = new KeyCoordinates();
    }

    public class ReceivedSettingsPayload
    {
        [JsonProperty("settings")]
        public JObject Settings { get; set; }
    }

    public class ReceivedGlobalSettingsPayload
    {
    }

    /// <summary>
    /// Base of a dial (encoder) action. The host calls one member for each event of the action's context.
    /// </summary>
    public abstract class EncoderBase : IDisposable
    {
        protected EncoderBase(SDConnection connection, InitialPayload payload)
        {
            Connection = connection;
        }

        protected SDConnection Connection { get; }

        public abstract void DialRotate(Payloads.DialRotatePayload payload);

        public abstract void DialDown(Payloads.DialPayload payload);

        public abstract void DialUp(Payloads.DialPayload payload);

        public abstract void TouchPress(Payloads.TouchpadPressPayload payload);

        public abstract void ReceivedSettings(ReceivedSettingsPayload payload);

        public abstract void ReceivedGlobalSettings(ReceivedGlobalSettingsPayload payload);

        public abstract void SecondActivation();

        public abstract void Dispose();
    }
}

namespace BarRaider.SdTools.Payloads
{
    public class DialRotatePayload
    {
        [JsonProperty("ticks")]
        public int Ticks { get; set; }

        [JsonProperty("pressed")]
        public bool IsDialPressed { get; set; }
    }

    public class DialPayload
    {
        /// <summary>
        /// The host sends "Encoder"; the plug-in's own simulated events carry their own name.
        /// </summary>
        [JsonProperty("controller")]
        public string Controller { get; set; } = "Encoder";
    }

    public class TouchpadPressPayload
    {
        [JsonProperty("tapPos")]
        public int[] TapPosition { get; set; }

        [JsonProperty("hold")]
        public bool IsLongPress { get; set; }

        [JsonProperty("controller")]
        public string Controller { get; set; } = "Encoder";
    }
}
