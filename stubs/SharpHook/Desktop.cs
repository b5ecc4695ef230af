// Stand-in for the SharpHook input library: there is no real desktop here. This stand-in desktop keeps one
// pointer on a 1920x1080 screen, starting at its centre, and writes each simulated input to standard
// output as one JSON line; the global hooks hear the pointer's moves as the real hook would.
using SharpHook.Data;

namespace SharpHook
{
    internal static class Desktop
    {
        public const int Width = 1920;
        public const int Height = 1080;

        private static readonly object desktopLock = new object();
        private static readonly List<SimpleGlobalHook> hooks = new List<SimpleGlobalHook>();
        private static readonly HashSet<MouseButton> buttonsDown = new HashSet<MouseButton>();
        private static int x = Width / 2;
        private static int y = Height / 2;

        /// <summary>
        /// Moves the pointer, clamped to the screen, and reports the move to every running hook: as a
        /// drag while a button is down.
        /// </summary>
        public static void MovePointer(int newX, int newY)
        {
            lock (desktopLock)
            {
                x = Math.Clamp(newX, 0, Width - 1);
                y = Math.Clamp(newY, 0, Height - 1);
                Console.Out.WriteLine($"{{\"input\":\"mouseMove\",\"x\":{x},\"y\":{y}}}");
                foreach (SimpleGlobalHook hook in hooks)
                {
                    hook.ReportMove(x, y, buttonsDown.Count > 0);
                }
            }
        }

        public static void MovePointerBy(int dx, int dy)
        {
            lock (desktopLock)
            {
                MovePointer(x + dx, y + dy);
            }
        }

        public static void SetButton(MouseButton button, bool down)
        {
            lock (desktopLock)
            {
                if (down) buttonsDown.Add(button);
                else buttonsDown.Remove(button);
                Console.Out.WriteLine($"{{\"input\":\"{(down ? "mousePress" : "mouseRelease")}\",\"button\":\"{button}\"}}");
            }
        }

        public static void Write(string input, string field, object value)
        {
            string text = value is string ? $"\"{value}\"" : value.ToString();
            Console.Out.WriteLine($"{{\"input\":\"{input}\",\"{field}\":{text}}}");
        }

        /// <summary>
        /// A hook that starts hears where the pointer is now.
        /// </summary>
        public static void AddHook(SimpleGlobalHook hook)
        {
            lock (desktopLock)
            {
                hooks.Add(hook);
                hook.ReportMove(x, y, buttonsDown.Count > 0);
            }
        }

        public static void RemoveHook(SimpleGlobalHook hook)
        {
            lock (desktopLock)
            {
                hooks.Remove(hook);
            }
        }
    }
}
