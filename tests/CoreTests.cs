/*
 * Runs xUnit checks on Module1 routines against raw blocks from Module1.@new, set and read by byte
 * offset: the connection rule between two structures, mine production rates, Resources arithmetic,
 * a robot's task, age and self-destruct updates, and robot-pool availability. MakeRobot connects
 * static counting handlers to three robot signals and resets the counters.
 */
using Xunit;

// Tests share process-wide state (arena, signals, exit lists, lock), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public unsafe class CoreTests
{
    static int I(void* p, int off) => *(int*)((byte*)p + off);
    static void SetI(void* p, int off, int v) => *(int*)((byte*)p + off) = v;
    static byte B(void* p, int off) => *((byte*)p + off);

    static int tasks, dies, selfDestructs;
    static nint lastTask, lastDie;
    static void OnTask(void* o, Robot* r) { tasks++; lastTask = (nint)r; }
    static void OnDie(void* o, Thing* t) { dies++; lastDie = (nint)t; }
    static void OnSelfDestruct(void* o) => selfDestructs++;

    /// <summary>
    /// In these rows a source with byte +461 at 1 and kind 4 passes UP and SOUTH; with only the
    /// destination's byte set, lateral moves pass for kind 1 north, 2 east and 3 south.
    /// </summary>
    [Theory]
    [InlineData(1, 4, 0, 0, (int)Direction.DIR_UP, true)]
    [InlineData(1, 1, 0, 0, (int)Direction.DIR_DOWN, false)]
    [InlineData(0, 4, 1, 4, (int)Direction.DIR_UP, false)]
    [InlineData(1, 1, 1, 2, (int)Direction.DIR_NORTH, false)]
    [InlineData(0, 0, 1, 2, (int)Direction.DIR_EAST, true)]
    [InlineData(0, 0, 1, 3, (int)Direction.DIR_SOUTH, true)]
    [InlineData(0, 0, 1, 3, (int)Direction.DIR_WEST, false)]
    [InlineData(0, 0, 1, 1, (int)Direction.DIR_NORTH, true)]
    [InlineData(0, 0, 1, 5, (int)Direction.DIR_EAST, false)]
    [InlineData(1, 4, 0, 0, (int)Direction.DIR_SOUTH, true)]
    [InlineData(1, 2, 0, 1, (int)Direction.DIR_NORTH, false)]
    [InlineData(0, 1, 0, 1, (int)Direction.DIR_EAST, false)]
    public void ValidConnection(int srcFlag, int srcKind, int dstFlag, int dstKind, int d, bool expected)
    {
        var src = (Structure*)Module1.@new(464);
        var dst = (Structure*)Module1.@new(464);
        *((byte*)src + 461) = (byte)srcFlag; SetI(src, 456, srcKind);
        *((byte*)dst + 461) = (byte)dstFlag; SetI(dst, 456, dstKind);
        Assert.Equal(expected, Module1.validConnection(src, dst, (Direction)d));
    }

    [Theory]
    [InlineData((int)Mine.ProductionRate.PRODUCTION_RATE_LOW, 10, 2, 8, 2)]
    [InlineData((int)Mine.ProductionRate.PRODUCTION_RATE_MEDIUM, 15, 8, 12, 8)]
    [InlineData((int)Mine.ProductionRate.PRODUCTION_RATE_HIGH, 20, 14, 18, 14)]
    public void ProductionRateSetsYields(int rate, int cm, int rm, int cn, int rn)
    {
        var m = Module1.ConstructMine((Mine*)Module1.@new(36));
        Module1.SetProductionRate(m, (Mine.ProductionRate)rate);
        Assert.Equal(rate, I(m, 24));
        // Each rate fixes four ints at +8..+20, the fourth equal to the second in every row.
        Assert.Equal(new[] { cm, rm, cn, rn }, new[] { I(m, 8), I(m, 12), I(m, 16), I(m, 20) });
        for (int i = 28; i <= 31; i++) Assert.Equal(1, B(m, i));
        var p = (MineProduction*)Module1.@new(16);
        // GetProduction copies the four ints into the 16-byte record and returns that same record.
        Assert.True(Module1.GetProduction(m, p) == p);
        Assert.Equal(new[] { cm, rm, cn, rn }, new[] { I(p, 0), I(p, 4), I(p, 8), I(p, 12) });
    }

    static Resources* Res(double start, int a, int b)
    {
        var r = (Resources*)Module1.@new(72);
        // Doubles run start, start+1 … start+7, so assertions check them by start and step.
        for (int i = 0; i < 8; i++) ((double*)r)[i] = start + i;
        SetI(r, 64, a); SetI(r, 68, b);
        return r;
    }

    static void AssertRes(Resources* r, double start, double step, int a, int b)
    {
        for (int i = 0; i < 8; i++) Assert.Equal(start + i * step, ((double*)r)[i]);
        Assert.Equal(a, I(r, 64)); Assert.Equal(b, I(r, 68));
    }

    [Fact]
    public void ResourcesArithmetic()
    {
        var z = Res(5, 6, 7);
        Module1.ResourcesConstruct(z);
        AssertRes(z, 0, 0, 0, 0);
        z = Res(5, 6, 7);
        Assert.True(Module1.ConstructResources(z) == z);
        AssertRes(z, 0, 0, 0, 0);

        var t = Res(10, 3, 4);
        // Doubles 10..17 plus 1..8 give 11, 13 … 25 and ints 5 and 9; minus 20..27 then gives −9 …
        // −2 and ints −5 and 8.
        Assert.True(Module1.AddResources(t, Res(1, 2, 5)) == t);
        AssertRes(t, 11, 2, 5, 9);

        Assert.True(Module1.SubtractResources(t, Res(20, 10, 1)) == t);
        AssertRes(t, -9, 1, -5, 8);

        var c = Res(0, 0, 0);
        Assert.True(Module1.AssignResources(c, Res(3, 4, 5)) == c);
        AssertRes(c, 3, 1, 4, 5);
    }

    static Robot* MakeRobot()
    {
        var r = Module1.RobotCreate(RobotPool.RobotType.ROBO_DIGGER);
        // Signals sit at +152 (task done, with the robot), +132 (death, with the robot as a Thing)
        // and +160 (self-destruct).
        Module1.SignalConnect((void*)((nint)r + 152), r, (void*)(delegate*<void*, Robot*, void>)&OnTask);
        Module1.SignalConnect((void*)((nint)r + 132), r, (void*)(delegate*<void*, Thing*, void>)&OnDie);
        Module1.SignalConnect((void*)((nint)r + 160), r, (void*)(delegate*<void*, void>)&OnSelfDestruct);
        tasks = dies = selfDestructs = 0;
        lastTask = lastDie = 0;
        return r;
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(4, 4)]
    public void TaskTurnsAreAtLeastOne(int turns, int stored)
    {
        var r = MakeRobot();
        Module1.RobotStartTask(r, turns);
        Assert.Equal(stored, I(r, 144));
    }

    [Fact]
    public void TaskCompleteFiresOnceAtZero()
    {
        var r = MakeRobot();
        Module1.RobotStartTask(r, 2);
        // Updates lower the count at +144 and raise the age at +140; the signal fires on the
        // second update, and the third takes the count to -1 without firing again.
        Module1.RobotUpdate(r);
        Assert.Equal(1, I(r, 144)); Assert.Equal(0, tasks);
        Module1.RobotUpdate(r);
        Assert.Equal(1, tasks); Assert.Equal((nint)r, lastTask);
        Module1.RobotUpdate(r);
        Assert.Equal(-1, I(r, 144)); Assert.Equal(1, tasks);
        Assert.Equal(3, I(r, 140));
        Assert.Equal(0, dies + selfDestructs + B(r, 128));
    }

    [Fact]
    public void RobotDiesAtAge200Once()
    {
        var r = MakeRobot();
        SetI(r, 140, 198);
        Module1.RobotUpdate(r);
        Assert.Equal(199, I(r, 140)); Assert.Equal(0, B(r, 128)); Assert.Equal(0, dies);
        Module1.RobotUpdate(r);
        Assert.Equal(1, B(r, 128)); Assert.Equal(1, dies); Assert.Equal((nint)r, lastDie);
        *((byte*)r + 128) = 0;
        Module1.RobotUpdate(r);
        Assert.Equal(201, I(r, 140)); Assert.Equal(0, B(r, 128)); Assert.Equal(1, dies);
        Assert.Equal(0, tasks + selfDestructs);
    }

    [Fact]
    public void SelfDestructKillsAndSignals()
    {
        var r = MakeRobot();
        *((byte*)r + 148) = 1;
        Module1.RobotUpdate(r);
        Assert.Equal(1, B(r, 128));
        Assert.Equal(1, dies); Assert.Equal((nint)r, lastDie);
        Assert.Equal(1, selfDestructs);
    }

    static byte* FirstRobot(RobotPool* pool, int vector) => (byte*)*(int*)*(int*)((byte*)pool + vector);

    [Fact]
    public void RobotAvailableSkipsBusyAndDead()
    {
        var pool = (RobotPool*)Module1.@new(36);
        // One robot of each type; the digger's vector is at +12, the dozer's at +24.
        Module1.RobotPoolConstruct(pool, 1, 1, 1);
        for (int t = 0; t < 3; t++) Assert.True(Module1.RobotAvailable(pool, (RobotPool.RobotType)t));
        byte* digger = FirstRobot(pool, 12), dozer = FirstRobot(pool, 24);
        *(int*)(digger + 144) = 1;
        *(dozer + 128) = 1;
        Assert.False(Module1.RobotAvailable(pool, RobotPool.RobotType.ROBO_DIGGER));
        Assert.False(Module1.RobotAvailable(pool, RobotPool.RobotType.ROBO_DOZER));
        Assert.True(Module1.RobotAvailable(pool, RobotPool.RobotType.ROBO_MINER));
        *(int*)(digger + 144) = 0;
        Assert.True(Module1.RobotAvailable(pool, RobotPool.RobotType.ROBO_DIGGER));
        Assert.False(Module1.RobotAvailable(pool, (RobotPool.RobotType)7));
    }
}
