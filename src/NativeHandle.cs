using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// Managed view of a native handle object
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct NativeHandle
{
    /// <summary>
    /// Copies a native handle into another one
    /// </summary>
    /// <param name="target">the handle to fill</param>
    /// <param name="source">the handle to copy</param>
    [SpecialName]
    public static unsafe void CopyFrom(NativeHandle* target, NativeHandle* source)
    {
        // Copying goes through native code so the native copy semantics apply, not a raw 4-byte
        // copy.
        Module1.CopyNativeHandle(target, source);
    }

    /// <summary>
    /// Destroys a native handle
    /// </summary>
    /// <param name="handle">the handle to destroy</param>
    [SpecialName]
    public static unsafe void Destroy(NativeHandle* handle)
    {
        // The handle is destroyed natively; the struct must not be used afterwards.
        Module1.DestroyNativeHandle(handle);
    }
}
