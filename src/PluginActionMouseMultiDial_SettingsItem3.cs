/*
 * Declares part of the nested PluginSettings type of PluginActionMouseMultiDial as plain
 * auto-properties. Each property is bound by Newtonsoft.Json's JsonProperty attribute to a short
 * JSON key, so the object is read from and written to JSON under those keys, not under the C#
 * names. It holds members suffixed _2 (shortcut modifiers, dial press, dial titles and remote ID)
 * and the members suffixed _3. The _3 members cover function switches, mouse move, wheel modifiers
 * for plain, clockwise and counter-clockwise turns, keyboard keys, action order, and the _WP_3,
 * _P_3 and _S_3 groups. There is no logic here: the members only carry values, and the code that
 * reads them gives them meaning. Show_ flags sit beside the values they relate to as separate
 * properties, so hiding a group leaves its values as they are.
 */
using BarRaider.SdTools;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MouseMove
{
    public partial class PluginActionMouseMultiDial : EncoderBase
    {
        public partial class PluginSettings
        {
			//--------------------------------
			// 2. SHORTCUT ---------------------
            [JsonProperty(PropertyName = "kwa_s_2")]
            public bool Modifier_Win_Alt_S_2 { get; set; }

            /// <summary>
            /// The PropertyName string, not the C# name, is the stored key. Renaming a property
            /// keeps saved settings, but editing the string stops a stored value from binding, and
            /// the member is then not assigned on read. Every JsonProperty name in PluginSettings
            /// must be unique, because Newtonsoft.Json throws while building the contract when two
            /// members share one.
            /// </summary>
            [JsonProperty(PropertyName = "kwg_s_2")]
            public bool Modifier_Win_AltGr_S_2 { get; set; }

            /// <summary>
            /// The Mac flags are independent bools beside the Win ones, and nothing here ties the
            /// two platforms together. Both sets can be true at once, and the code that reads them
            /// picks which set applies.
            /// </summary>
            [JsonProperty(PropertyName = "kms_s_2")]
            public bool Modifier_Mac_Shift_S_2 { get; set; }

            [JsonProperty(PropertyName = "kmc_s_2")]
            public bool Modifier_Mac_Ctrl_S_2 { get; set; }

            [JsonProperty(PropertyName = "kmm_s_2")]
            public bool Modifier_Mac_Cmd_S_2 { get; set; }

            [JsonProperty(PropertyName = "kmo_s_2")]
            public bool Modifier_Mac_Opt_S_2 { get; set; }

            /// <summary>
            /// These flags only govern visibility. Setting Show_Win_Modifiers_S_2 to false leaves
            /// every Win modifier value stored and serialized unchanged.
            /// </summary>
            [JsonProperty(PropertyName = "skw_s_2")]
            public bool Show_Win_Modifiers_S_2 { get; set; }

            [JsonProperty(PropertyName = "skm_s_2")]
            public bool Show_Mac_Modifiers_S_2 { get; set; }

			//-----------------------------------------
			//----------- DIAL PRESS ------------------
            [JsonProperty(PropertyName = "sk_s_2")]
            public bool Show_KeyboardKey_S_2 { get; set; }

			/// <summary>
			/// Any text, including an empty string or null, binds as given, because no key format
			/// is checked in this type.
			/// </summary>
			[JsonProperty(PropertyName = "mpk_s_2")]
            public string KeyboardKey_S_2 { get; set; }

            /// <summary>
            /// A nullable bool has three states. A JSON null binds here as null, whereas a null for
            /// a plain bool member fails conversion. Test it with LongPress_Enabled_S_2 == true,
            /// which is false for both null and false; reading .Value on null throws
            /// InvalidOperationException.
            /// </summary>
            [JsonProperty(PropertyName = "lp_s_2")]
            public bool? LongPress_Enabled_S_2 { get; set; }

            /// <summary>
            /// The double-left flag for _S_2 is stored under mplx_s_2 and the one for item 3 under
            /// mplx_3. The keys differ only in their tail, so the two items never overwrite each
            /// other's value.
            /// </summary>
            [JsonProperty(PropertyName = "sbx_s_2")]
            public bool Show_DoubleLeft_S_2 { get; set; }

            [JsonProperty(PropertyName = "mplx_s_2")]
            public bool MouseButtonDoubleLeft_S_2 { get; set; }
			//=================================================
			//***************** SINGLE ACTION *****************
			//*************************************************
			//=================================================
			//------- DIAL TITLE -------
            [JsonProperty(PropertyName = "title_d_2")]
            public string Title_D_2 { get; set; }

            /// <summary>
            /// Colors are plain strings with no format check here. The D and D1 variants are two
            /// independent title and color pairs for item 2.
            /// </summary>
            [JsonProperty(PropertyName = "tc_d_2")]
            public string TitleColor_D_2 { get; set; }
           
            [JsonProperty(PropertyName = "title_d1_2")]
            public string Title_D1_2 { get; set; }

            [JsonProperty(PropertyName = "tc_d1_2")]
            public string TitleColor_D1_2 { get; set; }

            /// <summary>
            /// Show_Title_D_2 and Show_Title_D1_2 are independent of the title text. A true flag
            /// with a null or empty title is stored exactly as given.
            /// </summary>
            [JsonProperty(PropertyName = "st_d_2")]
            public bool Show_Title_D_2 { get; set; }

            [JsonProperty(PropertyName = "st_d1_2")]
            public bool Show_Title_D1_2 { get; set; }

			//----------- REMOTE ID --------
			//============================
            [JsonProperty(PropertyName = "ri_2")]
            public string Remote_ID_2 { get; set; }

            /// <summary>
            /// The list and the Selected_Remote_ID_Target_2 string are separate members. Nothing in
            /// this type requires the selected string to match an entry in the list, or the list to
            /// be non-null.
            /// </summary>
            [JsonProperty(PropertyName = "rix_2")]
            public List<DisplayItem> Remote_ID_Target_2 { get; set; }

            [JsonProperty(PropertyName = "srix_2")]
            public string Selected_Remote_ID_Target_2 { get; set; }

			//========= ACTIONS =======
			//*************************
            [JsonProperty(PropertyName = "si_3")]
            public bool Show_Item_3 { get; set; }

            /// <summary>
            /// Show_Item_3, ShowSection_3, Show_Item_WP_3 and Show_Item_P_3 are four independent
            /// visibility bools, so any combination of them can be stored.
            /// </summary>
            [JsonProperty(PropertyName = "ss_3")]
            public bool ShowSection_3 { get; set; }

            [JsonProperty(PropertyName = "si_wp_3")]
            public bool Show_Item_WP_3 { get; set; }

            [JsonProperty(PropertyName = "si_p_3")]
            public bool Show_Item_P_3 { get; set; }
            
			//------------------------------------------------
			//============= ACTIVE ======================
            [JsonProperty(PropertyName = "act_3")]
            public bool Item_Active_3 { get; set; }

            //---FUNCTION MOUSE MOVE
            [JsonProperty(PropertyName = "fm_3")]
            public bool Function_MouseMove_3 { get; set; }

            //---FUNCTION SCROLL
            [JsonProperty(PropertyName = "fw_3")]
            public bool Function_Wheel_3 { get; set; }
			//------------------------------------------------
			//============= MOUSE MOVE ======================
			//-------------------------------------------------
            [JsonProperty(PropertyName = "mvl_3")]
            public bool MouseMoveLeftRight_3 { get; set; }
            
            /// <summary>
            /// MouseMoveLeftRight_3 and MouseMoveUpDown_3 can both be true. Function_MouseMove_3,
            /// Function_Wheel_3 and Function_Keystroke_3 are likewise separate bools that nothing
            /// here makes exclusive.
            /// </summary>
            [JsonProperty(PropertyName = "mvu_3")]
            public bool MouseMoveUpDown_3 { get; set; }

            [JsonProperty(PropertyName = "ret_3")]
            public bool MouseReturnOnRelease_3 { get; set; }

            /// <summary>
            /// The left, double-left, middle and right button flags are independent, so more than
            /// one may be set at once. The same holds for the button flags in the _WP_3, _P_3 and
            /// _S_3 groups.
            /// </summary>
            [JsonProperty(PropertyName = "mpl_3")]
            public bool MouseButtonLeft_3 { get; set; }

            [JsonProperty(PropertyName = "mplx_3")]
            public bool MouseButtonDoubleLeft_3 { get; set; }

            [JsonProperty(PropertyName = "mpm_3")]
            public bool MouseButtonMiddle_3 { get; set; }

            [JsonProperty(PropertyName = "mpr_3")]
            public bool MouseButtonRight_3 { get; set; }

			//--- SPEED SETTINGS -----
            [JsonProperty(PropertyName = "rsp_3")]
            public int RepeatSpeed_3 { get; set; }

            /// <summary>
            /// RepeatSpeed_3 is an int with no range applied here; 0 and negative values bind as
            /// given. SpeedDynamic_3 and SpeedFixed_3 are two bools that can both be true or both
            /// be false.
            /// </summary>
            [JsonProperty(PropertyName = "spd_3")]
            public bool SpeedDynamic_3 { get; set; }

            [JsonProperty(PropertyName = "spf_3")]
            public bool SpeedFixed_3 { get; set; }

            /// <summary>
            /// ShowFixedSpeed_3 only controls visibility, so it can be false while SpeedFixed_3 is
            /// true.
            /// </summary>
            [JsonProperty(PropertyName = "sfs_3")]
            public bool ShowFixedSpeed_3 { get; set; }

            [JsonProperty(PropertyName = "snap_3")]
            public bool SnapToLocation_3 { get; set; }

			//--- MOVE TO POSITION VISIBILITY -----
            [JsonProperty(PropertyName = "sm1_3")]
            public bool ShowMove_1_3 { get; set; }

            /// <summary>
            /// ShowMove_1_3 through ShowMove_3_3 are three separate visibility flags, one per move
            /// entry.
            /// </summary>
            [JsonProperty(PropertyName = "sm2_3")]
            public bool ShowMove_2_3 { get; set; }

            [JsonProperty(PropertyName = "sm3_3")]
            public bool ShowMove_3_3 { get; set; }

			//---MOUSE MOVE - MODIFIER
            [JsonProperty(PropertyName = "kwsm_3")]
            public bool Modifier_Win_Shift_Mouse_3 { get; set; }

            /// <summary>
            /// This mouse-move modifier set uses keys ending in m_3, such as kwsm_3, and the wheel
            /// set below uses kws_3. The one-letter difference keeps the eight mouse flags apart
            /// from the eight wheel flags.
            /// </summary>
            [JsonProperty(PropertyName = "kwcm_3")]
            public bool Modifier_Win_Ctrl_Mouse_3 { get; set; }

            [JsonProperty(PropertyName = "kwam_3")]
            public bool Modifier_Win_Alt_Mouse_3 { get; set; }

            [JsonProperty(PropertyName = "kwgm_3")]
            public bool Modifier_Win_AltGr_Mouse_3 { get; set; }

            [JsonProperty(PropertyName = "kmsm_3")]
            public bool Modifier_Mac_Shift_Mouse_3 { get; set; }

            [JsonProperty(PropertyName = "kmcm_3")]
            public bool Modifier_Mac_Ctrl_Mouse_3 { get; set; }

            [JsonProperty(PropertyName = "kmmm_3")]
            public bool Modifier_Mac_Cmd_Mouse_3 { get; set; }

            [JsonProperty(PropertyName = "kmom_3")]
            public bool Modifier_Mac_Opt_Mouse_3 { get; set; }

			//-------------------------------------------------
			//=============== SCROLL ========================
			//-------------------------------------------------
			//---MOUSE WHEEL - MODIFIER
            [JsonProperty(PropertyName = "kws_3")]
            public bool Modifier_Win_Shift_Key_3 { get; set; }

            /// <summary>
            /// These eight flags are the wheel modifiers that sit apart from the turn direction.
            /// Each direction has its own set of eight below.
            /// </summary>
            [JsonProperty(PropertyName = "kwc_3")]
            public bool Modifier_Win_Ctrl_Key_3 { get; set; }

            [JsonProperty(PropertyName = "kwa_3")]
            public bool Modifier_Win_Alt_Key_3 { get; set; }

            [JsonProperty(PropertyName = "kwg_3")]
            public bool Modifier_Win_AltGr_Key_3 { get; set; }

            [JsonProperty(PropertyName = "kms_3")]
            public bool Modifier_Mac_Shift_Key_3 { get; set; }

            [JsonProperty(PropertyName = "kmc_3")]
            public bool Modifier_Mac_Ctrl_Key_3 { get; set; }

            [JsonProperty(PropertyName = "kmm_3")]
            public bool Modifier_Mac_Cmd_Key_3 { get; set; }

            [JsonProperty(PropertyName = "kmo_3")]
            public bool Modifier_Mac_Opt_Key_3 { get; set; }

			//---MOUSE WHEEL - ROTATION CLOCKWISE - MODIFIER
            [JsonProperty(PropertyName = "kwsc_3")]
            public bool Modifier_Win_Shift_CW_3 { get; set; }

            /// <summary>
            /// Clockwise keys end in c_3 and counter-clockwise keys end in cc_3. For example,
            /// kwcc_3 is Ctrl clockwise and kwccc_3 is Ctrl counter-clockwise, so a mistyped key
            /// silently moves a value to the other direction or collides with it.
            /// </summary>
            [JsonProperty(PropertyName = "kwcc_3")]
            public bool Modifier_Win_Ctrl_CW_3 { get; set; }

            [JsonProperty(PropertyName = "kwac_3")]
            public bool Modifier_Win_Alt_CW_3 { get; set; }

            [JsonProperty(PropertyName = "kwgc_3")]
            public bool Modifier_Win_AltGr_CW_3 { get; set; }

            [JsonProperty(PropertyName = "kmsc_3")]
            public bool Modifier_Mac_Shift_CW_3 { get; set; }

            [JsonProperty(PropertyName = "kmcc_3")]
            public bool Modifier_Mac_Ctrl_CW_3 { get; set; }

            [JsonProperty(PropertyName = "kmmc_3")]
            public bool Modifier_Mac_Cmd_CW_3 { get; set; }

            [JsonProperty(PropertyName = "kmoc_3")]
            public bool Modifier_Mac_Opt_CW_3 { get; set; }

			//---MOUSE WHEEL - ROTATION COUNTER CLOCKWISE - MODIFIER
			[JsonProperty(PropertyName = "kwscc_3")]
            public bool Modifier_Win_Shift_CCW_3 { get; set; }

            [JsonProperty(PropertyName = "kwccc_3")]
            public bool Modifier_Win_Ctrl_CCW_3 { get; set; }

            [JsonProperty(PropertyName = "kwacc_3")]
            public bool Modifier_Win_Alt_CCW_3 { get; set; }

            [JsonProperty(PropertyName = "kwgcc_3")]
            public bool Modifier_Win_AltGr_CCW_3 { get; set; }

            [JsonProperty(PropertyName = "kmscc_3")]
            public bool Modifier_Mac_Shift_CCW_3 { get; set; }

            [JsonProperty(PropertyName = "kmccc_3")]
            public bool Modifier_Mac_Ctrl_CCW_3 { get; set; }

            [JsonProperty(PropertyName = "kmmcc_3")]
            public bool Modifier_Mac_Cmd_CCW_3 { get; set; }

            [JsonProperty(PropertyName = "kmocc_3")]
            public bool Modifier_Mac_Opt_CCW_3 { get; set; }

			//-------------------------------------------
			//----------- Win / Mac VISIBILITY -----------
            [JsonProperty(PropertyName = "skw_3")]
            public bool Show_Win_Modifiers_3 { get; set; }

            /// <summary>
            /// Show_Win_Modifiers_3 and Show_Mac_Modifiers_3 apply to all the _3 modifier sets
            /// together. Hiding a set does not clear its stored values.
            /// </summary>
            [JsonProperty(PropertyName = "skm_3")]
            public bool Show_Mac_Modifiers_3 { get; set; }

			//------------ WHEEL DIRECTION -----------------
            [JsonProperty(PropertyName = "rdi_3")]
            public bool ReverseWheelDirection_3 { get; set; }

            /// <summary>
            /// ReverseWheelDirection_3 is the stored choice and Show_ReverseWheelDirection_3 only
            /// decides whether it is shown. The _WP_3 group has its own pair under the rdi_wp_3 and
            /// srd_wp_3 keys.
            /// </summary>
            [JsonProperty(PropertyName = "srd_3")]
            public bool Show_ReverseWheelDirection_3 { get; set; }

			//------------ RETURN MOUSE POSITION ------------
            [JsonProperty(PropertyName = "re_3")]
            public List<DisplayItem> ReturnMouse_3 { get; set; }

            /// <summary>
            /// ReturnMouse_3 and Selected_ReturnMouse_3 are independent members, and the stored
            /// string need not match any list entry.
            /// </summary>
            [JsonProperty(PropertyName = "sret_3")]
            public string Selected_ReturnMouse_3 { get; set; }

			//==========================================
			//------- KEYBOARD SHORTCUT --------
            //CLICK 
            [JsonProperty(PropertyName = "mpk_3")]
            public string KeyboardKey_3 { get; set; }

            /// <summary>
            /// Like LongPress_Enabled_S_2, this is a nullable bool, so null is distinct from false
            /// and must be handled before .Value is read.
            /// </summary>
            [JsonProperty(PropertyName = "mphk_3")]
            public bool? KeyboardKey_Hold_3 { get; set; }
            
            [JsonProperty(PropertyName = "skp_3")]
            public bool Show_KeyboardKey_3 { get; set; }

            /// <summary>
            /// MouseButton_Hold_3 is also nullable. The clockwise and counter-clockwise keys that
            /// follow, KeyboardKey_cw_3 and KeyboardKey_ccw_3, are free strings stored separately
            /// from the press key KeyboardKey_3.
            /// </summary>
            [JsonProperty(PropertyName = "mph_3")]
            public bool? MouseButton_Hold_3 { get; set; }

			//----- Wheel rotate right (CW) - Clock-Wise -----
            [JsonProperty(PropertyName = "mpkc_3")]
            public string KeyboardKey_cw_3 { get; set; }
			//--------------------------------------------------------
			//----- Wheel rotate left (CCW) - Counter-Clock-Wise -----
            [JsonProperty(PropertyName = "mpkcc_3")]
            public string KeyboardKey_ccw_3 { get; set; }

            //--------------------- FUNCTIVE KEY PRESS -----------
            [JsonProperty(PropertyName = "ft_3")]
            public bool Function_Keystroke_3 { get; set; }

			//------------------------------------------
			//*************************************
			//-------- ACTION SEQUENCER ------------
            [JsonProperty(PropertyName = "ao_3")]
            public List<DisplayItem> Action_Order_3 { get; set; }

            /// <summary>
            /// The selected order and the list are separate values. Custom_ActionOrder_3 is a plain
            /// string that is not parsed in this type, and it stays stored whether
            /// Show_Custom_ActionOrder_3 is true or false.
            /// </summary>
            [JsonProperty(PropertyName = "sao_3")]
            public string Selected_ActionOrder_3 { get; set; }

            //--- OVERRIDE ---
            [JsonProperty(PropertyName = "cao_3")]
            public string Custom_ActionOrder_3 { get; set; }

            [JsonProperty(PropertyName = "sca_3")]
            public bool Show_Custom_ActionOrder_3 { get; set; }

			//------------------------------------------------
			//*************************************************
			//----------- SINGLE ITEM - MOUSE MOVE WITH PROPERTIES ------
			//*************************************************
            [JsonProperty(PropertyName = "ssec_wpp_3")]
            public bool ShowSection_WPP_3 { get; set; }

            /// <summary>
            /// ShowSection_WPP_3 (key ssec_wpp_3) and Show_Section_WP_3 (key ssec_wp_3) are
            /// distinct members despite their near-identical names.
            /// </summary>
            [JsonProperty(PropertyName = "ssec_wp_3")]
            public bool Show_Section_WP_3 { get; set; }

            /// <summary>
            /// The _WP_3 group repeats the mouse-move members under keys containing _wp_, so its
            /// values are stored apart from the plain _3 ones. For example, mvl_3 and mvl_wp_3 hold
            /// two independent values.
            /// </summary>
            [JsonProperty(PropertyName = "mvl_wp_3")]
            public bool MouseMoveLeftRight_WP_3 { get; set; }
            
			//---MOUSE MOVE - HORIZONTAL - VERTICAL SCREEN POSITION
            [JsonProperty(PropertyName = "mvu_wp_3")]
            public bool MouseMoveUpDown_WP_3 { get; set; }

            [JsonProperty(PropertyName = "ret_wp_3")]
            public bool MouseReturnOnRelease_WP_3 { get; set; }

            [JsonProperty(PropertyName = "mpl_wp_3")]
            public bool MouseButtonLeft_WP_3 { get; set; }

            [JsonProperty(PropertyName = "mpm_wp_3")]
            public bool MouseButtonMiddle_WP_3 { get; set; }

            [JsonProperty(PropertyName = "mpr_wp_3")]
            public bool MouseButtonRight_WP_3 { get; set; }

			//--- SPEED SETTINGS -----
            [JsonProperty(PropertyName = "sspd_wp_3")]
            public bool ShowSpeedSettings_WP_3 { get; set; }

			//--- SPEED SETTINGS -----
            [JsonProperty(PropertyName = "rsp_wp_3")]
            public int RepeatSpeed_WP_3 { get; set; }

            /// <summary>
            /// As with RepeatSpeed_3, RepeatSpeed_WP_3 is unbounded here, and SpeedDynamic_WP_3 and
            /// SpeedFixed_WP_3 are not kept exclusive.
            /// </summary>
            [JsonProperty(PropertyName = "spd_wp_3")]
            public bool SpeedDynamic_WP_3 { get; set; }

            [JsonProperty(PropertyName = "spf_wp_3")]
            public bool SpeedFixed_WP_3 { get; set; }

            [JsonProperty(PropertyName = "sfs_wp_3")]
            public bool ShowFixedSpeed_WP_3 { get; set; }

			//---MOUSE MOVE - MODIFIER
            [JsonProperty(PropertyName = "kws_wp_3")]
            public bool Modifier_Win_Shift_WP_3 { get; set; }

            /// <summary>
            /// The _WP_3 group has a single modifier set under keys like kws_wp_3, with no separate
            /// Mouse or Key split.
            /// </summary>
            [JsonProperty(PropertyName = "kwc_wp_3")]
            public bool Modifier_Win_Ctrl_WP_3 { get; set; }

            [JsonProperty(PropertyName = "kwa_wp_3")]
            public bool Modifier_Win_Alt_WP_3 { get; set; }

            [JsonProperty(PropertyName = "kwg_wp_3")]
            public bool Modifier_Win_AltGr_WP_3 { get; set; }

            [JsonProperty(PropertyName = "kms_wp_3")]
            public bool Modifier_Mac_Shift_WP_3 { get; set; }

            [JsonProperty(PropertyName = "kmc_wp_3")]
            public bool Modifier_Mac_Ctrl_WP_3 { get; set; }

            [JsonProperty(PropertyName = "kmm_wp_3")]
            public bool Modifier_Mac_Cmd_WP_3 { get; set; }

            [JsonProperty(PropertyName = "kmo_wp_3")]
            public bool Modifier_Mac_Opt_WP_3 { get; set; }

			//---MOUSE VISIBILITY -----
            [JsonProperty(PropertyName = "skw_wp_3")]
            public bool Show_Win_Modifiers_WP_3 { get; set; }

            [JsonProperty(PropertyName = "skm_wp_3")]
            public bool Show_Mac_Modifiers_WP_3 { get; set; }

			//------------ WHEEL DIRECTION -----------------
            [JsonProperty(PropertyName = "rdi_wp_3")]
            public bool ReverseWheelDirection_WP_3 { get; set; }

            [JsonProperty(PropertyName = "srd_wp_3")]
            public bool Show_ReverseWheelDirection_WP_3 { get; set; }

            [JsonProperty(PropertyName = "sa_wp_3")]
            public bool Show_Properties_WP_3 { get; set; }

			//---------------------------
			//********* FUNCTION SELECTION *******
            [JsonProperty(PropertyName = "fu_wp_3")]
            public List<DisplayItem> Function_WP_3 { get; set; }

            /// <summary>
            /// Function_WP_3, Function_P_3 and Function_S_3 each pair a list with a separate
            /// Selected string that is not checked against it.
            /// </summary>
            [JsonProperty(PropertyName = "sfu_wp_3")]
            public string SelectedFunction_WP_3 { get; set; }
			//--------------------------------------------
			//********** INSERT COMMANDS ***********************
            [JsonProperty(PropertyName = "sm1_wp_3")]
            public bool ShowMove_1_WP_3 { get; set; }

            /// <summary>
            /// The _WP_3 group has two ShowMove flags, where the plain _3 group has three.
            /// </summary>
            [JsonProperty(PropertyName = "sm2_wp_3")]
            public bool ShowMove_2_WP_3 { get; set; }

			//*******************************************************
			//******************** FUNCTION SELECTION POSITION ***********
			//************************************************************
			//************* POSITION ****************
            [JsonProperty(PropertyName = "fu_p_3")]
            public List<DisplayItem> Function_P_3 { get; set; }

            [JsonProperty(PropertyName = "sfu_p_3")]
            public string SelectedFunction_P_3 { get; set; }

			//************* MOUSE BUTTON SELECTION ****************
			[JsonProperty(PropertyName = "mpl_p_3")]
            public bool MouseButtonLeft_P_3 { get; set; }

            [JsonProperty(PropertyName = "mpm_p_3")]
            public bool MouseButtonMiddle_P_3 { get; set; }

            [JsonProperty(PropertyName = "mpr_p_3")]
            public bool MouseButtonRight_P_3 { get; set; }

			//------------------------------------------------
			//********** INSERT POSITION COMMANDS **********
            [JsonProperty(PropertyName = "slx_p_3")]
            public int LocationX_P_3 { get; set; }

            /// <summary>
            /// LocationX_P_3 and LocationY_P_3 bind any int unchanged. For example, {"slx_p_3":
            /// -20, "sly_p_3": 300} gives X = -20 and Y = 300, because no screen bounds are applied
            /// in this type.
            /// </summary>
            [JsonProperty(PropertyName = "sly_p_3")]
            public int LocationY_P_3 { get; set; }

            [JsonProperty(PropertyName = "sb_p_3")]
            public bool ShowMouseButtons_P_3 { get; set; }

            /// <summary>
            /// The P group names its location visibility flag ShowXY_P_3 (key sl_p_3), while the S
            /// group uses ShowLocation_S_3 (key sl_s_3). The keys share a stem even though the
            /// property names differ.
            /// </summary>
            [JsonProperty(PropertyName = "sl_p_3")]
            public bool ShowXY_P_3 { get; set; }

            /// <summary>
            /// Module_P_3 and Title_P_3 are free strings, and null or empty values are stored as
            /// given.
            /// </summary>
            [JsonProperty(PropertyName = "module_p_3")]
            public string Module_P_3 { get; set; }

            [JsonProperty(PropertyName = "title_p_3")]
            public string Title_P_3 { get; set; }

            [JsonProperty(PropertyName = "rab_p_3")]
            public bool AbsolutPositioning_P_3 { get; set; }

            /// <summary>
            /// AbsolutPositioning_P_3 and RelativePositioning_P_3 are two independent bools that
            /// can both be true or both be false. The property name is spelled as is, and only the
            /// rab_p_3 and rtw_p_3 keys matter for stored data.
            /// </summary>
            [JsonProperty(PropertyName = "rtw_p_3")]
            public bool RelativePositioning_P_3 { get; set; }
            
			//---- REFERENCE / MSG
            [JsonProperty(PropertyName = "spr_p_3")]
            public bool ShowPositionReference_P_3 { get; set; }

            [JsonProperty(PropertyName = "sloc_p_3")]
            public bool ShowPositionNames_P_3 { get; set; }

			//------------------
			//------- SNAP MESSAGES -------
            [JsonProperty(PropertyName = "msg_p_3")]
            public string SnapMessage_P_3 { get; set; }

            /// <summary>
            /// SnapMessage_P_3 is kept whether or not Show_SnapMessage_P_3 is set, and the S group
            /// has a matching pair under msg_s_3 and smsg_s_3.
            /// </summary>
            [JsonProperty(PropertyName = "smsg_p_3")]
            public bool Show_SnapMessage_P_3 { get; set; }

			//-------------------------------------------
			//********** INSERT MOUSE MODIFIERS **********
            [JsonProperty(PropertyName = "kws_p_3")]
            public bool Modifier_Win_Shift_P_3 { get; set; }

            /// <summary>
            /// The eight P-group modifiers use keys ending in _p_3, which keeps them apart from the
            /// _wp_3 and _s_3 sets that share the same stems.
            /// </summary>
            [JsonProperty(PropertyName = "kwc_p_3")]
            public bool Modifier_Win_Ctrl_P_3 { get; set; }

            [JsonProperty(PropertyName = "kwa_p_3")]
            public bool Modifier_Win_Alt_P_3 { get; set; }

            [JsonProperty(PropertyName = "kwg_p_3")]
            public bool Modifier_Win_AltGr_P_3 { get; set; }

            [JsonProperty(PropertyName = "kms_p_3")]
            public bool Modifier_Mac_Shift_P_3 { get; set; }

            [JsonProperty(PropertyName = "kmc_p_3")]
            public bool Modifier_Mac_Ctrl_P_3 { get; set; }

            [JsonProperty(PropertyName = "kmm_p_3")]
            public bool Modifier_Mac_Cmd_P_3 { get; set; }

            [JsonProperty(PropertyName = "kmo_p_3")]
            public bool Modifier_Mac_Opt_P_3 { get; set; }

			//----------- Win / Mac VISIBILITY -----------
            [JsonProperty(PropertyName = "skw_p_3")]
            public bool Show_Win_Modifiers_P_3 { get; set; }

            [JsonProperty(PropertyName = "skm_p_3")]
            public bool Show_Mac_Modifiers_P_3 { get; set; }

			//----------------------------
			//----------- KEY PRESS ----------------
            [JsonProperty(PropertyName = "sk_p_3")]
            public bool Show_KeyboardKey_P_3 { get; set; }

            /// <summary>
            /// KeyboardKey_P_3 is an unchecked string, and Show_KeyboardKey_P_3 only controls
            /// whether it is shown.
            /// </summary>
            [JsonProperty(PropertyName = "mpk_p_3")]
            public string KeyboardKey_P_3 { get; set; }

			//----------- BUTTONS PRESS ----------------
			//===============================
			//******* FUNCTION FOR BUTTONS PRESSED
            [JsonProperty(PropertyName = "fu_s_3")]
            public List<DisplayItem> Function_S_3 { get; set; }

            [JsonProperty(PropertyName = "sfu_s_3")]
            public string SelectedFunction_S_3 { get; set; }

			//------- MOUSE BUTTONS (3)
            [JsonProperty(PropertyName = "mpl_s_3")]
            public bool MouseButtonLeft_S_3 { get; set; }

            [JsonProperty(PropertyName = "mpm_s_3")]
            public bool MouseButtonMiddle_S_3 { get; set; }

            [JsonProperty(PropertyName = "mpr_s_3")]
            public bool MouseButtonRight_S_3 { get; set; }

			//===================================
			//******** POSITION PROPERTIES *********
			//------------------- LOCATION PROPERTIES TO INSERT DIRECTLY
            [JsonProperty(PropertyName = "slx_s_3")]
            public int LocationX_S_3 { get; set; }

            /// <summary>
            /// These are separate coordinates from the P group (slx_p_3 and sly_p_3), with no range
            /// applied.
            /// </summary>
            [JsonProperty(PropertyName = "sly_s_3")]
            public int LocationY_S_3 { get; set; }

			//======================================
			//******** SNAP SETTINGS *********
			//-------- BUTTONS SETTINGS
            [JsonProperty(PropertyName = "sb_s_3")]
            public bool ShowMouseButtons_S_3 { get; set; }

			//--------- LOCATION SETTINGS
            [JsonProperty(PropertyName = "sl_s_3")]
            public bool ShowLocation_S_3 { get; set; }

            [JsonProperty(PropertyName = "module_s_3")]
            public string Module_S_3 { get; set; }

            [JsonProperty(PropertyName = "title_s_3")]
            public string Title_S_3 { get; set; }

            [JsonProperty(PropertyName = "rab_s_3")]
            public bool AbsolutPositioning_S_3 { get; set; }

            [JsonProperty(PropertyName = "rtw_s_3")]
            public bool RelativePositioning_S_3 { get; set; }

            /// <summary>
            /// The S group adds a visibility flag for relative positioning that sits beside the
            /// absolute and relative flags. Hiding it leaves both flags stored.
            /// </summary>
            [JsonProperty(PropertyName = "sr_s_3")]
            public bool ShowRelativePositioning_S_3 { get; set; }

            [JsonProperty(PropertyName = "spr_s_3")]
            public bool ShowPositionReference_S_3 { get; set; }

            [JsonProperty(PropertyName = "sloc_s_3")]
            public bool ShowPositionNames_S_3 { get; set; }

			//------- SNAP MESSAGES -----------------
            [JsonProperty(PropertyName = "msg_s_3")]
            public string SnapMessage_S_3 { get; set; }

            [JsonProperty(PropertyName = "smsg_s_3")]
            public bool Show_SnapMessage_S_3 { get; set; }

			//------------ MODIFIER SHORTCUT ---------------
            [JsonProperty(PropertyName = "kws_s_3")]
            public bool Modifier_Win_Shift_S_3 { get; set; }

            /// <summary>
            /// The S_3 modifier keys follow the same stems as the S_2 keys at the top of this type,
            /// for example kwa_s_2 and kwa_s_3. Only the trailing digit separates the two items.
            /// </summary>
            [JsonProperty(PropertyName = "kwc_s_3")]
            public bool Modifier_Win_Ctrl_S_3 { get; set; }

            [JsonProperty(PropertyName = "kwa_s_3")]
            public bool Modifier_Win_Alt_S_3 { get; set; }

            [JsonProperty(PropertyName = "kwg_s_3")]
            public bool Modifier_Win_AltGr_S_3 { get; set; }

            [JsonProperty(PropertyName = "kms_s_3")]
            public bool Modifier_Mac_Shift_S_3 { get; set; }

            [JsonProperty(PropertyName = "kmc_s_3")]
            public bool Modifier_Mac_Ctrl_S_3 { get; set; }

            [JsonProperty(PropertyName = "kmm_s_3")]
            public bool Modifier_Mac_Cmd_S_3 { get; set; }

            [JsonProperty(PropertyName = "kmo_s_3")]
            public bool Modifier_Mac_Opt_S_3 { get; set; }

			//---------- Win / Mac VISIBILITY -------------
            [JsonProperty(PropertyName = "skw_s_3")]
            public bool Show_Win_Modifiers_S_3 { get; set; }

            /// <summary>
            /// Show_Mac_Modifiers_S_3, like every Show_ flag in this type, is independent of the
            /// values it governs.
            /// </summary>
            [JsonProperty(PropertyName = "skm_s_3")]
            public bool Show_Mac_Modifiers_S_3 { get; set; }
        }
    }
}
