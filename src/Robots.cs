/// <summary>
/// Robot (176 bytes): +4 name, +168 kind (RobotPool.RobotType), +172 the digger's direction,
/// +128 dead, +132 die signal, +140 age, +144 turns left on its task, +148 self-destruct flag,
/// +152 task-complete signal, +160 self-destruct signal. RobotPool (36): the vectors ef (miners) +0, eg (diggers) +12 and
/// eh (dozers) +24. A robot is free while it is alive and has no turns left on a task.
/// </summary>
internal unsafe partial class Module1
{
    /// <summary>
    /// Indexed by RobotPool.RobotType cast to int, so this order must match the enum's values;
    /// RobotCreate also stores that same int at +168 as the robot's kind.
    /// </summary>
    internal static readonly string[] RobotNames = { "Robodigger", "Robodozer", "Robominer" };

    internal static unsafe Robot* RobotCreate(RobotPool.RobotType type)
    {
        // Sets only the name string, the three signal trees and the kind; no other field of the
        // 176 bytes is written here.
        Robot* r = (Robot*)@new(176u);
        ConstructString((std.am*)((nint)r + 4));
        AssignString((std.am*)((nint)r + 4), RobotNames[(int)type]);
        TreeConstruct((std.at*)((nint)r + 132));
        TreeConstruct((std.at*)((nint)r + 152));
        TreeConstruct((std.at*)((nint)r + 160));
        *(int*)((nint)r + 168) = (int)type;
        return r;
    }

    internal static unsafe void RobotPoolConstruct(RobotPool* pool, int diggers, int dozers, int miners)
    {
        // Zeroes all nine words, three per vector, so each of the three vectors starts empty
        // before the first push.
        for (int i = 0; i < 9; i++)
        {
            ((int*)pool)[i] = 0;
        }
        for (int i = 0; i < diggers; i++)
        {
            Robot* r = RobotCreate(RobotPool.RobotType.ROBO_DIGGER);
            // Only the 4-byte robot pointer is pushed, so a robot's own address stays the same
            // when its vector grows.
            VectorPushBack((void*)((nint)pool + 12), &r, 4u, (void*)(delegate*<uint, Robodigger**, bool, Robodigger**>)&Allocate, (void*)(delegate*<Robodigger**, uint, void>)&Deallocate);
        }
        for (int i = 0; i < dozers; i++)
        {
            Robot* r = RobotCreate(RobotPool.RobotType.ROBO_DOZER);
            VectorPushBack((void*)((nint)pool + 24), &r, 4u, (void*)(delegate*<uint, Robodozer**, bool, Robodozer**>)&Allocate, (void*)(delegate*<Robodozer**, uint, void>)&Deallocate);
        }
        for (int i = 0; i < miners; i++)
        {
            Robot* r = RobotCreate(RobotPool.RobotType.ROBO_MINER);
            // Miners go into the vector at offset 0, though they are created last.
            VectorPushBack((void*)pool, &r, 4u, (void*)(delegate*<uint, Robominer**, bool, Robominer**>)&Allocate, (void*)(delegate*<Robominer**, uint, void>)&Deallocate);
        }
    }

    private static unsafe Robot* FreeRobot(int* vector)
    {
        // Walks from the vector's first word to its second as a run of 4-byte robot pointers; a
        // vector still empty from construction has both words zero and returns null at once.
        for (int* r = (int*)vector[0]; r != (int*)vector[1]; r++)
        {
            // Free means byte +128 is zero and +144 is zero or below; a robot with 3 turns left is
            // skipped, and so is any robot whose +128 byte is set, whatever its turns.
            if (*(sbyte*)(*r + 128) == 0 && *(int*)(*r + 144) <= 0)
            {
                // The first free robot in push order is returned without being marked busy, so
                // unless a task is set on it the next call returns the same robot.
                return (Robot*)*r;
            }
        }
        return null;
    }

    internal static unsafe Robodozer* RobotPoolGetDozer(RobotPool* pool)
    {
        return (Robodozer*)FreeRobot((int*)((nint)pool + 24));
    }

    internal static unsafe Robodigger* RobotPoolGetDigger(RobotPool* pool)
    {
        return (Robodigger*)FreeRobot((int*)((nint)pool + 12));
    }

    internal static unsafe Robominer* RobotPoolGetMiner(RobotPool* pool)
    {
        return (Robominer*)FreeRobot((int*)pool);
    }
}
