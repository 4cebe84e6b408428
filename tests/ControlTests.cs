/*
 * Runs xUnit checks on the icon grid and the digger-direction control, built on raw blocks from
 * Module1.@new and read by byte offset. Grid makes a grid with some items, and the grid tests
 * check hover (+52), selection (+56) and the column and row counts (+132, +136). The digger tests
 * check the byte at +20 of five 132-byte blocks and the emits that OnDig records in static fields.
 */
using System.Collections.Generic;
using Xunit;

public unsafe class ControlTests
{
    static int I(void* p, int off) => *(int*)((byte*)p + off);
    static int Hover(IconGrid* g) => I(g, 52);
    static int Selection(IconGrid* g) => I(g, 56);

    /// <summary>
    /// These records are static and outlive each test, so the handler test clears digs before
    /// emitting.
    /// </summary>
    static readonly List<int> digs = new List<int>();
    static nint digPosition;
    static int[] digValues;
    static void OnDig(void* o, DiggerDirection.DiggerSelection s, TilePositionInfo* p)
    {
        digs.Add((int)s);
        digPosition = (nint)p;
        digValues = new[] { ((int*)p)[0], ((int*)p)[1], ((int*)p)[2], ((int*)p)[3] };
    }

    // At (10,20), 200x100, icon 32 + margin 4: 5 columns, 2 rows of 36-pixel cells.
    static IconGrid* Grid(int items, float w = 200f, float h = 100f)
    {
        // The stub allocator hands back zeroed bytes, fresh or reused, so every field
        // IconGridCreate leaves alone starts at zero.
        var g = (IconGrid*)Module1.@new(160);
        Module1.IconGridCreate(g, null, 10f, 20f, w, h, null, null);
        for (int i = 0; i < items; i++) Module1.IconGridAddItem(g, "item" + i, 0f, 0f);
        return g;
    }

    [Fact]
    public void GridSizeFollowsIconSizeAndMargin()
    {
        var g = Grid(0, 184f, 76f);
        // The counts agree with (size − 2·margin) / (icon + margin) rounded down: (184−8)/36 gives
        // 4 and (76−8)/36 gives 1; a 20-pixel cell gives 8 and 3, a 16-pixel one 11 and 4.
        Assert.Equal(4, I(g, 132)); Assert.Equal(1, I(g, 136));
        Module1.IconGridSetIconSize(g, 16);
        Assert.Equal(8, I(g, 132)); Assert.Equal(3, I(g, 136));
        Module1.IconGridSetIconMargin(g, 0);
        Assert.Equal(11, I(g, 132)); Assert.Equal(4, I(g, 136));
    }

    [Fact]
    public void HoverTracksItemUnderMouseOnlyWhenVisible()
    {
        var g = Grid(8);
        Module1.IconGridOnMouseMove(g, 90, 60, 0, 0);
        Assert.Equal(-1, Hover(g));
        Module1.ControlVisible((Control*)g, true);
        // From the corner (10,20), (90,60) lies at (80,40): column 80/36 = 2, row 40/36 = 1, index
        // 1·5 + 2 = 7.
        Module1.IconGridOnMouseMove(g, 90, 60, 0, 0);
        Assert.Equal(7, Hover(g));
        Module1.IconGridOnMouseMove(g, 90, 50, 0, 0);
        Assert.Equal(2, Hover(g));
        // Column 3, row 1 is index 8, past the last of the 8 items, so hover drops to -1.
        Module1.IconGridOnMouseMove(g, 10 + 3 * 36 + 1, 20 + 36 + 1, 0, 0);
        Assert.Equal(-1, Hover(g));
        Module1.IconGridOnMouseMove(g, 12, 22, 0, 0);
        Assert.Equal(0, Hover(g));
        Module1.IconGridOnMouseMove(g, 5, 60, 0, 0);
        Assert.Equal(-1, Hover(g));
        Module1.IconGridOnMouseMove(g, 90, 60, 0, 0);
        Module1.ControlVisible((Control*)g, false);
        Module1.IconGridOnMouseMove(g, 5, 60, 0, 0);
        Assert.Equal(7, Hover(g));

        var empty = Grid(0);
        Module1.ControlVisible((Control*)empty, true);
        *(int*)((byte*)empty + 52) = 3;
        Module1.IconGridOnMouseMove(empty, 12, 22, 0, 0);
        Assert.Equal(-1, Hover(empty));
    }

    [Fact]
    public void SelectionIgnoresOutOfRangeAndClearResetsBoth()
    {
        var g = Grid(3);
        Assert.Equal(-1, Selection(g));
        Module1.IconGridSetSelection(g, 2);
        Assert.Equal(2, Selection(g));
        Module1.IconGridSetSelection(g, -1);
        // Both -1 and 3, the item count, are out of range and leave the selection at 2.
        Module1.IconGridSetSelection(g, 3);
        Assert.Equal(2, Selection(g));
        Module1.ControlVisible((Control*)g, true);
        Module1.IconGridOnMouseMove(g, 12, 22, 0, 0);
        Assert.Equal(0, Hover(g));
        Module1.IconGridClear(g);
        Assert.Equal(-1, Hover(g)); Assert.Equal(-1, Selection(g));
        Assert.Equal(0, Module1.IconGridCount(g));
        Module1.IconGridSetSelection(g, 0);
        Assert.Equal(-1, Selection(g));
    }

    [Fact]
    public void DiggerDirectionEnablesEitherDownOrTheLateralButtons()
    {
        var d = (DiggerDirection*)Module1.@new(880);
        // The block checked for down starts at +64, the four others at 132-byte steps from +196.
        int[] lateral = { 196, 328, 460, 592 };
        Module1.DiggerDirectionLateralOnly(d);
        Assert.Equal(0, *((byte*)d + 64 + 20));
        foreach (int off in lateral) Assert.Equal(1, *((byte*)d + off + 20));
        Module1.DiggerDirectionDownOnly(d);
        Assert.Equal(1, *((byte*)d + 64 + 20));
        foreach (int off in lateral) Assert.Equal(0, *((byte*)d + off + 20));
    }

    [Fact]
    public void DiggerDirectionHandlersEmitSelection()
    {
        var d = (DiggerDirection*)Module1.@new(880);
        var tile = (Tile*)Module1.@new(24);
        Module1.DiggerDirectionSetParameters(d, tile, 4, 5, 2);
        // The object was never constructed, so the signal's storage at +856 is built by hand
        // before OnDig is connected.
        Module1.TreeConstruct((std.at*)((nint)d + 856));
        Module1.SignalConnect((void*)((nint)d + 856), d, (void*)(delegate*<void*, DiggerDirection.DiggerSelection, TilePositionInfo*, void>)&OnDig);
        digs.Clear();
        Module1.DiggerDirectionOnDownPressed(d);
        Module1.DiggerDirectionOnDownClicked(d);
        Module1.DiggerDirectionOnNorthPressed(d);
        Module1.DiggerDirectionOnSouthPressed(d);
        Module1.DiggerDirectionOnEastPressed(d);
        Module1.DiggerDirectionOnWestPressed(d);
        var s = new[] { DiggerDirection.DiggerSelection.Down, DiggerDirection.DiggerSelection.Down, DiggerDirection.DiggerSelection.North,
            DiggerDirection.DiggerSelection.South, DiggerDirection.DiggerSelection.East, DiggerDirection.DiggerSelection.West };
        Assert.Equal(System.Array.ConvertAll(s, x => (int)x), digs.ToArray());
        // Every emit passes the same record at +864, which holds the tile, then the last argument
        // 2, then 4 and 5.
        Assert.Equal((nint)d + 864, digPosition);
        Assert.Equal(new[] { (int)tile, 2, 4, 5 }, digValues);
    }
}
