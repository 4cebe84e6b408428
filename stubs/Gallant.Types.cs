// Stand-in declarations of the Gallant signal library's types the program names. A signal
// holds its connections as a std::set of 8-byte DelegateMementos (object, function): 8 bytes.
using System.Runtime.InteropServices;

namespace Gallant
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DelegateMemento { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Signal0 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ThingSignal { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct RobotSignal { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct KeyDownSignal { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct KeyUpSignal { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct MouseButtonSignal { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct MouseMotionSignal { }
}
