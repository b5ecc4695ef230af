/*
 * Holds the settings of the multi-dial mouse action, which are stored and loaded as JSON through
 * the short keys given in each JsonProperty attribute. SelectedItem is derived from SelectedTabID
 * rather than stored separately, so both always describe the same tab.
 */
using BarRaider.SdTools;
using Newtonsoft.Json;
using SharpHook.Native;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MouseMove
{
	public partial class PluginActionMouseMultiDial : EncoderBase
	{
		public partial class PluginSettings
		{
			/// <summary>
			/// Stored data is matched by the PropertyName strings, not the C# names, so changing a
			/// key leaves values saved under the old key unread.
			/// </summary>
			[JsonProperty(PropertyName = "tc_d1_4")]
			public string TitleColor_D1_4 { get; set; }
			[JsonProperty(PropertyName = "st_d_4")]
			public Boolean Show_Title_D_4 { get; set; }
			[JsonProperty(PropertyName = "st_d1_4")]
			public Boolean Show_Title_D1_4 { get; set; }
			[JsonProperty(PropertyName = "nia_4")]
			public Boolean Show_NotUsed_4 { get; set; }
			[JsonProperty(PropertyName = "ri_4")]
			public string Remote_ID_4 { get; set; }
			[JsonProperty(PropertyName = "rix_4")]
			public List<DisplayItem> Remote_ID_Target_4 { get; set; }
			[JsonProperty(PropertyName = "srix_4")]
			public string Selected_Remote_ID_Target_4 { get; set; }
			[JsonProperty(PropertyName = "ia")]
			public Boolean Show_Admin { get; set; }
			[JsonProperty(PropertyName = "am")]
			public string AdminMode { get; set; }
			[JsonProperty(PropertyName = "nia")]
			public Boolean Show_NotAdmin { get; set; }
			[JsonProperty(PropertyName = "ft")]
			public List<DisplayItem> FirstTap { get; set; }
			[JsonProperty(PropertyName = "sft")]
			public string Selected_FirstTap { get; set; }
			[JsonProperty(PropertyName = "t1")]
			public int ButtonDelay { get; set; }
			[JsonProperty(PropertyName = "t2")]
			public int IdleDelay { get; set; }
			[JsonProperty(PropertyName = "t3")]
			public int ReturnAnimationTime { get; set; }
			[JsonProperty(PropertyName = "t4")]
			public Boolean LockPosition { get; set; }
			[JsonProperty(PropertyName = "st4")]
			public Boolean Show_LockPositionCheckbox { get; set; }
			[JsonProperty(PropertyName = "t5")]
			public Boolean Show_LockPositionToUsers { get; set; }

			[JsonProperty(PropertyName = "el")]
			public Boolean enableLogging { get; set; }

			[JsonProperty(PropertyName = "tab1")]
			public string Tab1 { get; set; }
			[JsonProperty(PropertyName = "tab2")]
			public string Tab2 { get; set; }
			[JsonProperty(PropertyName = "tab3")]
			public string Tab3 { get; set; }
			[JsonProperty(PropertyName = "tab4")]
			public string Tab4 { get; set; }
			[JsonProperty(PropertyName = "sti")]
			public string SelectedTabID { get; set; }
			[JsonProperty(PropertyName = "bi")]
			public string CustomFile { get; set; }
			[JsonProperty(PropertyName = "bif")]
			public string CustomFileFilename { get; set; }
			[JsonProperty(PropertyName = "b1")]
			public string CustomFileFullPath { get; set; }
			[JsonProperty(PropertyName = "sbib")]
			public Boolean Show_CustomFileRemove { get; set; }
			[JsonProperty(PropertyName = "op")]
            public int NonSelectedItemsOpacity { get; set; }
			/// <summary>
			/// Maps between a tab number and the "tabN" text kept in SelectedTabID.
			/// </summary>
			public int SelectedItem
			{
				get
				{
					// Only the last character is parsed, so "tab3" gives 3. Null, empty, or a last
					// character that is not a digit falls through to 1.
					if (!String.IsNullOrEmpty(SelectedTabID) && Int32.TryParse(SelectedTabID.Last().ToString(), out Int32 result))
					{
						return result;
					}
					return 1;
				}
				set
				{
					// Writes the same "tab" prefix the getter reads, so setting 2 stores "tab2"
					// and the getter then returns 2.
					SelectedTabID = $"tab{value.ToString()}";
				}
			}
		}
	}
}
