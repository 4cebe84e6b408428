// Stand-in for the MSVC standard library's container and algorithm helpers that the program
// calls: vector growth, the tree's head node and node release, and the sort helpers on the
// 20-byte (Structure*, TilePositionInfo) elements.
using System;
using std;

internal unsafe partial class Module1
{
    /// <summary>
    /// push_back for a vector of elementSize-byte elements, growing its storage by half through
    /// allocate (count, hint, aligned) and deallocate (block, count), the element type's allocator
    /// counting in elements; without them, through the char allocator counting in bytes.
    /// </summary>
    internal static unsafe void VectorPushBack(void* vector, void* value, uint elementSize, void* allocate = null, void* deallocate = null)
    {
        int* slots = (int*)vector;
        if (slots[1] == slots[2])
        {
            uint size = (uint)(slots[1] - slots[0]);
            uint count = size / elementSize + size / elementSize / 2u + 1u;
            uint capacity = count * elementSize;
            void* storage = allocate == null ? Allocate(capacity, (sbyte*)null, true) : ((delegate*<uint, void*, bool, void*>)allocate)(count, null, true);
            Buffer.MemoryCopy((void*)slots[0], storage, capacity, size);
            if (slots[0] != 0)
            {
                if (deallocate == null)
                {
                    Deallocate((sbyte*)slots[0], size);
                }
                else
                {
                    ((delegate*<void*, uint, void>)deallocate)((void*)slots[0], size / elementSize);
                }
            }
            slots[0] = (int)storage;
            slots[1] = (int)storage + (int)size;
            slots[2] = (int)storage + (int)capacity;
        }
        Buffer.MemoryCopy(value, (void*)slots[1], elementSize, elementSize);
        slots[1] += (int)elementSize;
    }

    /// <summary>Grows vector ja so that count more 20-byte elements fit.</summary>
    internal static unsafe void cnx(ja* c, uint count)
    {
        jb* first = (jb*)*(int*)c;
        uint size = (uint)((*(int*)((nint)c + 4) - (int)first) / 20);
        uint capacity = (uint)((*(int*)((nint)c + 8) - (int)first) / 20);
        uint grown = System.Math.Max(size + count, capacity + capacity / 2u);
        jb* storage = coe(grown, null, true);
        coa(first, (jb*)*(int*)((nint)c + 4), storage);
        if (first != null)
        {
            coc(first, capacity);
        }
        *(int*)c = (int)storage;
        *(int*)((nint)c + 4) = (int)storage + (int)size * 20;
        *(int*)((nint)c + 8) = (int)storage + (int)grown * 20;
    }

    /// <summary>The tree's head node: its links point at itself, black, marked as the sentinel.</summary>
    internal static unsafe hi* cpo(bj* tree)
    {
        hi* head = (hi*)chp(1u, null, true);
        *(int*)head = *(int*)((nint)head + 4) = *(int*)((nint)head + 8) = (int)head;
        *(sbyte*)((nint)head + 12) = 1;
        *(sbyte*)((nint)head + 13) = 1;
        return head;
    }

    internal static unsafe void cdt(hi* _Ptr, uint _Count)
    {
        chq((ih*)_Ptr, _Count);
    }

    internal static unsafe void cqx(jp* _Ptr, uint _Count)
    {
        chq((ih*)_Ptr, _Count);
    }

    internal static unsafe void cot(TilePositionInfo* left, TilePositionInfo* right)
    {
        TilePositionInfo held;
        CopyTilePositionInfo(&held, left);
        CopyTilePositionInfo(left, right);
        CopyTilePositionInfo(right, &held);
    }

    /// <summary>The structures' order: by the depth of their tile.</summary>
    internal static unsafe bool PredicateCall(d.__l2.iv predicate, jb* left, jb* right)
    {
        return *(int*)((nint)left + 8) < *(int*)((nint)right + 8);
    }

    /// <summary>Orders three elements so that the middle one is their median.</summary>
    internal static unsafe void con(jb* first, jb* mid, jb* last, d.__l2.iv predicate)
    {
        if (PredicateCall(predicate, mid, first))
        {
            coq(mid, first);
        }
        if (PredicateCall(predicate, last, mid))
        {
            coq(last, mid);
            if (PredicateCall(predicate, mid, first))
            {
                coq(mid, first);
            }
        }
    }

    /// <summary>Moves the hole at index hole down to a leaf of the heap [0, bottom), then puts value in on its way up.</summary>
    internal static unsafe void coo(jb* first, int hole, int bottom, jb* value, d.__l2.iv predicate)
    {
        int top = hole;
        int index = hole;
        int lastParent = (bottom - 1) / 2;
        while (index < lastParent)
        {
            index = 2 * index + 2;
            if (PredicateCall(predicate, (jb*)((nint)first + index * 20), (jb*)((nint)first + (index - 1) * 20)))
            {
                index--;
            }
            cog((jb*)((nint)first + hole * 20), (jb*)((nint)first + index * 20));
            hole = index;
        }
        if (index == lastParent && bottom % 2 == 0)
        {
            cog((jb*)((nint)first + hole * 20), (jb*)((nint)first + (bottom - 1) * 20));
            hole = bottom - 1;
        }
        while (top < hole)
        {
            index = (hole - 1) / 2;
            if (!PredicateCall(predicate, (jb*)((nint)first + index * 20), value))
            {
                break;
            }
            cog((jb*)((nint)first + hole * 20), (jb*)((nint)first + index * 20));
            hole = index;
        }
        cog((jb*)((nint)first + hole * 20), value);
    }
}
