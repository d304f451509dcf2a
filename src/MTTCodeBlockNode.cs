using System;

using com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel;

/// <summary>
/// Represents a node code block containing an evaluation output associated to a C++ object.
/// </summary>
public unsafe class  MTTCodeBlockNode : MTLCodeBlockNode, IDisposable
{
    /// <summary>
    /// Constructor of the source code block node
    /// </summary>
    /// <param name="iOutput">the evaluation output</param>
    /// <param name="iParentNode">The parent node of the code block node</param>
    public MTTCodeBlockNode(MTTEvaluationOutput* iOutput, MTLCodeBlockNode iParentNode)
        : base(iParentNode)
    {
        // The node keeps a pointer it does not own; disposal only forgets it and never frees the
        // native object.
        _evaluationOutput = iOutput;
    }

    /// <summary>
    /// Destructor.  Called by the ~MTTCodeBlockNode that
    /// the compiler creates.
    /// </summary>
    /// <param name="isDisposing">if called by Dispose()</param>
    protected virtual void Dispose(bool isDisposing)
    {
        if (isDisposing)
        {
            DisposeUnmanaged();
        }
        else
        {
            DisposeNativeUnmanaged();
        }
    }

    /// <summary>
    /// The main entry-point for clean up.
    /// </summary>
    public sealed override void Dispose()
    {
        // Dispose both managed and unmanaged resources
        Dispose(true);
        // Suppressing finalization is fine because disposal releases nothing native.
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Get the evaluation output
    /// </summary>
    /// <returns>The evaluation output</returns>
    public MTTEvaluationOutput* GetEvaluationOutput()
    {
        return _evaluationOutput;
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeUnmanaged()
    {
        // Both disposal paths just drop the pointer, so GetEvaluationOutput returns null
        // afterwards.
        _evaluationOutput = null;
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeNativeUnmanaged()
    {
        _evaluationOutput = null;
    }

    /// <summary>
    /// Contains a pointer to the evaluation output of a C++ object
    /// </summary>
    private MTTEvaluationOutput* _evaluationOutput;        
}
