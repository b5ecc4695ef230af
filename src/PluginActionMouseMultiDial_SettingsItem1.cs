/*
 * Defines the saved settings model for a dial action with several numbered items, plus a factory
 * that fills it with starting values. CreateDefaultSettings builds one PluginSettings object with
 * an object initializer and returns it. The initializer gives four item groups (suffix _1 to _4)
 * the same values, then sets a few values that apply to the whole action. Every property has a
 * JsonProperty attribute with a short key, so Newtonsoft.Json writes and reads the object under
 * those keys instead of the C# names. Any property the factory does not assign keeps its CLR
 * default: false for bool, 0 for int, and null for string, list and bool?.
 */
using BarRaider.SdTools;
using Newtonsoft.Json;
using StreamDeckLogger;
using System;
using System.Collections.Generic;

namespace MouseMove {
    /// <summary>
    /// Mouse Multi Dial
    /// </summary>
    public partial class PluginActionMouseMultiDial : EncoderBase {

        ///
        /// Class used for saving settings
        ///
        /// JsonProperty is used to minimize class size during save

        public partial class PluginSettings {
            /// <summary>
            /// Creates a new instance on each call, so a caller that changes the result does not
            /// change later defaults. Any property not named in the initializer stays at its type
            /// default: for example, Function_Wheel_1 is false and ReturnMouse_1 is null.
            /// </summary>
            public static PluginActionMouseMultiDial.PluginSettings CreateDefaultSettings() {

                // The ShouldILog check skips the Log call entirely when logging is off.
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseMultiDial:PluginSettings");
                // Groups 1 and 2 set Item_Active to true. Groups 3 and 4 get every other value the
                // same, but this initializer has no Item_Active entry for them, so they keep that
                // property's own default. For the choice pairs in this file, only one side is
                // switched on: left/right movement, left button, dynamic speed and absolute
                // positioning are true, and their counterparts are left false. The whole-action
                // values at the end (ButtonDelay 25, IdleDelay 280, ReturnAnimationTime 20,
                // NonSelectedItemsOpacity 40, SelectedItem 1) are plain numbers with no unit given
                // here.
                PluginActionMouseMultiDial.PluginSettings instance = new PluginActionMouseMultiDial.PluginSettings() {

                    // Initiate first item at DEFAULT
                    Item_Active_1 = true,
                    MouseMoveLeftRight_1 = true,
                    MouseReturnOnRelease_1 = true,
                    RepeatSpeed_1 = 75,
                    MouseButtonLeft_1 = true,
                    SpeedDynamic_1 = true,
                    Function_MouseMove_1 = true,
                    Selected_ReturnMouse_1 = "None",

                    MouseButton_Hold_1 = true,
                    KeyboardKey_1 = String.Empty,
                    KeyboardKey_Hold_1 = true,
                    KeyboardKey_ccw_1 = String.Empty,
                    KeyboardKey_cw_1 = String.Empty,

                    Selected_ActionOrder_1 = "SDKB",

                    MouseMoveUpDown_WP_1 = true,
                    MouseReturnOnRelease_WP_1 = true,
                    RepeatSpeed_WP_1 = 75,
                    MouseButtonLeft_WP_1 = true,
                    SpeedDynamic_WP_1 = true,
                    SelectedFunction_WP_1 = "None",

                    SelectedFunction_P_1 = "None",
                    AbsolutPositioning_P_1 = true,
                    KeyboardKey_P_1 = String.Empty,

                    SelectedFunction_S_1 = "None",
                    AbsolutPositioning_S_1 = true,
                    KeyboardKey_S_1 = String.Empty,
                    LongPress_Enabled_S_1 = true,

                    TitleColor_D_1 = "#FFFFFF",
                    TitleColor_D1_1 = "#FFFFFF",
                    Show_Title_D_1 = false,
                    Show_Title_D1_1 = false,

                    // RemoteTrigger
                    Remote_ID_1 = String.Empty,
                    Selected_Remote_ID_Target_1 = "T",

                    // Initiate second item at DEFAULT
                    Item_Active_2 = true,
                    MouseMoveLeftRight_2 = true,
                    MouseReturnOnRelease_2 = true,
                    RepeatSpeed_2 = 75,
                    MouseButtonLeft_2 = true,
                    SpeedDynamic_2 = true,
                    Function_MouseMove_2 = true,
                    Selected_ReturnMouse_2 = "None",

                    MouseButton_Hold_2 = true,
                    KeyboardKey_2 = String.Empty,
                    KeyboardKey_Hold_2 = true,
                    KeyboardKey_ccw_2 = String.Empty,
                    KeyboardKey_cw_2 = String.Empty,


                    Selected_ActionOrder_2 = "SDKB",

                    MouseMoveUpDown_WP_2 = true,
                    MouseReturnOnRelease_WP_2 = true,
                    RepeatSpeed_WP_2 = 75,
                    MouseButtonLeft_WP_2 = true,
                    SpeedDynamic_WP_2 = true,
                    SelectedFunction_WP_2 = "None",

                    SelectedFunction_P_2 = "None",
                    AbsolutPositioning_P_2 = true,
                    KeyboardKey_P_2 = String.Empty,

                    SelectedFunction_S_2 = "None",
                    AbsolutPositioning_S_2 = true,
                    KeyboardKey_S_2 = String.Empty,
                    LongPress_Enabled_S_2 = true,

                    TitleColor_D_2 = "#FFFFFF",
                    TitleColor_D1_2 = "#FFFFFF",
                    Show_Title_D_2 = false,
                    Show_Title_D1_2 = false,

                    // RemoteTrigger
                    Remote_ID_2 = String.Empty,
                    Selected_Remote_ID_Target_2 = "T",

                    // Initiate third item at DEFAULT
                    MouseMoveLeftRight_3 = true,
                    MouseReturnOnRelease_3 = true,
                    RepeatSpeed_3 = 75,
                    MouseButtonLeft_3 = true,
                    SpeedDynamic_3 = true,
                    Function_MouseMove_3 = true,
                    Selected_ReturnMouse_3 = "None",

                    MouseButton_Hold_3 = true,
                    KeyboardKey_3 = String.Empty,
                    KeyboardKey_Hold_3 = true,
                    KeyboardKey_ccw_3 = String.Empty,
                    KeyboardKey_cw_3 = String.Empty,


                    Selected_ActionOrder_3 = "SDKB",

                    MouseMoveUpDown_WP_3 = true,
                    MouseReturnOnRelease_WP_3 = true,
                    RepeatSpeed_WP_3 = 75,
                    MouseButtonLeft_WP_3 = true,
                    SpeedDynamic_WP_3 = true,
                    SelectedFunction_WP_3 = "None",

                    SelectedFunction_P_3 = "None",
                    AbsolutPositioning_P_3 = true,
                    KeyboardKey_P_3 = String.Empty,

                    SelectedFunction_S_3 = "None",
                    AbsolutPositioning_S_3 = true,
                    KeyboardKey_S_3 = String.Empty,
                    LongPress_Enabled_S_3 = true,

                    TitleColor_D_3 = "#FFFFFF",
                    TitleColor_D1_3 = "#FFFFFF",
                    Show_Title_D_3 = false,
                    Show_Title_D1_3 = false,

                    // RemoteTrigger
                    Remote_ID_3 = String.Empty,
                    Selected_Remote_ID_Target_3 = "T",

                    // Initiate fourth item at DEFAULT
                    MouseMoveLeftRight_4 = true,
                    MouseReturnOnRelease_4 = true,
                    RepeatSpeed_4 = 75,
                    MouseButtonLeft_4 = true,
                    SpeedDynamic_4 = true,
                    Function_MouseMove_4 = true,
                    Selected_ReturnMouse_4 = "None",

                    MouseButton_Hold_4 = true,
                    KeyboardKey_4 = String.Empty,
                    KeyboardKey_Hold_4 = true,
                    KeyboardKey_ccw_4 = String.Empty,
                    KeyboardKey_cw_4 = String.Empty,

                    Selected_ActionOrder_4 = "SDKB",

                    MouseMoveUpDown_WP_4 = true,
                    MouseReturnOnRelease_WP_4 = true,
                    RepeatSpeed_WP_4 = 75,
                    MouseButtonLeft_WP_4 = true,
                    SpeedDynamic_WP_4 = true,
                    SelectedFunction_WP_4 = "None",

                    SelectedFunction_P_4 = "None",
                    AbsolutPositioning_P_4 = true,
                    KeyboardKey_P_4 = String.Empty,

                    SelectedFunction_S_4 = "None",
                    AbsolutPositioning_S_4 = true,
                    KeyboardKey_S_4 = String.Empty,
                    LongPress_Enabled_S_4 = true,

                    TitleColor_D_4 = "#FFFFFF",
                    TitleColor_D1_4 = "#FFFFFF",
                    Show_Title_D_4 = false,
                    Show_Title_D1_4 = false,

                    // RemoteTrigger
                    Remote_ID_4 = String.Empty,
                    Selected_Remote_ID_Target_4 = "T",

                    // Overall settings

                    ButtonDelay = 25,
                    IdleDelay = 280,
                    ReturnAnimationTime = 20,
                    NonSelectedItemsOpacity = 40,

                    SelectedItem = 1,
                    SelectedTabID = "tab1",
                    Selected_FirstTap = "RUN"
                };
                // In the returned object, lists such as ReturnMouse_1, Action_Order_1 and
                // Function_WP_1 are still null. The matching Selected_ strings already hold values
                // such as "None" or "SDKB". Code that reads one of these lists before it is filled
                // gets null.
                return instance;
            }


            /// <summary>
            /// The short key in each JsonProperty is the name used in saved settings. Renaming a
            /// key makes Newtonsoft.Json skip values saved under the old key when loading, so the
            /// property stays at its default. The C# property name can be changed without affecting
            /// saved data.
            /// </summary>
            [JsonProperty(PropertyName = "hrs")]
            public bool Rotate_Section_Hide { get; set; }

            /// <summary>
            /// Show and Hide for the same section are two separate stored flags. Nothing in this
            /// class keeps them opposite, so both can be true, or both false, at the same time.
            /// </summary>
            [JsonProperty(PropertyName = "srs")]
            public bool Rotate_Section_Show { get; set; }

            [JsonProperty(PropertyName = "swps")]
            public bool RotateWP_Section_Show { get; set; }

            [JsonProperty(PropertyName = "hwps")]
            public bool RotateWP_Section_Hide { get; set; }

            [JsonProperty(PropertyName = "sps")]
            public bool Press_Section_Show { get; set; }

            [JsonProperty(PropertyName = "hps")]
            public bool Press_Section_Hide { get; set; }
            
            [JsonProperty(PropertyName = "sss")]
            public bool Screen_Section_Show { get; set; }

            [JsonProperty(PropertyName = "hss")]
            public bool Screen_Section_Hide { get; set; }

            [JsonProperty(PropertyName = "sds")]
            public bool Display_Section_Show { get; set; }

            [JsonProperty(PropertyName = "hds")]
            public bool Display_Section_Hide { get; set; }

            [JsonProperty(PropertyName = "sos")]
            public bool Options_Section_Show { get; set; }

            [JsonProperty(PropertyName = "hos")]
            public bool Options_Section_Hide { get; set; }

            /// <summary>
            /// Properties ending in _1 belong to the first item group. The same stem ending in _2,
            /// _3 or _4 is the matching field of another group, which is how the factory above
            /// gives four groups identical values.
            /// </summary>
            [JsonProperty(PropertyName = "si_1")]
            public bool Show_Item_1 { get; set; }

            [JsonProperty(PropertyName = "act_1")]
            public bool Item_Active_1 { get; set; }

            /// <summary>
            /// Function_MouseMove_1, Function_Wheel_1 and Function_Keystroke_1 are separate bools.
            /// The defaults turn on only Function_MouseMove_1, but nothing here stops more than one
            /// being true.
            /// </summary>
            [JsonProperty(PropertyName = "fm_1")]
            public bool Function_MouseMove_1 { get; set; }

            [JsonProperty(PropertyName = "fw_1")]
            public bool Function_Wheel_1 { get; set; }

            /// <summary>
            /// For this group the defaults turn on left/right and leave up/down false. The _WP_1
            /// group does the reverse: there, up/down is set true.
            /// </summary>
            [JsonProperty(PropertyName = "mvl_1")]
            public bool MouseMoveLeftRight_1 { get; set; }

            [JsonProperty(PropertyName = "mvu_1")]
            public bool MouseMoveUpDown_1 { get; set; }

            [JsonProperty(PropertyName = "ret_1")]
            public bool MouseReturnOnRelease_1 { get; set; }
            
            /// <summary>
            /// Of item 1's button flags, the factory sets only MouseButtonLeft_1. DoubleLeft,
            /// Middle and Right start false.
            /// </summary>
            [JsonProperty(PropertyName = "mpl_1")]
            public bool MouseButtonLeft_1 { get; set; }

            [JsonProperty(PropertyName = "mplx_1")]
            public bool MouseButtonDoubleLeft_1 { get; set; }

            [JsonProperty(PropertyName = "mpm_1")]
            public bool MouseButtonMiddle_1 { get; set; }

            [JsonProperty(PropertyName = "mpr_1")]
            public bool MouseButtonRight_1 { get; set; }

            /// <summary>
            /// An int that defaults to 75. No range check is applied here, so any int, including 0
            /// or a negative value, is saved and loaded unchanged.
            /// </summary>
            [JsonProperty(PropertyName = "rsp_1")]
            public int RepeatSpeed_1 { get; set; }

            /// <summary>
            /// SpeedDynamic_1 and SpeedFixed_1 are stored separately. The defaults choose dynamic,
            /// and SpeedFixed_1 and ShowFixedSpeed_1 start false.
            /// </summary>
            [JsonProperty(PropertyName = "spd_1")]
            public bool SpeedDynamic_1 { get; set; }
            
            [JsonProperty(PropertyName = "spf_1")]
            public bool SpeedFixed_1 { get; set; }

            [JsonProperty(PropertyName = "sfs_1")]
            public bool ShowFixedSpeed_1 { get; set; }

            [JsonProperty(PropertyName = "snap_1")]
            public bool SnapToLocation_1 { get; set; }

            /// <summary>
            /// Three separate flags. The final _1 marks the item, as elsewhere; the middle digit
            /// only tells the three flags apart. None of them is set by the factory.
            /// </summary>
            [JsonProperty(PropertyName = "sm1_1")]
            public bool ShowMove_1_1 { get; set; }

            [JsonProperty(PropertyName = "sm2_1")]
            public bool ShowMove_2_1 { get; set; }

            [JsonProperty(PropertyName = "sm3_1")]
            public bool ShowMove_3_1 { get; set; }

            /// <summary>
            /// Modifier flags come in blocks of eight: four for Win and four for Mac. For item 1
            /// there is one block each for Mouse, Key, CW and CCW, and further down one block each
            /// for _WP_1 and _P_1. Every flag is an independent bool that the factory never sets,
            /// so a fresh default object has all of them false.
            /// </summary>
            [JsonProperty(PropertyName = "kwsm_1")]
            public bool Modifier_Win_Shift_Mouse_1 { get; set; }

            [JsonProperty(PropertyName = "kwcm_1")]
            public bool Modifier_Win_Ctrl_Mouse_1 { get; set; }

            [JsonProperty(PropertyName = "kwam_1")]
            public bool Modifier_Win_Alt_Mouse_1 { get; set; }

            [JsonProperty(PropertyName = "kwgm_1")]
            public bool Modifier_Win_AltGr_Mouse_1 { get; set; }

            [JsonProperty(PropertyName = "kmsm_1")]
            public bool Modifier_Mac_Shift_Mouse_1 { get; set; }

            [JsonProperty(PropertyName = "kmcm_1")]
            public bool Modifier_Mac_Ctrl_Mouse_1 { get; set; }

            [JsonProperty(PropertyName = "kmmm_1")]
            public bool Modifier_Mac_Cmd_Mouse_1 { get; set; }

            [JsonProperty(PropertyName = "kmom_1")]
            public bool Modifier_Mac_Opt_Mouse_1 { get; set; }

            [JsonProperty(PropertyName = "kws_1")]
            public bool Modifier_Win_Shift_Key_1 { get; set; }

            [JsonProperty(PropertyName = "kwc_1")]
            public bool Modifier_Win_Ctrl_Key_1 { get; set; }

            [JsonProperty(PropertyName = "kwa_1")]
            public bool Modifier_Win_Alt_Key_1 { get; set; }

            [JsonProperty(PropertyName = "kwg_1")]
            public bool Modifier_Win_AltGr_Key_1 { get; set; }

            [JsonProperty(PropertyName = "kms_1")]
            public bool Modifier_Mac_Shift_Key_1 { get; set; }

            [JsonProperty(PropertyName = "kmc_1")]
            public bool Modifier_Mac_Ctrl_Key_1 { get; set; }

            [JsonProperty(PropertyName = "kmm_1")]
            public bool Modifier_Mac_Cmd_Key_1 { get; set; }

            [JsonProperty(PropertyName = "kmo_1")]
            public bool Modifier_Mac_Opt_Key_1 { get; set; }

            [JsonProperty(PropertyName = "kwsc_1")]
            public bool Modifier_Win_Shift_CW_1 { get; set; }

            [JsonProperty(PropertyName = "kwcc_1")]
            public bool Modifier_Win_Ctrl_CW_1 { get; set; }

            [JsonProperty(PropertyName = "kwac_1")]
            public bool Modifier_Win_Alt_CW_1 { get; set; }

            [JsonProperty(PropertyName = "kwgc_1")]
            public bool Modifier_Win_AltGr_CW_1 { get; set; }

            [JsonProperty(PropertyName = "kmsc_1")]
            public bool Modifier_Mac_Shift_CW_1 { get; set; }

            [JsonProperty(PropertyName = "kmcc_1")]
            public bool Modifier_Mac_Ctrl_CW_1 { get; set; }

            [JsonProperty(PropertyName = "kmmc_1")]
            public bool Modifier_Mac_Cmd_CW_1 { get; set; }

            [JsonProperty(PropertyName = "kmoc_1")]
            public bool Modifier_Mac_Opt_CW_1 { get; set; }

            [JsonProperty(PropertyName = "kwscc_1")]
            public bool Modifier_Win_Shift_CCW_1 { get; set; }

            [JsonProperty(PropertyName = "kwccc_1")]
            public bool Modifier_Win_Ctrl_CCW_1 { get; set; }

            [JsonProperty(PropertyName = "kwacc_1")]
            public bool Modifier_Win_Alt_CCW_1 { get; set; }

            [JsonProperty(PropertyName = "kwgcc_1")]
            public bool Modifier_Win_AltGr_CCW_1 { get; set; }

            [JsonProperty(PropertyName = "kmscc_1")]
            public bool Modifier_Mac_Shift_CCW_1 { get; set; }

            [JsonProperty(PropertyName = "kmccc_1")]
            public bool Modifier_Mac_Ctrl_CCW_1 { get; set; }

            [JsonProperty(PropertyName = "kmmcc_1")]
            public bool Modifier_Mac_Cmd_CCW_1 { get; set; }

            [JsonProperty(PropertyName = "kmocc_1")]
            public bool Modifier_Mac_Opt_CCW_1 { get; set; }

            /// <summary>
            /// Neither Show_Win_Modifiers_1 nor Show_Mac_Modifiers_1 is set by the factory, so both
            /// start false.
            /// </summary>
            [JsonProperty(PropertyName = "skw_1")]
            public bool Show_Win_Modifiers_1 { get; set; }

            [JsonProperty(PropertyName = "skm_1")]
            public bool Show_Mac_Modifiers_1 { get; set; }

            /// <summary>
            /// ReverseWheelDirection_1 is false unless a saved value says otherwise. Its Show_
            /// companion is a separate stored flag.
            /// </summary>
            [JsonProperty(PropertyName = "rdi_1")]
            public bool ReverseWheelDirection_1 { get; set; }

            [JsonProperty(PropertyName = "srd_1")]
            public bool Show_ReverseWheelDirection_1 { get; set; }


            /// <summary>
            /// A DisplayItem list that goes with the Selected_ReturnMouse_1 string. The factory
            /// leaves the list null and sets the selection to "None".
            /// </summary>
            [JsonProperty(PropertyName = "re_1")]
            public List<DisplayItem> ReturnMouse_1 { get; set; }

            [JsonProperty(PropertyName = "sret_1")]
            public string Selected_ReturnMouse_1 { get; set; }

            /// <summary>
            /// The factory sets this to String.Empty rather than leaving it null, so a default
            /// object has a non-null string here. The cw and ccw keys below are set the same way.
            /// </summary>
            [JsonProperty(PropertyName = "mpk_1")]
            public string KeyboardKey_1 { get; set; }

            /// <summary>
            /// A nullable bool. On an instance built without the factory, it stays null until a
            /// value is set, which is distinct from false. The factory sets it to true.
            /// </summary>
            [JsonProperty(PropertyName = "mphk_1")]
            public bool? KeyboardKey_Hold_1 { get; set; }

            [JsonProperty(PropertyName = "skp_1")]
            public bool Show_KeyboardKey_1 { get; set; }

            /// <summary>
            /// Uses the same nullable pattern as KeyboardKey_Hold_1 and is also set to true by the
            /// factory.
            /// </summary>
            [JsonProperty(PropertyName = "mph_1")]
            public bool? MouseButton_Hold_1 { get; set; }


            [JsonProperty(PropertyName = "mpkc_1")]
            public string KeyboardKey_cw_1 { get; set; }

            [JsonProperty(PropertyName = "mpkcc_1")]
            public string KeyboardKey_ccw_1 { get; set; }

            [JsonProperty(PropertyName = "ft_1")]
            public bool Function_Keystroke_1 { get; set; }

            /// <summary>
            /// Action_Order_1 goes with Selected_ActionOrder_1, which defaults to "SDKB", and with
            /// the free-text Custom_ActionOrder_1, which stays null by default.
            /// Show_Custom_ActionOrder_1 starts false.
            /// </summary>
            [JsonProperty(PropertyName = "ao_1")]
            public List<DisplayItem> Action_Order_1 { get; set; }

            [JsonProperty(PropertyName = "sao_1")]
            public string Selected_ActionOrder_1 { get; set; }

            [JsonProperty(PropertyName = "cao_1")]
            public string Custom_ActionOrder_1 { get; set; }

            [JsonProperty(PropertyName = "sca_1")]
            public bool Show_Custom_ActionOrder_1 { get; set; }

            /// <summary>
            /// The _WP_1 suffix starts a second block of item-1 settings that mostly mirrors the
            /// plain item-1 fields. Movement, return, buttons, speed, modifiers and wheel direction
            /// each have a _WP_1 counterpart with its own key.
            /// </summary>
            [JsonProperty(PropertyName = "ssec_wp_1")]
            public bool Show_Section_WP_1 { get; set; }

            [JsonProperty(PropertyName = "mvl_wp_1")]
            public bool MouseMoveLeftRight_WP_1 { get; set; }

            [JsonProperty(PropertyName = "mvu_wp_1")]
            public bool MouseMoveUpDown_WP_1 { get; set; }

            [JsonProperty(PropertyName = "ret_wp_1")]
            public bool MouseReturnOnRelease_WP_1 { get; set; }

            [JsonProperty(PropertyName = "mpl_wp_1")]
            public bool MouseButtonLeft_WP_1 { get; set; }

            [JsonProperty(PropertyName = "mpm_wp_1")]
            public bool MouseButtonMiddle_WP_1 { get; set; }

            [JsonProperty(PropertyName = "mpr_wp_1")]
            public bool MouseButtonRight_WP_1 { get; set; }

            [JsonProperty(PropertyName = "sspd_wp_1")]
            public bool ShowSpeedSettings_WP_1 { get; set; }

            /// <summary>
            /// Defaults to 75, like RepeatSpeed_1, but is stored under its own key, so the two
            /// values can differ.
            /// </summary>
            [JsonProperty(PropertyName = "rsp_wp_1")]
            public int RepeatSpeed_WP_1 { get; set; }

            [JsonProperty(PropertyName = "spd_wp_1")]
            public bool SpeedDynamic_WP_1 { get; set; }

            [JsonProperty(PropertyName = "spf_wp_1")]
            public bool SpeedFixed_WP_1 { get; set; }

            [JsonProperty(PropertyName = "sfs_wp_1")]
            public bool ShowFixedSpeed_WP_1 { get; set; }

            /// <summary>
            /// This block has one set of eight modifier flags. The plain item-1 fields have four
            /// sets (Mouse, Key, CW and CCW).
            /// </summary>
            [JsonProperty(PropertyName = "kws_wp_1")]
            public bool Modifier_Win_Shift_WP_1 { get; set; }

            [JsonProperty(PropertyName = "kwc_wp_1")]
            public bool Modifier_Win_Ctrl_WP_1 { get; set; }

            [JsonProperty(PropertyName = "kwa_wp_1")]
            public bool Modifier_Win_Alt_WP_1 { get; set; }

            [JsonProperty(PropertyName = "kwg_wp_1")]
            public bool Modifier_Win_AltGr_WP_1 { get; set; }

            [JsonProperty(PropertyName = "kms_wp_1")]
            public bool Modifier_Mac_Shift_WP_1 { get; set; }

            [JsonProperty(PropertyName = "kmc_wp_1")]
            public bool Modifier_Mac_Ctrl_WP_1 { get; set; }

            [JsonProperty(PropertyName = "kmm_wp_1")]
            public bool Modifier_Mac_Cmd_WP_1 { get; set; }

            [JsonProperty(PropertyName = "kmo_wp_1")]
            public bool Modifier_Mac_Opt_WP_1 { get; set; }

            [JsonProperty(PropertyName = "skw_wp_1")]
            public bool Show_Win_Modifiers_WP_1 { get; set; }

            [JsonProperty(PropertyName = "skm_wp_1")]
            public bool Show_Mac_Modifiers_WP_1 { get; set; }

            [JsonProperty(PropertyName = "rdi_wp_1")]
            public bool ReverseWheelDirection_WP_1 { get; set; }

            [JsonProperty(PropertyName = "srd_wp_1")]
            public bool Show_ReverseWheelDirection_WP_1 { get; set; }

            [JsonProperty(PropertyName = "sa_wp_1")]
            public bool Show_Properties_WP_1 { get; set; }

            /// <summary>
            /// The factory leaves Function_WP_1 null and sets SelectedFunction_WP_1 to "None". The
            /// same pattern of a list plus a selection string repeats in the _P_1 and _S_1 blocks.
            /// </summary>
            [JsonProperty(PropertyName = "fu_wp_1")]
            public List<DisplayItem> Function_WP_1 { get; set; }

            [JsonProperty(PropertyName = "sfu_wp_1")]
            public string SelectedFunction_WP_1 { get; set; }

            [JsonProperty(PropertyName = "sm1_wp_1")]
            public bool ShowMove_1_WP_1 { get; set; }

            [JsonProperty(PropertyName = "sm2_wp_1")]
            public bool ShowMove_2_WP_1 { get; set; }

            /// <summary>
            /// The _P_1 suffix starts another block of item-1 settings. It has its own function
            /// list, button flags, X/Y location, positioning choice, modifiers and keyboard key.
            /// </summary>
            [JsonProperty(PropertyName = "fu_p_1")]
            public List<DisplayItem> Function_P_1 { get; set; }

            [JsonProperty(PropertyName = "sfu_p_1")]
            public string SelectedFunction_P_1 { get; set; }

            [JsonProperty(PropertyName = "mpl_p_1")]
            public bool MouseButtonLeft_P_1 { get; set; }

            [JsonProperty(PropertyName = "mpm_p_1")]
            public bool MouseButtonMiddle_P_1 { get; set; }

            [JsonProperty(PropertyName = "mpr_p_1")]
            public bool MouseButtonRight_P_1 { get; set; }

            /// <summary>
            /// The factory does not set these int coordinates, so both start at 0. No bounds are
            /// checked in this class.
            /// </summary>
            [JsonProperty(PropertyName = "slx_p_1")]
            public int LocationX_P_1 { get; set; }

            [JsonProperty(PropertyName = "sly_p_1")]
            public int LocationY_P_1 { get; set; }

            [JsonProperty(PropertyName = "sb_p_1")]
            public bool ShowMouseButtons_P_1 { get; set; }

            [JsonProperty(PropertyName = "sl_p_1")]
            public bool ShowXY_P_1 { get; set; }

            /// <summary>
            /// The factory does not assign Module_P_1 or Title_P_1, so both start null.
            /// KeyboardKey_P_1, by contrast, starts as String.Empty.
            /// </summary>
            [JsonProperty(PropertyName = "module_p_1")]
            public string Module_P_1 { get; set; }

            [JsonProperty(PropertyName = "title_p_1")]
            public string Title_P_1 { get; set; }

            /// <summary>
            /// AbsolutPositioning_P_1 defaults to true and RelativePositioning_P_1 to false. Both
            /// are stored, and nothing here prevents both being true.
            /// </summary>
            [JsonProperty(PropertyName = "rab_p_1")]
            public bool AbsolutPositioning_P_1 { get; set; }

            [JsonProperty(PropertyName = "rtw_p_1")]
            public bool RelativePositioning_P_1 { get; set; }

            [JsonProperty(PropertyName = "spr_p_1")]
            public bool ShowPositionReference_P_1 { get; set; }

            [JsonProperty(PropertyName = "sloc_p_1")]
            public bool ShowPositionNames_P_1 { get; set; }

            /// <summary>
            /// SnapMessage_P_1 starts null. Show_SnapMessage_P_1 is a separate flag that starts
            /// false.
            /// </summary>
            [JsonProperty(PropertyName = "msg_p_1")]
            public string SnapMessage_P_1 { get; set; }

            [JsonProperty(PropertyName = "smsg_p_1")]
            public bool Show_SnapMessage_P_1 { get; set; }

            /// <summary>
            /// This is the single modifier block for the _P_1 settings. None of its eight flags is
            /// set by the factory.
            /// </summary>
            [JsonProperty(PropertyName = "kws_p_1")]
            public bool Modifier_Win_Shift_P_1 { get; set; }

            [JsonProperty(PropertyName = "kwc_p_1")]
            public bool Modifier_Win_Ctrl_P_1 { get; set; }

            [JsonProperty(PropertyName = "kwa_p_1")]
            public bool Modifier_Win_Alt_P_1 { get; set; }

            [JsonProperty(PropertyName = "kwg_p_1")]
            public bool Modifier_Win_AltGr_P_1 { get; set; }

            [JsonProperty(PropertyName = "kms_p_1")]
            public bool Modifier_Mac_Shift_P_1 { get; set; }

            [JsonProperty(PropertyName = "kmc_p_1")]
            public bool Modifier_Mac_Ctrl_P_1 { get; set; }

            [JsonProperty(PropertyName = "kmm_p_1")]
            public bool Modifier_Mac_Cmd_P_1 { get; set; }

            [JsonProperty(PropertyName = "kmo_p_1")]
            public bool Modifier_Mac_Opt_P_1 { get; set; }

            [JsonProperty(PropertyName = "skw_p_1")]
            public bool Show_Win_Modifiers_P_1 { get; set; }

            [JsonProperty(PropertyName = "skm_p_1")]
            public bool Show_Mac_Modifiers_P_1 { get; set; }

            [JsonProperty(PropertyName = "sk_p_1")]
            public bool Show_KeyboardKey_P_1 { get; set; }

            /// <summary>
            /// The factory sets this to String.Empty, so it is never null on a default object.
            /// </summary>
            [JsonProperty(PropertyName = "mpk_p_1")]
            public string KeyboardKey_P_1 { get; set; }

            /// <summary>
            /// The _S_1 suffix starts a block that follows the _P_1 pattern: a function list left
            /// null, a selection defaulted to "None", button flags, and an X/Y pair.
            /// </summary>
            [JsonProperty(PropertyName = "fu_s_1")]
            public List<DisplayItem> Function_S_1 { get; set; }

            [JsonProperty(PropertyName = "sfu_s_1")]
            public string SelectedFunction_S_1 { get; set; }

            [JsonProperty(PropertyName = "mpl_s_1")]
            public bool MouseButtonLeft_S_1 { get; set; }

            [JsonProperty(PropertyName = "mpm_s_1")]
            public bool MouseButtonMiddle_S_1 { get; set; }

            [JsonProperty(PropertyName = "mpr_s_1")]
            public bool MouseButtonRight_S_1 { get; set; }

            /// <summary>
            /// Like LocationX_P_1, an int that starts at 0 and has no range check in this class.
            /// </summary>
            [JsonProperty(PropertyName = "slx_s_1")]
            public int LocationX_S_1 { get; set; }

            [JsonProperty(PropertyName = "sly_s_1")]
            public int LocationY_S_1 { get; set; }
        }
    }
}
