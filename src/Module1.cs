/*
 * Gathers the native functions the program calls, together with a few process-wide static fields,
 * as static members of Module1. Methods tagged DllImport are bound when first called to an export
 * of vcruntime140, msvcp140, ucrtbase, libc or KERNEL32.dll, and EntryPoint renames the target
 * where the managed name differs. Most other methods carry MethodImplOptions.Unmanaged and name no
 * library. Every parameter and return is a raw pointer or a blittable number, except bool, which
 * is forced to one byte wherever it crosses the boundary. Each field is pinned with
 * FixedAddressValueType, so a pointer taken to it stays valid while the program runs.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using b;
using Gallant;
using NAS2D;
using std;

internal partial class Module1
{
    /// <summary>
    /// A Progress value kept at a fixed address by FixedAddressValueType, so the garbage collector
    /// never moves it and a pointer to it can be handed to native code. It is paired by declaration
    /// order with the int firstProgressValue below.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress firstProgress;

    /// <summary>
    /// Pinned int declared beside firstProgress. As a static int it reads 0 until some code writes
    /// it.
    /// </summary>
    [FixedAddressValueType]
    internal static int firstProgressValue;

    /// <summary>
    /// Second pinned Progress, with its own int companion, secondProgressValue, declared next.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress secondProgress;

    /// <summary>
    /// Pinned int for the second progress value. It starts at 0 like every static int, and its
    /// address is fixed so native code can write it through a pointer.
    /// </summary>
    [FixedAddressValueType]
    internal static int secondProgressValue;

    /// <summary>
    /// Third pinned Progress. Unlike the first two, it has no int declared beside it.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress thirdProgress;

    /// <summary>
    /// Pinned flag that is false until set. Being static, one copy is shared by every thread and
    /// caller in the process.
    /// </summary>
    [FixedAddressValueType]
    internal static bool progressActive;

    /// <summary>
    /// Fourth pinned Progress. It has no companion value field either.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress fourthProgress;

    /// <summary>
    /// Pinned raw pointer that starts null. Because its address is fixed, native code can be given
    /// the address of this field and update the pointer in place.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* __onexitend_app_domain;

    /// <summary>
    /// Pinned void* that starts null and sits next to the int startupState. Only the fixed address
    /// lets a pointer to the field itself, not just its value, be passed out.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* startupLock;

    /// <summary>
    /// Pinned int that starts at 0. A static int is shared across threads, so any code that reads
    /// and writes it from several threads has to order those accesses itself.
    /// </summary>
    [FixedAddressValueType]
    internal static int startupState;

    /// <summary>
    /// Pinned unsigned count that starts at 0. Being uint, it cannot go negative. Adding 1 to
    /// 4294967295 wraps it back to 0 unless the code is compiled as checked.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Pinned raw pointer that starts null. It is declared with the same attributes as
    /// __onexitend_app_domain above, so both keep fixed addresses.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* __onexitbegin_app_domain;

    /// <summary>
    /// Takes one raw pointer and returns one. ReliabilityContract with WillNotCorruptState and
    /// Cer.Success tells code running in a constrained execution region that this call completes
    /// and leaves state intact. That allows it inside such regions, for example in a CER finally
    /// block.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static unsafe partial void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Has the same signature and the same reliability and security attributes as DecodePointer.
    /// This lets either be called from the same constrained regions. Unlike the imports below,
    /// neither carries MethodImpl.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static unsafe partial void* EncodePointer(void* _Ptr);

    /// <summary>
    /// SuppressUnmanagedCodeSecurity, present on every method in this class, makes the runtime skip
    /// the per-call stack walk for unmanaged-code permission. On runtimes without code access
    /// security it has no effect. PreserveSig returns the native value unchanged instead of
    /// treating it as an HRESULT, so the uint here reaches the caller as is.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern uint _WinMainCRTStartup();

    /// <summary>
    /// Takes no arguments and returns nothing. With PreserveSig and Unmanaged, the runtime treats
    /// it as a plain native call with no result translation.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static partial void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// SetLastError = true, set on every DllImport here, makes the runtime save the OS error code
    /// right after the call. Marshal.GetLastWin32Error reads it, and the next such call overwrites
    /// it. Cdecl means the caller removes the arguments from the stack.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int __CxxQueryExceptionSize();

    /// <summary>
    /// Declared StdCall, unlike the Cdecl vcruntime140 imports around it, so the callee cleans the
    /// stack on 32-bit x86. p0 is the object to throw and p1 describes its type. The call leaves
    /// through native exception dispatch, so the statement after it runs only if nothing unwinds
    /// past it.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.StdCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Takes one raw pointer and returns an int. Because of PreserveSig, that int is passed back
    /// exactly as the native function produced it.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    /// <summary>
    /// Takes a raw pointer and an int. The int is 32 bits on every platform, so it lines up with a
    /// native int argument under Cdecl.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    /// <summary>
    /// Takes four arguments, three raw pointers and an int in third place, and returns an int.
    /// Argument order must match the native export exactly, because nothing is checked by name
    /// across the boundary.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// Overload of delete that also passes a uint. The one-argument overload below differs only by
    /// that value, and C# chooses between them by argument count.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void delete(void* p0, uint p1);

    /// <summary>
    /// Single-pointer overload of delete. The name needs no @ escape because delete is not a C#
    /// keyword, unlike new further down.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void delete(void* p0);

    /// <summary>
    /// Cdecl import whose argument order is source then destination. Swapping the two pointers
    /// would overwrite the data being copied from. A structure filled this way is later released
    /// with __std_exception_destroy.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// Takes an Image pointer and returns nothing. After it returns, the memory at p0 should not be
    /// read as an Image unless something recreates it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void ImageDestroy(Image* p0);

    /// <summary>
    /// First of two PointCreate overloads. It takes two ints after the target pointer, while the
    /// overload below takes only the pointer. Both return Point_2d*, so the result can be passed
    /// straight into another call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Point_2d* PointCreate(Point_2d* p0, int p1, int p2);

    /// <summary>
    /// Pointer-only overload of PointCreate. C# picks it when no coordinates are given.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Point_2d* PointCreate(Point_2d* p0);

    /// <summary>
    /// Returns int* rather than int, so a caller reads or writes the value through the pointer. The
    /// pointer is usable only while the storage behind p0 exists. PointX(Point_2d*, int) further
    /// down is a separate overload that takes the value directly.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial int* PointX(Point_2d* p0);

    /// <summary>
    /// Like PointX, it returns int*, which leaves writes through the result possible. PointGetY
    /// further down returns the value instead.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial int* PointY(Point_2d* p0);

    /// <summary>
    /// Takes an sbyte*, one byte per character. The text is not copied into managed memory, so the
    /// bytes must stay valid for the whole call.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);

    /// <summary>
    /// Same shape as ThrowLengthError: one Cdecl call taking a byte-string pointer from msvcp140,
    /// with no managed copy of the text.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

    /// <summary>
    /// Takes nothing and returns nothing. Any error information has to come from how the call exits
    /// rather than from a result.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static partial void ThrowBadAlloc();

    /// <summary>
    /// The @ prefix lets the C# keyword new serve as the method name. The size is a uint, so a
    /// single request above 4294967295 bytes cannot be expressed.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void* @new(uint p0);

    /// <summary>
    /// Takes two raw pointers and returns an int. It is declared with the same vcruntime140 Cdecl
    /// binding as __CxxUnregisterExceptionObject above, whose argument list differs.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Bound through EntryPoint to libc's memmove. It copies p2 bytes from p1 to p0, stays correct
    /// when the two ranges overlap, and returns p0. A count of 0 copies nothing. Because p2 is a
    /// uint, one call moves at most 4294967295 bytes.
    /// </summary>
    [DllImport("libc", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    /// <summary>
    /// Takes a TiXmlNode pointer and returns nothing. Memory at p0 is not a usable node afterwards
    /// unless rebuilt.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void XmlNodeDestroy(TiXmlNode* p0);

    /// <summary>
    /// Takes a pointer and a uint size. A caller needs the size that goes with the block it passes.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void Deallocate(void* p0, uint p1);

    /// <summary>
    /// Counterpart to __std_exception_copy. Pass it the destination structure that copy filled,
    /// once the copy is no longer needed.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    /// <summary>
    /// ThisCall passes the first argument as the C++ this pointer, so p0 must be the object the
    /// member runs on. This applies to every ThisCall import in this class.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint LocaleIdIndex(locale.id* p0);

    /// <summary>
    /// The return is marshalled as one byte (U1) to match a one-byte C++ bool. Without it, the
    /// default four-byte BOOL mapping would read bytes the native function never sets.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial bool CodecvtAlwaysNoconv(codecvt_base* p0);

    /// <summary>
    /// ThisCall import with a U1 bool return. A nonzero byte becomes true and zero becomes false.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bool IosGood(ios_base* p0);

    /// <summary>
    /// Returns an int from the object at p0. Being a ThisCall, p0 travels as the this pointer, not
    /// as an ordinary first argument.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int IosFlags(ios_base* p0);

    /// <summary>
    /// First of two IosWidth overloads. It takes only p0 and returns a 64-bit long.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe long IosWidth(ios_base* p0);

    /// <summary>
    /// Second IosWidth overload, which also passes a long. C# picks it over the one above purely by
    /// argument count.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe long IosWidth(ios_base* p0, long p1);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void OstreamSuffix(bd* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void StreambufDestroy(be* p0);

    /// <summary>
    /// Two IosStreambuf overloads share one export name. This one passes a second be* and the one
    /// below does not. Both return be*.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe be* IosStreambuf(bf* p0, be* p1);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe be* IosStreambuf(bf* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void IosDestroy(bf* p0);

    /// <summary>
    /// The eight parameters follow one pattern. p0 is the object, p1 the shift state, p2–p3 an
    /// input range with p4 written back, and p5–p6 an output range with p7 written back. Because p4
    /// and p7 are sbyte**, the callee stores through them how far it got in each range. The int
    /// result is returned unchanged.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CodecvtIn(az* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

    /// <summary>
    /// Same eight-argument shape as CodecvtIn: state, an input range with a write-back pointer,
    /// then an output range with a write-back pointer.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CodecvtOut(az* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

    /// <summary>
    /// The bool p2 is marshalled as one byte to match the native parameter. p3 is a plain int, and
    /// the returned bd* comes back unchanged.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bd* OstreamCreate(bd* p0, be* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial sbyte* StreambufEback(be* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial sbyte* StreambufGptr(be* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* StreambufPptr(be* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial sbyte* StreambufEgptr(be* p0);

    /// <summary>
    /// Takes three sbyte* after the object. As raw pointers they are passed without checks, so they
    /// must point into the same live buffer as the native side expects.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void StreambufSetg(be* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* StreambufPbase(be* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* StreambufEpptr(be* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* StreambufGninc(be* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte* StreambufPninc(be* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bf* IosCreate(bf* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe sbyte IosFill(bf* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void IosSetState(bf* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void IosClear(bf* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    /// <summary>
    /// Shorter form of the CodecvtOut shape: the state p1, one output range p2–p3, and a write-back
    /// pointer p4 through which the callee reports how far it wrote.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int CodecvtUnshift(az* p0, _Mbstatet* p1, sbyte* p2, sbyte* p3, sbyte** p4);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bd* OstreamFlush(bd* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void OstreamDestroy(bd* p0);

    /// <summary>
    /// Seven-argument form that takes addresses of three sbyte* slots and one int* slot for each of
    /// two groups. The native side can then keep and update those slots. The overload further down
    /// passes only the object.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void StreambufInit(be* p0, sbyte** p1, sbyte** p2, int* p3, sbyte** p4, sbyte** p5, int* p6);

    /// <summary>
    /// One-argument StreambufInit overload. C# selects it when only the object pointer is given.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void StreambufInit(be* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe locale* StreambufGetLocale(be* p0, locale* p1);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe be* StreambufCreate(be* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bd* IosTie(bf* p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int StreambufPutChar(be* p0, sbyte p1);

    /// <summary>
    /// Cdecl, not ThisCall, even though it sits among ThisCall imports. p0 is a locale.facet**, so
    /// the callee can store a facet pointer into the caller's variable, and p1 is the locale. It
    /// returns a uint.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint FacetGetCategory(locale.facet** p0, locale* p1);

    /// <summary>
    /// The count p2 and the result are 64-bit longs. Lengths above int.MaxValue can therefore be
    /// passed and reported.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe long StreambufPutChars(be* p0, sbyte* p1, long p2);

    /// <summary>
    /// ucrtbase import whose p1, p2 and p3 are triple and double pointers. Each receives the
    /// address of a slot inside the stream, which the caller can then read or write through. It
    /// returns an int status.
    /// </summary>
    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int _get_stream_buffer_pointers(_iobuf* p0, sbyte*** p1, sbyte*** p2, int** p3);

    /// <summary>
    /// The managed name _fseeki64 is bound to libc's fseeko64. p1 is a 64-bit offset and p2 the
    /// origin: 0 start, 1 current, 2 end on common libc builds. It returns 0 on success and -1 on
    /// failure, with errno set.
    /// </summary>
    [DllImport("libc", EntryPoint = "fseeko64", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int _fseeki64(_iobuf* p0, long p1, int p2);

    /// <summary>
    /// Bound to libc's fsetpos. The position is passed as long*, and the C standard only allows a
    /// value obtained from fgetpos on the same stream.
    /// </summary>
    [DllImport("libc", EntryPoint = "fsetpos", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int fsetpos(_iobuf* p0, long* p1);

    /// <summary>
    /// Bound to libc's ungetc. It pushes p0 back so the next read returns it, and it returns p0 on
    /// success or EOF (-1) on failure. The C standard guarantees only one pushed-back character.
    /// </summary>
    [DllImport("libc", EntryPoint = "ungetc", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ungetc(int p0, _iobuf* p1);

    /// <summary>
    /// Bound to libc's setvbuf. p1 is the buffer, p2 the buffering mode and p3 the size. The C
    /// standard requires the call before any other operation on the stream, and it returns 0 on
    /// success.
    /// </summary>
    [DllImport("libc", EntryPoint = "setvbuf", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int setvbuf(_iobuf* p0, sbyte* p1, int p2, uint p3);

    /// <summary>
    /// Bound to libc's fgetpos. It writes the current position through p1 for later use with
    /// fsetpos, and returns 0 on success.
    /// </summary>
    [DllImport("libc", EntryPoint = "fgetpos", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int fgetpos(_iobuf* p0, long* p1);

    /// <summary>
    /// The managed name _errno is bound to libc's __errno_location. It returns a pointer to the
    /// calling thread's errno, which should be read right after the failing call because later
    /// calls may overwrite it.
    /// </summary>
    [DllImport("libc", EntryPoint = "__errno_location", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int* _errno();

    /// <summary>
    /// Bound to libc's fwrite. It writes p2 items of p1 bytes each from p0 and returns the number
    /// of whole items written, so a result below p2 means not everything went out.
    /// </summary>
    [DllImport("libc", EntryPoint = "fwrite", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);

    /// <summary>
    /// The managed name _lock_file is bound to libc's flockfile. The lock is recursive for the
    /// owning thread, and each call must be matched by _unlock_file on the same thread before
    /// another thread can take it.
    /// </summary>
    [DllImport("libc", EntryPoint = "flockfile", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _lock_file(_iobuf* p0);

    /// <summary>
    /// The managed name _unlock_file is bound to libc's funlockfile. It releases one level of the
    /// lock taken by _lock_file.
    /// </summary>
    [DllImport("libc", EntryPoint = "funlockfile", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void _unlock_file(_iobuf* p0);

    /// <summary>
    /// ucrtbase import that runs the invalid parameter handler. Under the default handler the
    /// process ends, so callers should not count on it returning.
    /// </summary>
    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// Bound to libc's fgetc. It returns the next byte as 0–255 or EOF (-1), which is why the
    /// result is int rather than sbyte.
    /// </summary>
    [DllImport("libc", EntryPoint = "fgetc", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int fgetc(_iobuf* p0);

    /// <summary>
    /// Takes four ints after the target pointer and returns a Color_4ub*.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Color_4ub* ColorCreate(Color_4ub* p0, int p1, int p2, int p3, int p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial Game* GameCreate(Game* p0, am* p1, am* p2, am* p3, am* p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void GameDestroy(Game* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void GameMount(Game* p0, am* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void GameGo(Game* p0, State* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial Timer* TimerCreate(Timer* p0);

    /// <summary>
    /// First of three ImageCreate overloads, chosen by the type of the second argument. This one
    /// takes another Image*, the one below takes nothing more, and a later one takes an am*.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Image* ImageCreate(Image* p0, Image* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Image* ImageCreate(Image* p0);

    /// <summary>
    /// Returns an _iobuf*, the type every stream import in this class takes. Its result can
    /// therefore be passed to fgetc, fwrite, fclose and the others.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe _iobuf* FileOpen(sbyte* p0, int p1, int p2);

    /// <summary>
    /// U1 bool return with no arguments, bound Cdecl from msvcp140.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern bool UncaughtException();

    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe locale._Locimp* LocaleInit();

    /// <summary>
    /// Takes one int and returns nothing. LockitRelease below has the same signature.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void LockitAcquire(int p0);

    [DllImport("msvcp140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void LockitRelease(int p0);

    /// <summary>
    /// Bound to libc's fclose. It flushes and closes the stream and returns 0 or EOF. The _iobuf*
    /// must not be used afterwards even if the close reports failure.
    /// </summary>
    [DllImport("libc", EntryPoint = "fclose", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int fclose(_iobuf* p0);

    /// <summary>
    /// Bound to libc's fflush. Passing null flushes every open output stream, and the result is 0
    /// on success or EOF on failure.
    /// </summary>
    [DllImport("libc", EntryPoint = "fflush", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int fflush(_iobuf* p0);

    /// <summary>
    /// Bound to libc's fputc. It writes p0 converted to unsigned char and returns that value, or
    /// EOF on failure.
    /// </summary>
    [DllImport("libc", EntryPoint = "fputc", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int fputc(int p0, _iobuf* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int CombineValues(int p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SpritePlay(Sprite* p0, am* p1);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void IostreamDestroy(bc* p0);

    /// <summary>
    /// One of three OstreamWrite overloads that differ only in the value's type: uint here, then
    /// int, and double further down. C# picks by the argument's static type, so an int literal
    /// reaches the int form and needs a cast to reach this one.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bd* OstreamWrite(bd* p0, uint p1);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bd* OstreamWrite(bd* p0, int p1);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bc* IostreamCreate(bc* p0, be* p1, int p2);

    /// <summary>
    /// Four-argument StreambufSetp overload. The three-argument one below drops the middle pointer,
    /// and C# chooses between them by count.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void StreambufSetp(be* p0, sbyte* p1, sbyte* p2, sbyte* p3);

    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void StreambufSetp(be* p0, sbyte* p1, sbyte* p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial sbyte* StreambufGndec(be* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SpriteSetFrame(Sprite* p0, int p1);

    /// <summary>
    /// First IsPointInRect overload, taking a point and a rectangle by pointer. The six-int
    /// overload further down takes raw coordinates, and both return a one-byte bool.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bool IsPointInRect(Point_2d* p0, Rectangle_2d* p1);

    /// <summary>
    /// Written as NAS2D.EventHandler because the file also imports System, whose EventHandler
    /// delegate would otherwise make the name ambiguous. The same qualification appears on the
    /// event imports that follow.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial NAS2D.EventHandler* EventHandlerInstance(NAS2D.EventHandler* p0);

    /// <summary>
    /// Takes the event handler pointer and returns a KeyDownSignal*. The mouse imports below follow
    /// the same pattern with their own signal types.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial KeyDownSignal* EventKeyDown(NAS2D.EventHandler* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe KeyUpSignal* EventKeyUp(NAS2D.EventHandler* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial MouseButtonSignal* EventMouseButtonDown(NAS2D.EventHandler* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial MouseButtonSignal* EventMouseButtonUp(NAS2D.EventHandler* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial MouseMotionSignal* EventMouseMotion(NAS2D.EventHandler* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe FpsCounter* FpsCounterCreate(FpsCounter* p0);

    /// <summary>
    /// Returns a uint, so the value is never negative.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint FpsCounterFps(FpsCounter* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial Image* ImageCreate(Image* p0, am* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void PointSet(Point_2d* p0, int p1, int p2);

    /// <summary>
    /// Returns the coordinate by value. PointX above returns an int* to it, and PointX(Point_2d*,
    /// int) just below stores a new value.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int PointGetX(Point_2d* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void PointX(Point_2d* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int PointGetY(Point_2d* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void PointY(Point_2d* p0, int p1);

    /// <summary>
    /// Takes an am* and an int after the Font pointer. FontDestroy below takes only the Font
    /// pointer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Font* FontCreate(Font* p0, am* p1, int p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void FontDestroy(Font* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial Renderer* RendererInstance(Renderer* p0);

    /// <summary>
    /// Takes an image and three floats. RendererDrawSubImage below takes six floats for the same
    /// image.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void RendererDrawImage(Renderer* p0, Image* p1, float p2, float p3, float p4);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial void RendererDrawSubImage(Renderer* p0, Image* p1, float p2, float p3, float p4, float p5, float p6, float p7);

    /// <summary>
    /// RendererDrawBox has two overloads, chosen by pointer type. This one takes Rectangle_2d*, and
    /// the one further down takes Rectangle_2df*. Both pass four ints after the rectangle.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RendererDrawBox(Renderer* p0, Rectangle_2d* p1, int p2, int p3, int p4, int p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RendererFadeIn(Renderer* p0, float p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RendererFadeOut(Renderer* p0, float p1);

    /// <summary>
    /// U1 bool return. RendererFadeIn and RendererFadeOut above take a float and return nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bool RendererIsFading(Renderer* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern int Clamp(int p0, int p1, int p2);

    /// <summary>
    /// Takes a Rectangle_2df* to fill a Rectangle_2d*. The second argument's type differs from the
    /// result's, so values cross from float to int fields.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Rectangle_2d* RectangleCreate(Rectangle_2d* p0, Rectangle_2df* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Rectangle_2d* RectangleCreate(Rectangle_2d* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RectangleSet(Rectangle_2d* p0, int p1, int p2, int p3, int p4);

    /// <summary>
    /// Returns int* so callers can write through it. RectangleWidth and RectangleHeight further
    /// down return int* in the same way.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int* RectangleX(Rectangle_2d* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int* RectangleY(Rectangle_2d* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ImageWidth(Image* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ImageHeight(Image* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RendererDrawBoxFilled(Renderer* p0, Rectangle_2d* p1, int p2, int p3, int p4, int p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int* RectangleWidth(Rectangle_2d* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int* RectangleHeight(Rectangle_2d* p0);

    /// <summary>
    /// Returns a uint. When two results are subtracted as uint, the difference stays correct across
    /// a single wrap past 4294967295.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe uint TimerTick(Timer* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void TimerDestroy(Timer* p0);

    /// <summary>
    /// Takes two Image pointers and returns an Image*, so the call can be chained into another.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Image* ImageAssign(Image* p0, Image* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int FontTextWidth(Font* p0, am* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int FontHeight(Font* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Point_2df* RendererCenter(Renderer* p0, Point_2df* p1);

    /// <summary>
    /// Returns float*, giving writable access. The same holds for PointfY below.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe float* PointfX(Point_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe float* PointfY(Point_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Sprite* SpriteCreate(Sprite* p0, am* p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SpriteDestroy(Sprite* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SpritePause(Sprite* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ColorRed(Color_4ub* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ColorGreen(Color_4ub* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int ColorBlue(Color_4ub* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void SpriteUpdate(Sprite* p0, float p1, float p2);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Filesystem* FilesystemInstance(Filesystem* p0);

    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bool FilesystemExists(Filesystem* p0, am* p1);

    /// <summary>
    /// Six-int overload of IsPointInRect. C# chooses it over the pointer form by argument types,
    /// and its bool is marshalled as one byte.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static partial bool IsPointInRect(int p0, int p1, int p2, int p3, int p4, int p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Color_4ub* ImagePixelColor(Image* p0, Color_4ub* p1, int p2, int p3);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial Point_2df* PointfCreate(Point_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void PointfSet(Point_2df* p0, float p1, float p2);

    /// <summary>
    /// The X coordinate can be reached three ways: by value here, by pointer through
    /// RectanglefXRef, and by assignment through the two-argument RectanglefX further down. Y,
    /// width and height follow the same split.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial float RectanglefX(Rectangle_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial float RectanglefY(Rectangle_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial float RectanglefWidth(Rectangle_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static unsafe partial float RectanglefHeight(Rectangle_2df* p0);

    /// <summary>
    /// Float-rectangle overload of RendererDrawBox, selected when a Rectangle_2df* is passed.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RendererDrawBox(Renderer* p0, Rectangle_2df* p1, int p2, int p3, int p4, int p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RendererDrawBoxFilled(Renderer* p0, Rectangle_2df* p1, int p2, int p3, int p4, int p5);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe Rectangle_2df* RectanglefCreate(Rectangle_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe float* RectanglefXRef(Rectangle_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RectanglefX(Rectangle_2df* p0, float p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe float* RectanglefYRef(Rectangle_2df* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RectanglefY(Rectangle_2df* p0, float p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RectanglefWidth(Rectangle_2df* p0, float p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RectanglefHeight(Rectangle_2df* p0, float p1);

    /// <summary>
    /// Takes two am* and returns one.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe am* StringCopy(am* p0, am* p1);

    /// <summary>
    /// Takes four float coordinates, a Color_4ub* and a trailing int.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void RendererDrawLine(Renderer* p0, float p1, float p2, float p3, float p4, Color_4ub* p5, int p6);

    /// <summary>
    /// Third OstreamWrite overload. A float argument converts implicitly to double and lands here,
    /// because no float overload exists.
    /// </summary>
    [DllImport("msvcp140", CallingConvention = CallingConvention.ThisCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe bd* OstreamWrite(bd* p0, double p1);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe float RendererWidth(Renderer* p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* _getFiberPtrId();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static partial void _cexit();

    /// <summary>
    /// StdCall import from KERNEL32.dll. It suspends the calling thread for at least p0
    /// milliseconds. 0 gives up the rest of the time slice, and 0xFFFFFFFF never returns.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// Bound to libc's abort. It ends the process abnormally without running atexit handlers, and
    /// it never returns to the caller.
    /// </summary>
    [DllImport("libc", EntryPoint = "abort", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void abort();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void __security_init_cookie();

    /// <summary>
    /// Takes the exception record pair as one _EXCEPTION_POINTERS* and returns an int, unchanged
    /// under PreserveSig.
    /// </summary>
    [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// ucrtbase import taking no arguments. The caller should not expect execution to continue
    /// after it.
    /// </summary>
    [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void terminate();

    /// <summary>
    /// Takes a uint and returns a bool marshalled as one byte. The three methods after it take and
    /// return nothing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern bool _Init_thread_wait(uint p0);

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _Init_thread_notify();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _Init_thread_unlock();

    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
    internal static extern void _Init_thread_lock();
}
