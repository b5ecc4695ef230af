/*
 * Applies settings sent from the Property Inspector to a multi-dial action that keeps up to four
 * numbered copies of most settings. For each property in the payload, the last character of its
 * name gives the instance number, and a switch on the full name routes the value as text to a
 * typed check helper under a setting key. The code treats a true result from a helper as a change,
 * and some branches then raise local flags. Title, color and show-title values are copied into a
 * second key, and changes to the remote ID or the active flag attach or detach that instance in
 * RadioController. After the loop, isChanged decides whether anything is applied. A display change
 * re-lays out and redraws, a color change hands saving to a background thread, and any other
 * change saves at once.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;

using BarRaider.SdTools;

using Newtonsoft.Json.Linq;

namespace MouseMove
{
    public partial class PluginActionMouseMultiDial : EncoderBase
    {
        /// <summary>
        /// Runs one full apply-and-save pass for a payload. isChanged is reset near the top and
        /// read at the bottom. A branch that writes settings itself instead of through a check
        /// helper, as the custom-file branch does, must set isChanged by hand.
        /// </summary>
        public override void ReceivedSettings(ReceivedSettingsPayload payload)
        {
            // Show the Property Inspector
            IsVisibleInPropertyInspector = true;

            // These flags live for one payload only and each starts false. The title, color and
            // show-title flags let only the first changed key of their group act. displayChanged
            // and colorChanged choose the work done after the loop.
            bool functionChanged = false;
            bool displayChanged = false;
            bool titleChanged = false;
            bool colorChanged = false;
            bool showTitleChanged = false;

            // Reset our changed var
            isChanged = false;

            // ToList materializes the children before the loop starts, so the loop walks a fixed
            // list. Properties are handled one by one in payload order, and that order decides
            // which of the paired display keys below wins.
            foreach (JToken child in payload.Settings.Children().ToList())
            {
                // The cast relies on every child of the settings object being a property, as the
                // children of a JSON object are. The value is converted to a string whatever its
                // JSON type, so every branch and helper receives text.
                var prop = (JProperty)child;
                string id = prop.Name;
                string val = prop.Value.ToObject<string>();
                // Only the last character of the name is used, so numbered keys must end in a
                // single digit from 1 to 4. For example, "kwsc_3" hands "3" to Tools.GetInt and
                // "title_d1_4" hands "4". Global keys such as "op", "t1" or "bi" pass through this
                // line too, but their branches never use the result.
                int instance = Tools.GetInt(id[id.Length - 1].ToString());

                // Matching uses the whole name, so keys that share leading letters stay apart.
                // "mplx_1" never reaches the "mpl_1" case, and "kwsc_2" never reaches "kws_2". A
                // name with no case falls to the default branch and is only logged.
                switch (id)
                {
                    // Active checkboxes
                    case "act_1":
                    case "act_2":
                    case "act_3":
                    case "act_4":
                        // Only instances 3 and 4 react to the active checkbox. "act_1" and "act_2"
                        // reach this case but make no call at all, not even to the check helper.
                        if (instance > 2)
                        {
                            // Attach or Detach is reached only when the helper returns true, which
                            // this code treats as a change to the stored active flag. Sending the
                            // same state twice therefore does not register the instance twice from
                            // this branch.
                            if (CheckParameter_bool(val, "Item_Active", instance))
                            {
                                displayChanged = true;

                                // The new state is read back from storage, not parsed from val.
                                // The registration key given to RadioController is the context ID
                                // with the instance digit appended. For example, context "abc" and
                                // instance 3 give "abc3", and the same key must be used to detach
                                // later.
                                if (GetBoolValue("Item_Active", instance))
                                    RadioController.Instance.Attach(Row, Column, GetStringValue("Remote_ID", instance), Connection.ContextId + instance.ToString(), Connection.DeviceId, Radio_Callback);
                                else
                                    RadioController.Instance.Detach(Row, Column, GetStringValue("Remote_ID", instance), Connection.ContextId + instance.ToString(), Connection.DeviceId, Radio_Callback);
                            }
                        }
                        break;

                    // Function MouseMove
                    case "fm_1":
                    case "fm_2":
                    case "fm_3":
                    case "fm_4":
                        // Mouse move, keystroke and wheel are three separate boolean keys per
                        // instance. No branch here clears the other two when one is set, so any
                        // exclusivity depends on the values the Property Inspector sends.
                        if (CheckParameter_bool(val, "Function_MouseMove", instance)) functionChanged = true;
                        break;

                    // Function Keystroke
                    case "ft_1":
                    case "ft_2":
                    case "ft_3":
                    case "ft_4":
                        if (CheckParameter_bool(val, "Function_Keystroke", instance)) functionChanged = true;
                        break;

                    // Function Wheel
                    case "fw_1":
                    case "fw_2":
                    case "fw_3":
                    case "fw_4":
                        if (CheckParameter_bool(val, "Function_Wheel", instance)) functionChanged = true;
                        break;

                    // Basic: Mouse Move Left/Right
                    case "mvl_1":
                    case "mvl_2":
                    case "mvl_3":
                    case "mvl_4":
                        // From here on, the basic and modifier flags are plain per-instance
                        // booleans whose helper result is ignored. Changing one of them does not,
                        // by itself, trigger HandleLayout or UpdateStrip after the loop.
                        CheckParameter_bool(val, "MouseMoveLeftRight", instance);
                        break;

                    // Basic: Mouse Move Up/Down
                    case "mvu_1":
                    case "mvu_2":
                    case "mvu_3":
                    case "mvu_4":
                        CheckParameter_bool(val, "MouseMoveUpDown", instance);
                        break;

                    // Basic: Mouse Button Left
                    case "mpl_1":
                    case "mpl_2":
                    case "mpl_3":
                    case "mpl_4":
                        CheckParameter_bool(val, "MouseButtonLeft", instance);
                        break;

                    // Basic: Mouse Button Double Left
                    case "mplx_1":
                    case "mplx_2":
                    case "mplx_3":
                    case "mplx_4":
                        // Double left click and left click are separate keys, so both can be
                        // stored as set for the same instance. For example, "mplx_2" updates only
                        // MouseButtonDoubleLeft for instance 2 and leaves MouseButtonLeft alone.
                        CheckParameter_bool(val, "MouseButtonDoubleLeft", instance);
                        break;

                    // Basic: Mouse Button Middle
                    case "mpm_1":
                    case "mpm_2":
                    case "mpm_3":
                    case "mpm_4":
                        CheckParameter_bool(val, "MouseButtonMiddle", instance);
                        break;

                    // Basic: Mouse Button Right
                    case "mpr_1":
                    case "mpr_2":
                    case "mpr_3":
                    case "mpr_4":
                        CheckParameter_bool(val, "MouseButtonRight", instance);
                        break;

                    // Basic: Mouse Return On Release
                    case "ret_1":
                    case "ret_2":
                    case "ret_3":
                    case "ret_4":
                        CheckParameter_bool(val, "MouseReturnOnRelease", instance);
                        break;

                    // Advanced: Speed Dynamic
                    case "spd_1":
                    case "spd_2":
                    case "spd_3":
                    case "spd_4":
                        // Dynamic speed and fixed speed are two independent booleans per instance,
                        // and a change to either sets functionChanged. Nothing here keeps them
                        // from both being true.
                        if (CheckParameter_bool(val, "SpeedDynamic", instance)) functionChanged = true;
                        break;

                    // Advanced: Speed Fixed
                    case "spf_1":
                    case "spf_2":
                    case "spf_3":
                    case "spf_4":
                        if (CheckParameter_bool(val, "SpeedFixed", instance)) functionChanged = true;
                        break;

                    // Advanced: Repeat Speed
                    case "rsp_1":
                    case "rsp_2":
                    case "rsp_3":
                    case "rsp_4":
                        // RepeatSpeed goes through the integer helper, which receives the raw
                        // text. For example, "150" under "rsp_2" is checked against RepeatSpeed
                        // for the instance given by "2". No local flag follows from its result.
                        CheckParameter_int(val, "RepeatSpeed", instance);
                        break;

                    // Advanced: Snap To Location
                    case "snap_1":
                    case "snap_2":
                    case "snap_3":
                    case "snap_4":
                        CheckParameter_bool(val, "SnapToLocation", instance);
                        break;

                    // Modifier: Windows Shift Key
                    case "kws_1":
                    case "kws_2":
                    case "kws_3":
                    case "kws_4":
                        // The modifier block stores eight keys, four for Windows and four for Mac,
                        // in each of four contexts. The contexts are the plain key (no extra
                        // letter), mouse (trailing m), clockwise (trailing c) and
                        // counter-clockwise (trailing cc). For example, "kwac_1" is Windows Alt
                        // for clockwise on instance 1, and "kwacc_1" is the same key for
                        // counter-clockwise.
                        CheckParameter_bool(val, "Modifier_Win_Shift_Key", instance);
                        break;

                    // Modifier: Windows Ctrl Key
                    case "kwc_1":
                    case "kwc_2":
                    case "kwc_3":
                    case "kwc_4":
                        CheckParameter_bool(val, "Modifier_Win_Ctrl_Key", instance);
                        break;

                    // Modifier: Windows Alt Key
                    case "kwa_1":
                    case "kwa_2":
                    case "kwa_3":
                    case "kwa_4":
                        CheckParameter_bool(val, "Modifier_Win_Alt_Key", instance);
                        break;

                    // Modifier: Windows AltGr Key
                    case "kwg_1":
                    case "kwg_2":
                    case "kwg_3":
                    case "kwg_4":
                        // Windows AltGr uses the letter g. "kwg_1" is AltGr in the plain key
                        // context, and "kwgm_1" is the same key in the mouse context.
                        CheckParameter_bool(val, "Modifier_Win_AltGr_Key", instance);
                        break;

                    // Modifier: Mac Shift Key
                    case "kms_1":
                    case "kms_2":
                    case "kms_3":
                    case "kms_4":
                        CheckParameter_bool(val, "Modifier_Mac_Shift_Key", instance);
                        break;

                    // Modifier: Mac Ctrl Key
                    case "kmc_1":
                    case "kmc_2":
                    case "kmc_3":
                    case "kmc_4":
                        CheckParameter_bool(val, "Modifier_Mac_Ctrl_Key", instance);
                        break;

                    // Modifier: Mac Cmd Key
                    case "kmm_1":
                    case "kmm_2":
                    case "kmm_3":
                    case "kmm_4":
                        CheckParameter_bool(val, "Modifier_Mac_Cmd_Key", instance);
                        break;

                    // Modifier: Mac Opt Key
                    case "kmo_1":
                    case "kmo_2":
                    case "kmo_3":
                    case "kmo_4":
                        CheckParameter_bool(val, "Modifier_Mac_Opt_Key", instance);
                        break;

                    // Modifier: Windows Shift Mouse
                    case "kwsm_1":
                    case "kwsm_2":
                    case "kwsm_3":
                    case "kwsm_4":
                        CheckParameter_bool(val, "Modifier_Win_Shift_Mouse", instance);
                        break;

                    // Modifier: Windows Ctrl Mouse
                    case "kwcm_1":
                    case "kwcm_2":
                    case "kwcm_3":
                    case "kwcm_4":
                        CheckParameter_bool(val, "Modifier_Win_Ctrl_Mouse", instance);
                        break;

                    // Modifier: Windows Alt Mouse
                    case "kwam_1":
                    case "kwam_2":
                    case "kwam_3":
                    case "kwam_4":
                        CheckParameter_bool(val, "Modifier_Win_Alt_Mouse", instance);
                        break;

                    // Modifier: Windows AltGr Mouse
                    case "kwgm_1":
                    case "kwgm_2":
                    case "kwgm_3":
                    case "kwgm_4":
                        CheckParameter_bool(val, "Modifier_Win_AltGr_Mouse", instance);
                        break;

                    // Modifier: Mac Shift Mouse
                    case "kmsm_1":
                    case "kmsm_2":
                    case "kmsm_3":
                    case "kmsm_4":
                        CheckParameter_bool(val, "Modifier_Mac_Shift_Mouse", instance);
                        break;

                    // Modifier: Mac Ctrl Mouse
                    case "kmcm_1":
                    case "kmcm_2":
                    case "kmcm_3":
                    case "kmcm_4":
                        CheckParameter_bool(val, "Modifier_Mac_Ctrl_Mouse", instance);
                        break;

                    // Modifier: Mac Cmd Mouse
                    case "kmmm_1":
                    case "kmmm_2":
                    case "kmmm_3":
                    case "kmmm_4":
                        // Mac Cmd uses the letter m, so the mouse-context key doubles it into
                        // "kmmm". "kmm_1" is Mac Cmd for the plain key context and "kmmm_1" is Mac
                        // Cmd for the mouse context.
                        CheckParameter_bool(val, "Modifier_Mac_Cmd_Mouse", instance);
                        break;

                    // Modifier: Mac Opt Mouse
                    case "kmom_1":
                    case "kmom_2":
                    case "kmom_3":
                    case "kmom_4":
                        CheckParameter_bool(val, "Modifier_Mac_Opt_Mouse", instance);
                        break;

                    // Modifier: Windows Shift CW
                    case "kwsc_1":
                    case "kwsc_2":
                    case "kwsc_3":
                    case "kwsc_4":
                        // Clockwise modifiers append a single c to the key letters, for example
                        // "kwsc" for Windows Shift. Like every modifier here, their helper result
                        // raises no flag.
                        CheckParameter_bool(val, "Modifier_Win_Shift_CW", instance);
                        break;

                    // Modifier: Windows Ctrl CW
                    case "kwcc_1":
                    case "kwcc_2":
                    case "kwcc_3":
                    case "kwcc_4":
                        CheckParameter_bool(val, "Modifier_Win_Ctrl_CW", instance);
                        break;

                    // Modifier: Windows Alt CW
                    case "kwac_1":
                    case "kwac_2":
                    case "kwac_3":
                    case "kwac_4":
                        CheckParameter_bool(val, "Modifier_Win_Alt_CW", instance);
                        break;

                    // Modifier: Windows AltGr CW
                    case "kwgc_1":
                    case "kwgc_2":
                    case "kwgc_3":
                    case "kwgc_4":
                        CheckParameter_bool(val, "Modifier_Win_AltGr_CW", instance);
                        break;

                    // Modifier: Mac Shift CW
                    case "kmsc_1":
                    case "kmsc_2":
                    case "kmsc_3":
                    case "kmsc_4":
                        CheckParameter_bool(val, "Modifier_Mac_Shift_CW", instance);
                        break;

                    // Modifier: Mac Ctrl CW
                    case "kmcc_1":
                    case "kmcc_2":
                    case "kmcc_3":
                    case "kmcc_4":
                        CheckParameter_bool(val, "Modifier_Mac_Ctrl_CW", instance);
                        break;

                    // Modifier: Mac Cmd CW
                    case "kmmc_1":
                    case "kmmc_2":
                    case "kmmc_3":
                    case "kmmc_4":
                        CheckParameter_bool(val, "Modifier_Mac_Cmd_CW", instance);
                        break;

                    // Modifier: Mac Opt CW
                    case "kmoc_1":
                    case "kmoc_2":
                    case "kmoc_3":
                    case "kmoc_4":
                        CheckParameter_bool(val, "Modifier_Mac_Opt_CW", instance);
                        break;

                    // Modifier: Windows Shift CCW
                    case "kwscc_1":
                    case "kwscc_2":
                    case "kwscc_3":
                    case "kwscc_4":
                        CheckParameter_bool(val, "Modifier_Win_Shift_CCW", instance);
                        break;

                    // Modifier: Windows Ctrl CCW
                    case "kwccc_1":
                    case "kwccc_2":
                    case "kwccc_3":
                    case "kwccc_4":
                        CheckParameter_bool(val, "Modifier_Win_Ctrl_CCW", instance);
                        break;

                    // Modifier: Windows Alt CCW
                    case "kwacc_1":
                    case "kwacc_2":
                    case "kwacc_3":
                    case "kwacc_4":
                        CheckParameter_bool(val, "Modifier_Win_Alt_CCW", instance);
                        break;

                    // Modifier: Windows AltGr CCW
                    case "kwgcc_1":
                    case "kwgcc_2":
                    case "kwgcc_3":
                    case "kwgcc_4":
                        CheckParameter_bool(val, "Modifier_Win_AltGr_CCW", instance);
                        break;

                    // Modifier: Mac Shift CCW
                    case "kmscc_1":
                    case "kmscc_2":
                    case "kmscc_3":
                    case "kmscc_4":
                        CheckParameter_bool(val, "Modifier_Mac_Shift_CCW", instance);
                        break;

                    // Modifier: Mac Ctrl CCW
                    case "kmccc_1":
                    case "kmccc_2":
                    case "kmccc_3":
                    case "kmccc_4":
                        // Mac Ctrl counter-clockwise is "kmccc": km for Mac, c for Ctrl, then cc
                        // for counter-clockwise. The clockwise form "kmcc" differs only by its
                        // last letter.
                        CheckParameter_bool(val, "Modifier_Mac_Ctrl_CCW", instance);
                        break;

                    // Modifier: Mac Cmd CCW
                    case "kmmcc_1":
                    case "kmmcc_2":
                    case "kmmcc_3":
                    case "kmmcc_4":
                        CheckParameter_bool(val, "Modifier_Mac_Cmd_CCW", instance);
                        break;

                    // Modifier: Mac Opt CCW
                    case "kmocc_1":
                    case "kmocc_2":
                    case "kmocc_3":
                    case "kmocc_4":
                        CheckParameter_bool(val, "Modifier_Mac_Opt_CCW", instance);
                        break;

                    // Reverse Wheel Direction
                    case "rdi_1":
                    case "rdi_2":
                    case "rdi_3":
                    case "rdi_4":
                        // ReverseWheelDirection is the first block's per-instance switch.
                        // ReverseWheelDirection_WP further down is a separate key that the _wp
                        // names write.
                        CheckParameter_bool(val, "ReverseWheelDirection", instance);
                        break;

                    // Selected Return Mouse
                    case "sret_1":
                    case "sret_2":
                    case "sret_3":
                    case "sret_4":
                        // The return-mouse selection is stored as a string choice. Among the
                        // string settings in this first block, it is the only one whose change
                        // sets functionChanged.
                        if (CheckParameter_string(val, "Selected_ReturnMouse", instance)) functionChanged = true;
                        break;

                    // Keyboard Key
                    case "mpk_1":
                    case "mpk_2":
                    case "mpk_3":
                    case "mpk_4":
                        // The keyboard key text uses the allowEmpty string helper. So do the
                        // clockwise and counter-clockwise key texts and the custom action order
                        // below. The chosen-option strings, such as Selected_ReturnMouse and
                        // Selected_ActionOrder, use CheckParameter_string instead.
                        CheckParameter_string_allowEmpty(val, "KeyboardKey", instance);
                        break;

                    // Keyboard Key Hold
                    case "mphk_1":
                    case "mphk_2":
                    case "mphk_3":
                    case "mphk_4":
                        // KeyboardKey_Hold and MouseButton_Hold are booleans stored apart from the
                        // key text. Changing or clearing KeyboardKey leaves the hold flag as it
                        // was stored.
                        CheckParameter_bool(val, "KeyboardKey_Hold", instance);
                        break;

                    // Mouse Button Hold
                    case "mph_1":
                    case "mph_2":
                    case "mph_3":
                    case "mph_4":
                        CheckParameter_bool(val, "MouseButton_Hold", instance);
                        break;

                    // Keyboard Key CW
                    case "mpkc_1":
                    case "mpkc_2":
                    case "mpkc_3":
                    case "mpkc_4":
                        // The clockwise and counter-clockwise key texts are independent per
                        // instance. For example, "mpkc_4" updates KeyboardKey_cw for instance 4
                        // without touching KeyboardKey_ccw.
                        CheckParameter_string_allowEmpty(val, "KeyboardKey_cw", instance);
                        break;

                    // Keyboard Key CCW
                    case "mpkcc_1":
                    case "mpkcc_2":
                    case "mpkcc_3":
                    case "mpkcc_4":
                        CheckParameter_string_allowEmpty(val, "KeyboardKey_ccw", instance);
                        break;

                    // Return Action Order
                    case "sao_1":
                    case "sao_2":
                    case "sao_3":
                    case "sao_4":
                        // Selected_ActionOrder holds the chosen order option and
                        // Custom_ActionOrder holds free text. Each is stored without regard to the
                        // other, and neither raises a local flag.
                        CheckParameter_string(val, "Selected_ActionOrder", instance);
                        break;

                    // Custom Action Order
                    case "cao_1":
                    case "cao_2":
                    case "cao_3":
                    case "cao_4":
                        CheckParameter_string_allowEmpty(val, "Custom_ActionOrder", instance);
                        break;

                    // Wheel: Basic: Selected Function
                    case "sfu_wp_1":
                    case "sfu_wp_2":
                    case "sfu_wp_3":
                    case "sfu_wp_4":
                        // The _wp names form a parallel set stored under keys ending in _WP. In
                        // this set, only the selected function string and the two speed switches
                        // set functionChanged.
                        if (CheckParameter_string(val, "SelectedFunction_WP", instance)) functionChanged = true;
                        break;

                    // Wheel: Basic: Mouse Move Left/Right
                    case "mvl_wp_1":
                    case "mvl_wp_2":
                    case "mvl_wp_3":
                    case "mvl_wp_4":
                        CheckParameter_bool(val, "MouseMoveLeftRight_WP", instance);
                        break;

                    // Wheel: Basic: Mouse Move Up/Down
                    case "mvu_wp_1":
                    case "mvu_wp_2":
                    case "mvu_wp_3":
                    case "mvu_wp_4":
                        CheckParameter_bool(val, "MouseMoveUpDown_WP", instance);
                        break;

                    // Wheel: Basic: Mouse Button Left
                    case "mpl_wp_1":
                    case "mpl_wp_2":
                    case "mpl_wp_3":
                    case "mpl_wp_4":
                        CheckParameter_bool(val, "MouseButtonLeft_WP", instance);
                        break;

                    // Wheel: Basic: Mouse Button Middle
                    case "mpm_wp_1":
                    case "mpm_wp_2":
                    case "mpm_wp_3":
                    case "mpm_wp_4":
                        CheckParameter_bool(val, "MouseButtonMiddle_WP", instance);
                        break;

                    // Wheel: Basic: Mouse Button Right
                    case "mpr_wp_1":
                    case "mpr_wp_2":
                    case "mpr_wp_3":
                    case "mpr_wp_4":
                        CheckParameter_bool(val, "MouseButtonRight_WP", instance);
                        break;

                    // Wheel: Basic: Mouse Return On Release
                    case "ret_wp_1":
                    case "ret_wp_2":
                    case "ret_wp_3":
                    case "ret_wp_4":
                        CheckParameter_bool(val, "MouseReturnOnRelease_WP", instance);
                        break;

                    // Wheel: Advanced: Speed Dynamic
                    case "spd_wp_1":
                    case "spd_wp_2":
                    case "spd_wp_3":
                    case "spd_wp_4":
                        if (CheckParameter_bool(val, "SpeedDynamic_WP", instance)) functionChanged = true;
                        break;

                    // Wheel: Advanced: Speed Fixed
                    case "spf_wp_1":
                    case "spf_wp_2":
                    case "spf_wp_3":
                    case "spf_wp_4":
                        if (CheckParameter_bool(val, "SpeedFixed_WP", instance)) functionChanged = true;
                        break;

                    // Wheel: Advanced: Repeat Speed
                    case "rsp_wp_1":
                    case "rsp_wp_2":
                    case "rsp_wp_3":
                    case "rsp_wp_4":
                        // RepeatSpeed_WP is a separate integer from RepeatSpeed, so the two keys
                        // can hold different values for the same instance.
                        CheckParameter_int(val, "RepeatSpeed_WP", instance);
                        break;

                    // Wheel: Modifier: Windows Shift Key
                    case "kws_wp_1":
                    case "kws_wp_2":
                    case "kws_wp_3":
                    case "kws_wp_4":
                        // Modifiers in the _WP set have only the plain key context. There are
                        // eight booleans, four Windows and four Mac, named
                        // Modifier_<platform>_<key>_WP with no Key, Mouse, CW or CCW part.
                        CheckParameter_bool(val, "Modifier_Win_Shift_WP", instance);
                        break;

                    // Wheel: Modifier: Windows Ctrl Key
                    case "kwc_wp_1":
                    case "kwc_wp_2":
                    case "kwc_wp_3":
                    case "kwc_wp_4":
                        CheckParameter_bool(val, "Modifier_Win_Ctrl_WP", instance);
                        break;

                    // Wheel: Modifier: Windows Alt Key
                    case "kwa_wp_1":
                    case "kwa_wp_2":
                    case "kwa_wp_3":
                    case "kwa_wp_4":
                        CheckParameter_bool(val, "Modifier_Win_Alt_WP", instance);
                        break;

                    // Wheel: Modifier: Windows AltGr Key
                    case "kwg_wp_1":
                    case "kwg_wp_2":
                    case "kwg_wp_3":
                    case "kwg_wp_4":
                        CheckParameter_bool(val, "Modifier_Win_AltGr_WP", instance);
                        break;

                    // Wheel: Modifier: Mac Shift Key
                    case "kms_wp_1":
                    case "kms_wp_2":
                    case "kms_wp_3":
                    case "kms_wp_4":
                        CheckParameter_bool(val, "Modifier_Mac_Shift_WP", instance);
                        break;

                    // Wheel: Modifier: Mac Ctrl Key
                    case "kmc_wp_1":
                    case "kmc_wp_2":
                    case "kmc_wp_3":
                    case "kmc_wp_4":
                        CheckParameter_bool(val, "Modifier_Mac_Ctrl_WP", instance);
                        break;

                    // Wheel: Modifier: Mac Cmd Key
                    case "kmm_wp_1":
                    case "kmm_wp_2":
                    case "kmm_wp_3":
                    case "kmm_wp_4":
                        CheckParameter_bool(val, "Modifier_Mac_Cmd_WP", instance);
                        break;

                    // Wheel: Modifier: Mac Opt Key
                    case "kmo_wp_1":
                    case "kmo_wp_2":
                    case "kmo_wp_3":
                    case "kmo_wp_4":
                        CheckParameter_bool(val, "Modifier_Mac_Opt_WP", instance);
                        break;

                    // Wheel: Reverse Wheel Direction
                    case "rdi_wp_1":
                    case "rdi_wp_2":
                    case "rdi_wp_3":
                    case "rdi_wp_4":
                        CheckParameter_bool(val, "ReverseWheelDirection_WP", instance);
                        break;

                    // Press Key: Selected Function
                    case "sfu_p_1":
                    case "sfu_p_2":
                    case "sfu_p_3":
                    case "sfu_p_4":
                        // The _p names form the press-key set. Its selected function string sets
                        // functionChanged, while its position fields (X, Y, absolute, relative to
                        // window, module, title) raise no local flag.
                        if (CheckParameter_string(val, "SelectedFunction_P", instance)) functionChanged = true;
                        break;

                    // Press Key: Basic: Mouse Button Left
                    case "mpl_p_1":
                    case "mpl_p_2":
                    case "mpl_p_3":
                    case "mpl_p_4":
                        // Mouse buttons in the press-key set are left, middle and right, each a
                        // per-instance boolean under a name ending in _P.
                        CheckParameter_bool(val, "MouseButtonLeft_P", instance);
                        break;

                    // Press Key: Basic: Mouse Button Middle
                    case "mpm_p_1":
                    case "mpm_p_2":
                    case "mpm_p_3":
                    case "mpm_p_4":
                        CheckParameter_bool(val, "MouseButtonMiddle_P", instance);
                        break;

                    // Press Key: Basic: Mouse Button Right
                    case "mpr_p_1":
                    case "mpr_p_2":
                    case "mpr_p_3":
                    case "mpr_p_4":
                        CheckParameter_bool(val, "MouseButtonRight_P", instance);
                        break;

                    // Press Key: Position: Location X
                    case "slx_p_1":
                    case "slx_p_2":
                    case "slx_p_3":
                    case "slx_p_4":
                        // Location X and Y are stored through the integer helper as raw text. For
                        // example, "640" under "slx_p_2" is checked against LocationX_P for the
                        // instance given by "2".
                        CheckParameter_int(val, "LocationX_P", instance);
                        break;

                    // Press Key: Position: Location Y
                    case "sly_p_1":
                    case "sly_p_2":
                    case "sly_p_3":
                    case "sly_p_4":
                        CheckParameter_int(val, "LocationY_P", instance);
                        break;

                    // Press Key: Position:  Absolut Positioning
                    case "rab_p_1":
                    case "rab_p_2":
                    case "rab_p_3":
                    case "rab_p_4":
                        // Absolute positioning and relative-to-window positioning are two
                        // independent booleans. No branch here forces one off when the other is
                        // set.
                        CheckParameter_bool(val, "AbsolutPositioning_P", instance);
                        break;

                    // Press Key: Position: Relative To Window
                    case "rtw_p_1":
                    case "rtw_p_2":
                    case "rtw_p_3":
                    case "rtw_p_4":
                        CheckParameter_bool(val, "RelativePositioning_P", instance);
                        break;

                    // Press Key: Position: Application Module
                    case "module_p_1":
                    case "module_p_2":
                    case "module_p_3":
                    case "module_p_4":
                        // Module and window title use CheckParameter_string, not the allowEmpty
                        // variant that the key texts in the same set use.
                        CheckParameter_string(val, "Module_P", instance);
                        break;

                    // Press Key: Position: Application Title
                    case "title_p_1":
                    case "title_p_2":
                    case "title_p_3":
                    case "title_p_4":
                        CheckParameter_string(val, "Title_P", instance);
                        break;

                    // Press Key: Basic: Keyboard Shortcut
                    case "mpk_p_1":
                    case "mpk_p_2":
                    case "mpk_p_3":
                    case "mpk_p_4":
                        CheckParameter_string_allowEmpty(val, "KeyboardKey_P", instance);
                        break;

                    // Press Key: Modifier: Windows Shift Key
                    case "kws_p_1":
                    case "kws_p_2":
                    case "kws_p_3":
                    case "kws_p_4":
                        // Press-key modifiers follow the _WP layout: eight plain-key booleans,
                        // four Windows and four Mac, with a _P suffix.
                        CheckParameter_bool(val, "Modifier_Win_Shift_P", instance);
                        break;

                    // Press Key: Modifier: Windows Ctrl Key
                    case "kwc_p_1":
                    case "kwc_p_2":
                    case "kwc_p_3":
                    case "kwc_p_4":
                        CheckParameter_bool(val, "Modifier_Win_Ctrl_P", instance);
                        break;

                    // Press Key: Modifier: Windows Alt Key
                    case "kwa_p_1":
                    case "kwa_p_2":
                    case "kwa_p_3":
                    case "kwa_p_4":
                        CheckParameter_bool(val, "Modifier_Win_Alt_P", instance);
                        break;

                    // Press Key: Modifier: Windows AltGr Key
                    case "kwg_p_1":
                    case "kwg_p_2":
                    case "kwg_p_3":
                    case "kwg_p_4":
                        CheckParameter_bool(val, "Modifier_Win_AltGr_P", instance);
                        break;

                    // Press Key: Modifier: Mac Shift Key
                    case "kms_p_1":
                    case "kms_p_2":
                    case "kms_p_3":
                    case "kms_p_4":
                        CheckParameter_bool(val, "Modifier_Mac_Shift_P", instance);
                        break;

                    // Press Key: Modifier: Mac Ctrl Key
                    case "kmc_p_1":
                    case "kmc_p_2":
                    case "kmc_p_3":
                    case "kmc_p_4":
                        CheckParameter_bool(val, "Modifier_Mac_Ctrl_P", instance);
                        break;

                    // Press Key: Modifier: Mac Cmd Key
                    case "kmm_p_1":
                    case "kmm_p_2":
                    case "kmm_p_3":
                    case "kmm_p_4":
                        CheckParameter_bool(val, "Modifier_Mac_Cmd_P", instance);
                        break;

                    // Press Key: Modifier: Mac Opt Key
                    case "kmo_p_1":
                    case "kmo_p_2":
                    case "kmo_p_3":
                    case "kmo_p_4":
                        CheckParameter_bool(val, "Modifier_Mac_Opt_P", instance);
                        break;

                    // Shortcut: Selected Function
                    case "sfu_s_1":
                    case "sfu_s_2":
                    case "sfu_s_3":
                    case "sfu_s_4":
                        // The _s names form the shortcut set and follow the _P layout. They add a
                        // double-left-click flag and, at the end, the long-press switch. The
                        // selected function string is again the only member of the set that sets
                        // functionChanged.
                        if (CheckParameter_string(val, "SelectedFunction_S", instance)) functionChanged = true;
                        break;

                    // Shortcut: Basic: Mouse Button Double Left
                    case "mplx_s_1":
                    case "mplx_s_2":
                    case "mplx_s_3":
                    case "mplx_s_4":
                        CheckParameter_bool(val, "MouseButtonDoubleLeft_S", instance);
                        break;

                    // Shortcut: Basic: Mouse Button Left
                    case "mpl_s_1":
                    case "mpl_s_2":
                    case "mpl_s_3":
                    case "mpl_s_4":
                        CheckParameter_bool(val, "MouseButtonLeft_S", instance);
                        break;

                    // Shortcut: Basic: Mouse Button Middle
                    case "mpm_s_1":
                    case "mpm_s_2":
                    case "mpm_s_3":
                    case "mpm_s_4":
                        CheckParameter_bool(val, "MouseButtonMiddle_S", instance);
                        break;

                    // Shortcut: Basic: Mouse Button Right
                    case "mpr_s_1":
                    case "mpr_s_2":
                    case "mpr_s_3":
                    case "mpr_s_4":
                        CheckParameter_bool(val, "MouseButtonRight_S", instance);
                        break;

                    // Shortcut: Position: Location X
                    case "slx_s_1":
                    case "slx_s_2":
                    case "slx_s_3":
                    case "slx_s_4":
                        CheckParameter_int(val, "LocationX_S", instance);
                        break;

                    // Shortcut: Position: Location Y
                    case "sly_s_1":
                    case "sly_s_2":
                    case "sly_s_3":
                    case "sly_s_4":
                        CheckParameter_int(val, "LocationY_S", instance);
                        break;

                    // Shortcut: Position:  Absolut Positioning
                    case "rab_s_1":
                    case "rab_s_2":
                    case "rab_s_3":
                    case "rab_s_4":
                        CheckParameter_bool(val, "AbsolutPositioning_S", instance);
                        break;

                    // Shortcut: Position: Relative To Window
                    case "rtw_s_1":
                    case "rtw_s_2":
                    case "rtw_s_3":
                    case "rtw_s_4":
                        CheckParameter_bool(val, "RelativePositioning_S", instance);
                        break;

                    // Shortcut: Position: Application Module
                    case "module_s_1":
                    case "module_s_2":
                    case "module_s_3":
                    case "module_s_4":
                        CheckParameter_string(val, "Module_S", instance);
                        break;

                    // Shortcut: Position: Application Title
                    case "title_s_1":
                    case "title_s_2":
                    case "title_s_3":
                    case "title_s_4":
                        CheckParameter_string(val, "Title_S", instance);
                        break;

                    // Shortcut: Basic: Keyboard Shortcut
                    case "mpk_s_1":
                    case "mpk_s_2":
                    case "mpk_s_3":
                    case "mpk_s_4":
                        // KeyboardKey_S is the shortcut set's key text. It goes through the
                        // allowEmpty helper, like KeyboardKey_P.
                        CheckParameter_string_allowEmpty(val, "KeyboardKey_S", instance);
                        break;

                    // Shortcut: Modifier: Windows Shift Key
                    case "kws_s_1":
                    case "kws_s_2":
                    case "kws_s_3":
                    case "kws_s_4":
                        CheckParameter_bool(val, "Modifier_Win_Shift_S", instance);
                        break;

                    // Shortcut: Modifier: Windows Ctrl Key
                    case "kwc_s_1":
                    case "kwc_s_2":
                    case "kwc_s_3":
                    case "kwc_s_4":
                        CheckParameter_bool(val, "Modifier_Win_Ctrl_S", instance);
                        break;

                    // Shortcut: Modifier: Windows Alt Key
                    case "kwa_s_1":
                    case "kwa_s_2":
                    case "kwa_s_3":
                    case "kwa_s_4":
                        CheckParameter_bool(val, "Modifier_Win_Alt_S", instance);
                        break;

                    // Shortcut: Modifier: Windows AltGr Key
                    case "kwg_s_1":
                    case "kwg_s_2":
                    case "kwg_s_3":
                    case "kwg_s_4":
                        CheckParameter_bool(val, "Modifier_Win_AltGr_S", instance);
                        break;

                    // Shortcut: Modifier: Mac Shift Key
                    case "kms_s_1":
                    case "kms_s_2":
                    case "kms_s_3":
                    case "kms_s_4":
                        CheckParameter_bool(val, "Modifier_Mac_Shift_S", instance);
                        break;

                    // Shortcut: Modifier: Mac Ctrl Key
                    case "kmc_s_1":
                    case "kmc_s_2":
                    case "kmc_s_3":
                    case "kmc_s_4":
                        CheckParameter_bool(val, "Modifier_Mac_Ctrl_S", instance);
                        break;

                    // Shortcut: Modifier: Mac Cmd Key
                    case "kmm_s_1":
                    case "kmm_s_2":
                    case "kmm_s_3":
                    case "kmm_s_4":
                        CheckParameter_bool(val, "Modifier_Mac_Cmd_S", instance);
                        break;

                    // Shortcut: Modifier: Mac Opt Key
                    case "kmo_s_1":
                    case "kmo_s_2":
                    case "kmo_s_3":
                    case "kmo_s_4":
                        CheckParameter_bool(val, "Modifier_Mac_Opt_S", instance);
                        break;

                    // Long press is a per-instance boolean that exists only in the shortcut set.
                    // As with the other plain flags, its helper result raises nothing.
                    case "lp_s_1":
                    case "lp_s_2":
                    case "lp_s_3":
                    case "lp_s_4":
                        CheckParameter_bool(val, "LongPress_Enabled_S", instance);
                        break;

                    // Display: Title
                    case "title_d_1":
                    case "title_d_2":
                    case "title_d_3":
                    case "title_d_4":
                    case "title_d1_1":
                    case "title_d1_2":
                    case "title_d1_3":
                    case "title_d1_4":
                        // Both "title_d_N" and "title_d1_N" are checked against Title_D. On a
                        // change, Title_D and Title_D1 are both set to val, so the two keys end up
                        // with the same text. The && short-circuits once titleChanged is true, so
                        // a later title key in the same payload is not checked at all.
                        if (titleChanged is false && CheckParameter_string_allowEmpty(val, "Title_D", instance))
                        {
                            titleChanged = true;
                            displayChanged = true;
                            SetStringValue("Title_D", val, instance);
                            SetStringValue("Title_D1", val, instance);

                            // The title text is also passed to Admin.Instance.HandleAdmin, and its
                            // result is ignored here. In the "am" branch, by contrast, a true
                            // result leads to FixSectionDisplay and clears AdminMode.
                            Admin.Instance.HandleAdmin(val);
                        }
                        break;

                    // Display: Title Color
                    case "tc_d_1":
                    case "tc_d_2":
                    case "tc_d_3":
                    case "tc_d_4":
                    case "tc_d1_1":
                    case "tc_d1_2":
                    case "tc_d1_3":
                    case "tc_d1_4":
                        // Only the first changed color key in a payload is applied. A later key
                        // with a different value would be dropped while colorChanged is true.
                        if (colorChanged is false && CheckParameter_string(val, "TitleColor_D", instance))
                        {
                            // Unlike the title, the color uses CheckParameter_string rather than
                            // the allowEmpty helper. A change sets colorChanged, which after the
                            // loop switches saving from an immediate SaveSettings to a SaveHandler
                            // thread.
                            colorChanged = true;
                            displayChanged = true;
                            SetStringValue("TitleColor_D", val, instance);
                            SetStringValue("TitleColor_D1", val, instance);
                        }
                        break;

                    // Display: Show Title
                    case "st_d_1":
                    case "st_d_2":
                    case "st_d_3":
                    case "st_d_4":
                    case "st_d1_1":
                    case "st_d1_2":
                    case "st_d1_3":
                    case "st_d1_4":
                        // When the first show-title key changes Show_Title_D, Show_Title_D1 is set
                        // from the value read back from storage, not from val. The short-circuit
                        // also keeps later show-title keys in the same payload from being checked.
                        if (showTitleChanged is false && CheckParameter_bool(val, "Show_Title_D", instance))
                        {
                            SetBoolValue("Show_Title_D1", GetBoolValue("Show_Title_D", instance), instance);
                            displayChanged = true;
                            showTitleChanged = true;
                        }
                        break;

                    // Control: Remote ID
                    case "ri_1":
                    case "ri_2":
                    case "ri_3":
                    case "ri_4":
                        // The old ID must be read before the helper runs, because after a change
                        // storage holds the new ID and the detach would miss the old registration.
                        // For example, "A" to "B" detaches A and then attaches B, while "A" to an
                        // empty value only detaches A.
                        string old_id = GetStringValue("Remote_ID", instance);
                        if (CheckParameter_string_allowEmpty(val, "Remote_ID", instance))
                        {
                            RadioController.Instance.Detach(Row, Column, old_id, Connection.ContextId + instance.ToString(), Connection.DeviceId, Radio_Callback);
                            if (!string.IsNullOrEmpty(val))
                            {
                                RadioController.Instance.Attach(Row, Column, val, Connection.ContextId + instance.ToString(), Connection.DeviceId, Radio_Callback);
                            }
                        }
                        break;

                    // Control Target: Remote ID
                    case "srix_1":
                    case "srix_2":
                    case "srix_3":
                    case "srix_4":
                        // Selected_Remote_ID_Target is only stored. Unlike Remote_ID, it makes no
                        // RadioController call.
                        CheckParameter_string(val, "Selected_Remote_ID_Target", instance);
                        break;

                    // Show File
                    case "bi":
                        // Empty or whitespace values are skipped, so this key never clears
                        // CustomFileFullPath.
                        if (string.IsNullOrWhiteSpace(val) is false)
                        {
                            // The value is URL-decoded, and then the browser's file-input prefix
                            // is removed. For example, "C%3A%5Cfakepath%5Cpic.png" decodes to
                            // "C:\fakepath\pic.png" and becomes "pic.png". Replace is
                            // case-sensitive and removes the prefix wherever it appears in the
                            // string.
                            string filename = Uri.UnescapeDataString(val).Replace("C:\\fakepath\\", "");

                            if (filename != settings.CustomFileFullPath)
                            {
                                // The new path is stored before HandleCustomFile and
                                // PrepareCustomFile run, so anything they read from settings sees
                                // it. The branch sets isChanged itself because it writes settings
                                // directly instead of through a check helper.
                                settings.CustomFileFullPath = filename;
                                common.HandleCustomFile();
                                PrepareCustomFile();

                                displayChanged = true;

                                isChanged = true;
                            }
                        }
                        break;

                    // Non Selected Items Opacity
                    case "op":
                        // Opacity is one global integer, so no instance is passed. A change counts
                        // as a display change, so the strip is re-laid out and redrawn.
                        if (CheckParameter_int(val, "NonSelectedItemsOpacity"))
                        {
                            displayChanged = true;
                        }
                        break;

                    // Button Delay
                    case "t1":
                        // The keys t1 to t5 are global values stored without an instance. None of
                        // them raises a local flag, so on their own they lead to a save without a
                        // re-layout.
                        CheckParameter_int(val, "ButtonDelay");
                        break;

                    // Idle Delay
                    case "t2":
                        CheckParameter_int(val, "IdleDelay");
                        break;

                    // Return Time
                    case "t3":
                        CheckParameter_int(val, "ReturnAnimationTime");
                        break;

                    // Lock Position
                    case "t4":
                        CheckParameter_bool(val, "LockPosition");
                        break;

                    // Show Lock
                    case "t5":
                        CheckParameter_bool(val, "Show_LockPositionToUsers");
                        break;

                    // Selected tab ID
                    case "sti":
                        // The selected tab ID is global, and a change counts as a display change,
                        // so switching tabs re-lays out and redraws the strip.
                        if (CheckParameter_string(val, "SelectedTabID")) displayChanged = true;
                        break;

                    // First Tap Only Select
                    case "sft":
                        CheckParameter_string(val, "Selected_FirstTap");
                        break;

                    // Enable Logging
                    case "el":
                        // The trigger file is created or deleted according to
                        // settings.enableLogging as stored after the helper returns, not according
                        // to val. The helper must therefore have written the field by the time it
                        // returns true.
                        if (CheckParameter_bool(val, "enableLogging"))
                        {
                            if (settings.enableLogging)
                                StreamDeckLogger.MyLogger.CreateLogTriggerFile();
                            else
                                StreamDeckLogger.MyLogger.DeleteLogTriggerFile();
                        }
                        break;

                    // Admin Mode
                    case "am":
                        if (CheckParameter_string_allowEmpty(val, "AdminMode"))
                        {
                            // Only when HandleAdmin accepts the value is the section display fixed
                            // and AdminMode set to an empty string, so an accepted value does not
                            // stay in settings.
                            if (Admin.Instance.HandleAdmin(val))
                            {
                                FixSectionDisplay();
                                settings.AdminMode = string.Empty;
                            }
                        }
                        break;

                    // Default statement
                    default:
                        // A name with no case is only logged, at DEBUG and only when ShouldILog is
                        // on. Its value is not stored, so such a property changes nothing.
                        if (StreamDeckLogger.MyLogger.ShouldILog) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:ReceivedSettings [{Connection.ContextId} Unknown property: {id} - {val}]");
                        break;
                }
            }

            // No changes made, then skip it
            if (isChanged is false)
            {
                // When isChanged stayed false, nothing is saved, laid out or redrawn. This note is
                // written only at the insane logging level.
                if (StreamDeckLogger.MyLogger.ShouldILogInsane) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:ReceivedSettings [{Connection.ContextId} No changes made]");
            }
            else
            {
                // Any pending deferred save is cancelled first, whether or not this payload
                // changed a color. The null-conditional call covers the case where no save thread
                // has ever been started.
                SaveThreadToken?.Cancel();

                // ShowHideThings runs for every applied change and comes before the layout step.
                // Whatever it sets is therefore in place before HandleLayout and UpdateStrip run.
                ShowHideThings();

                // The layout is rebuilt before UpdateStrip so that the redraw uses it. This path
                // is reached after changes to the active flag, title, color, show-title, custom
                // file, opacity or selected tab.
                if (displayChanged)
                {
                    // Re-layout
                    HandleLayout();

                    // Update all
                    UpdateStrip();
                }

                // A color change defers the save. A new token source is created, and SaveHandler
                // runs on its own thread with the CancellationToken boxed as its start argument.
                // The Cancel call above in a later payload therefore signals this thread before a
                // newer one replaces it.
                if (colorChanged)
                {
                    SaveThreadToken = new CancellationTokenSource();
                    SaveThread = new Thread(SaveHandler);
                    SaveThread.Start(SaveThreadToken.Token);

                    if (StreamDeckLogger.MyLogger.ShouldILogInsane) StreamDeckLogger.MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:ReceivedSettings [{Connection.ContextId} SaveThreadToken created]");
                }
                else
                {
                    // With no color change, settings are saved on the calling thread right away.
                    // By this point, cancellation has already been signalled to any deferred save
                    // started by an earlier payload.
                    SaveSettings();
                }
            }
        }
    }
}
