// Stand-in for the C++/CLI start-up code (CrtImplementationDetails and the CRT's managed exit
// lists): the module's start-up state, the stages that LanguageSupport's initialization runs,
// the process and app-domain exit lists, the lock object, and the module uninitializer that
// runs its handlers when the process exits.
using System;
using System.Runtime.InteropServices;
using CrtImplementationDetails;

internal unsafe partial class Module1
{
    internal static Progress bhl, bho, bhu, bhx;
    internal static int bhn, bhs, bht, bio, bin;
    internal static bool bhp, bhr, bhv, bhw, bhy;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    internal static uint __scrt_native_dllmain_reason, bim;
    internal static std._Fac_node* bik;
    internal static void* bil, bip;

    /// <summary>LanguageSupport's initialization: the stages this module has, with their progress.</summary>
    internal static void LanguageSupportInitializeCore(LanguageSupport* self)
    {
        bhl = Progress.Started;
        InitializeDefaultAppDomain(self);
        bhl = Progress.Finished;
        bho = Progress.Started;
        InitializeUninitializer(self);
        bho = Progress.Finished;
        bht = 1;
    }

    /// <summary>The module's per-process initializers, in order.</summary>
    internal static void RunPerProcessInitializers()
    {
        _initatexit_m();
        _initatexit_app_domain();
        RegisterExitCallback();
        bhr = true;
    }

    /// <summary>Whether the module has per-process initializers: RunPerProcessInitializers.</summary>
    internal static bool HasPerProcessInitializers()
    {
        return true;
    }

    /// <summary>Whether the module has native initializers: this one has none.</summary>
    internal static bool HasNativeInitializers()
    {
        return false;
    }

    /// <summary>Frees the facets that RegisterFacet listed, each once its last reference goes.</summary>
    internal static void FreeFacets()
    {
        while (bik != null)
        {
            std._Fac_node* node = bik;
            bik = (std._Fac_node*)*(int*)node;
            int* facet = (int*)*(int*)((byte*)node + 4);
            if (facet != null && --*facet <= 0)
            {
                delete(facet);
            }
            delete(node, 8u);
        }
    }

    internal static int _atexit_m(delegate*<void> func)
    {
        fixed (uint* size = &bim)
        fixed (void** end = &bip)
        fixed (void** begin = &bil)
        {
            return _atexit_helper(func, size, end, begin);
        }
    }

    internal static void _exit_callback()
    {
        RunExitList(ref bil, ref bip);
    }

    internal static void _app_exit_callback()
    {
        RunExitList(ref __onexitbegin_app_domain, ref __onexitend_app_domain);
    }

    /// <summary>Runs an encoded exit list last-first, then frees it and leaves it empty.</summary>
    private static void RunExitList(ref void* encodedBegin, ref void* encodedEnd)
    {
        if (encodedBegin == null)
        {
            return;
        }
        int* begin = (int*)DecodePointer(encodedBegin);
        int* end = (int*)DecodePointer(encodedEnd);
        encodedBegin = encodedEnd = null;
        while (end > begin)
        {
            end--;
            ((delegate*<void>)(nint)(*end))();
        }
        Marshal.FreeHGlobal((IntPtr)begin);
    }

    internal static void dmg(object value)
    {
        bin = (int)GCHandle.ToIntPtr(GCHandle.Alloc(value));
    }

    internal static object dmh()
    {
        return bin == 0 ? null : GCHandle.FromIntPtr((IntPtr)bin).Target;
    }

    internal static void dmi()
    {
        GCHandle.FromIntPtr((IntPtr)bin).Free();
        bin = 0;
    }

    /// <summary>The process clean-up, run in the default domain, which is the only one here.</summary>
    internal static void dlq()
    {
        DomainUnloadCleanup(null);
    }
}

namespace CrtImplementationDetails
{
    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        internal void AddHandler(EventHandler handler)
        {
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
    }
}
