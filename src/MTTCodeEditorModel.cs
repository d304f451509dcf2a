using System;

using com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel;

/// <summary>
/// Represents a codeEditorModel associated to a C++ object.
/// </summary>
public unsafe class MTTCodeEditorModel : MTLCodeEditorModel, IDisposable
{
    /// <summary>
    /// Constructor
    /// </summary>
    public MTTCodeEditorModel(MTTEvaluationOutput* iOutput, MTLCodeBlockNode iRootNode)
        :base(iRootNode)
    {
        // The model borrows the root evaluation output; FindCorrespondingOutput hands it back to
        // the evaluator.
        _evaluationOutput = iOutput;
    }

    /// <summary>
    /// Destructor. Called by the ~MTTCodeEditorModel that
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
        // Dropping the pointer makes later FindCorrespondingOutput calls with this model return
        // null.
        _evaluationOutput = null;
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeNativeUnmanaged()
    {
        // The finalizer path does the same as the disposing path and frees nothing.
        _evaluationOutput = null;
    }

    /// <summary>
    /// Contains a pointer to the evaluation output of the evaluation of a C++ object
    /// </summary>
    private MTTEvaluationOutput* _evaluationOutput;

}
