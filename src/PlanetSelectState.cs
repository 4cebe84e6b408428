/*
 * Builds and runs the planet selection screen as a state. Construction fills in the object's
 * shared function table (initialize, update, destroy), a next-state pointer at +4 that starts as
 * the object itself, three planets and a mouse pointer image. Initialize connects the state's
 * mouse and key handlers and each planet's motion handler. Each update updates every planet, draws
 * the pointer and returns the pointer at +4. A left click on a hovered planet replaces it with a
 * new GameState. Destroy undoes all of this.
 */
using NAS2D;

/// <summary>
/// PlanetSelectState (256 bytes): +4 the next state, +160 mouse position, +168 the planets
/// (vector ir of Planet*), +180 the Pointer. Planet (88): +0 frame, +4 Image, +64 position,
/// +76 hovering, +80 Timer. Pointer (68): Image, hot spot +60.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// Built once and shared by every instance; its address is written at offset 0 of each object,
    /// and callers reach initialize, update and destroy through it as slots 0, 1 and 2.
    /// </summary>
    private static int* planetSelectStateTable;

    internal static unsafe PlanetSelectState* PlanetSelectStateConstruct(PlanetSelectState* c)
    {
        if (planetSelectStateTable == null)
        {
            planetSelectStateTable = StateTable((void*)(delegate*<PlanetSelectState*, void>)&PlanetSelectStateInitialize, (void*)(delegate*<PlanetSelectState*, State*>)&PlanetSelectStateUpdate, (void*)(delegate*<PlanetSelectState*, void>)&PlanetSelectStateDestroy);
        }
        *(int*)c = (int)planetSelectStateTable;
        *(int*)((nint)c + 4) = (int)c;
        // Update draws the pointer at this point, so until it changes the pointer is drawn at (0,
        // 0).
        PointSet((Point_2d*)((nint)c + 160), 0, 0);
        *(int*)((nint)c + 168) = *(int*)((nint)c + 172) = *(int*)((nint)c + 176) = 0;
        // The vector at +168 was zeroed just above, so the three push-backs start from an empty
        // vector. The planets sit 240 pixels apart on one row at y 136.
        PlanetSelectStateAddPlanet(c, "planets/planet_a.png", 96, 136);
        PlanetSelectStateAddPlanet(c, "planets/planet_b.png", 336, 136);
        PlanetSelectStateAddPlanet(c, "planets/planet_c.png", 576, 136);
        Pointer* pointer = (Pointer*)@new(68u);
        ImageLoad((Image*)pointer, "ui/pointers/normal.png");
        // The hot spot at +60 sits after the Image at +0 inside the 68-byte Pointer.
        PointSet((Point_2d*)((nint)pointer + 60), 8, 4);
        *(int*)((nint)c + 180) = (int)pointer;
        return c;
    }

    /// <summary>
    /// The vector holds only pointers; each Planet is freed one by one in Destroy, not by the
    /// vector.
    /// </summary>
    private static unsafe void PlanetSelectStateAddPlanet(PlanetSelectState* c, string image, int x, int y)
    {
        Planet* planet = (Planet*)@new(88u);
        *(int*)planet = 0;
        ImageLoad((Image*)((nint)planet + 4), image);
        PointSet((Point_2d*)((nint)planet + 64), x, y);
        *(sbyte*)((nint)planet + 76) = 0;
        // The timer starts from the current clock, so a planet's elapsed time counts from its
        // creation.
        TimerCreate((Timer*)((nint)planet + 80));
        // Passing the local's address makes the 4-byte element the Planet pointer itself.
        VectorPushBack((void*)((nint)c + 168), &planet, 4u, (void*)(delegate*<uint, Planet**, bool, Planet**>)&Allocate, (void*)(delegate*<Planet**, uint, void>)&Deallocate);
    }

    /// <summary>Connects the handlers to the EventHandler: the state's, then each planet's.</summary>
    internal static unsafe void PlanetSelectStateInitialize(PlanetSelectState* c)
    {
        NAS2D.EventHandler* events = EventHandlerInstance(null);
        SignalConnect(EventMouseMotion(events), c, (void*)(delegate*<PlanetSelectState*, int, int, int, int, void>)&PlanetSelectStateOnMouseMove);
        SignalConnect(EventKeyDown(events), c, (void*)(delegate*<PlanetSelectState*, KeyCode, KeyModifier, bool, void>)&PlanetSelectStateOnKeyDown);
        SignalConnect(EventMouseButtonDown(events), c, (void*)(delegate*<PlanetSelectState*, MouseButton, int, int, void>)&PlanetSelectStateOnMouseDown);
        // Walks from the vector's begin (+168) to its end (+172) in 4-byte steps; each element is
        // a Planet pointer, which is also the object passed with that planet's handler.
        for (int planet = *(int*)((nint)c + 168); planet != *(int*)((nint)c + 172); planet += 4)
        {
            SignalConnect(EventMouseMotion(events), (void*)*(int*)planet, (void*)(delegate*<Planet*, int, int, int, int, void>)&PlanetOnMouseMove);
        }
    }

    /// <summary>A left click on a hovered planet makes a new GameState the next state.</summary>
    internal static unsafe void PlanetSelectStateOnMouseDown(PlanetSelectState* c, MouseButton button, int x, int y)
    {
        // Any button other than left fails the loop condition, so the loop does not run.
        for (int planet = *(int*)((nint)c + 168); button == MouseButton.BUTTON_LEFT && planet != *(int*)((nint)c + 172); planet += 4)
        {
            // Offset 76 is the planet's hovering flag. The check that +4 still holds c means only
            // the first hovered planet creates a GameState; with two hovered planets, only one
            // 4400-byte GameState is allocated.
            if (*(sbyte*)(*(int*)planet + 76) != 0 && *(int*)((nint)c + 4) == (int)c)
            {
                *(int*)((nint)c + 4) = (int)GameStateConstruct((GameState*)@new(4400u));
            }
        }
    }

    internal static unsafe State* PlanetSelectStateUpdate(PlanetSelectState* c)
    {
        for (int planet = *(int*)((nint)c + 168); planet != *(int*)((nint)c + 172); planet += 4)
        {
            PlanetUpdate((Planet*)*(int*)planet);
        }
        PointerDraw((Pointer*)*(int*)((nint)c + 180), *PointX((Point_2d*)((nint)c + 160)), *PointY((Point_2d*)((nint)c + 160)));
        // Returning c keeps this state; any other pointer makes the caller destroy this state and
        // switch to the returned one.
        return (State*)*(int*)((nint)c + 4);
    }

    internal static unsafe void PlanetSelectStateDestroy(PlanetSelectState* c)
    {
        EventsDisconnect(c, 256u);
        for (int planet = *(int*)((nint)c + 168); planet != *(int*)((nint)c + 172); planet += 4)
        {
            // Each planet's connections are removed before its memory is deleted.
            EventsDisconnect((void*)*(int*)planet, 88u);
            ImageDestroy((Image*)(*(int*)planet + 4));
            delete((void*)*(int*)planet);
        }
        // Frees the vector's own storage only after every planet it pointed to is gone.
        DestroyVector((std.ir*)((nint)c + 168));
        ImageDestroy((Image*)*(int*)((nint)c + 180));
        delete((void*)*(int*)((nint)c + 180));
    }
}
