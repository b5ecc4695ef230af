/*
 * Presents one indexed entry of a plugin action's settings object as a flat set of typed
 * properties. Each accessor hands its own name, captured through CallerMemberName, to one of six
 * reflection helpers. For per-item properties on multi-dial settings, the helper adds "_" plus
 * Index to that name, then reads or writes the matching property on Settings. Failed lookups or
 * conversions are logged, become false, 0 or an empty string on reads, and are dropped on writes.
 * Runtime overrides for the _P positions live in the shared PositionController, while overrides
 * for the _S positions stay on this instance.
 */
using BarRaider.SdTools;
using System.Runtime.CompilerServices;

namespace MouseMove
{
    internal class Item
    {
        /// <summary>
        /// Nothing is validated here. A null settings object or one of an unrecognised type makes
        /// every later accessor fail inside its helper, log an error and return its default.
        /// </summary>
        public Item(int index, object settings, string contextID)
        {
            Index = index;
            Settings = settings;
            ContextID = contextID;
        }
        /// <summary>
        /// Index picks the suffix for per-item lookups on multi-dial settings and is half of the
        /// dynamic-position key. Changing it after construction sends every later read and write to
        /// a different entry.
        /// </summary>
        public int Index { get; set; }
        /// <summary>
        /// Expected to hold either PluginActionMouseMultiDial.PluginSettings or
        /// PluginActionMouseMoveDial.PluginSettings. The helpers test its type on every call, so
        /// assigning a different object switches the naming scheme at once.
        /// </summary>
        public object Settings { get; set; }
        /// <summary>
        /// Used only in the dynamic-position keys and in log messages. The null initializer is
        /// replaced by the constructor's argument.
        /// </summary>
        private string ContextID { get; } = null;

        /// <summary>
        /// Every wrapper follows this pattern. With isSingle false and multi-dial settings at Index
        /// 3, this reads and writes "Show_Item_3"; with move-dial settings it uses plain
        /// "Show_Item". Renaming a wrapper changes the name that is looked up, so wrapper names
        /// must stay in step with the settings classes.
        /// </summary>
        public bool Show_Item { get { return GBV(false); } set { SBV(value, false); } }
        public bool Item_Active { get { return GBV(false); } set { SBV(value, false); } }
        public bool Function_MouseMove { get { return GBV(false); } set { SBV(value, false); } }
        public bool Function_Wheel { get { return GBV(false); } set { SBV(value, false); } }
        public bool Function_Keystroke { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseMoveLeftRight { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseMoveUpDown { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseReturnOnRelease { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonLeft { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonDoubleLeft { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonMiddle { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonRight { get { return GBV(false); } set { SBV(value, false); } }
        /// <summary>
        /// Integer wrappers go through GIV and SIV, so a missing or non-int property reads as 0.
        /// </summary>
        public int RepeatSpeed { get { return GIV(false); } set { SIV(value, false); } }
        public bool SpeedDynamic { get { return GBV(false); } set { SBV(value, false); } }
        public bool SpeedFixed { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowFixedSpeed { get { return GBV(false); } set { SBV(value, false); } }
        public bool SnapToLocation { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowMove_1 { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowMove_2 { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowMove_3 { get { return GBV(false); } set { SBV(value, false); } }

        /// <summary>
        /// The modifier flags resolve the same way. For example, Modifier_Win_Shift_Key at Index 1
        /// on multi-dial settings resolves to "Modifier_Win_Shift_Key_1".
        /// </summary>
        public bool Modifier_Win_Shift_Key { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Ctrl_Key { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Alt_Key { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_AltGr_Key { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Shift_Key { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Ctrl_Key { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Cmd_Key { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Opt_Key { get { return GBV(false); } set { SBV(value, false); } }

        public bool Modifier_Win_Shift_Mouse { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Ctrl_Mouse { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Alt_Mouse { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_AltGr_Mouse { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Shift_Mouse { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Ctrl_Mouse { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Cmd_Mouse { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Opt_Mouse { get { return GBV(false); } set { SBV(value, false); } }

        public bool Modifier_Win_Shift_CW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Ctrl_CW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Alt_CW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_AltGr_CW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Shift_CW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Ctrl_CW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Cmd_CW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Opt_CW { get { return GBV(false); } set { SBV(value, false); } }

        public bool Modifier_Win_Shift_CCW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Ctrl_CCW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Alt_CCW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_AltGr_CCW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Shift_CCW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Ctrl_CCW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Cmd_CCW { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Opt_CCW { get { return GBV(false); } set { SBV(value, false); } }

        public bool Show_Win_Modifiers { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Mac_Modifiers { get { return GBV(false); } set { SBV(value, false); } }

        public bool ReverseWheelDirection { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_ReverseWheelDirection { get { return GBV(false); } set { SBV(value, false); } }

        /// <summary>
        /// String wrappers go through GSV and SSV. Reads never yield null: an absent or null value
        /// comes back as an empty string.
        /// </summary>
        public string Selected_ReturnMouse { get { return GSV(false); } set { SSV(value, false); } }

        public bool Show_KeyboardKey { get { return GBV(false); } set { SBV(value, false); } }
        public string KeyboardKey { get { return GSV(false); } set { SSV(value, false); } }
        public bool KeyboardKey_Hold { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButton_Hold { get { return GBV(false); } set { SBV(value, false); } }

        public string KeyboardKey_ccw { get { return GSV(false); } set { SSV(value, false); } }
        public bool KeyboardKey_Hold_ccw { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButton_Hold_ccw { get { return GBV(false); } set { SBV(value, false); } }
        public string KeyboardKey_cw { get { return GSV(false); } set { SSV(value, false); } }

        public string Selected_ActionOrder
        {
            get { return GSV(false); }
            set { SSV(value, false); }
        }

        public string Custom_ActionOrder
        {
            get { return GSV(false); }
            set { SSV(value, false); }
        }

        /// <summary>
        /// Read-only and derived from the two properties above, so it has no backing property of
        /// its own in the settings.
        /// </summary>
        public string Active_ActionOrder
        {
            // Only an exact "C" selects the custom order, upper-cased, so a custom "abc" gives
            // "ABC"; a lower-case "c" is returned unchanged. A blank or whitespace selection falls
            // back to "SDKB". ToUpper cannot hit null because GSV returns an empty string instead.
            get { if (Selected_ActionOrder == "C") return Custom_ActionOrder.ToUpper(); else { return string.IsNullOrWhiteSpace(Selected_ActionOrder) ? "SDKB" : Selected_ActionOrder; } }
        }
        public bool Show_Custom_ActionOrder { get { return GBV(false); } set { SBV(value, false); } }

        /// <summary>
        /// The _WP group uses the same lookup, with the suffix part of the name. RepeatSpeed_WP at
        /// Index 2 on multi-dial settings becomes "RepeatSpeed_WP_2".
        /// </summary>
        public bool MouseMoveLeftRight_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseMoveUpDown_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseReturnOnRelease_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonLeft_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonMiddle_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonRight_WP { get { return GBV(false); } set { SBV(value, false); } }
        public int RepeatSpeed_WP { get { return GIV(false); } set { SIV(value, false); } }
        public bool SpeedDynamic_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool SpeedFixed_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowFixedSpeed_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Shift_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Ctrl_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Alt_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_AltGr_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Shift_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Ctrl_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Cmd_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Opt_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Win_Modifiers_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Mac_Modifiers_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool ReverseWheelDirection_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_ReverseWheelDirection_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Properties_WP { get { return GBV(false); } set { SBV(value, false); } }
        public string SelectedFunction_WP { get { return GSV(false); } set { SSV(value, false); } }
        public bool ShowMove_1_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowMove_2_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowSpeedSettings_WP { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Section_WP { get { return GBV(false); } set { SBV(value, false); } }

        /// <summary>
        /// Start of the _P group, whose stored X/Y values below can be overridden through
        /// PositionController.
        /// </summary>
        public string SelectedFunction_P { get { return GSV(false); } set { SSV(value, false); } }

        public bool MouseButtonLeft_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonMiddle_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonRight_P { get { return GBV(false); } set { SBV(value, false); } }
        public int LocationX_P { get { return GIV(false); } set { SIV(value, false); } }
        public int LocationX_P_Dynamic
        {
            // The key is ContextID, an underscore and Index, so context "ctx" at Index 2 uses
            // "ctx_2". When the controller reports no value (null), the stored LocationX_P from
            // the settings is returned instead.
            get { return PositionController.Instance.GetXPosition(ContextID + "_" + Index.ToString()) ?? LocationX_P; }
            // Writes go only to the controller. LocationX_P in the settings keeps its value, so
            // the override exists beside the stored position rather than replacing it.
            set { PositionController.Instance.SaveXPosition(ContextID + "_" + Index.ToString(), value); }
        }

        public int LocationY_P { get { return GIV(false); } set { SIV(value, false); } }
        public int LocationY_P_Dynamic
        {
            // Uses the same key as the X accessor, so one entry per context and index carries both
            // coordinates.
            get { return PositionController.Instance.GetYPosition(ContextID + "_" + Index.ToString()) ?? LocationY_P; }
            // Like the X setter, this leaves LocationY_P in the settings untouched.
            set { PositionController.Instance.SaveYPosition(ContextID + "_" + Index.ToString(), value); }
        }

        public void ClearDynamicPosition()
        {
            // Concatenating the int Index gives the same text as Index.ToString(), so this targets
            // exactly the entry the dynamic accessors use.
            PositionController.Instance.ClearPosition(ContextID + "_" + Index);
        }

        public void ClearAllDynamicPositions()
        {
            // Nothing from this item is passed, so the call is not limited to this item's context
            // or index.
            PositionController.Instance.ClearAllPositions();
        }

        public bool ShowMouseButtons_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowXY_P { get { return GBV(false); } set { SBV(value, false); } }
        public string Module_P { get { return GSV(false); } set { SSV(value, false); } }
        public string Title_P { get { return GSV(false); } set { SSV(value, false); } }
        public bool AbsolutPositioning_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool RelativePositioning_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowRelativePositioning_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowPositionReference_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowPositionNames_P { get { return GBV(false); } set { SBV(value, false); } }
        public string SnapMessage_P { get { return GSV(false); } set { SSV(value, false); } }
        public bool Show_SnapMessage_P { get { return GBV(false); } set { SBV(value, false); } }
        public string KeyboardKey_P { get { return GSV(false); } set { SSV(value, false); } }
        public bool Modifier_Win_Shift_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Ctrl_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Alt_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_AltGr_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Shift_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Ctrl_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Cmd_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Opt_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Win_Modifiers_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Mac_Modifiers_P { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_KeyboardKey_P { get { return GBV(false); } set { SBV(value, false); } }

        /// <summary>
        /// Start of the _S group. Unlike the _P group, its position overrides below are held on
        /// this Item rather than in PositionController.
        /// </summary>
        public string SelectedFunction_S { get { return GSV(false); } set { SSV(value, false); } }

        public bool MouseButtonDoubleLeft_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonLeft_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonMiddle_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool MouseButtonRight_S { get { return GBV(false); } set { SBV(value, false); } }
        public int LocationX_S { get { return GIV(false); } set { SIV(value, false); } }
        public bool LongPress_Enabled_S { get { return GBV(false); } set { SBV(value, false); } }
        /// <summary>
        /// The override lives only in this instance: it is neither written to the settings nor
        /// shared. A new Item starts with none and reads LocationX_S, and nothing in this class
        /// resets the override to null once set.
        /// </summary>
        public int LocationX_S_Dynamic { get { return locationX_S_Dynamic ?? LocationX_S; } set { locationX_S_Dynamic = value; } }
        /// <summary>
        /// Null means no override is present, and the getter then falls through to the stored
        /// value.
        /// </summary>
        private int? locationX_S_Dynamic = null;

        public int LocationY_S { get { return GIV(false); } set { SIV(value, false); } }
        /// <summary>
        /// Behaves like the X counterpart, falling back to LocationY_S while the field is null.
        /// </summary>
        public int LocationY_S_Dynamic { get { return locationY_S_Dynamic ?? LocationY_S; } set { locationY_S_Dynamic = value; } }
        private int? locationY_S_Dynamic = null;

        public bool ShowMouseButtons_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowLocation_S { get { return GBV(false); } set { SBV(value, false); } }
        public string Module_S { get { return GSV(false); } set { SSV(value, false); } }
        public string Title_S { get { return GSV(false); } set { SSV(value, false); } }
        public bool AbsolutPositioning_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool RelativePositioning_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowRelativePositioning_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowPositionReference_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool ShowPositionNames_S { get { return GBV(false); } set { SBV(value, false); } }
        public string SnapMessage_S { get { return GSV(false); } set { SSV(value, false); } }
        public bool Show_SnapMessage_S { get { return GBV(false); } set { SBV(value, false); } }
        public string KeyboardKey_S { get { return GSV(false); } set { SSV(value, false); } }
        public bool Modifier_Win_Shift_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Ctrl_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_Alt_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Win_AltGr_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Shift_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Ctrl_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Cmd_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Modifier_Mac_Opt_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Win_Modifiers_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_Mac_Modifiers_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_KeyboardKey_S { get { return GBV(false); } set { SBV(value, false); } }
        public bool Show_DoubleLeft_S { get { return GBV(false); } set { SBV(value, false); } }

        /// <summary>
        /// isSingle true drops the index suffix, so every Item wrapping the same settings reads and
        /// writes the one "ButtonDelay" property. The same holds for the lines down to
        /// Show_LockPositionToUsers.
        /// </summary>
        public int ButtonDelay { get { return GIV(true); } set { SIV(value, true); } }
        public int IdleDelay { get { return GIV(true); } set { SIV(value, true); } }
        public int ReturnAnimationTime { get { return GIV(true); } set { SIV(value, true); } }
        public int NonSelectedItemsOpacity { get { return GIV(true); } set { SIV(value, true); } }
        public bool enableLogging { get { return GBV(true); } set { SBV(value, true); } }
        public int SelectedItem { get { return GIV(true); } set { SIV(value, true); } }
        public bool LockPosition { get { return GBV(true); } set { SBV(value, true); } }
        public bool Show_LockPositionToUsers { get { return GBV(true); } set { SBV(value, true); } }


        /// <summary>
        /// These two are per-item again (isSingle false), unlike the shared values just above.
        /// </summary>
        public string Title_D { get { return GSV(false); } set { SSV(value, false); } }
        public string TitleColor_D { get { return GSV(false); } set { SSV(value, false); } }

        /// <summary>
        /// Shared like ButtonDelay: no suffix, whatever the Index.
        /// </summary>
        public string CustomFileFullPath { get { return GSV(true); } set { SSV(value, true); } }
        public string Selected_FirstTap { get { return GSV(true); } set { SSV(value, true); } }

        /// <summary>
        /// Builds the property name from prop and the suffix, chooses the settings type, and reads
        /// the value reflectively. Any failure ends in the catch branch, which returns false.
        /// </summary>
        private bool GBV(bool isSingle = false, [CallerMemberName] string? prop = null)
        {
            // The suffix is empty for shared values or move-dial settings; otherwise it is "_"
            // plus Index, e.g. "_0" at Index 0.
            string index = isSingle || Settings is PluginActionMouseMoveDial.PluginSettings ? string.Empty : "_" + Index.ToString();
            try
            {
                // Anything that is not multi-dial settings, including null, is reflected as the
                // move-dial type. GetValue then throws for a mismatched target, which lands in the
                // catch.
                System.Type type = (Settings is PluginActionMouseMultiDial.PluginSettings ? typeof(PluginActionMouseMultiDial.PluginSettings) : typeof(PluginActionMouseMoveDial.PluginSettings));
                // GetProperty returns null for an unknown name. The next line then throws
                // NullReferenceException, and that is what routes a misspelt or missing property
                // into the catch.
                System.Reflection.PropertyInfo property = type.GetProperty(prop + index);
                // as bool? yields null for a missing or non-bool value, and the coalesce turns
                // that into false.
                return property.GetValue(Settings) as bool? ?? false;
            }
            catch (System.Exception)
            {
                // The message carries the context and the full looked-up name, e.g. "Show_Item_2",
                // which is the name to check against the settings class.
                StreamDeckLogger.MyLogger.Log(TracingLevel.ERROR, $"Item:GBV [{ContextID} Unknown property: {prop}{index}]");
                return false;
            }
        }
        /// <summary>
        /// Resolves names exactly as GBV does. A missing property, a read-only property or a value
        /// the property cannot accept makes the write throw; the exception is logged and the value
        /// is lost without notice.
        /// </summary>
        private void SBV(bool value, bool isSingle = false, [CallerMemberName] string? prop = null)
        {
            string index = isSingle || Settings is PluginActionMouseMoveDial.PluginSettings ? string.Empty : "_" + Index.ToString();
            try
            {
                System.Type type = (Settings is PluginActionMouseMultiDial.PluginSettings ? typeof(PluginActionMouseMultiDial.PluginSettings) : typeof(PluginActionMouseMoveDial.PluginSettings));
                System.Reflection.PropertyInfo property = type.GetProperty(prop + index);
                property.SetValue(Settings, value);
            }
            catch (System.Exception)
            {
                StreamDeckLogger.MyLogger.Log(TracingLevel.ERROR, $"Item:SBV [{ContextID} Unknown property: {prop}{index}]");
            }
        }
        /// <summary>
        /// Reads like GBV with 0 as the default. Because as int? does not convert, a property of
        /// another numeric type such as long also reads as 0.
        /// </summary>
        private int GIV(bool isSingle = false, [CallerMemberName] string? prop = null)
        {
            string index = isSingle || Settings is PluginActionMouseMoveDial.PluginSettings ? string.Empty : "_" + Index.ToString();
            try
            {
                System.Type type = (Settings is PluginActionMouseMultiDial.PluginSettings ? typeof(PluginActionMouseMultiDial.PluginSettings) : typeof(PluginActionMouseMoveDial.PluginSettings));
                System.Reflection.PropertyInfo property = type.GetProperty(prop + index);
                return property.GetValue(Settings) as int? ?? 0;
            }
            catch (System.Exception)
            {
                StreamDeckLogger.MyLogger.Log(TracingLevel.ERROR, $"Item:GIV [{ContextID} Unknown property: {prop}{index}]");
                return 0;
            }
        }
        /// <summary>
        /// The boxed int is handed to SetValue unchanged, so the target property must accept an int
        /// or the write fails and is only logged.
        /// </summary>
        private void SIV(int value, bool isSingle = false, [CallerMemberName] string? prop = null)
        {
            string index = isSingle || Settings is PluginActionMouseMoveDial.PluginSettings ? string.Empty : "_" + Index.ToString();
            try
            {
                System.Type type = (Settings is PluginActionMouseMultiDial.PluginSettings ? typeof(PluginActionMouseMultiDial.PluginSettings) : typeof(PluginActionMouseMoveDial.PluginSettings));
                System.Reflection.PropertyInfo property = type.GetProperty(prop + index);
                property.SetValue(Settings, value);
            }
            catch (System.Exception)
            {
                StreamDeckLogger.MyLogger.Log(TracingLevel.ERROR, $"Item:SIV [{ContextID} Unknown property: {prop}{index}]");
            }
        }
        /// <summary>
        /// Reads like GBV with an empty string as the default, so callers can use string methods on
        /// the result without a null check.
        /// </summary>
        private string GSV(bool isSingle = false, [CallerMemberName] string? prop = null)
        {
            string index = isSingle || Settings is PluginActionMouseMoveDial.PluginSettings ? string.Empty : "_" + Index.ToString();
            try
            {
                System.Type type = (Settings is PluginActionMouseMultiDial.PluginSettings ? typeof(PluginActionMouseMultiDial.PluginSettings) : typeof(PluginActionMouseMoveDial.PluginSettings));
                System.Reflection.PropertyInfo property = type.GetProperty(prop + index);
                // A null or non-string value both come back as an empty string; reads cannot tell
                // an unset value from an empty one.
                return property.GetValue(Settings) as string ?? string.Empty;
            }
            catch (System.Exception)
            {
                StreamDeckLogger.MyLogger.Log(TracingLevel.ERROR, $"Item:GSV [{ContextID} Unknown property: {prop}{index}]");
                return string.Empty;
            }
        }
        /// <summary>
        /// Writes like SBV. A null value is stored as given, and a later GSV read returns it as an
        /// empty string.
        /// </summary>
        private void SSV(string value, bool isSingle = false, [CallerMemberName] string? prop = null)
        {
            string index = isSingle || Settings is PluginActionMouseMoveDial.PluginSettings ? string.Empty : "_" + Index.ToString();
            try
            {
                System.Type type = (Settings is PluginActionMouseMultiDial.PluginSettings ? typeof(PluginActionMouseMultiDial.PluginSettings) : typeof(PluginActionMouseMoveDial.PluginSettings));
                System.Reflection.PropertyInfo property = type.GetProperty(prop + index);
                property.SetValue(Settings, value);
            }
            catch (System.Exception)
            {
                StreamDeckLogger.MyLogger.Log(TracingLevel.ERROR, $"Item:SSV [{ContextID} Unknown property: {prop}{index}]");
            }
        }
    }
}
