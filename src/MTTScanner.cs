using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a scanner, which splits template text into tokens
/// </summary>
[StructLayout(LayoutKind.Sequential)]
[NativeCppClass]
internal struct MTTScanner
{
}
