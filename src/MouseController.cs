using BarRaider.SdTools;
using MouseMove.KeyboardController;
using SharpHook;
using SharpHook.Data;
using StreamDeckLogger;
using System;
using System.Drawing;
using HookButton = SharpHook.Data.MouseButton;

namespace MouseMove
{
    /// <summary>
    /// Moves the pointer, presses buttons, turns the wheel and presses keys through the input
    /// library's simulator, on every platform. The pointer's position is what the library's global
    /// hook last reported.
    /// </summary>
    internal class MouseController
    {
        public enum Direction
        {
            None,
            Left,
            Right,
            Up,
            Down
        }

        public enum MouseButton
        {
            Left,
            Middle,
            Right
        }

        public enum ModifierKey
        {
            Mac_Shift,
            Mac_Ctrl,
            Mac_Opt,
            Mac_Cmd
        }

        private static MouseController instance = null;
        private static object instanceLock = new object();

        public static MouseController Instance
        {
            get
            {
                lock (instanceLock)
                {
                    if (instance == null)
                    {
                        instance = new MouseController();
                    }
                    return instance;
                }
            }
        }

        private EventSimulator simulator = new EventSimulator();
        private SimpleGlobalHook hook = new SimpleGlobalHook();
        private object positionLock = new object();
        private Point mousePosition = new Point();

        private MouseController()
        {
            // A move with a button held is reported as a drag.
            hook.MouseMoved += Hook_MouseMoved;
            hook.MouseDragged += Hook_MouseMoved;
            hook.RunAsync();
        }

        private void Hook_MouseMoved(object sender, MouseHookEventArgs e)
        {
            lock (positionLock)
            {
                mousePosition = new Point(e.Data.X, e.Data.Y);
            }
        }

        public Point GetMousePosition()
        {
            lock (positionLock)
            {
                return mousePosition;
            }
        }

        /// <summary>
        /// Moves the pointer relative to where it is.
        /// </summary>
        public void MoveMouse(short x, short y)
        {
            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"MouseController:MoveMouse [x={x}, y={y}]");
            simulator.SimulateMouseMovementRelative(x, y);
        }

        public void MoveMouseToPosition(Point point)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseController:MoveMouseToPosition [{point}]");
            simulator.SimulateMouseMovement((short)point.X, (short)point.Y);
        }

        public void PressMouseButton(MouseButton button)
        {
            simulator.SimulateMousePress(ToHookButton(button));
        }

        public void ReleaseMouseButton(MouseButton button)
        {
            simulator.SimulateMouseRelease(ToHookButton(button));
        }

        /// <summary>
        /// Turns the wheel by amount steps, in the sign of direction.
        /// </summary>
        public void RotateMouseWheel(short amount, int direction)
        {
            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"MouseController:RotateMouseWheel [amount={amount}, direction={direction}]");
            simulator.SimulateMouseWheel((short)(amount * Math.Sign(direction)));
        }

        /// <summary>
        /// Presses the key the text maps to, with Shift first when the character needs it and
        /// withShift is set. A text that maps to no key presses nothing.
        /// </summary>
        public MapResult PressKey(string key, bool withShift)
        {
            MapResult mapResult = MapResult.Map(key, withShift);
            if (mapResult.IsMapped)
            {
                if (mapResult.Shift) simulator.SimulateKeyPress(KeyCode.VcLeftShift);
                simulator.SimulateKeyPress(mapResult.Key);
            }
            else
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.WARN, $"MouseController:PressKey [Key '{key}' has no mapping, nothing pressed]");
            }
            return mapResult;
        }

        /// <summary>
        /// Lets go of what the press of the same MapResult pressed.
        /// </summary>
        public void ReleaseKey(string key, MapResult mapResult)
        {
            if (mapResult == null || !mapResult.IsMapped) return;

            simulator.SimulateKeyRelease(mapResult.Key);
            if (mapResult.Shift) simulator.SimulateKeyRelease(KeyCode.VcLeftShift);
        }

        public void PressKey(ModifierKey key)
        {
            simulator.SimulateKeyPress(ToKeyCode(key));
        }

        public void ReleaseKey(ModifierKey key)
        {
            simulator.SimulateKeyRelease(ToKeyCode(key));
        }

        private static HookButton ToHookButton(MouseButton button) => button switch
        {
            MouseButton.Middle => HookButton.Middle,
            MouseButton.Right => HookButton.Right,
            _ => HookButton.Left
        };

        private static KeyCode ToKeyCode(ModifierKey key) => key switch
        {
            ModifierKey.Mac_Ctrl => KeyCode.VcLeftControl,
            ModifierKey.Mac_Opt => KeyCode.VcLeftAlt,
            ModifierKey.Mac_Cmd => KeyCode.VcLeftMeta,
            _ => KeyCode.VcLeftShift
        };
    }
}
