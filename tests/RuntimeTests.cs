/*
 * Checks the low-level runtime helpers directly through raw pointers. These are the aligned
 * allocators and their freeing checks, the inline and heap string layouts, and stepping back in a
 * stream buffer's get area. They also cover the exit callback list, the reference-counted lock,
 * reading a GUID and ordering delegate mementos. Casts such as (int)p assume 32-bit addresses, and
 * several tests reset static fields of Module1 first because those fields live across tests.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Xunit;

public unsafe class RuntimeTests
{
    /// <summary>
    /// Shared by ExitA, ExitB and ExitC so the test can read back the order in which exit callbacks
    /// ran.
    /// </summary>
    static readonly List<int> exits = new List<int>();
    static void ExitA() => exits.Add(0);
    static void ExitB() => exits.Add(1);
    static void ExitC() => exits.Add(2);

    static void AssertAligned(void* p)
    {
        // A pointer is aligned when its low 5 bits are zero, that is, a multiple of 32. The int
        // stored just below it is read as an address that must lie 4 to 35 bytes lower; for
        // example, a stored p - 8 gives offset 8.
        Assert.Equal(0, (int)((nint)p & 31));
        long offset = (long)(nint)p - (uint)*(int*)((byte*)p - 4);
        Assert.InRange(offset, 4, 35);
    }

    [Fact]
    public void LargeBlocksAreAlignedAndRoundTrip()
    {
        var items = new IconGrid.IconGridItem*[4];
        // Each pass allocates 1008 bytes first so the four aligned blocks start from different raw
        // offsets.
        for (int i = 0; i < 4; i++)
        {
            Module1.@new(1008u); // shifts the raw block by 8 bytes mod 32
            AssertAligned(items[i] = Module1.AllocateIconGridItems(128u, null, true));
        }
        foreach (var p in items) Module1.DeallocateIconGridItems(p, 128u);
        var nodes = Module1.AllocateTreeNodes(94u, null, true);
        AssertAligned(nodes);
        Module1.DeallocateTreeNodes(nodes, 94u);
        var bytes = Module1.Allocate(4096u, (sbyte*)null, true);
        AssertAligned(bytes);
        Module1.Deallocate(bytes, 4096u);
        AssertAligned(Module1.cdx(171u, null, true));
        // A zero count returns null from each allocator instead of a block.
        Assert.True(Module1.AllocateIconGridItems(0u, null, true) == null);
        Assert.True(Module1.AllocateTreeNodes(0u, null, true) == null);
        Assert.True(Module1.Allocate(0u, (sbyte*)null, true) == null);
    }

    [Fact]
    public void AllocatorsRefuseBadRequests()
    {
        // Each of these sizes is too large, and each allocator throws OutOfMemoryException for it.
        Assert.Throws<OutOfMemoryException>(() => { Module1.AllocateIconGridItems(134217728u, null, true); });
        Assert.Throws<OutOfMemoryException>(() => { Module1.AllocateTreeNodes(97612894u, null, true); });
        Assert.Throws<OutOfMemoryException>(() => { Module1.Allocate(0xFFFFFFF0u, (sbyte*)null, true); });
        var p = Module1.AllocateIconGridItems(128u, null, true);
        int raw = *(int*)((byte*)p - 4);
        // q is 8 bytes past p and carries p as its stored address. Freeing it must throw, because
        // p is not the raw block q came from.
        var q = (IconGrid.IconGridItem*)((byte*)p + 8);
        *(int*)((byte*)q - 4) = (int)p;
        Assert.Throws<InvalidOperationException>(() => Module1.DeallocateIconGridItems(q, 128u));
        Assert.Throws<InvalidOperationException>(() => Module1.DeallocateIconGridItems(p, 134217728u));
        // p itself, p - 2 and p - 64 give offsets 0, 2 and 64, all outside the 4 to 35 window, and
        // each must be refused.
        foreach (int bad in new[] { (int)p, (int)p - 2, (int)p - 64 })
        {
            *(int*)((byte*)p - 4) = bad;
            Assert.Throws<InvalidOperationException>(() => Module1.DeallocateIconGridItems(p, 128u));
        }
        *(int*)((byte*)p - 4) = raw;
        Module1.DeallocateIconGridItems(p, 128u);
    }

    [Theory]
    [InlineData("abcdefghijklmno", true)]
    [InlineData("abcdefghijklmnop", false)]
    public void StringStaysInlineUpTo15Chars(string text, bool inline)
    {
        // A 24-byte object: offset 16 holds the length and offset 20 the capacity.
        var s = (std.am*)Module1.@new(24);
        byte[] chars = Encoding.ASCII.GetBytes(text + "\0");
        fixed (byte* t = chars) Assert.True(Module1.ConstructString(s, (sbyte*)t) == s);
        Assert.Equal(text.Length, *(int*)((byte*)s + 16));
        var data = (std.ah*)Module1.@new(4);
        Module1.GetStringData(s, data);
        // Up to 15 characters stay inside the object, so the data pointer is the object's own
        // address and the capacity reads 15. At 16 characters the first field holds a separate
        // pointer with room for at least the length.
        if (inline)
        {
            Assert.Equal(15, *(int*)((byte*)s + 20));
            Assert.Equal((int)s, *(int*)data);
        }
        else
        {
            Assert.True(*(int*)((byte*)s + 20) >= text.Length);
            Assert.Equal(*(int*)s, *(int*)data);
            Assert.NotEqual((int)s, *(int*)data);
        }
        Assert.Equal(text, Module1.ManagedString(s));
    }

    [Fact]
    public void PutBackStepsBackInsideGetArea()
    {
        var buffer = (std.ds*)Module1.@new(92);
        Module1.bpe(buffer, null, std.ds._Initfl._Openfl);
        var sb = (std.be*)buffer;
        Assert.Equal(-1, Module1.PutBackFail(buffer, -1));
        var data = (sbyte*)Module1.@new(8);
        data[0] = (sbyte)'a'; data[1] = (sbyte)'b'; data[2] = (sbyte)'c';
        // The get area is data..data+3 with the read position at data+2, so the character just
        // behind it is 'b'.
        Module1.StreambufSetg(sb, data, data + 2, data + 3);
        // A character that differs from the one behind the read position fails and leaves the
        // position unchanged.
        Assert.Equal(-1, Module1.PutBackFail(buffer, 'z'));
        Assert.True(Module1.StreambufGptr(sb) == data + 2);
        Assert.Equal((int)'b', Module1.PutBackFail(buffer, 'b'));
        Assert.True(Module1.StreambufGptr(sb) == data + 1);
        // -1 steps back without comparing and reports 0.
        Assert.Equal(0, Module1.PutBackFail(buffer, -1));
        Assert.True(Module1.StreambufGptr(sb) == data);
        // At the start of the get area nothing can be put back, whether the argument is a
        // character or -1.
        Assert.Equal(-1, Module1.PutBackFail(buffer, 'x'));
        Assert.Equal(-1, Module1.PutBackFail(buffer, -1));
        Assert.True(Module1.StreambufGptr(sb) == data);
    }

    [Fact]
    public void AtexitListGrowsAndRunsLastFirst()
    {
        Module1.bin = 0; Module1.bio = 0;
        // Registering before _initatexit_m has run fails with -1.
        Assert.Equal(-1, Module1._atexit_m((delegate*<void>)&ExitA));
        Assert.Equal(1, Module1._initatexit_m());
        Assert.Equal(32u, Module1.bim);
        var expected = new List<int>();
        for (int i = 0; i < 34; i++)
        {
            var f = i % 3 == 0 ? (delegate*<void>)&ExitA : i % 3 == 1 ? (delegate*<void>)&ExitB : (delegate*<void>)&ExitC;
            Assert.Equal(0, Module1._atexit_m(f));
            expected.Add(i % 3);
            // The test expects bim to read 32 through the first 32 registrations and 64 once the
            // 33rd is added.
            Assert.Equal(i < 32 ? 32u : 64u, Module1.bim);
        }
        Assert.Equal(-1, Module1._atexit_m(null));
        // The decoded bounds lie 34 entries of 4 bytes apart, one per successful registration; the
        // null registration added nothing.
        Assert.Equal(34 * 4, (long)Module1.DecodePointer(Module1.bip) - (long)Module1.DecodePointer(Module1.bil));
        exits.Clear();
        // Callbacks run last-registered first, so the recorded order is the registration order
        // reversed.
        Module1._exit_callback();
        expected.Reverse();
        Assert.Equal(expected, exits);
    }

    [Fact]
    public void LockLivesWhileReferenced()
    {
        // bio starts at 5 while nothing is initialized, and the first AddLockReference must leave
        // it at 1.
        Module1.bin = 0; Module1.bio = 5;
        Assert.False(Module1.IsLockInitialized());
        Module1.AddLockReference();
        Assert.True(Module1.IsLockInitialized());
        Assert.Equal(1, Module1.bio);
        // A second reference returns the same object, and the lock survives until the last
        // reference is removed.
        object first = Module1.dmh();
        Module1.AddLockReference();
        Assert.Same(first, Module1.dmh());
        Module1.RemoveLockReference();
        Assert.True(Module1.IsLockInitialized());
        Module1.RemoveLockReference();
        Assert.False(Module1.IsLockInitialized());
    }

    [Fact]
    public void FromGuidReadsNativeLayout()
    {
        var g = (_GUID*)Module1.@new(16);
        // Bytes 1 to 16 read as the first three fields little-endian and the last eight in order,
        // giving 04030201-0605-0807 followed by 090a through 10.
        for (int i = 0; i < 16; i++) ((byte*)g)[i] = (byte)(i + 1);
        Assert.Equal(new Guid("04030201-0605-0807-090a-0b0c0d0e0f10"), Module1.FromGuid(g));
    }

    /// <summary>
    /// An 8-byte memento with a uint at offset 0 and only bytes 4 and 7 of the rest set.
    /// </summary>
    static Gallant.DelegateMemento* M(uint head, byte b0, byte b3)
    {
        var m = (byte*)Module1.@new(8);
        *(uint*)m = head; m[4] = b0; m[7] = b3;
        return (Gallant.DelegateMemento*)m;
    }

    [Fact]
    public void DelegateMementoOrder()
    {
        var low = M(1, 9, 9);
        var high = M(0x80000000u, 0, 0);
        // The uint compares as unsigned: 0x80000000 sorts above 1 even though the low memento's
        // later bytes are larger.
        Assert.True(Module1.LessThan(low, high));
        Assert.False(Module1.LessThan(high, low));
        var first = M(5, 1, 0);
        var last = M(5, 0, 2);
        // With equal heads, the later bytes decide in memory order. last has byte 4 = 0 against
        // first's 1, so last sorts first despite its larger byte 7.
        Assert.True(Module1.LessThan(last, first));
        Assert.False(Module1.LessThan(first, last));
        var same = M(5, 1, 0);
        // Equal mementos are not less than each other in either order.
        Assert.False(Module1.LessThan(first, same));
        Assert.False(Module1.LessThan(same, first));
    }
}
