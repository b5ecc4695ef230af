using System.Drawing;

namespace MouseMove;

internal class WindowInfo_Mac
{
    public string Owner, Title;
    public int Pid, X, Y, Width, Height, Layer;
    public string? Module;

    public bool Contains(Point point)
    {
        if (point.X < X) return false;
        // The right and bottom edges are exclusive, so a window at X 10 with Width 100 ends at X 109.
        if (point.X >= X + Width) return false;
        if (point.Y < Y) return false;
        if (point.Y >= Y + Height) return false;
        return true;
    }

    /// <summary>
    /// A null Module shows as empty.
    /// </summary>
    public override string ToString() => $"X({X.ToString().PadLeft(4)}), Y({Y.ToString().PadLeft(4)}), Width({Width.ToString().PadLeft(4)}), Height({Height.ToString().PadLeft(4)}), Layer({Layer.ToString().PadLeft(5)}), Pid({Pid.ToString().PadLeft(5)}), Owner({Owner.PadLeft(20)}), Module({Module?.PadLeft(20)}), Title({Title.PadLeft(20)})";
    
}
