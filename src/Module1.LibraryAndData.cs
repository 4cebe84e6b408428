/*
 * Low-level helpers for the game's structures, containers and file streams, all working on raw
 * memory through fixed byte offsets into 32-bit layouts, since pointers are stored and read as
 * 4-byte ints. Typed Allocate and Deallocate overloads turn an element count into a byte size,
 * check it for 32-bit overflow, and pass it to AllocateBytes or DeallocateBytes. Large blocks go
 * through a 32-byte aligning scheme, so each free must repeat the byte count used when the block
 * was allocated. Teardown helpers for trees, vectors and frames free storage through these pairs.
 * Other routines judge structure connections, manage a one-byte putback slot in a file stream
 * buffer, set mine yields, and add or seed resource amounts.
 */
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool validConnection(Structure* src, Structure* dst, Direction _d)
    {
        // Vertical directions look only at src: the flag byte at offset 461 must be set and the
        // int at 456 must equal 4, whatever dst holds.
        if (_d == Direction.DIR_UP || _d == Direction.DIR_DOWN)
        {
            return *((byte*)src + 461) != 0 && *(int*)((byte*)src + 456) == 4;
        }

        // For horizontal directions dst takes precedence: once its flag byte is set, its value
        // alone decides and src is never read. For example, a dst value of 2 with DIR_NORTH gives
        // false even if src would accept.
        if (*((byte*)dst + 461) != 0)
        {
            return ConnectorAccepts(*(int*)((byte*)dst + 456), _d);
        }

        if (*((byte*)src + 461) != 0)
        {
            return ConnectorAccepts(*(int*)((byte*)src + 456), _d);
        }

        return false;
    }

    /// <summary>
    /// Values 1 and 4 accept any direction, 2 only east or west, and 3 only north or south. Any
    /// other value, or a direction outside these four, gives false.
    /// </summary>
    private static bool ConnectorAccepts(int connector, Direction direction)
    {
        if (connector == 1 || connector == 4)
        {
            return true;
        }

        if (direction == Direction.DIR_EAST || direction == Direction.DIR_WEST)
        {
            return connector == 2;
        }

        if (direction == Direction.DIR_NORTH || direction == Direction.DIR_SOUTH)
        {
            return connector == 3;
        }

        return false;
    }

    internal static void DestroyGraphWalker(GraphWalker* walker)
    {
        *(int*)walker = 0;
    }

    internal static void DestroyString(std.am* str)
    {
        bkc(str, true, 0u);
    }

    /// <summary>
    /// Each ConstructString overload first zeroes the words at offsets 16 and 20 and calls bkc with
    /// false before filling in content. GetStringData later reads offset 20 to find the characters,
    /// so these words are cleared before anything else runs.
    /// </summary>
    internal static std.am* ConstructString(std.am* str)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        bkc(str, false, 0u);
        return str;
    }

    internal static std.am* ConstructString(std.am* str, std.am* other)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        bkc(str, false, 0u);
        bkd(str, other, 0u, uint.MaxValue);
        return str;
    }

    internal static std.am* ConstructString(std.am* str, uint count, sbyte ch)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        bkc(str, false, 0u);
        bkd(str, count, ch);
        return str;
    }

    internal static std.am* ConstructString(std.am* str, sbyte* text)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        bkc(str, false, 0u);

        // Counts bytes up to the terminating zero, which is not included, so text must be
        // zero-terminated. An empty text passes length 0.
        uint length = 0u;
        while (text[length] != 0)
        {
            length++;
        }

        bkd(str, text, length);
        return str;
    }

    internal static std.ah* GetStringData(std.am* str, std.ah* result)
    {
        // When the uint at offset 20 is 16 or more, the characters live at the pointer stored in
        // the first word. Below 16 they sit inline in the struct itself. For example, 15 reads
        // inline and 16 follows the pointer.
        sbyte* data = 16u <= *(uint*)((byte*)str + 20) ? (sbyte*)*(int*)str : (sbyte*)str;
        *(int*)result = (int)data;
        return result;
    }

    /// <summary>
    /// Each ReleaseNode overload frees exactly one node, the one whose pointer is the holder's
    /// first word, using the Deallocate overload for that node size.
    /// </summary>
    internal static void ReleaseNode(std.bg* holder)
    {
        Deallocate((std.bm*)*(int*)holder, 1u);
    }

    internal static void ReleaseNode(std.bh* holder)
    {
        Deallocate((std.bn*)*(int*)holder, 1u);
    }

    internal static void ReleaseNode(std.bi* holder)
    {
        Deallocate((std.bp*)*(int*)holder, 1u);
    }

    internal static void ReleaseNode(std.bj* holder)
    {
        Deallocate((std.br*)*(int*)holder, 1u);
    }

    /// <summary>
    /// Each GetIterator overload copies the tree's first word into the result and returns the same
    /// result pointer, so the call can be nested.
    /// </summary>
    internal static std.ai* GetIterator(std.av* tree, std.ai* result)
    {
        *(int*)result = *(int*)tree;
        return result;
    }

    internal static std.bo* GetIterator(std.aw* tree, std.bo* result)
    {
        *(int*)result = *(int*)tree;
        return result;
    }

    internal static std.bq* GetIterator(std.ax* tree, std.bq* result)
    {
        *(int*)result = *(int*)tree;
        return result;
    }

    internal static std.al* GetIterator(std.ay* tree, std.al* result)
    {
        *(int*)result = *(int*)tree;
        return result;
    }

    internal static void EraseSubtree(std.av* tree, std.bm* node)
    {
        // A set byte at offset 13 marks a node that ends the walk. The child at offset 8 is erased
        // recursively, then the loop follows the link at offset 0 after the node is freed, so the
        // recursion only goes as deep as the offset-8 chain. The link is read before Deallocate
        // because the node's memory is gone afterwards.
        while (*((sbyte*)node + 13) == 0)
        {
            EraseSubtree(tree, (std.bm*)*(int*)((byte*)node + 8));
            std.bm* next = (std.bm*)*(int*)node;
            Deallocate(node, 1u);
            node = next;
        }
    }

    internal static void EraseSubtree(std.ay* tree, std.br* node)
    {
        while (*((sbyte*)node + 13) == 0)
        {
            EraseSubtree(tree, (std.br*)*(int*)((byte*)node + 8));
            std.br* next = (std.br*)*(int*)node;
            Deallocate(node, 1u);
            node = next;
        }
    }

    internal static void DestroyElement(std.bk* allocator, sbyte** element)
    {
    }

    private static void* AllocateBytes(uint bytes, bool tryAligned)
    {
        if (tryAligned && 4096u <= bytes)
        {
            // Reserves 35 extra bytes: up to 31 to reach a 32-byte boundary plus 4 to hold the raw
            // pointer. If the sum wraps past 32 bits, padded ends up no larger than bytes and
            // ThrowBadAlloc is called.
            uint padded = bytes + 35u;
            if (padded <= bytes)
            {
                ThrowBadAlloc();
            }

            byte* raw = (byte*)@new(padded);
            if (raw == null)
            {
                _invalid_parameter_noinfo_noreturn();
            }

            // Rounds raw + 35 down to a multiple of 32, which leaves 4 to 35 bytes below the
            // result. For example, raw 0x1004 gives 0x1020, an offset of 28. The raw pointer is
            // kept in the 4 bytes just before the aligned address.
            void* aligned = (void*)(((uint)raw + 35u) & ~31u);
            ((int*)aligned)[-1] = (int)raw;
            return aligned;
        }

        void* block = @new(bytes);
        if (block == null)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        return block;
    }

    private static void DeallocateBytes(void* block, uint bytes)
    {
        // The checks below mirror AllocateBytes. The block must be 32-byte aligned, and the saved
        // raw pointer must lie below it by 4 to 35 bytes, the exact range the aligning step can
        // produce. Any mismatch goes to _invalid_parameter_noinfo_noreturn before delete sees the
        // raw address.
        if (4096u <= bytes)
        {
            if (((uint)block & 31u) != 0u)
            {
                _invalid_parameter_noinfo_noreturn();
            }

            uint raw = *(uint*)((byte*)block - 4);
            if (!(raw < (uint)block))
            {
                _invalid_parameter_noinfo_noreturn();
            }

            uint offset = (uint)block - raw;
            if (offset < 4u)
            {
                _invalid_parameter_noinfo_noreturn();
            }
            if (offset > 35u)
            {
                _invalid_parameter_noinfo_noreturn();
            }

            block = (void*)raw;
        }

        delete(block);
    }

    internal static sbyte* Allocate(uint count, sbyte* hint, [MarshalAs(UnmanagedType.U1)] bool tryAligned)
    {
        // A count of zero returns null and allocates nothing. The byte count is the count itself,
        // so there is no overflow check here.
        if (count == 0u)
        {
            return null;
        }
        return (sbyte*)AllocateBytes(count, tryAligned);
    }

    internal static std.bm* Allocate(uint count, std.bm* hint, [MarshalAs(UnmanagedType.U1)] bool tryAligned)
    {
        if (count == 0u)
        {
            return null;
        }
        // 178956970 is the largest count whose product with the 24-byte node size fits in 32 bits,
        // because 4294967295 / 24 is about 178956970.6.
        if (178956970u < count)
        {
            ThrowBadAlloc();
        }
        return (std.bm*)AllocateBytes(count * 24u, tryAligned);
    }

    internal static Robominer** Allocate(uint count, Robominer** hint, [MarshalAs(UnmanagedType.U1)] bool tryAligned)
    {
        if (count == 0u)
        {
            return null;
        }
        // 1073741823 is 2^30 - 1, so count << 2, four bytes per pointer, cannot overflow. The
        // digger and dozer overloads below use the same bound.
        if (1073741823u < count)
        {
            ThrowBadAlloc();
        }
        return (Robominer**)AllocateBytes(count << 2, tryAligned);
    }

    internal static Robodigger** Allocate(uint count, Robodigger** hint, [MarshalAs(UnmanagedType.U1)] bool tryAligned)
    {
        if (count == 0u)
        {
            return null;
        }
        if (1073741823u < count)
        {
            ThrowBadAlloc();
        }
        return (Robodigger**)AllocateBytes(count << 2, tryAligned);
    }

    internal static Robodozer** Allocate(uint count, Robodozer** hint, [MarshalAs(UnmanagedType.U1)] bool tryAligned)
    {
        if (count == 0u)
        {
            return null;
        }
        if (1073741823u < count)
        {
            ThrowBadAlloc();
        }
        return (Robodozer**)AllocateBytes(count << 2, tryAligned);
    }

    internal static void Deallocate(sbyte* block, uint count)
    {
        DeallocateBytes(block, count);
    }

    internal static void Deallocate(std.bm* block, uint count)
    {
        // Each Deallocate limit is 4294967295 divided by the element size, rounded down: 178956970
        // for 24 bytes, 82595524 for 52, 42949672 for 100, and 1073741823 for 4-byte pointers.
        // Staying under it keeps the byte count equal to the one used at allocation.
        if (count > 178956970u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        DeallocateBytes(block, count * 24u);
    }

    internal static void Deallocate(std.bn* block, uint count)
    {
        if (count > 82595524u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        DeallocateBytes(block, count * 52u);
    }

    internal static void Deallocate(std.bp* block, uint count)
    {
        if (count > 42949672u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        DeallocateBytes(block, count * 100u);
    }

    internal static void Deallocate(std.br* block, uint count)
    {
        if (count > 178956970u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        DeallocateBytes(block, count * 24u);
    }

    internal static void Deallocate(NAS2D.Sprite.SpriteFrame* block, uint count)
    {
        if (count > 82595524u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        DeallocateBytes(block, count * 52u);
    }

    internal static void Deallocate(Robominer** block, uint count)
    {
        if (count > 1073741823u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        DeallocateBytes(block, count << 2);
    }

    internal static void Deallocate(Robodigger** block, uint count)
    {
        if (count > 1073741823u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        DeallocateBytes(block, count << 2);
    }

    internal static void Deallocate(Robodozer** block, uint count)
    {
        if (count > 1073741823u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        DeallocateBytes(block, count << 2);
    }

    /// <summary>
    /// The frames form a vector with first, last and end-of-storage pointers at offsets 0, 4 and 8.
    /// Each 52-byte frame from first up to last is passed to bkc, then the whole capacity is freed.
    /// </summary>
    internal static void TidyFrames(std.cb* frames)
    {
        NAS2D.Sprite.SpriteFrame* first = (NAS2D.Sprite.SpriteFrame*)*(int*)frames;
        if (first == null)
        {
            return;
        }

        NAS2D.Sprite.SpriteFrame* last = (NAS2D.Sprite.SpriteFrame*)*(int*)((byte*)frames + 4);
        for (NAS2D.Sprite.SpriteFrame* frame = first; frame != last; frame = (NAS2D.Sprite.SpriteFrame*)((byte*)frame + 52))
        {
            bkc((std.am*)frame, true, 0u);
        }

        byte* endOfStorage = (byte*)*(int*)((byte*)frames + 8);
        // The element count comes from capacity, not size. For example, 156 bytes between first
        // and end of storage gives 3, so DeallocateBytes receives the same 156 bytes that were
        // reserved.
        Deallocate(first, (uint)((endOfStorage - (byte*)first) / 52));

        *(int*)frames = 0;
        *(int*)((byte*)frames + 4) = 0;
        *(int*)((byte*)frames + 8) = 0;
    }

    internal static TilePositionInfo* CopyTilePositionInfo(TilePositionInfo* target, TilePositionInfo* source)
    {
        // Copies 16 bytes as four ints and returns target, so the call can be chained like an
        // assignment.
        for (int i = 0; i < 4; i++)
        {
            ((int*)target)[i] = ((int*)source)[i];
        }
        return target;
    }

    internal static void DestroyStreamBase(std.dq* stream)
    {
        // The sub-object at offset 104 is handed first to boi, or byk in the other overload, and
        // then to IosDestroy, in that order.
        std.dq* streamBase = (std.dq*)((byte*)stream + 104);
        boi(streamBase);
        IosDestroy((std.bf*)streamBase);
    }

    internal static void DestroyStreamBase(std.ao* stream)
    {
        std.ao* streamBase = (std.ao*)((byte*)stream + 104);
        byk(streamBase);
        IosDestroy((std.bf*)streamBase);
    }

    internal static void Imbue(std.ds* buffer, std.locale* locale)
    {
        // When the converter reports it never converts, offset 56 is cleared so later reads and
        // putback treat the buffer as unconverted. Otherwise the converter is stored and
        // StreambufInit re-initializes the buffer.
        std.az* converter = bpl(locale);
        if (CodecvtAlwaysNoconv((std.codecvt_base*)converter))
        {
            *(int*)((byte*)buffer + 56) = 0;
        }
        else
        {
            *(int*)((byte*)buffer + 56) = (int)converter;
            StreambufInit((std.be*)buffer);
        }
    }

    internal static std.be* SetBuffer(std.ds* buffer, sbyte* data, long count)
    {
        _iobuf* file = (_iobuf*)*(int*)((byte*)buffer + 76);
        if (file != null)
        {
            // With the Microsoft C runtime, mode 4 is _IONBF and 0 is _IOFBF. A null buffer with
            // zero size turns buffering off, and anything else asks for full buffering.
            int mode = (data == null && count == 0L) ? 4 : 0;
            // On success bpe re-initializes with _Openfl and the buffer is returned. With no file,
            // or if setvbuf fails, the result is null.
            if (setvbuf(file, data, mode, (uint)count) == 0)
            {
                bpe(buffer, file, std.ds._Initfl._Openfl);
                return (std.be*)buffer;
            }
        }
        return null;
    }

    /// <summary>
    /// Tries three ways to put a character back, in order, and returns -1 when none works. The
    /// first is stepping the get pointer back, which needs room before gptr. For -1 that step
    /// returns 0, and otherwise the previous byte must equal meta. The second is ungetc, but only
    /// when no converter is set at offset 56. The third is the one-byte putback slot at offset 60.
    /// </summary>
    internal static int PutBackFail(std.ds* buffer, int meta)
    {
        std.be* streamBuffer = (std.be*)buffer;
        sbyte* next = StreambufGptr(streamBuffer);
        if (next != null && StreambufEback(streamBuffer) < next)
        {
            if (meta == -1 || (byte)next[-1] == meta)
            {
                StreambufGndec(streamBuffer);
                return meta == -1 ? 0 : meta;
            }
        }

        _iobuf* file = (_iobuf*)*(int*)((byte*)buffer + 76);
        if (file == null || meta == -1)
        {
            return -1;
        }

        if (*(int*)((byte*)buffer + 56) == 0 && ungetc((byte)meta, file) != -1)
        {
            return meta;
        }

        sbyte* putback = (sbyte*)buffer + 60;
        // The slot holds a single byte, so when reading is already at it a second putback fails
        // instead of overwriting it.
        if (StreambufGptr(streamBuffer) == putback)
        {
            return -1;
        }

        *putback = (sbyte)meta;
        SetPutbackBuffer(buffer);
        return meta;
    }

    /// <summary>
    /// Lock and Unlock do nothing when the buffer has no file at offset 76.
    /// </summary>
    internal static void Unlock(std.ds* buffer)
    {
        _iobuf* file = (_iobuf*)*(int*)((byte*)buffer + 76);
        if (file != null)
        {
            _unlock_file(file);
        }
    }

    internal static void Lock(std.ds* buffer)
    {
        _iobuf* file = (_iobuf*)*(int*)((byte*)buffer + 76);
        if (file != null)
        {
            _lock_file(file);
        }
    }

    internal static void SetPutbackBuffer(std.ds* buffer)
    {
        std.be* streamBuffer = (std.be*)buffer;
        sbyte* putback = (sbyte*)buffer + 60;
        // The get area is saved to offsets 80 and 84 only when it is not already the putback slot.
        // This way a repeated call cannot replace the saved range with the slot's own pointers,
        // which ResetPutbackBuffer relies on.
        if (StreambufEback(streamBuffer) != putback)
        {
            *(int*)((byte*)buffer + 80) = (int)StreambufEback(streamBuffer);
            *(int*)((byte*)buffer + 84) = (int)StreambufEgptr(streamBuffer);
        }
        // Points the get area at the single byte at offset 60, so the next read returns the
        // put-back character.
        StreambufSetg(streamBuffer, putback, putback, putback + 1);
    }

    internal static void ResetPutbackBuffer(std.ds* buffer)
    {
        std.be* streamBuffer = (std.be*)buffer;
        // Restores the saved area only while reading from the putback slot, and starts again at
        // its beginning. In any other state the call does nothing.
        if (StreambufEback(streamBuffer) == (sbyte*)buffer + 60)
        {
            sbyte* saved = (sbyte*)*(int*)((byte*)buffer + 80);
            StreambufSetg(streamBuffer, saved, saved, (sbyte*)*(int*)((byte*)buffer + 84));
        }
    }

    /// <summary>
    /// Sets the rate word to medium but leaves the yield ints at offsets 8 to 20 untouched, and
    /// zeroes the six flag bytes from 28 through 33.
    /// </summary>
    internal static Mine* ConstructMine(Mine* mine)
    {
        *(int*)mine = 0;
        *(int*)((byte*)mine + 4) = 0;
        *(int*)((byte*)mine + 24) = (int)Mine.ProductionRate.PRODUCTION_RATE_MEDIUM;
        for (int i = 28; i <= 33; i++)
        {
            *((sbyte*)mine + i) = 0;
        }
        return mine;
    }

    internal static void DestroyMine(Mine* mine)
    {
    }

    /// <summary>
    /// The rate is stored first. Only the three listed rates also rewrite the yields, so any other
    /// value changes the rate alone. For example, HIGH sets yields 20, 14, 18 and 14.
    /// </summary>
    internal static void SetProductionRate(Mine* mine, Mine.ProductionRate rate)
    {
        *(int*)((byte*)mine + 24) = (int)rate;
        switch (rate)
        {
            case Mine.ProductionRate.PRODUCTION_RATE_LOW:
                SetMineYield(mine, 10, 2, 8, 2);
                break;
            case Mine.ProductionRate.PRODUCTION_RATE_MEDIUM:
                SetMineYield(mine, 15, 8, 12, 8);
                break;
            case Mine.ProductionRate.PRODUCTION_RATE_HIGH:
                SetMineYield(mine, 20, 14, 18, 14);
                break;
        }
    }

    /// <summary>
    /// Sets flag bytes 28 to 31 only, while 32 and 33 keep whatever they held. The four amounts go
    /// in order to offsets 8, 12, 16 and 20, the block GetProduction copies.
    /// </summary>
    private static void SetMineYield(Mine* mine, int commonMetals, int rareMetals, int commonMinerals, int rareMinerals)
    {
        *((sbyte*)mine + 28) = 1;
        *((sbyte*)mine + 29) = 1;
        *((sbyte*)mine + 30) = 1;
        *((sbyte*)mine + 31) = 1;
        *(int*)((byte*)mine + 8) = commonMetals;
        *(int*)((byte*)mine + 12) = rareMetals;
        *(int*)((byte*)mine + 16) = commonMinerals;
        *(int*)((byte*)mine + 20) = rareMinerals;
    }

    internal static MineProduction* GetProduction(Mine* mine, MineProduction* result)
    {
        int* yields = (int*)((byte*)mine + 8);
        for (int i = 0; i < 4; i++)
        {
            ((int*)result)[i] = yields[i];
        }
        return result;
    }

    /// <summary>
    /// Each overload hands the robot on as Robot*, which only works because the Robot part sits at
    /// the start of every robot type.
    /// </summary>
    internal static void RobotUpdate(Robodozer* robot)
    {
        RobotUpdate((Robot*)robot);
    }

    internal static void RobotUpdate(Robodigger* robot)
    {
        RobotUpdate((Robot*)robot);
    }

    internal static void RobotUpdate(Robominer* robot)
    {
        RobotUpdate((Robot*)robot);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool RobotAvailable(RobotPool* pool, RobotPool.RobotType type)
    {
        // A type is available when the pool's getter for it returns a robot. Any type outside
        // these three gives false.
        switch (type)
        {
            case RobotPool.RobotType.ROBO_DIGGER:
                return RobotPoolGetDigger(pool) != null;
            case RobotPool.RobotType.ROBO_DOZER:
                return RobotPoolGetDozer(pool) != null;
            case RobotPool.RobotType.ROBO_MINER:
                return RobotPoolGetMiner(pool) != null;
        }
        return false;
    }

    internal static void DestroyVector(std.ef* vector)
    {
        TidyVector(vector);
    }

    internal static void DestroyVector(std.eg* vector)
    {
        TidyVector(vector);
    }

    internal static void DestroyVector(std.eh* vector)
    {
        TidyVector(vector);
    }

    /// <summary>
    /// Frees the full capacity, counted as pointers from the end-of-storage word at offset 8, then
    /// zeroes first, last and end. An empty vector with a null first word is left as it is.
    /// </summary>
    internal static void TidyVector(std.ef* vector)
    {
        Robominer** first = (Robominer**)*(int*)vector;
        if (first != null)
        {
            byte* endOfStorage = (byte*)*(int*)((byte*)vector + 8);
            Deallocate(first, (uint)((int)(endOfStorage - (byte*)first) >> 2));
            *(int*)vector = 0;
            *(int*)((byte*)vector + 4) = 0;
            *(int*)((byte*)vector + 8) = 0;
        }
    }

    internal static void TidyVector(std.eg* vector)
    {
        Robodigger** first = (Robodigger**)*(int*)vector;
        if (first != null)
        {
            byte* endOfStorage = (byte*)*(int*)((byte*)vector + 8);
            Deallocate(first, (uint)((int)(endOfStorage - (byte*)first) >> 2));
            *(int*)vector = 0;
            *(int*)((byte*)vector + 4) = 0;
            *(int*)((byte*)vector + 8) = 0;
        }
    }

    internal static void TidyVector(std.eh* vector)
    {
        Robodozer** first = (Robodozer**)*(int*)vector;
        if (first != null)
        {
            byte* endOfStorage = (byte*)*(int*)((byte*)vector + 8);
            Deallocate(first, (uint)((int)(endOfStorage - (byte*)first) >> 2));
            *(int*)vector = 0;
            *(int*)((byte*)vector + 4) = 0;
            *(int*)((byte*)vector + 8) = 0;
        }
    }

    /// <summary>
    /// The end iterator is the vector's last pointer at offset 4, not its end-of-storage word.
    /// </summary>
    internal static std.ei* GetEnd(std.ef* vector, std.ei* result)
    {
        *(int*)result = *(int*)((byte*)vector + 4);
        return result;
    }

    internal static std.ej* GetEnd(std.eg* vector, std.ej* result)
    {
        *(int*)result = *(int*)((byte*)vector + 4);
        return result;
    }

    internal static std.ek* GetEnd(std.eh* vector, std.ek* result)
    {
        *(int*)result = *(int*)((byte*)vector + 4);
        return result;
    }

    internal static void delete(void* block, void* place)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool LessThan(Gallant.DelegateMemento* left, Gallant.DelegateMemento* right)
    {
        // Orders first by the leading uint, then by the next four bytes compared one at a time.
        // Equal values give false, so the order is strict. For example, heads 5 and 5 followed by
        // bytes 01 and 02 makes left less.
        uint leftHead = *(uint*)left;
        uint rightHead = *(uint*)right;
        if (leftHead != rightHead)
        {
            return leftHead < rightHead;
        }

        byte* leftBytes = (byte*)left + 4;
        byte* rightBytes = (byte*)right + 4;
        for (int i = 0; i < 4; i++)
        {
            if (leftBytes[i] < rightBytes[i])
            {
                return true;
            }
            if (leftBytes[i] > rightBytes[i])
            {
                return false;
            }
        }
        return false;
    }

    internal static PopulationPool* ConstructPopulationPool(PopulationPool* pool)
    {
        // Zeroes seven ints, the first 28 bytes of the pool.
        for (int i = 0; i < 7; i++)
        {
            ((int*)pool)[i] = 0;
        }
        return pool;
    }

    internal static void DestroyPopulationPool(PopulationPool* pool)
    {
    }

    internal static Resources* ConstructResources(Resources* resources)
    {
        // The layout is eight doubles in the first 64 bytes, followed by ints at offsets 64 and
        // 68.
        double* amounts = (double*)resources;
        for (int i = 0; i < 8; i++)
        {
            amounts[i] = 0d;
        }
        *(int*)((byte*)resources + 64) = 0;
        *(int*)((byte*)resources + 68) = 0;
        return resources;
    }

    internal static void DestroyResources(Resources* resources)
    {
    }

    internal static Resources* AddResources(Resources* target, Resources* rhs)
    {
        double* amounts = (double*)target;
        double* added = (double*)rhs;
        for (int i = 0; i < 8; i++)
        {
            // Adds element by element and returns target so sums can be chained.
            amounts[i] = added[i] + amounts[i];
        }
        *(int*)((byte*)target + 64) += *(int*)((byte*)rhs + 64);
        *(int*)((byte*)target + 68) += *(int*)((byte*)rhs + 68);
        return target;
    }

    internal static void StructureThink(Structure* structure)
    {
    }

    internal static void StructureDefineResourceInput(Structure* structure)
    {
    }

    internal static void StructureDefineResourceOutput(Structure* structure)
    {
    }

    internal static void FactoryProductionComplete(Factory* factory, Factory.ProductionType product)
    {
    }

    internal static void DestroyTilePositionInfo(TilePositionInfo* info)
    {
    }

    /// <summary>
    /// Agridome and CHAP both write a double at offset 256 and an int at offset 280. CHAP also sets
    /// a double at offset 272.
    /// </summary>
    internal static void AgridomeDefineResourceInput(Agridome* agridome)
    {
        *(double*)((byte*)agridome + 256) = 2d;
        *(int*)((byte*)agridome + 280) = 5;
    }

    internal static void AgridomeDefineResourceOutput(Agridome* agridome)
    {
        *(int*)((byte*)agridome + 356) = 2;
    }

    internal static void AgridomeDefineResourceValue(Agridome* agridome)
    {
        *(double*)((byte*)agridome + 392) = 20d;
        *(double*)((byte*)agridome + 408) = 5d;
    }

    internal static void AirShaftDefineResourceInput(AirShaft* airShaft)
    {
    }

    internal static void ChapDefineResourceInput(CHAP* chap)
    {
        *(double*)((byte*)chap + 256) = 4d;
        *(double*)((byte*)chap + 272) = 1d;
        *(int*)((byte*)chap + 280) = 20;
    }

    internal static void ChapDefineResourceOutput(CHAP* chap)
    {
    }
}
