// Stand-in for NAS2D's Renderer: no window; each draw call is written to standard output, one a
// line, after the "frame N" line that the state loop writes. An Image is a placeholder: its name
// (a std::string at +0), width +24 and height +28, no pixels.
using System;
using System.Globalization;

internal unsafe partial class Module1
{
    private static NAS2D.Renderer* renderer;

    internal static unsafe partial NAS2D.Renderer* RendererInstance(NAS2D.Renderer* p0)
    {
        if (renderer == null)
        {
            renderer = (NAS2D.Renderer*)@new(4u);
        }
        return renderer;
    }

    /// <summary>The characters of a std::string (inline below 16 bytes of capacity, else on the heap).</summary>
    internal static unsafe string ManagedString(std.am* text)
    {
        std.ah data;
        GetStringData(text, &data);
        return new string((sbyte*)*(int*)&data, 0, *(int*)((byte*)text + 16));
    }

    /// <summary>One line: the call, its numbers, then any text.</summary>
    internal static void Draw(string call, float x, float y, params object[] values)
    {
        string line = call + " " + x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture);
        foreach (object value in values)
        {
            line += " " + Convert.ToString(value, CultureInfo.InvariantCulture);
        }
        Console.Out.WriteLine(line);
    }

    internal static unsafe partial void RendererDrawImage(NAS2D.Renderer* p0, NAS2D.Image* p1, float p2, float p3, float p4)
    {
        Draw("image " + ManagedString((std.am*)p1), p2, p3, p4);
    }

    internal static unsafe partial void RendererDrawSubImage(NAS2D.Renderer* p0, NAS2D.Image* p1, float p2, float p3, float p4, float p5, float p6, float p7)
    {
        Draw("subimage " + ManagedString((std.am*)p1), p2, p3, p4, p5, p6, p7);
    }
}
