/*
 * Runs the game screen as a State: GameStateConstruct lays out the 4400-byte object, creates the
 * map, robot pool, structures, buttons, grids and dialogs, and points the object at a shared table
 * of initialize, update and destroy entries. A bar button opens a picker grid, a pick sets the
 * placing mode at +4 and its value at +8, and a left click on the map then places a structure or
 * tube or dispatches a robot. Robots on tasks sit in a list of 20-byte entries; their completion
 * and death signals mark tiles and drop the entry. GameStateUpdate draws the shown depth as text.
 */
using System.Collections.Generic;
using NAS2D;

/// <summary>
/// GameState (4400 bytes): +4 placing mode (0 none, 1 structure, 2 tube, 3 robot),
/// +8 what is placed (structure kind, tube connector kind, robot type), +12 the depth shown,
/// +16 RobotPool, +52 the robot list: a vector of (Robot*, TilePositionInfo), +228 TileMap, +820 the
/// Command Center's position, +860 StructureManager, +952 resources, +1024 their snapshot, +1096
/// the turn's change, +4320 turn. Buttons: +1252 structures, +1384 tubes, +1516 robots, +1648
/// connections overlay, +1780 end turn. IconGrids: +2044 structures, +2204 robots, +2364 tubes.
/// Dialogs: DiggerDirection +2524, FactoryProduction +3404,
/// TileInspector +3724. The map's tiles are 32 pixels square from the top left corner.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// Built on the first construct and then shared, so every GameState's first word points at the
    /// same table.
    /// </summary>
    private static int* gameStateTable;

    internal static unsafe GameState* GameStateConstruct(GameState* c)
    {
        if (gameStateTable == null)
        {
            gameStateTable = StateTable((void*)(delegate*<GameState*, void>)&GameStateInitialize, (void*)(delegate*<GameState*, State*>)&GameStateUpdate, (void*)(delegate*<GameState*, void>)&GameStateDestroy);
        }
        *(int*)c = (int)gameStateTable;
        RobotPoolConstruct((RobotPool*)((nint)c + 16), 2, 2, 1);
        TileMapConstruct((TileMap*)((nint)c + 228), 16, 12, 2);
        StructureManagerConstruct((StructureManager*)((nint)c + 860));
        ResourcesConstruct((Resources*)((nint)c + 952));
        ResourcesConstruct((Resources*)((nint)c + 1024));
        ResourcesConstruct((Resources*)((nint)c + 1096));
        // The Command Center goes at tile 8, 6 on depth 0, and the same point is stored at +820 as
        // the start of GameStateCheckConnections' walk.
        PointSet((Point_2d*)((nint)c + 820), 8, 6);
        StructureManagerAdd((StructureManager*)((nint)c + 860), StructureCreate(KindCommandCenter, 0), TileMapGetTile((TileMap*)((nint)c + 228), 8, 6, 0), 8, 6, 0);

        // Bar buttons sit on y 560, 72 pixels apart; all but the turns button toggle.
        ButtonConstruct((Button*)((nint)c + 1252), null, "structures", 0f, 560f, true, c, (void*)(delegate*<GameState*, void>)&StructuresButtonClicked);
        ControlEnabled((Control*)((nint)c + 1252), false);
        ButtonConstruct((Button*)((nint)c + 1384), null, "tubes", 72f, 560f, true, c, (void*)(delegate*<GameState*, void>)&TubesButtonClicked);
        ButtonConstruct((Button*)((nint)c + 1516), null, "robots", 144f, 560f, true, c, (void*)(delegate*<GameState*, void>)&RobotsButtonClicked);
        ButtonConstruct((Button*)((nint)c + 1648), null, "connections", 216f, 560f, true, c, (void*)(delegate*<GameState*, void>)&ConnectionsButtonClicked);
        ButtonConstruct((Button*)((nint)c + 1780), null, "turns", 288f, 560f, false, c, (void*)(delegate*<GameState*, void>)&TurnsButtonClicked);

        // The three grids share one rectangle; only a shown one reacts to clicks, since
        // IconGridOnMouseDown checks ControlShown.
        IconGridCreate((IconGrid*)((nint)c + 2044), null, 0f, 400f, 400f, 110f, c, (void*)(delegate*<GameState*, void>)&GameStateOnStructureSelected);
        IconGridCreate((IconGrid*)((nint)c + 2204), null, 0f, 400f, 400f, 110f, c, (void*)(delegate*<GameState*, void>)&GameStateOnRobotSelected);
        IconGridCreate((IconGrid*)((nint)c + 2364), null, 0f, 400f, 400f, 110f, c, (void*)(delegate*<GameState*, void>)&GameStateOnTubeSelected);
        // Item order fixes the tube kinds: GameStateOnTubeSelected adds 1 to the index, so
        // Intersection, East-West and North-South become 1, 2 and 3.
        IconGridAddItem((IconGrid*)((nint)c + 2364), "Tube Intersection", 0f, 0f);
        IconGridAddItem((IconGrid*)((nint)c + 2364), "Tube East-West", 32f, 0f);
        IconGridAddItem((IconGrid*)((nint)c + 2364), "Tube North-South", 64f, 0f);
        RobotsGridFill(c);

        DiggerDirectionCreate((DiggerDirection*)((nint)c + 2524), c);
        FactoryProductionCreate((FactoryProduction*)((nint)c + 3404));
        TileInspectorCreate((TileInspector*)((nint)c + 3724));
        return c;
    }

    internal static unsafe void GameStateInitialize(GameState* c)
    {
        // Map clicks share mouse-down with every button and grid, so GameStateOnMouseDown also
        // sees clicks meant for them and acts only on tiles the map contains.
        SignalConnect(EventMouseButtonDown(EventHandlerInstance(null)), c, (void*)(delegate*<GameState*, MouseButton, int, int, void>)&GameStateOnMouseDown);
        SignalConnect(EventKeyDown(EventHandlerInstance(null)), c, (void*)(delegate*<GameState*, KeyCode, KeyModifier, bool, void>)&GameStateOnKeyDown);
    }

    internal static unsafe void GameStateDestroy(GameState* c)
    {
        // Passing the object's full size, 4400 bytes, also drops the connections of the buttons,
        // grids and dialogs embedded in it.
        EventsDisconnect(c, 4400u);
    }

    /// <summary>Drops every EventHandler connection whose object lies in [start, start + size).</summary>
    internal static unsafe void EventsDisconnect(void* start, uint size)
    {
        NAS2D.EventHandler* events = EventHandlerInstance(null);
        for (int offset = 0; offset < 40; offset += 8)
        {
            foreach (KeyValuePair<int, int> connection in SignalConnections((void*)((nint)events + offset)))
            {
                // The unsigned compare tests both bounds at once: an object 4 bytes before start
                // gives a difference of -4, which as a uint is 4294967292 and fails.
                if ((uint)(connection.Key - (int)start) < size)
                {
                    SignalDisconnect((void*)((nint)events + offset), (void*)connection.Key, (void*)connection.Value);
                }
            }
        }
    }

    /// <summary>Grids and dialogs hidden, the picker buttons released.</summary>
    internal static unsafe void GameStateHideUi(GameState* c)
    {
        ControlVisible((Control*)((nint)c + 2044), false);
        ControlVisible((Control*)((nint)c + 2204), false);
        ControlVisible((Control*)((nint)c + 2364), false);
        ControlVisible((Control*)((nint)c + 2524), false);
        ControlVisible((Control*)((nint)c + 3404), false);
        ControlVisible((Control*)((nint)c + 3724), false);
        // Only the three picker buttons are released; the connections button keeps its state.
        ButtonSetPressed((Button*)((nint)c + 1252), false);
        ButtonSetPressed((Button*)((nint)c + 1384), false);
        ButtonSetPressed((Button*)((nint)c + 1516), false);
    }

    internal static unsafe void StructuresButtonClicked(GameState* c)
    {
        // Same pattern as TubesButtonClicked, for button 1252 and grid 2044.
        Button* button = (Button*)((nint)c + 1252);
        // ButtonOnMouseDown has already flipped the button, so this is the new state; it is saved
        // before GameStateHideUi releases every picker button, and restored after.
        bool val = ButtonPressed(button);
        GameStateHideUi(c);
        ButtonSetPressed(button, val);
        ButtonSetPressed((Button*)((nint)c + 1384), false);
        ButtonSetPressed((Button*)((nint)c + 1516), false);
        if (val)
        {
            ControlVisible((Control*)((nint)c + 2044), true);
        }
    }

    /// <summary>The structures that can be built, in kind order from the Agridome.</summary>
    internal static unsafe void StructuresGridFill(GameState* c)
    {
        IconGrid* grid = (IconGrid*)((nint)c + 2044);
        IconGridClear(grid);
        for (int kind = KindAgridome; kind <= KindFactory; kind++)
        {
            // Grid index i is kind KindAgridome + i, which GameStateOnStructureSelected relies on
            // when it adds KindAgridome back.
            IconGridAddItem(grid, StructureNames[kind], (kind - KindAgridome) * 32f, 32f);
        }
    }

    internal static unsafe void RobotsGridFill(GameState* c)
    {
        IconGrid* grid = (IconGrid*)((nint)c + 2204);
        IconGridClear(grid);
        for (RobotPool.RobotType type = RobotPool.RobotType.ROBO_DIGGER; type <= RobotPool.RobotType.ROBO_MINER; type++)
        {
            // Unavailable types are skipped, so a grid index need not equal the robot type;
            // GameStateOnRobotSelected therefore maps the item name back to a type.
            if (RobotAvailable((RobotPool*)((nint)c + 16), type))
            {
                IconGridAddItem(grid, RobotNames[(int)type], (int)type * 32f, 64f);
            }
        }
    }

    internal static unsafe void GameStateClearMode(GameState* c)
    {
        *(int*)((nint)c + 4) = 0;
        *(int*)((nint)c + 8) = 0;
    }

    /// <summary>
    /// Reads the grid's selection at gridOffset + 56 and sets the mode and first + index; a
    /// negative selection leaves the mode as it was.
    /// </summary>
    private static unsafe void GameStatePick(GameState* c, int gridOffset, int mode, int first)
    {
        int index = *(int*)((nint)c + gridOffset + 56);
        if (index >= 0)
        {
            *(int*)((nint)c + 4) = mode;
            *(int*)((nint)c + 8) = first + index;
        }
    }

    internal static unsafe void GameStateOnStructureSelected(GameState* c)
    {
        GameStatePick(c, 2044, 1, KindAgridome);
    }

    internal static unsafe void GameStateOnTubeSelected(GameState* c)
    {
        GameStatePick(c, 2364, 2, 1);
    }

    internal static unsafe void GameStateOnRobotSelected(GameState* c)
    {
        IconGrid* grid = (IconGrid*)((nint)c + 2204);
        if (*(int*)((nint)grid + 56) >= 0)
        {
            *(int*)((nint)c + 4) = 3;
            *(int*)((nint)c + 8) = System.Array.IndexOf(RobotNames, IconGridItemName(grid, *(int*)((nint)grid + 56)));
        }
    }

    internal static unsafe void GameStateOnKeyDown(GameState* c, KeyCode key, KeyModifier mod, bool repeat)
    {
        // Relies on the digit key codes being consecutive from KEY_0: KEY_2 gives depth 2, taken
        // only if the map has that depth; other keys fall outside 0 to 9.
        int depth = key - KeyCode.KEY_0;
        if (depth >= 0 && depth <= 9 && TileMapContains((TileMap*)((nint)c + 228), 0, 0, depth))
        {
            *(int*)((nint)c + 12) = depth;
        }
    }

    /// <summary>A click on the map: a right click clears the selections and inspects the tile or its factory; a left click places or sends what is picked.</summary>
    internal static unsafe void GameStateOnMouseDown(GameState* c, MouseButton button, int x, int y)
    {
        TileMap* map = (TileMap*)((nint)c + 228);
        // Pixels become tiles by dividing by 32: a click at 100, 70 hits tile 3, 2 on the shown
        // depth.
        int tx = x / 32, ty = y / 32, depth = *(int*)((nint)c + 12);
        // The sign checks are needed because integer division truncates toward zero: x = -10 gives
        // tile 0 and would otherwise land on the first column.
        if (x < 0 || y < 0 || !TileMapContains(map, tx, ty, depth))
        {
            return;
        }
        Tile* tile = TileMapGetTile(map, tx, ty, depth);
        Structure* s = TileStructure(tile);
        if (button == MouseButton.BUTTON_RIGHT)
        {
            GameStateClearSelections(c);
            GameStateClearMode(c);
            GameStateHideUi(c);
            // The structure kind is at +128: a factory opens its production dialog, and any other
            // tile opens the inspector.
            if (s != null && *(int*)((nint)s + 128) == KindFactory)
            {
                FactoryProductionShow((FactoryProduction*)((nint)c + 3404), (Factory*)s);
            }
            else
            {
                TileInspectorShow((TileInspector*)((nint)c + 3724), tile, tx, ty, depth);
            }
            return;
        }
        int mode = *(int*)((nint)c + 4), selected = *(int*)((nint)c + 8);
        RobotPool* pool = (RobotPool*)((nint)c + 16);
        if (button != MouseButton.BUTTON_LEFT || mode == 0)
        {
            return;
        }
        if (mode != 3)
        {
            // Structures and tubes need an empty tile whose +12 byte is set: mode 1 builds the
            // selected kind, and mode 2 builds a tube of the selected connector kind, so tube pick
            // 2 gives StructureCreate(KindTube, 2).
            if (s == null && *(sbyte*)((nint)tile + 12) != 0)
            {
                StructureManagerAdd((StructureManager*)((nint)c + 860), StructureCreate(mode == 1 ? selected : KindTube, mode == 2 ? selected : 0), tile, tx, ty, depth);
            }
            // The mode is kept after placing, so further clicks place more of the same.
            return;
        }
        // A digger does not start here: the dialog opens, set up by DiggerDirectionDownOnly at
        // depth 0 or DiggerDirectionLateralOnly below it, and the task begins in
        // GameStateOnDiggerSelection.
        if (selected == (int)RobotPool.RobotType.ROBO_DIGGER && RobotPoolGetDigger(pool) != null)
        {
            DiggerDirection* dialog = (DiggerDirection*)((nint)c + 2524);
            GameStateHideUi(c);
            DiggerDirectionSetParameters(dialog, tile, tx, ty, depth);
            if (depth == 0)
            {
                DiggerDirectionDownOnly(dialog);
            }
            else
            {
                DiggerDirectionLateralOnly(dialog);
            }
            ControlVisible((Control*)dialog, true);
        }
        else if (selected == (int)RobotPool.RobotType.ROBO_DOZER && RobotPoolGetDozer(pool) != null)
        {
            // Dozers get 2 turns and miners 4; the digger gets 3 in GameStateOnDiggerSelection.
            GameStateStartRobotTask(c, (Robot*)RobotPoolGetDozer(pool), 2, tile, tx, ty, depth);
        }
        else if (selected == (int)RobotPool.RobotType.ROBO_MINER && RobotPoolGetMiner(pool) != null)
        {
            GameStateStartRobotTask(c, (Robot*)RobotPoolGetMiner(pool), 4, tile, tx, ty, depth);
        }
        // The mode is cleared after any robot click, even when no robot of the picked type was
        // free.
        GameStateClearMode(c);
    }

    /// <summary>Gives the robot a task at the tile and puts it in the robot list.</summary>
    internal static unsafe void GameStateStartRobotTask(GameState* c, Robot* r, int turns, Tile* tile, int x, int y, int depth)
    {
        RobotStartTask(r, turns);
        // Entries are five ints, read back as robot, tile, depth, x and y.
        PositionedPush((void*)((nint)c + 52), r, tile, x, y, depth);
        // Completion at robot +152 and death at +132 are connected here and disconnected together
        // in RobotListRemove.
        SignalConnect((void*)((nint)r + 152), c, (void*)(delegate*<GameState*, Robot*, void>)&GameStateOnRobotTaskComplete);
        SignalConnect((void*)((nint)r + 132), c, (void*)(delegate*<GameState*, Thing*, void>)&GameStateOnRobotDie);
        RobotsGridFill(c);
    }

    /// <summary>The digger's direction is picked: it starts its task at the dialog's tile.</summary>
    internal static unsafe void GameStateOnDiggerSelection(GameState* c, DiggerDirection.DiggerSelection selection, TilePositionInfo* position)
    {
        ControlVisible((Control*)((nint)c + 2524), false);
        Robot* digger = (Robot*)RobotPoolGetDigger((RobotPool*)((nint)c + 16));
        if (digger != null)
        {
            *(int*)((nint)digger + 172) = (int)selection;
            int* p = (int*)position;
            // TilePositionInfo is ordered tile, depth, x, y, so the depth comes from p[1].
            GameStateStartRobotTask(c, digger, 3, (Tile*)p[0], p[2], p[3], p[1]);
        }
    }

    /// <summary>Takes the robot out of the list; false when it is not there.</summary>
    private static unsafe bool RobotListRemove(GameState* c, Robot* r, int* entry)
    {
        int* list = (int*)((nint)c + 52);
        for (int* e = (int*)list[0]; e != (int*)list[1]; e += 5)
        {
            if (e[0] == (int)r)
            {
                // The entry is handed out before the list end at list[1] is rewritten from coa's
                // result, since the caller still needs its tile and coordinates.
                cog((std.jb*)entry, (std.jb*)e);
                list[1] = (int)coa((std.jb*)(e + 5), (std.jb*)list[1], (std.jb*)e);
                SignalDisconnect((void*)((nint)r + 152), c, (void*)(delegate*<GameState*, Robot*, void>)&GameStateOnRobotTaskComplete);
                SignalDisconnect((void*)((nint)r + 132), c, (void*)(delegate*<GameState*, Thing*, void>)&GameStateOnRobotDie);
                return true;
            }
        }
        // A robot not in the list, such as one reported twice, gives false, and
        // GameStateOnRobotTaskComplete stops there.
        return false;
    }

    /// <summary>The task is done: a dozer clears its tile, a digger opens the tile it dug into; the robot goes back to the pool.</summary>
    internal static unsafe void GameStateOnRobotTaskComplete(GameState* c, Robot* r)
    {
        int* entry = stackalloc int[5];
        if (!RobotListRemove(c, r, entry))
        {
            return;
        }
        TileMap* map = (TileMap*)((nint)c + 228);
        RobotPool.RobotType type = (RobotPool.RobotType)(*(int*)((nint)r + 168));
        if (type == RobotPool.RobotType.ROBO_DOZER)
        {
            *(sbyte*)(entry[1] + 13) = 1;
        }
        else if (type == RobotPool.RobotType.ROBO_DIGGER)
        {
            DiggerDirection.DiggerSelection direction = (DiggerDirection.DiggerSelection)(*(int*)((nint)r + 172));
            // The target is the neighbour in the stored direction: East from 4, 5 on depth 1 opens
            // 5, 5 on depth 1, and Down from depth 0 opens the same x, y on depth 1; a target off
            // the map is left alone.
            int x = entry[3] + (direction == DiggerDirection.DiggerSelection.East ? 1 : direction == DiggerDirection.DiggerSelection.West ? -1 : 0);
            int y = entry[4] + (direction == DiggerDirection.DiggerSelection.South ? 1 : direction == DiggerDirection.DiggerSelection.North ? -1 : 0);
            int depth = entry[2] + (direction == DiggerDirection.DiggerSelection.Down ? 1 : 0);
            if (TileMapContains(map, x, y, depth))
            {
                *(sbyte*)((nint)TileMapGetTile(map, x, y, depth) + 12) = 1;
            }
        }
        RobotsGridFill(c);
    }

    /// <summary>A dead robot is dropped from the list.</summary>
    internal static unsafe void GameStateOnRobotDie(GameState* c, Thing* thing)
    {
        int* entry = stackalloc int[5];
        RobotListRemove(c, (Robot*)thing, entry);
    }

    /// <summary>Each robot on a task takes its turn through its kind's update.</summary>
    internal static unsafe void GameStateUpdateRobots(GameState* c)
    {
        int* list = (int*)((nint)c + 52);
        // Robot pointers are gathered before any update so the vector is not walked while
        // GameStateOnRobotTaskComplete or GameStateOnRobotDie, if signalled during an update,
        // remove entries from it.
        List<int> robots = new List<int>();
        for (int* e = (int*)list[0]; e != (int*)list[1]; e += 5)
        {
            robots.Add(e[0]);
        }
        foreach (int r in robots)
        {
            // The type at +168 picks the overload; any type other than digger or dozer is updated
            // as a miner.
            switch ((RobotPool.RobotType)(*(int*)(r + 168)))
            {
                case RobotPool.RobotType.ROBO_DIGGER:
                    RobotUpdate((Robodigger*)r);
                    break;
                case RobotPool.RobotType.ROBO_DOZER:
                    RobotUpdate((Robodozer*)r);
                    break;
                default:
                    RobotUpdate((Robominer*)r);
                    break;
            }
        }
        RobotsGridFill(c);
    }

    /// <summary>Marks what the walk from the structure at +820 reaches as connected.</summary>
    internal static unsafe void GameStateCheckConnections(GameState* c)
    {
        StructureManager* manager = (StructureManager*)((nint)c + 860);
        // Each structure's connected byte at +460 is cleared first, so only what the walk from
        // +820 on depth 0 marks ends up set.
        for (int i = 0; i < StructureCount(manager); i++)
        {
            *(sbyte*)(StructureEntry(manager, i)[0] + 460) = 0;
        }
        GraphWalker walker;
        GraphWalkerConstruct(&walker, (TileMap*)((nint)c + 228));
        GraphWalkerWalk(&walker, *PointX((Point_2d*)((nint)c + 820)), *PointY((Point_2d*)((nint)c + 820)), 0);
        DestroyGraphWalker(&walker);
    }

    internal static unsafe State* GameStateUpdate(GameState* c)
    {
        Renderer* renderer = RendererInstance(null);
        TileMap* map = (TileMap*)((nint)c + 228);
        StructureManager* manager = (StructureManager*)((nint)c + 860);
        int depth = *(int*)((nint)c + 12);
        // The status line sits at y 384 and holds the turn, the depth, the resources and the
        // turn's change.
        RendererDrawText(renderer, "turn " + *(int*)((nint)c + 4320) + " depth " + depth + " resources " + ResourcesText((Resources*)((nint)c + 952)) + " change " + ResourcesText((Resources*)((nint)c + 1096)), 0f, 384f);
        for (int i = 0; i < StructureCount(manager); i++)
        {
            int* entry = StructureEntry(manager, i);
            int s = entry[0];
            if (entry[2] == depth)
            {
                // A value of 1 at +448 reads operational; anything else reads building, with the
                // count at +132.
                string state = *(int*)(s + 448) == 1 ? "operational" : "building " + *(int*)(s + 132);
                // Factories also show their production at +464 and, when it is not 0, the turns at
                // +468.
                string production = *(int*)(s + 128) == KindFactory ? " production " + (Factory.ProductionType)(*(int*)(s + 464)) + (*(int*)(s + 464) != 0 ? " " + *(int*)(s + 468) : "") : "";
                // The connected or disconnected label appears only while the map's byte at +325 is
                // set, and it reflects the +460 flags that GameStateCheckConnections leaves.
                string connected = *(sbyte*)((nint)map + 325) != 0 ? (*(sbyte*)(s + 460) != 0 ? " connected" : " disconnected") : "";
                RendererDrawText(renderer, ManagedString((std.am*)(s + 4)) + " " + state + production + connected, entry[3] * 32f, entry[4] * 32f);
            }
        }
        int* list = (int*)((nint)c + 52);
        for (int* e = (int*)list[0]; e != (int*)list[1]; e += 5)
        {
            if (e[2] == depth)
            {
                RendererDrawText(renderer, ManagedString((std.am*)(e[0] + 4)) + " working " + *(int*)(e[0] + 144), e[3] * 32f, e[4] * 32f);
            }
        }
        // Depth 0 is skipped; below it every tile with the +12 byte set is labelled dug, the loops
        // running over the map's height at +4 and width at +0.
        for (int y = 0; depth > 0 && y < *(int*)((nint)map + 4); y++)
        {
            for (int x = 0; x < *(int*)map; x++)
            {
                if (*(sbyte*)((nint)TileMapGetTile(map, x, y, depth) + 12) != 0)
                {
                    RendererDrawText(renderer, "dug", x * 32f, y * 32f);
                }
            }
        }
        for (int offset = 1252; offset <= 1780; offset += 132)
        {
            ButtonDraw((Button*)((nint)c + offset));
        }
        IconGridDraw((IconGrid*)((nint)c + 2044));
        IconGridDraw((IconGrid*)((nint)c + 2204));
        IconGridDraw((IconGrid*)((nint)c + 2364));
        DiggerDirectionDraw((DiggerDirection*)((nint)c + 2524));
        FactoryProductionDraw((FactoryProduction*)((nint)c + 3404));
        TileInspectorDraw((TileInspector*)((nint)c + 3724));
        return (State*)c;
    }

    internal static unsafe string ResourcesText(Resources* r)
    {
        string text = "";
        for (int i = 0; i < 8; i++)
        {
            // Eight doubles come first, printed with InvariantCulture so 2.5 prints as 2.5 in
            // every locale, then energy and food as ints at +64 and +68.
            text += ((double*)r)[i].ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
        }
        return text + "energy " + *(int*)((nint)r + 64) + " food " + *(int*)((nint)r + 68);
    }
}
