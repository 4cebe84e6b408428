// Stand-in for the parts of the MSVC standard library (msvcp140) that the program calls: the
// stream buffer's get area, the file buffer's set-up, the stream teardown, the char codecvt
// facet, and ios_base destruction. A stream buffer is 56 bytes: the vtable slot, then the
// get/put pointers (+4..+44 hold first, next and count with their indirections) and the locale.
using System;

internal unsafe partial class Module1
{
    internal static unsafe partial void StreambufInit(std.be* p0)
    {
        byte* self = (byte*)p0;
        // _IGfirst, _IPfirst, _IGnext, _IPnext, _IGcount, _IPcount point at the object's own slots.
        *(int*)(self + 12) = (int)(self + 4);
        *(int*)(self + 16) = (int)(self + 8);
        *(int*)(self + 28) = (int)(self + 20);
        *(int*)(self + 32) = (int)(self + 24);
        *(int*)(self + 44) = (int)(self + 36);
        *(int*)(self + 48) = (int)(self + 40);
        *(int*)(self + 4) = *(int*)(self + 8) = *(int*)(self + 20) = *(int*)(self + 24) = *(int*)(self + 36) = *(int*)(self + 40) = 0;
    }

    /// <summary>The slot that the indirection at the given offset points at.</summary>
    private static unsafe int* StreambufSlot(std.be* buffer, int offset)
    {
        return (int*)*(int*)((byte*)buffer + offset);
    }

    internal static unsafe partial sbyte* StreambufEback(std.be* p0)
    {
        return (sbyte*)*StreambufSlot(p0, 12);
    }

    internal static unsafe partial sbyte* StreambufGptr(std.be* p0)
    {
        return (sbyte*)*StreambufSlot(p0, 28);
    }

    internal static unsafe partial sbyte* StreambufEgptr(std.be* p0)
    {
        return StreambufGptr(p0) + *StreambufSlot(p0, 44);
    }

    internal static unsafe partial void StreambufSetg(std.be* p0, sbyte* p1, sbyte* p2, sbyte* p3)
    {
        *StreambufSlot(p0, 12) = (int)p1;
        *StreambufSlot(p0, 28) = (int)p2;
        *StreambufSlot(p0, 44) = (int)(p3 - p2);
    }

    internal static unsafe partial sbyte* StreambufGndec(std.be* p0)
    {
        *StreambufSlot(p0, 44) += 1;
        return (sbyte*)(*StreambufSlot(p0, 28) -= 1);
    }

    /// <summary>The file buffer's _Init: +56 converter, +61 wrote-some, +64 state, +72 close flag, +76 file.</summary>
    internal static unsafe void bpe(std.ds* buffer, _iobuf* file, std.ds._Initfl which)
    {
        byte* self = (byte*)buffer;
        *(self + 72) = (byte)(which == std.ds._Initfl._Openfl ? 1 : 0);
        *(self + 61) = 0;
        StreambufInit((std.be*)buffer);
        *(int*)(self + 76) = (int)file;
        *(long*)(self + 64) = 0;
        *(int*)(self + 56) = 0;
    }

    /// <summary>The input stream's part before its ios base: the file buffer ending at the base.</summary>
    internal static unsafe void boi(std.dq* streamBase)
    {
        TearDownFileBuffer((std.ds*)((byte*)streamBase - 88));
    }

    internal static unsafe void byk(std.ao* streamBase)
    {
        TearDownFileBuffer((std.ds*)((byte*)streamBase - 88));
    }

    private static unsafe void TearDownFileBuffer(std.ds* buffer)
    {
        ResetPutbackBuffer(buffer);
        *(int*)((byte*)buffer + 76) = 0;
    }

    /// <summary>ios_base keeps its locale at +52; destruction frees it.</summary>
    internal static unsafe partial void IosDestroy(std.bf* p0)
    {
        delete((void*)*(int*)((byte*)p0 + 52));
        *(int*)((byte*)p0 + 52) = 0;
    }

    private static std.az* charCodecvt;

    /// <summary>The char-to-char codecvt facet (+0 references, +4 no-conversion flag), made once.</summary>
    internal static unsafe std.az* bpl(std.locale* locale)
    {
        if (charCodecvt == null)
        {
            charCodecvt = (std.az*)@new(8u);
            *((byte*)charCodecvt + 4) = 1;
            RegisterFacet((std._Facet_base*)charCodecvt);
        }
        *(int*)charCodecvt += 1;
        return charCodecvt;
    }

    internal static unsafe partial bool CodecvtAlwaysNoconv(std.codecvt_base* p0)
    {
        return *((byte*)p0 + 4) != 0;
    }
}

/// <summary>std::string (am): 16 bytes inline or a heap pointer at +0, size +16, capacity +20.</summary>
internal unsafe partial class Module1
{
    /// <summary>_Tidy: frees heap storage when built, keeping the first newSize characters inline.</summary>
    internal static unsafe void bkc(std.am* str, bool built, uint newSize)
    {
        uint capacity = *(uint*)((byte*)str + 20);
        if (built && 16u <= capacity)
        {
            sbyte* heap = (sbyte*)*(int*)str;
            if (newSize != 0u)
            {
                Buffer.MemoryCopy(heap, str, 16, newSize);
            }
            Deallocate(heap, capacity + 1u);
        }
        *(uint*)((byte*)str + 20) = 15u;
        *(uint*)((byte*)str + 16) = newSize;
        *((sbyte*)str + newSize) = 0;
    }

    /// <summary>Makes room for length characters and returns where they go.</summary>
    private static unsafe sbyte* StringReserve(std.am* str, uint length)
    {
        uint capacity = *(uint*)((byte*)str + 20);
        if (length > capacity)
        {
            uint grown = length | 15u;
            sbyte* heap = Allocate(grown + 1u, (sbyte*)null, true);
            bkc(str, true, 0u);
            *(int*)str = (int)heap;
            *(uint*)((byte*)str + 20) = grown;
        }
        std.ah data;
        return (sbyte*)*(int*)GetStringData(str, &data);
    }

    internal static unsafe std.am* bkd(std.am* str, sbyte* text, uint length)
    {
        sbyte* copy = stackalloc sbyte[(int)length + 1];
        Buffer.MemoryCopy(text, copy, length, length);
        sbyte* data = StringReserve(str, length);
        Buffer.MemoryCopy(copy, data, length, length);
        data[length] = 0;
        *(uint*)((byte*)str + 16) = length;
        return str;
    }

    internal static unsafe std.am* bkd(std.am* str, uint count, sbyte ch)
    {
        sbyte* data = StringReserve(str, count);
        for (uint i = 0; i < count; i++)
        {
            data[i] = ch;
        }
        data[count] = 0;
        *(uint*)((byte*)str + 16) = count;
        return str;
    }

    internal static unsafe std.am* bkd(std.am* str, std.am* other, uint position, uint count)
    {
        uint size = *(uint*)((byte*)other + 16);
        if (position > size)
        {
            throw new ArgumentOutOfRangeException(nameof(position), "invalid string position");
        }
        std.ah data;
        return bkd(str, (sbyte*)*(int*)GetStringData(other, &data) + position, Math.Min(count, size - position));
    }
}
