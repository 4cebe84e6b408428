// Stand-in for the C runtime's and KERNEL32's parts that the program calls: operator new and
// delete on an arena mapped below 4 GB (so that every object fits the 32-bit pointer slots of
// the layout), the invalid-parameter and bad-alloc handlers, _cexit, and EncodePointer /
// DecodePointer, which hand out 32-bit tokens because the start-up code keeps them in ints.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [DllImport("libc", EntryPoint = "mmap")]
    private static extern void* mmap(void* addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    private const uint ArenaSize = 512u << 20;
    private static byte* arenaNext, arenaEnd;
    private static readonly Dictionary<uint, Stack<IntPtr>> freeBlocks = new Dictionary<uint, Stack<IntPtr>>();
    private static readonly List<IntPtr> encodedPointers = new List<IntPtr>();

    /// <summary>Each block carries its rounded size in the 8 bytes before it.</summary>
    internal static unsafe partial void* @new(uint p0)
    {
        if (arenaNext == null)
        {
            // PROT_READ | PROT_WRITE, MAP_PRIVATE | MAP_ANONYMOUS, at a low hint address.
            byte* arena = (byte*)mmap((void*)0x10000000, (UIntPtr)ArenaSize, 3, 0x22, -1, IntPtr.Zero);
            if ((ulong)arena + ArenaSize > 0x100000000ul)
            {
                throw new OutOfMemoryException("no arena below 4 GB");
            }
            arenaNext = arena;
            arenaEnd = arena + ArenaSize;
        }
        uint size = (uint)((p0 + 7ul) & ~7ul);
        if (freeBlocks.TryGetValue(size, out Stack<IntPtr> reusable) && reusable.Count != 0)
        {
            byte* block = (byte*)reusable.Pop();
            for (uint i = 0; i < size; i++)
            {
                block[i] = 0;
            }
            return block;
        }
        if ((ulong)(arenaEnd - arenaNext) < size + 8ul)
        {
            ThrowBadAlloc();
        }
        *(uint*)arenaNext = size;
        byte* result = arenaNext + 8;
        arenaNext = result + size;
        return result;
    }

    internal static unsafe partial void delete(void* p0)
    {
        if (p0 == null)
        {
            return;
        }
        uint size = *(uint*)((byte*)p0 - 8);
        if (!freeBlocks.TryGetValue(size, out Stack<IntPtr> blocks))
        {
            freeBlocks[size] = blocks = new Stack<IntPtr>();
        }
        blocks.Push((IntPtr)p0);
    }

    internal static unsafe partial void delete(void* p0, uint p1)
    {
        delete(p0);
    }

    internal static partial void _invalid_parameter_noinfo_noreturn()
    {
        throw new InvalidOperationException("invalid parameter");
    }

    internal static partial void ThrowBadAlloc()
    {
        throw new OutOfMemoryException("bad allocation");
    }

    /// <summary>Flushes the output; the native exit table of this program is empty.</summary>
    internal static partial void _cexit()
    {
        Console.Out.Flush();
    }

    public static unsafe partial void* EncodePointer(void* _Ptr)
    {
        lock (encodedPointers)
        {
            encodedPointers.Add((IntPtr)_Ptr);
            return (void*)(uint)(encodedPointers.Count ^ 0x5a5a0000);
        }
    }

    public static unsafe partial void* DecodePointer(void* _Ptr)
    {
        lock (encodedPointers)
        {
            return (void*)encodedPointers[((int)(long)_Ptr ^ 0x5a5a0000) - 1];
        }
    }
}
