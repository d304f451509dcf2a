using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native cell object
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct NativeCell
{
    /// <summary>
    /// Copies a native cell into another one
    /// </summary>
    /// <param name="target">the cell to fill</param>
    /// <param name="source">the cell to copy</param>
    [SpecialName]
    public static unsafe void CopyInto(NativeCell* target, NativeCell* source)
    {
        // The native copy routine runs rather than copying the 4 bytes of the struct.
        Module1.CopyNativeCell(target, source);
    }

    /// <summary>
    /// Releases a native cell
    /// </summary>
    /// <param name="cell">the cell to release</param>
    [SpecialName]
    public static unsafe void Release(NativeCell* cell)
    {
        // The native cell is released natively and must not be read afterwards.
        Module1.ReleaseNativeCell(cell);
    }
}
