using SharpHook.Data;
using System;

namespace MouseMove.KeyboardController
{
    /// <summary>
    /// What a key text maps to: the key, and whether Shift goes with it. The press keeps it so that
    /// the release lets go of exactly what was pressed.
    /// </summary>
    internal class MapResult
    {
        // Keys of the US layout: each character of Unshifted and the one under it in Shifted share
        // the key at the same place in PunctuationKeys; ShiftedDigits holds Shift with 0 to 9.
        private static string Unshifted = "-=[]\\;',./`";
        private static string Shifted = "_+{}|:\"<>?~";
        private static string ShiftedDigits = ")!@#$%^&*(";
        private static KeyCode[] PunctuationKeys =
        {
            KeyCode.VcMinus, KeyCode.VcEquals, KeyCode.VcOpenBracket, KeyCode.VcCloseBracket, KeyCode.VcBackslash, KeyCode.VcSemicolon,
            KeyCode.VcQuote, KeyCode.VcComma, KeyCode.VcPeriod, KeyCode.VcSlash, KeyCode.VcBackQuote
        };

        public bool IsMapped { get; private set; }
        public KeyCode Key { get; private set; }
        /// <summary>
        /// True when Shift is pressed with the key.
        /// </summary>
        public bool Shift { get; private set; }

        /// <summary>
        /// A single character maps to its key, with Shift where the character needs it and withShift
        /// is set. A key name such as F5, Enter, Tab, Space, Left or Home maps to that key. Anything
        /// else maps to nothing.
        /// </summary>
        public static MapResult Map(string text, bool withShift)
        {
            MapResult result = new MapResult();
            if (string.IsNullOrEmpty(text)) return result;

            if (text.Length == 1)
            {
                char c = text[0];
                int index;
                if (char.IsAsciiLetterLower(c)) result.Set($"Vc{char.ToUpperInvariant(c)}", false);
                else if (char.IsAsciiLetterUpper(c)) result.Set($"Vc{c}", true);
                else if (char.IsAsciiDigit(c)) result.Set($"Vc{c}", false);
                else if (c == ' ') result.Set(nameof(KeyCode.VcSpace), false);
                else if ((index = Unshifted.IndexOf(c)) >= 0) result.Set(PunctuationKeys[index].ToString(), false);
                else if ((index = Shifted.IndexOf(c)) >= 0) result.Set(PunctuationKeys[index].ToString(), true);
                else if ((index = ShiftedDigits.IndexOf(c)) >= 0) result.Set($"Vc{index}", true);
            }
            else
            {
                result.Set($"Vc{text.Trim()}", false);
            }

            result.Shift = result.Shift && withShift;
            return result;
        }

        private void Set(string keyName, bool shift)
        {
            if (Enum.TryParse(keyName, true, out KeyCode key) && Enum.IsDefined(key))
            {
                IsMapped = true;
                Key = key;
                Shift = shift;
            }
        }
    }
}
