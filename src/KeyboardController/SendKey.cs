using SharpHook;
using SharpHook.Data;

namespace MouseMove.KeyboardController
{
    /// <summary>
    /// The Windows modifiers, pressed and released through the input library's simulator.
    /// </summary>
    internal static class SendKey
    {
        private static EventSimulator simulator = new EventSimulator();

        public static void PressModifiers(bool ctrl, bool shift, bool alt, bool altGr)
        {
            if (ctrl) simulator.SimulateKeyPress(KeyCode.VcLeftControl);
            if (shift) simulator.SimulateKeyPress(KeyCode.VcLeftShift);
            if (alt) simulator.SimulateKeyPress(KeyCode.VcLeftAlt);
            if (altGr) simulator.SimulateKeyPress(KeyCode.VcRightAlt);
        }

        /// <summary>
        /// Releases in the reverse of the press order.
        /// </summary>
        public static void ReleaseModifiers(bool ctrl, bool shift, bool alt, bool altGr)
        {
            if (altGr) simulator.SimulateKeyRelease(KeyCode.VcRightAlt);
            if (alt) simulator.SimulateKeyRelease(KeyCode.VcLeftAlt);
            if (shift) simulator.SimulateKeyRelease(KeyCode.VcLeftShift);
            if (ctrl) simulator.SimulateKeyRelease(KeyCode.VcLeftControl);
        }
    }
}
