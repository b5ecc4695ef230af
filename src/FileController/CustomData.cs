namespace MouseMove.FileController
{
	/// <summary>
	/// The image names read from a custom settings file: S_ for the single dial, M_ for the multi dial.
	/// </summary>
	internal class CustomData
	{
		public string S_MouseBackground { get; set; }
		public string S_WheelBackground { get; set; }
		public string S_Snap { get; set; }
		public string S_LeftMouse { get; set; }
		public string S_MiddleMouse { get; set; }
		public string S_RightMouse { get; set; }
		public string S_DirectionDown { get; set; }
		public string S_DirectionUp { get; set; }
		public string S_DirectionLeft { get; set; }
		public string S_DirectionRight { get; set; }

		public string M_Background1x2 { get; set; }
		public string M_Background1x3 { get; set; }
		public string M_Background2x2 { get; set; }
		public string M_Selected { get; set; }
		public string M_DirectionDown { get; set; }
		public string M_DirectionUp { get; set; }
		public string M_DirectionLeft { get; set; }
		public string M_DirectionRight { get; set; }
	}
}
