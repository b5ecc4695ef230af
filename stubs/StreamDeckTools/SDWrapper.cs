// Stand-in for the Stream Deck host and the SDK's entry point. It reads the host's events from standard
// input, one JSON object a line in the Stream Deck message form, hands each to the action of its context,
// and writes what the plug-in sends back to standard output. {"event":"wait","ms":N} pauses the session.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using BarRaider.SdTools.Payloads;

namespace BarRaider.SdTools
{
    public static class SDWrapper
    {
        /// <summary>
        /// The args are ignored here. The real SDK reads the host's port and plug-in id from them
        /// and connects over WebSocket, while this reads events from standard input until it ends.
        /// </summary>
        public static void Run(string[] args)
        {
            Dictionary<string, Type> actionTypes = FindActionTypes();
            Dictionary<string, (SDConnection Connection, EncoderBase Action)> actions = new Dictionary<string, (SDConnection, EncoderBase)>();

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (string.IsNullOrWhiteSpace(line)) continue;
                try
                {
                    HandleEvent(JObject.Parse(line), actionTypes, actions);
                }
                catch (Exception e)
                {
                    if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    WriteError($"event {line} failed: {e.GetType().Name}: {e.Message}");
                    Console.Error.WriteLine(e);
                }
            }

            foreach (var entry in actions.Values)
            {
                entry.Action.Dispose();
            }
        }

        private static void HandleEvent(JObject message, Dictionary<string, Type> actionTypes, Dictionary<string, (SDConnection Connection, EncoderBase Action)> actions)
        {
            string eventName = (string)message["event"];
            string context = (string)message["context"];
            JObject payload = message["payload"] as JObject ?? new JObject();

            // No such event exists in Stream Deck: it only pauses the session here.
            if (eventName == "wait")
            {
                Thread.Sleep((int)message["ms"]);
                return;
            }

            if (eventName == "willAppear")
            {
                string actionId = (string)message["action"];
                if (!actionTypes.TryGetValue(actionId ?? string.Empty, out Type type))
                {
                    WriteError($"no action is named '{actionId}'");
                    return;
                }
                SDConnection connection = new SDConnection(context, (string)message["device"]);
                actions[context] = (connection, (EncoderBase)Activator.CreateInstance(type, connection, payload.ToObject<InitialPayload>()));
                return;
            }

            if (context == null || !actions.TryGetValue(context, out var entry))
            {
                WriteError($"no action has the context '{context}'");
                return;
            }

            switch (eventName)
            {
                case "dialRotate":
                    entry.Action.DialRotate(payload.ToObject<DialRotatePayload>());
                    break;
                case "dialDown":
                    entry.Action.DialDown(payload.ToObject<DialPayload>());
                    break;
                case "dialUp":
                    entry.Action.DialUp(payload.ToObject<DialPayload>());
                    break;
                case "touchTap":
                    entry.Action.TouchPress(payload.ToObject<TouchpadPressPayload>());
                    break;
                case "didReceiveSettings":
                    entry.Action.ReceivedSettings(payload.ToObject<ReceivedSettingsPayload>());
                    break;
                case "propertyInspectorDidAppear":
                    entry.Connection.RaisePropertyInspectorDidAppear();
                    break;
                case "willDisappear":
                    actions.Remove(context);
                    entry.Action.Dispose();
                    break;
                default:
                    WriteError($"unknown event '{eventName}'");
                    break;
            }
        }

        /// <summary>
        /// Every loaded class that carries a [PluginActionId], by its action name.
        /// </summary>
        private static Dictionary<string, Type> FindActionTypes()
        {
            Dictionary<string, Type> result = new Dictionary<string, Type>();
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in types)
                {
                    PluginActionIdAttribute attribute = type.GetCustomAttribute<PluginActionIdAttribute>();
                    // Only EncoderBase types are found, so a keypad action with this attribute is
                    // reported as unknown here, unlike the real SDK.
                    if (attribute != null && typeof(EncoderBase).IsAssignableFrom(type)) result[attribute.ActionId] = type;
                }
            }
            return result;
        }

        /// <summary>
        /// Console.Out is synchronized, so lines written from several threads never mix.
        /// </summary>
        internal static void Write(JObject message)
        {
            Console.Out.WriteLine(message.ToString(Formatting.None));
        }

        internal static void WriteError(string text)
        {
            Write(new JObject { ["error"] = text });
        }
    }
}
