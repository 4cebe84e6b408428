// Stand-in declarations of the NAS2D engine's types the program names, at their 32-bit sizes.
using System.Runtime.InteropServices;

namespace NAS2D
{
    /// <summary>
    /// Every struct here is an empty block of its byte size with no members or methods, unlike
    /// NAS2D's classes, which carry fields and behaviour.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Point_2d { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Point_2df { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Rectangle_2d { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct Rectangle_2df { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] internal struct Image { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Renderer { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Timer { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Font { }
    [StructLayout(LayoutKind.Sequential, Size = 60)] internal struct Sprite
    {
        [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct SpriteFrame { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Filesystem { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct FpsCounter { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct Game { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct State { }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct EventHandler { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Color_4ub { }
    internal enum MouseButton { BUTTON_NONE, BUTTON_LEFT, BUTTON_MIDDLE, BUTTON_RIGHT }
    internal enum KeyCode { KEY_UNKNOWN, KEY_0, KEY_1, KEY_2, KEY_3, KEY_4, KEY_5, KEY_6, KEY_7, KEY_8, KEY_9 }
    internal enum KeyModifier { KEY_MOD_NONE }
}
