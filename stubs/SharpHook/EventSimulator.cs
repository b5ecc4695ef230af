// Stand-in for the SharpHook input library's event simulator: each input goes to the stand-in desktop.
using SharpHook.Data;
using SharpHook.Native;

namespace SharpHook
{
    /// <summary>
    /// Every method in this stub returns Success without any check, unlike SharpHook, which passes
    /// on the native result and can report a failure.
    /// </summary>
    public class EventSimulator
    {
        public UioHookResult SimulateMouseMovement(short x, short y)
        {
            Desktop.MovePointer(x, y);
            return UioHookResult.Success;
        }

        public UioHookResult SimulateMouseMovementRelative(short x, short y)
        {
            Desktop.MovePointerBy(x, y);
            return UioHookResult.Success;
        }

        public UioHookResult SimulateMousePress(MouseButton button)
        {
            Desktop.SetButton(button, true);
            return UioHookResult.Success;
        }

        public UioHookResult SimulateMouseRelease(MouseButton button)
        {
            Desktop.SetButton(button, false);
            return UioHookResult.Success;
        }

        /// <summary>
        /// Turns the vertical wheel by rotation steps; the sign gives the direction.
        /// </summary>
        public UioHookResult SimulateMouseWheel(short rotation)
        {
            Desktop.Write("wheel", "amount", rotation);
            return UioHookResult.Success;
        }

        public UioHookResult SimulateKeyPress(KeyCode keyCode)
        {
            Desktop.Write("keyPress", "key", keyCode.ToString());
            return UioHookResult.Success;
        }

        public UioHookResult SimulateKeyRelease(KeyCode keyCode)
        {
            Desktop.Write("keyRelease", "key", keyCode.ToString());
            return UioHookResult.Success;
        }
    }
}
