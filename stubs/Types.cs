// Stand-in declarations of the outside types the program names: the MSVC standard library
// (std), the NAS2D engine, the Gallant signal library, the C runtime and the C++/CLI start-up
// code. Each is a raw struct of its 32-bit size, reached by offset like the program's own.
using System;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TiXmlNode { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct _iobuf { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct __std_exception_data { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Mbstatet { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct lx { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct LanguageSupport { }
internal enum Progress { NotStarted, Started, Finished }
internal enum __scrt_native_startup_state { uninitialized, initializing, initialized }

namespace b { internal struct a { } }
namespace d { internal class __l2 { internal struct iv { } } }

namespace CrtImplementationDetails
{
    internal class ThisModule { }
    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, Exception inner) : base(message, inner) { }
    }
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public Exception NestedException;
        public ModuleLoadExceptionHandlerException(string message, Exception inner, Exception nested) : base(message, inner) { NestedException = nested; }
    }
}
