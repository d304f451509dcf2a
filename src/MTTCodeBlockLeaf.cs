using System;

using com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel;

/// <summary>
/// Represents a leaf code block containing an evaluation output associated to a C++ object.
/// </summary>
public unsafe class MTTCodeBlockLeaf : MTLCodeBlockLeaf, IDisposable
{
    /// <summary>
    /// Constructor of the source code block leaf
    /// </summary>
    /// <param name="iOutput">the evaluation output</param>
    /// <param name="iParentNode">the parent node of the code block leaf</param>
    /// <param name="iContent">the content of the code block leaf</param>
    /// <param name="indentationLevel">the indentation level of the code block leaf</param>
    public MTTCodeBlockLeaf(MTTEvaluationOutput* iOutput, MTLCodeBlockNode iParentNode, string iContent, int indentationLevel)
        : base(iParentNode, iContent, indentationLevel)
    {
        // The leaf borrows the native output; the evaluator must keep it alive while the leaf is
        // used for lookups.
        _evaluationOutput = iOutput;
    }

    /// <summary>
    /// Constructor of the source code block leaf
    /// </summary>
    /// <param name="iOutput">the evaluation output</param>
    /// <param name="iParentNode"> the parent node of the code block leaf</param>
    /// <param name="iContent">the content of the code block leaf</param>
    /// <param name="iReadOnly">If the content is modifiable</param>
    public MTTCodeBlockLeaf(MTTEvaluationOutput* iOutput, MTLCodeBlockNode iParentNode, string iContent, bool iReadOnly)
        : base(iParentNode, iContent, iReadOnly)
    {
        // Same ownership rule as the other constructor: the pointer is stored, never copied or
        // freed.
        _evaluationOutput = iOutput;
    }

    /// <summary>
    /// Destructor.  Called by the ~MTTCodeBlockLeaf that
    /// the compiler creates.
    /// </summary>
    /// <param name="isDisposing">if called by Dispose()</param>
    protected virtual void Dispose(bool isDisposing)
    {
        // Both branches only null the field, so disposing twice is harmless.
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
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Get the evaluation output
    /// </summary>
    /// <returns>The evaluation output</returns>
    public MTTEvaluationOutput* GetEvaluationOutput()
    {
        // After disposal this returns null, and the visitor and FindCorrespondingOutput then skip
        // the leaf.
        return _evaluationOutput;
    }


    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeUnmanaged()
    {
        _evaluationOutput = null;
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeNativeUnmanaged()
    {
        // Nothing native is released; the pointer is simply forgotten.
        _evaluationOutput = null;
    }

    /// <summary>
    /// Contains a pointer to the evaluation output of the evaluation of a C++ object
    /// </summary>
    private MTTEvaluationOutput* _evaluationOutput;        
}
