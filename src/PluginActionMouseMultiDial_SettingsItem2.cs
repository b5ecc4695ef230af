/*
 * Declares one part of the nested PluginSettings class and adds JSON-mapped auto-properties for
 * the action's configuration. Newtonsoft.Json reads and writes each property under the short key
 * in its JsonProperty attribute, not under the C# name. The keys are grouped by suffix: the _s_1,
 * _d_1 and _d1_1 keys and the ri, rix and srix keys end in _1, and the rest end in _2, split
 * further into plain, _wp_, _p_ and _s_ groups. No member has logic, so values change only through
 * deserialization or assignment elsewhere in the class, and every key must stay unique across all
 * parts of PluginSettings.
 */
using System.Collections.Generic;
using BarRaider.SdTools;
using Newtonsoft.Json;

namespace MouseMove
{
    public partial class PluginActionMouseMultiDial : EncoderBase
    {
        public partial class PluginSettings
        {
            /// <summary>
            /// The key string, not the property name, is what stored JSON contains. Renaming
            /// ShowMouseButtons_S_1 leaves saved data readable. Editing "sb_s_1" means earlier
            /// saved values no longer match, so the property falls back to its default of false.
            /// </summary>
            [JsonProperty(PropertyName = "sb_s_1")]
            public bool ShowMouseButtons_S_1 { get; set; }

            [JsonProperty(PropertyName = "sl_s_1")]
            public bool ShowLocation_S_1 { get; set; }

            /// <summary>
            /// Strings in this class have no initializer, so a key absent from the JSON leaves them
            /// null rather than empty.
            /// </summary>
            [JsonProperty(PropertyName = "module_s_1")]
            public string Module_S_1 { get; set; }

            [JsonProperty(PropertyName = "title_s_1")]
            public string Title_S_1 { get; set; }


            /// <summary>
            /// Absolute and relative positioning are two independent bools. Nothing here stops both
            /// being true or both false, so whichever code reads them decides what that combination
            /// means.
            /// </summary>
            [JsonProperty(PropertyName = "rab_s_1")]
            public bool AbsolutPositioning_S_1 { get; set; }

            [JsonProperty(PropertyName = "rtw_s_1")]
            public bool RelativePositioning_S_1 { get; set; }

            /// <summary>
            /// This key is "sr_s_1". The related key "spr_s_1" on the next property differs by one
            /// letter, so a typo in either silently binds the value to the other.
            /// </summary>
            [JsonProperty(PropertyName = "sr_s_1")]
            public bool ShowRelativePositioning_S_1 { get; set; }

            [JsonProperty(PropertyName = "spr_s_1")]
            public bool ShowPositionReference_S_1 { get; set; }

            [JsonProperty(PropertyName = "sloc_s_1")]
            public bool ShowPositionNames_S_1 { get; set; }

            /// <summary>
            /// The message text and its visibility flag are separate keys: "msg_s_1" holds the
            /// string and "smsg_s_1" the bool. Clearing the flag leaves the stored text untouched.
            /// </summary>
            [JsonProperty(PropertyName = "msg_s_1")]
            public string SnapMessage_S_1 { get; set; }

            [JsonProperty(PropertyName = "smsg_s_1")]
            public bool Show_SnapMessage_S_1 { get; set; }

            /// <summary>
            /// The eight modifier flags, four for Windows and four for Mac, are independent bools,
            /// so any combination can be stored. "kws_s_1", "kws_2", "kws_p_2" and "kws_wp_2"
            /// differ only in their section suffix, and mixing them up loads a value into the wrong
            /// group.
            /// </summary>
            [JsonProperty(PropertyName = "kws_s_1")]
            public bool Modifier_Win_Shift_S_1 { get; set; }

            [JsonProperty(PropertyName = "kwc_s_1")]
            public bool Modifier_Win_Ctrl_S_1 { get; set; }

            [JsonProperty(PropertyName = "kwa_s_1")]
            public bool Modifier_Win_Alt_S_1 { get; set; }

            [JsonProperty(PropertyName = "kwg_s_1")]
            public bool Modifier_Win_AltGr_S_1 { get; set; }

            [JsonProperty(PropertyName = "kms_s_1")]
            public bool Modifier_Mac_Shift_S_1 { get; set; }

            [JsonProperty(PropertyName = "kmc_s_1")]
            public bool Modifier_Mac_Ctrl_S_1 { get; set; }

            [JsonProperty(PropertyName = "kmm_s_1")]
            public bool Modifier_Mac_Cmd_S_1 { get; set; }

            [JsonProperty(PropertyName = "kmo_s_1")]
            public bool Modifier_Mac_Opt_S_1 { get; set; }

            /// <summary>
            /// The Show_ flags are stored apart from the modifier values. Turning a Show_ flag off
            /// does not reset the modifier bools saved beside it.
            /// </summary>
            [JsonProperty(PropertyName = "skw_s_1")]
            public bool Show_Win_Modifiers_S_1 { get; set; }

            [JsonProperty(PropertyName = "skm_s_1")]
            public bool Show_Mac_Modifiers_S_1 { get; set; }

            [JsonProperty(PropertyName = "sk_s_1")]
            public bool Show_KeyboardKey_S_1 { get; set; }

            /// <summary>
            /// "mpk_s_1" holds the key as free text. No format or allowed set of values is checked
            /// here.
            /// </summary>
            [JsonProperty(PropertyName = "mpk_s_1")]
            public string KeyboardKey_S_1 { get; set; }

            /// <summary>
            /// As a bool?, this reads as null when "lp_s_1" is missing or holds JSON null. Readers
            /// can therefore tell an unset value from false, unlike the plain bool flags around it,
            /// which read false in both cases.
            /// </summary>
            [JsonProperty(PropertyName = "lp_s_1")]
            public bool? LongPress_Enabled_S_1 { get; set; }

            [JsonProperty(PropertyName = "sbx_s_1")]
            public bool Show_DoubleLeft_S_1 { get; set; }

            /// <summary>
            /// "mplx_s_1" shares its code with "mplx_2" further down, and only the suffix keeps the
            /// two values apart.
            /// </summary>
            [JsonProperty(PropertyName = "mplx_s_1")]
            public bool MouseButtonDoubleLeft_S_1 { get; set; }


            /// <summary>
            /// Holds two title and colour pairs, one under the d keys and one under the d1 keys.
            /// Colours are kept as strings with no format check here.
            /// </summary>
            [JsonProperty(PropertyName = "title_d_1")]
            public string Title_D_1 { get; set; }

            [JsonProperty(PropertyName = "tc_d_1")]
            public string TitleColor_D_1 { get; set; }

            [JsonProperty(PropertyName = "title_d1_1")]
            public string Title_D1_1 { get; set; }

            [JsonProperty(PropertyName = "tc_d1_1")]
            public string TitleColor_D1_1 { get; set; }

            /// <summary>
            /// Show_Title_D_1 is bool? but Show_Title_D1_1 is plain bool. When their keys are
            /// missing, the first reads null and the second reads false, so code comparing them
            /// must handle the two differently.
            /// </summary>
            [JsonProperty(PropertyName = "st_d_1")]
            public bool? Show_Title_D_1 { get; set; }

            [JsonProperty(PropertyName = "st_d1_1")]
            public bool Show_Title_D1_1 { get; set; }





            /// <summary>
            /// Remote_ID_1 is a free string, and nothing in this class ties it to an entry of the
            /// list below.
            /// </summary>
            [JsonProperty(PropertyName = "ri_1")]
            public string Remote_ID_1 { get; set; }

            /// <summary>
            /// With no initializer, this list is null, not empty, when "rix_1" is absent. Any
            /// reader must check for null before iterating.
            /// </summary>
            [JsonProperty(PropertyName = "rix_1")]
            public List<DisplayItem> Remote_ID_Target_1 { get; set; }

            /// <summary>
            /// The selection is stored as a separate string, so nothing here guarantees it matches
            /// an item in Remote_ID_Target_1, and it survives a change to that list.
            /// </summary>
            [JsonProperty(PropertyName = "srix_1")]
            public string Selected_Remote_ID_Target_1 { get; set; }






            /// <summary>
            /// Item 2's settings start here. Many of them reuse item 1's key codes with a _2
            /// suffix, and Item_Active_2 reads false when "act_2" is missing.
            /// </summary>
            [JsonProperty(PropertyName = "act_2")]
            public bool Item_Active_2 { get; set; }


            /// <summary>
            /// The function flags, "fm_2", "fw_2" and "ft_2" further down, are separate bools.
            /// Nothing in this class enforces that only one of them is set.
            /// </summary>
            [JsonProperty(PropertyName = "fm_2")]
            public bool Function_MouseMove_2 { get; set; }

            [JsonProperty(PropertyName = "fw_2")]
            public bool Function_Wheel_2 { get; set; }


            [JsonProperty(PropertyName = "mvl_2")]
            public bool MouseMoveLeftRight_2 { get; set; }

            [JsonProperty(PropertyName = "mvu_2")]
            public bool MouseMoveUpDown_2 { get; set; }

            /// <summary>
            /// The return-on-release flag is stored separately from the ReturnMouse_2 list and its
            /// selection further down.
            /// </summary>
            [JsonProperty(PropertyName = "ret_2")]
            public bool MouseReturnOnRelease_2 { get; set; }

            [JsonProperty(PropertyName = "mpl_2")]
            public bool MouseButtonLeft_2 { get; set; }

            [JsonProperty(PropertyName = "mplx_2")]
            public bool MouseButtonDoubleLeft_2 { get; set; }

            [JsonProperty(PropertyName = "mpm_2")]
            public bool MouseButtonMiddle_2 { get; set; }

            [JsonProperty(PropertyName = "mpr_2")]
            public bool MouseButtonRight_2 { get; set; }

            /// <summary>
            /// An int with no initializer, so a missing "rsp_2" yields 0, the same as a saved 0. No
            /// range is enforced here.
            /// </summary>
            [JsonProperty(PropertyName = "rsp_2")]
            public int RepeatSpeed_2 { get; set; }

            /// <summary>
            /// Dynamic and fixed speed are two independent flags, and ShowFixedSpeed_2 beside them
            /// only stores visibility, not the speed.
            /// </summary>
            [JsonProperty(PropertyName = "spd_2")]
            public bool SpeedDynamic_2 { get; set; }

            [JsonProperty(PropertyName = "spf_2")]
            public bool SpeedFixed_2 { get; set; }

            [JsonProperty(PropertyName = "sfs_2")]
            public bool ShowFixedSpeed_2 { get; set; }

            [JsonProperty(PropertyName = "snap_2")]
            public bool SnapToLocation_2 { get; set; }

            /// <summary>
            /// Three numbered visibility flags, "sm1_2" to "sm3_2". The WP section further down
            /// stores only two.
            /// </summary>
            [JsonProperty(PropertyName = "sm1_2")]
            public bool ShowMove_1_2 { get; set; }

            [JsonProperty(PropertyName = "sm2_2")]
            public bool ShowMove_2_2 { get; set; }

            [JsonProperty(PropertyName = "sm3_2")]
            public bool ShowMove_3_2 { get; set; }

            /// <summary>
            /// Item 2 carries four modifier sets, for Mouse, Key, CW and CCW, each with eight
            /// flags. For Windows Shift the keys are "kwsm_2", "kws_2", "kwsc_2" and "kwscc_2", so
            /// each set's key is built by appending m, nothing, c or cc to the base code.
            /// </summary>
            [JsonProperty(PropertyName = "kwsm_2")]
            public bool Modifier_Win_Shift_Mouse_2 { get; set; }

            [JsonProperty(PropertyName = "kwcm_2")]
            public bool Modifier_Win_Ctrl_Mouse_2 { get; set; }

            [JsonProperty(PropertyName = "kwam_2")]
            public bool Modifier_Win_Alt_Mouse_2 { get; set; }

            [JsonProperty(PropertyName = "kwgm_2")]
            public bool Modifier_Win_AltGr_Mouse_2 { get; set; }

            [JsonProperty(PropertyName = "kmsm_2")]
            public bool Modifier_Mac_Shift_Mouse_2 { get; set; }

            [JsonProperty(PropertyName = "kmcm_2")]
            public bool Modifier_Mac_Ctrl_Mouse_2 { get; set; }

            [JsonProperty(PropertyName = "kmmm_2")]
            public bool Modifier_Mac_Cmd_Mouse_2 { get; set; }

            [JsonProperty(PropertyName = "kmom_2")]
            public bool Modifier_Mac_Opt_Mouse_2 { get; set; }


            /// <summary>
            /// The Key set uses the bare codes. "kws_2" here mirrors "kws_s_1" in item 1, differing
            /// only in suffix.
            /// </summary>
            [JsonProperty(PropertyName = "kws_2")]
            public bool Modifier_Win_Shift_Key_2 { get; set; }

            [JsonProperty(PropertyName = "kwc_2")]
            public bool Modifier_Win_Ctrl_Key_2 { get; set; }

            [JsonProperty(PropertyName = "kwa_2")]
            public bool Modifier_Win_Alt_Key_2 { get; set; }

            [JsonProperty(PropertyName = "kwg_2")]
            public bool Modifier_Win_AltGr_Key_2 { get; set; }

            [JsonProperty(PropertyName = "kms_2")]
            public bool Modifier_Mac_Shift_Key_2 { get; set; }

            [JsonProperty(PropertyName = "kmc_2")]
            public bool Modifier_Mac_Ctrl_Key_2 { get; set; }

            [JsonProperty(PropertyName = "kmm_2")]
            public bool Modifier_Mac_Cmd_Key_2 { get; set; }

            [JsonProperty(PropertyName = "kmo_2")]
            public bool Modifier_Mac_Opt_Key_2 { get; set; }


            /// <summary>
            /// The CW set appends c to each base code, for example "kwa" becomes "kwac_2".
            /// </summary>
            [JsonProperty(PropertyName = "kwsc_2")]
            public bool Modifier_Win_Shift_CW_2 { get; set; }

            [JsonProperty(PropertyName = "kwcc_2")]
            public bool Modifier_Win_Ctrl_CW_2 { get; set; }

            [JsonProperty(PropertyName = "kwac_2")]
            public bool Modifier_Win_Alt_CW_2 { get; set; }

            [JsonProperty(PropertyName = "kwgc_2")]
            public bool Modifier_Win_AltGr_CW_2 { get; set; }

            [JsonProperty(PropertyName = "kmsc_2")]
            public bool Modifier_Mac_Shift_CW_2 { get; set; }

            [JsonProperty(PropertyName = "kmcc_2")]
            public bool Modifier_Mac_Ctrl_CW_2 { get; set; }

            [JsonProperty(PropertyName = "kmmc_2")]
            public bool Modifier_Mac_Cmd_CW_2 { get; set; }

            [JsonProperty(PropertyName = "kmoc_2")]
            public bool Modifier_Mac_Opt_CW_2 { get; set; }


            /// <summary>
            /// The CCW keys are the CW keys with one more c. "kwcc_2" is Ctrl for CW and "kwccc_2"
            /// is Ctrl for CCW, so a single dropped letter silently loads a value into the other
            /// set.
            /// </summary>
            [JsonProperty(PropertyName = "kwscc_2")]
            public bool Modifier_Win_Shift_CCW_2 { get; set; }

            [JsonProperty(PropertyName = "kwccc_2")]
            public bool Modifier_Win_Ctrl_CCW_2 { get; set; }

            [JsonProperty(PropertyName = "kwacc_2")]
            public bool Modifier_Win_Alt_CCW_2 { get; set; }

            [JsonProperty(PropertyName = "kwgcc_2")]
            public bool Modifier_Win_AltGr_CCW_2 { get; set; }

            [JsonProperty(PropertyName = "kmscc_2")]
            public bool Modifier_Mac_Shift_CCW_2 { get; set; }

            [JsonProperty(PropertyName = "kmccc_2")]
            public bool Modifier_Mac_Ctrl_CCW_2 { get; set; }

            [JsonProperty(PropertyName = "kmmcc_2")]
            public bool Modifier_Mac_Cmd_CCW_2 { get; set; }

            [JsonProperty(PropertyName = "kmocc_2")]
            public bool Modifier_Mac_Opt_CCW_2 { get; set; }

            /// <summary>
            /// These Show_ flags cover item 2's plain modifier sets. The WP and P sections have
            /// their own Show_ flags with separate keys.
            /// </summary>
            [JsonProperty(PropertyName = "skw_2")]
            public bool Show_Win_Modifiers_2 { get; set; }

            [JsonProperty(PropertyName = "skm_2")]
            public bool Show_Mac_Modifiers_2 { get; set; }

            /// <summary>
            /// The reverse flag and its visibility flag ("srd_2") are independent, so the reverse
            /// value persists even when it is hidden.
            /// </summary>
            [JsonProperty(PropertyName = "rdi_2")]
            public bool ReverseWheelDirection_2 { get; set; }

            [JsonProperty(PropertyName = "srd_2")]
            public bool Show_ReverseWheelDirection_2 { get; set; }

            /// <summary>
            /// The list is null when "re_2" is missing. The chosen entry is kept as the separate
            /// string "sret_2", which is not checked against the list.
            /// </summary>
            [JsonProperty(PropertyName = "re_2")]
            public List<DisplayItem> ReturnMouse_2 { get; set; }

            [JsonProperty(PropertyName = "sret_2")]
            public string Selected_ReturnMouse_2 { get; set; }



            /// <summary>
            /// "mpk_2" shares its code with "mpk_s_1" and "mpk_p_2", and only the suffix decides
            /// which property a saved key loads into.
            /// </summary>
            [JsonProperty(PropertyName = "mpk_2")]
            public string KeyboardKey_2 { get; set; }

            /// <summary>
            /// Both hold flags here, KeyboardKey_Hold_2 and MouseButton_Hold_2 further down, are
            /// bool?. They read null when their keys are absent, so false and unset stay
            /// distinguishable.
            /// </summary>
            [JsonProperty(PropertyName = "mphk_2")]
            public bool? KeyboardKey_Hold_2 { get; set; }

            [JsonProperty(PropertyName = "skp_2")]
            public bool Show_KeyboardKey_2 { get; set; }

            [JsonProperty(PropertyName = "mph_2")]
            public bool? MouseButton_Hold_2 { get; set; }



            /// <summary>
            /// The clockwise and counter-clockwise keys are stored apart from KeyboardKey_2, under
            /// "mpkc_2" and "mpkcc_2", which differ only by the extra c.
            /// </summary>
            [JsonProperty(PropertyName = "mpkc_2")]
            public string KeyboardKey_cw_2 { get; set; }

            [JsonProperty(PropertyName = "mpkcc_2")]
            public string KeyboardKey_ccw_2 { get; set; }


            [JsonProperty(PropertyName = "ft_2")]
            public bool Function_Keystroke_2 { get; set; }

            /// <summary>
            /// Three separate stores describe the action order: the option list, the selected entry
            /// as a string, and a free-form custom string. Nothing in this class keeps them
            /// consistent with one another.
            /// </summary>
            [JsonProperty(PropertyName = "ao_2")]
            public List<DisplayItem> Action_Order_2 { get; set; }

            [JsonProperty(PropertyName = "sao_2")]
            public string Selected_ActionOrder_2 { get; set; }

            [JsonProperty(PropertyName = "cao_2")]
            public string Custom_ActionOrder_2 { get; set; }

            [JsonProperty(PropertyName = "sca_2")]
            public bool Show_Custom_ActionOrder_2 { get; set; }


            /// <summary>
            /// The WP section repeats base item-2 codes with a _wp_ infix, so "mvl_2" and
            /// "mvl_wp_2" are different settings that can hold different values.
            /// </summary>
            [JsonProperty(PropertyName = "ssec_wp_2")]
            public bool Show_Section_WP_2 { get; set; }

            [JsonProperty(PropertyName = "mvl_wp_2")]
            public bool MouseMoveLeftRight_WP_2 { get; set; }

            [JsonProperty(PropertyName = "mvu_wp_2")]
            public bool MouseMoveUpDown_WP_2 { get; set; }

            [JsonProperty(PropertyName = "ret_wp_2")]
            public bool MouseReturnOnRelease_WP_2 { get; set; }

            [JsonProperty(PropertyName = "mpl_wp_2")]
            public bool MouseButtonLeft_WP_2 { get; set; }

            [JsonProperty(PropertyName = "mpm_wp_2")]
            public bool MouseButtonMiddle_WP_2 { get; set; }

            [JsonProperty(PropertyName = "mpr_wp_2")]
            public bool MouseButtonRight_WP_2 { get; set; }

            [JsonProperty(PropertyName = "sspd_wp_2")]
            public bool ShowSpeedSettings_WP_2 { get; set; }

            /// <summary>
            /// Like RepeatSpeed_2, this reads 0 when "rsp_wp_2" is missing, and no range is
            /// enforced.
            /// </summary>
            [JsonProperty(PropertyName = "rsp_wp_2")]
            public int RepeatSpeed_WP_2 { get; set; }

            [JsonProperty(PropertyName = "spd_wp_2")]
            public bool SpeedDynamic_WP_2 { get; set; }

            [JsonProperty(PropertyName = "spf_wp_2")]
            public bool SpeedFixed_WP_2 { get; set; }

            [JsonProperty(PropertyName = "sfs_wp_2")]
            public bool ShowFixedSpeed_WP_2 { get; set; }

            /// <summary>
            /// Unlike the four modifier sets of plain item 2, the WP section stores a single set of
            /// eight flags.
            /// </summary>
            [JsonProperty(PropertyName = "kws_wp_2")]
            public bool Modifier_Win_Shift_WP_2 { get; set; }

            [JsonProperty(PropertyName = "kwc_wp_2")]
            public bool Modifier_Win_Ctrl_WP_2 { get; set; }

            [JsonProperty(PropertyName = "kwa_wp_2")]
            public bool Modifier_Win_Alt_WP_2 { get; set; }

            [JsonProperty(PropertyName = "kwg_wp_2")]
            public bool Modifier_Win_AltGr_WP_2 { get; set; }

            [JsonProperty(PropertyName = "kms_wp_2")]
            public bool Modifier_Mac_Shift_WP_2 { get; set; }

            [JsonProperty(PropertyName = "kmc_wp_2")]
            public bool Modifier_Mac_Ctrl_WP_2 { get; set; }

            [JsonProperty(PropertyName = "kmm_wp_2")]
            public bool Modifier_Mac_Cmd_WP_2 { get; set; }

            [JsonProperty(PropertyName = "kmo_wp_2")]
            public bool Modifier_Mac_Opt_WP_2 { get; set; }

            [JsonProperty(PropertyName = "skw_wp_2")]
            public bool Show_Win_Modifiers_WP_2 { get; set; }

            [JsonProperty(PropertyName = "skm_wp_2")]
            public bool Show_Mac_Modifiers_WP_2 { get; set; }

            [JsonProperty(PropertyName = "rdi_wp_2")]
            public bool ReverseWheelDirection_WP_2 { get; set; }

            [JsonProperty(PropertyName = "srd_wp_2")]
            public bool Show_ReverseWheelDirection_WP_2 { get; set; }


            [JsonProperty(PropertyName = "sa_wp_2")]
            public bool Show_Properties_WP_2 { get; set; }

            /// <summary>
            /// The list reads null when absent. Its selection is kept separately under "sfu_wp_2"
            /// and is not validated against the list.
            /// </summary>
            [JsonProperty(PropertyName = "fu_wp_2")]
            public List<DisplayItem> Function_WP_2 { get; set; }

            [JsonProperty(PropertyName = "sfu_wp_2")]
            public string SelectedFunction_WP_2 { get; set; }

            [JsonProperty(PropertyName = "sm1_wp_2")]
            public bool ShowMove_1_WP_2 { get; set; }

            [JsonProperty(PropertyName = "sm2_wp_2")]
            public bool ShowMove_2_WP_2 { get; set; }




            /// <summary>
            /// The P section has its own function list and selection, following the same
            /// list-plus-selected-string pattern as the WP section.
            /// </summary>
            [JsonProperty(PropertyName = "fu_p_2")]
            public List<DisplayItem> Function_P_2 { get; set; }

            [JsonProperty(PropertyName = "sfu_p_2")]
            public string SelectedFunction_P_2 { get; set; }

            [JsonProperty(PropertyName = "mpl_p_2")]
            public bool MouseButtonLeft_P_2 { get; set; }

            [JsonProperty(PropertyName = "mpm_p_2")]
            public bool MouseButtonMiddle_P_2 { get; set; }

            [JsonProperty(PropertyName = "mpr_p_2")]
            public bool MouseButtonRight_P_2 { get; set; }

            /// <summary>
            /// Coordinates are plain ints with no initializer, so a missing "slx_p_2" or "sly_p_2"
            /// reads 0, the same as a saved 0. No sign or bound is enforced here.
            /// </summary>
            [JsonProperty(PropertyName = "slx_p_2")]
            public int LocationX_P_2 { get; set; }

            [JsonProperty(PropertyName = "sly_p_2")]
            public int LocationY_P_2 { get; set; }


            [JsonProperty(PropertyName = "sb_p_2")]
            public bool ShowMouseButtons_P_2 { get; set; }

            [JsonProperty(PropertyName = "sl_p_2")]
            public bool ShowXY_P_2 { get; set; }

            [JsonProperty(PropertyName = "module_p_2")]
            public string Module_P_2 { get; set; }

            [JsonProperty(PropertyName = "title_p_2")]
            public string Title_P_2 { get; set; }


            /// <summary>
            /// As in the S section, the two positioning flags are independent and can both be true
            /// or both be false.
            /// </summary>
            [JsonProperty(PropertyName = "rab_p_2")]
            public bool AbsolutPositioning_P_2 { get; set; }

            [JsonProperty(PropertyName = "rtw_p_2")]
            public bool RelativePositioning_P_2 { get; set; }

            /// <summary>
            /// The P section has no counterpart to "sr_s_1" or "sr_s_2", so its reference and names
            /// flags stand without a relative-positioning visibility flag.
            /// </summary>
            [JsonProperty(PropertyName = "spr_p_2")]
            public bool ShowPositionReference_P_2 { get; set; }

            [JsonProperty(PropertyName = "sloc_p_2")]
            public bool ShowPositionNames_P_2 { get; set; }

            /// <summary>
            /// The message text and its visibility flag ("smsg_p_2") are stored separately, as in
            /// the S section.
            /// </summary>
            [JsonProperty(PropertyName = "msg_p_2")]
            public string SnapMessage_P_2 { get; set; }

            [JsonProperty(PropertyName = "smsg_p_2")]
            public bool Show_SnapMessage_P_2 { get; set; }

            /// <summary>
            /// The P section's modifier set uses the base codes with a _p_ infix, for example
            /// "kws_p_2", and is independent of every other modifier set.
            /// </summary>
            [JsonProperty(PropertyName = "kws_p_2")]
            public bool Modifier_Win_Shift_P_2 { get; set; }

            [JsonProperty(PropertyName = "kwc_p_2")]
            public bool Modifier_Win_Ctrl_P_2 { get; set; }

            [JsonProperty(PropertyName = "kwa_p_2")]
            public bool Modifier_Win_Alt_P_2 { get; set; }

            [JsonProperty(PropertyName = "kwg_p_2")]
            public bool Modifier_Win_AltGr_P_2 { get; set; }

            [JsonProperty(PropertyName = "kms_p_2")]
            public bool Modifier_Mac_Shift_P_2 { get; set; }

            [JsonProperty(PropertyName = "kmc_p_2")]
            public bool Modifier_Mac_Ctrl_P_2 { get; set; }

            [JsonProperty(PropertyName = "kmm_p_2")]
            public bool Modifier_Mac_Cmd_P_2 { get; set; }

            [JsonProperty(PropertyName = "kmo_p_2")]
            public bool Modifier_Mac_Opt_P_2 { get; set; }

            [JsonProperty(PropertyName = "skw_p_2")]
            public bool Show_Win_Modifiers_P_2 { get; set; }

            [JsonProperty(PropertyName = "skm_p_2")]
            public bool Show_Mac_Modifiers_P_2 { get; set; }

            /// <summary>
            /// "sk_p_2" is the visibility flag and "mpk_p_2" the key text. Hiding one does not
            /// clear the other.
            /// </summary>
            [JsonProperty(PropertyName = "sk_p_2")]
            public bool Show_KeyboardKey_P_2 { get; set; }

            [JsonProperty(PropertyName = "mpk_p_2")]
            public string KeyboardKey_P_2 { get; set; }



            /// <summary>
            /// The S section for item 2 mirrors item 1's S keys with _2 in place of _1, and adds a
            /// function list and selection like the P and WP sections.
            /// </summary>
            [JsonProperty(PropertyName = "fu_s_2")]
            public List<DisplayItem> Function_S_2 { get; set; }

            [JsonProperty(PropertyName = "sfu_s_2")]
            public string SelectedFunction_S_2 { get; set; }

            [JsonProperty(PropertyName = "mpl_s_2")]
            public bool MouseButtonLeft_S_2 { get; set; }

            [JsonProperty(PropertyName = "mpm_s_2")]
            public bool MouseButtonMiddle_S_2 { get; set; }

            [JsonProperty(PropertyName = "mpr_s_2")]
            public bool MouseButtonRight_S_2 { get; set; }

            /// <summary>
            /// Coordinates read 0 when their keys are missing, which cannot be told apart from a
            /// saved position of 0.
            /// </summary>
            [JsonProperty(PropertyName = "slx_s_2")]
            public int LocationX_S_2 { get; set; }

            [JsonProperty(PropertyName = "sly_s_2")]
            public int LocationY_S_2 { get; set; }

            [JsonProperty(PropertyName = "sb_s_2")]
            public bool ShowMouseButtons_S_2 { get; set; }

            [JsonProperty(PropertyName = "sl_s_2")]
            public bool ShowLocation_S_2 { get; set; }

            [JsonProperty(PropertyName = "module_s_2")]
            public string Module_S_2 { get; set; }

            [JsonProperty(PropertyName = "title_s_2")]
            public string Title_S_2 { get; set; }


            [JsonProperty(PropertyName = "rab_s_2")]
            public bool AbsolutPositioning_S_2 { get; set; }

            [JsonProperty(PropertyName = "rtw_s_2")]
            public bool RelativePositioning_S_2 { get; set; }

            /// <summary>
            /// "sr_s_2" mirrors "sr_s_1" and has no match in the P section.
            /// </summary>
            [JsonProperty(PropertyName = "sr_s_2")]
            public bool ShowRelativePositioning_S_2 { get; set; }

            [JsonProperty(PropertyName = "spr_s_2")]
            public bool ShowPositionReference_S_2 { get; set; }

            [JsonProperty(PropertyName = "sloc_s_2")]
            public bool ShowPositionNames_S_2 { get; set; }

            [JsonProperty(PropertyName = "msg_s_2")]
            public string SnapMessage_S_2 { get; set; }

            [JsonProperty(PropertyName = "smsg_s_2")]
            public bool Show_SnapMessage_S_2 { get; set; }

            /// <summary>
            /// "kws_s_2" and "kwc_s_2" mirror "kws_s_1" and "kwc_s_1", and only the item suffix
            /// keeps them apart.
            /// </summary>
            [JsonProperty(PropertyName = "kws_s_2")]
            public bool Modifier_Win_Shift_S_2 { get; set; }

            [JsonProperty(PropertyName = "kwc_s_2")]
            public bool Modifier_Win_Ctrl_S_2 { get; set; }
        }
    }
}
