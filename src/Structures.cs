/*
 * Builds the colony's tile grid and its structures and runs their upkeep. TileMapConstruct lays
 * out a width×height×depth block of 24-byte tiles, marks the surface excavated and places three
 * mines; StructureCreate makes a structure still under construction, and StructureManagerAdd
 * records it in the manager's vector and on its tile, where TileStructure and GraphWalkerWalk
 * later find it. The update functions loop over that vector, and UpdateStructures is what moves
 * state to 1, which ConsumeInput, ProduceOutput and UpdateFactories all require. GraphWalkerWalk
 * spreads the connected flag depth-first from one structure through valid neighbours.
 */
using NAS2D;

/// <summary>
/// TileMap (592 bytes): +0 width, +4 height, +8 depth levels, +12 the tiles, +325 connections
/// overlay flag. Tile (24): +0 terrain, +4 Structure*, +8 Mine*, +12 excavated, +13 bulldozed.
/// Structure (464): +4 name, +128 kind, +132 turns left to build, +216 input,
/// +288 output and +360 value (Resources), +448 state (1 operational), +456 connector kind,
/// +460 connected, +461 has a connector.
/// Factory adds +464 production, +468 its turns left, +472 the vector of production types.
/// StructureManager: +0 vector ja of (Structure*, TilePositionInfo).
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// Indexed by the kind constants below; StructureCreate uses a kind both as the index here and
    /// as the value stored at +128.
    /// </summary>
    internal static readonly string[] StructureNames = { "Command Center", "Tube", "Agridome", "CHAP", "Air Shaft", "Factory" };
    internal const int KindCommandCenter = 0, KindTube = 1, KindAgridome = 2, KindChap = 3, KindAirShaft = 4, KindFactory = 5;

    internal static unsafe void TileMapConstruct(TileMap* map, int width, int height, int depths)
    {
        *(int*)map = width;
        *(int*)((nint)map + 4) = height;
        *(int*)((nint)map + 8) = depths;
        // Total tile bytes are width*height*depth*24; a 32×32×5 map gives 122,880 bytes.
        uint bytes = (uint)(width * height * depths * 24);
        sbyte* tiles = Allocate(bytes, (sbyte*)null, true);
        for (uint i = 0; i < bytes; i++)
        {
            // Clearing every byte leaves each tile with a null structure pointer, which
            // TileStructure returns and GraphWalkerWalk tests, with no mine and with both flags
            // off.
            tiles[i] = 0;
        }
        *(int*)((nint)map + 12) = (int)tiles;
        // Only depth 0 is marked excavated; every deeper tile keeps the zero from the clear.
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                *(sbyte*)((nint)TileMapGetTile(map, x, y, 0) + 12) = 1;
            }
        }
        *(sbyte*)((nint)map + 325) = 0;
        // Mines on some surface tiles, each with its own rate.
        TileMapAddMine(map, 3, 2, Mine.ProductionRate.PRODUCTION_RATE_LOW);
        TileMapAddMine(map, 12, 4, Mine.ProductionRate.PRODUCTION_RATE_MEDIUM);
        TileMapAddMine(map, 6, 9, Mine.ProductionRate.PRODUCTION_RATE_HIGH);
    }

    private static unsafe void TileMapAddMine(TileMap* map, int x, int y, Mine.ProductionRate rate)
    {
        Mine* mine = ConstructMine((Mine*)@new(36u));
        SetProductionRate(mine, rate);
        *(int*)((nint)TileMapGetTile(map, x, y, 0) + 8) = (int)mine;
    }

    internal static unsafe bool TileMapContains(TileMap* map, int x, int y, int depth)
    {
        // Each coordinate must be zero or more and below width, height or depth in turn;
        // GraphWalkerWalk checks this before calling TileMapGetTile, which does no bounds check of
        // its own.
        return x >= 0 && y >= 0 && depth >= 0 && x < *(int*)map && y < *(int*)((nint)map + 4) && depth < *(int*)((nint)map + 8);
    }

    internal static unsafe Tile* TileMapGetTile(TileMap* map, int x, int y, int depth)
    {
        // Depth-major, then row, then column: on a 10×8 map, tile (3, 2, 1) gets index
        // (1*8+2)*10+3 = 103 and lies at byte 103*24 = 2472.
        int index = (depth * *(int*)((nint)map + 4) + y) * *(int*)map + x;
        return (Tile*)(*(int*)((nint)map + 12) + index * 24);
    }

    internal static unsafe Structure* TileStructure(Tile* tile)
    {
        return (Structure*)*(int*)((nint)tile + 4);
    }

    /// <summary>A structure of the given kind, under construction; tubes take their connector kind.</summary>
    internal static unsafe Structure* StructureCreate(int kind, int connector)
    {
        // A factory gets 488 bytes to hold its production fields at +464 to +480; every other kind
        // uses the base 464.
        Structure* s = (Structure*)@new(kind == KindFactory ? 488u : 464u);
        ConstructString((std.am*)((nint)s + 4));
        AssignString((std.am*)((nint)s + 4), StructureNames[kind]);
        *(int*)((nint)s + 128) = kind;
        *(int*)((nint)s + 132) = kind == KindTube || kind == KindAirShaft ? 1 : 2;
        ResourcesConstruct((Resources*)((nint)s + 216));
        ResourcesConstruct((Resources*)((nint)s + 288));
        ResourcesConstruct((Resources*)((nint)s + 360));
        *(int*)((nint)s + 448) = 0;
        *(int*)((nint)s + 456) = kind == KindCommandCenter ? 1 : kind == KindAirShaft ? 4 : connector;
        *(sbyte*)((nint)s + 461) = (sbyte)(*(int*)((nint)s + 456) != 0 ? 1 : 0);
        // Agridomes define input, output and value; CHAP uses its own input and output; air shafts
        // use their own input with the base output; every other kind, factories included, uses the
        // base input and output.
        switch (kind)
        {
            case KindAgridome:
                AgridomeDefineResourceInput((Agridome*)s);
                AgridomeDefineResourceOutput((Agridome*)s);
                AgridomeDefineResourceValue((Agridome*)s);
                break;
            case KindChap:
                ChapDefineResourceInput((CHAP*)s);
                ChapDefineResourceOutput((CHAP*)s);
                break;
            case KindAirShaft:
                AirShaftDefineResourceInput((AirShaft*)s);
                StructureDefineResourceOutput(s);
                break;
            default:
                StructureDefineResourceInput(s);
                StructureDefineResourceOutput(s);
                break;
        }
        if (kind == KindFactory)
        {
            *(int*)((nint)s + 464) = (int)Factory.ProductionType.PRODUCTION_NONE;
            *(int*)((nint)s + 472) = *(int*)((nint)s + 476) = *(int*)((nint)s + 480) = 0;
            // Pushes each production type from PRODUCTION_DIGGER up to PRODUCTION_MINER in enum
            // order into the vector that was just zeroed, so the vector holds only these types.
            for (Factory.ProductionType type = Factory.ProductionType.PRODUCTION_DIGGER; type <= Factory.ProductionType.PRODUCTION_MINER; type++)
            {
                VectorPushBack((void*)((nint)s + 472), &type, 4u);
            }
        }
        return s;
    }

    internal static unsafe void StructureManagerConstruct(StructureManager* manager)
    {
        *(int*)manager = *(int*)((nint)manager + 4) = *(int*)((nint)manager + 8) = 0;
    }

    /// <summary>Appends (thing, TilePositionInfo) to a vector of such 20-byte entries.</summary>
    internal static unsafe void PositionedPush(void* vector, void* thing, Tile* tile, int x, int y, int depth)
    {
        // The entry is five ints: thing, tile, depth, x, y, with depth before x and y. That makes
        // the 20-byte stride which StructureCount and StructureEntry assume.
        int* entry = stackalloc int[5];
        entry[0] = (int)thing;
        entry[1] = (int)tile;
        entry[2] = depth;
        entry[3] = x;
        entry[4] = y;
        cns((std.ja*)vector, (std.jb*)entry);
    }

    /// <summary>Hands the structure to the manager and puts it on its tile.</summary>
    internal static unsafe void StructureManagerAdd(StructureManager* manager, Structure* s, Tile* tile, int x, int y, int depth)
    {
        // The manager itself is passed as the vector because its vector sits at +0.
        PositionedPush(manager, s, tile, x, y, depth);
        *(int*)((nint)tile + 4) = (int)s;
    }

    internal static unsafe int StructureCount(StructureManager* manager)
    {
        // The byte span from begin to end divided by the 20-byte entry size, so 100 bytes means 5
        // structures; the loops below recompute it on every pass.
        return (*(int*)((nint)manager + 4) - *(int*)manager) / 20;
    }

    /// <summary>The i-th (Structure*, TilePositionInfo) entry.</summary>
    internal static unsafe int* StructureEntry(StructureManager* manager, int i)
    {
        return (int*)(*(int*)manager + i * 20);
    }

    /// <summary>Each structure's state (built once its turns run out), then its think.</summary>
    internal static unsafe void StructureManagerUpdateStructures(StructureManager* c)
    {
        for (int i = 0; i < StructureCount(c); i++)
        {
            Structure* s = (Structure*)StructureEntry(c, i)[0];
            // Because of the &&, an operational structure's counter is no longer decremented; one
            // still building is decremented on every call and gets state 1 on the call that takes
            // it to 0 or below.
            if (*(int*)((nint)s + 448) != 1 && --*(int*)((nint)s + 132) <= 0)
            {
                *(int*)((nint)s + 448) = 1;
            }
            // Think runs for every structure, built or not, after its state has been updated in
            // the same pass.
            StructureThink(s);
        }
    }

    /// <summary>Takes each operational structure's input from the resources.</summary>
    internal static unsafe void StructureManagerConsumeInput(StructureManager* c, Resources* r)
    {
        for (int i = 0; i < StructureCount(c); i++)
        {
            Structure* s = (Structure*)StructureEntry(c, i)[0];
            if (*(int*)((nint)s + 448) == 1)
            {
                // Only state 1 counts, so structures still building take nothing; each one
                // subtracts its own input in vector order.
                SubtractResources(r, (Resources*)((nint)s + 216));
            }
        }
    }

    /// <summary>Adds each operational structure's output to the resources.</summary>
    internal static unsafe void StructureManagerProduceOutput(StructureManager* c, Resources* r)
    {
        for (int i = 0; i < StructureCount(c); i++)
        {
            Structure* s = (Structure*)StructureEntry(c, i)[0];
            if (*(int*)((nint)s + 448) == 1)
            {
                // As with input, only operational structures add their output, one after another
                // in vector order.
                AddResources(r, (Resources*)((nint)s + 288));
            }
        }
    }

    /// <summary>Advances each operational factory's production; a finished one is handed on and cleared.</summary>
    internal static unsafe void StructureManagerUpdateFactories(StructureManager* c)
    {
        for (int i = 0; i < StructureCount(c); i++)
        {
            Structure* s = (Structure*)StructureEntry(c, i)[0];
            // The && chain moves the +468 countdown only for an operational factory with a
            // production set; a factory with 3 turns left completes on the third such call.
            if (*(int*)((nint)s + 128) == KindFactory && *(int*)((nint)s + 448) == 1 && *(int*)((nint)s + 464) != (int)Factory.ProductionType.PRODUCTION_NONE && --*(int*)((nint)s + 468) <= 0)
            {
                // The type is passed on before the field is reset to PRODUCTION_NONE, and after
                // that the factory is skipped until a new production is set.
                FactoryProductionComplete((Factory*)s, (Factory.ProductionType)(*(int*)((nint)s + 464)));
                *(int*)((nint)s + 464) = (int)Factory.ProductionType.PRODUCTION_NONE;
            }
        }
    }

    /// <summary>GraphWalker: +0 the TileMap it walks.</summary>
    internal static unsafe void GraphWalkerConstruct(GraphWalker* walker, TileMap* map)
    {
        *(int*)walker = (int)map;
    }

    /// <summary>Marks the structure at (x, y, depth) connected, then walks on to each neighbour it validly connects to.</summary>
    internal static unsafe void GraphWalkerWalk(GraphWalker* walker, int x, int y, int depth)
    {
        // The walker stores only the map; the visited mark is each structure's +460 byte, so the
        // walk's result stays on the structures themselves.
        TileMap* map = (TileMap*)*(int*)walker;
        // The starting tile must hold a structure, since source is used with no null check.
        Structure* source = TileStructure(TileMapGetTile(map, x, y, depth));
        *(sbyte*)((nint)source + 460) = 1;
        // Each direction reads three entries starting at (int)d*3, its x, y and depth offsets; the
        // 18 entries form six such triples.
        int[] steps = { 0, 0, -1, 0, 0, 1, 0, -1, 0, 1, 0, 0, 0, 1, 0, -1, 0, 0 };
        for (Direction d = Direction.DIR_UP; d <= Direction.DIR_WEST; d++)
        {
            int nx = x + steps[(int)d * 3], ny = y + steps[(int)d * 3 + 1], nd = depth + steps[(int)d * 3 + 2];
            if (TileMapContains(map, nx, ny, nd))
            {
                Structure* next = TileStructure(TileMapGetTile(map, nx, ny, nd));
                // The mark is set on entry and tested here, so any structure already marked, in
                // this walk or before it, is not entered again, and a loop of tubes cannot recurse
                // forever.
                if (next != null && *(sbyte*)((nint)next + 460) == 0 && validConnection(source, next, d))
                {
                    // Depth-first recursion; validConnection receives the direction taken from
                    // source to next.
                    GraphWalkerWalk(walker, nx, ny, nd);
                }
            }
        }
    }
}
