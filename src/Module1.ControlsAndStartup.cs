/*
 * Implements the game UI controls (DiggerDirection, FactoryProduction, IconGrid, TileInspector)
 * and the module startup and shutdown code, reading and writing every field through raw byte
 * offsets from a self pointer. The DiggerDirection functions store a tile position, then send
 * signals that carry it. The IconGrid functions size a grid of 32-byte items from the control
 * rectangle, map mouse positions to item indices, and clear or free the item array through a
 * matching 32-byte allocator. The startup half keeps a reference-counted global lock and grows
 * encoded at-exit callback arrays while holding it. It also wraps module initialization so that a
 * failure counts bhs down, runs the exit callbacks and rethrows as ModuleLoadException carrying
 * the last stored message.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using CrtImplementationDetails;

internal partial class Module1 {
	/// <summary>
	/// Fills the block at offset 864 that every direction signal sends: the tile pointer as a
	/// 32-bit value at 864, depth at 868, x at 872 and y at 876. Call it before a button can fire,
	/// or the signals carry whatever was stored last.
	/// </summary>
	internal static unsafe void DiggerDirectionSetParameters(DiggerDirection* self, Tile* _t, int x, int y, int depth) {
		*((int*)((nint)self + 864)) = (int)_t;
		*((int*)((nint)self + 864 + 8)) = x;
		*((int*)((nint)self + 864 + 12)) = y;
		*((int*)((nint)self + 864 + 4)) = depth;
	}

	internal static unsafe void DiggerDirectionDownOnly(DiggerDirection* self) {
		// Enables only the child at offset 64 and disables the four at 592, 196, 460 and 328;
		// DiggerDirectionLateralOnly below sets the exact opposite of each flag.
		ControlEnabled((Control*)((nint)self + 64), true);
		ControlEnabled((Control*)((nint)self + 592), false);
		ControlEnabled((Control*)((nint)self + 196), false);
		ControlEnabled((Control*)((nint)self + 460), false);
		ControlEnabled((Control*)((nint)self + 328), false);
	}

	internal static unsafe void DiggerDirectionLateralOnly(DiggerDirection* self) {
		ControlEnabled((Control*)((nint)self + 64), false);
		ControlEnabled((Control*)((nint)self + 592), true);
		ControlEnabled((Control*)((nint)self + 196), true);
		ControlEnabled((Control*)((nint)self + 460), true);
		ControlEnabled((Control*)((nint)self + 328), true);
	}

	internal static unsafe void DiggerDirectionInit(DiggerDirection* self) {
		// The control starts hidden.
		ControlVisible((Control*)self, false);
	}

	internal static unsafe void DiggerDirectionOnMouseDown(DiggerDirection* self, NAS2D.MouseButton button, int x, int y) {
		ControlVisible((Control*)self);
	}

	internal static unsafe void DiggerDirectionOnMouseUp(DiggerDirection* self, NAS2D.MouseButton button, int x, int y) {
		ControlVisible((Control*)self);
	}

	internal static unsafe void DiggerDirectionOnDownPressed(DiggerDirection* self) {
		// Emits through the signal field at 856 with the position block at 864. OnDownClicked
		// sends the same arguments, so both paths reach listeners identically.
		SignalEmit((DiggerSelectionSignal*)((nint)self + 856), DiggerDirection.DiggerSelection.Down, (TilePositionInfo*)((nint)self + 864));
	}

	internal static unsafe void DiggerDirectionOnDownClicked(DiggerDirection* self) {
		SignalEmit((DiggerSelectionSignal*)((nint)self + 856), DiggerDirection.DiggerSelection.Down, (TilePositionInfo*)((nint)self + 864));
	}

	internal static unsafe void DiggerDirectionOnNorthPressed(DiggerDirection* self) {
		// North, South, East and West differ from Down only in the DiggerSelection value they
		// send.
		SignalEmit((DiggerSelectionSignal*)((nint)self + 856), DiggerDirection.DiggerSelection.North, (TilePositionInfo*)((nint)self + 864));
	}

	internal static unsafe void DiggerDirectionOnSouthPressed(DiggerDirection* self) {
		SignalEmit((DiggerSelectionSignal*)((nint)self + 856), DiggerDirection.DiggerSelection.South, (TilePositionInfo*)((nint)self + 864));
	}

	internal static unsafe void DiggerDirectionOnEastPressed(DiggerDirection* self) {
		SignalEmit((DiggerSelectionSignal*)((nint)self + 856), DiggerDirection.DiggerSelection.East, (TilePositionInfo*)((nint)self + 864));
	}

	internal static unsafe void DiggerDirectionOnWestPressed(DiggerDirection* self) {
		SignalEmit((DiggerSelectionSignal*)((nint)self + 856), DiggerDirection.DiggerSelection.West, (TilePositionInfo*)((nint)self + 864));
	}

	internal static unsafe void ReleaseTreeNodeHolder(std.il* self) {
		chq((std.ih*)*((int*)self), 1u);
	}

	/// <summary>
	/// Copies the first 32-bit field of self into result and returns result, so calls can be
	/// chained; the other iterator getters here follow the same pattern.
	/// </summary>
	internal static unsafe std.ik* GetTreeIterator(std.ib* self, std.ik* result) {
		*((int*)result) = *((int*)self);
		return result;
	}

	internal static unsafe std.ik* CopyTreeIterator(std.ib* self, std.ik* result) {
		*((int*)result) = *((int*)self);
		return result;
	}

	/// <summary>
	/// Frees every node reachable from _Rootnode. A nonzero byte at offset 13 marks a node where
	/// the walk stops.
	/// </summary>
	internal static unsafe void EraseSubtree(std.ib* self, std.ih* _Rootnode) {
		std.ih* node = _Rootnode;
		if (*((sbyte*)((nint)_Rootnode + 13)) == 0) {
			do {
				// Recurses into the pointer at offset 8 but loops down the pointer at offset 0.
				// Recursion depth therefore grows only along the offset-8 side.
				EraseSubtree(self, (std.ih*)*((int*)((nint)node + 8)));
				// The next node is read before chq releases the current one, because its memory
				// must not be touched afterwards.
				node = (std.ih*)*((int*)node);
				chq(_Rootnode, 1u);
				_Rootnode = node;
			} while (*((sbyte*)((nint)node + 13)) == 0);
		}
	}

	/// <summary>
	/// Zeroes eight doubles at offsets 0 to 56, then two 32-bit ints at 64 and 68.
	/// </summary>
	internal static unsafe void ResourcesConstruct(Resources* self) {
		*((double*)self) = 0d;
		*((double*)((nint)self + 8)) = 0d;
		*((double*)((nint)self + 16)) = 0d;
		*((double*)((nint)self + 24)) = 0d;
		*((double*)((nint)self + 32)) = 0d;
		*((double*)((nint)self + 40)) = 0d;
		*((double*)((nint)self + 48)) = 0d;
		*((double*)((nint)self + 56)) = 0d;
		*((int*)((nint)self + 64)) = 0;
		*((int*)((nint)self + 68)) = 0;
	}

	/// <summary>
	/// Starts hidden with both ints at 64 and 68 zeroed.
	/// </summary>
	internal static unsafe void FactoryProductionConstruct(FactoryProduction* self) {
		ControlVisible((Control*)self, false);
		*((int*)((nint)self + 64)) = 0;
		*((int*)((nint)self + 68)) = 0;
		// The embedded IconGrid at offset 152 starts with no hover and no selection (both -1).
		IconGridResetIndices((IconGrid*)((nint)self + 152));
	}

	internal static unsafe void FactoryProductionOnMouseDown(FactoryProduction* self, NAS2D.MouseButton button, int x, int y) {
		ControlVisible((Control*)self);
	}

	internal static unsafe void FactoryProductionOnMouseUp(FactoryProduction* self, NAS2D.MouseButton button, int x, int y) {
		ControlVisible((Control*)self);
	}

	internal static unsafe std.li* CopyCacheIterator(std.lh* self, std.li* result) {
		*((int*)result) = *((int*)self);
		return result;
	}

	internal static unsafe void ReleaseCacheNodeHolder(std.lm* self) {
		DeallocateTreeNodes((std.lk*)*((int*)self), 1u);
	}

	/// <summary>
	/// Returns the second field (offset 4); GetRangeBegin returns the first.
	/// </summary>
	internal static unsafe std.jm* GetRangeEnd(std.jn* self, std.jm* result) {
		*((int*)result) = *((int*)((nint)self + 4));
		return result;
	}

	internal static unsafe std.jm* GetRangeBegin(std.jn* self, std.jm* result) {
		*((int*)result) = *((int*)self);
		return result;
	}

	/// <summary>
	/// Same walk as the other EraseSubtree overloads. Each node also owns a value at offset 16 that
	/// bkc must destroy before the node's storage is freed.
	/// </summary>
	internal static unsafe void EraseSubtree(std.lh* self, std.lk* _Rootnode) {
		std.lk* node = _Rootnode;
		if (*((sbyte*)((nint)_Rootnode + 13)) == 0) {
			do {
				EraseSubtree(self, (std.lk*)*((int*)((nint)node + 8)));
				node = (std.lk*)*((int*)node);
				std.ll* value = (std.ll*)((nint)_Rootnode + 16);
				// Destroys the value before DeallocateTreeNodes; reversing these two lines would
				// read freed memory.
				bkc((std.am*)value, true, 0u);
				DeallocateTreeNodes(_Rootnode, 1u);
				_Rootnode = node;
			} while (*((sbyte*)((nint)node + 13)) == 0);
		}
	}

	/// <summary>
	/// Stores the pointer as a 32-bit value and returns self for chaining.
	/// </summary>
	internal static unsafe std.lp* StoreCachePointer(std.lp* self, std.am* value) {
		*((int*)self) = (int)value;
		return self;
	}

	internal static unsafe void DestroyNodePointer(std.ln* self, std.lk** _Ptr) {
	}

	/// <summary>
	/// Frees storage from AllocateTreeNodes using the same count, with 44 bytes per node.
	/// </summary>
	internal static unsafe void DeallocateTreeNodes(std.lk* _Ptr, uint _Count) {
		// 97612893 is the largest count whose product with 44 still fits in 32 bits (97612893 × 44
		// = 4294967292), so the size math below cannot wrap.
		if (_Count > 97612893u) {
			_invalid_parameter_noinfo_noreturn();
		}

		// At 4096 bytes or more, the block is treated as coming from the padded, 32-byte-aligned
		// path. The real start of the allocation sits in the 4 bytes just before _Ptr.
		if (4096u <= _Count * 44u) {
			if ((((nint)_Ptr) & 31) != 0) {
				_invalid_parameter_noinfo_noreturn();
			}
			uint container = (uint)(*(int*)((nint)_Ptr - 4));
			// The stored start must lie below _Ptr, at a distance of 4 to 35 bytes, the only gaps
			// the aligned allocator can produce; anything else is rejected.
			if (!(container < (nuint)(nint)_Ptr)) {
				_invalid_parameter_noinfo_noreturn();
			}
			uint offset = (uint)(int)((nint)_Ptr - (int)container);
			if (4u > offset) {
				_invalid_parameter_noinfo_noreturn();
			}
			if (offset > 35u) {
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (std.lk*)container;
		}
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Returns null for a zero count. Above the 32-bit size limit it throws through ThrowBadAlloc.
	/// </summary>
	internal static unsafe std.lk* AllocateTreeNodes(uint _Count, std.lk* hint, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation) {
		if (_Count == 0u) {
			return null;
		}
		if (97612893u < _Count) {
			ThrowBadAlloc();
		}
		void* block;
		uint size = _Count * 44u;
		// Aligned allocation is used only when requested and the block is at least 4096 bytes.
		// Smaller or unrequested blocks come straight from @new.
		if (_Try_aligned_allocation && 4096u <= size) {
			uint paddedSize = size + 35u;
			// Adding 35 can wrap for sizes near 4 GB; a wrapped sum is no larger than size, which
			// this check detects.
			if (paddedSize <= size) {
				ThrowBadAlloc();
			}
			uint raw = (uint)@new(paddedSize);
			if (raw == 0u) {
				_invalid_parameter_noinfo_noreturn();
			}
			// Rounds up to a 32-byte boundary and keeps the raw pointer just below it. For
			// example, raw 0x1004 + 35 = 0x1027, masked to 0x1020, with raw stored at 0x101C, a
			// 28-byte gap.
			block = (void*)(raw + 35u & 4294967264u);
			*((int*)((nint)block - 4)) = (int)raw;
		} else {
			block = @new(size);
			if (block == null) {
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (std.lk*)block;
	}

	/// <summary>
	/// Releases a single node that owns a value at offset 16. One node is 44 bytes, below 4096, so
	/// deallocation takes the plain delete path.
	/// </summary>
	internal static unsafe void FreeTreeNode(std.lh* self, std.lk* _Newnode) {
		std.ll* value = (std.ll*)((nint)_Newnode + 16);
		bkc((std.am*)value, true, 0u);
		DeallocateTreeNodes(_Newnode, 1u);
	}

	internal static unsafe void IconGridSetIconSize(IconGrid* self, int _size) {
		*((int*)((nint)self + 60)) = _size;
		// The grid dimensions depend on both icon size and margin, so every setter recomputes
		// them.
		IconGridUpdateGridSize(self);
	}

	internal static unsafe void IconGridSetIconMargin(IconGrid* self, int _margin) {
		*((int*)((nint)self + 64)) = _margin;
		IconGridUpdateGridSize(self);
	}

	/// <summary>
	/// Fits as many (size + margin) cells as possible inside the rectangle after removing a margin
	/// on each side, truncating toward zero. With width 200, margin 2 and size 32: (200 − 4) / 34 =
	/// 5.76, which gives 5 columns.
	/// </summary>
	internal static unsafe void IconGridUpdateGridSize(IconGrid* self) {
		int margin = *((int*)((nint)self + 64));
		int columns = (int)(((double)RectanglefWidth(ControlRect((Control*)self)) - (float)(margin << 1)) / (float)(margin + *((int*)((nint)self + 60))));
		int rowMargin = *((int*)((nint)self + 64));
		int rows = (int)(((double)RectanglefHeight(ControlRect((Control*)self)) - (float)(rowMargin << 1)) / (float)(rowMargin + *((int*)((nint)self + 60))));
		// Columns are stored as X and rows as Y of the point at offset 132, which the mouse code
		// reads back.
		PointSet((NAS2D.Point_2d*)((nint)self + 132), columns, rows);
	}

	/// <summary>
	/// Only when ControlVisible returns true, this writes the index at offset 52: the cell under the point, or
	/// -1 when the point is outside the cell block or no item is there. The selection at offset 56
	/// is left alone.
	/// </summary>
	internal static unsafe void IconGridOnMouseMove(IconGrid* self, int x, int y, int dX, int dY) {
		if (ControlVisible((Control*)self)) {
			std.dr* items = (std.dr*)((nint)self + 140);
			// The item array at offset 140 is empty when begin (140) equals end (144); in that
			// case control falls through to the -1 write.
			if ((byte)((*((int*)items) == *((int*)((nint)items + 4))) ? 1 : 0) == 0) {
				int* gridRows = PointY((NAS2D.Point_2d*)((nint)self + 132));
				int* gridColumns = PointX((NAS2D.Point_2d*)((nint)self + 132));
				// The hit area starts at the rectangle's top-left corner and spans (margin + size)
				// times the column count in width and times the row count in height.
				if (IsPointInRect(x, y, (int)(double)RectanglefX(ControlRect((Control*)self)), (int)(double)RectanglefY(ControlRect((Control*)self)), (*((int*)((nint)self + 64)) + *((int*)((nint)self + 60))) * *gridColumns, (*((int*)((nint)self + 64)) + *((int*)((nint)self + 60))) * *gridRows)) {
					int offsetY = (int)((double)(float)y - (double)RectanglefY(ControlRect((Control*)self)));
					int offsetX = (int)((double)(float)x - (double)RectanglefX(ControlRect((Control*)self)));
					int* columns = PointX((NAS2D.Point_2d*)((nint)self + 132));
					int cellSize = *((int*)((nint)self + 60)) + *((int*)((nint)self + 64));
					// Computed in whole cells, row-major. With a cell size of 34 and 5 columns,
					// offsets (70, 40) give 70/34 + (40/34) × 5 = 2 + 5 = 7.
					int index = offsetX / cellSize + offsetY / cellSize * *columns;
					*((int*)((nint)self + 52)) = index;
					std.dr* itemList = (std.dr*)((nint)self + 140);
					// The item count is (end − begin) / 32. The unsigned compare also rejects a
					// negative index.
					if ((uint)index >= (uint)(*((int*)((nint)itemList + 4)) - *((int*)itemList) >> 5)) {
						*((int*)((nint)self + 52)) = -1;
					}
					// Returns so that the -1 write below does not overwrite the index just stored.
					return;
				}
			}
			*((int*)((nint)self + 52)) = -1;
		}
	}

	internal static unsafe void IconGridOnSizeChanged(IconGrid* self) {
		// Recomputes the column and row counts whenever the rectangle changes size.
		IconGridUpdateGridSize(self);
	}

	internal static unsafe IconGrid.IconGridItem* IconGridItemConstruct(IconGrid.IconGridItem* self) {
		// Builds the point at offset 0. The image object at offset 8 gets its ints at +16 and +20
		// zeroed before bkc runs on it; returns self.
		PointfCreate((NAS2D.Point_2df*)self);
		std.am* image = (std.am*)((nint)self + 8);
		*((int*)((nint)image + 16)) = 0;
		*((int*)((nint)image + 20)) = 0;
		bkc(image, false, 0u);
		return self;
	}

	internal static unsafe void IconGridItemDestruct(IconGrid.IconGridItem* self) {
		bkc((std.am*)((nint)self + 8), true, 0u);
	}

	internal static unsafe void IconGridClear(IconGrid* self) {
		// Empties the item array but keeps its capacity. Both indices are reset so neither points
		// past the new end.
		IconGridItemListClear((std.dr*)((nint)self + 140));
		*((int*)((nint)self + 52)) = -1;
		*((int*)((nint)self + 56)) = -1;
	}

	internal static unsafe void IconGridResetIndices(IconGrid* self) {
		*((int*)((nint)self + 52)) = -1;
		*((int*)((nint)self + 56)) = -1;
	}

	internal static unsafe void IconGridSetSelection(IconGrid* self, int _s) {
		// Unsigned compare: a negative value or one at or past the item count leaves the selection
		// unchanged. Resetting it to -1 requires IconGridResetIndices or IconGridClear.
		if ((uint)_s < (uint)(*((int*)((nint)self + 140 + 4)) - *((int*)((nint)self + 140)) >> 5)) {
			*((int*)((nint)self + 56)) = _s;
		}
	}

	internal static unsafe void IconGridConstruct(IconGrid* self) {
		ControlVisible((Control*)self, false);
		*((int*)((nint)self + 52)) = -1;
		*((int*)((nint)self + 56)) = -1;
	}

	/// <summary>
	/// Destroys the image at offset 8 of each 32-byte item from begin to end, then moves end back
	/// to begin; the capacity at offset 8 of self is untouched.
	/// </summary>
	internal static unsafe void IconGridItemListClear(std.dr* self) {
		IconGrid.IconGridItem* last = (IconGrid.IconGridItem*)*((int*)((nint)self + 4));
		IconGrid.IconGridItem* item = (IconGrid.IconGridItem*)*((int*)self);
		if (item != last) {
			do {
				bkc((std.am*)((nint)item + 8), true, 0u);
				item = (IconGrid.IconGridItem*)((nint)item + 32);
			} while (item != last);
		}
		*((int*)((nint)self + 4)) = *((int*)self);
	}

	internal static unsafe std.lu* IconGridItemListEnd(std.dr* self, std.lu* result) {
		*((int*)result) = *((int*)((nint)self + 4));
		return result;
	}

	internal static unsafe std.lu* IconGridItemListBegin(std.dr* self, std.lu* result) {
		*((int*)result) = *((int*)self);
		return result;
	}

	internal static unsafe void IconGridItemListDestruct(std.dr* self) {
		IconGridItemListTidy(self);
	}

	internal static unsafe void ReleaseStringHolder(std.ij* self) {
		cho((std.ie*)*((int*)self), 1u);
	}

	/// <summary>
	/// Like IconGridItemListClear, but also frees the storage and nulls begin, end and capacity. A
	/// null begin means nothing was ever allocated, so nothing is done.
	/// </summary>
	internal static unsafe void IconGridItemListTidy(std.dr* self) {
		IconGrid.IconGridItem* item;
		IconGrid.IconGridItem* first = (IconGrid.IconGridItem*)*((int*)self);
		if (first != null) {
			IconGrid.IconGridItem* last = (IconGrid.IconGridItem*)*((int*)((nint)self + 4));
			item = first;
			if (item != last) {
				do {
					bkc((std.am*)((nint)item + 8), true, 0u);
					item = (IconGrid.IconGridItem*)((nint)item + 32);
				} while (item != last);
			}
			first = (IconGrid.IconGridItem*)*((int*)self);
			// The count passed is the capacity in items, (capacity − begin) / 32, not the number
			// of live items, matching what was allocated.
			DeallocateIconGridItems(first, (uint)((int)((uint)(*((int*)((nint)self + 8))) - (uint)first) >> 5));
			*((int*)self) = 0;
			*((int*)((nint)self + 4)) = 0;
			*((int*)((nint)self + 8)) = 0;
		}
	}

	internal static unsafe std.ii* GetIndexIterator(std.ia* self, std.ii* result) {
		*((int*)result) = *((int*)self);
		return result;
	}

	internal static unsafe std.ii* CopyIndexIterator(std.ia* self, std.ii* result) {
		*((int*)result) = *((int*)self);
		return result;
	}

	/// <summary>
	/// Same walk as the first EraseSubtree overload, releasing each node with cho.
	/// </summary>
	internal static unsafe void EraseSubtree(std.ia* self, std.ie* _Rootnode) {
		std.ie* node = _Rootnode;
		if (*((sbyte*)((nint)_Rootnode + 13)) == 0) {
			do {
				EraseSubtree(self, (std.ie*)*((int*)((nint)node + 8)));
				node = (std.ie*)*((int*)node);
				cho(_Rootnode, 1u);
				_Rootnode = node;
			} while (*((sbyte*)((nint)node + 13)) == 0);
		}
	}

	/// <summary>
	/// Inverse of AllocateIconGridItems with 32-byte items. 134217727 is the largest count for
	/// which count × 32 fits in 32 bits, and the 4096-byte rule for aligned blocks applies as in
	/// DeallocateTreeNodes.
	/// </summary>
	internal static unsafe void DeallocateIconGridItems(IconGrid.IconGridItem* _Ptr, uint _Count) {
		if (_Count > 134217727u) {
			_invalid_parameter_noinfo_noreturn();
		}
		if (4096u <= _Count * 32u) {
			if ((((nint)_Ptr) & 31) != 0) {
				_invalid_parameter_noinfo_noreturn();
			}
			uint container = (uint)(*(int*)((nint)_Ptr - 4));
			if (!(container < (nuint)(nint)_Ptr)) {
				_invalid_parameter_noinfo_noreturn();
			}
			uint offset = (uint)(int)((nint)_Ptr - (int)container);
			if (4u > offset) {
				_invalid_parameter_noinfo_noreturn();
			}
			if (offset > 35u) {
				_invalid_parameter_noinfo_noreturn();
			}
			_Ptr = (IconGrid.IconGridItem*)container;
		}
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Same scheme as AllocateTreeNodes, with 32 bytes per item. For example, 128 items make 4096
	/// bytes and take the aligned path when asked.
	/// </summary>
	internal static unsafe IconGrid.IconGridItem* AllocateIconGridItems(uint _Count, IconGrid.IconGridItem* hint, [MarshalAs(UnmanagedType.U1)] bool _Try_aligned_allocation) {
		if (_Count == 0u) {
			return null;
		}
		if (134217727u < _Count) {
			ThrowBadAlloc();
		}
		void* block;
		uint size = _Count * 32u;
		if (_Try_aligned_allocation && 4096u <= size) {
			uint paddedSize = size + 35u;
			if (paddedSize <= size) {
				ThrowBadAlloc();
			}
			uint raw = (uint)@new(paddedSize);
			if (raw == 0u) {
				_invalid_parameter_noinfo_noreturn();
			}
			block = (void*)(raw + 35u & 4294967264u);
			*((int*)((nint)block - 4)) = (int)raw;
		} else {
			block = @new(size);
			if (block == null) {
				_invalid_parameter_noinfo_noreturn();
			}
		}
		return (IconGrid.IconGridItem*)block;
	}

	internal static unsafe void TileInspectorOnMouseDown(TileInspector* self, NAS2D.MouseButton button, int x, int y) {
		ControlVisible((Control*)self);
	}

	internal static unsafe void TileInspectorOnMouseUp(TileInspector* self, NAS2D.MouseButton button, int x, int y) {
		ControlVisible((Control*)self);
	}

	internal static unsafe void TileInspectorConstruct(TileInspector* self) {
		ControlVisible((Control*)self, false);
	}

	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) {
		// Reports a failure during cleanup, keeping both the original and the cleanup exception.
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage) {
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) {
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterModuleUninitializer(EventHandler handler) {
		// The handler runs when ModuleUninitializer fires its unload events.
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal static unsafe Guid FromGuid(_GUID* guid) {
		// Reads the Windows GUID layout: a 32-bit value at offset 0, 16-bit values at 4 and 6,
		// then eight single bytes at 8 to 15.
		Guid result = new Guid((uint)(*(int*)guid), *((ushort*)((nint)guid + 4)), *((ushort*)((nint)guid + 6)), *((byte*)((nint)guid + 8)), *((byte*)((nint)guid + 9)), *((byte*)((nint)guid + 10)), *((byte*)((nint)guid + 11)), *((byte*)((nint)guid + 12)), *((byte*)((nint)guid + 13)), *((byte*)((nint)guid + 14)), *((byte*)((nint)guid + 15)));
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code() {
		int result;
		// True only for __scrt_native_dllmain_reason values above 1; 0 and 1 give false.
		if (__scrt_native_dllmain_reason > 1u) {
			result = 1;
		} else {
			result = 0;
		}
		return result != 0;
	}

	[SecuritySafeCritical]
	internal static unsafe int KeepModuleAlive(void* cookie) {
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True if per-process initializers exist and bhr is false, or if native initializers exist,
	/// bhy is false and native startup is uninitialized. DomainUnloadCleanup clears bhr and bhy, so
	/// this can return true again after cleanup.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsNativeInitialization() {
		int result;
		if ((HasPerProcessInitializers() && bhr == false) || (HasNativeInitializers() && bhy == false && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)) {
			result = 1;
		} else {
			result = 0;
		}
		return (byte)result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetInitializedFlag() {
		bool result = bhp;
		return result;
	}

	internal static void ResetAppDomainState() {
		// bht gates OnDomainUnload, so zero makes later unload events do nothing.
		bht = 0;
	}

	internal static void ResetUnloadState() {
		// Clearing bhn re-arms the one-shot Interlocked.Exchange guard in OnDomainUnload.
		bhn = 0;
	}

	internal static void ResetNativeInitFlag() {
		bhw = false;
	}

	internal static void ResetNativeProgress() {
		bhx = Progress.NotStarted;
	}

	internal static void ResetVtableProgress() {
		bhu = Progress.NotStarted;
	}

	internal static void ResetDefaultDomainProgress() {
		bhl = Progress.NotStarted;
	}

	internal static void ResetPerAppDomainProgress() {
		bho = Progress.NotStarted;
	}

	/// <summary>
	/// Stores its own failure message first, so a throw from RunPerProcessInitializers is reported
	/// with this text by LanguageSupportInitialize.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* self) {
		SetHandleString((lx*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		RunPerProcessInitializers();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void InitializeUninitializer(LanguageSupport* self) {
		SetHandleString((lx*)self, "The C++ module failed to load during registration for the unload events.\n");
		// Subscribes OnDomainUnload, which runs the app exit callbacks when the module is
		// unloaded.
		EventHandler handler = new System.EventHandler(OnDomainUnload);
		RegisterModuleUninitializer(handler);
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks() {
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears bhr and bhy. _cexit and the startup-state reset run only when
	/// bhv is set, and bhv is cleared so they cannot run twice.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int DomainUnloadCleanup(void* cookie) {
		_exit_callback();
		bhr = false;
		if (bhv) {
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			bhv = false;
		}
		bhy = false;
		return 0;
	}

	/// <summary>
	/// Acts only while bht is nonzero, and only on the first call after bhn was cleared. Each
	/// counted entry drops bhs by one; dlq runs only when the count reaches zero.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	[SecurityCritical]
	internal static void OnDomainUnload(object A_0, EventArgs A_1) {
		if (bht != 0 && Interlocked.Exchange(ref bhn, 1) == 0) {
			bool isLast = Interlocked.Decrement(ref bhs) == 0;
			RunAppExitCallbacks();
			if ((byte)(isLast ? 1 : 0) != 0) {
				dlq();
			}
		}
	}

	/// <summary>
	/// Undoes the bhs increment from LanguageSupportInitialize. If cleanup itself throws, both
	/// exceptions are wrapped in a ModuleLoadExceptionHandlerException.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void UninitializeOnFailure(LanguageSupport* self, Exception innerException) {
		try {
			bool isLast = (byte)(Interlocked.Decrement(ref bhs) == 0 ? 1 : 0) != 0;
			RunAppExitCallbacks();
			if (isLast) {
				dlq();
			}
		} catch (Exception nestedException) {
			ThrowNestedModuleLoadException(innerException, nestedException);
		} catch {
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	[SecurityCritical]
	internal static unsafe LanguageSupport* LanguageSupportConstruct(LanguageSupport* self) {
		// Creates the handle that holds the failure message; pair it with LanguageSupportDestruct.
		AllocHandle((lx*)self);
		return self;
	}

	[SecurityCritical]
	internal static unsafe void LanguageSupportDestruct(LanguageSupport* self) {
		FreeHandle((lx*)self);
	}

	/// <summary>
	/// Stores a default message, counts this entry in bhs, then runs the core initialization. On
	/// any exception, the reported text is whatever SetHandleString stored last.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void LanguageSupportInitialize(LanguageSupport* self) {
		bool entering = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try {
			SetHandleString((lx*)self, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
			} finally {
				// The increment and flag are set inside a finally within a constrained region, so
				// an asynchronous abort cannot split them. entering is therefore true exactly when
				// bhs was incremented.
				Interlocked.Increment(ref bhs);
				entering = true;
			}
			LanguageSupportInitializeCore(self);
		} catch (Exception innerException) {
			if (entering) {
				// Cleanup runs only if the count was raised, so a failure before the increment
				// does not lower bhs.
				UninitializeOnFailure(self, innerException);
			}
			ThrowModuleLoadException(GetHandleString((lx*)self), innerException);
		} catch {
			if (entering) {
				UninitializeOnFailure(self, null);
			}
			ThrowModuleLoadException(GetHandleString((lx*)self), (Exception)null);
		}
	}

	[SecuritySafeCritical]
	internal static unsafe string GetHandleString(lx* self) {
		// The first 32-bit field of self holds a GCHandle as an integer. Order matters:
		// AllocHandle, then SetHandleString and GetHandleString, then FreeHandle, which zeroes the
		// field.
		nint target = new IntPtr(*((int*)self));
		GCHandle gchandle = GCHandle.FromIntPtr(target);
		return (string)gchandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe lx* SetHandleString(lx* self, string @value) {
		nint target = new IntPtr(*((int*)self));
		GCHandle gchandle = GCHandle.FromIntPtr(target);
		gchandle.Target = @value;
		return self;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void FreeHandle(lx* self) {
		nint target = new IntPtr(*((int*)self));
		GCHandle gchandle = GCHandle.FromIntPtr(target);
		gchandle.Free();
		*((int*)self) = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe lx* AllocHandle(lx* self) {
		// The handle starts with a null target; SetHandleString later points it at a string.
		IntPtr gchandle = (nint)GCHandle.Alloc(null);
		*((int*)self) = (int)gchandle.ToPointer();
		return self;
	}

	internal static unsafe void RegisterExitCallback() {
		_atexit_m((delegate*<void>)(&FreeFacets));
	}

	/// <summary>
	/// Pushes _This onto the front of the bik list in an 8-byte node: the old head at offset 0 and
	/// the facet at offset 4.
	/// </summary>
	internal static unsafe void RegisterFacet(std._Facet_base* _This) {
		std._Fac_node* ptr = (std._Fac_node*)@new(8u);
		bool flag = false;
		std._Fac_node* result;
		try {
			if (ptr != null) {
				*(int*)(ptr) = (int)bik;
				*(int*)((nint)ptr + 4) = (int)_This;
				result = ptr;
				flag = true;
			} else {
				result = null;
				flag = true;
			}
		} finally {
			// flag is set on both normal paths, so delete runs only if an exception left the try
			// before assignment.
			if (!flag) {
				delete(ptr, 8u);
			}
		}
		bik = result;
	}

	/// <summary>
	/// Returns the GCHandle stored in bin, boxed, or null when bin is zero.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe ValueType GetLockHandle() {
		if (bin != null) {
			nint target = new IntPtr(bin);
			return GCHandle.FromIntPtr(target);
		}
		return null;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe void SetLockObject(object value) {
		bin = 0;
		dmg(value);
	}

	/// <summary>
	/// The lock counts as ready exactly when dmh returns a non-null object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized() {
		int result;
		if (dmh() == null) {
			result = 0;
		} else {
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// The first reference creates the lock object and restarts the count at 0, so after this call
	/// bio is at least 1.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockReference() {
		if (IsLockInitialized() == false) {
			SetLockObject(new object());
			bio = 0;
		}
		bio = bio + 1;
	}

	/// <summary>
	/// Each RemoveLockReference balances one AddLockReference; dmi runs when the count returns to
	/// zero.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RemoveLockReference() {
		bio = bio - 1;
		if (bio == 0) {
			dmi();
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterLock() {
		// Monitor.Enter on the object from dmh; pair every call with ExitLock on the same thread.
		Monitor.Enter(dmh());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock() {
		Monitor.Exit(dmh());
	}

	/// <summary>
	/// Enters only if the lock exists; false means no lock was taken and none must be released.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock() {
		bool result = false;
		if (IsLockInitialized()) {
			EnterLock();
			result = true;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock() {
		bool result = false;
		if (IsLockInitialized()) {
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference and reports whether a lock object now exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock() {
		AddLockReference();
		return IsLockInitialized();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLock() {
		RemoveLockReference();
	}

	/// <summary>
	/// Appends func to a callback array whose begin and end are stored encoded, entries being 4
	/// bytes each. Returns 0 on success; returns -1 for a null func, a missing lock or a failed
	/// allocation.
	/// </summary>
	[SecurityCritical]
	internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, void** __ponexitend_e, void** __ponexitbegin_e) {
		bool taken = true;
		delegate*<void> registered = null;
		if (func == null) {
			return -1;
		}
		if (TryEnterLock() == taken) {
			try {
				try {
					void* begin = (void*)DecodePointer((void*)*(int*)__ponexitbegin_e);
					void* end = (void*)DecodePointer((void*)*(int*)__ponexitend_e);
					int usedBytes = (int)((nint)end - (nint)begin);
					// Grows only when the array is full, that is, when the used entry count has
					// reached the capacity in __pexit_list_size.
					if ((uint)(*(int*)__pexit_list_size - 1) < (uint)usedBytes >> 2) {
						try {
							uint currentBytes = (uint)(*(int*)__pexit_list_size * 4);
							uint growBytes;
							// Doubles the byte size but adds at most 2048 bytes. For example, 32
							// entries (128 bytes) become 64, and 600 entries (2400 bytes) become
							// 600 + 512 = 1112.
							if (currentBytes < 2048U) {
								growBytes = currentBytes;
							} else {
								growBytes = 2048U;
							}
							IntPtr newSize = new IntPtr((int)(currentBytes + growBytes));
							IntPtr oldBlock = new IntPtr((void*)begin);
							IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
							// ReAllocHGlobal may move the block, so end is rebuilt from the new
							// start plus the bytes in use.
							end = (void*)((nint)newBlock.ToPointer() + usedBytes);
							begin = (void*)newBlock.ToPointer();
							uint currentCount = (uint)(*(int*)__pexit_list_size);
							uint growCount;
							if (512U < currentCount) {
								growCount = 512U;
							} else {
								growCount = currentCount;
							}
							*(int*)__pexit_list_size = (int)(currentCount + growCount);
						} catch (OutOfMemoryException) {
							// If the larger growth fails, retries with just 16 more bytes, room
							// for 4 entries.
							IntPtr newSize = new IntPtr(*(int*)__pexit_list_size * 4 + 16);
							IntPtr oldBlock = new IntPtr((void*)begin);
							IntPtr newBlock = Marshal.ReAllocHGlobal(oldBlock, newSize);
							end = (void*)((nint)newBlock.ToPointer() - (nint)begin + (nint)end);
							begin = (void*)newBlock.ToPointer();
							*(int*)__pexit_list_size += 4;
						}
					}
					*(int*)end = (int)func;
					// The new entry goes at the old end, which then advances by one 4-byte slot
					// before both pointers are encoded back.
					end = (void*)((nint)end + 4);
					registered = func;
					*(int*)__ponexitbegin_e = (int)EncodePointer((void*)begin);
					*(int*)__ponexitend_e = (int)EncodePointer((void*)end);
				} catch (OutOfMemoryException) {
				}
			} finally {
				TryExitLock();
			}
			// registered is set only after the append, so an OutOfMemoryException swallowed by the
			// outer catch leads to -1.
			if (registered != null) {
				return 0;
			}
		}
		return -1;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_m() {
		bool taken = true;
		int result = 0;
		// Sets up an empty array of 128 bytes (32 four-byte entries) with begin equal to end.
		// Returns 1 only if the lock exists.
		if (InitializeLock() == taken) {
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			bil = (void*)EncodePointer(intPtr.ToPointer());
			bip = bil;
			bim = 32U;
			result = 1;
		}
		return result;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe int _initatexit_app_domain() {
		bool taken = true;
		// Same setup for the app-domain array. Unlike _initatexit_m, this returns 1 even when the
		// lock is missing and nothing was allocated.
		if (InitializeLock() == taken) {
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (void*)EncodePointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32U;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle() {
		// Uses the module that contains the ThisModule type.
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken) {
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
