using BarRaider.SdTools;
using BarRaider.SdTools.Payloads;
using MouseMove.KeyboardController;
using Newtonsoft.Json.Linq;
using StreamDeckLogger;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace MouseMove
{
    /// <summary>
    /// Holds all dial state for one context; Dispose cancels every pending worker token and drops
    /// the custom settings object, so it must be called when the context goes away.
    /// </summary>
    internal class Dial_Common : IDisposable
    {
        private MouseController.Direction direction = MouseController.Direction.None;
        /// <summary>
        /// Set by the first tick of a gesture and cleared by that gesture's worker; while it is
        /// true, later ticks skip the start actions and the direction display and only add motion.
        /// </summary>
        private bool isRotating = false;
        /// <summary>
        /// Set by any rotation while the dial is held, so that Dial_Released treats the release as
        /// the end of a rotate gesture and not as a click.
        /// </summary>
        private bool isRotated = false;
        /// <summary>
        /// True while MoveBackHandler animates the cursor back; a mouse-move gesture that starts
        /// during the animation keeps the earlier MouseStartPosition instead of capturing the
        /// half-returned cursor.
        /// </summary>
        private bool isReturning = false;
        /// <summary>
        /// Cleared on release; PressHandler reads it after its timer so that a dial already let go
        /// does not trigger a long-press save.
        /// </summary>
        private bool isPressed = false;
        /// <summary>
        /// Limits the "RE" while-pressed function to one run per press, however many ticks arrive;
        /// Dial_Released clears it.
        /// </summary>
        private bool isReset = false;

        /// <summary>
        /// Filled by PrepareItems with five entries; entry 1 also stores the selection index read
        /// by SelectedItem, and entries 1 to 4 map onto the touch-strip regions.
        /// </summary>
        public List<Item> Items;
        private readonly int SetLocationPressTime = 700;

        private SDConnection connection;

        /// <summary>
        /// Starting pixel size of one return-animation step; MoveBackHandler doubles a copy of it
        /// until each step's delay reaches 1 ms.
        /// </summary>
        const short stepSize = 1;
        /// <summary>
        /// Multiplied by ReturnAnimationTime to cap the number of return-animation steps, e.g. 100
        /// gives at most 400 steps.
        /// </summary>
        const short returnStepSize = 4;

        /// <summary>
        /// Raw settings object; SaveSettings serializes it again with JObject.FromObject when a
        /// toggle or a saved position must be persisted.
        /// </summary>
        private object Settings;
        /// <summary>
        /// Action orders used while the dial is held; PerformStartActions only acts on the letters
        /// it has cases for, so each X is skipped, "BXXXX" only presses the while-pressed mouse
        /// buttons, and in "MBXXX" the M is skipped as well.
        /// </summary>
        private string DefaultWPMouseActions = "BXXXX";
        private string DefaultWPWheelActions = "MBXXX";
        private string DefaultWPKeyActions = "BXXXX";

        /// <summary>
        /// Taken by DialRotate while it cancels the move and press workers, and by MoveHandler for
        /// its whole end phase, so a new tick cannot be handled in the middle of the end actions.
        /// </summary>
        private object ThreadLock = new object();
        /// <summary>
        /// Auto-reset event that Dial_Released sets after a pressed rotation; MoveHandler waits on
        /// it next to its token, so letting go of the dial ends the gesture without waiting the
        /// full idle delay.
        /// </summary>
        AutoResetEvent MoveContinue = new AutoResetEvent(false);
        /// <summary>
        /// Each worker has its own token source and thread: the next tick, a new alert or Dispose
        /// cancels the source, and the thread checks the token after its timed wait.
        /// </summary>
        private CancellationTokenSource MoveThreadToken = null;
        private Thread MoveThread = null;
        private CancellationTokenSource WheelThreadToken = null;
        private Thread WheelThread = null;
        private CancellationTokenSource KeystrokeThreadToken = null;
        private Thread KeystrokeThread = null;

        /// <summary>
        /// Cursor position captured when a gesture starts; it is the target for return-on-release,
        /// the return animation and "ALOC" snaps, and an empty point (0,0) means nothing has been
        /// captured yet.
        /// </summary>
        private Point MouseStartPosition = new Point();
        /// <summary>
        /// Stamped when a pressed rotation is released; DialRotate drops ticks that arrive within
        /// 150 ms after it.
        /// </summary>
        private DateTime PressReleaseTime = DateTime.MinValue;

        /// <summary>
        /// Direction of the arrow now shown, with null meaning no arrow; a gesture only sends new
        /// feedback when its first tick points the other way.
        /// </summary>
        private bool? lastDirectionWasForward = null;
        /// <summary>
        /// Chooses the multi-item touch layouts and the M_ image set instead of the single-item S_
        /// set.
        /// </summary>
        private bool isMulti = false;
        private bool ModifiersArePressed = false;
        private bool MouseButtonsArePressed = false;
        private bool KeyIsPressed = false;
        /// <summary>
        /// Each key source keeps the result returned by its PressKey call and hands it back to
        /// ReleaseKey, so every release matches its own press.
        /// </summary>
        private KeyboardController.MapResult mr_key;
        private KeyboardController.MapResult mr_cw;
        private KeyboardController.MapResult mr_ccw;
        private KeyboardController.MapResult mr_p;
        private KeyboardController.MapResult mr_s;
        /// <summary>
        /// Records whether the running gesture came from a pressed rotation, because the worker
        /// threads no longer have the payload when they pick the action order and the return rule.
        /// </summary>
        private bool Move_isWP = false;

        /// <summary>
        /// Shared feedback values: "enabled: false" turns a layout element off, and "enabled: true"
        /// without a value turns one on, as used for the dimming overlay and alert background.
        /// </summary>
        private static JObject DisabledJson = JObject.Parse("{ enabled: false }");
        private static JObject EnabledJson = JObject.Parse("{ enabled: true }");
        /// <summary>
        /// Press timer started on every press; if it is still alive at release, the press counts as
        /// short.
        /// </summary>
        Thread PressThread = null;
        CancellationTokenSource PressThreadToken = null;
        /// <summary>
        /// Clears the current alert from the display once 1500 ms have passed, unless a newer alert
        /// cancels it.
        /// </summary>
        Thread AlertThread = null;
        CancellationTokenSource AlertThreadToken = null;

        /// <summary>
        /// Touch regions in strip coordinates for four items in a two-by-two grid;
        /// Rectangle.Contains excludes the right and bottom edges, so (0,0,99,46) covers x 0 to 98
        /// and y 0 to 45.
        /// </summary>
        private List<Rectangle> Layout4 = new List<Rectangle>
        {
            new Rectangle(0,0,99,46),
            new Rectangle(100,0,100,46),
            new Rectangle(0,50,99,50),
            new Rectangle(100,50,100,50)
        };
        /// <summary>
        /// Three equal columns across the strip, used when item 3 is the highest active item.
        /// </summary>
        private List<Rectangle> Layout3 = new List<Rectangle>
        {
            new Rectangle(0,0,66,100),
            new Rectangle(67,0,67,100),
            new Rectangle(134,0,67,100)
        };
        /// <summary>
        /// Left and right halves, used when item 2 is the highest active item.
        /// </summary>
        private List<Rectangle> Layout2 = new List<Rectangle>
        {
            new Rectangle(0,0,99,100),
            new Rectangle(100,0,99,100)
        };
        private List<Rectangle> Layout1 = new List<Rectangle>
        {
            new Rectangle(0,0,200,100),
        };

        /// <summary>
        /// Raised when the strip image must be redrawn: on a selection change and whenever the
        /// custom settings file changes.
        /// </summary>
        public delegate void UpdateStrip();
        internal UpdateStrip UpdateStripEvent;

        /// <summary>
        /// Raised when the property inspector must refresh, e.g. after a new snap message or a
        /// saved position.
        /// </summary>
        public delegate void UpdateEditor();
        internal UpdateEditor UpdateEditorEvent;

        /// <summary>
        /// When set by HandleCustomFile, supplies direction image paths that override the bundled
        /// images.
        /// </summary>
        public FileController.CustomSettings customSettings = null;

        /// <summary>
        /// The connection must be assigned before PrepareItems, because every Item is built with
        /// connection.ContextId; isMulti is set afterwards, since PrepareItems does not read it.
        /// </summary>
        public Dial_Common(object settings, SDConnection _con, UpdateEditor _uEditor, UpdateStrip _uStrip, bool isMulti)
        {
            connection = _con;
            Settings = settings;
            UpdateStripEvent += _uStrip;
            UpdateEditorEvent += _uEditor;
            PrepareItems(settings);
            this.isMulti = isMulti;
        }

        /// <summary>
        /// The selection index lives in Items[1].SelectedItem, so with a stored index of 3 both the
        /// getter and the setter work on Items[3].
        /// </summary>
        public Item SelectedItem { 
            get => Items[Items[1].SelectedItem];
            set => Items[Items[1].SelectedItem] = value;
        }

        public void PrepareItems(object settings)
        {
            // Replaces the whole list, so any earlier items are dropped and rebuilt from the given
            // settings.
            Items = new List<Item>();

            // Index 0 is built too, so Items[1] to Items[4] line up with the item numbers that the
            // touch lookup returns.
            for (int i = 0; i < 5; i++)
            {
                Items.Add(new Item(i, settings, connection.ContextId));
            }

            // A stored selection of 0 is changed to 1, since the touch lookup only produces 1 to 4
            // and item 0 has no strip region.
            if (SelectedItem.SelectedItem == 0) { SelectedItem.SelectedItem = 1; }
        }

        /* ------------------------------------------------------------------------------------------------------------------- */

        public void ShowDirection(MouseController.Direction direction)
        {
            try
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ShowDirection [{connection.ContextId} Showing direction {Enum.GetName<MouseController.Direction>(direction)}]");

                Dictionary<string, object> dict = new Dictionary<string, object>();

                // None clears both the arrow image and the dimming overlay; any other direction
                // shows its image and turns the dimming on.
                if (direction == MouseController.Direction.None)
                {
                    dict.Add("direction", DisabledJson);
                    dict.Add("dimming", DisabledJson);
                }
                else
                {
                    dict.Add("direction", GetImageJson(GetDirectionImage(direction)));
                    dict.Add("dimming", EnabledJson);
                }

                // Builds one compact log line: each JSON value shorter than 100 characters is
                // written in full, and a longer one is cut to its first 50 characters followed by
                // "...}".
                if (MyLogger.ShouldILog)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<string, object> kvp in dict)
                    {
                        sb.Append(kvp.Key).AppendFormat($":");
                        if (kvp.Value == null) sb.Append("null");
                        else
                        {
                            if (kvp.Value is string stringValue) sb.Append(stringValue);
                            else if (kvp.Value is Newtonsoft.Json.Linq.JObject jobject)
                            {
                                string jsonString = jobject.ToString(Newtonsoft.Json.Formatting.None);
                                if (jsonString.Length < 100 ) sb.Append(jsonString);
                                else sb.Append(jsonString.Substring(0, 50)).Append("...}");
                            }

                            else sb.Append(kvp.Value.ToString());
                        }
                        sb.Append(", ");
                    }
                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ShowDirection [{connection.ContextId} final result = (Json:{sb.ToString()})");
                }

                // The returned task is not awaited, so the method returns before the feedback has
                // been sent.
                connection.SetFeedbackAsync(dict);
            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:ShowDirection [{connection.ContextId} Exception: {e}]");
            }
        }

        /// <summary>
        /// Embeds the path in a single-quoted JSON literal after turning backslashes into forward
        /// slashes, e.g. "Images\Up.png" becomes "Images/Up.png".
        /// </summary>
        private JObject GetImageJson(string path)
        {
            return JObject.Parse("{ enabled: true, value: '" + path.Replace("\\", "/") + "'}");
        }

        /// <summary>
        /// Same JSON shape as GetImageJson but without changing slashes; ShowAlert uses it for the
        /// alert icon path and the alert text.
        /// </summary>
        private JObject GetJson(string val)
        {
            return JObject.Parse("{ enabled: true, value: '" + val + "'}");
        }

        /// <summary>
        /// Multi-item dials read the M_ paths and single-item dials the S_ paths; a missing custom
        /// settings object or a null entry falls back to the bundled image, and None yields an
        /// empty string.
        /// </summary>
        public string GetDirectionImage(MouseController.Direction direction)
        {
            if (isMulti)
            {
                switch (direction)
                {
                    case MouseController.Direction.Left:
                        return customSettings?.M_DirectionLeft ?? "Images/Left.png";

                    case MouseController.Direction.Right:
                        return customSettings?.M_DirectionRight ?? "Images/Right.png";

                    case MouseController.Direction.Down:
                        return customSettings?.M_DirectionDown ?? "Images/Down.png";

                    case MouseController.Direction.Up:
                        return customSettings?.M_DirectionUp ?? "Images/Up.png";

                    default:
                        return String.Empty;
                }
            }
            switch (direction)
            {
                case MouseController.Direction.Left:
                    return customSettings?.S_DirectionLeft ?? "Images/Left.png";

                case MouseController.Direction.Right:
                    return customSettings?.S_DirectionRight ?? "Images/Right.png";

                case MouseController.Direction.Down:
                    return customSettings?.S_DirectionDown ?? "Images/Down.png";

                case MouseController.Direction.Up:
                    return customSettings?.S_DirectionUp ?? "Images/Up.png";

                default:
                    return String.Empty;
            }
        }

        /* ------------------------------------------------------------------------------------------------------------------- */

        public void DialRotate(DialRotatePayload payload)
        {
            // Ignore rotations right after presses
            if (PressReleaseTime.AddMilliseconds(150) > DateTime.Now)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate [{LogMsg()} Dial rotation too close to press release, ignoring]");
                return;
            }

            // Cancelling the move token also stops a running return animation, because MoveHandler
            // reuses the same token field for MoveBackHandler; cancelling the press token keeps a
            // turn with the dial held from counting as a long press.
            lock (ThreadLock)
            {
                MoveThreadToken?.Cancel();
                PressThreadToken?.Cancel();
            }

            // A rotation with the dial held uses the item's while-pressed function, and a free
            // rotation uses its main function.
            if (payload.IsDialPressed) DialRotate_WhilePressed(payload);
            else DialRotate_NotPressed(payload);
        }

        private void DialRotate_NotPressed(DialRotatePayload payload)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate_NotPressed [{LogMsg()} isRotating={isRotating}, isReturning={isReturning}]");

            // If several function flags are set, wheel is chosen over keystroke, and mouse move is
            // the fallback when neither of those two is set.
            if (SelectedItem.Function_Wheel) { DialRotate_Wheel(payload, false); }
            else if (SelectedItem.Function_Keystroke) { DialRotate_Keystroke(payload, false); }
            else { DialRotate_MouseMove(payload, false); }

            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate_NotPressed [{LogMsg()} finished]");
        }

        /// <summary>
        /// Unlike the wheel and keystroke paths, this method does not cancel its own worker,
        /// because DialRotate has already cancelled MoveThreadToken under ThreadLock.
        /// </summary>
        private void DialRotate_MouseMove(DialRotatePayload payload, bool isWP)
        {
            bool shouldContinue = true;

            if (isRotating == false)
            {
                isRotating = true;
                // Drops a release signal left over from an earlier gesture.
                MoveContinue.Reset();

                bool isForward = payload.Ticks > 0;
                // A forward turn (positive ticks) shows Down in up/down mode and Right otherwise;
                // the arrow is only resent when the direction differs from the one shown.
                if (isForward != lastDirectionWasForward)
                {
                    if (SelectedItem.MouseMoveUpDown) ShowDirection(isForward ? MouseController.Direction.Down : MouseController.Direction.Up);
                    else ShowDirection(isForward ? MouseController.Direction.Right : MouseController.Direction.Left);

                    lastDirectionWasForward = isForward;
                }

                // During a return animation the previous start point is kept, so the next return
                // still goes to where the first gesture began.
                if (!isReturning) MouseStartPosition = MouseController.Instance.GetMousePosition();

                // A false result, from a failed "S" snap, skips the motion and the worker for this
                // tick.
                shouldContinue = PerformStartActions(isWP ? DefaultWPMouseActions : SelectedItem.Active_ActionOrder, isWP);
            }

            // Cleared on every tick; the animation it refers to was already cancelled in
            // DialRotate.
            isReturning = false;

            if (shouldContinue)
            {
                if (isWP)
                {
                    // Pixels per event are Ticks × max(RepeatSpeed, 10) / 10, with integer
                    // division, so speeds under 10 act as 10; e.g. Ticks 3 and speed 25 give 75 /
                    // 10 = 7. Dynamic speed uses Ticks × |Ticks| instead, e.g. -3 gives -9,
                    // keeping the sign while growing with the square.
                    short movement = (short)(payload.Ticks * System.Math.Max(SelectedItem.RepeatSpeed_WP, 10) / 10);
                    if (SelectedItem.SpeedDynamic_WP) movement = (short)(payload.Ticks * System.Math.Abs(payload.Ticks));
                    // Left/right mode moves on X only; up/down mode passes the amount negated on
                    // Y.
                    if (SelectedItem.MouseMoveLeftRight_WP) MouseController.Instance.MoveMouse(movement, 0);
                    else if (SelectedItem.MouseMoveUpDown_WP) MouseController.Instance.MoveMouse(0, (short)(-movement));
                }
                else
                {
                    // Same speed rule as the while-pressed branch, read from the item's normal
                    // RepeatSpeed, SpeedDynamic and direction flags.
                    short movement = (short)(payload.Ticks * System.Math.Max(SelectedItem.RepeatSpeed, 10) / 10);
                    if (SelectedItem.SpeedDynamic) movement = (short)(payload.Ticks * System.Math.Abs(payload.Ticks));
                    if (SelectedItem.MouseMoveLeftRight) MouseController.Instance.MoveMouse(movement, 0);
                    else if (SelectedItem.MouseMoveUpDown) MouseController.Instance.MoveMouse(0, (short)(-movement));
                }

                // A fresh worker is started on every tick; earlier ones were cancelled, so only
                // the newest one runs the end actions once the dial goes idle.
                Move_isWP = isWP;
                MoveThreadToken = new CancellationTokenSource();
                MoveThread = new Thread(MoveHandler);
                MoveThread.Start(MoveThreadToken.Token);
            }
        }

        /// <summary>
        /// Walks the action order left to right and runs one step per known letter (D, B, K, S, W),
        /// skipping any other character. It returns false only when an enabled "S" snap fails, and
        /// then stops at once: with "SBK" and a failed snap, no buttons or keys are pressed.
        /// </summary>
        private bool PerformStartActions(string actions, bool isWP)
        {
            // These flags are reset at the start of each gesture and then set by the steps that
            // leave something held.
            ModifiersArePressed = false;
            MouseButtonsArePressed = false;
            KeyIsPressed = false;

            // An empty order means there are no start steps, but the motion still goes ahead.
            if (string.IsNullOrWhiteSpace(actions)) return true;

            bool shouldContinue = true;

            for (int i = 0; i < actions.Length; i++)
            {
                switch (actions[i].ToString())
                {
                    case "D":
                        PressDoubleLeftMouseButton();
                        break;

                    // Without hold, and outside pressed mode, the buttons and modifiers are
                    // clicked and let go right here; otherwise they stay down until
                    // PerformEndActions releases them.
                    case "B":
                        PressModifiers_Mouse();
                        PressMouseButtons(isWP);
                        if (SelectedItem.MouseButton_Hold == false && isWP == false)
                        {
                            // checkHold false forces this release, since ReleaseMouseButtons would
                            // otherwise skip it in mouse-move mode with hold off.
                            ReleaseMouseButtons(isWP, false);
                            ReleaseModifiers_Mouse();
                        }
                        else MouseButtonsArePressed = true;
                        break;

                    case "K":
                        PressModifiers_Key();
                        PressKeyboardKey(isWP);
                        if (SelectedItem.KeyboardKey_Hold == false) { ReleaseKeyboardKey(isWP); ReleaseModifiers_Key(); }
                        else { KeyIsPressed = true; }
                        break;

                    // On success with ReturnMouse set to "Snap", the snapped point becomes the
                    // start point, so a later return goes back to the snap location instead of the
                    // cursor's earlier position.
                    case "S":
                        if (SelectedItem.SnapToLocation)
                        {
                            if (SnapToLocation(out Alert alert))
                            {
                                if (isReturning == false && SelectedItem.Selected_ReturnMouse == "Snap") MouseStartPosition = MouseController.Instance.GetMousePosition();
                            }
                            else
                            {
                                shouldContinue = false;
                            }

                            if (alert != null) ShowAlert(alert);
                            // A snap that leaves a message behind (failure text) asks the editor
                            // to refresh so the user can see it.
                            if (string.IsNullOrWhiteSpace(SelectedItem.SnapMessage_P) == false) UpdateEditorEvent?.Invoke();
                            if (shouldContinue == false) return false;
                        }
                        break;

                    // Inserts a 10 ms pause between the steps around it.
                    case "W":
                        if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PerformStartActions [{LogMsg()} waiting 10 ms]");
                        Thread.Sleep(10);
                        break;
                }
            }

            return shouldContinue;
        }

        /// <summary>
        /// Walks the same order right to left so that releases happen in the reverse order of the
        /// presses, e.g. "BK" releases the key first and then the buttons; only B and K have end
        /// steps.
        /// </summary>
        private void PerformEndActions(string actions, bool isWP)
        {
            if (string.IsNullOrWhiteSpace(actions)) return;

            for (int i = actions.Length - 1; i >= 0; i--)
            {
                switch (actions[i].ToString())
                {
                    case "B":
                        // The non-short-circuit | evaluates both sides but gives the same result
                        // as ||: buttons are released when they were held, and pressed mode always
                        // holds them from the start actions.
                        if (SelectedItem.MouseButton_Hold == true | isWP == true)
                        {
                            ReleaseMouseButtons(isWP);
                            ReleaseModifiers_Mouse();
                        }
                        break;

                    case "K":
                        if (SelectedItem.KeyboardKey_Hold == true)
                        {
                            ReleaseKeyboardKey(isWP);
                            ReleaseModifiers_Key();
                        }
                        break;
                }
            }

        }

        /// <summary>
        /// Each of these wrappers hands the selected item's eight modifier flags for one source
        /// (CW, CCW, Key, Mouse, P, S) to the shared press or release routine; the first argument
        /// only labels the log line.
        /// </summary>
        private void ReleaseModifiers_CW()
        {
            ReleaseModifiers("CW",
                SelectedItem.Modifier_Win_Shift_CW, SelectedItem.Modifier_Win_Ctrl_CW, SelectedItem.Modifier_Win_Alt_CW, SelectedItem.Modifier_Win_AltGr_CW,
                SelectedItem.Modifier_Mac_Shift_CW, SelectedItem.Modifier_Mac_Ctrl_CW, SelectedItem.Modifier_Mac_Opt_CW, SelectedItem.Modifier_Mac_Cmd_CW);
        }

        private void PressModifiers_CW()
        {
            PressModifiers("CW",
                SelectedItem.Modifier_Win_Shift_CW, SelectedItem.Modifier_Win_Ctrl_CW, SelectedItem.Modifier_Win_Alt_CW, SelectedItem.Modifier_Win_AltGr_CW,
                SelectedItem.Modifier_Mac_Shift_CW, SelectedItem.Modifier_Mac_Ctrl_CW, SelectedItem.Modifier_Mac_Opt_CW, SelectedItem.Modifier_Mac_Cmd_CW);
        }

        private void ReleaseModifiers_CCW()
        {
            ReleaseModifiers("CCW",
                SelectedItem.Modifier_Win_Shift_CCW, SelectedItem.Modifier_Win_Ctrl_CCW, SelectedItem.Modifier_Win_Alt_CCW, SelectedItem.Modifier_Win_AltGr_CCW,
                SelectedItem.Modifier_Mac_Shift_CCW, SelectedItem.Modifier_Mac_Ctrl_CCW, SelectedItem.Modifier_Mac_Opt_CCW, SelectedItem.Modifier_Mac_Cmd_CCW);
        }

        private void PressModifiers_CCW()
        {
            PressModifiers("CCW",
                SelectedItem.Modifier_Win_Shift_CCW, SelectedItem.Modifier_Win_Ctrl_CCW, SelectedItem.Modifier_Win_Alt_CCW, SelectedItem.Modifier_Win_AltGr_CCW,
                SelectedItem.Modifier_Mac_Shift_CCW, SelectedItem.Modifier_Mac_Ctrl_CCW, SelectedItem.Modifier_Mac_Opt_CCW, SelectedItem.Modifier_Mac_Cmd_CCW);
        }

        private void ReleaseModifiers_Key()
        {
            ReleaseModifiers("Key",
                SelectedItem.Modifier_Win_Shift_Key, SelectedItem.Modifier_Win_Ctrl_Key, SelectedItem.Modifier_Win_Alt_Key, SelectedItem.Modifier_Win_AltGr_Key,
                SelectedItem.Modifier_Mac_Shift_Key, SelectedItem.Modifier_Mac_Ctrl_Key, SelectedItem.Modifier_Mac_Opt_Key, SelectedItem.Modifier_Mac_Cmd_Key);
        }

        private void PressModifiers_Key()
        {
            PressModifiers("Key"
                , SelectedItem.Modifier_Win_Shift_Key, SelectedItem.Modifier_Win_Ctrl_Key, SelectedItem.Modifier_Win_Alt_Key, SelectedItem.Modifier_Win_AltGr_Key
                , SelectedItem.Modifier_Mac_Shift_Key, SelectedItem.Modifier_Mac_Ctrl_Key, SelectedItem.Modifier_Mac_Opt_Key, SelectedItem.Modifier_Mac_Cmd_Key);
        }

        private void ReleaseModifiers_Mouse()
        {
            ReleaseModifiers("Mouse",
                SelectedItem.Modifier_Win_Shift_Mouse, SelectedItem.Modifier_Win_Ctrl_Mouse, SelectedItem.Modifier_Win_Alt_Mouse, SelectedItem.Modifier_Win_AltGr_Mouse,
                SelectedItem.Modifier_Mac_Shift_Mouse, SelectedItem.Modifier_Mac_Ctrl_Mouse, SelectedItem.Modifier_Mac_Opt_Mouse, SelectedItem.Modifier_Mac_Cmd_Mouse);
        }

        private void PressModifiers_Mouse()
        {
            PressModifiers("Mouse",
                SelectedItem.Modifier_Win_Shift_Mouse, SelectedItem.Modifier_Win_Ctrl_Mouse, SelectedItem.Modifier_Win_Alt_Mouse, SelectedItem.Modifier_Win_AltGr_Mouse,
                SelectedItem.Modifier_Mac_Shift_Mouse, SelectedItem.Modifier_Mac_Ctrl_Mouse, SelectedItem.Modifier_Mac_Opt_Mouse, SelectedItem.Modifier_Mac_Cmd_Mouse);
        }

        /// <summary>
        /// The P modifier set is used by short dial presses in Dial_Released, and the S set by
        /// touch taps in TouchPress.
        /// </summary>
        private void PressModifiers_P()
        {
            PressModifiers("P"
                , SelectedItem.Modifier_Win_Shift_P, SelectedItem.Modifier_Win_Ctrl_P, SelectedItem.Modifier_Win_Alt_P, SelectedItem.Modifier_Win_AltGr_P
                , SelectedItem.Modifier_Mac_Shift_P, SelectedItem.Modifier_Mac_Ctrl_P, SelectedItem.Modifier_Mac_Opt_P, SelectedItem.Modifier_Mac_Cmd_P);
        }
        private void ReleaseModifiers_P()
        {
            ReleaseModifiers("P"
                , SelectedItem.Modifier_Win_Shift_P, SelectedItem.Modifier_Win_Ctrl_P, SelectedItem.Modifier_Win_Alt_P, SelectedItem.Modifier_Win_AltGr_P
                , SelectedItem.Modifier_Mac_Shift_P, SelectedItem.Modifier_Mac_Ctrl_P, SelectedItem.Modifier_Mac_Opt_P, SelectedItem.Modifier_Mac_Cmd_P);
        }

        private void PressModifiers_S()
        {
            PressModifiers("S"
                , SelectedItem.Modifier_Win_Shift_S, SelectedItem.Modifier_Win_Ctrl_S, SelectedItem.Modifier_Win_Alt_S, SelectedItem.Modifier_Win_AltGr_S
                , SelectedItem.Modifier_Mac_Shift_S, SelectedItem.Modifier_Mac_Ctrl_S, SelectedItem.Modifier_Mac_Opt_S, SelectedItem.Modifier_Mac_Cmd_S);
        }

        private void ReleaseModifiers_S()
        {
            ReleaseModifiers("S"
                , SelectedItem.Modifier_Win_Shift_S, SelectedItem.Modifier_Win_Ctrl_S, SelectedItem.Modifier_Win_Alt_S, SelectedItem.Modifier_Win_AltGr_S
                , SelectedItem.Modifier_Mac_Shift_S, SelectedItem.Modifier_Mac_Ctrl_S, SelectedItem.Modifier_Mac_Opt_S, SelectedItem.Modifier_Mac_Cmd_S);
        }

        /// <summary>
        /// Releases right, middle, then left, the reverse of the order used by PressMouseButtons_S.
        /// </summary>
        private void ReleaseMouseButtons_S()
        {
            ReleaseRightMouseButton(SelectedItem.MouseButtonRight_S);
            ReleaseMiddleMouseButton(SelectedItem.MouseButtonMiddle_S);
            ReleaseLeftMouseButton(SelectedItem.MouseButtonLeft_S);
        }

        private void PressMouseButtons_S()
        {
            PressLeftMouseButton(SelectedItem.MouseButtonLeft_S);
            PressMiddleMouseButton(SelectedItem.MouseButtonMiddle_S);
            PressRightMouseButton(SelectedItem.MouseButtonRight_S);
        }

        private void ReleaseMouseButtons_P()
        {
            ReleaseRightMouseButton(SelectedItem.MouseButtonRight_P);
            ReleaseMiddleMouseButton(SelectedItem.MouseButtonMiddle_P);
            ReleaseLeftMouseButton(SelectedItem.MouseButtonLeft_P);
        }

        private void PressMouseButtons_P()
        {
            PressLeftMouseButton(SelectedItem.MouseButtonLeft_P);
            PressMiddleMouseButton(SelectedItem.MouseButtonMiddle_P);
            PressRightMouseButton(SelectedItem.MouseButtonRight_P);
        }

        /// <summary>
        /// Unconditional left double click with 5 ms gaps, used by a touch "LOC" tap; unlike
        /// PressDoubleLeftMouseButton it checks no item flag and skips the per-button wrappers.
        /// </summary>
        private void PressDoubleLeftMouseButton_S()
        {
            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressDblLeftButton [{LogMsg()} double-pressing left mouse button ]");
            MouseController.Instance.PressMouseButton(MouseController.MouseButton.Left);
            Thread.Sleep(5);
            MouseController.Instance.ReleaseMouseButton(MouseController.MouseButton.Left);
            Thread.Sleep(5);
            MouseController.Instance.PressMouseButton(MouseController.MouseButton.Left);
            Thread.Sleep(5);
            MouseController.Instance.ReleaseMouseButton(MouseController.MouseButton.Left);
            Thread.Sleep(5);
        }

        /// <summary>
        /// The previous idle worker is cancelled first, so it cannot run the end actions between
        /// two ticks of the same gesture.
        /// </summary>
        private void DialRotate_Keystroke(DialRotatePayload payload, bool isWP)
        {
            KeystrokeThreadToken?.Cancel();

            bool shouldContinue = true;

            if (isRotating == false)
            {
                // The start point is captured at every gesture start, without the isReturning
                // check used by mouse move.
                MouseStartPosition = MouseController.Instance.GetMousePosition();

                isRotating = true;

                bool isForward = payload.Ticks > 0;
                if (isForward != lastDirectionWasForward)
                {
                    // Keystroke mode shows Right for forward and Left for backward, whatever the
                    // movement axis setting is.
                    ShowDirection(isForward ? MouseController.Direction.Right : MouseController.Direction.Left);
                    lastDirectionWasForward = isForward;
                }

                shouldContinue = PerformStartActions(isWP ? DefaultWPKeyActions : SelectedItem.Active_ActionOrder, isWP);
            }

            if (shouldContinue)
            {
                short size = 0;

                // The repeat count is |Ticks × rate / 10| with a fixed speed and Ticks² with a
                // dynamic speed; e.g. Ticks -2 and rate 15 give |-30 / 10| = 3, or 4 when dynamic.
                bool isFixed = isWP ? SelectedItem.SpeedFixed_WP : SelectedItem.SpeedFixed;
                int steprate = isWP ? SelectedItem.RepeatSpeed_WP : SelectedItem.RepeatSpeed;

                if (Tools.IsWindows)
                {
                    size = isFixed ? (short)Math.Abs(payload.Ticks * steprate / 10) : (short)Math.Abs(payload.Ticks * payload.Ticks);
                }
                else
                {
                    size = isFixed ? (short)Math.Abs(payload.Ticks * steprate / 10) : (short)Math.Abs(payload.Ticks * payload.Ticks);
                }

                // At least one key is sent per event: Ticks 1 with rate 5 gives 5 / 10 = 0, which
                // becomes 1.
                size = Math.Max(size, (short)1);

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate_Keystroke [{LogMsg()} Ticks={payload.Ticks}, size={size}]");

                // Each repetition is a full press and release with its modifiers around it; the
                // sign of Ticks picks the clockwise or the counterclockwise key.
                for (int i = 0; i < Math.Abs(size); i++)
                {
                    if (payload.Ticks > 0)
                    {
                        if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate_Keystroke [{LogMsg()} Sending clockwise code '{SelectedItem.KeyboardKey_cw}' ]");
                        PressModifiers_CW();
                        PressKeyboardKey_cw(isWP);
                        ReleaseKeyboardKey_cw(isWP);
                        ReleaseModifiers_CW();
                    }
                    else
                    {
                        if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate_Keystroke [{LogMsg()} Sending counterclockwise code '{SelectedItem.KeyboardKey_ccw}' ]");
                        PressModifiers_CCW();
                        PressKeyboardKey_ccw(isWP);
                        ReleaseKeyboardKey_ccw(isWP);
                        ReleaseModifiers_CCW();
                    }
                }

                Move_isWP = isWP;
                KeystrokeThreadToken = new CancellationTokenSource();
                KeystrokeThread = new Thread(KeystrokeHandler);
                KeystrokeThread.Start(KeystrokeThreadToken.Token);
            }
        }

        /// <summary>
        /// Waits up to IdleDelay ms for cancellation; any tick in that time cancels it, so the end
        /// actions run only after a quiet period, e.g. 500 ms with no turning.
        /// </summary>
        private void KeystrokeHandler(object token)
        {
            try
            {
                CancellationToken cancelToken = (CancellationToken)token;

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:KeystrokeHandler [{connection.ContextId} started]");

                WaitHandle.WaitAny(new WaitHandle[] { cancelToken.WaitHandle }, TimeSpan.FromMilliseconds(SelectedItem.IdleDelay));
                if (cancelToken.IsCancellationRequested)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:KeystrokeHandler [{connection.ContextId} cancelled]");
                    return;
                }

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:KeystrokeHandler [{connection.ContextId} performing end actions]");
                // Ends the gesture: releases held keys and buttons, hides the arrow and clears
                // lastDirectionWasForward so that the next gesture draws its arrow again.
                PerformEndActions(Move_isWP ? DefaultWPKeyActions : SelectedItem.Active_ActionOrder, Move_isWP);
                ShowDirection(MouseController.Direction.None);
                lastDirectionWasForward = null;

                // This path uses MouseReturnOnRelease, not the Selected_ReturnMouse modes used by
                // mouse move.
                if (Move_isWP == false && SelectedItem.MouseReturnOnRelease == true)
                {
                    MouseController.Instance.MoveMouseToPosition(MouseStartPosition);
                }

                // Cleared last, so a tick arriving during the end steps still counts as part of
                // the ending gesture.
                isRotating = false;

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:KeystrokeHandler [{connection.ContextId} finished]");
            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:KeystrokeHandler [Exception: {e}]");
            }
        }

        /// <summary>
        /// Pressed mode sends no main key, and an empty key setting is skipped; the press result is
        /// kept in mr_key for the matching release, followed by a 5 ms pause.
        /// </summary>
        private void PressKeyboardKey(bool isWP)
        {
            if (isWP == true) return;
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey)) return;

            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressKeyboardKey [{LogMsg()} pressing keyboard key]");
            mr_key = MouseController.Instance.PressKey(SelectedItem.KeyboardKey, true);
            Thread.Sleep(5);
        }

        private void ReleaseKeyboardKey(bool isWP)
        {
            if (isWP == true) return;
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey)) return;

            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseKeyboardKey [{LogMsg()} releasing keyboard key]");
            MouseController.Instance.ReleaseKey(SelectedItem.KeyboardKey, mr_key);
            Thread.Sleep(5);
        }

        /// <summary>
        /// The per-tick keys use a 1 ms pause, shorter than the 5 ms of the held main key, since
        /// many of them can be sent for one event.
        /// </summary>
        private void PressKeyboardKey_cw(bool isWP)
        {
            if (isWP == true) return;
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey_cw)) return;

            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressKeyboardKey_cw [{LogMsg()} pressing keyboard key (for movement)]");
            mr_cw = MouseController.Instance.PressKey(SelectedItem.KeyboardKey_cw, true);
            Thread.Sleep(1);
        }

        private void ReleaseKeyboardKey_cw(bool isWP)
        {
            if (isWP == true) return;
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey_cw)) return;

            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseKeyboardKey_cw [{LogMsg()} releasing keyboard key (for movement)]");
            MouseController.Instance.ReleaseKey(SelectedItem.KeyboardKey_cw, mr_cw);
            Thread.Sleep(1);
        }

        private void PressKeyboardKey_ccw(bool isWP)
        {
            if (isWP == true) return;
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey_ccw)) return;

            mr_ccw = MouseController.Instance.PressKey(SelectedItem.KeyboardKey_ccw, true);
            Thread.Sleep(1);
        }

        private void ReleaseKeyboardKey_ccw(bool isWP)
        {
            if (isWP == true) return;
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey_ccw)) return;

            MouseController.Instance.ReleaseKey(SelectedItem.KeyboardKey_ccw, mr_ccw);
            Thread.Sleep(1);
        }


        /// <summary>
        /// The P and S keys have no pressed-mode check, because only press and tap handlers call
        /// them.
        /// </summary>
        private void PressKeyboardKey_P()
        {
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey_P)) return;

            mr_p = MouseController.Instance.PressKey(SelectedItem.KeyboardKey_P, true);
            Thread.Sleep(1);
        }

        private void ReleaseKeyboardKey_P()
        {
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey_P)) return;

            MouseController.Instance.ReleaseKey(SelectedItem.KeyboardKey_P, mr_p);
            Thread.Sleep(1);
        }

        private void PressKeyboardKey_S()
        {
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey_S)) return;

            mr_s = MouseController.Instance.PressKey(SelectedItem.KeyboardKey_S, true);
            Thread.Sleep(1);
        }

        private void ReleaseKeyboardKey_S()
        {
            if (string.IsNullOrWhiteSpace(SelectedItem.KeyboardKey_S)) return;

            MouseController.Instance.ReleaseKey(SelectedItem.KeyboardKey_S, mr_s);
            Thread.Sleep(1);
        }

        /// <summary>
        /// isRotated is set before any branch, so every pressed rotation, even an ignored one,
        /// makes the release skip its click action.
        /// </summary>
        private void DialRotate_WhilePressed(DialRotatePayload payload)
        {
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate_WhilePressed [{LogMsg()} SelectedFunction_WP={SelectedItem.SelectedFunction_WP}, isRotating={isRotating}, isReturning={isReturning}]");

            isRotated = true;

            // "RE" runs once per press: a forward turn clears the item's dynamic position, a
            // backward turn clears all dynamic positions, and then the cursor snaps to the
            // permanent position.
            if (SelectedItem.SelectedFunction_WP == "RE")
            {
                if (isReset == false)
                {
                    if (payload.Ticks > 0) { SelectedItem.ClearDynamicPosition(); }
                    else { SelectedItem.ClearAllDynamicPositions(); }

                    SnapToLocation(out Alert locationAlert, gotoPermanentPosition: true);

                    if (locationAlert != null)
                    {
                        ShowAlert(locationAlert);
                    }

                    isReset = true;
                }
            }
            else
            {
                // "MW" scrolls, "MM" moves the cursor, and any other value does nothing apart from
                // setting isRotated.
                if (SelectedItem.SelectedFunction_WP == "MW") DialRotate_Wheel(payload, true);
                else if (SelectedItem.SelectedFunction_WP == "MM") DialRotate_MouseMove(payload, true);

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate_WhilePressed [{LogMsg()} ended]");
            }
        }

        /// <summary>
        /// On Windows all four flags go to one call, whose argument order is Ctrl, Shift, Alt,
        /// AltGr; on other platforms each set Mac modifier is pressed on its own in the order
        /// Shift, Ctrl, Opt, Cmd. The log text lists the set flags, e.g. Shift and Alt give
        /// "Shift,Alt", and none give "None".
        /// </summary>
        private void PressModifiers(string logname, bool Win_Shift, bool Win_Ctrl, bool Win_Alt, bool Win_AltGr, bool Mac_Shift, bool Mac_Ctrl, bool Mac_Opt, bool Mac_Cmd)
        {
            if (Tools.IsWindows)
            {
                if (MyLogger.ShouldILog)
                {
                    string value = Win_Shift ? "Shift," : string.Empty;
                    value += Win_Ctrl ? "Ctrl," : string.Empty;
                    value += Win_Alt ? "Alt," : string.Empty;
                    value += Win_AltGr ? "AltGr," : string.Empty;
                    if (string.IsNullOrWhiteSpace(value)) value = "None";
                    value = value.Trim(',');

                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressModifiers_{logname} [{LogMsg()} {value}]");
                }

                KeyboardController.SendKey.PressModifiers(Win_Ctrl, Win_Shift, Win_Alt, Win_AltGr);
            }
            else
            {
                if (MyLogger.ShouldILog)
                {
                    string value = Mac_Shift ? "Shift," : string.Empty;
                    value += Mac_Ctrl ? "Ctrl," : string.Empty;
                    value += Mac_Opt ? "Opt," : string.Empty;
                    value += Mac_Cmd ? "Cmd," : string.Empty;
                    if (string.IsNullOrWhiteSpace(value)) value = "None";
                    value = value.Trim(',');

                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressModifiers_{logname} [{LogMsg()} {value}]");
                }

                if (Mac_Shift) MouseController.Instance.PressKey(MouseController.ModifierKey.Mac_Shift);
                if (Mac_Ctrl) MouseController.Instance.PressKey(MouseController.ModifierKey.Mac_Ctrl);
                if (Mac_Opt) MouseController.Instance.PressKey(MouseController.ModifierKey.Mac_Opt);
                if (Mac_Cmd) MouseController.Instance.PressKey(MouseController.ModifierKey.Mac_Cmd);
            }
        }

        /// <summary>
        /// Uses the same flag mapping as PressModifiers; on Mac the release order matches the press
        /// order instead of reversing it.
        /// </summary>
        private void ReleaseModifiers(string logname, bool Win_Shift, bool Win_Ctrl, bool Win_Alt, bool Win_AltGr, bool Mac_Shift, bool Mac_Ctrl, bool Mac_Opt, bool Mac_Cmd)
        {
            if (Tools.IsWindows)
            {
                if (MyLogger.ShouldILog)
                {
                    string value = Win_Shift ? "Shift," : string.Empty;
                    value += Win_Ctrl ? "Ctrl," : string.Empty;
                    value += Win_Alt ? "Alt," : string.Empty;
                    value += Win_AltGr ? "AltGr," : string.Empty;
                    if (string.IsNullOrWhiteSpace(value)) value = "None";
                    value = value.Trim(',');

                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseModifiers_{logname} [{LogMsg()} {value}]");
                }

                KeyboardController.SendKey.ReleaseModifiers(Win_Ctrl, Win_Shift, Win_Alt, Win_AltGr);
            }
            else
            {
                if (MyLogger.ShouldILog)
                {
                    string value = Mac_Shift ? "Shift," : string.Empty;
                    value += Mac_Ctrl ? "Ctrl," : string.Empty;
                    value += Mac_Opt ? "Opt," : string.Empty;
                    value += Mac_Cmd ? "Cmd," : string.Empty;
                    if (string.IsNullOrWhiteSpace(value)) value = "None";
                    value = value.Trim(',');

                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseModifiers_{logname} [{LogMsg()} {value}]");
                }

                if (Mac_Shift) MouseController.Instance.ReleaseKey(MouseController.ModifierKey.Mac_Shift);
                if (Mac_Ctrl) MouseController.Instance.ReleaseKey(MouseController.ModifierKey.Mac_Ctrl);
                if (Mac_Opt) MouseController.Instance.ReleaseKey(MouseController.ModifierKey.Mac_Opt);
                if (Mac_Cmd) MouseController.Instance.ReleaseKey(MouseController.ModifierKey.Mac_Cmd);
            }
        }

        /// <summary>
        /// Runs only when the item's MouseButtonDoubleLeft flag is set, and goes through the
        /// logging button wrappers with 5 ms gaps.
        /// </summary>
        private void PressDoubleLeftMouseButton()
        {
            if (SelectedItem.MouseButtonDoubleLeft == false) return;

            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressDblLeftButton [{LogMsg()} double-pressing left mouse button ]");
            PressLeftMouseButton(true);
            Thread.Sleep(5);
            ReleaseLeftMouseButton(true);
            Thread.Sleep(5);
            PressLeftMouseButton(true);
            Thread.Sleep(5);
            ReleaseLeftMouseButton(true);
            Thread.Sleep(5);
        }

        /// <summary>
        /// Pressed mode uses the _WP button set; buttons go down left, middle, right, then
        /// ButtonDelay ms pass when it is positive, so the target sees the buttons held before any
        /// motion.
        /// </summary>
        private void PressMouseButtons(bool isWP)
        {
            if (isWP == false)
            {
                if (MyLogger.ShouldILog)
                {
                    string value = SelectedItem.MouseButtonLeft ? "Left," : string.Empty;
                    value += SelectedItem.MouseButtonMiddle ? "Middle," : string.Empty;
                    value += SelectedItem.MouseButtonRight ? "Right," : string.Empty;
                    if (string.IsNullOrWhiteSpace(value)) value = "None";
                    value = value.Trim(',');

                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressMouseButtons [{LogMsg()} {value}]");
                }

                PressLeftMouseButton(SelectedItem.MouseButtonLeft);
                PressMiddleMouseButton(SelectedItem.MouseButtonMiddle);
                PressRightMouseButton(SelectedItem.MouseButtonRight);
            }
            else
            {
                if (MyLogger.ShouldILog)
                {
                    string value = SelectedItem.MouseButtonLeft_WP ? "Left," : string.Empty;
                    value += SelectedItem.MouseButtonMiddle_WP ? "Middle," : string.Empty;
                    value += SelectedItem.MouseButtonRight_WP ? "Right," : string.Empty;
                    if (string.IsNullOrWhiteSpace(value)) value = "None";
                    value = value.Trim(',');

                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressMouseButtons [{LogMsg()} {value}]");
                }

                PressLeftMouseButton(SelectedItem.MouseButtonLeft_WP);
                PressMiddleMouseButton(SelectedItem.MouseButtonMiddle_WP);
                PressRightMouseButton(SelectedItem.MouseButtonRight_WP);
            }

            if (SelectedItem.ButtonDelay > 0) Thread.Sleep(SelectedItem.ButtonDelay);
        }

        /// <summary>
        /// With checkHold, normal mouse-move mode without hold returns early, since its buttons
        /// were already released during the start actions; pressed mode skips this check.
        /// </summary>
        private void ReleaseMouseButtons(bool isWP, bool checkHold = true)
        {
            if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseMouseButtons [{LogMsg()} releasing mouse buttons ]");

            if (isWP == false)
            {
                if (checkHold)
                {
                    if (SelectedItem.Function_MouseMove == true && SelectedItem.MouseButton_Hold == false) return;
                }

                if (MyLogger.ShouldILog)
                {
                    string value = SelectedItem.MouseButtonLeft ? "Left," : string.Empty;
                    value += SelectedItem.MouseButtonMiddle ? "Middle," : string.Empty;
                    value += SelectedItem.MouseButtonRight ? "Right," : string.Empty;
                    if (string.IsNullOrWhiteSpace(value)) value = "None";
                    value = value.Trim(',');

                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseMouseButtons [{LogMsg()} {value}]");
                }

                ReleaseLeftMouseButton(SelectedItem.MouseButtonLeft);
                ReleaseMiddleMouseButton(SelectedItem.MouseButtonMiddle);
                ReleaseRightMouseButton(SelectedItem.MouseButtonRight);
            }
            else
            {
                if (MyLogger.ShouldILog)
                {
                    string value = SelectedItem.MouseButtonLeft_WP ? "Left," : string.Empty;
                    value += SelectedItem.MouseButtonMiddle_WP ? "Middle," : string.Empty;
                    value += SelectedItem.MouseButtonRight_WP ? "Right," : string.Empty;
                    if (string.IsNullOrWhiteSpace(value)) value = "None";
                    value = value.Trim(',');

                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseMouseButtons [{LogMsg()} {value}]");
                }

                ReleaseLeftMouseButton(SelectedItem.MouseButtonLeft_WP);
                ReleaseMiddleMouseButton(SelectedItem.MouseButtonMiddle_WP);
                ReleaseRightMouseButton(SelectedItem.MouseButtonRight_WP);
            }
        }

        /// <summary>
        /// The previous idle worker is cancelled first, so it cannot end the gesture between two
        /// ticks.
        /// </summary>
        private void DialRotate_Wheel(DialRotatePayload payload, bool isWP)
        {
            WheelThreadToken?.Cancel();

            bool shouldContinue = true;

            if (isRotating == false)
            {
                MouseStartPosition = MouseController.Instance.GetMousePosition();

                isRotating = true;

                bool isForward = payload.Ticks > 0;
                if (isForward != lastDirectionWasForward)
                {
                    // Wheel mode shows Down for forward and Up for backward.
                    ShowDirection(isForward ? MouseController.Direction.Down : MouseController.Direction.Up);
                    lastDirectionWasForward = isForward;
                }

                // In pressed mode the "MBXXX" order applies, of which only the B step has an
                // effect.
                shouldContinue = PerformStartActions(isWP ? DefaultWPWheelActions : SelectedItem.Active_ActionOrder, isWP);
            }

            if (shouldContinue)
            {
                short size = 0;
                bool isFixed = isWP ? SelectedItem.SpeedFixed_WP : SelectedItem.SpeedFixed;
                int steprate = isWP ? SelectedItem.RepeatSpeed_WP : SelectedItem.RepeatSpeed;

                // On Windows a fixed speed gives |Ticks × rate × 2| and a dynamic speed |Ticks³|,
                // e.g. Ticks 2 and rate 10 give 40, or 8 when dynamic, with no floor. Other
                // platforms use |Ticks × rate / 10| or Ticks², with a floor of 1.
                if (Tools.IsWindows)
                {
                    size = isFixed ? (short)Math.Abs(payload.Ticks * steprate * 2) : (short)Math.Abs(payload.Ticks * payload.Ticks * payload.Ticks);
                }
                else
                {
                    size = isFixed ? (short)Math.Abs(payload.Ticks * steprate / 10) : (short)Math.Abs(payload.Ticks * payload.Ticks);
                    size = Math.Max(size, (short)1);
                }

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialRotate_Wheel [{LogMsg()} Ticks={payload.Ticks}, size={size}]");


                bool reverseWheelDirection = isWP ? SelectedItem.ReverseWheelDirection_WP : SelectedItem.ReverseWheelDirection;
                // The direction argument is -Ticks, with the sign flipped again when reverse is
                // on: Ticks 3 passes -3 normally and 3 when reversed.
                MouseController.Instance.RotateMouseWheel(size, -payload.Ticks * (reverseWheelDirection ? -1 : 1));
                Move_isWP = isWP;

                WheelThreadToken = new CancellationTokenSource();
                WheelThread = new Thread(WheelHandler);
                WheelThread.Start(WheelThreadToken.Token);
            }
        }

        /// <summary>
        /// Same idle wait and end sequence as KeystrokeHandler, using the wheel action orders;
        /// returning the cursor again depends on MouseReturnOnRelease.
        /// </summary>
        private void WheelHandler(object token)
        {
            try
            {
                CancellationToken cancelToken = (CancellationToken)token;

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:WheelHandler [{connection.ContextId} started]");

                WaitHandle.WaitAny(new WaitHandle[] { cancelToken.WaitHandle }, TimeSpan.FromMilliseconds(SelectedItem.IdleDelay));
                if (cancelToken.IsCancellationRequested)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:WheelHandler [{connection.ContextId} cancelled]");
                    return;
                }

                PerformEndActions(Move_isWP ? DefaultWPWheelActions : SelectedItem.Active_ActionOrder, Move_isWP);
                ShowDirection(MouseController.Direction.None);
                lastDirectionWasForward = null;

                if (Move_isWP == false && SelectedItem.MouseReturnOnRelease == true)
                {
                    MouseController.Instance.MoveMouseToPosition(MouseStartPosition);
                }

                isRotating = false;
            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:WheelHandler [Exception: {e}]");
            }
        }

        /// <summary>
        /// Picks the permanent or the dynamic coordinates and moves the cursor there. Absolute mode
        /// moves to the screen point directly. Relative mode adds the offset to the target window's
        /// top-left corner: on Windows the window is found by title and must be the top window at
        /// that point, and on Mac it is found by module and title with no visibility check. It
        /// returns true on success and otherwise sets SnapMessage_P and an alert.
        /// </summary>
        private bool SnapToLocation(out Alert alert, bool gotoPermanentPosition = false)
        {
            // Cleared first so that a success leaves no stale message behind.
            SelectedItem.SnapMessage_P = string.Empty;

            int x = gotoPermanentPosition ? SelectedItem.LocationX_P : SelectedItem.LocationX_P_Dynamic;
            int y = gotoPermanentPosition ? SelectedItem.LocationY_P : SelectedItem.LocationY_P_Dynamic;

            // (0,0) counts as undefined, so a saved offset of exactly zero from a window's corner
            // cannot be snapped to.
            if (x == 0 && y == 0)
            {
                SelectedItem.SnapMessage_P = "No position is defined.";
                alert = new Alert("No position is defined", false);
                return false;
            }
            else if (SelectedItem.AbsolutPositioning_P)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SnapToLocation [{LogMsg()} snapping to absolute position {x},{y}]");
                MouseController.Instance.MoveMouseToPosition(new Point(x, y));
                alert = null;
                return true;
            }
            else
            {
                if (Tools.IsWindows)
                {
                    IntPtr hwnd = WindowController.Instance.FindWindow(SelectedItem.Title_P);
                    if (hwnd != IntPtr.Zero)
                    {
                        Rect rect = WindowController.Instance.GetWindowRect(hwnd);
                        // An all-zero rectangle is treated like a window that was not found.
                        if (ZeroRect(rect) == false)
                        {
                            // E.g. offset (40,25) on a window whose top-left is at (300,200) gives
                            // (340,225).
                            Point locationPoint = new Point(x + rect.Left, y + rect.Top);

                            // The window at the target point is looked up before the cursor moves;
                            // if it is a different window, the cursor still moves but the snap
                            // reports failure.
                            var foundWindow = WindowController.Instance.GetWindowUnderCursor(locationPoint);

                            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SnapToLocation [{LogMsg()} snapping to relative position module={SelectedItem.Module_P}, title={SelectedItem.Title_P}, {locationPoint}]");
                            MouseController.Instance.MoveMouseToPosition(locationPoint);

                            if (foundWindow == hwnd)
                            {
                                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SnapToLocation [{LogMsg()} snapping to relative position successful]");
                                alert = null;
                                return true;
                            }
                            else
                            {
                                SelectedItem.SnapMessage_P = $"The snap position for window '{SelectedItem.Title_P}' is hidden by another window.";
                                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SnapToLocation [{LogMsg()} relative snapping, module={SelectedItem.Module_P}, title={SelectedItem.Title_P}. The snap location is hidden by another window]");
                                alert = new Alert("Position hidden", false);
                            }
                        }
                        else
                        {
                            SelectedItem.SnapMessage_P = $"Window '{SelectedItem.Title_P}' cannot be found.";
                            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SnapToLocation [{LogMsg()} relative snapping could not find module={SelectedItem.Module_P}, title={SelectedItem.Title_P}]");
                            alert = new Alert("Window not found", false);
                        }
                    }
                    else
                    {
                        SelectedItem.SnapMessage_P = $"Window '{SelectedItem.Title_P}' cannot be found.";
                        if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SnapToLocation [{LogMsg()} relative snapping could not find module={SelectedItem.Module_P}, title={SelectedItem.Title_P}]");
                        alert = new Alert("Window not found", false);
                    }
                }
                else
                {
                    WindowInfo_Mac windowInfo = WindowController.Instance.FindWindow_Mac(SelectedItem.Module_P, SelectedItem.Title_P);
                    if (windowInfo != null)
                    {
                        Point locationPoint = new Point(x + windowInfo.X, y + windowInfo.Y);

                        if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseLocate:SnapToLocation [{LogMsg()} snapping to relative position module={SelectedItem.Module_P}, title={SelectedItem.Title_P}, {locationPoint}]");
                        MouseController.Instance.MoveMouseToPosition(locationPoint);
                        alert = null;
                        return true;
                    }

                    alert = new Alert("Window not found", false);
                    SelectedItem.SnapMessage_P = $"Window '{SelectedItem.Title_P}' cannot be found.";
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"MouseLocate:SnapToLocation [{LogMsg()} relative snapping could not find module={SelectedItem.Module_P}, title={SelectedItem.Title_P}]");
                }
                // Reached by every relative-mode failure branch.
                return false;
            }
        }

        private bool ZeroRect(Rect rect)
        {
            return rect.Left == 0 && rect.Top == 0 && rect.Right == 0 && rect.Bottom == 0;
        }

        /// <summary>
        /// Moves by the difference to the captured start, not to an absolute point: start (500,300)
        /// and cursor (520,280) give a move of (-20,20). An empty start point means no gesture has
        /// captured one yet.
        /// </summary>
        private void SnapToAutoSavedLocation()
        {
            if (MouseStartPosition.IsEmpty) return;
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SnapToLocation [{LogMsg()} Auto-snapping to {MouseStartPosition}]");

            Point currentPosition = MouseController.Instance.GetMousePosition();
            short x = (short)(MouseStartPosition.X - currentPosition.X);
            short y = (short)(MouseStartPosition.Y - currentPosition.Y);
            MouseController.Instance.MoveMouse(x, y);
        }

        /// <summary>
        /// Each button wrapper does nothing when its flag is false, so callers can pass item flags
        /// directly.
        /// </summary>
        private void PressLeftMouseButton(bool shouldPress)
        {
            if (shouldPress)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressLeftMouseButton [{LogMsg()} Pressing left mouse button]");
                MouseController.Instance.PressMouseButton(MouseController.MouseButton.Left);
            }
        }

        private void PressMiddleMouseButton(bool shouldPress)
        {
            if (shouldPress)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressMiddleMouseButton [{LogMsg()} Pressing middle mouse button]");
                MouseController.Instance.PressMouseButton(MouseController.MouseButton.Middle);
            }
        }

        private void PressRightMouseButton(bool shouldPress)
        {
            if (shouldPress)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressRightMouseButton [{LogMsg()} Pressing right mouse button]");
                MouseController.Instance.PressMouseButton(MouseController.MouseButton.Right);
            }
        }

        private void ReleaseLeftMouseButton(bool shouldPress)
        {
            if (shouldPress)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseLeftMouseButton [{LogMsg()} Releasing left mouse button]");
                MouseController.Instance.ReleaseMouseButton(MouseController.MouseButton.Left);
            }
        }

        private void ReleaseMiddleMouseButton(bool shouldPress)
        {
            if (shouldPress)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseMiddleMouseButton [{LogMsg()} Releasing middle mouse button]");
                MouseController.Instance.ReleaseMouseButton(MouseController.MouseButton.Middle);
            }
        }

        private void ReleaseRightMouseButton(bool shouldPress)
        {
            if (shouldPress)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ReleaseRightMouseButton [{LogMsg()} Releasing right mouse button]");
                MouseController.Instance.ReleaseMouseButton(MouseController.MouseButton.Right);
            }
        }

        /// <summary>
        /// Waits on the cancel token and on MoveContinue, timing out after IdleDelay ms; a timeout
        /// or a release signal ends the gesture, while cancellation by a new tick returns with the
        /// gesture still running.
        /// </summary>
        private void MoveHandler(object token)
        {
            try
            {
                CancellationToken cancelToken = (CancellationToken)token;

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:MoveHandler [{connection.ContextId} started]");

                WaitHandle.WaitAny(new WaitHandle[] { cancelToken.WaitHandle, MoveContinue }, TimeSpan.FromMilliseconds(SelectedItem.IdleDelay));
                if (cancelToken.IsCancellationRequested)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:MoveHandler [{connection.ContextId} cancelled]");
                    return;
                }

                lock (ThreadLock)
                {
                    PerformEndActions(Move_isWP ? DefaultWPMouseActions : SelectedItem.Active_ActionOrder, Move_isWP);
                    // isRotating is cleared before the return starts, so a tick during the
                    // animation opens a new gesture, which isReturning then tells to keep the old
                    // start point.
                    isRotating = false;
                    ShowDirection(MouseController.Direction.None);
                    lastDirectionWasForward = null;

                    // "Save" mode stores the cursor's end position as the dynamic snap point that
                    // later "S" snaps go to.
                    if (Move_isWP == false && SelectedItem.Selected_ReturnMouse == "Save")
                    {
                        SaveDynamicPosition();
                    }

                    // Pressed mode returns when MouseReturnOnRelease_WP is set; normal mode
                    // returns for the "Init" and "Snap" modes.
                    if (Move_isWP ? SelectedItem.MouseReturnOnRelease_WP : (SelectedItem.Selected_ReturnMouse == "Init" || SelectedItem.Selected_ReturnMouse == "Snap"))
                    {
                        if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:MoveHandler [{connection.ContextId} returning mouse to start position]");

                        // Visually move mouse back to start position
                        if (SelectedItem.ReturnAnimationTime > 0)
                        {
                            // The animation reuses the move token and thread fields, so the next
                            // DialRotate cancels it through MoveThreadToken.
                            isReturning = true;

                            MoveThreadToken = new CancellationTokenSource();
                            MoveThread = new Thread(MoveBackHandler);
                            MoveThread.Start(MoveThreadToken.Token);
                        }
                        else
                        {
                            MouseController.Instance.MoveMouseToPosition(MouseStartPosition);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:MoveHandler [Exception: {e}]");
            }
        }

        /// <summary>
        /// Moves the cursor back in steps so the return stays visible. The per-step delay starts at
        /// ReturnAnimationTime divided by the larger axis distance, then the step size and delay
        /// are doubled until the delay reaches 1 ms: time 100 over 400 px gives 0.25 ms, which
        /// becomes step 4 and delay 1 ms. At distance 0 the delay is infinite and the loop does not
        /// run, because the positions are already equal.
        /// </summary>
        private void MoveBackHandler(object token)
        {
            try
            {
                CancellationToken cancelToken = (CancellationToken)token;

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:MoveBackHandler [{connection.ContextId} Moving mouse back to {MouseStartPosition}]");

                Point currentPosition = MouseController.Instance.GetMousePosition();
                int steps = SelectedItem.ReturnAnimationTime * returnStepSize;
                int stepsize = Math.Max(Math.Abs(currentPosition.X - MouseStartPosition.X), Math.Abs(currentPosition.Y - MouseStartPosition.Y));
                double delay = Convert.ToDouble(SelectedItem.ReturnAnimationTime) / stepsize;
                stepsize = stepSize;
                while (delay < 1)
                {
                    stepsize *= 2;
                    delay *= 2;
                }

                // The loop ends at the start point or after ReturnAnimationTime × returnStepSize
                // steps.
                while (!currentPosition.Equals(MouseStartPosition) && steps-- > 0)
                {
                    int x = 0;
                    int y = 0;

                    // Each axis moves at most stepsize toward the start and is clamped to the
                    // remaining distance, so the shorter axis finishes first and never overshoots.
                    if (currentPosition.X > MouseStartPosition.X) x = -Math.Min(stepsize, currentPosition.X - MouseStartPosition.X);
                    else if (currentPosition.X < MouseStartPosition.X) x = Math.Min(stepsize, MouseStartPosition.X - currentPosition.X);

                    if (currentPosition.Y > MouseStartPosition.Y) y = -Math.Min(stepsize, currentPosition.Y - MouseStartPosition.Y);
                    else if (currentPosition.Y < MouseStartPosition.Y) y = Math.Min(stepsize, MouseStartPosition.Y - currentPosition.Y);

                    if (MyLogger.ShouldILogInsane) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:MoveBackHandler [{connection.ContextId} Moving mouse offsetX={x}, offsetY={y}]");
                    MouseController.Instance.MoveMouse((short)x, (short)y);

                    // The position is read back after each move instead of being computed, so the
                    // loop follows where the system actually placed the cursor.
                    currentPosition = MouseController.Instance.GetMousePosition();
                    if (currentPosition.Equals(MouseStartPosition))
                    {
                        if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:MoveBackHandler [{connection.ContextId} Mouse at MouseStartPosition position ({currentPosition}), quit]");
                        isReturning = false;
                        return;
                    }

                    WaitHandle.WaitAny(new WaitHandle[] { cancelToken.WaitHandle }, TimeSpan.FromMilliseconds(delay));
                    if (cancelToken.IsCancellationRequested)
                    {
                        if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:MoveBackHandler [{connection.ContextId} Move cancelled]");
                        // Returning here skips the reset below: isReturning stays set, so the
                        // gesture that cancelled the animation keeps the old start point and
                        // clears the flag itself.
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:MoveBackHandler [Exception: {e}]");
            }

            // Reached when the step cap runs out or after an exception, so the next gesture
            // captures a new start point.
            isReturning = false;
        }

        private int GetStepDelay(int idx, out short stepsize)
        {
            stepsize = stepSize;

            double pow4 = Math.Pow(idx, 4) * 0.0000007;
            double pow3 = Math.Pow(idx, 3) * 0.00005;
            double pow2 = Math.Pow(idx, 2) * 0.0149;
            double x1 = idx * 2.1134;
            double x0 = 1.4051;
            double retval = 104 - (pow4 - pow3 - pow2 + x1 + x0) * 1.2;

            while (retval < 50)
            {
                stepsize *= 2;
                retval *= 2;
            }

            return Convert.ToInt32(retval);
        }

        /// <summary>
        /// Starts the 1000 ms press timer; isRotated is cleared so that only rotations during this
        /// press count.
        /// </summary>
        public void Dial_Pressed(DialPayload payload)
        {
            isPressed = true;

            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialPress_Pressed [{LogMsg()}]");

            isRotated = false;
            PressThreadToken = new CancellationTokenSource();
            PressThread = new Thread(PressHandler);
            PressThread.Start(PressThreadToken.Token);
        }

        /// <summary>
        /// A press is short when its timer thread is still alive (released within 1000 ms) or when
        /// the payload comes from "Radio_Callback". Release then ends a reset press, ends a pressed
        /// rotation by signalling MoveHandler, or runs the short-press function.
        /// </summary>
        public void Dial_Released(DialPayload payload)
        {
            bool isShortPress = PressThread?.IsAlive == true || payload.Controller == "Radio_Callback";
            PressThreadToken?.Cancel();

            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialPress_Released [{LogMsg()} isReset={isReset}, isRotated={isRotated}, shortPress={isShortPress}]");

            isPressed = false;

            if (isReset)
            {
                isReset = false;
            }
            else if (isRotated)
            {
                // Signalling here ends the rotate gesture at once, and the time stamp makes
                // DialRotate drop the trailing ticks of the next 150 ms.
                MoveContinue.Set();
                PressReleaseTime = DateTime.Now;
                isRotated = false;
            }
            else
            {
                // Long presses were already handled by PressHandler, so the release does nothing
                // more.
                if (!isShortPress) return;

                // "MB" clicks the P buttons, held for 25 ms, with the P modifiers around them.
                if (SelectedItem.SelectedFunction_P == "MB")
                {
                    if (MyLogger.ShouldILog)
                    {
                        string msg = $"Pressing mouse button Left={SelectedItem.MouseButtonLeft_P}, Middle={SelectedItem.MouseButtonMiddle_P}, Right={SelectedItem.MouseButtonRight_P}";
                        MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialPress_Released [{LogMsg()} {msg}]");
                    }

                    PressModifiers_P();
                    PressMouseButtons_P();
                    Thread.Sleep(25);
                    ReleaseMouseButtons_P();
                    ReleaseModifiers_P();
                }
                else if (SelectedItem.SelectedFunction_P == "LOC")
                {
                    if (!isShortPress) return;

                    // The editor only refreshes when the snap changes the visible message.
                    string prevsnapmessage = SelectedItem.SnapMessage_P;
                    SelectedItem.SnapMessage_P = string.Empty;

                    SnapToLocation(out Alert alert);

                    if (alert != null)
                    {
                        ShowAlert(alert);
                    }
                    if (SelectedItem.SnapMessage_P != prevsnapmessage) UpdateEditorEvent?.Invoke();
                }
                else if (SelectedItem.SelectedFunction_P == "ALOC")
                {
                    // "ALOC" moves the cursor back to where the last gesture started.
                    if (isShortPress) SnapToAutoSavedLocation();
                }
                else if (SelectedItem.SelectedFunction_P == "TOG")
                {
                    // "TOG" only acts in mouse-move mode: it swaps left/right and up/down movement
                    // and saves the settings without awaiting the save.
                    if (SelectedItem.Function_MouseMove)
                    {
                        if (SelectedItem.MouseMoveLeftRight) { SelectedItem.MouseMoveLeftRight = false; SelectedItem.MouseMoveUpDown = true; }
                        else { SelectedItem.MouseMoveLeftRight = true; SelectedItem.MouseMoveUpDown = false; }
                        SaveSettings();
                    }
                }
                else if (SelectedItem.SelectedFunction_P == "KEY")
                {
                    // "KEY" sends one press and release of the P key with the P modifiers around
                    // it.
                    PressModifiers_P();
                    PressKeyboardKey_P();
                    ReleaseKeyboardKey_P();
                    ReleaseModifiers_P();
                }
            }
        }

        /// <summary>
        /// A press that lasts 1000 ms without cancellation becomes a long press: with LockPosition
        /// it may only show "Locked", otherwise it saves the cursor position, persists the settings
        /// and shows the resulting alert. A rotation or a release cancels the timer before that.
        /// </summary>
        private void PressHandler(object token)
        {
            try
            {
                CancellationToken cancelToken = (CancellationToken)token;
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressHandler [{LogMsg()} started]");

                WaitHandle.WaitAny(new WaitHandle[] { cancelToken.WaitHandle }, TimeSpan.FromMilliseconds(1000));
                if (cancelToken.IsCancellationRequested)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressHandler [{LogMsg()} Cancelled]");
                    return;
                }

                // Guards against a release that arrives just as the wait times out, before it can
                // cancel the token.
                if (isPressed == false)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressHandler [{LogMsg()} dial no longer pressed, aborting]");
                    return;
                }

                if (SelectedItem.LockPosition)
                {
                    if (SelectedItem.Show_LockPositionToUsers)
                    {
                        Alert lockAlert = new Alert("Locked", false);
                        ShowAlert(lockAlert);
                    }
                }
                else
                {
                    Alert alert = SavePosition();
                    SaveSettings();

                    ShowAlert(alert);
                }

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:PressHandler [{LogMsg()} ended]");
            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:PressHandler [{LogMsg()} Exception:{e}]");
            }
        }

        /// <summary>
        /// Absolute mode stores the screen point as both the permanent and the dynamic position.
        /// Relative mode stores the offset from the top-left of the window under the cursor, plus
        /// its module and title: cursor (340,225) over a window at (300,200) stores (40,25). No
        /// window under the cursor yields a failure alert and keeps the old values.
        /// </summary>
        private Alert SavePosition()
        {
            Point mousePosition = MouseController.Instance.GetMousePosition();

            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SavePosition [{LogMsg()} saving location X={mousePosition.X}, Y={mousePosition.Y}]");

            if (SelectedItem.AbsolutPositioning_P)
            {
                SelectedItem.LocationX_P = mousePosition.X;
                SelectedItem.LocationY_P = mousePosition.Y;
                SelectedItem.LocationX_P_Dynamic = mousePosition.X;
                SelectedItem.LocationY_P_Dynamic = mousePosition.Y;
                SelectedItem.SnapMessage_P = string.Empty;

                return new Alert("Location saved", true);
            }
            else
            {
                if (Tools.IsWindows)
                {
                    IntPtr foundWindow = WindowController.Instance.GetWindowUnderCursor(mousePosition);

                    if (foundWindow != IntPtr.Zero)
                    {
                        var process = WindowController.Instance.GetWindowsProcess(foundWindow);
                        if (process != null)
                        {
                            SelectedItem.Module_P = process.MainModule.ModuleName;
                            SelectedItem.Title_P = WindowController.Instance.GetWindowTitle(foundWindow);
                        }

                        Rect rect = WindowController.Instance.GetWindowRect(foundWindow);
                        Point savedPoint = new Point(mousePosition.X - rect.Left, mousePosition.Y - rect.Top);

                        SelectedItem.LocationX_P = savedPoint.X;
                        SelectedItem.LocationY_P = savedPoint.Y;
                        SelectedItem.LocationX_P_Dynamic = savedPoint.X;
                        SelectedItem.LocationY_P_Dynamic = savedPoint.Y;

                        if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SavePosition [{LogMsg()} CurrentMousePosition={mousePosition}, rect={rect.Left},{rect.Top},{rect.Right},{rect.Bottom}, PositionOnWindow ={savedPoint}, Module={SelectedItem.Module_P}, Title={SelectedItem.Title_P}]");
                        return new Alert("Location saved", true);

                    }
                    else
                    {
                        SelectedItem.SnapMessage_P = $"Cannot find a window at the cursor position.";
                        return new Alert("No window at cursor position", false);
                    }
                }
                else
                {
                    WindowInfo_Mac windowInfo = WindowController.Instance.GetWindowUnderCursor_Mac(mousePosition);
                    if (windowInfo != null)
                    {
                        SelectedItem.Module_P = windowInfo.Module;
                        SelectedItem.Title_P = windowInfo.Title;

                        Point savedPoint = new Point(mousePosition.X - windowInfo.X, mousePosition.Y - windowInfo.Y);

                        SelectedItem.LocationX_P = savedPoint.X;
                        SelectedItem.LocationY_P = savedPoint.Y;
                        SelectedItem.LocationX_P_Dynamic = savedPoint.X;
                        SelectedItem.LocationY_P_Dynamic = savedPoint.Y;

                        return new Alert("Location saved", true);
                    }
                    else
                    {
                        return new Alert("No window at cursor position", false);
                    }
                }


            }
        }

        /// <summary>
        /// Updates only the dynamic coordinates and leaves the permanent ones alone, so a plain "S"
        /// snap goes to the last saved gesture end, while "RE" snaps use the permanent position.
        /// </summary>
        private void SaveDynamicPosition()
        {
            Point mousePosition = MouseController.Instance.GetMousePosition();

            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SaveDynamicPosition [{LogMsg()} saving location X={mousePosition.X}, Y={mousePosition.Y}]");

            if (SelectedItem.AbsolutPositioning_P)
            {
                SelectedItem.LocationX_P_Dynamic = mousePosition.X;
                SelectedItem.LocationY_P_Dynamic = mousePosition.Y;
                SelectedItem.SnapMessage_P = string.Empty;
            }
            else
            {
                if (Tools.IsWindows)
                {
                    IntPtr foundWindow = WindowController.Instance.GetWindowUnderCursor(mousePosition);

                    if (foundWindow != IntPtr.Zero)
                    {
                        var process = WindowController.Instance.GetWindowsProcess(foundWindow);
                        if (process != null)
                        {
                            SelectedItem.Module_P = process.MainModule.ModuleName;
                            SelectedItem.Title_P = WindowController.Instance.GetWindowTitle(foundWindow);
                        }

                        Rect rect = WindowController.Instance.GetWindowRect(foundWindow);

                        Point savedPoint = new Point(mousePosition.X - rect.Left, mousePosition.Y - rect.Top);

                        SelectedItem.LocationX_P_Dynamic = savedPoint.X;
                        SelectedItem.LocationY_P_Dynamic = savedPoint.Y;
                        SelectedItem.SnapMessage_P = string.Empty;

                        if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:SaveDynamicPosition [{LogMsg()} CurrentMousePosition={mousePosition}, rect={rect.Left},{rect.Top},{rect.Right},{rect.Bottom}, PositionOnWindow ={savedPoint}, Module={SelectedItem.Module_P}, Title={SelectedItem.Title_P}]");
                    }
                }
            }
        }

        /// <summary>
        /// Clears the alert after 1500 ms; a newer ShowAlert cancels this wait so that its own
        /// alert gets the full time.
        /// </summary>
        private void AlertHandler(object token)
        {
            try
            {
                CancellationToken cancelToken = (CancellationToken)token;
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:AlertHandler [{LogMsg()} started]");

                WaitHandle.WaitAny(new WaitHandle[] { cancelToken.WaitHandle }, TimeSpan.FromMilliseconds(1500));
                if (cancelToken.IsCancellationRequested)
                {
                    if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:AlertHandler [{LogMsg()} Cancelled]");
                    return;
                }
                RemoveAlert();
            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:AlertHandler [{LogMsg()} Exception:{e}]");
            }
            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:AlertHandler [{LogMsg()} ended]");
        }

        /// <summary>
        /// Turns off the background, icon and text elements that ShowAlert turned on.
        /// </summary>
        private void RemoveAlert()
        {
            try
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:RemoveAlert [{LogMsg()}]");

                Dictionary<string, object> dict = new Dictionary<string, object>();

                dict.Add("alertbackground", DisabledJson);
                dict.Add("alerticon", DisabledJson);
                dict.Add("alerttext", DisabledJson);


                if (MyLogger.ShouldILog)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<string, object> kvp in dict)
                    {
                        sb.Append(kvp.Key).AppendFormat($":");
                        if (kvp.Value == null) sb.Append("null");
                        else
                        {
                            if (kvp.Value is string stringValue) sb.Append(stringValue);
                            else if (kvp.Value is Newtonsoft.Json.Linq.JObject jobject)
                            {
                                string jsonString = jobject.ToString(Newtonsoft.Json.Formatting.None);
                                if (jsonString.Length < 100) sb.Append(jsonString);
                                else sb.Append(jsonString.Substring(0, 50)).Append("...}");
                            }

                            else sb.Append(kvp.Value.ToString());
                        }
                        sb.Append(", ");
                    }
                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:RemoveAlert [{connection.ContextId} final result = (Json:{sb.ToString()})");
                }

                connection.SetFeedbackAsync(dict);
            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:RemoveAlert [Exception: {e}]");
            }
        }

        /// <summary>
        /// Cancels any pending clear, sends the background, an icon from Images/ and the text, then
        /// starts a new 1500 ms clear timer.
        /// </summary>
        public void ShowAlert(Alert alert)
        {
            try
            {
                AlertThreadToken?.Cancel();

                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ShowAlert [{LogMsg()} Showing alert text {alert.Text}]");

                Dictionary<string, object> dict = new Dictionary<string, object>();

                dict.Add("alertbackground", EnabledJson);
                dict.Add("alerticon", GetJson($"Images/{alert.Icon}"));
                dict.Add("alerttext", GetJson(alert.Text));


                if (MyLogger.ShouldILog)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (KeyValuePair<string, object> kvp in dict)
                    {
                        sb.Append(kvp.Key).AppendFormat($":");
                        if (kvp.Value == null) sb.Append("null");
                        else
                        {
                            if (kvp.Value is string stringValue) sb.Append(stringValue);
                            else if (kvp.Value is Newtonsoft.Json.Linq.JObject jobject)
                            {
                                string jsonString = jobject.ToString(Newtonsoft.Json.Formatting.None);
                                if (jsonString.Length < 100) sb.Append(jsonString);
                                else sb.Append(jsonString.Substring(0, 50)).Append("...}");
                            }

                            else sb.Append(kvp.Value.ToString());
                        }
                        sb.Append(", ");
                    }
                    MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:ShowAlert [{connection.ContextId} final result = (Json:{sb.ToString()})");
                }

                connection.SetFeedbackAsync(dict);

                AlertThreadToken = new CancellationTokenSource();
                AlertThread = new Thread(AlertHandler);
                AlertThread.Start(AlertThreadToken.Token);

            }
            catch (Exception e)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.ERROR, $"Dial_Common:ShowAlert [Exception: {e}]");
            }
        }

        /// <summary>
        /// Selects the tapped item and acts on it if it is active: a long press with
        /// LongPress_Enabled_S saves the cursor position, and a short tap runs the item's S
        /// function. On multi dials with first-tap "SEL", a tap that changes the selection only
        /// selects. Afterwards the strip and editor are refreshed as needed, except for
        /// "Radio_Callback" payloads.
        /// </summary>
        public void TouchPress(TouchpadPressPayload payload)
        {
            int prevselected = SelectedItem.SelectedItem;
            string prevsnapmessage = SelectedItem.SnapMessage_P;

            // The selection changes before any action, so the actions below use the tapped item's
            // settings.
            SelectedItem.SelectedItem = GetTouchedItem(payload);
            bool updateEditor = false;
            bool updateStrip = false;

            if (SelectedItem.Item_Active)
            {
                if (payload.IsLongPress)
                {
                    if (SelectedItem.LongPress_Enabled_S)
                    {
                        if (SelectedItem.LockPosition)
                        {
                            if (SelectedItem.Show_LockPositionToUsers)
                            {
                                Alert lockAlert = new Alert("Locked", false);
                                ShowAlert(lockAlert);
                            }
                        }
                        else
                        {
                            // The tap point is only logged; SavePosition reads the cursor
                            // position, not the tap.
                            Point locationPoint = new Point(payload.TapPosition[0], payload.TapPosition[1]);
                            if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:TouchPress [{LogMsg()} Point=({locationPoint}), SelectedItem=({SelectedItem.SelectedItem}), saving position]");
                            Alert alert = SavePosition();
                            updateEditor = true;
                            ShowAlert(alert);
                        }
                    }
                }
                else
                {
                    if (isMulti && SelectedItem.Selected_FirstTap == "SEL" && SelectedItem.SelectedItem != prevselected)
                    {
                        // Only select, no more actions
                    }
                    else if (SelectedItem.SelectedFunction_S == "MB")
                    {
                        if (MyLogger.ShouldILog)
                        {
                            string msg = $"Pressing mouse button Left={SelectedItem.MouseButtonLeft_S}, Middle={SelectedItem.MouseButtonMiddle_S}, Right={SelectedItem.MouseButtonRight_S}";
                            MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:DialPress_Released [{LogMsg()} {msg}]");
                        }

                        PressModifiers_S();
                        PressMouseButtons_S();
                        Thread.Sleep(25);
                        ReleaseMouseButtons_S();
                        ReleaseModifiers_S();
                    }
                    else if (SelectedItem.SelectedFunction_S == "LOC")
                    {
                        prevsnapmessage = SelectedItem.SnapMessage_S;
                        SelectedItem.SnapMessage_S = string.Empty;

                        // A "LOC" tap snaps first and then clicks even if the snap failed: S
                        // modifiers, then a double left click or the S buttons held for 25 ms.
                        SnapToLocation(out Alert alert);

                        if (alert != null)
                        {
                            ShowAlert(alert);
                        }

                        PressModifiers_S();
                        if (SelectedItem.MouseButtonDoubleLeft_S)
                        {
                            PressDoubleLeftMouseButton_S();
                        }
                        else
                        {
                            PressMouseButtons_S();
                            Thread.Sleep(25);
                            ReleaseMouseButtons_S();
                        }
                        ReleaseModifiers_S();

                        if (SelectedItem.SnapMessage_S != prevsnapmessage) UpdateEditorEvent?.Invoke();
                    }
                    else if (SelectedItem.SelectedFunction_S == "ALOC")
                    {
                        // Moves the cursor back to the start of the last gesture.
                        SnapToAutoSavedLocation();
                    }
                    else if (SelectedItem.SelectedFunction_S == "TOG")
                    {
                        // Only acts in mouse-move mode, swapping the two movement axes and saving
                        // the settings without awaiting the save.
                        if (SelectedItem.Function_MouseMove)
                        {
                            if (SelectedItem.MouseMoveLeftRight) { SelectedItem.MouseMoveLeftRight = false; SelectedItem.MouseMoveUpDown = true; }
                            else { SelectedItem.MouseMoveLeftRight = true; SelectedItem.MouseMoveUpDown = false; }
                            SaveSettings();
                        }
                    }
                    else if (SelectedItem.SelectedFunction_S == "KEY")
                    {
                        PressModifiers_S();
                        PressKeyboardKey_S();
                        ReleaseKeyboardKey_S();
                        ReleaseModifiers_S();
                    }

                }
            }

            // Selecting new object
            if (prevselected != SelectedItem.SelectedItem)
            {
                if (MyLogger.ShouldILog) MyLogger.Log(TracingLevel.DEBUG, $"Dial_Common:TouchPress [{LogMsg()} Item selection {prevselected} => {SelectedItem.SelectedItem}]");

                updateEditor = true;
                updateStrip = true;
            }

            if (SelectedItem.SnapMessage_P != prevsnapmessage)
            {
                updateEditor = true;
            }

            // "Radio_Callback" payloads skip the strip and editor updates.
            if (payload.Controller != "Radio_Callback")
            {
                if (updateStrip) UpdateStripEvent?.Invoke();

                if (updateEditor)
                {
                    UpdateEditorEvent?.Invoke();
                }
            }
        }

        /// <summary>
        /// Single dials always use item 1. Otherwise the highest active item among 2 to 4 picks the
        /// layout, regardless of whether the lower ones are active: with items 2 and 3 active,
        /// three columns apply and a tap at x 100 falls in (67..133) and gives item 2. A tap
        /// outside the earlier regions falls through to the last item.
        /// </summary>
        private int GetTouchedItem(TouchpadPressPayload payload)
        {
            if (isMulti == false) return 1;

            int maxItem = 1;
            if (Items[2].Item_Active) maxItem = 2;
            if (Items[3].Item_Active) maxItem = 3;
            if (Items[4].Item_Active) maxItem = 4;

            Point position = new Point(payload.TapPosition[0], payload.TapPosition[1]);

            switch (maxItem)
            {
                case 0:
                case 1:
                    return 1;

                case 2:
                    if (Layout2[0].Contains(position)) return 1;
                    else return 2;

                case 3:
                    if (Layout3[0].Contains(position)) return 1;
                    else if (Layout3[1].Contains(position)) return 2;
                    else return 3;

                case 4:
                    if (Layout4[0].Contains(position)) return 1;
                    else if (Layout4[1].Contains(position)) return 2;
                    else if (Layout4[2].Contains(position)) return 3;
                    else return 4;
            }

            return 1;
        }

        /// <summary>
        /// Does the reverse of GetTouchedItem: returns a point inside item idx's region of the
        /// current layout, e.g. three columns with idx 2 give (80,10), inside Layout3[1].
        /// </summary>
        internal int[] GetItemToTouch(int idx)
        {
            if (isMulti == false) return new int[] { 10, 10 };

            int maxItem = 1;
            if (Items[2].Item_Active) maxItem = 2;
            if (Items[3].Item_Active) maxItem = 3;
            if (Items[4].Item_Active) maxItem = 4;

            switch (maxItem)
            {
                case 0:
                case 1:
                    {
                        return new int[] { 10, 10 };
                    }

                case 2:
                    {
                        if (idx == 1) return new int[] { 10, 10 };
                        else return new int[] { 110, 10 };
                    }

                case 3:
                    {
                        if (idx == 1) return new int[] { 10, 10 };
                        else if (idx == 2) return new int[] { 80, 10 };
                        else return new int[] { 150, 10 };
                    }

                case 4:
                    {
                        if (idx == 1) return new int[] { 10, 10 };
                        else if (idx == 2) return new int[] { 110, 10 };
                        else if (idx == 3) return new int[] { 10, 60 };
                        else return new int[] { 110, 60 };
                    }
            }

            return new int[] { 10, 10 };
        }

        /// <summary>
        /// Loads the custom settings when a path is set and none are loaded, rebuilds them when the
        /// path has changed, and drops them when the path is empty; each new object is subscribed
        /// so that file changes redraw the strip.
        /// </summary>
        public void HandleCustomFile()
        {

            if (string.IsNullOrWhiteSpace(SelectedItem.CustomFileFullPath) == false)
            {
                if (customSettings == null) { customSettings = new FileController.CustomSettings(SelectedItem.CustomFileFullPath); customSettings.FileChangedEvent += CustomFile_FileChangedEvent; }
                else
                {
                    if (customSettings.FullPath != SelectedItem.CustomFileFullPath)
                    {
                        DisposeCustomSettings();
                        customSettings = new FileController.CustomSettings(SelectedItem.CustomFileFullPath);
                        customSettings.FileChangedEvent += CustomFile_FileChangedEvent;
                    }
                }
            }
            else
            {
                DisposeCustomSettings();
            }
        }

        private void CustomFile_FileChangedEvent()
        {
            UpdateStripEvent?.Invoke();
        }

        /// <summary>
        /// Unsubscribes before disposing so the old object can no longer trigger strip redraws.
        /// </summary>
        public void DisposeCustomSettings()
        {
            if (customSettings != null)
            {
                customSettings.FileChangedEvent -= CustomFile_FileChangedEvent;
                customSettings.Dispose();
                customSettings = null;
            }
        }

        /// <summary>
        /// A null settings object yields a completed task, so callers get a task either way; the
        /// callers in this class do not await it.
        /// </summary>
        private Task SaveSettings()
        {
            if (Settings != null)
            {
                return connection.SetSettingsAsync(JObject.FromObject(Settings));
            }
            else
                return Task.CompletedTask;
        }

        private Task SendMessage()
        {
            return connection.SendToPropertyInspectorAsync(JObject.FromObject(Settings));
        }

        /// <summary>
        /// Log prefix made of the context id, a colon and the selected item index.
        /// </summary>
        string LogMsg() => $"{connection?.ContextId}:{SelectedItem?.SelectedItem}";

        #region Dispose

        private bool disposedValue;

        /// <summary>
        /// Only the first call does any work; it cancels all five worker tokens, so each thread
        /// exits at its next token check, and then drops the custom settings.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    WheelThreadToken?.Cancel();
                    KeystrokeThreadToken?.Cancel();
                    AlertThreadToken?.Cancel();
                    MoveThreadToken?.Cancel();
                    PressThreadToken?.Cancel();
                    DisposeCustomSettings();
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        #endregion

    }
}
