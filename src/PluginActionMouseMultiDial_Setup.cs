namespace MouseMove
{
    using BarRaider.SdTools;
    using BarRaider.SdTools.Payloads;
    using Newtonsoft.Json.Linq;
    using StreamDeckLogger;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;

    [PluginActionId("mousemove.multidial")]
    public partial class PluginActionMouseMultiDial : EncoderBase
    {
        private PluginSettings settings;
        private Dial_Common common;
        /// <summary>
        /// Set by the CheckParameter helpers when a received setting changed a value.
        /// </summary>
        private bool isChanged = false;

        /// <summary>
        /// The layout last sent to the host, and the layout the display cache was built for.
        /// </summary>
        private string CurrentLayout = null;
        private string LastLayout = null;
        /// <summary>
        /// The strip elements last sent, by key.
        /// </summary>
        private Dictionary<string, object> LastDisplayItems = new Dictionary<string, object>();

        private int Row;
        private int Column;

        private Thread SaveThread = null;
        private CancellationTokenSource SaveThreadToken = null;
        private bool IsVisibleInPropertyInspector = false;

        public PluginActionMouseMultiDial(SDConnection connection, InitialPayload payload) : base(connection, payload)
        {
            bool isNew = payload.Settings == null || payload.Settings.Count == 0;
            settings = isNew ? PluginSettings.CreateDefaultSettings() : payload.Settings.ToObject<PluginSettings>();
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:Constructor [{Connection.ContextId} new settings={isNew}]");

            Row = payload.Coordinates.Row;
            Column = payload.Coordinates.Column;

            common = new Dial_Common(settings, connection, UpdateEditor, UpdateStrip, true);

            // Same arguments as Dispose detaches with.
            for (int i = 1; i < 5; i++)
            {
                string remoteId = GetStringValue("Remote_ID", i);
                if (GetBoolValue("Item_Active", i) && !string.IsNullOrEmpty(remoteId))
                    RadioController.Instance.Attach(Row, Column, remoteId, $"{Connection.ContextId}{i}", Connection.DeviceId, Radio_Callback);
            }

            PrepareLoggingCheckbox();
            ShowHideThings();
            common.HandleCustomFile();
            PrepareCustomFile();
            HandleLayout();
            UpdateStrip();

            if (isNew) SaveSettings();

            Connection.OnPropertyInspectorDidAppear += Connection_OnPropertyInspectorDidAppear;
        }

        public override void DialRotate(DialRotatePayload payload)
        {
            common.DialRotate(payload);
        }

        public override void DialDown(DialPayload payload)
        {
            common.Dial_Pressed(payload);
        }

        public override void DialUp(DialPayload payload)
        {
            common.Dial_Released(payload);
        }

        /// <summary>
        /// Called by Dial_Common when a snap message or a saved position changed.
        /// </summary>
        private void UpdateEditor()
        {
            ShowHideThings();
            SaveSettings();
            SendMessage();
        }

        /// <summary>
        /// A remote sender triggered a slot: the key's last digit is the slot, and its target taps
        /// the item ("T") or presses and releases the dial ("P").
        /// </summary>
        private void Radio_Callback(string key)
        {
            int slot = Tools.GetInt(key[key.Length - 1].ToString());
            string target = GetStringValue("Selected_Remote_ID_Target", slot);
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:Radio_Callback [{Connection.ContextId} slot={slot}, target={target}]");

            if (target == "T")
            {
                common.TouchPress(new TouchpadPressPayload { TapPosition = common.GetItemToTouch(slot), Controller = "Radio_Callback" });
            }
            else if (target == "P")
            {
                DialPayload dialPayload = new DialPayload { Controller = "Radio_Callback" };
                common.Dial_Pressed(dialPayload);
                common.Dial_Released(dialPayload);
            }
        }

        private void Connection_OnPropertyInspectorDidAppear(object sender, EventArgs e)
        {
            ShowHideThings();
            SendMessage();
        }

        private void RemoveStreamDeckEvents()
        {
            Connection.OnPropertyInspectorDidAppear -= Connection_OnPropertyInspectorDidAppear;
        }

        /// <summary>
        /// The name and the remove button the property inspector shows for the custom file.
        /// </summary>
        private void PrepareCustomFile()
        {
            bool hasFile = !string.IsNullOrWhiteSpace(settings.CustomFileFullPath);
            settings.CustomFileFilename = hasFile ? Path.GetFileName(settings.CustomFileFullPath) : string.Empty;
            settings.Show_CustomFileRemove = hasFile;
        }

        /// <summary>
        /// Each section shows while the selected item is active, or to an admin.
        /// </summary>
        private void FixSectionDisplay()
        {
            bool show = common.SelectedItem.Item_Active || Admin.Instance.IsAdmin;

            settings.Rotate_Section_Show = show;
            settings.Rotate_Section_Hide = !show;
            settings.RotateWP_Section_Show = show;
            settings.RotateWP_Section_Hide = !show;
            settings.Press_Section_Show = show;
            settings.Press_Section_Hide = !show;
            settings.Screen_Section_Show = show;
            settings.Screen_Section_Hide = !show;
            settings.Display_Section_Show = show;
            settings.Display_Section_Hide = !show;
            settings.Options_Section_Show = show;
            settings.Options_Section_Hide = !show;
        }

        private JObject GetImageJson(string path)
        {
            return new JObject { ["enabled"] = true, ["value"] = path.Replace("\\", "/") };
        }

        /// <summary>
        /// A title in its colour.
        /// </summary>
        private JObject GetJson(string text, string color)
        {
            return new JObject { ["enabled"] = true, ["value"] = text, ["color"] = color };
        }

        /// <summary>
        /// The dimmer over a non-selected item, at NonSelectedItemsOpacity percent.
        /// </summary>
        private JObject GetOpacityJson()
        {
            return new JObject { ["enabled"] = true, ["opacity"] = settings.NonSelectedItemsOpacity / 100.0 };
        }
    }
}
