/*
 * Collects the child window handles of one parent window by giving a native enumeration call a
 * callback and a GCHandle to the result list as lParam, so the callback can recover the list and
 * append each handle it receives.
 */
using System.Runtime.InteropServices;

namespace MouseMove;

public class WindowHandleInfo
{
    private nint _MainHandle;

    public WindowHandleInfo(nint handle) => _MainHandle = handle;

    public List<nint> GetAllChildHandles()
    {
        List<nint> childHandles = [];
        GCHandle gcChildHandlesList = GCHandle.Alloc(childHandles);
        nint pointerChildHandlesList = GCHandle.ToIntPtr(gcChildHandlesList);
        try
        {
            Native.EnumWindowProc childProc = new(EnumWindow);
            Native.EnumChildWindows(_MainHandle, childProc, pointerChildHandlesList);
        }
        finally
        {
            // Freed in finally so the handle is released even if enumeration throws.
            gcChildHandlesList.Free();
        }

        return childHandles;
    }

    private bool EnumWindow(nint hWnd, nint lParam)
    {
        GCHandle gcChildHandlesList = GCHandle.FromIntPtr(lParam);

        if (gcChildHandlesList.Target == null)
        {
            // False ends enumeration when lParam no longer points to a list.
            return false;
        }

        List<nint>? childHandles = gcChildHandlesList.Target as List<nint>;
        childHandles!.Add(hWnd);
        return true;
    }
}
