using System;
using System.Runtime.InteropServices;

namespace MouseMove
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct CGPoint
    {
        public double x;
        public double y;
    }

    /// <summary>
    /// The macOS window helper library. Each window is an array of five UTF-8 strings (owner, title,
    /// pid, layer, "width|height|x|y") that the caller hands back to FreeWindowList.
    /// </summary>
    internal static class Native_Mac
    {
        private const string HelperLibrary = "MacWindowHelper";

        [DllImport(HelperLibrary)]
        public static extern IntPtr GetFirstWindow();

        [DllImport(HelperLibrary)]
        public static extern IntPtr GetNextWindow();

        [DllImport(HelperLibrary)]
        public static extern void FreeWindowList(IntPtr windowList);

        [DllImport(HelperLibrary)]
        public static extern IntPtr GetWindowAtPosition(CGPoint position);

        [DllImport(HelperLibrary)]
        public static extern IntPtr FindWindow([MarshalAs(UnmanagedType.LPUTF8Str)] string owner, [MarshalAs(UnmanagedType.LPUTF8Str)] string title);
    }
}
