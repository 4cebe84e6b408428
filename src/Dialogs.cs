/*
 * Builds and drives three dialogs placed at x 540, at y 0, 220 and 360. Each dialog is a
 * parentless Control built first, so its embedded buttons or IconGrid can name it as parent and
 * are hidden along with it. Show functions store what the dialog is about and make it visible;
 * draw functions render text only while it is visible. The digger buttons lead to the selection
 * signal that GameStateOnDiggerSelection receives, and the factory grid writes the chosen
 * production into the factory.
 */
using NAS2D;

/// <summary>
/// The dialogs at the right of the game screen. DiggerDirection: buttons Down +64, North +196,
/// East +328, South +460, West +592, the selection signal +856, TilePositionInfo +864.
/// FactoryProduction: +64 factory, +68 production picked, +152 its IconGrid. TileInspector:
/// +64 Tile*, +68 x, +72 y, +76 depth.
/// </summary>
internal unsafe partial class Module1
{
    internal static unsafe void DiggerDirectionCreate(DiggerDirection* dialog, GameState* game)
    {
        ControlConstruct((Control*)dialog, null, "Digger Direction", 540f, 0f, 240f, 200f);
        DiggerDirectionInit(dialog);
        // The five buttons sit 132 bytes apart, a Button's size, and 30 pixels apart on screen;
        // none toggles, and each click calls its own handler with the dialog.
        ButtonConstruct((Button*)((nint)dialog + 64), (Control*)dialog, "down", 548f, 30f, false, dialog, (void*)(delegate*<DiggerDirection*, void>)&DiggerDirectionOnDownPressed);
        ButtonConstruct((Button*)((nint)dialog + 196), (Control*)dialog, "north", 548f, 60f, false, dialog, (void*)(delegate*<DiggerDirection*, void>)&DiggerDirectionOnNorthPressed);
        ButtonConstruct((Button*)((nint)dialog + 328), (Control*)dialog, "east", 548f, 90f, false, dialog, (void*)(delegate*<DiggerDirection*, void>)&DiggerDirectionOnEastPressed);
        ButtonConstruct((Button*)((nint)dialog + 460), (Control*)dialog, "south", 548f, 120f, false, dialog, (void*)(delegate*<DiggerDirection*, void>)&DiggerDirectionOnSouthPressed);
        ButtonConstruct((Button*)((nint)dialog + 592), (Control*)dialog, "west", 548f, 150f, false, dialog, (void*)(delegate*<DiggerDirection*, void>)&DiggerDirectionOnWestPressed);
        TreeConstruct((std.at*)((nint)dialog + 856));
        SignalConnect((void*)((nint)dialog + 856), game, (void*)(delegate*<GameState*, DiggerDirection.DiggerSelection, TilePositionInfo*, void>)&GameStateOnDiggerSelection);
        DialogConnect(dialog, (void*)(delegate*<DiggerDirection*, MouseButton, int, int, void>)&DiggerDirectionOnMouseDown, (void*)(delegate*<DiggerDirection*, MouseButton, int, int, void>)&DiggerDirectionOnMouseUp);
    }

    /// <summary>
    /// Events reach the dialogs through these global connections; GameStateDestroy's
    /// EventsDisconnect drops them because the dialogs lie inside the GameState object.
    /// </summary>
    private static unsafe void DialogConnect(void* dialog, void* onMouseDown, void* onMouseUp)
    {
        SignalConnect(EventMouseButtonDown(EventHandlerInstance(null)), dialog, onMouseDown);
        SignalConnect(EventMouseButtonUp(EventHandlerInstance(null)), dialog, onMouseUp);
    }

    internal static unsafe void DiggerDirectionDraw(DiggerDirection* dialog)
    {
        if (ControlVisible((Control*)dialog))
        {
            // TilePositionInfo is read as ints: [1] depth, [2] x, [3] y, the same order
            // GameStateOnDiggerSelection uses.
            int* position = (int*)((nint)dialog + 864);
            ControlDrawText((Control*)dialog, "Digger Direction at " + position[2] + " " + position[3] + " depth " + position[1]);
            for (int offset = 64; offset <= 592; offset += 132)
            {
                ButtonDraw((Button*)((nint)dialog + offset));
            }
        }
    }

    internal static unsafe void FactoryProductionCreate(FactoryProduction* dialog)
    {
        ControlConstruct((Control*)dialog, null, "Factory Production", 540f, 220f, 240f, 120f);
        // The grid's parent is the dialog, so ControlShown hides the grid whenever the dialog is
        // hidden.
        IconGrid* grid = (IconGrid*)((nint)dialog + 152);
        IconGridCreate(grid, (Control*)dialog, 540f, 240f, 240f, 80f, dialog, (void*)(delegate*<FactoryProduction*, void>)&FactoryProductionOnProductionSelected);
        ControlVisible((Control*)grid, true);
        FactoryProductionConstruct(dialog);
        DialogConnect(dialog, (void*)(delegate*<FactoryProduction*, MouseButton, int, int, void>)&FactoryProductionOnMouseDown, (void*)(delegate*<FactoryProduction*, MouseButton, int, int, void>)&FactoryProductionOnMouseUp);
    }

    /// <summary>Shows the dialog for the factory, its grid listing the factory's production types.</summary>
    internal static unsafe void FactoryProductionShow(FactoryProduction* dialog, Factory* factory)
    {
        // The factory is kept for the selection handler, and its current production at +464 is
        // copied to +68 for the title.
        IconGrid* grid = (IconGrid*)((nint)dialog + 152);
        *(int*)((nint)dialog + 64) = (int)factory;
        *(int*)((nint)dialog + 68) = *(int*)((nint)factory + 464);
        IconGridClear(grid);
        // The grid is rebuilt from the factory's array of 4-byte production types between +472 and
        // +476; type 3, for example, takes the icon at sheet x 64 on row 96.
        for (int type = *(int*)((nint)factory + 472); type != *(int*)((nint)factory + 476); type += 4)
        {
            IconGridAddItem(grid, ((Factory.ProductionType)(*(int*)type)).ToString(), (*(int*)type - 1) * 32f, 96f);
        }
        ControlVisible((Control*)dialog, true);
    }

    /// <summary>The picked production type becomes the factory's, with its turns; the dialog closes.</summary>
    internal static unsafe void FactoryProductionOnProductionSelected(FactoryProduction* dialog)
    {
        // The grid's selection, at dialog +208, indexes the factory's type array directly, which
        // works because FactoryProductionShow added the items in that array's order.
        int index = *(int*)((nint)dialog + 152 + 56);
        Factory* factory = (Factory*)*(int*)((nint)dialog + 64);
        // Type 3 then sets the factory's turns at +468 to 2 + 3 = 5.
        int type = *(int*)(*(int*)((nint)factory + 472) + index * 4);
        *(int*)((nint)dialog + 68) = type;
        *(int*)((nint)factory + 464) = type;
        *(int*)((nint)factory + 468) = 2 + type;
        ControlVisible((Control*)dialog, false);
    }

    internal static unsafe void FactoryProductionDraw(FactoryProduction* dialog)
    {
        if (ControlVisible((Control*)dialog))
        {
            // The title shows the production copied to +68; the grid checks its own visibility
            // when drawn.
            ControlDrawText((Control*)dialog, "Factory Production " + (Factory.ProductionType)(*(int*)((nint)dialog + 68)));
            IconGridDraw((IconGrid*)((nint)dialog + 152));
        }
    }

    internal static unsafe void TileInspectorCreate(TileInspector* dialog)
    {
        ControlConstruct((Control*)dialog, null, "Tile Inspector", 540f, 360f, 240f, 100f);
        TileInspectorConstruct(dialog);
        DialogConnect(dialog, (void*)(delegate*<TileInspector*, MouseButton, int, int, void>)&TileInspectorOnMouseDown, (void*)(delegate*<TileInspector*, MouseButton, int, int, void>)&TileInspectorOnMouseUp);
    }

    /// <summary>
    /// Nothing is checked here; the stored tile pointer is where TileInspectorDraw later reads the
    /// tile's flags and mine.
    /// </summary>
    internal static unsafe void TileInspectorShow(TileInspector* dialog, Tile* tile, int x, int y, int depth)
    {
        *(int*)((nint)dialog + 64) = (int)tile;
        *(int*)((nint)dialog + 68) = x;
        *(int*)((nint)dialog + 72) = y;
        *(int*)((nint)dialog + 76) = depth;
        ControlVisible((Control*)dialog, true);
    }

    internal static unsafe void TileInspectorDraw(TileInspector* dialog)
    {
        if (!ControlVisible((Control*)dialog))
        {
            return;
        }
        // The byte at +12 is set when a digger opens the tile, and +13 when a dozer finishes
        // there, both in GameStateOnRobotTaskComplete.
        int tile = *(int*)((nint)dialog + 64);
        string text = "Tile Inspector " + *(int*)((nint)dialog + 68) + " " + *(int*)((nint)dialog + 72) + " depth " + *(int*)((nint)dialog + 76)
            + (*(sbyte*)(tile + 12) != 0 ? " excavated" : "") + (*(sbyte*)(tile + 13) != 0 ? " bulldozed" : "");
        // A null mine pointer at +8 leaves the mine part off the line.
        Mine* mine = (Mine*)*(int*)(tile + 8);
        if (mine != null)
        {
            MineProduction production;
            // GetProduction fills the local MineProduction, and the pointer it returns is read as
            // four ints; +24 holds the mine's production rate.
            int* yields = (int*)GetProduction(mine, &production);
            text += " mine " + (Mine.ProductionRate)(*(int*)((nint)mine + 24)) + " yields " + yields[0] + " " + yields[1] + " " + yields[2] + " " + yields[3];
        }
        ControlDrawText((Control*)dialog, text);
    }
}
