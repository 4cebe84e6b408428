/*
 * Gives raw-memory widgets their behaviour: a base Control at fixed byte offsets holds a
 * rectangle, enabled and visible flags, text and a parent pointer, and the Button and IconGrid
 * constructors call ControlConstruct before filling their own fields. Each widget subscribes
 * itself to the EventHandler's mouse signals, so every click reaches every widget. Each widget
 * then checks the button, its visibility and the click position before emitting its own signal to
 * the handler given at creation.
 */
using NAS2D;

/// <summary>
/// Control (52 bytes): +4 Rectangle_2df, +20 enabled, +21 visible, +24 text (std::string),
/// +48 parent control. Button (132): +52 pressed, +53 toggles, +56 click signal. IconGrid (160):
/// +52 hover index, +56 selection, +60 icon size, +64 margin, +68 icon sheet Image,
/// +132 columns and rows, +140 the vector of 32-byte items (Point_2df, name),
/// +152 selection-changed signal.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// New controls start enabled and visible; a null parent ends the chain that ControlShown
    /// climbs.
    /// </summary>
    internal static unsafe void ControlConstruct(Control* c, Control* parent, string text, float x, float y, float width, float height)
    {
        float* rect = (float*)((nint)c + 4);
        rect[0] = x;
        rect[1] = y;
        rect[2] = width;
        rect[3] = height;
        *(sbyte*)((nint)c + 20) = 1;
        *(sbyte*)((nint)c + 21) = 1;
        ConstructString((std.am*)((nint)c + 24));
        AssignString((std.am*)((nint)c + 24), text);
        *(int*)((nint)c + 48) = (int)parent;
    }

    /// <summary>A std::string made with new, holding the text.</summary>
    internal static unsafe std.am* StringCreate(string text)
    {
        std.am* str = ConstructString((std.am*)@new(24u));
        AssignString(str, text);
        return str;
    }

    internal static unsafe void AssignString(std.am* str, string text)
    {
        // Only the low byte of each char is kept, so plain ASCII text passes unchanged; bkd gets
        // the text length, not counting the buffer's extra byte.
        sbyte* chars = stackalloc sbyte[text.Length + 1];
        for (int i = 0; i < text.Length; i++)
        {
            chars[i] = (sbyte)text[i];
        }
        bkd(str, chars, (uint)text.Length);
    }

    internal static unsafe Rectangle_2df* ControlRect(Control* c)
    {
        return (Rectangle_2df*)((nint)c + 4);
    }

    internal static unsafe void ControlEnabled(Control* c, bool enabled)
    {
        *(sbyte*)((nint)c + 20) = (sbyte)(enabled ? 1 : 0);
    }

    internal static unsafe bool ControlEnabled(Control* c)
    {
        return *(sbyte*)((nint)c + 20) != 0;
    }

    internal static unsafe void ControlVisible(Control* c, bool visible)
    {
        *(sbyte*)((nint)c + 21) = (sbyte)(visible ? 1 : 0);
    }

    internal static unsafe bool ControlVisible(Control* c)
    {
        return *(sbyte*)((nint)c + 21) != 0;
    }

    /// <summary>Visible, and so are the controls it sits in.</summary>
    internal static unsafe bool ControlShown(Control* c)
    {
        // A button inside a hidden dialog is not shown, even with its own visible flag set.
        return c == null || (ControlVisible(c) && ControlShown((Control*)*(int*)((nint)c + 48)));
    }

    internal static unsafe bool ControlContains(Control* c, int x, int y)
    {
        Rectangle_2df* rect = ControlRect(c);
        // The rectangle's floats are truncated to ints for the test; the enabled flag is not
        // checked here, so ButtonOnMouseDown checks it itself.
        return ControlShown(c) && IsPointInRect(x, y, (int)RectanglefX(rect), (int)RectanglefY(rect), (int)RectanglefWidth(rect), (int)RectanglefHeight(rect));
    }

    internal static unsafe void ControlDrawText(Control* c, string text)
    {
        // Draws at the rectangle's top-left corner; the stored text is used only when the caller
        // passes it in, as ButtonDraw does.
        RendererDrawText(RendererInstance(null), text, RectanglefX(ControlRect(c)), RectanglefY(ControlRect(c)));
    }

    internal static unsafe void ButtonSetPressed(Button* b, bool pressed)
    {
        *(sbyte*)((nint)b + 52) = (sbyte)(pressed ? 1 : 0);
    }

    internal static unsafe bool ButtonPressed(Button* b)
    {
        return *(sbyte*)((nint)b + 52) != 0;
    }

    /// <summary>A button that reacts to the mouse itself; click calls handler(target).</summary>
    internal static unsafe void ButtonConstruct(Button* b, Control* parent, string text, float x, float y, bool toggles, void* target, void* handler)
    {
        // Buttons are always 64 by 24, so the bar buttons 72 pixels apart and the dialog buttons
        // 30 apart never overlap.
        ControlConstruct((Control*)b, parent, text, x, y, 64f, 24f);
        *(sbyte*)((nint)b + 52) = 0;
        *(sbyte*)((nint)b + 53) = (sbyte)(toggles ? 1 : 0);
        // The click signal is constructed before the handler is connected to it.
        TreeConstruct((std.at*)((nint)b + 56));
        SignalConnect((void*)((nint)b + 56), target, handler);
        SignalConnect(EventMouseButtonDown(EventHandlerInstance(null)), b, (void*)(delegate*<Button*, MouseButton, int, int, void>)&ButtonOnMouseDown);
    }

    /// <summary>A left click inside a shown, enabled button toggles it (if it toggles) and emits its click.</summary>
    internal static unsafe void ButtonOnMouseDown(Button* b, MouseButton button, int x, int y)
    {
        if (button == MouseButton.BUTTON_LEFT && ControlEnabled((Control*)b) && ControlContains((Control*)b, x, y))
        {
            // A toggling button flips its pressed flag before emitting, so a handler such as
            // StructuresButtonClicked reads the new state.
            if (*(sbyte*)((nint)b + 53) != 0)
            {
                ButtonSetPressed(b, !ButtonPressed(b));
            }
            SignalEmit((Gallant.Signal0*)((nint)b + 56));
        }
    }

    internal static unsafe void ButtonDraw(Button* b)
    {
        if (ControlShown((Control*)b))
        {
            ControlDrawText((Control*)b, "button " + ManagedString((std.am*)((nint)b + 24)) + (ButtonPressed(b) ? " pressed" : "") + (ControlEnabled((Control*)b) ? "" : " disabled"));
        }
    }

    /// <summary>An icon grid that tracks the mouse itself; a picked item calls handler(target).</summary>
    internal static unsafe void IconGridCreate(IconGrid* grid, Control* parent, float x, float y, float width, float height, void* target, void* handler)
    {
        ControlConstruct((Control*)grid, parent, "", x, y, width, height);
        IconGridConstruct(grid);
        ImageLoad((Image*)((nint)grid + 68), "ui/icons.png");
        TreeConstruct((std.at*)((nint)grid + 152));
        SignalConnect((void*)((nint)grid + 152), target, handler);
        // A 32-pixel icon with a 4-pixel margin gives the 36-pixel cells that IconGridDraw lays
        // out.
        IconGridSetIconSize(grid, 32);
        IconGridSetIconMargin(grid, 4);
        SignalConnect(EventMouseMotion(EventHandlerInstance(null)), grid, (void*)(delegate*<IconGrid*, int, int, int, int, void>)&IconGridOnMouseMove);
        SignalConnect(EventMouseButtonDown(EventHandlerInstance(null)), grid, (void*)(delegate*<IconGrid*, MouseButton, int, int, void>)&IconGridOnMouseDown);
    }

    /// <summary>Adds an item: its place on the icon sheet, then its name.</summary>
    internal static unsafe void IconGridAddItem(IconGrid* grid, string name, float sheetX, float sheetY)
    {
        // A temporary 32-byte item, holding the sheet position as two floats and then the name at
        // +8, is pushed with a 32-byte stride and deleted right after.
        IconGrid.IconGridItem* item = IconGridItemConstruct((IconGrid.IconGridItem*)@new(32u));
        *(float*)item = sheetX;
        *((float*)item + 1) = sheetY;
        AssignString((std.am*)((nint)item + 8), name);
        VectorPushBack((void*)((nint)grid + 140), item, 32u, (void*)(delegate*<uint, IconGrid.IconGridItem*, bool, IconGrid.IconGridItem*>)&AllocateIconGridItems, (void*)(delegate*<IconGrid.IconGridItem*, uint, void>)&DeallocateIconGridItems);
        delete(item);
    }

    internal static unsafe int IconGridCount(IconGrid* grid)
    {
        // End minus begin gives bytes, and shifting by 5 divides by the 32-byte item size: three
        // items span 96 bytes and count 3.
        return (*(int*)((nint)grid + 144) - *(int*)((nint)grid + 140)) >> 5;
    }

    internal static unsafe string IconGridItemName(IconGrid* grid, int index)
    {
        return ManagedString((std.am*)(*(int*)((nint)grid + 140) + index * 32 + 8));
    }

    /// <summary>A left click on an item of a shown grid selects it and emits the selection change.</summary>
    internal static unsafe void IconGridOnMouseDown(IconGrid* grid, MouseButton button, int x, int y)
    {
        if (button == MouseButton.BUTTON_LEFT && ControlShown((Control*)grid))
        {
            // The move handler runs at the click point with zero deltas before the hover index at
            // +52 is read, so the pick follows the click rather than the last motion event.
            IconGridOnMouseMove(grid, x, y, 0, 0);
            int index = *(int*)((nint)grid + 52);
            // A negative hover index means no item was hit: nothing is selected or emitted.
            if (index >= 0)
            {
                IconGridSetSelection(grid, index);
                SignalEmit((Gallant.Signal0*)((nint)grid + 152));
            }
        }
    }

    internal static unsafe void IconGridDraw(IconGrid* grid)
    {
        if (!ControlShown((Control*)grid))
        {
            return;
        }
        int cell = *(int*)((nint)grid + 60) + *(int*)((nint)grid + 64);
        // Items fill row by row: with 5 columns and 36-pixel cells, item 7 sits in column 2, row
        // 1, at 72, 36 from the grid's corner.
        int columns = *PointX((Point_2d*)((nint)grid + 132));
        for (int i = 0; i < IconGridCount(grid); i++)
        {
            float* item = (float*)(*(int*)((nint)grid + 140) + i * 32);
            float x = RectanglefX(ControlRect((Control*)grid)) + i % columns * cell;
            float y = RectanglefY(ControlRect((Control*)grid)) + i / columns * cell;
            // The sub-image is always 32 by 32 at the item's stored sheet position, whatever the
            // icon size at +60.
            RendererDrawSubImage(RendererInstance(null), (Image*)((nint)grid + 68), x, y, item[0], item[1], 32f, 32f);
            RendererDrawText(RendererInstance(null), "item " + IconGridItemName(grid, i) + (*(int*)((nint)grid + 52) == i ? " hover" : "") + (*(int*)((nint)grid + 56) == i ? " selected" : ""), x, y);
        }
    }

    /// <summary>
    /// GameStatePick and GameStateOnRobotSelected treat -1 as nothing picked.
    /// </summary>
    internal static unsafe void IconGridClearSelection(IconGrid* grid)
    {
        *(int*)((nint)grid + 56) = -1;
    }
}
