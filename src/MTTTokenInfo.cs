using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a token information: type, begin, end and state, four 4-byte ints
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
public struct MTTTokenInfo
{
}
