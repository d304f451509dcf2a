using System;

using com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel;


/// <summary>
/// Visitor used to find during evaluation, the codeblock corresponding to the evaluation output of an another code block
/// </summary>
public unsafe class MTTCodeBlockFindEvaluationOutputVisitor : MTLICodeBlockVisitor, IDisposable
{
    /// <summary>
    /// Set the evaluation output of the code block to search in code editor model
    /// </summary>
    /// <param name="iToSearch"> The evaluation output of another code block</param>
    public MTTCodeBlockFindEvaluationOutputVisitor(MTTEvaluationOutput* iToSearch)
    {
        // Only the pointer is kept; the visitor never frees it, so the native output must outlive
        // the search.
        _toSearch = iToSearch;
        _output = null;
    }

    /// <summary>
    /// Behavior when visiting a leaf, search in it the right code block
    /// </summary>
    /// <param name="iCodeBlock">MTLCodeBlockLeaf iCodeBlock to visit</param>
    public virtual void Visit(MTLCodeBlockLeaf iCodeBlock)
    {
        MTTCodeBlockLeaf codeBlock = iCodeBlock as MTTCodeBlockLeaf;
        // Blocks that are not MTT leaves carry no native output and are skipped; a null target
        // matches nothing.
        if (_toSearch != null && codeBlock != null)
        {
            MTTEvaluationOutput* output = codeBlock.GetEvaluationOutput();
            // Matching is by pointer identity, not content, so only the exact native output object
            // is found.
            if (output == _toSearch)
            {
                // A later match overwrites an earlier one, so the last matching block visited
                // wins.
                _output = iCodeBlock;
            }
        }
    }

    /// <summary>
    /// Behavior when visiting a node, search in it the right code block
    /// </summary>
    /// <param name="iCodeBlock">MTLCodeBlockNode iCodeBlock to visit</param>
    public virtual void Visit(MTLCodeBlockNode iCodeBlock)
    {
        MTTCodeBlockNode codeBlock = iCodeBlock as MTTCodeBlockNode;
        // Same rule as for leaves: only MTT nodes take part, and a null target matches nothing.
        if (_toSearch != null && codeBlock != null)
        {
            MTTEvaluationOutput* output = codeBlock.GetEvaluationOutput();
            if (output == _toSearch)
            {
                _output = iCodeBlock;
            }
        }
    }

    /// <summary>
    /// Return the code block found
    /// </summary>
    /// <returns>MTLCodeBlock found output</returns>
    public MTLCodeBlock GetCodeBlock()
    {
        // Returns null when no visited block matched or after disposal.
        return _output;
    }

    /// <summary>
    /// Destructor.  Called by the ~MTTCodeBlockFindEvaluationOutputVisitor that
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
            // The finalizer path calls Dispose(), which clears the fields through the disposing
            // path.
            DisposeNativeUnmanaged();
        }
    }

    /// <summary>
    /// The main entry-point for clean up.
    /// </summary>
    public void Dispose()
    {
        // Dispose both managed and unmanaged resources
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeUnmanaged()
    {
        // Clearing the fields only drops references; the native output is not freed here.
        _toSearch = null;
        _output = null;
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeNativeUnmanaged()
    {
        this.Dispose();
    }

    /// <summary>
    /// Output found
    /// </summary>
    private MTLCodeBlock _output;

    /// <summary>
    /// Evaluation output to search
    /// </summary>
    private MTTEvaluationOutput* _toSearch;
}
