/*
 * Drives the touch-strip display of a dial action that holds two to four items, and maps string
 * values from settings messages onto a settings object through reflection. HandleLayout picks a
 * layout file from which of items 3 and 4 are active. UpdateStrip then builds a map of layout keys
 * to JSON values for the background, the selector arrow, the dimmers and the titles, and diffs it
 * against the last map sent so only changed keys reach SetFeedbackAsync. The CheckParameter_*
 * helpers compare incoming strings with properties named "prop" or "prop_idx", write any
 * difference and raise the shared isChanged flag. ShowHideThings derives the visibility flags, and
 * SaveHandler saves after a 500 ms pause unless it is cancelled first.
 */
namespace MouseMove
{
    using BarRaider.SdTools;
    using Newtonsoft.Json.Linq;
    using StreamDeckLogger;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection.Metadata;
    using System.Runtime.ExceptionServices;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public partial class PluginActionMouseMultiDial : EncoderBase
    {
        /// <summary>
        /// Feedback value that hides a layout element; one shared instance is reused for every
        /// hidden key in every strip map.
        /// </summary>
        private static JObject DisabledJson = JObject.Parse("{ enabled: false }");
        /// <summary>
        /// Feedback value that shows a layout element without changing its content.
        /// </summary>
        private static JObject EnabledJson = JObject.Parse("{ enabled: true }");

        /// <summary>
        /// Runs with a boxed CancellationToken as its argument. It waits up to 500 ms, and if the
        /// token is cancelled in that time it returns without saving, so a caller that cancels and
        /// starts a new handler gets one save instead of several.
        /// </summary>
        void SaveHandler(object token)
        {
            try
            {
                // A null or non-CancellationToken argument throws here; the empty catch swallows
                // it and nothing is saved.
                CancellationToken cancelation = (CancellationToken)token;
                // WaitAny returns as soon as the token's handle is signalled or the timeout ends;
                // the cancellation check below tells the two cases apart.
                WaitHandle.WaitAny(new WaitHandle[] { cancelation.WaitHandle }, TimeSpan.FromMilliseconds(500));
                if (cancelation.IsCancellationRequested)
                    return;
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:SaveHandler [{Connection?.ContextId} saving settings]");
                // The returned task is not awaited, so the handler ends once the send has been
                // started.
                SaveSettings();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Item 4 takes precedence over item 3, and L2 is the fallback. For example, items 3 and 4
        /// both active gives "L4.json", only item 3 active gives "L3.json", and neither gives
        /// "L2.json".
        /// </summary>
        void HandleLayout()
        {

            string newLayout = "L2.json";
            if (common.Items[4].Item_Active)
            {
                newLayout = "L4.json"; // 2x2 box
            }
            else if (common.Items[3].Item_Active)
            {
                newLayout = "L3.json"; // Template with 1x3
            }

            if (newLayout != CurrentLayout)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:HandleLayout [{Connection?.ContextId} Changing layout '{CurrentLayout}' => '{newLayout}'.");
                // Blocks until the layout request finishes. If it throws, CurrentLayout keeps the
                // old name, so the next call tries the change again.
                Connection.SetFeedbackLayoutAsync($"Layouts/{newLayout}").Wait();
                // UpdateStrip compares this value with LastLayout to decide whether its cache of
                // sent values must be thrown away.
                CurrentLayout = newLayout;
            }
            else
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:HandleLayout [{Connection?.ContextId} Keeping layout '{CurrentLayout}'.");
            }
        }
        /// <summary>
        /// Builds the complete feedback map on every call and sends only the keys whose values
        /// differ from the last send. The 2x2 branch (settings.Item_Active_4) wins over the 1x3
        /// branch (Item_Active_3), and both win over 1x2. In each branch the selected item gets the
        /// arrow image and no dimmer, and every other item gets a dimmer.
        /// </summary>
        void UpdateStrip()
        {
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:UpdateStrip [start]");

            // Keys name elements of the feedback layout; values are JObjects or other objects
            // passed to SetFeedbackAsync.
            Dictionary<string, object> result = new Dictionary<string, object>();

            if (settings.Item_Active_4)
            {
                // A missing customSettings object or a null custom path both fall back to the
                // bundled default image.
                result.Add("background", GetImageJson(common.customSettings?.M_Background2x2 ?? "Images/2x2-Background.png"));
                if (common.SelectedItem.SelectedItem == 1)
                {
                    // Selected item 1 in the 2x2 layout: arrow on slot 1, dimmers on slots 2 to 4.
                    result.Add("selected_i1", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("selected_i2", DisabledJson);
                    result.Add("selected_i3", DisabledJson);
                    result.Add("selected_i4", DisabledJson);
                    result.Add("dimmer_i1", DisabledJson);
                    result.Add("dimmer_i2", GetOpacityJson());
                    result.Add("dimmer_i3", GetOpacityJson());
                    result.Add("dimmer_i4", GetOpacityJson());
                }
                else if (common.SelectedItem.SelectedItem == 2)
                {
                    result.Add("selected_i1", DisabledJson);
                    result.Add("selected_i2", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("selected_i3", DisabledJson);
                    result.Add("selected_i4", DisabledJson);
                    result.Add("dimmer_i1", GetOpacityJson());
                    result.Add("dimmer_i2", DisabledJson);
                    result.Add("dimmer_i3", GetOpacityJson());
                    result.Add("dimmer_i4", GetOpacityJson());
                }
                else if (common.SelectedItem.SelectedItem == 3)
                {
                    result.Add("selected_i1", DisabledJson);
                    result.Add("selected_i2", DisabledJson);
                    result.Add("selected_i3", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("selected_i4", DisabledJson);
                    result.Add("dimmer_i1", GetOpacityJson());
                    result.Add("dimmer_i2", GetOpacityJson());
                    result.Add("dimmer_i3", DisabledJson);
                    result.Add("dimmer_i4", GetOpacityJson());
                }
                else
                {
                    // Any selected value other than 1, 2 or 3 lands here, so 0 or 7 both mark item
                    // 4 as selected.
                    result.Add("selected_i1", DisabledJson);
                    result.Add("selected_i2", DisabledJson);
                    result.Add("selected_i3", DisabledJson);
                    result.Add("selected_i4", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("dimmer_i1", GetOpacityJson());
                    result.Add("dimmer_i2", GetOpacityJson());
                    result.Add("dimmer_i3", GetOpacityJson());
                    result.Add("dimmer_i4", DisabledJson);
                }

                // Each title is shown only when the reflected Show_Title_D_n property is true; an
                // unknown property reads as false and hides the title.
                result.Add("title_i1", GetBoolValue("Show_Title_D", 1) ? GetJson(common.Items[1].Title_D, common.Items[1].TitleColor_D) : DisabledJson);
                result.Add("title_i2", GetBoolValue("Show_Title_D", 2) ? GetJson(common.Items[2].Title_D, common.Items[2].TitleColor_D) : DisabledJson);
                result.Add("title_i3", GetBoolValue("Show_Title_D", 3) ? GetJson(common.Items[3].Title_D, common.Items[3].TitleColor_D) : DisabledJson);
                result.Add("title_i4", GetBoolValue("Show_Title_D", 4) ? GetJson(common.Items[4].Title_D, common.Items[4].TitleColor_D) : DisabledJson);

            }
            else if (settings.Item_Active_3)
            {
                result.Add("background", GetImageJson(common.customSettings?.M_Background1x3 ?? "Images/1x3-Background.png"));
                if (common.SelectedItem.SelectedItem == 1)
                {
                    result.Add("selected_i1", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("selected_i2", DisabledJson);
                    result.Add("selected_i3", DisabledJson);
                    result.Add("dimmer_i1", DisabledJson);
                    result.Add("dimmer_i2", GetOpacityJson());
                    result.Add("dimmer_i3", GetOpacityJson());
                }
                else if (common.SelectedItem.SelectedItem == 2)
                {
                    result.Add("selected_i1", DisabledJson);
                    result.Add("selected_i2", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("selected_i3", DisabledJson);
                    result.Add("dimmer_i1", GetOpacityJson());
                    result.Add("dimmer_i2", DisabledJson);
                    result.Add("dimmer_i3", GetOpacityJson());
                }
                else
                {
                    // Any value other than 1 or 2 selects item 3 in the 1x3 layout, e.g. a
                    // selected item of 4 left over from the 2x2 layout.
                    result.Add("selected_i1", DisabledJson);
                    result.Add("selected_i2", DisabledJson);
                    result.Add("selected_i3", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("dimmer_i1", GetOpacityJson());
                    result.Add("dimmer_i2", GetOpacityJson());
                    result.Add("dimmer_i3", DisabledJson);
                }

                result.Add("title_i1", GetBoolValue("Show_Title_D", 1) ? GetJson(common.Items[1].Title_D, common.Items[1].TitleColor_D) : DisabledJson);
                result.Add("title_i2", GetBoolValue("Show_Title_D", 2) ? GetJson(common.Items[2].Title_D, common.Items[2].TitleColor_D) : DisabledJson);
                result.Add("title_i3", GetBoolValue("Show_Title_D", 3) ? GetJson(common.Items[3].Title_D, common.Items[3].TitleColor_D) : DisabledJson);
            }
            else
            {
                result.Add("background", GetImageJson(common.customSettings?.M_Background1x2 ?? "Images/1x2-Background.png"));

                // In the 1x2 layout every value other than 1 selects item 2.
                if (common.SelectedItem.SelectedItem == 1)
                {
                    result.Add("selected_i1", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("selected_i2", DisabledJson);
                    result.Add("dimmer_i1", DisabledJson);
                    result.Add("dimmer_i2", GetOpacityJson());
                }
                else
                {
                    result.Add("selected_i2", GetImageJson(common.customSettings?.M_Selected ?? "Images/Arrow-Selector.png"));
                    result.Add("selected_i1", DisabledJson);
                    result.Add("dimmer_i2", DisabledJson);
                    result.Add("dimmer_i1", GetOpacityJson());
                }

                result.Add("title_i1", GetBoolValue("Show_Title_D", 1) ? GetJson(common.Items[1].Title_D, common.Items[1].TitleColor_D) : DisabledJson);
                result.Add("title_i2", GetBoolValue("Show_Title_D", 2) ? GetJson(common.Items[2].Title_D, common.Items[2].TitleColor_D) : DisabledJson);
            }

            if (result.Count > 0)
            {
                var json = new StringBuilder();
                // After a layout switch the cache is emptied, so every key of the new map counts
                // as new and the whole map is sent to the new layout.
                if (CurrentLayout != LastLayout)
                {
                    // Clear the disaply items so we don't end up with tons of stuff lying around
                    LastDisplayItems = new Dictionary<string, object>();
                    LastLayout = CurrentLayout;
                }
                // ItemsChanged also writes the new values into LastDisplayItems, so the cache
                // always holds what was last sent.
                bool isChanged = ItemsChanged(result, LastDisplayItems, out Dictionary<string, object> changedThisTime);
                // Logging failures are caught here so they can't stop the feedback send below.
                try
                {
                    // The detailed log lists each changed key. A JObject whose compact text has
                    // 100 characters or more is cut to its first 50 characters plus "...}", so a
                    // 300-character image value logs as 54 characters.
                    if (MyLogger.ShouldILogInsane)
                    {
                        foreach (KeyValuePair<string, object> kvp in changedThisTime)
                        {
                            json.Append(kvp.Key).AppendFormat(":");
                            if (kvp.Value == null)
                                json.Append("null");
                            else
                            {
                                if (kvp.Value is string stringValue)
                                    json.Append(stringValue);
                                else if (kvp.Value is JObject jobject)
                                {
                                    string str = jobject.ToString(Newtonsoft.Json.Formatting.None);
                                    if (str.Length < 100)
                                        json.Append(str);
                                    else
                                        json.Append(str.Substring(0, 50)).Append("...}");
                                }
                                else
                                    json.Append(kvp.Value.ToString());
                            }
                            json.Append(", ");
                        }
                        MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:UpdateStrip [{Connection.ContextId} final result = (isChanged:{isChanged}) (Json:{json.ToString()})");
                    }
                    else if (MyLogger.ShouldILog)
                        MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:UpdateStrip [{Connection.ContextId} final result = (isChanged:{isChanged}) showing {changedThisTime.Count} items");
                }
                catch (Exception e)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"MultiCommon:UpdateStrip [{Connection?.ContextId} Exception1: {e}]");
                }

                if (isChanged)
                {
                    // Only the changed keys are sent; the task is not awaited, so the strip update
                    // completes on its own.
                    Connection.SetFeedbackAsync(changedThisTime);
                }

            }
            else
            {
                if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:UpdateStrip [{Connection.ContextId} final result = No values changed");
            }
        }

        /// <summary>
        /// Returns true when at least one key is new or has a different value. Keys that are in the
        /// cache but not in the new map are left as they are, and changed or new values replace the
        /// cached ones in place.
        /// </summary>
        private bool ItemsChanged(Dictionary<string, object> newResult, Dictionary<string, object> previousResult, out Dictionary<string, object> changedThisTime)
        {
            changedThisTime = new Dictionary<string, object>();
            foreach (string key in newResult.Keys)
            {
                if (previousResult.ContainsKey(key))
                {
                    // JObjects are compared by content, so a freshly built but identical image or
                    // opacity object is not sent again. The cached value under the same key must
                    // also be a JObject or null for the cast to succeed.
                    if (newResult[key] is JObject)
                    {
                        if (!JToken.DeepEquals((JObject)newResult[key], (JObject)previousResult[key]))
                        {
                            changedThisTime.Add(key, newResult[key]);
                            previousResult[key] = newResult[key];
                        }
                    }
                    else
                    {
                        // Non-JObject values are compared with object's reference equality, so two
                        // separately built strings with the same text count as a change.
                        if (newResult[key] != previousResult[key])
                        {
                            changedThisTime.Add(key, newResult[key]);
                            previousResult[key] = newResult[key];
                        }

                    }
                }
                else
                {
                    changedThisTime.Add(key, newResult[key]);
                    previousResult.Add(key, newResult[key]);
                }
            }
            return changedThisTime.Count > 0;
        }

        /// <summary>
        /// Applies a "true"/"false" string to a bool property. A null, empty or unparsable value
        /// changes nothing and returns false. Example: value "True" with the current value false
        /// sets the property, logs the change, returns true and raises isChanged.
        /// </summary>
        private bool CheckParameter_bool(string value, string prop, int? idx = null)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(value) && bool.TryParse(value, out bool parsed))
            {
                var current = GetBoolValue(prop, idx);
                if (current != parsed)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:ReceivedSettings [{Connection.ContextId} {prop} - {current} => {value}]");
                    SetBoolValue(prop, parsed, idx);
                    result = true;
                    // The class-level isChanged flag is only set here, never cleared, so it
                    // collects changes across several calls.
                    isChanged = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Same flow for int properties: "12" against a current 12 returns false, while "abc" is
        /// ignored because it does not parse.
        /// </summary>
        private bool CheckParameter_int(string value, string prop, int? idx = null)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(value) && int.TryParse(value, out int parsed))
            {
                var current = GetIntValue(prop, idx);
                if (current != parsed)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:ReceivedSettings [{Connection.ContextId} {prop} - {current} => {value}]");
                    SetIntValue(prop, parsed, idx);
                    result = true;
                    isChanged = true;
                }
            }
            return result;
        }
        /// <summary>
        /// An empty or null value is ignored, so this variant can never clear a string setting.
        /// </summary>
        private bool CheckParameter_string(string value, string prop, int? idx = null)
        {
            bool result = false;
            if (!string.IsNullOrEmpty(value))
            {
                var current = GetStringValue(prop, idx);
                if (current != value)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:ReceivedSettings [{Connection.ContextId} {prop} - {current} => {value}]");
                    SetStringValue(prop, value, idx);
                    result = true;
                    isChanged = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike CheckParameter_string, this one also writes empty or null values, which lets a
        /// setting be cleared. A null incoming value against "" counts as a change.
        /// </summary>
        private bool CheckParameter_string_allowEmpty(string value, string prop, int? idx = null)
        {
            bool result = false;
            var current = GetStringValue(prop, idx);
            if (current != value)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:ReceivedSettings [{Connection.ContextId} {prop} - {current} => {value}]");
                SetStringValue(prop, value, idx);
                result = true;
                isChanged = true;
            }
            return result;
        }

        /// <summary>
        /// Builds the property name as prop or prop_idx, e.g. ("Remote_ID", 2) reads "Remote_ID_2".
        /// An unknown name gives a null PropertyInfo, so GetValue throws; the error is logged and
        /// "" is returned. A non-string property gives null.
        /// </summary>
        private string GetStringValue(string prop, int? idx = null)
        {
            string i = idx != null ? $"_{idx}" : string.Empty;
            try
            {
                System.Reflection.PropertyInfo property = typeof(PluginSettings).GetProperty(prop + i);
                return property.GetValue(settings) as string;
            }
            catch (Exception)
            {
                MyLogger.Log(TracingLevel.ERROR, $"MouseMultiDial:GSV [{Connection.ContextId} Unknown property: {prop}{i}]");
            }
            return string.Empty;
        }

        /// <summary>
        /// Writes through the same name scheme. An unknown name or a value of the wrong type is
        /// logged and nothing is written.
        /// </summary>
        private void SetStringValue(string prop, string value, int? idx = null)
        {
            string i = idx != null ? $"_{idx}" : string.Empty;
            try
            {
                System.Reflection.PropertyInfo property = typeof(PluginSettings).GetProperty(prop + i);
                property.SetValue(settings, value);
            }
            catch (Exception)
            {
                MyLogger.Log(TracingLevel.ERROR, $"MouseMultiDial:SSV [{Connection.ContextId} Unknown property: {prop}{i}]");
            }
        }

        /// <summary>
        /// A missing property, a null value or a non-bool value all read as false.
        /// </summary>
        private bool GetBoolValue(string prop, int? idx = null)
        {
            string i = idx != null ? $"_{idx}" : string.Empty;
            try
            {
                System.Reflection.PropertyInfo property = typeof(PluginSettings).GetProperty(prop + i);
                return property.GetValue(settings) as bool? ?? false;
            }
            catch (Exception)
            {
                MyLogger.Log(TracingLevel.ERROR, $"MouseMultiDial:GBV [{Connection.ContextId} Unknown property: {prop}{i}]");
            }
            return false;
        }

        /// <summary>
        /// Returns null when the property holds null or a non-bool value, but an unknown property
        /// name still returns false.
        /// </summary>
        private bool? GetBoolValue_AllowNull(string prop, int? idx = null)
        {
            string i = idx != null ? $"_{idx}" : string.Empty;
            try
            {
                System.Reflection.PropertyInfo property = typeof(PluginSettings).GetProperty(prop + i);
                return property.GetValue(settings) as bool?;
            }
            catch (Exception)
            {
                MyLogger.Log(TracingLevel.ERROR, $"MouseMultiDial:GBV [{Connection.ContextId} Unknown property: {prop}{i}]");
            }
            return false;
        }
        private void SetBoolValue(string prop, bool value, int? idx = null)
        {
            string i = idx != null ? $"_{idx}" : string.Empty;
            try
            {
                System.Reflection.PropertyInfo property = typeof(PluginSettings).GetProperty(prop + i);
                property.SetValue(settings, value);
            }
            catch (Exception)
            {
                MyLogger.Log(TracingLevel.ERROR, $"MouseMultiDial:SBV [{Connection.ContextId} Unknown property: {prop}{i}]");
            }
        }

        /// <summary>
        /// A missing property, a null value or a non-int value all read as 0.
        /// </summary>
        private int GetIntValue(string prop, int? idx = null)
        {
            string i = idx != null ? $"_{idx}" : string.Empty;
            try
            {
                System.Reflection.PropertyInfo property = typeof(PluginSettings).GetProperty(prop + i);
                return property.GetValue(settings) as int? ?? 0;
            }
            catch (Exception)
            {
                MyLogger.Log(TracingLevel.ERROR, $"MouseMultiDial:GBV [{Connection.ContextId} Unknown property: {prop}{i}");
            }
            return 0;
        }

        /// <summary>
        /// An unknown property or a property that isn't an int is logged, and nothing is written.
        /// </summary>
        private void SetIntValue(string prop, int value, int? idx = null)
        {
            string i = idx != null ? $"_{idx}" : string.Empty;
            try
            {
                System.Reflection.PropertyInfo property = typeof(PluginSettings).GetProperty(prop + i);
                property.SetValue(settings, value);
            }
            catch (Exception)
            {
                MyLogger.Log(TracingLevel.ERROR, $"MouseMultiDial:SBV [{Connection.ContextId} Unknown property: {prop}{i}]");
            }
        }

        private void PrepareLoggingCheckbox()
        {
            // Copies the logger's current state into settings, so settings that are saved or sent
            // show whether logging is on.
            settings.enableLogging = MyLogger.ShouldILog;
        }

        /// <summary>
        /// Recomputes every visibility flag from the current settings, the admin state and the OS.
        /// It mixes per-action flags on settings with per-item flags on common.SelectedItem, which
        /// cover the WP, P and S groups of the selected item only. FixSectionDisplay runs last,
        /// after all flags are set.
        /// </summary>
        private void ShowHideThings()
        {
            // Items 1 and 2 are forced on every time, so settings can never leave them inactive.
            settings.Item_Active_1 = true;
            settings.Item_Active_2 = true;

            settings.Show_Item_3 = settings.Item_Active_3;
            settings.Show_Item_WP_3 = settings.Item_Active_3;
            settings.Show_Item_P_3 = settings.Item_Active_3;

            settings.Show_Item_4 = settings.Item_Active_4;
            settings.Show_Item_WP_4 = settings.Item_Active_4;
            settings.Show_Item_P_4 = settings.Item_Active_4;

            // Admins always see the lock checkbox; other users see it only when
            // Show_LockPositionToUsers is set.
            settings.Show_LockPositionCheckbox = (Admin.Instance.IsAdmin || settings.Show_LockPositionToUsers);
            settings.Show_Admin = Admin.Instance.IsAdmin;
            settings.Show_NotAdmin = !Admin.Instance.IsAdmin;
            // The "not used" notes appear only to non-admins and only for an inactive item, while
            // admins get the full section to set it up.
            settings.Show_NotUsed_3 = !Admin.Instance.IsAdmin && !settings.Item_Active_3;
            settings.Show_NotUsed_4 = !Admin.Instance.IsAdmin && !settings.Item_Active_4;
            settings.ShowSection_3 = Admin.Instance.IsAdmin || settings.Item_Active_3;
            settings.ShowSection_WPP_3 = settings.Item_Active_3;
            settings.ShowSection_4 = Admin.Instance.IsAdmin || settings.Item_Active_4;
            settings.ShowSection_WPP_4 = settings.Item_Active_4;

            common.SelectedItem.ShowFixedSpeed = common.SelectedItem.SpeedFixed;
            common.SelectedItem.ShowMove_1 = common.SelectedItem.Function_MouseMove;
            common.SelectedItem.ShowMove_2 = common.SelectedItem.Function_MouseMove;
            common.SelectedItem.ShowMove_3 = common.SelectedItem.Function_Wheel || common.SelectedItem.Function_Keystroke;
            common.SelectedItem.Show_KeyboardKey = true;
            common.SelectedItem.Show_Win_Modifiers = Tools.IsWindows;
            common.SelectedItem.Show_Mac_Modifiers = Tools.IsMacOS;
            common.SelectedItem.Show_ReverseWheelDirection = common.SelectedItem.Function_Wheel;


            // WP
            common.SelectedItem.Show_Section_WP = common.SelectedItem.Item_Active && (Admin.Instance.IsAdmin || common.SelectedItem.SelectedFunction_WP == "MM" || common.SelectedItem.SelectedFunction_WP == "MW");
            common.SelectedItem.ShowFixedSpeed_WP = common.SelectedItem.SpeedFixed_WP;
            common.SelectedItem.Show_Properties_WP = common.SelectedItem.SelectedFunction_WP != "None";
            common.SelectedItem.Show_Win_Modifiers_WP = common.SelectedItem.SelectedFunction_WP == "MW" && Tools.IsWindows;
            common.SelectedItem.Show_Mac_Modifiers_WP = common.SelectedItem.SelectedFunction_WP == "MW" && Tools.IsMacOS;
            common.SelectedItem.Show_ReverseWheelDirection_WP = common.SelectedItem.SelectedFunction_WP == "MW";
            common.SelectedItem.ShowMove_1_WP = common.SelectedItem.SelectedFunction_WP == "MM";
            common.SelectedItem.ShowMove_2_WP = common.SelectedItem.SelectedFunction_WP == "MM";
            common.SelectedItem.ShowSpeedSettings_WP = common.SelectedItem.SelectedFunction_WP != "None";
            common.SelectedItem.Show_Custom_ActionOrder = common.SelectedItem.Selected_ActionOrder == "C";

            // P
            common.SelectedItem.ShowMouseButtons_P = common.SelectedItem.SelectedFunction_P == "MB";
            common.SelectedItem.ShowXY_P = common.SelectedItem.SelectedFunction_P == "LOC";
            // Position names need both relative positioning and the "LOC" function; relative
            // positioning alone shows nothing.
            common.SelectedItem.ShowPositionNames_P = common.SelectedItem.RelativePositioning_P && common.SelectedItem.SelectedFunction_P == "LOC";
            common.SelectedItem.ShowPositionReference_P = common.SelectedItem.SelectedFunction_P == "LOC";
            common.SelectedItem.Show_SnapMessage_P = !string.IsNullOrWhiteSpace(common.SelectedItem.SnapMessage_P);
            common.SelectedItem.Show_KeyboardKey_P = common.SelectedItem.SelectedFunction_P == "KEY";
            common.SelectedItem.Show_Win_Modifiers_P = (common.SelectedItem.SelectedFunction_P == "KEY" || common.SelectedItem.SelectedFunction_P == "MB") && Tools.IsWindows;
            common.SelectedItem.Show_Mac_Modifiers_P = (common.SelectedItem.SelectedFunction_P == "KEY" || common.SelectedItem.SelectedFunction_P == "MB") && Tools.IsMacOS;
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:ShowHideThings [{Connection.ContextId}, SelectedItem={common.SelectedItem.SelectedItem}, Show_Mac_Modifiers_P = {common.SelectedItem.Show_Mac_Modifiers_P}]");

            // S
            common.SelectedItem.ShowRelativePositioning_S = common.SelectedItem.RelativePositioning_S && Tools.IsWindows;
            common.SelectedItem.ShowPositionNames_S = Tools.IsWindows;
            common.SelectedItem.ShowPositionReference_S = Tools.IsWindows && common.SelectedItem.SelectedFunction_S == "LOC";
            common.SelectedItem.Show_SnapMessage_S = !string.IsNullOrWhiteSpace(common.SelectedItem.SnapMessage_S);
            common.SelectedItem.Show_KeyboardKey_S = common.SelectedItem.SelectedFunction_S == "KEY";
            // Modifier rows for S appear for "MB", "KEY" and "LOC", and only for the platform the
            // plugin is running on.
            common.SelectedItem.Show_Win_Modifiers_S = (common.SelectedItem.SelectedFunction_S == "MB" || common.SelectedItem.SelectedFunction_S == "KEY" || common.SelectedItem.SelectedFunction_S == "LOC") && Tools.IsWindows;
            common.SelectedItem.Show_Mac_Modifiers_S = (common.SelectedItem.SelectedFunction_S == "MB" || common.SelectedItem.SelectedFunction_S == "KEY" || common.SelectedItem.SelectedFunction_S == "LOC") && Tools.IsMacOS;
            common.SelectedItem.ShowMouseButtons_S = (common.SelectedItem.SelectedFunction_S == "MB" || common.SelectedItem.SelectedFunction_S == "LOC");
            common.SelectedItem.Show_DoubleLeft_S = common.SelectedItem.SelectedFunction_S == "LOC";
            FixSectionDisplay();
        }

        private Task SaveSettings()
        {
            // Serialises the whole settings object, including the visibility flags, as the
            // action's stored settings.
            return Connection.SetSettingsAsync(JObject.FromObject(settings));
        }

        private Task SendMessage()
        {
            // Sends the same full settings snapshot to the property inspector so its visible
            // fields match the flags.
            return Connection.SendToPropertyInspectorAsync(JObject.FromObject(settings));
        }

        private string LogSpec()
        {
            return "";
        }

        #region Setup / Teardown

        public override void Dispose()
        {
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:Dispose [{Connection.ContextId} {LogSpec()}]");

            // Detaches indexes 1 to 4, one per possible item, even if items 3 and 4 are inactive.
            // Each registration is keyed by the item's Remote_ID_n and by the context id with the
            // index appended, e.g. context "abc" item 3 gives "abc3".
            for (int i = 1; i < 5; i++)
                RadioController.Instance.Detach(Row, Column, GetStringValue("Remote_ID", i), $"{Connection.ContextId}{i}", Connection.DeviceId, Radio_Callback);
            // Shared item state is released only after the radio registrations that use this
            // action's callback are removed.
            common.Dispose();
            RemoveStreamDeckEvents();
        }

        public override void ReceivedGlobalSettings(ReceivedGlobalSettingsPayload payload)
        {
        }

        #endregion

        public override void TouchPress(BarRaider.SdTools.Payloads.TouchpadPressPayload payload)
        {
            // Touch presses are handed straight to the shared common object.
            common.TouchPress(payload);
        }

        public override void SecondActivation()
        {
        }
    }
}
