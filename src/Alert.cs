namespace MouseMove
{
    /// <summary>
    /// A message the touch strip shows for a moment. Icon is the success or failure icon's file
    /// under Images/.
    /// </summary>
    internal class Alert
    {
        public Alert(string text, bool success)
        {
            Text = text;
            Icon = success ? "Alert-Success.png" : "Alert-Failure.png";
        }

        public string Text { get; }
        public string Icon { get; }
    }
}
