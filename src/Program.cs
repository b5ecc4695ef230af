using BarRaider.SdTools;

namespace MouseMove
{
    internal class Program
    {
        /// <summary>
        /// The host starts the plug-in; the SDK connects it and creates the actions.
        /// </summary>
        internal static void Main(string[] args)
        {
            SDWrapper.Run(args);
        }
    }
}
