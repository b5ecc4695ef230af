/*
 * Finds displays and top-level windows and reports their positions, with one path for Windows
 * through Native and one for macOS through Native_Mac. On Windows, GetDisplays_Windows fills a
 * static list through the MonitorEnum callback, and window lookups query the system by handle or
 * title. On macOS, GetAllWindows_Mac rebuilds a static snapshot by walking a native first/next
 * iterator, and the cursor, owner and title lookups search that snapshot. If no exact owner/title
 * match is found, a regex search that accepts any year in the text is tried. The "2" variants skip
 * the snapshot and parse a single three-string record returned by the native side.
 */
#define BASE_LVL_TRACE
using BarRaider.SdTools;
using StreamDeckLogger;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection.Metadata;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace MouseMove
{
    internal class WindowController
    {
        /// <summary>
        /// Created on first read of Instance; the fields marked static below are shared by every
        /// caller no matter which instance they use.
        /// </summary>
        private static WindowController instance = null;

        public static WindowController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WindowController();
                }
                return instance;
            }
        }

        private object displayLock = new object(); 
        /// <summary>
        /// Running index that MonitorEnum gives each display; it is reset before each enumeration,
        /// so displays are numbered from 0 in the order they are reported.
        /// </summary>
        private static int displayNumber = 0;
        /// <summary>
        /// Written by the static MonitorEnum callback while GetDisplays_Windows runs; replaced by a
        /// new list at the start of each enumeration rather than cleared.
        /// </summary>
        private static List<Display> monitors = new List<Display> { };

        /// <summary>
        /// Snapshot built by GetAllWindows_Mac; FindWindow_Mac_Wildcard reads it without
        /// refreshing, so it sees whatever the last rebuild produced.
        /// </summary>
        private static List<WindowInfo_Mac> AllWindows = new List<WindowInfo_Mac> { };

        internal List<Display> GetDisplays_Windows()
        {
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(GetDisplays_Windows)} []");

            // A fresh list means an enumeration that throws returns no displays instead of those
            // from an earlier call.
            monitors = new List<Display> { };


            try
            {
                displayNumber = 0;
                Native.MonitorEnumDelegate monitorEnumDelegate = MonitorEnum;
                // With no device context and no clip rectangle, EnumDisplayMonitors calls
                // MonitorEnum for each monitor on the desktop.
                bool result = Native.EnumDisplayMonitors(IntPtr.Zero, IntPtr.Zero, monitorEnumDelegate, IntPtr.Zero);
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(Native.EnumDisplayMonitors)} [Result: {result}]");
            }
            catch (Exception ex)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(GetDisplays_Windows)} [Exception: {ex}]");
            }

            // The caller gets a copy, so a later enumeration that replaces monitors does not
            // change a list already handed out.
            return monitors.ToList();
        }

        /// <summary>
        /// Called once per monitor. Returning false stops the enumeration, so if GetMonitorInfo
        /// fails, that monitor and every later one are left out.
        /// </summary>
        private static bool MonitorEnum(IntPtr hMonitor, IntPtr hdcMonitor, ref Rect lprcMonitor, IntPtr dwData)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(MonitorEnum)} [start]");
            MonitorInfo mi = new MonitorInfo();
            // GetMonitorInfo reads the size field to decide which structure layout to fill, so it
            // must be set before the call.
            mi.size = (uint)Marshal.SizeOf(mi);

            bool success = Native.GetMonitorInfo(hMonitor, ref mi);
            if (success)
            {
                // Width and height come from the edges. For example, Left -1920 and Right 0 give X
                // -1920 and width 1920 for a monitor placed left of the primary one.
                Display d = new Display(displayNumber++, mi.monitor.Left, mi.monitor.Top, mi.monitor.Right - mi.monitor.Left, mi.monitor.Bottom - mi.monitor.Top);
                monitors.Add(d);

                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(MonitorEnum)} [success {d}]");
            }
            else
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(MonitorEnum)} [failed]");
            }
            return success;
        }

        /// <summary>
        /// Returns the top-level window under the point. It falls back to the raw hit-test handle
        /// if GetAncestor throws, and returns IntPtr.Zero if the hit test itself throws.
        /// </summary>
        internal IntPtr GetWindowUnderCursor(Point p)
        {
            try
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(GetWindowUnderCursor)} [Point: {p}]");

                IntPtr window = Native.WindowFromPoint(p);

                try
                {
                    // GetRoot follows the parent chain, so a point over a button or other child
                    // control resolves to the window that contains it.
                    return Native.GetAncestor(window, Native.GetAncestorFlags.GetRoot);
                }
                catch
                {

                }
                return window;
            }
            catch
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Rebuilds the snapshot on every call, then returns the first window in snapshot order
        /// that contains the point. Returns null when no window matches or when an exception
        /// occurs.
        /// </summary>
        internal WindowInfo_Mac GetWindowUnderCursor_Mac(Point point)
        {
            try
            {
                GetAllWindows_Mac();
                // Only windows in layers 0 and 8 count; windows in any other layer are passed over
                // even when they contain the point.
                return AllWindows.FirstOrDefault(x => x.Contains(point) && (x.Layer == 0 || x.Layer == 8));
            }
            catch (Exception ex)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.ERROR, $"{nameof(WindowController)}:{nameof(GetWindowUnderCursor_Mac)} [Exception, position({point}): {ex}]");
            }
            return null;
        }


        /// <summary>
        /// Asks the native side for the window at the point and reads three consecutive UTF-8
        /// string pointers: owner, title and "width|height|x|y". If nothing is found it returns an
        /// empty WindowInfo_Mac rather than null; null is returned only when an exception occurs.
        /// </summary>
        internal WindowInfo_Mac GetWindowUnderCursor_Mac2(Point p)
        {

            try
            {
                WindowInfo_Mac result = new WindowInfo_Mac();
                CGPoint pos = new CGPoint() { x = p.X, y = p.Y };

                IntPtr windowListPtr = Native_Mac.GetWindowAtPosition(pos);

                if (windowListPtr != IntPtr.Zero)
                {
                    List<string> windows = new List<string>();
                    IntPtr current = windowListPtr;
                    // Each step advances by one pointer size, 8 bytes in a 64-bit process, to
                    // reach the next string pointer in the native array.
                    for (int i = 0; i < 3;  i++)
                    {
                        IntPtr strPtr = Marshal.ReadIntPtr(current);
                        string str = Marshal.PtrToStringUTF8(strPtr);
                        // A null string pointer becomes an empty string, so the indexing below
                        // always has three entries.
                        if (str == null) str = string.Empty;
                        windows.Add(str);
                        current += Marshal.SizeOf(typeof(IntPtr));
                    }
                    // The strings are copied, so the native list is released before they are parsed.
                    Native_Mac.FreeWindowList(windowListPtr);

                    result.Owner = windows[0];
                    result.Title = windows[1];
                    if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(GetWindowUnderCursor_Mac)} [windows[2]({windows[2]})]");

                    // For example, "800|600|10|20" gives Width 800, Height 600, X 10 and Y 20.
                    // Empty pieces are dropped, so "800||600|10|20" parses the same way; any other
                    // piece count leaves size and position at their defaults.
                    string[] pos2 = windows[2].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (pos2.Count() == 4)
                    {
                        result.Width  = getInt(pos2[0]);
                        result.Height = getInt(pos2[1]);
                        result.X      = getInt(pos2[2]);
                        result.Y      = getInt(pos2[3]);
                    }

                    if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(GetWindowUnderCursor_Mac)} [Window found at position({p}): {result}]");
                }
                else
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(GetWindowUnderCursor_Mac)} [No window found at position({p})]");
                }
                return result;
            }
            catch (Exception ex)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.ERROR, $"{nameof(WindowController)}:{nameof(GetWindowUnderCursor_Mac)} [Exception, position({p}): {ex}]");
            }
            return null;
        }
        public Rect GetWindowRect(IntPtr windowHandle)
        {
            // The result of the native call is not checked, so the caller receives whatever the
            // call left in a rectangle that starts at all zeros.
            Rect rect = new Rect();
            Native.GetWindowRect(windowHandle, ref rect);
            return rect;
        }

        internal IntPtr FindWindow(string title)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(FindWindow)} [Title: " + title + "]");
            // A null class name makes the search match on the exact window title alone;
            // IntPtr.Zero comes back when no window has that title.
            IntPtr handle = Native.FindWindow(null, title);
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(FindWindow)} [result: {handle}]");
            return handle;
        }

        /// <summary>
        /// The exact match compares owner with Module, the executable module name, not with Owner.
        /// Only if that fails does it try the year-tolerant wildcard search over the snapshot just
        /// rebuilt.
        /// </summary>
        internal WindowInfo_Mac FindWindow_Mac(string owner, string title)
        {
            try
            {
                GetAllWindows_Mac();
                WindowInfo_Mac window = AllWindows.FirstOrDefault(x => x.Module == owner && x.Title == title && (x.Layer == 0 || x.Layer == 8));
                return window ?? FindWindow_Mac_Wildcard(owner, title);
            }
            catch (Exception ex)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.ERROR, $"{nameof(WindowController)}:{nameof(FindWindow_Mac)} [Exception for owner({owner}), title({title}): {ex}]");
            }
            return null;
        }


        internal WindowInfo_Mac FindWindow_Mac_Wildcard(string owner, string title)
        {
            try
            {
                // The search runs on text that is already escaped. Escaping leaves digits alone,
                // so year runs are still found.
                Regex yearExpr = new Regex(@"20\d{2}");
                // Every run of "20" plus two digits becomes 20\d{2}, anchored at both ends, so
                // "App 2023" also matches "App 2024"; other characters are escaped and match
                // literally.
                string ownerPattern = string.IsNullOrWhiteSpace(owner) ? string.Empty : "^" + yearExpr.Replace(Regex.Escape(owner), @"20\d{2}") + "$";
                // For example, title "Report 2023" escapes to "Report\ 2023" and becomes "^Report\
                // 20\d{2}$", which also matches "report 2024" because matching ignores case.
                string titlePattern = string.IsNullOrWhiteSpace(title) ? string.Empty : "^" + yearExpr.Replace(Regex.Escape(title), @"20\d{2}") + "$";

                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:FindWindow_Mac_WC [Regex patterns owner({ownerPattern}), title({titlePattern})]");

                // An empty owner pattern matches any string, so a blank owner only requires a
                // non-blank Module. A blank title skips the title test entirely.
                return AllWindows.FirstOrDefault( x => WildCardMatch(x.Module, ownerPattern) && (string.IsNullOrWhiteSpace(title) || WildCardMatch(x.Title, titlePattern)) && (x.Layer == 0 || x.Layer == 8));
            }
            catch (Exception ex)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.ERROR, $"{nameof(WindowController)}:FindWindow_Mac_WC [Exception for owner({owner}), title({title}): {ex}]");
            }
            return null;
        }


        public bool WildCardMatch(string value, string pattern, bool ignoreCase = true)
        {
            // A blank value never matches, even when the pattern is empty. As a result, windows
            // with no Module can never satisfy the owner test.
            if (string.IsNullOrWhiteSpace(value)) return false;
            if (ignoreCase) return Regex.IsMatch(value, pattern, RegexOptions.IgnoreCase);

            return Regex.IsMatch(value, pattern);
        }

        /// <summary>
        /// Works like GetWindowUnderCursor_Mac2 but looks the window up by owner and title: an
        /// empty WindowInfo_Mac comes back when none is found, and null only when an exception
        /// occurs.
        /// </summary>
        internal WindowInfo_Mac FindWindow_Mac2(string owner, string title)
        {
            try
            {
                WindowInfo_Mac result = new WindowInfo_Mac();
                IntPtr windowListPtr = Native_Mac.FindWindow(owner, title);

                if (windowListPtr != IntPtr.Zero)
                {
                    List<string> windows = new List<string>();
                    IntPtr current = windowListPtr;
                    for (int i = 0; i < 3;  i++)
                    {
                        IntPtr strPtr = Marshal.ReadIntPtr(current);
                        string str = Marshal.PtrToStringUTF8(strPtr);
                        if (str == null) str = string.Empty;
                        windows.Add(str);
                        current += Marshal.SizeOf(typeof(IntPtr));
                    }
                    // The strings are copied, so the native list is released before they are parsed.
                    Native_Mac.FreeWindowList(windowListPtr);

                    result.Owner = windows[0];
                    result.Title = windows[1];
                    string [] pos = windows[2].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (pos.Count() == 4)
                    {
                        result.Width = getInt(pos[0]);
                        result.Height = getInt(pos[1]);
                        result.X = getInt(pos[2]);
                        result.Y = getInt(pos[3]);
                    }

                    if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(FindWindow_Mac)} [Window found: {result}]");
                }
                else
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(FindWindow_Mac)} [No window found for owner({owner}), title({title})]");
                }
                return result;
            }
            catch (Exception ex)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.ERROR, $"{nameof(WindowController)}:{nameof(FindWindow_Mac)} [Exception for owner({owner}), title({title}): {ex}]");
            }
            return null;
        }

        /// <summary>
        /// Drives the native iterator: one GetFirstWindow, then GetNextWindow until it returns
        /// IntPtr.Zero. Each non-zero pointer is parsed and released by AddItem. If an exception
        /// occurs partway, AllWindows keeps the windows added before it.
        /// </summary>
        internal void GetAllWindows_Mac()
        {
            try
            {
                AllWindows = new List<WindowInfo_Mac>();

                IntPtr ptr = Native_Mac.GetFirstWindow();
                if (ptr != IntPtr.Zero)
                {
                    AddItem(ptr);
                }

                do
                {
                    ptr = Native_Mac.GetNextWindow();
                    if (ptr != IntPtr.Zero)
                    {
                        AddItem(ptr);
                    }
                }
                while (ptr != IntPtr.Zero);


                // Listing every window is done only at the most verbose logging level, because the
                // snapshot is rebuilt on every lookup.
                if (MyLogger.ShouldILogInsane)
                { 
                    foreach (WindowInfo_Mac w  in AllWindows) 
                    {
                        MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(GetAllWindows_Mac)} [{w}]");
                    }
                }
            }
            catch (Exception ex)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.ERROR, $"{nameof(WindowController)}:{nameof(GetAllWindows_Mac)} [Exception: {ex}]");
            }
        }

        /// <summary>
        /// Reads five strings: owner, title, process id, layer and "width|height|x|y". Any
        /// exception drops this window without a trace. Because FreeWindowList comes after the
        /// catch, the native record is released either way.
        /// </summary>
        private static void AddItem(IntPtr windowListPtr)
        {
            try
            {
                WindowInfo_Mac windowInfo = new WindowInfo_Mac();
                List<string> windows = new List<string>();
                IntPtr current = windowListPtr;
                for (int i = 0; i < 5;  i++)
                {
                    IntPtr strPtr = Marshal.ReadIntPtr(current);
                    string str = Marshal.PtrToStringUTF8(strPtr);
                    if (str == null) str = string.Empty;
                    windows.Add(str);
                    current += Marshal.SizeOf(typeof(IntPtr));

                }
                windowInfo.Owner = windows[0];
                windowInfo.Title = windows[1];
                windowInfo.Pid = getInt(windows[2]);

                // An unparsable id gives 0 and leaves Module unset. Any exception from the process
                // lookup, such as a process that has already exited, drops the window.
                if (windowInfo.Pid != 0)
                {
                    using Process p = Process.GetProcessById(windowInfo.Pid);
                    windowInfo.Module = p.MainModule.ModuleName;
                }
                windowInfo.Layer = getInt(windows[3]);

                string[] pos = windows[4].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (pos.Count() == 4)
                {
                    windowInfo.Width = getInt(pos[0]);
                    windowInfo.Height = getInt(pos[1]);
                    windowInfo.X = getInt(pos[2]);
                    windowInfo.Y = getInt(pos[3]);
                }

                AllWindows.Add(windowInfo);
            }
            catch (Exception)
            {
            }
            Native_Mac.FreeWindowList(windowListPtr);
        }

        /// <summary>
        /// Keeps only the text before the first '.' or ','. For example, "1440.0" gives 1440,
        /// "-3,5" gives -3, and a blank or non-numeric value gives 0.
        /// </summary>
        private static int getInt(string v)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(v)) return 0;

                string[] s = v.Split(".,".ToCharArray());
                if (int.TryParse(s[0], out int i))
                    return i;
            }
            catch { }
            return 0;
        }

        internal string GetWindowTitle(IntPtr windowHandle)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(BarRaider.SdTools.TracingLevel.DEBUG, $"{nameof(WindowController)}:{nameof(GetWindowTitle)} [ ]");
            StringBuilder title = new StringBuilder(256);
            IntPtr activeWindow = IntPtr.Zero;

            activeWindow = Native.GetForegroundWindow();
            // The buffer holds 256 characters including the terminator, so titles longer than 255
            // characters are cut off; an empty string comes back when the window has no title or
            // the call fails.
            if (Native.GetWindowText(windowHandle, title, 256) > 0)
                return title.ToString();

            return "";
        }

        /// <summary>
        /// Exceptions from GetProcessById, such as for a process that no longer runs, pass straight
        /// to the caller.
        /// </summary>
        internal Process GetWindowsProcess(IntPtr windowHandle)
        {
            int pId = this.GetWindowProcessID(windowHandle);
            return Process.GetProcessById(pId);
        }
        public int GetWindowProcessID(IntPtr hwnd)
        {
            // The process id comes from the out parameter; the thread id the call returns is
            // ignored.
            Native.GetWindowThreadProcessId(hwnd, out int pid);
            return pid;
        }
    }
}
