// Stand-in declarations of the Gallant signal library's types the first commit names. A signal
// holds its connections as a std::set of 8-byte DelegateMementos (object, function): 8 bytes.
using System.Runtime.InteropServices;

namespace Gallant
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DelegateMemento { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ar { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct au { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fj { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ge { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct gf { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct gg { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct dt { }
}
