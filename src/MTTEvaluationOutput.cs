using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of an evaluation output, a node or a leaf of an evaluation
/// </summary>
[StructLayout(LayoutKind.Sequential)]
[NativeCppClass]
public struct MTTEvaluationOutput
{
}
