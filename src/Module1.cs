using System.Runtime.InteropServices;

/// <summary>
/// Managed view of the native module: the entries of the engine, and C++'s new and delete
/// </summary>
internal static unsafe class Module1
{
    /// <summary>
    /// Allocates zeroed native memory, as C++ new T()
    /// </summary>
    /// <param name="size">the size in bytes</param>
    /// <returns>the memory, to free with delete</returns>
    public static void* @new(uint size)
    {
        void* memory = (void*)Marshal.AllocHGlobal((int)size);
        NativeMemory.Clear(memory, size);
        return memory;
    }

    /// <summary>
    /// Frees the memory of @new or StringToChar
    /// </summary>
    /// <param name="memory">the memory to free</param>
    public static void delete(void* memory)
    {
        Marshal.FreeHGlobal((System.IntPtr)memory);
    }

    /// <summary>
    /// Copies a string into native memory, to free with delete
    /// </summary>
    /// <param name="text">the string to copy</param>
    /// <returns>the native copy</returns>
    public static sbyte* StringToChar(string text)
    {
        return (sbyte*)Marshal.StringToHGlobalAnsi(text);
    }

    // The evaluator
    [DllImport("MTT")] public static extern MTTEvaluator* MTTEvaluator_New();
    [DllImport("MTT")] public static extern void MTTEvaluator_Delete(MTTEvaluator* evaluator);
    [DllImport("MTT")] public static extern int MTTEvaluator_AddFile(MTTEvaluator* evaluator, sbyte* path);
    [DllImport("MTT")] public static extern int MTTEvaluator_AddString(MTTEvaluator* evaluator, sbyte* code);
    [DllImport("MTT")] public static extern void MTTEvaluator_SetEffectivity(MTTEvaluator* evaluator, sbyte* name, sbyte* value);
    [DllImport("MTT")] public static extern MTTEvaluationOutput* MTTEvaluator_Evaluate(MTTEvaluator* evaluator);
    [DllImport("MTT")] public static extern MTTEvaluationOutput* MTTEvaluator_FindCorrespondingOutput(MTTEvaluator* evaluator,
        MTTEvaluationOutput* reference, MTTEvaluationOutput* destination, MTTEvaluationOutput* input);

    // The outputs of an evaluation; a node has no content
    [DllImport("MTT")] public static extern int MTTEvaluationOutput_GetChildCount(MTTEvaluationOutput* output);
    [DllImport("MTT")] public static extern MTTEvaluationOutput* MTTEvaluationOutput_GetChild(MTTEvaluationOutput* output, int index);
    [DllImport("MTT")] public static extern sbyte* MTTEvaluationOutput_GetContent(MTTEvaluationOutput* output);
    [DllImport("MTT")] public static extern int MTTEvaluationOutput_GetIndentationLevel(MTTEvaluationOutput* output);
    [DllImport("MTT")] [return: MarshalAs(UnmanagedType.U1)] public static extern bool MTTEvaluationOutput_IsReadOnly(MTTEvaluationOutput* output);

    // The scanner
    [DllImport("MTT")] public static extern MTTScanner* MTTScanner_New();
    [DllImport("MTT")] public static extern void MTTScanner_Delete(MTTScanner* scanner);
    [DllImport("MTT")] public static extern int MTTScanner_SetSource(MTTScanner* scanner, sbyte* source, int offset);
    [DllImport("MTT")] public static extern int MTTScanner_ScanTokenAndProvideInfoAboutIt(MTTScanner* scanner, MTTTokenInfo* info, int state);

    // Native cells and handles
    [DllImport("MTT")] public static extern void CopyNativeCell(NativeCell* target, NativeCell* source);
    [DllImport("MTT")] public static extern void ReleaseNativeCell(NativeCell* cell);
    [DllImport("MTT")] public static extern void CopyNativeHandle(NativeHandle* target, NativeHandle* source);
    [DllImport("MTT")] public static extern void DestroyNativeHandle(NativeHandle* handle);
}
