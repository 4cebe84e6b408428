// Stand-in for NAS2D's Point_2d (x, y ints), Point_2df (x, y floats) and Rectangle_2df
// (x, y, width, height floats).
internal unsafe partial class Module1
{
    /// <summary>
    /// Reads points and rectangles in place as consecutive ints or floats; the right and bottom
    /// edges lie outside a rectangle.
    /// </summary>
    internal static unsafe partial int* PointX(NAS2D.Point_2d* p0)
    {
        return (int*)p0;
    }

    internal static unsafe partial int* PointY(NAS2D.Point_2d* p0)
    {
        return (int*)p0 + 1;
    }

    internal static unsafe partial void PointSet(NAS2D.Point_2d* p0, int p1, int p2)
    {
        *(int*)p0 = p1;
        *((int*)p0 + 1) = p2;
    }

    internal static unsafe partial NAS2D.Point_2df* PointfCreate(NAS2D.Point_2df* p0)
    {
        *(float*)p0 = 0f;
        *((float*)p0 + 1) = 0f;
        return p0;
    }

    internal static partial bool IsPointInRect(int p0, int p1, int p2, int p3, int p4, int p5)
    {
        return p0 >= p2 && p0 < p2 + p4 && p1 >= p3 && p1 < p3 + p5;
    }

    internal static unsafe partial float RectanglefX(NAS2D.Rectangle_2df* p0)
    {
        return *(float*)p0;
    }

    internal static unsafe partial float RectanglefY(NAS2D.Rectangle_2df* p0)
    {
        return *((float*)p0 + 1);
    }

    internal static unsafe partial float RectanglefWidth(NAS2D.Rectangle_2df* p0)
    {
        return *((float*)p0 + 2);
    }

    internal static unsafe partial float RectanglefHeight(NAS2D.Rectangle_2df* p0)
    {
        return *((float*)p0 + 3);
    }
}
