// Stand-in for the SharpHook input library's data types: the keys, buttons and pointer data it reports.
namespace SharpHook.Data
{
    public enum MouseButton
    {
        Left,
        Middle,
        Right
    }

    public struct MouseEventData
    {
        public short X;
        public short Y;
    }

    /// <summary>
    /// KeyCode values here number from 0 in the order listed, unlike SharpHook, which gives each
    /// key its libuiohook code.
    /// </summary>
    public enum KeyCode
    {
        VcA, VcB, VcC, VcD, VcE, VcF, VcG, VcH, VcI, VcJ, VcK, VcL, VcM,
        VcN, VcO, VcP, VcQ, VcR, VcS, VcT, VcU, VcV, VcW, VcX, VcY, VcZ,
        Vc0, Vc1, Vc2, Vc3, Vc4, Vc5, Vc6, Vc7, Vc8, Vc9,
        VcF1, VcF2, VcF3, VcF4, VcF5, VcF6, VcF7, VcF8, VcF9, VcF10, VcF11, VcF12,
        VcF13, VcF14, VcF15, VcF16, VcF17, VcF18, VcF19, VcF20, VcF21, VcF22, VcF23, VcF24,
        VcEnter, VcTab, VcSpace, VcEscape, VcBackspace, VcDelete, VcInsert,
        VcHome, VcEnd, VcPageUp, VcPageDown, VcLeft, VcRight, VcUp, VcDown,
        VcMinus, VcEquals, VcOpenBracket, VcCloseBracket, VcBackslash, VcSemicolon,
        VcQuote, VcComma, VcPeriod, VcSlash, VcBackQuote,
        VcLeftShift, VcLeftControl, VcLeftAlt, VcRightAlt, VcLeftMeta
    }
}

namespace SharpHook.Native
{
    public enum UioHookResult
    {
        Success,
        Failure
    }
}
