/*
 * Drives the game end to end through the console by feeding scripted input lines and checking the
 * frame text it prints. Play swaps Console.In and Console.Out for a scripted reader and a
 * capturing writer. It then starts the game on the planet screen and splits the captured output
 * into one string per frame. Each test builds its script from the shared ChoosePlanet and EndTurn
 * snippets plus clicks at screen coordinates. It then asserts exact lines in chosen frames through
 * Shows or substrings through Contains.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Each part of the game from the start, as a user types it: the state loop reads the lines, the frames are read back.</summary>
public unsafe class PlayTests
{
    /// <summary>
    /// Hovers and clicks the first planet at 150 190, which leaves the game on its first turn; most
    /// scripts start with this.
    /// </summary>
    private const string ChoosePlanet = "move 150 190\ndown left 150 190\n";
    /// <summary>
    /// A left click at 300 570, the control the later tests use to end a turn.
    /// </summary>
    private const string EndTurn = "down left 300 570\n";

    /// <summary>Runs the script from the planet screen as Main starts it; element N holds frame N's lines.</summary>
    internal static string[] Play(string script)
    {
        // The real console streams are kept so the finally block can put them back even if the
        // game loop throws; otherwise later tests would read from and write to the script.
        TextReader input = Console.In;
        TextWriter output = Console.Out;
        StringWriter frames = new StringWriter();
        try
        {
            Console.SetIn(new StringReader(script));
            Console.SetOut(frames);
            NAS2D.Game* game = Module1.GameCreate((NAS2D.Game*)Module1.@new(64u), Module1.StringCreate("t"), Module1.StringCreate("t"), Module1.StringCreate("t"), Module1.StringCreate("t"));
            // The state loop reads the script line by line and writes frames into the capturing
            // writer until it returns.
            Module1.GameGo(game, (NAS2D.State*)Module1.PlanetSelectStateConstruct((PlanetSelectState*)Module1.@new(256u)));
        }
        finally
        {
            Console.SetIn(input);
            Console.SetOut(output);
        }
        // Each element after the split begins with its frame number and a newline; for example,
        // element 15 begins "15\n", which HoveredPlanet... relies on.
        return (" " + frames).Split(new[] { "frame " }, StringSplitOptions.None);
    }

    private static bool Shows(string frame, string line)
    {
        // A whole-line match after trimming trailing whitespace, so a shorter line that is only a
        // prefix of a frame line does not count; tests use Contains where a substring is enough.
        return frame.Split('\n').Any(l => l.TrimEnd() == line);
    }

    [Fact]
    public void HoveredPlanetStepsEvery85MillisecondsAndClickGoesToTheGame()
    {
        // The waits check the 85 ms step: after 84 ms the planet still shows source x 0, and one
        // more millisecond moves it to 128. Moving the mouse away freezes it at 256. Hovering 204
        // 246 inside the 96..224, 136..264 rectangle steps it to 384, but 97 137 near the corner
        // does not.
        string[] f = Play("move 150 190\nwait 84\nwait 1\nwait 100\nmove 0 0\nwait 100\nmove 0 0\nmove 204 246\nwait 85\nmove 97 137\nwait 100\n"
            + "down left 150 190\nmove 150 190\ndown left 150 190\nwait 0\n");
        Assert.True(Shows(f[2], "subimage planets/planet_a.png 96 136 0 0 128 128"));
        Assert.True(Shows(f[3], "subimage planets/planet_a.png 96 136 128 0 128 128"));
        // The pointer image is drawn 8 pixels left of and 4 above the mouse, so 150 190 gives 142
        // 186 and 0 0 gives -8 -4.
        Assert.True(Shows(f[4], "subimage planets/planet_a.png 96 136 256 0 128 128") && Shows(f[4], "image ui/pointers/normal.png 142 186 1"));
        Assert.True(Shows(f[6], "subimage planets/planet_a.png 96 136 256 0 128 128") && Shows(f[6], "image ui/pointers/normal.png -8 -4 1"));
        Assert.True(Shows(f[9], "subimage planets/planet_a.png 96 136 384 0 128 128"));
        Assert.True(Shows(f[11], "subimage planets/planet_a.png 96 136 384 0 128 128"));
        Assert.True(Shows(f[12], "subimage planets/planet_b.png 336 136 0 0 128 128"));
        Assert.StartsWith("15\ntext 0 384 turn 0", f[15]);
    }

    [Fact]
    public void ToolbarShowsOneGridAtATimeAndFlipsTheOverlay()
    {
        // Buttons sit at x 0, 72, 144 and 216 on row 560. Clicking robots twice leaves no item
        // grid, and the two clicks at 216 take the Command Center label from "disconnected" to
        // plain.
        string[] f = Play(ChoosePlanet + "down left 80 570\ndown left 150 570\ndown left 150 570\ndown left 8 570\ndown left 216 570\ndown left 216 570\n");
        Assert.True(Shows(f[3], "text 72 560 button tubes pressed") && Shows(f[3], "text 36 400 item Tube East-West"));
        Assert.True(Shows(f[4], "text 72 560 button tubes") && Shows(f[4], "text 144 560 button robots pressed") && Shows(f[4], "text 36 400 item Robodozer"));
        Assert.DoesNotContain("item", f[5]);
        Assert.True(Shows(f[6], "text 0 560 button structures disabled") && !f[6].Contains("item"));
        Assert.True(Shows(f[7], "text 256 192 Command Center building 2 disconnected"));
        Assert.True(Shows(f[8], "text 256 192 Command Center building 2"));
    }

    [Fact]
    public void IconGridHoversAndPicksTheItemUnderTheMouse()
    {
        // Moving to 110 405 leaves the icon at 36 400 and drops its hover flag. A click then
        // selects the icon, and the map click at 261 165 places a tube on the tile drawn at 256
        // 160.
        string[] f = Play(ChoosePlanet + "down left 80 570\nmove 41 405\nmove 110 405\ndown left 41 405\ndown left 261 165\n");
        Assert.True(Shows(f[4], "text 36 400 item Tube East-West hover"));
        Assert.True(Shows(f[5], "text 36 400 item Tube East-West"));
        Assert.True(Shows(f[6], "text 36 400 item Tube East-West hover selected"));
        Assert.True(Shows(f[7], "text 256 160 Tube building 1"));
    }

    [Fact]
    public void EndingTurnsBuildsTheCommandCenterFillsTheStructuresAndWalksTheConnections()
    {
        // Two end turns finish the Command Center before structures can be picked. The later
        // clicks place an Agridome at 293 197 and tubes at 261 165 and 225 197, so frame 16 shows
        // which of them count as connected.
        string[] f = Play(ChoosePlanet + EndTurn + "down left 8 570\n" + EndTurn + "down left 8 570\nmove 5 405\ndown left 5 405\ndown left 293 197\n"
            + "down left 80 570\nmove 41 405\ndown left 41 405\ndown left 261 165\ndown left 225 197\ndown left 216 570\n" + EndTurn + EndTurn + EndTurn);
        Assert.True(Shows(f[3], "text 256 192 Command Center building 1") && Shows(f[4], "text 0 560 button structures disabled"));
        Assert.True(Shows(f[5], "text 256 192 Command Center operational") && Shows(f[6], "text 0 400 item Agridome"));
        Assert.True(Shows(f[16], "text 288 192 Agridome building 1 connected"));
        Assert.True(Shows(f[16], "text 256 160 Tube operational disconnected"));
        Assert.True(Shows(f[16], "text 224 192 Tube operational connected"));
        // Frame 18 shows turn 5: each totalled resource is twice its per-turn change, for example
        // energy -10 against change -5 and food 4 against 2.
        Assert.Contains("turn 5 depth 0 resources 0 0 0 0 0 -4 0 0 energy -10 food 4 change 0 0 0 0 0 -2 0 0 energy -5 food 2", f[18]);
    }

    [Fact]
    public void RobotsWorkTheirTurnsAndComeBackToThePool()
    {
        // Picking a robot takes it out of the item grid until its countdown, 4 for the miner and 2
        // for the dozer, runs out. The closing right click at 100 100 opens the inspector on tile
        // 3 3, since 100 / 32 gives 3.
        string[] f = Play(ChoosePlanet + "down left 150 570\nmove 77 405\ndown left 77 405\ndown left 100 100\n" + EndTurn
            + "move 41 405\ndown left 41 405\ndown left 100 100\n" + EndTurn + EndTurn + EndTurn + EndTurn + "down right 100 100\n");
        Assert.True(Shows(f[6], "text 96 96 Robominer working 4") && !f[6].Contains("item Robominer"));
        Assert.True(Shows(f[10], "text 96 96 Robodozer working 2"));
        Assert.True(Shows(f[12], "text 96 96 Robominer working 1") && !f[12].Contains("Robodozer working"));
        Assert.True(!f[13].Contains("working") && Shows(f[13], "text 72 400 item Robominer"));
        Assert.True(Shows(f[15], "text 540 360 Tile Inspector 3 3 depth 0 excavated bulldozed"));
    }

    [Fact]
    public void DeadRobotIsDroppedFromTheList()
    {
        // Builds a bare game state without the screen loop; the pool at offset 16 and the tile map
        // at offset 228 are reached by raw offsets into that block.
        GameState* c = Module1.GameStateConstruct((GameState*)Module1.@new(4400u));
        RobotPool* pool = (RobotPool*)((nint)c + 16);
        Robot* dozer = (Robot*)Module1.RobotPoolGetDozer(pool);
        Module1.GameStateStartRobotTask(c, dozer, 2, Module1.TileMapGetTile((TileMap*)((nint)c + 228), 1, 1, 0), 1, 1, 0);
        *(sbyte*)((nint)dozer + 148) = 1;
        Module1.GameStateUpdateRobots(c);
        Module1.GameStateDestroy(c);
        // The ints at offsets 52 and 56 of the destroyed state must be equal, and the pool must
        // then hand back a different dozer.
        Assert.Equal(*(int*)((nint)c + 52), *(int*)((nint)c + 56));
        Assert.NotEqual((nint)dozer, (nint)Module1.RobotPoolGetDozer(pool));
    }

    [Fact]
    public void DiggerDigsDownAtTheSurfaceAndSidewaysBelow()
    {
        string pickDigger = "down left 150 570\nmove 5 405\ndown left 5 405\n";
        // The digger is placed at 130 130, tile 4 4. At depth 0 the east button is disabled, so
        // clicking 550 95 leaves the direction panel up, and 550 35 starts digging down for 3
        // turns. After key 1 the same clicks dig east instead, because down is then disabled.
        string[] f = Play(ChoosePlanet + pickDigger + "down left 130 130\ndown left 550 95\ndown left 550 35\n" + EndTurn + EndTurn + EndTurn
            + "key 1\n" + pickDigger + "down left 130 130\ndown left 550 95\n" + EndTurn + EndTurn + EndTurn + "key 2\n");
        Assert.True(Shows(f[6], "text 540 0 Digger Direction at 4 4 depth 0") && Shows(f[6], "text 548 90 button east disabled") && Shows(f[6], "text 548 30 button down"));
        Assert.True(Shows(f[7], "text 540 0 Digger Direction at 4 4 depth 0"));
        Assert.True(Shows(f[8], "text 128 128 Robodigger working 3") && !f[8].Contains("Digger Direction"));
        Assert.True(Shows(f[12], "text 128 128 dug"));
        Assert.True(Shows(f[16], "text 548 30 button down disabled") && Shows(f[16], "text 548 90 button east"));
        Assert.True(Shows(f[20], "text 160 128 dug") && f[21].Contains("depth 1 resources"));
    }

    [Fact]
    public void FactoryProductionIsPickedAndRunsToItsEnd()
    {
        // A factory is placed at 261 229 and, after it is built, right clicked to open the
        // production panel. Picking the dozer item at 581 245 starts a 4-turn countdown that falls
        // back to PRODUCTION_NONE once it ends.
        string[] f = Play(ChoosePlanet + EndTurn + EndTurn + "down left 8 570\nmove 113 405\ndown left 113 405\ndown left 261 229\n" + EndTurn + EndTurn
            + "down right 261 229\nmove 581 245\ndown left 581 245\n" + EndTurn + EndTurn + EndTurn + EndTurn);
        Assert.True(Shows(f[11], "text 540 220 Factory Production PRODUCTION_NONE") && Shows(f[11], "text 576 240 item PRODUCTION_DOZER"));
        Assert.True(Shows(f[13], "text 256 224 Factory operational production PRODUCTION_DOZER 4") && !f[13].Contains("Factory Production"));
        Assert.True(Shows(f[16], "text 256 224 Factory operational production PRODUCTION_DOZER 1"));
        Assert.True(Shows(f[17], "text 256 224 Factory operational production PRODUCTION_NONE"));
    }

    [Fact]
    public void TileInspectorShowsTheTileAndItsMine()
    {
        // Right clicks map pixels to tiles by dividing by 32: 100 70 gives 3 2, 390 140 gives 12 4
        // and 10 10 gives 0 0. Only the first two tiles report a mine.
        string[] f = Play(ChoosePlanet + "down right 100 70\ndown right 390 140\ndown right 10 10\n");
        Assert.True(Shows(f[3], "text 540 360 Tile Inspector 3 2 depth 0 excavated mine PRODUCTION_RATE_LOW yields 10 2 8 2"));
        Assert.True(Shows(f[4], "text 540 360 Tile Inspector 12 4 depth 0 excavated mine PRODUCTION_RATE_MEDIUM yields 15 8 12 8"));
        Assert.True(Shows(f[5], "text 540 360 Tile Inspector 0 0 depth 0 excavated"));
    }
}
