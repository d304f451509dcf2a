using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of an evaluator, which parses templates, holds effectivities and evaluates
/// </summary>
[StructLayout(LayoutKind.Sequential)]
[NativeCppClass]
internal struct MTTEvaluator
{
}
