/*
 * Holds part of the nested PluginSettings class of the dial action: plain auto-properties for the
 * settings entries suffixed 3 and 4. Newtonsoft.Json reads and writes each one under the short key
 * in its JsonProperty attribute. The key, not the C# name, is what stored JSON must match. Nothing
 * here validates values, links related flags or fills defaults. Whatever sets or reads these
 * properties decides what combinations mean.
 */
using BarRaider.SdTools;
using System.Collections.Generic;
using System.Drawing;
using Color = System.Drawing.Color;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.Design;
using SharpHook.Data;
using System.Numerics;

namespace MouseMove
{
    public partial class PluginActionMouseMultiDial : EncoderBase
    {
        public partial class PluginSettings
        {




            /// <summary>
            /// Renaming the C# property is harmless to stored data, but editing this key string is
            /// not. A key that no longer matches leaves the property at its default when old JSON
            /// is read. Every key must also be unique across the whole PluginSettings type, because
            /// Newtonsoft.Json throws when two members map to the same name.
            /// </summary>
            [JsonProperty(PropertyName = "sk_s_3")]
            public bool Show_KeyboardKey_S_3 { get; set; }

            [JsonProperty(PropertyName = "mpk_s_3")]
            public string KeyboardKey_S_3 { get; set; }

            /// <summary>
            /// Nullable, so three states survive a round trip. {"lp_s_3": true} gives true,
            /// {"lp_s_3": false} gives false, and a missing key leaves the property as it was
            /// before reading, which is null for a freshly built object.
            /// </summary>
            [JsonProperty(PropertyName = "lp_s_3")]
            public bool? LongPress_Enabled_S_3 { get; set; }



            /// <summary>
            /// Under the _S_ suffix, the keys carry the s_3 ending, as in mplx_s_3. Plain mplx_4
            /// further down is a separate key. The two are never merged.
            /// </summary>
            [JsonProperty(PropertyName = "sbx_s_3")]
            public bool Show_DoubleLeft_S_3 { get; set; }

            [JsonProperty(PropertyName = "mplx_s_3")]
            public bool MouseButtonDoubleLeft_S_3 { get; set; }







            /// <summary>
            /// Title and color are kept as independent strings. No color parsing happens here, so
            /// any text, empty or null, is stored and written back unchanged.
            /// </summary>
            [JsonProperty(PropertyName = "title_d_3")]
            public string Title_D_3 { get; set; }

            [JsonProperty(PropertyName = "tc_d_3")]
            public string TitleColor_D_3 { get; set; }

            [JsonProperty(PropertyName = "title_d1_3")]
            public string Title_D1_3 { get; set; }

            [JsonProperty(PropertyName = "tc_d1_3")]
            public string TitleColor_D1_3 { get; set; }

            [JsonProperty(PropertyName = "st_d_3")]
            public bool Show_Title_D_3 { get; set; }

            [JsonProperty(PropertyName = "st_d1_3")]
            public bool Show_Title_D1_3 { get; set; }

            /// <summary>
            /// Like every non-nullable bool here, a missing key yields false for a new object.
            /// Absent and explicitly false cannot be told apart after reading.
            /// </summary>
            [JsonProperty(PropertyName = "nia_3")]
            public bool Show_NotUsed_3 { get; set; }

            [JsonProperty(PropertyName = "ri_3")]
            public string Remote_ID_3 { get; set; }

            /// <summary>
            /// The list and the selected string are stored under separate keys. Nothing in this
            /// type checks that Selected_Remote_ID_Target_3 names an entry in Remote_ID_Target_3.
            /// Either may be null when its key is absent.
            /// </summary>
            [JsonProperty(PropertyName = "rix_3")]
            public List<DisplayItem> Remote_ID_Target_3 { get; set; }

            [JsonProperty(PropertyName = "srix_3")]
            public string Selected_Remote_ID_Target_3 { get; set; }







            /// <summary>
            /// The properties for entry 4 start here. Most keys follow the same stem as entry 3
            /// with the digit swapped, for example sk_s_3 becomes sk_s_4.
            /// </summary>
            [JsonProperty(PropertyName = "si_4")]
            public bool Show_Item_4 { get; set; }

            [JsonProperty(PropertyName = "si_wp_4")]
            public bool Show_Item_WP_4 { get; set; }

            [JsonProperty(PropertyName = "ss_4")]
            public bool ShowSection_4 { get; set; }

            [JsonProperty(PropertyName = "si_p_4")]
            public bool Show_Item_P_4 { get; set; }

            [JsonProperty(PropertyName = "act_4")]
            public bool Item_Active_4 { get; set; }



            /// <summary>
            /// These two flags are independent booleans. The type allows both true or both false,
            /// so any code that needs exactly one set must check that itself.
            /// </summary>
            [JsonProperty(PropertyName = "fm_4")]
            public bool Function_MouseMove_4 { get; set; }

            [JsonProperty(PropertyName = "fw_4")]
            public bool Function_Wheel_4 { get; set; }



            /// <summary>
            /// Each axis and mouse-button option is its own flag, so any mix of true values can be
            /// stored together.
            /// </summary>
            [JsonProperty(PropertyName = "mvl_4")]
            public bool MouseMoveLeftRight_4 { get; set; }

            [JsonProperty(PropertyName = "mvu_4")]
            public bool MouseMoveUpDown_4 { get; set; }

            [JsonProperty(PropertyName = "ret_4")]
            public bool MouseReturnOnRelease_4 { get; set; }

            [JsonProperty(PropertyName = "mpl_4")]
            public bool MouseButtonLeft_4 { get; set; }

            [JsonProperty(PropertyName = "mplx_4")]
            public bool MouseButtonDoubleLeft_4 { get; set; }

            [JsonProperty(PropertyName = "mpm_4")]
            public bool MouseButtonMiddle_4 { get; set; }

            [JsonProperty(PropertyName = "mpr_4")]
            public bool MouseButtonRight_4 { get; set; }



            /// <summary>
            /// A missing key leaves 0 for a new object. A JSON null for this non-nullable int makes
            /// Newtonsoft.Json throw during deserialization, and no range is enforced, so negative
            /// numbers are kept as read.
            /// </summary>
            [JsonProperty(PropertyName = "rsp_4")]
            public int RepeatSpeed_4 { get; set; }

            /// <summary>
            /// The dynamic and fixed flags are separate keys with no exclusivity enforced.
            /// ShowFixedSpeed_4 is a third, unrelated flag, not derived from either one.
            /// </summary>
            [JsonProperty(PropertyName = "spd_4")]
            public bool SpeedDynamic_4 { get; set; }

            [JsonProperty(PropertyName = "spf_4")]
            public bool SpeedFixed_4 { get; set; }

            [JsonProperty(PropertyName = "sfs_4")]
            public bool ShowFixedSpeed_4 { get; set; }



            [JsonProperty(PropertyName = "snap_4")]
            public bool SnapToLocation_4 { get; set; }



            /// <summary>
            /// Three independent flags with numbered keys sm1_4 through sm3_4, each defaulting to
            /// false when absent.
            /// </summary>
            [JsonProperty(PropertyName = "sm1_4")]
            public bool ShowMove_1_4 { get; set; }

            [JsonProperty(PropertyName = "sm2_4")]
            public bool ShowMove_2_4 { get; set; }

            [JsonProperty(PropertyName = "sm3_4")]
            public bool ShowMove_3_4 { get; set; }



            /// <summary>
            /// The four modifier groups for entry 4 differ only in how their key ends. For Windows
            /// Shift the keys are kwsm_4 (Mouse), kws_4 (Key), kwsc_4 (CW) and kwscc_4 (CCW). Mac
            /// keys begin with km instead of kw. Keep this pattern when adding a modifier so keys
            /// stay unique.
            /// </summary>
            [JsonProperty(PropertyName = "kwsm_4")]
            public bool Modifier_Win_Shift_Mouse_4 { get; set; }

            [JsonProperty(PropertyName = "kwcm_4")]
            public bool Modifier_Win_Ctrl_Mouse_4 { get; set; }

            [JsonProperty(PropertyName = "kwam_4")]
            public bool Modifier_Win_Alt_Mouse_4 { get; set; }

            [JsonProperty(PropertyName = "kwgm_4")]
            public bool Modifier_Win_AltGr_Mouse_4 { get; set; }



            [JsonProperty(PropertyName = "kmsm_4")]
            public bool Modifier_Mac_Shift_Mouse_4 { get; set; }

            [JsonProperty(PropertyName = "kmcm_4")]
            public bool Modifier_Mac_Ctrl_Mouse_4 { get; set; }

            [JsonProperty(PropertyName = "kmmm_4")]
            public bool Modifier_Mac_Cmd_Mouse_4 { get; set; }

            [JsonProperty(PropertyName = "kmom_4")]
            public bool Modifier_Mac_Opt_Mouse_4 { get; set; }










            /// <summary>
            /// This group uses the bare key stem with no trailing letter. Those same stems reappear
            /// with _wp_4, _p_4 and _s_4 endings, and each ending is a distinct key.
            /// </summary>
            [JsonProperty(PropertyName = "kws_4")]
            public bool Modifier_Win_Shift_Key_4 { get; set; }

            [JsonProperty(PropertyName = "kwc_4")]
            public bool Modifier_Win_Ctrl_Key_4 { get; set; }

            [JsonProperty(PropertyName = "kwa_4")]
            public bool Modifier_Win_Alt_Key_4 { get; set; }

            [JsonProperty(PropertyName = "kwg_4")]
            public bool Modifier_Win_AltGr_Key_4 { get; set; }




            [JsonProperty(PropertyName = "kms_4")]
            public bool Modifier_Mac_Shift_Key_4 { get; set; }

            [JsonProperty(PropertyName = "kmc_4")]
            public bool Modifier_Mac_Ctrl_Key_4 { get; set; }

            [JsonProperty(PropertyName = "kmm_4")]
            public bool Modifier_Mac_Cmd_Key_4 { get; set; }

            [JsonProperty(PropertyName = "kmo_4")]
            public bool Modifier_Mac_Opt_Key_4 { get; set; }











            /// <summary>
            /// Each modifier here is stored separately from its _CCW counterpart. Setting one
            /// direction never changes the other.
            /// </summary>
            [JsonProperty(PropertyName = "kwsc_4")]
            public bool Modifier_Win_Shift_CW_4 { get; set; }

            [JsonProperty(PropertyName = "kwcc_4")]
            public bool Modifier_Win_Ctrl_CW_4 { get; set; }

            [JsonProperty(PropertyName = "kwac_4")]
            public bool Modifier_Win_Alt_CW_4 { get; set; }

            [JsonProperty(PropertyName = "kwgc_4")]
            public bool Modifier_Win_AltGr_CW_4 { get; set; }



            [JsonProperty(PropertyName = "kmsc_4")]
            public bool Modifier_Mac_Shift_CW_4 { get; set; }

            [JsonProperty(PropertyName = "kmcc_4")]
            public bool Modifier_Mac_Ctrl_CW_4 { get; set; }

            [JsonProperty(PropertyName = "kmmc_4")]
            public bool Modifier_Mac_Cmd_CW_4 { get; set; }

            [JsonProperty(PropertyName = "kmoc_4")]
            public bool Modifier_Mac_Opt_CW_4 { get; set; }











            /// <summary>
            /// Keys in this group end in cc, so kwscc_4 differs from kwsc_4 by one letter. A typo
            /// in either string silently swaps which property a stored value lands in.
            /// </summary>
            [JsonProperty(PropertyName = "kwscc_4")]
            public bool Modifier_Win_Shift_CCW_4 { get; set; }

            [JsonProperty(PropertyName = "kwccc_4")]
            public bool Modifier_Win_Ctrl_CCW_4 { get; set; }

            [JsonProperty(PropertyName = "kwacc_4")]
            public bool Modifier_Win_Alt_CCW_4 { get; set; }

            [JsonProperty(PropertyName = "kwgcc_4")]
            public bool Modifier_Win_AltGr_CCW_4 { get; set; }




            [JsonProperty(PropertyName = "kmscc_4")]
            public bool Modifier_Mac_Shift_CCW_4 { get; set; }

            [JsonProperty(PropertyName = "kmccc_4")]
            public bool Modifier_Mac_Ctrl_CCW_4 { get; set; }

            [JsonProperty(PropertyName = "kmmcc_4")]
            public bool Modifier_Mac_Cmd_CCW_4 { get; set; }

            [JsonProperty(PropertyName = "kmocc_4")]
            public bool Modifier_Mac_Opt_CCW_4 { get; set; }









            /// <summary>
            /// These visibility flags are stored apart from the modifier flags themselves. Hiding a
            /// platform's group leaves its stored modifier values intact.
            /// </summary>
            [JsonProperty(PropertyName = "skw_4")]
            public bool Show_Win_Modifiers_4 { get; set; }

            [JsonProperty(PropertyName = "skm_4")]
            public bool Show_Mac_Modifiers_4 { get; set; }


















            /// <summary>
            /// The direction flag and its visibility flag are separate keys. Reading one never
            /// implies the other.
            /// </summary>
            [JsonProperty(PropertyName = "rdi_4")]
            public bool ReverseWheelDirection_4 { get; set; }

            [JsonProperty(PropertyName = "srd_4")]
            public bool Show_ReverseWheelDirection_4 { get; set; }







            /// <summary>
            /// List and selection use separate keys re_4 and sret_4. Either may be null if its key
            /// is missing, so readers should expect null as well as an empty list.
            /// </summary>
            [JsonProperty(PropertyName = "re_4")]
            public List<DisplayItem> ReturnMouse_4 { get; set; }

            [JsonProperty(PropertyName = "sret_4")]
            public string Selected_ReturnMouse_4 { get; set; }

            /// <summary>
            /// Stored as free text. No key-name parsing or check happens here, so an unrecognized
            /// or empty value is kept as is.
            /// </summary>
            [JsonProperty(PropertyName = "mpk_4")]
            public string KeyboardKey_4 { get; set; }

            /// <summary>
            /// Nullable like MouseButton_Hold_4 below. A missing key leaves null rather than false,
            /// so code reading it must handle three states.
            /// </summary>
            [JsonProperty(PropertyName = "mphk_4")]
            public bool? KeyboardKey_Hold_4 { get; set; }


            [JsonProperty(PropertyName = "skp_4")]
            public bool Show_KeyboardKey_4 { get; set; }

            [JsonProperty(PropertyName = "mph_4")]
            public bool? MouseButton_Hold_4 { get; set; }








            /// <summary>
            /// The clockwise and counter-clockwise key strings are independent. One may be set
            /// while the other stays null.
            /// </summary>
            [JsonProperty(PropertyName = "mpkc_4")]
            public string KeyboardKey_cw_4 { get; set; }

            [JsonProperty(PropertyName = "mpkcc_4")]
            public string KeyboardKey_ccw_4 { get; set; }





            [JsonProperty(PropertyName = "ft_4")]
            public bool Function_Keystroke_4 { get; set; }





            /// <summary>
            /// The list, the selected entry and the custom text are three separate keys. No code
            /// here picks between the selection and the custom text or checks the text's format.
            /// </summary>
            [JsonProperty(PropertyName = "ao_4")]
            public List<DisplayItem> Action_Order_4 { get; set; }

            [JsonProperty(PropertyName = "sao_4")]
            public string Selected_ActionOrder_4 { get; set; }

            [JsonProperty(PropertyName = "cao_4")]
            public string Custom_ActionOrder_4 { get; set; }

            /// <summary>
            /// A plain flag with no tie to whether Custom_ActionOrder_4 is empty or null.
            /// </summary>
            [JsonProperty(PropertyName = "sca_4")]
            public bool Show_Custom_ActionOrder_4 { get; set; }





            /// <summary>
            /// ssec_wpp_4 and ssec_wp_4 differ by one letter and map to different properties, so
            /// edit either string with care.
            /// </summary>
            [JsonProperty(PropertyName = "ssec_wpp_4")]
            public bool ShowSection_WPP_4 { get; set; }





            [JsonProperty(PropertyName = "ssec_wp_4")]
            public bool Show_Section_WP_4 { get; set; }

            [JsonProperty(PropertyName = "mvl_wp_4")]
            public bool MouseMoveLeftRight_WP_4 { get; set; }

            [JsonProperty(PropertyName = "mvu_wp_4")]
            public bool MouseMoveUpDown_WP_4 { get; set; }

            [JsonProperty(PropertyName = "ret_wp_4")]
            public bool MouseReturnOnRelease_WP_4 { get; set; }

            [JsonProperty(PropertyName = "mpl_wp_4")]
            public bool MouseButtonLeft_WP_4 { get; set; }

            [JsonProperty(PropertyName = "mpm_wp_4")]
            public bool MouseButtonMiddle_WP_4 { get; set; }

            [JsonProperty(PropertyName = "mpr_wp_4")]
            public bool MouseButtonRight_WP_4 { get; set; }



            /// <summary>
            /// This _WP_ group repeats the speed settings of entry 4 under keys ending _wp_4.
            /// Values are stored separately from RepeatSpeed_4 and the related flags, with the same
            /// int and bool defaults.
            /// </summary>
            [JsonProperty(PropertyName = "sspd_wp_4")]
            public bool ShowSpeedSettings_WP_4 { get; set; }

            [JsonProperty(PropertyName = "rsp_wp_4")]
            public int RepeatSpeed_WP_4 { get; set; }

            [JsonProperty(PropertyName = "spd_wp_4")]
            public bool SpeedDynamic_WP_4 { get; set; }

            [JsonProperty(PropertyName = "spf_wp_4")]
            public bool SpeedFixed_WP_4 { get; set; }

            [JsonProperty(PropertyName = "sfs_wp_4")]
            public bool ShowFixedSpeed_WP_4 { get; set; }




            /// <summary>
            /// The _WP_ modifier flags use the same stems as the Key group plus _wp_, for example
            /// kws_wp_4 against kws_4. They share no storage.
            /// </summary>
            [JsonProperty(PropertyName = "kws_wp_4")]
            public bool Modifier_Win_Shift_WP_4 { get; set; }

            [JsonProperty(PropertyName = "kwc_wp_4")]
            public bool Modifier_Win_Ctrl_WP_4 { get; set; }

            [JsonProperty(PropertyName = "kwa_wp_4")]
            public bool Modifier_Win_Alt_WP_4 { get; set; }

            [JsonProperty(PropertyName = "kwg_wp_4")]
            public bool Modifier_Win_AltGr_WP_4 { get; set; }




            [JsonProperty(PropertyName = "kms_wp_4")]
            public bool Modifier_Mac_Shift_WP_4 { get; set; }

            [JsonProperty(PropertyName = "kmc_wp_4")]
            public bool Modifier_Mac_Ctrl_WP_4 { get; set; }

            [JsonProperty(PropertyName = "kmm_wp_4")]
            public bool Modifier_Mac_Cmd_WP_4 { get; set; }

            [JsonProperty(PropertyName = "kmo_wp_4")]
            public bool Modifier_Mac_Opt_WP_4 { get; set; }




            [JsonProperty(PropertyName = "skw_wp_4")]
            public bool Show_Win_Modifiers_WP_4 { get; set; }

            [JsonProperty(PropertyName = "skm_wp_4")]
            public bool Show_Mac_Modifiers_WP_4 { get; set; }






            [JsonProperty(PropertyName = "rdi_wp_4")]
            public bool ReverseWheelDirection_WP_4 { get; set; }

            [JsonProperty(PropertyName = "srd_wp_4")]
            public bool Show_ReverseWheelDirection_WP_4 { get; set; }






            [JsonProperty(PropertyName = "sa_wp_4")]
            public bool Show_Properties_WP_4 { get; set; }

            /// <summary>
            /// A list with its selected string, stored under fu_wp_4 and sfu_wp_4. The same shape
            /// repeats for _P_ and _S_ below with fu_p_4/sfu_p_4 and fu_s_4/sfu_s_4.
            /// </summary>
            [JsonProperty(PropertyName = "fu_wp_4")]
            public List<DisplayItem> Function_WP_4 { get; set; }

            [JsonProperty(PropertyName = "sfu_wp_4")]
            public string SelectedFunction_WP_4 { get; set; }




            [JsonProperty(PropertyName = "sm1_wp_4")]
            public bool ShowMove_1_WP_4 { get; set; }

            [JsonProperty(PropertyName = "sm2_wp_4")]
            public bool ShowMove_2_WP_4 { get; set; }





            [JsonProperty(PropertyName = "fu_p_4")]
            public List<DisplayItem> Function_P_4 { get; set; }

            [JsonProperty(PropertyName = "sfu_p_4")]
            public string SelectedFunction_P_4 { get; set; }


            [JsonProperty(PropertyName = "mpl_p_4")]
            public bool MouseButtonLeft_P_4 { get; set; }

            [JsonProperty(PropertyName = "mpm_p_4")]
            public bool MouseButtonMiddle_P_4 { get; set; }

            [JsonProperty(PropertyName = "mpr_p_4")]
            public bool MouseButtonRight_P_4 { get; set; }




            /// <summary>
            /// The coordinates are plain ints with no bounds check here, so negative or very large
            /// values are stored as read. They default to 0 when the key is absent.
            /// </summary>
            [JsonProperty(PropertyName = "slx_p_4")]
            public int LocationX_P_4 { get; set; }

            [JsonProperty(PropertyName = "sly_p_4")]
            public int LocationY_P_4 { get; set; }

            [JsonProperty(PropertyName = "sb_p_4")]
            public bool ShowMouseButtons_P_4 { get; set; }

            [JsonProperty(PropertyName = "sl_p_4")]
            public bool ShowXY_P_4 { get; set; }

            /// <summary>
            /// Module and title are free strings kept as read, with null for a missing key.
            /// </summary>
            [JsonProperty(PropertyName = "module_p_4")]
            public string Module_P_4 { get; set; }

            [JsonProperty(PropertyName = "title_p_4")]
            public string Title_P_4 { get; set; }





            /// <summary>
            /// The absolute and relative flags are separate keys. Both may be true or both false,
            /// as far as this type is concerned.
            /// </summary>
            [JsonProperty(PropertyName = "rab_p_4")]
            public bool AbsolutPositioning_P_4 { get; set; }

            [JsonProperty(PropertyName = "rtw_p_4")]
            public bool RelativePositioning_P_4 { get; set; }





            [JsonProperty(PropertyName = "spr_p_4")]
            public bool ShowPositionReference_P_4 { get; set; }

            [JsonProperty(PropertyName = "sloc_p_4")]
            public bool ShowPositionNames_P_4 { get; set; }





            /// <summary>
            /// The message text and its visibility flag are stored independently, so a hidden
            /// message keeps its text.
            /// </summary>
            [JsonProperty(PropertyName = "msg_p_4")]
            public string SnapMessage_P_4 { get; set; }

            [JsonProperty(PropertyName = "smsg_p_4")]
            public bool Show_SnapMessage_P_4 { get; set; }




            /// <summary>
            /// The _P_ modifier flags follow the kw/km stem pattern with a _p_4 ending. They are
            /// independent of the _S_ flags further down, which end in _s_4.
            /// </summary>
            [JsonProperty(PropertyName = "kws_p_4")]
            public bool Modifier_Win_Shift_P_4 { get; set; }

            [JsonProperty(PropertyName = "kwc_p_4")]
            public bool Modifier_Win_Ctrl_P_4 { get; set; }

            [JsonProperty(PropertyName = "kwa_p_4")]
            public bool Modifier_Win_Alt_P_4 { get; set; }

            [JsonProperty(PropertyName = "kwg_p_4")]
            public bool Modifier_Win_AltGr_P_4 { get; set; }




            [JsonProperty(PropertyName = "kms_p_4")]
            public bool Modifier_Mac_Shift_P_4 { get; set; }

            [JsonProperty(PropertyName = "kmc_p_4")]
            public bool Modifier_Mac_Ctrl_P_4 { get; set; }

            [JsonProperty(PropertyName = "kmm_p_4")]
            public bool Modifier_Mac_Cmd_P_4 { get; set; }

            [JsonProperty(PropertyName = "kmo_p_4")]
            public bool Modifier_Mac_Opt_P_4 { get; set; }




            [JsonProperty(PropertyName = "skw_p_4")]
            public bool Show_Win_Modifiers_P_4 { get; set; }

            [JsonProperty(PropertyName = "skm_p_4")]
            public bool Show_Mac_Modifiers_P_4 { get; set; }


            /// <summary>
            /// The visibility flag and the key text are separate. Hiding the key leaves
            /// KeyboardKey_P_4 unchanged.
            /// </summary>
            [JsonProperty(PropertyName = "sk_p_4")]
            public bool Show_KeyboardKey_P_4 { get; set; }

            [JsonProperty(PropertyName = "mpk_p_4")]
            public string KeyboardKey_P_4 { get; set; }




            [JsonProperty(PropertyName = "fu_s_4")]
            public List<DisplayItem> Function_S_4 { get; set; }

            [JsonProperty(PropertyName = "sfu_s_4")]
            public string SelectedFunction_S_4 { get; set; }


            [JsonProperty(PropertyName = "mpl_s_4")]
            public bool MouseButtonLeft_S_4 { get; set; }

            [JsonProperty(PropertyName = "mpm_s_4")]
            public bool MouseButtonMiddle_S_4 { get; set; }

            [JsonProperty(PropertyName = "mpr_s_4")]
            public bool MouseButtonRight_S_4 { get; set; }




            /// <summary>
            /// Same shape as the _P_ coordinates: unchecked ints, 0 when missing, stored under
            /// slx_s_4 and sly_s_4.
            /// </summary>
            [JsonProperty(PropertyName = "slx_s_4")]
            public int LocationX_S_4 { get; set; }

            [JsonProperty(PropertyName = "sly_s_4")]
            public int LocationY_S_4 { get; set; }

            [JsonProperty(PropertyName = "sb_s_4")]
            public bool ShowMouseButtons_S_4 { get; set; }

            [JsonProperty(PropertyName = "sl_s_4")]
            public bool ShowLocation_S_4 { get; set; }

            [JsonProperty(PropertyName = "module_s_4")]
            public string Module_S_4 { get; set; }

            [JsonProperty(PropertyName = "title_s_4")]
            public string Title_S_4 { get; set; }





            [JsonProperty(PropertyName = "rab_s_4")]
            public bool AbsolutPositioning_S_4 { get; set; }

            [JsonProperty(PropertyName = "rtw_s_4")]
            public bool RelativePositioning_S_4 { get; set; }

            /// <summary>
            /// The _S_ group has a relative-positioning visibility flag, sr_s_4, that the _P_ group
            /// above does not declare.
            /// </summary>
            [JsonProperty(PropertyName = "sr_s_4")]
            public bool ShowRelativePositioning_S_4 { get; set; }

            [JsonProperty(PropertyName = "spr_s_4")]
            public bool ShowPositionReference_S_4 { get; set; }

            [JsonProperty(PropertyName = "sloc_s_4")]
            public bool ShowPositionNames_S_4 { get; set; }





            /// <summary>
            /// Message text and flag are kept apart, as in the _P_ group, under msg_s_4 and
            /// smsg_s_4.
            /// </summary>
            [JsonProperty(PropertyName = "msg_s_4")]
            public string SnapMessage_S_4 { get; set; }

            [JsonProperty(PropertyName = "smsg_s_4")]
            public bool Show_SnapMessage_S_4 { get; set; }




            /// <summary>
            /// The _S_ modifier flags use keys ending _s_4 and hold their own values, apart from
            /// every other modifier group for entry 4.
            /// </summary>
            [JsonProperty(PropertyName = "kws_s_4")]
            public bool Modifier_Win_Shift_S_4 { get; set; }

            [JsonProperty(PropertyName = "kwc_s_4")]
            public bool Modifier_Win_Ctrl_S_4 { get; set; }

            [JsonProperty(PropertyName = "kwa_s_4")]
            public bool Modifier_Win_Alt_S_4 { get; set; }

            [JsonProperty(PropertyName = "kwg_s_4")]
            public bool Modifier_Win_AltGr_S_4 { get; set; }




            [JsonProperty(PropertyName = "kms_s_4")]
            public bool Modifier_Mac_Shift_S_4 { get; set; }

            [JsonProperty(PropertyName = "kmc_s_4")]
            public bool Modifier_Mac_Ctrl_S_4 { get; set; }

            [JsonProperty(PropertyName = "kmm_s_4")]
            public bool Modifier_Mac_Cmd_S_4 { get; set; }

            [JsonProperty(PropertyName = "kmo_s_4")]
            public bool Modifier_Mac_Opt_S_4 { get; set; }




            [JsonProperty(PropertyName = "skw_s_4")]
            public bool Show_Win_Modifiers_S_4 { get; set; }

            [JsonProperty(PropertyName = "skm_s_4")]
            public bool Show_Mac_Modifiers_S_4 { get; set; }


            [JsonProperty(PropertyName = "sk_s_4")]
            public bool Show_KeyboardKey_S_4 { get; set; }

            [JsonProperty(PropertyName = "mpk_s_4")]
            public string KeyboardKey_S_4 { get; set; }





            /// <summary>
            /// Nullable, so a missing lp_s_4 key stays null. That stays distinct from a stored
            /// false, matching LongPress_Enabled_S_3.
            /// </summary>
            [JsonProperty(PropertyName = "lp_s_4")]
            public bool? LongPress_Enabled_S_4 { get; set; }

            /// <summary>
            /// The visibility flag and the double-left flag use separate keys, sbx_s_4 and
            /// mplx_s_4, and neither sets the other.
            /// </summary>
            [JsonProperty(PropertyName = "sbx_s_4")]
            public bool Show_DoubleLeft_S_4 { get; set; }

            [JsonProperty(PropertyName = "mplx_s_4")]
            public bool MouseButtonDoubleLeft_S_4 { get; set; }




            /// <summary>
            /// The title and color strings for entry 4 are stored as raw text, with no color
            /// parsing or fallback applied here.
            /// </summary>
            [JsonProperty(PropertyName = "title_d_4")]
            public string Title_D_4 { get; set; }

            [JsonProperty(PropertyName = "tc_d_4")]
            public string TitleColor_D_4 { get; set; }

            /// <summary>
            /// Title_D1_4 maps to title_d1_4, one character away from title_d_4 above. Both keys
            /// must stay distinct, or Newtonsoft.Json throws on the duplicate name.
            /// </summary>
            [JsonProperty(PropertyName = "title_d1_4")]
            public string Title_D1_4 { get; set; }

        }
    }
}
