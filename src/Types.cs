// The program's own classes, as raw structs of their 32-bit C++ sizes. Fields are reached by
// offset from Module1's static methods.
using System.Runtime.InteropServices;

/// <summary>
/// These structs have no fields; each Size only sets how many bytes sizeof and pointer steps cover.
/// For example, 24-byte Tiles lie 24 bytes apart.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)] internal struct Control { }
[StructLayout(LayoutKind.Sequential, Size = 132)] internal struct Button { }
[StructLayout(LayoutKind.Sequential, Size = 160)] internal struct IconGrid
{
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct IconGridItem { }
}
[StructLayout(LayoutKind.Sequential, Size = 880)] internal struct DiggerDirection
{
    /// <summary>
    /// Values run Down 0 to West 4. This is not Direction's order, so value 2 is South here but
    /// DIR_NORTH there.
    /// </summary>
    internal enum DiggerSelection { Down, North, South, East, West }
}
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct DiggerSelectionSignal { }
[StructLayout(LayoutKind.Sequential, Size = 320)] internal struct FactoryProduction { }
[StructLayout(LayoutKind.Sequential, Size = 216)] internal struct TileInspector { }
[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct Resources { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct TilePositionInfo { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct MineProduction { }
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct Mine
{
    internal enum ProductionRate { PRODUCTION_RATE_LOW, PRODUCTION_RATE_MEDIUM, PRODUCTION_RATE_HIGH }
}
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct PopulationPool { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct Thing { }
/// <summary>
/// The three kinds after Structure share its 464 bytes, while Factory takes 24 more.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 464)] internal struct Structure { }
[StructLayout(LayoutKind.Sequential, Size = 464)] internal struct Agridome { }
[StructLayout(LayoutKind.Sequential, Size = 464)] internal struct AirShaft { }
[StructLayout(LayoutKind.Sequential, Size = 464)] internal struct CHAP { }
[StructLayout(LayoutKind.Sequential, Size = 488)] internal struct Factory
{
    /// <summary>
    /// For the same robot, ProductionType equals RobotType plus one. For example, the dozer is 2
    /// here and 1 in RobotType, because PRODUCTION_NONE takes 0.
    /// </summary>
    internal enum ProductionType { PRODUCTION_NONE, PRODUCTION_DIGGER, PRODUCTION_DOZER, PRODUCTION_MINER }
}
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct ProductionCost { }
[StructLayout(LayoutKind.Sequential, Size = 176)] internal struct Robot { }
[StructLayout(LayoutKind.Sequential, Size = 176)] internal struct Robodozer { }
[StructLayout(LayoutKind.Sequential, Size = 176)] internal struct Robodigger { }
[StructLayout(LayoutKind.Sequential, Size = 176)] internal struct Robominer { }
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct RobotPool
{
    internal enum RobotType { ROBO_DIGGER, ROBO_DOZER, ROBO_MINER }
}
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Tile { }
[StructLayout(LayoutKind.Sequential, Size = 592)] internal struct TileMap { }
[StructLayout(LayoutKind.Sequential, Size = 92)] internal struct StructureManager { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct GraphWalker { }
[StructLayout(LayoutKind.Sequential, Size = 88)] internal struct Planet { }
[StructLayout(LayoutKind.Sequential, Size = 68)] internal struct Pointer { }
[StructLayout(LayoutKind.Sequential, Size = 256)] internal struct PlanetSelectState { }
[StructLayout(LayoutKind.Sequential, Size = 4400)] internal struct GameState { }
internal enum Direction { DIR_UP, DIR_DOWN, DIR_NORTH, DIR_EAST, DIR_SOUTH, DIR_WEST }
