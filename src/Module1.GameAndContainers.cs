/*
 * Game logic and the raw memory and container helpers beneath it, all working on unmanaged structs
 * through fixed byte offsets. The button handlers toggle or exclusively press toolbar buttons on a
 * GameState and show the matching icon grid. TurnsButtonClicked runs a turn: it snapshots
 * resources, updates structures, processes resources and stores the per-turn change. Planet and
 * Robot helpers drive a hover-triggered sprite animation and turn countdowns that emit signals.
 * The allocators pad large blocks and store the raw pointer just below the aligned one, and the
 * deallocators read it back, so a block must be freed with the same element size and count it was
 * allocated with.
 */
using System;
using System.Runtime.InteropServices;
using NAS2D;
using std;

internal partial class Module1
{
	/// <summary>
	/// Allocates room for _Count 24-byte elements and returns null for a count of zero. Blocks of
	/// 4096 bytes or more, when aligned allocation is asked for, are padded so the returned pointer
	/// is 32-byte aligned. The raw pointer is kept in the 4 bytes just before it, for the matching
	/// deallocator.
	/// </summary>
	internal unsafe static hc* cdx(uint _Count, hc* __unnamed001, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u)
		{
			return null;
		}
		// 178956970 is the largest count whose size, count times 24, still fits in 32 bits
		// (178956970 × 24 = 4294967280).
		if (178956970u < _Count)
		{
			ThrowBadAlloc();
		}
		uint size = _Count * 24u;
		void* ptr;
		if (_Try_aligned_allocation && 4096u <= size)
		{
			// 35 bytes of padding leave room to round up to a 32-byte boundary and still keep 4
			// bytes below it for the raw pointer. If the addition wraps around, the sum is smaller
			// than size, which is how the next check detects overflow.
			uint num = size + 35u;
			if (num <= size)
			{
				ThrowBadAlloc();
			}
			uint p = (uint)@new(num);
			if (p == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			// Adding 35 and clearing the low five bits rounds up to a multiple of 32. Example: raw
			// 1000 gives 1035, which rounds down to 1024. That leaves a gap of 24 bytes, and the
			// raw pointer is stored at 1020.
			ptr = (void*)((p + 35u) & 4294967264uL);
			*(int*)((nint)ptr - 4) = (int)p;
		}
		else
		{
			ptr = (void*)@new(size);
			if (ptr == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (hc*)ptr;
	}

	/// <summary>
	/// Copies all ten fields of a Resources, eight doubles followed by two ints (72 bytes), and
	/// returns the destination so calls can be chained.
	/// </summary>
	internal unsafe static Resources* AssignResources(Resources* c, Resources* rhs)
	{
		*(double*)c = *(double*)rhs;
		*(double*)((nint)c + 8) = *(double*)((nint)rhs + 8);
		*(double*)((nint)c + 16) = *(double*)((nint)rhs + 16);
		*(double*)((nint)c + 24) = *(double*)((nint)rhs + 24);
		*(double*)((nint)c + 32) = *(double*)((nint)rhs + 32);
		*(double*)((nint)c + 40) = *(double*)((nint)rhs + 40);
		*(double*)((nint)c + 48) = *(double*)((nint)rhs + 48);
		*(double*)((nint)c + 56) = *(double*)((nint)rhs + 56);
		*(int*)((nint)c + 64) = *(int*)((nint)rhs + 64);
		*(int*)((nint)c + 68) = *(int*)((nint)rhs + 68);
		return c;
	}

	/// <summary>
	/// Subtracts rhs from c field by field in place and returns c. No field is clamped, so any
	/// field can go negative.
	/// </summary>
	internal unsafe static Resources* SubtractResources(Resources* c, Resources* rhs)
	{
		*(double*)c -= *(double*)rhs;
		*(double*)((nint)c + 8) -= *(double*)((nint)rhs + 8);
		*(double*)((nint)c + 16) -= *(double*)((nint)rhs + 16);
		*(double*)((nint)c + 24) -= *(double*)((nint)rhs + 24);
		*(double*)((nint)c + 32) -= *(double*)((nint)rhs + 32);
		*(double*)((nint)c + 40) -= *(double*)((nint)rhs + 40);
		*(double*)((nint)c + 48) -= *(double*)((nint)rhs + 48);
		*(double*)((nint)c + 56) -= *(double*)((nint)rhs + 56);
		*(int*)((nint)c + 64) -= *(int*)((nint)rhs + 64);
		*(int*)((nint)c + 68) -= *(int*)((nint)rhs + 68);
		return c;
	}

	/// <summary>
	/// Draws the pointer image shifted by its hot spot so that the hot spot lands on (x, y).
	/// Example: a hot spot of (4, 2) drawn at (100, 50) puts the image's corner at (96, 48).
	/// </summary>
	internal unsafe static void PointerDraw(Pointer* c, int x, int y)
	{
		int hotSpotY = *PointY((Point_2d*)((nint)c + 60));
		int hotSpotX = *PointX((Point_2d*)((nint)c + 60));
		RendererDrawImage(RendererInstance(null), (Image*)c, x - hotSpotX, y - hotSpotY, 1f);
	}

	/// <summary>
	/// Clears the selection in the three icon grids, including the two that the Robots and Tubes
	/// buttons show.
	/// </summary>
	internal unsafe static void GameStateClearSelections(GameState* c)
	{
		IconGridClearSelection((IconGrid*)((nint)c + 2044));
		IconGridClearSelection((IconGrid*)((nint)c + 2364));
		IconGridClearSelection((IconGrid*)((nint)c + 2204));
	}

	internal unsafe static void ConnectionsButtonClicked(GameState* c)
	{
		// Flips a flag byte inside the TileMap at offset 228: 0 becomes 1, and any nonzero value
		// becomes 0.
		int num = ((int)(*(sbyte*)((nint)c + 228 + 325)) == 0) ? 1 : 0;
		*(sbyte*)((nint)c + 228 + 325) = (sbyte)num;
	}

	internal unsafe static void TubesButtonClicked(GameState* c)
	{
		Button* button = (Button*)((nint)c + 1384);
		// The pressed state is read before GameStateHideUi and written back after it, so GameStateHideUi cannot change it
		// for this button.
		bool val = ButtonPressed(button);
		GameStateHideUi(c);
		ButtonSetPressed(button, val);
		// Unpressing the two other toolbar buttons keeps at most one of the three pressed at a
		// time.
		ButtonSetPressed((Button*)((nint)c + 1516), false);
		ButtonSetPressed((Button*)((nint)c + 1252), false);
		if (val)
		{
			// The tubes grid is shown only when the button ended up pressed. GameStateHideUi is
			// left to hide it otherwise.
			ControlVisible((Control*)((nint)c + 2364), true);
		}
	}

	internal unsafe static void RobotsButtonClicked(GameState* c)
	{
		// Same pattern as TubesButtonClicked, for button 1516 and grid 2204.
		Button* button = (Button*)((nint)c + 1516);
		bool val = ButtonPressed(button);
		GameStateHideUi(c);
		ButtonSetPressed(button, val);
		ButtonSetPressed((Button*)((nint)c + 1252), false);
		ButtonSetPressed((Button*)((nint)c + 1384), false);
		if (val)
		{
			ControlVisible((Control*)((nint)c + 2204), true);
		}
	}

	internal unsafe static void TurnsButtonClicked(GameState* c)
	{
		// The order of the steps matters. Structures update and connections are checked before
		// resources are processed, so this turn's production reflects the new structure and
		// connection state.
		GameStateClearMode(c);
		// Snapshot of the totals at 952, taken before the turn changes them.
		Resources* ptr = (Resources*)((nint)c + 1024);
		AssignResources(ptr, (Resources*)((nint)c + 952));
		StructureManager* ptr2 = (StructureManager*)((nint)c + 860);
		StructureManagerUpdate(ptr2);
		GameStateCheckConnections(c);
		StructureManagerProcessResources(ptr2, (Resources*)((nint)c + 952));
		Resources* ptr3 = (Resources*)((nint)c + 1096);
		AssignResources(ptr3, (Resources*)((nint)c + 952));
		// 1096 becomes the change the turn made, current minus snapshot. Example: 100 before and 120
		// after gives 20. It runs after StructureManagerProcessResources, so the changes it makes are counted.
		SubtractResources(ptr3, ptr);
		GameStateUpdateRobots(c);
		Point_2d* ptr4 = (Point_2d*)((nint)c + 820);
		int y = *PointY(ptr4);
		int x = *PointX(ptr4);
		// Looks up the tile at the stored position on layer 0. When its structure's field at 448
		// equals 1, the structures grid is refilled and button 1252 is enabled; otherwise that
		// button is disabled.
		if (*(int*)((nint)TileStructure(TileMapGetTile((TileMap*)((nint)c + 228), x, y, 0)) + 448) == 1)
		{
			StructuresGridFill(c);
			ControlEnabled((Control*)((nint)c + 1252), true);
		}
		else
		{
			ControlEnabled((Control*)((nint)c + 1252), false);
		}
		*(int*)((nint)c + 4320) += 1;
	}

	/// <summary>
	/// Same allocation scheme as cdx, for 24-byte elements of this type.
	/// </summary>
	internal unsafe static ie* chn(uint _Count, ie* __unnamed001, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u)
		{
			return null;
		}
		if (178956970u < _Count)
		{
			ThrowBadAlloc();
		}
		uint size = _Count * 24u;
		void* ptr;
		if (_Try_aligned_allocation && 4096u <= size)
		{
			uint num = size + 35u;
			if (num <= size)
			{
				ThrowBadAlloc();
			}
			uint p = (uint)@new(num);
			if (p == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			ptr = (void*)((p + 35u) & 4294967264uL);
			*(int*)((nint)ptr - 4) = (int)p;
		}
		else
		{
			ptr = (void*)@new(size);
			if (ptr == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (ie*)ptr;
	}

	/// <summary>
	/// Frees a block from chn and must be given the same count it was allocated with. Blocks of
	/// 4096 bytes or more are treated as aligned. The pointer must then be a multiple of 32, and
	/// the stored raw pointer must lie 4 to 35 bytes below it, matching the padding the allocator
	/// adds. Any other value stops with an invalid-parameter error before delete is called on the
	/// raw pointer.
	/// </summary>
	internal unsafe static void cho(ie* _Ptr, uint _Count)
	{
		if (_Count > 178956970u)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count * 24u)
		{
			if ((int)_Ptr / 1 % 32 != 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num = (uint)(*(int*)((nint)_Ptr - 4));
			if (!(num < (nuint)(nint)_Ptr))
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num2 = (uint)(int)((nint)_Ptr - (int)num);
			if (4u > num2)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 35u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (ie*)num;
		}
		delete(_Ptr);
	}

	/// <summary>
	/// Same allocation scheme as cdx, for 24-byte elements of this type.
	/// </summary>
	internal unsafe static ih* chp(uint _Count, ih* __unnamed001, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u)
		{
			return null;
		}
		if (178956970u < _Count)
		{
			ThrowBadAlloc();
		}
		uint size = _Count * 24u;
		void* ptr;
		if (_Try_aligned_allocation && 4096u <= size)
		{
			uint num = size + 35u;
			if (num <= size)
			{
				ThrowBadAlloc();
			}
			uint p = (uint)@new(num);
			if (p == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			ptr = (void*)((p + 35u) & 4294967264uL);
			*(int*)((nint)ptr - 4) = (int)p;
		}
		else
		{
			ptr = (void*)@new(size);
			if (ptr == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (ih*)ptr;
	}

	/// <summary>
	/// Frees a block from chp with the same checks as cho. The count must match the allocation so
	/// the aligned branch is chosen the same way.
	/// </summary>
	internal unsafe static void chq(ih* _Ptr, uint _Count)
	{
		if (_Count > 178956970u)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count * 24u)
		{
			if ((int)_Ptr / 1 % 32 != 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num = (uint)(*(int*)((nint)_Ptr - 4));
			if (!(num < (nuint)(nint)_Ptr))
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num2 = (uint)(int)((nint)_Ptr - (int)num);
			if (4u > num2)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 35u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (ih*)num;
		}
		delete(_Ptr);
	}

	/// <summary>
	/// Same allocation scheme as cdx, for 24-byte elements of this type.
	/// </summary>
	internal unsafe static br* chr(uint _Count, br* __unnamed001, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u)
		{
			return null;
		}
		if (178956970u < _Count)
		{
			ThrowBadAlloc();
		}
		uint size = _Count * 24u;
		void* ptr;
		if (_Try_aligned_allocation && 4096u <= size)
		{
			uint num = size + 35u;
			if (num <= size)
			{
				ThrowBadAlloc();
			}
			uint p = (uint)@new(num);
			if (p == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			ptr = (void*)((p + 35u) & 4294967264uL);
			*(int*)((nint)ptr - 4) = (int)p;
		}
		else
		{
			ptr = (void*)@new(size);
			if (ptr == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (br*)ptr;
	}

	/// <summary>
	/// Advances the animation frame at offset 0 only while the hover flag is set and at least 85
	/// timer units have built up. The timer is then reset, so the rate is one frame per interval.
	/// </summary>
	internal unsafe static void PlanetUpdate(Planet* c)
	{
		int num = *(int*)c;
		if (*(sbyte*)((nint)c + 76) != 0)
		{
			Timer* ptr = (Timer*)((nint)c + 80);
			if (TimerAccumulator(ptr) >= 85u)
			{
				TimerReset(ptr);
				*(int*)c = num + 1;
			}
		}
		int num2 = *(int*)c;
		Point_2d* ptr2 = (Point_2d*)((nint)c + 64);
		int y = *PointY(ptr2);
		int x = *PointX(ptr2);
		// The sheet holds 128×128 frames in rows of eight, and the frame index wraps every 64.
		// Example: frame 13 is drawn from x = 5 × 128 = 640, y = 1 × 128 = 128.
		RendererDrawSubImage(RendererInstance(null), (Image*)((nint)c + 4), x, y, num2 % 8 * 128, num2 % 64 / 8 * 128, 128f, 128f);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PlanetPointInCircle(Planet* c, int x, int y)
	{
		Point_2d* ptr = (Point_2d*)((nint)c + 64);
		int num = *PointX(ptr);
		// The circle is centred 64 pixels right of and below the stored position and has radius
		// 64, since 4096 is 64 squared. Example: with the position at (100, 100), the point (229,
		// 164) gives dx = 65, and 4225 is larger than 4096, so the point is outside.
		int num2 = x - num - 64;
		int num3 = *PointY(ptr);
		if (Math.Pow(y - num3 - 64, 2.0) + Math.Pow(num2, 2.0) <= 4096.0)
		{
			return true;
		}
		return false;
	}

	internal unsafe static void PlanetOnMouseMove(Planet* c, int x, int y, int rX, int rY)
	{
		if (PlanetPointInCircle(c, x, y))
		{
			*(sbyte*)((nint)c + 76) = 1;
		}
		else
		{
			*(sbyte*)((nint)c + 76) = 0;
			// Leaving the circle resets the frame timer, so on the next hover the wait starts from
			// zero.
			TimerReset((Timer*)((nint)c + 80));
		}
	}

	internal unsafe static void PlanetSelectStateOnKeyDown(PlanetSelectState* c, KeyCode key, KeyModifier mod, [MarshalAs(UnmanagedType.U1)] bool repeat)
	{
	}

	internal unsafe static void PlanetSelectStateOnMouseMove(PlanetSelectState* c, int x, int y, int rX, int rY)
	{
		PointSet((Point_2d*)((nint)c + 160), x, y);
	}

	internal unsafe static void DestroyVector(ir* c)
	{
		TidyVector(c);
	}

	/// <summary>
	/// The vector holds begin, end and capacity-end pointers. It frees by capacity, where (capEnd −
	/// begin) &gt;&gt; 2 is the number of 4-byte slots, then zeroes all three pointers so a second
	/// call does nothing.
	/// </summary>
	internal unsafe static void TidyVector(ir* c)
	{
		uint num = (uint)(*(int*)c);
		if (num != 0)
		{
			Deallocate((Planet**)num, (uint)((int)((uint)(*(int*)((nint)c + 8)) - num) >> 2));
			*(int*)c = 0;
			*(int*)((nint)c + 4) = 0;
			*(int*)((nint)c + 8) = 0;
		}
	}

	internal unsafe static void Deallocate(Planet** _Ptr, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		// Whether the aligned branch is taken depends only on the byte size, so a block of 4096
		// bytes or more must have come from the aligned path of Allocate.
		if (4096u <= _Count << 2)
		{
			if ((int)_Ptr / 1 % 32 != 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num = (uint)(*(int*)((nint)_Ptr - 4));
			if (!(num < (nuint)(nint)_Ptr))
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num2 = (uint)(int)((nint)_Ptr - (int)num);
			if (4u > num2)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 35u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (Planet**)num;
		}
		delete(_Ptr);
	}

	/// <summary>
	/// Same scheme as cdx, for 4-byte pointer elements. The limit 1073741823 keeps the count
	/// shifted left by 2 within 32 bits.
	/// </summary>
	internal unsafe static Planet** Allocate(uint _Count, Planet** __unnamed001, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u)
		{
			return null;
		}
		if (1073741823u < _Count)
		{
			ThrowBadAlloc();
		}
		uint size = _Count << 2;
		void* ptr;
		if (_Try_aligned_allocation && 4096u <= size)
		{
			uint num = size + 35u;
			if (num <= size)
			{
				ThrowBadAlloc();
			}
			uint p = (uint)@new(num);
			if (p == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			ptr = (void*)((p + 35u) & 4294967264uL);
			*(int*)((nint)ptr - 4) = (int)p;
		}
		else
		{
			ptr = (void*)@new(size);
			if (ptr == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (Planet**)ptr;
	}

	internal unsafe static void StructureManagerUpdate(StructureManager* c)
	{
		StructureManagerUpdateStructures(c);
	}

	/// <summary>
	/// Input is consumed before output is produced on the same totals, so consumption works against
	/// what was held before this turn's output. Factories update last.
	/// </summary>
	internal unsafe static void StructureManagerProcessResources(StructureManager* c, Resources* _r)
	{
		StructureManagerConsumeInput(c, _r);
		StructureManagerProduceOutput(c, _r);
		StructureManagerUpdateFactories(c);
	}

	internal unsafe static void cne(jb* c)
	{
	}

	/// <summary>
	/// Writes the end pointer of the jc vector into the iterator f and returns f. cnl does the same
	/// with the begin pointer.
	/// </summary>
	internal unsafe static ix* cnk(jc* c, ix* f)
	{
		*(int*)f = *(int*)((nint)c + 4);
		return f;
	}

	internal unsafe static ix* cnl(jc* c, ix* f)
	{
		*(int*)f = *(int*)c;
		return f;
	}

	internal unsafe static void cnm(jc* c)
	{
		cnu(c);
	}

	/// <summary>
	/// Empties the vector by setting end back to begin. Capacity and the storage are kept.
	/// </summary>
	internal unsafe static void cnn(ja* c)
	{
		int num = *(int*)((nint)c + 4);
		int num2 = *(int*)c;
		if (num2 != num)
		{
			do
			{
				num2 = unchecked(num2 + 20);
			}
			while (num2 != num);
		}
		*(int*)((nint)c + 4) = *(int*)c;
	}

	internal unsafe static iw* cnp(ja* c, iw* f)
	{
		*(int*)f = *(int*)((nint)c + 4);
		return f;
	}

	internal unsafe static iw* cnq(ja* c, iw* f)
	{
		*(int*)f = *(int*)c;
		return f;
	}

	internal unsafe static void cnr(ja* c)
	{
		cnw(c);
	}

	/// <summary>
	/// Appends a copy of _Val. When _Val points inside this vector's own elements, its index is
	/// saved first, because growing through cnx can move the storage. The element is then found
	/// again at index × 20 from the new begin.
	/// </summary>
	internal unsafe static void cns(ja* c, jb* _Val)
	{
		int num = *(int*)((nint)c + 4);
		int num2 = *(int*)c;
		if (((nuint)(nint)_Val < unchecked((uint)num)) && (((uint)num2) <= (nuint)(nint)_Val))
		{
			nint num3 = ((nint)_Val - num2) / 20;
			if (num == *(int*)((nint)c + 8))
			{
				cnx(c, 1u);
			}
			jb* ptr = (jb*)(num3 * 20 + *(int*)c);
			jb* ptr2 = (jb*)(*(int*)((nint)c + 4));
			jb* ptr3 = ptr2;
			bool flag = false;
			try
			{
				// Copies the 20-byte element as a pointer field followed by a TilePositionInfo at
				// offset 4. A null slot is skipped, but end still advances by one element below.
				if (ptr2 != null)
				{
					*(int*)ptr2 = *(int*)ptr;
					CopyTilePositionInfo((TilePositionInfo*)((nint)ptr2 + 4), (TilePositionInfo*)((nint)ptr + 4));
				}
				flag = true;
			}
			finally
			{
				if (!flag)
				{
					delete(ptr3, ptr2);
				}
			}
		}
		else
		{
			if (num == *(int*)((nint)c + 8))
			{
				cnx(c, 1u);
			}
			coi((je*)c, (jb*)(*(int*)((nint)c + 4)), _Val);
		}
		*(int*)((nint)c + 4) = *(int*)((nint)c + 4) + 20;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cnt(it* c, it* _Right)
	{
		// Two iterators are equal when they hold the same pointer.
		return *(int*)c == *(int*)_Right;
	}

	internal unsafe static void cnu(jc* c)
	{
		uint num = (uint)(*(int*)c);
		if (num != 0)
		{
			// Frees by capacity, as in TidyVector, then zeroes the three pointers.
			cob((Structure**)num, (uint)((int)((uint)(*(int*)((nint)c + 8)) - num) >> 2));
			*(int*)c = 0;
			*(int*)((nint)c + 4) = 0;
			*(int*)((nint)c + 8) = 0;
		}
	}

	/// <summary>
	/// Frees the 20-byte element storage by capacity, (capEnd − begin) / 20 elements, then zeroes
	/// the three pointers. Begin is read again just before the free.
	/// </summary>
	internal unsafe static void cnw(ja* c)
	{
		uint num = (uint)(*(int*)c);
		if (num != 0)
		{
			uint num2 = (uint)(*(int*)((nint)c + 4));
			uint num3 = num;
			if (num3 != num2)
			{
				do
				{
					num3 = (num3 + 20) & 0xFFFFFFFFu;
				}
				while (num3 != num2);
			}
			num = (uint)(*(int*)c);
			coc((jb*)num, (uint)((*(int*)((nint)c + 8) - (int)num) / 20));
			*(int*)c = 0;
			*(int*)((nint)c + 4) = 0;
			*(int*)((nint)c + 8) = 0;
		}
	}

	/// <summary>
	/// Copies the 20-byte elements in [_First, _Last) forward to _Dest one field at a time and
	/// returns one past the last element written. If _First equals _Last, nothing is copied and
	/// _Dest is returned.
	/// </summary>
	internal unsafe static jb* coa(jb* _First, jb* _Last, jb* _Dest)
	{
		jb* ptr = _Dest;
		if (_First != _Last)
		{
			jb* ptr2 = (jb*)((nint)_First + 8);
			jb* ptr3 = (jb*)((nint)_Dest + 12);
			int num = (int)((nint)_First - (nint)_Dest);
			do
			{
				*(int*)ptr = *(int*)((nint)ptr2 - 8);
				*(int*)((nint)ptr3 - 8) = *(int*)((nint)ptr2 - 4);
				*(int*)ptr3 = *(int*)((nint)(num)+(nint)ptr3);
				*(int*)((nint)ptr3 + 4) = *(int*)((nint)ptr2 + 8);
				*(int*)((nint)ptr3 - 4) = *(int*)ptr2;
				ptr = (jb*)((nint)ptr + 20);
				ptr3 = (jb*)((nint)ptr3 + 20);
				ptr2 = (jb*)((nint)ptr2 + 20);
			}
			while ((nint)ptr2 - 8 != (nint)_Last);
		}
		return ptr;
	}

	/// <summary>
	/// Frees Structure pointer arrays with the same alignment checks as Deallocate, for 4-byte
	/// elements.
	/// </summary>
	internal unsafe static void cob(Structure** _Ptr, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count << 2)
		{
			if ((int)_Ptr / 1 % 32 != 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num = (uint)(*(int*)((nint)_Ptr - 4));
			if (!(num < (nuint)(nint)_Ptr))
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num2 = (uint)(int)((nint)_Ptr - (int)num);
			if (4u > num2)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 35u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (Structure**)num;
		}
		delete(_Ptr);
	}

	/// <summary>
	/// Frees 20-byte element blocks. 214748364 is the largest count whose size, count times 20,
	/// fits in 32 bits.
	/// </summary>
	internal unsafe static void coc(jb* _Ptr, uint _Count)
	{
		if (_Count > 214748364u)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count * 20u)
		{
			if ((int)_Ptr / 1 % 32 != 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num = (uint)(*(int*)((nint)_Ptr - 4));
			if (!(num < (nuint)(nint)_Ptr))
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num2 = (uint)(int)((nint)_Ptr - (int)num);
			if (4u > num2)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 35u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (jb*)num;
		}
		delete(_Ptr);
	}

	/// <summary>
	/// Same allocation scheme as Allocate, for Structure pointers.
	/// </summary>
	internal unsafe static Structure** cod(uint _Count, Structure** __unnamed001, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u)
		{
			return null;
		}
		if (1073741823u < _Count)
		{
			ThrowBadAlloc();
		}
		uint size = _Count << 2;
		void* ptr;
		if (_Try_aligned_allocation && 4096u <= size)
		{
			uint num = size + 35u;
			if (num <= size)
			{
				ThrowBadAlloc();
			}
			uint p = (uint)@new(num);
			if (p == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			ptr = (void*)((p + 35u) & 4294967264uL);
			*(int*)((nint)ptr - 4) = (int)p;
		}
		else
		{
			ptr = (void*)@new(size);
			if (ptr == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (Structure**)ptr;
	}

	/// <summary>
	/// Same allocation scheme as cdx, for 20-byte elements. It pairs with coc.
	/// </summary>
	internal unsafe static jb* coe(uint _Count, jb* __unnamed001, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation)
	{
		if (_Count == 0u)
		{
			return null;
		}
		if (214748364u < _Count)
		{
			ThrowBadAlloc();
		}
		uint size = _Count * 20u;
		void* ptr;
		if (_Try_aligned_allocation && 4096u <= size)
		{
			uint num = size + 35u;
			if (num <= size)
			{
				ThrowBadAlloc();
			}
			uint p = (uint)@new(num);
			if (p == 0u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			ptr = (void*)((p + 35u) & 4294967264uL);
			*(int*)((nint)ptr - 4) = (int)p;
		}
		else
		{
			ptr = (void*)@new(size);
			if (ptr == null)
			{
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (jb*)ptr;
	}

	/// <summary>
	/// Copies one 20-byte element: the pointer at 0 and the four ints of the TilePositionInfo at 4.
	/// </summary>
	internal unsafe static jb* cog(jb* c, jb* _Right)
	{
		*(int*)c = *(int*)_Right;
		*(int*)((nint)c + 4) = *(int*)((nint)_Right + 4);
		*(int*)((nint)c + 4 + 8) = *(int*)((nint)_Right + 4 + 8);
		*(int*)((nint)c + 4 + 12) = *(int*)((nint)_Right + 4 + 12);
		*(int*)((nint)c + 4 + 4) = *(int*)((nint)_Right + 4 + 4);
		return c;
	}

	/// <summary>
	/// Constructs a copy of _Val in the slot at _Ptr, or does nothing when _Ptr is null.
	/// </summary>
	internal unsafe static void coi(je* c, jb* _Ptr, jb* _Val)
	{
		TilePositionInfo* ptr = null;
		jb* ptr2 = _Ptr;
		bool flag = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)_Val;
				ptr = (TilePositionInfo*)((nint)_Ptr + 4);
				TilePositionInfo* intPtr = (TilePositionInfo*)((nint)_Val + 4);
				*(int*)ptr = *(int*)intPtr;
				*(int*)((nint)ptr + 4) = *(int*)((nint)intPtr + 4);
				*(int*)((nint)ptr + 8) = *(int*)((nint)intPtr + 8);
				*(int*)((nint)ptr + 12) = *(int*)((nint)intPtr + 12);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr2, _Ptr);
			}
		}
	}

	/// <summary>
	/// Ranges of 40 elements or fewer make a single con call on first, mid and last. Larger ranges
	/// use a step of (count + 1) / 8 elements and call con on three triples around first, mid and
	/// last, then on their middles. Example: 81 elements gives a step of 10, that is 200 bytes.
	/// </summary>
	internal unsafe static void coj(jb* _First, jb* _Mid, jb* _Last, d.__l2.iv _Pred)
	{
		int num = (int)(((nint)_Last - (nint)_First) / 20);
		if (40 < num)
		{
			uint num2 = (uint)((num + 1) / 8);
			int num3 = unchecked((int)num2 * 40);
			int num4 = unchecked((int)num2 * 20);
			con(_First, (jb*)((nint)_First + num4), (jb*)(num3 + (nint)_First), _Pred);
			con((jb*)((nint)_Mid - num4), _Mid, (jb*)(num4 + (nint)_Mid), _Pred);
			jb* ptr = (jb*)((nint)_Last - num4);
			con((jb*)((nint)_Last - num3), ptr, _Last, _Pred);
			con((jb*)((nint)_First + num4), _Mid, ptr, _Pred);
		}
		else
		{
			con(_First, _Mid, _Last, _Pred);
		}
	}

	/// <summary>
	/// Copies [_First, _Last) backward so that it ends at _Dest, and returns the start of the copy.
	/// Working from the back lets the destination overlap the source's tail when the destination
	/// lies further along.
	/// </summary>
	internal unsafe static jb* cop(jb* _First, jb* _Last, jb* _Dest)
	{
		jb* ptr = _Dest;
		if (_First != _Last)
		{
			jb* ptr2 = (jb*)((nint)_Last + 8);
			jb* ptr3 = (jb*)((nint)_Dest + 12);
			int num = (int)((nint)_Last - (nint)_Dest);
			do
			{
				ptr2 = (jb*)((nint)ptr2 - 20);
				ptr = (jb*)((nint)ptr - 20);
				ptr3 = (jb*)((nint)ptr3 - 20);
				*(int*)ptr = *(int*)((nint)ptr2 - 8);
				*(int*)((nint)ptr3 - 8) = *(int*)((nint)ptr2 - 4);
				*(int*)ptr3 = *(int*)((nint)(num)+(nint)ptr3);
				*(int*)((nint)ptr3 + 4) = *(int*)((nint)ptr2 + 8);
				*(int*)((nint)ptr3 - 4) = *(int*)ptr2;
			}
			while ((nint)ptr2 - 8 != (nint)_First);
		}
		return ptr;
	}

	/// <summary>
	/// Swaps two elements: the Structure pointer by hand and the TilePositionInfo through cot.
	/// Swapping an element with itself is skipped.
	/// </summary>
	internal unsafe static void coq(jb* c, jb* _Right)
	{
		if (c != _Right)
		{
			Structure* intPtr = (Structure*)(*(int*)c);
			*(int*)c = *(int*)_Right;
			*(int*)_Right = (int)intPtr;
			cot((TilePositionInfo*)((nint)c + 4), (TilePositionInfo*)((nint)_Right + 4));
		}
	}

	/// <summary>
	/// Writes *_First into *_Dest, then passes coo the hole index 0, the range length in 20-byte
	/// elements and _Val.
	/// </summary>
	internal unsafe static void cou(jb* _First, jb* _Last, jb* _Dest, jb* _Val, d.__l2.iv _Pred, int* __unnamed005)
	{
		*(int*)_Dest = *(int*)_First;
		*(int*)((nint)_Dest + 4) = *(int*)((nint)_First + 4);
		*(int*)((nint)_Dest + 4 + 8) = *(int*)((nint)_First + 4 + 8);
		*(int*)((nint)_Dest + 4 + 12) = *(int*)((nint)_First + 4 + 12);
		*(int*)((nint)_Dest + 4 + 4) = *(int*)((nint)_First + 4 + 4);
		coo(_First, 0, (int)(((nint)_Last - (nint)_First) / 20), _Val, _Pred);
	}

	/// <summary>
	/// Sets the countdown at offset 144 that RobotUpdate decrements.
	/// </summary>
	internal unsafe static void RobotStartTask(Robot* c, int turns)
	{
		// Turns are kept at 1 or more. RobotUpdate fires on reaching exactly zero, so a start of 0 or less
		// would step past zero and never fire.
		if (turns < 1)
		{
			*(int*)((nint)c + 144) = 1;
		}
		else
		{
			*(int*)((nint)c + 144) = turns;
		}
	}

	/// <summary>
	/// Each call first handles the flag at 148: it sets the byte at 128 and emits both signals. It
	/// then decrements the countdown and emits the robot signal only when the count reaches exactly
	/// 0. Example: after RobotStartTask(3), the third update fires. Finally it increments the
	/// counter at 140, which fires the thing signal once, when it reaches 200.
	/// </summary>
	internal unsafe static void RobotUpdate(Robot* c)
	{
		if (*(sbyte*)((nint)c + 148) != 0)
		{
			*(sbyte*)((nint)c + 128) = 1;
			SignalEmit((Gallant.ThingSignal*)((nint)c + 132), (Thing*)c);
			SignalEmit((Gallant.Signal0*)((nint)c + 160));
		}
		int num = *(int*)((nint)c + 144);
		Gallant.RobotSignal* ptr = (Gallant.RobotSignal*)((nint)c + 152);
		int num2 = num + -1;
		*(int*)((nint)c + 144) = num2;
		if (num2 == 0)
		{
			SignalEmit(ptr, c);
		}
		int num3 = *(int*)((nint)c + 140);
		int num4 = num3 + 1;
		*(int*)((nint)c + 140) = num4;
		if (num4 == 200)
		{
			*(sbyte*)((nint)c + 128) = 1;
			SignalEmit((Gallant.ThingSignal*)((nint)c + 132), (Thing*)c);
		}
	}

	/// <summary>
	/// Zeroes the head pointer and size, then stores the node returned by cpo as the head.
	/// </summary>
	internal unsafe static at* TreeConstruct(at* c)
	{
		*(int*)c = 0;
		*(int*)((nint)c + 4) = 0;
		*(int*)c = (int)cpo((bj*)c);
		return c;
	}

	internal unsafe static void cpd(hk* c)
	{
		cdt((hi*)*(int*)c, 1u);
	}

	internal unsafe static hj* cpj(gu* c, hj* f)
	{
		*(int*)f = *(int*)c;
		return f;
	}

	internal unsafe static hj* dsd(gu* c, hj* f)
	{
		*(int*)f = *(int*)c;
		return f;
	}

	internal unsafe static ai* drt(av* c, ai* f)
	{
		*(int*)f = *(int*)c;
		return f;
	}

	internal unsafe static al* drv(ay* c, al* f)
	{
		*(int*)f = *(int*)c;
		return f;
	}

	/// <summary>
	/// Frees a subtree. It recurses into the child at offset 8 and walks the child at offset 0 in a
	/// loop, freeing each node after its offset-8 child. The walk ends at any node whose byte at
	/// offset 13 is nonzero, and that node is not freed here.
	/// </summary>
	internal unsafe static void cpn(gu* c, hi* _Rootnode)
	{
		hi* ptr = _Rootnode;
		if ((int)(*(sbyte*)((nint)_Rootnode + 13)) == 0)
		{
			do
			{
				cpn(c, (hi*)(*(int*)((nint)ptr + 8)));
				ptr = (hi*)(*(int*)ptr);
				cdt(_Rootnode, 1u);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((nint)ptr + 13) == 0);
		}
	}

	internal unsafe static void cpp(ProductionCost* c)
	{
	}

	internal unsafe static jh* cqc(jn* c, jh* f)
	{
		*(int*)f = *(int*)((nint)c + 4);
		return f;
	}

	internal unsafe static jh* cqd(jn* c, jh* f)
	{
		*(int*)f = *(int*)c;
		return f;
	}

	internal unsafe static void cqe(jn* c)
	{
		cqh(c);
	}

	internal unsafe static void cqf(js* c)
	{
		cqx((jp*)*(int*)c, 1u);
	}

	internal unsafe static jq* cqg(jl* c, jq* f)
	{
		*(int*)f = *(int*)c;
		return f;
	}

	/// <summary>
	/// Frees the ProductionType array by capacity, (capEnd − begin) &gt;&gt; 2 elements of 4 bytes,
	/// then zeroes the three pointers.
	/// </summary>
	internal unsafe static void cqh(jn* c)
	{
		uint num = (uint)(*(int*)c);
		if (num != 0)
		{
			cqw((Factory.ProductionType*)num, (uint)((int)((uint)(*(int*)((nint)c + 8)) - num) >> 2));
			*(int*)c = 0;
			*(int*)((nint)c + 4) = 0;
			*(int*)((nint)c + 8) = 0;
		}
	}

	/// <summary>
	/// Same subtree walk as cpn for jp nodes, freeing each through cqx.
	/// </summary>
	internal unsafe static void cqq(jl* c, jp* _Rootnode)
	{
		jp* ptr = _Rootnode;
		if ((int)(*(sbyte*)((nint)_Rootnode + 13)) == 0)
		{
			do
			{
				cqq(c, (jp*)(*(int*)((nint)ptr + 8)));
				ptr = (jp*)(*(int*)ptr);
				cqx(_Rootnode, 1u);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((nint)ptr + 13) == 0);
		}
	}

	internal unsafe static ju* cqs(ju* c, Factory.ProductionType* f)
	{
		*(int*)c = (int)f;
		return c;
	}

	internal unsafe static jv* cqt(jv* c, Factory.ProductionType* f)
	{
		*(int*)c = (int)f;
		return c;
	}

	internal unsafe static void cqv(jt* c, jp** _Ptr)
	{
	}

	/// <summary>
	/// Frees ProductionType blocks with the same checks as Deallocate. The count must match the one
	/// used to allocate.
	/// </summary>
	internal unsafe static void cqw(Factory.ProductionType* _Ptr, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count << 2)
		{
			if ((int)_Ptr / 1 % 32 != 0)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num = (uint)(*(int*)((nint)_Ptr - 4));
			if (!(num < (nuint)(nint)_Ptr))
			{
				_invalid_parameter_noinfo_noreturn();
			}
			uint num2 = (uint)(int)((nint)_Ptr - (int)num);
			if (4u > num2)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			if (num2 > 35u)
			{
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (Factory.ProductionType*)num;
		}
		delete(_Ptr);
	}
}
