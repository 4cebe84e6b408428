// Stand-in for NAS2D's Game, state loop, EventHandler, Timer and Image loading. No window: the
// input device is standard input, one event a line (move X Y, down left|right X Y,
// up left|right X Y, key NAME, wait MS, quit), each line followed by one frame; the clock
// advances only by "wait MS". A state is called through the table of function pointers at its
// offset 0: initialize, update (returns the next state, null to quit), destroy.
using System;
using System.Collections.Generic;
using NAS2D;

internal unsafe partial class Module1
{
    /// <summary>Milliseconds on the clock, which only "wait" moves.</summary>
    internal static uint clockMs;
    private static NAS2D.EventHandler* eventHandler;

    /// <summary>Game: +0 title, +24 the vector of mounted archive names (std::strings).</summary>
    internal static unsafe partial Game* GameCreate(Game* p0, std.am* p1, std.am* p2, std.am* p3, std.am* p4)
    {
        ConstructString((std.am*)p0, p1);
        *(int*)((nint)p0 + 24) = *(int*)((nint)p0 + 28) = *(int*)((nint)p0 + 32) = 0;
        return p0;
    }

    /// <summary>Records the archive's name; a missing archive is fine.</summary>
    internal static unsafe partial void GameMount(Game* p0, std.am* p1)
    {
        std.am* name = (std.am*)@new(24u);
        ConstructString(name, p1);
        VectorPushBack((void*)((nint)p0 + 24), name, 24u);
        delete(name);
    }

    internal static unsafe partial void GameDestroy(Game* p0)
    {
        for (int name = *(int*)((nint)p0 + 24); name != *(int*)((nint)p0 + 28); name += 24)
        {
            DestroyString((std.am*)name);
        }
        Deallocate((sbyte*)*(int*)((nint)p0 + 24), (uint)(*(int*)((nint)p0 + 32) - *(int*)((nint)p0 + 24)));
        DestroyString((std.am*)p0);
    }

    /// <summary>A state's table of functions: initialize, update, destroy.</summary>
    internal static unsafe int* StateTable(void* initialize, void* update, void* destroy)
    {
        int* table = (int*)@new(12u);
        table[0] = (int)initialize;
        table[1] = (int)update;
        table[2] = (int)destroy;
        return table;
    }

    internal static unsafe partial void GameGo(Game* p0, State* p1)
    {
        State* state = p1;
        ((delegate*<State*, void>)((int*)*(int*)state)[0])(state);
        int frame = 0;
        string line;
        while ((line = Console.In.ReadLine()) != null && line.Trim() != "quit")
        {
            Input(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            Console.Out.WriteLine("frame " + ++frame);
            State* next = ((delegate*<State*, State*>)((int*)*(int*)state)[1])(state);
            if (next != state)
            {
                ((delegate*<State*, void>)((int*)*(int*)state)[2])(state);
                delete(state);
                state = next;
                if (state == null)
                {
                    break;
                }
                ((delegate*<State*, void>)((int*)*(int*)state)[0])(state);
            }
        }
        if (state != null)
        {
            ((delegate*<State*, void>)((int*)*(int*)state)[2])(state);
            delete(state);
        }
        Console.Out.Flush();
    }

    private static int mouseX, mouseY;

    /// <summary>Sends one input line through the EventHandler's signals.</summary>
    private static void Input(string[] words)
    {
        NAS2D.EventHandler* events = EventHandlerInstance(null);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "move":
                    int x = int.Parse(words[1]), y = int.Parse(words[2]);
                    foreach (KeyValuePair<int, int> c in SignalConnections(EventMouseMotion(events)))
                    {
                        ((delegate*<void*, int, int, int, int, void>)c.Value)((void*)c.Key, x, y, x - mouseX, y - mouseY);
                    }
                    mouseX = x;
                    mouseY = y;
                    return;
                case "down":
                case "up":
                    MouseButton button = words[1] == "left" ? MouseButton.BUTTON_LEFT : words[1] == "right" ? MouseButton.BUTTON_RIGHT : throw new FormatException();
                    int bx = int.Parse(words[2]), by = int.Parse(words[3]);
                    foreach (KeyValuePair<int, int> c in SignalConnections(words[0] == "down" ? EventMouseButtonDown(events) : EventMouseButtonUp(events)))
                    {
                        ((delegate*<void*, MouseButton, int, int, void>)c.Value)((void*)c.Key, button, bx, by);
                    }
                    return;
                case "key":
                    KeyCode key = Enum.TryParse("KEY_" + words[1].ToUpperInvariant(), out KeyCode parsed) ? parsed : KeyCode.KEY_UNKNOWN;
                    foreach (KeyValuePair<int, int> c in SignalConnections(EventKeyDown(events)))
                    {
                        ((delegate*<void*, KeyCode, KeyModifier, bool, void>)c.Value)((void*)c.Key, key, KeyModifier.KEY_MOD_NONE, false);
                    }
                    return;
                case "wait":
                    clockMs += uint.Parse(words[1]);
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
        {
        }
        Console.Error.WriteLine("unknown input: " + string.Join(" ", words));
    }

    /// <summary>EventHandler: the signals key down +0, key up +8, mouse down +16, mouse up +24, motion +32.</summary>
    internal static unsafe partial NAS2D.EventHandler* EventHandlerInstance(NAS2D.EventHandler* p0)
    {
        if (eventHandler == null)
        {
            eventHandler = (NAS2D.EventHandler*)@new(40u);
            for (int offset = 0; offset < 40; offset += 8)
            {
                TreeConstruct((std.at*)((nint)eventHandler + offset));
            }
        }
        return eventHandler;
    }

    internal static unsafe partial Gallant.KeyDownSignal* EventKeyDown(NAS2D.EventHandler* p0)
    {
        return (Gallant.KeyDownSignal*)p0;
    }

    internal static unsafe partial Gallant.MouseButtonSignal* EventMouseButtonDown(NAS2D.EventHandler* p0)
    {
        return (Gallant.MouseButtonSignal*)((nint)p0 + 16);
    }

    internal static unsafe partial Gallant.MouseButtonSignal* EventMouseButtonUp(NAS2D.EventHandler* p0)
    {
        return (Gallant.MouseButtonSignal*)((nint)p0 + 24);
    }

    internal static unsafe partial Gallant.MouseMotionSignal* EventMouseMotion(NAS2D.EventHandler* p0)
    {
        return (Gallant.MouseMotionSignal*)((nint)p0 + 32);
    }

    /// <summary>Timer: +0 the clock at its last reset.</summary>
    internal static unsafe partial Timer* TimerCreate(Timer* p0)
    {
        *(uint*)p0 = clockMs;
        return p0;
    }

    internal static unsafe uint TimerAccumulator(Timer* timer)
    {
        return clockMs - *(uint*)timer;
    }

    internal static unsafe void TimerReset(Timer* timer)
    {
        *(uint*)timer = clockMs;
    }

    /// <summary>A placeholder image: the name, no pixels.</summary>
    internal static unsafe partial Image* ImageCreate(Image* p0, std.am* p1)
    {
        ConstructString((std.am*)p0, p1);
        *(int*)((nint)p0 + 24) = 0;
        *(int*)((nint)p0 + 28) = 0;
        return p0;
    }

    internal static unsafe partial void ImageDestroy(Image* p0)
    {
        DestroyString((std.am*)p0);
    }

    internal static unsafe void ImageLoad(Image* image, string name)
    {
        std.am* text = StringCreate(name);
        ImageCreate(image, text);
        DestroyString(text);
        delete(text);
    }

    internal static unsafe void RendererDrawText(Renderer* renderer, string text, float x, float y)
    {
        Draw("text", x, y, text);
    }
}
