namespace MouseMove
{
    /// <summary>
    /// An entry of a choice list in the settings. Nothing in this plug-in fills or reads the lists.
    /// </summary>
    public class DisplayItem
    {
    }
}
