// Stand-in for the SharpHook input library's global hook: it hears the stand-in desktop's pointer moves.
using SharpHook.Data;

namespace SharpHook
{
    public class MouseHookEventArgs : EventArgs
    {
        public MouseHookEventArgs(MouseEventData data)
        {
            Data = data;
        }

        public MouseEventData Data { get; }
    }

    public class SimpleGlobalHook : IDisposable
    {
        private readonly TaskCompletionSource running = new TaskCompletionSource();

        public event EventHandler<MouseHookEventArgs> MouseMoved;

        public event EventHandler<MouseHookEventArgs> MouseDragged;

        /// <summary>
        /// Starts hearing the desktop; the task ends when the hook is disposed.
        /// </summary>
        public Task RunAsync()
        {
            Desktop.AddHook(this);
            return running.Task;
        }

        internal void ReportMove(int x, int y, bool isDrag)
        {
            MouseHookEventArgs args = new MouseHookEventArgs(new MouseEventData { X = (short)x, Y = (short)y });
            if (isDrag) MouseDragged?.Invoke(this, args);
            else MouseMoved?.Invoke(this, args);
        }

        public void Dispose()
        {
            Desktop.RemoveHook(this);
            running.TrySetResult();
        }
    }
}
