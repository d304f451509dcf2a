using System;

using com.tellenix_systemes.alsavel.codegen.Infra.Interfaces;
using System.Runtime.InteropServices;

using com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel;

/// <summary>
/// An evaluator wrapper exposed to CLR
/// </summary>
public unsafe partial class MTTEvaluatorWrapper : MTLIProcessor, IDisposable
{
    /// <summary>
    /// Constructor, creates the native evaluator
    /// </summary>
    public MTTEvaluatorWrapper()
    {
        _evaluator = Module1.MTTEvaluator_New();
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeNativeUnmanaged()
    {
        // The evaluator owns every evaluation output, so the models it gave lose theirs with it.
        if (_evaluator != null)
        {
            Module1.MTTEvaluator_Delete(_evaluator);
        }
        _evaluator = null;
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeUnmanaged()
    {
        DisposeNativeUnmanaged();
    }

    /// <summary>
    /// Pass the template file to MTTEvaluator
    /// </summary>
    /// <param name="iMTLFile">the path of the template file</param>
    public virtual void AddFile(string iMTLFile)
    {
        // StringToChar returns a native copy that this method must delete, after the evaluator
        // call and before any throw.
        sbyte* cpFilePath = Module1.StringToChar(iMTLFile);
        int error = Module1.MTTEvaluator_AddFile(_evaluator, cpFilePath);
        Module1.delete(cpFilePath);

        // A negative return means parse failure; zero and positive counts are success.
        if (error < 0)
        {
            throw new ArgumentException("Unable to parse the given template file.");
        }
    }

    /// <summary>
    /// Pass the file content to MTTEvaluator
    /// </summary>
    /// <param name="iFileContent">the content of the template file as a string</param>
    public virtual void AddString(string iFileContent)
    {
        // Same pattern as AddFile: the native copy is freed before the error check so a throw
        // never leaks it.
        sbyte* cpString = Module1.StringToChar(iFileContent);
        int error = Module1.MTTEvaluator_AddString(_evaluator, cpString);
        Module1.delete(cpString);


        if (error < 0)
        {
            throw new ArgumentException("Unable to parse the given template code.");
        }

    }

    /// <summary>
    /// Passes the environement variables to set inside the template to MTTEvaluator.
    /// </summary>
    /// <param name="iEffectivity">the name of the environement variable</param>
    /// <param name="iValue">the value of the environement variable</param>
    public virtual void SetEffectivity(string iEffectivity, string iValue)
    {
        sbyte* cpEffectivity = Module1.StringToChar(iEffectivity);
        // Both strings are copied before the call and both freed after it, so the evaluator must
        // copy any value it keeps.
        sbyte* cpValue = Module1.StringToChar(iValue);

        Module1.MTTEvaluator_SetEffectivity(_evaluator, cpEffectivity, cpValue);
        
        Module1.delete(cpEffectivity);
        Module1.delete(cpValue);
    }

    /// <summary>
    /// Evaluates the templates into a code editor model
    /// </summary>
    /// <returns>The code editor model of the evaluation</returns>
    public virtual MTLCodeEditorModel Evaluate()
    {
        MTTEvaluationOutput* root = Module1.MTTEvaluator_Evaluate(_evaluator);
        MTTCodeBlockNode rootNode = new MTTCodeBlockNode(root, null);
        AddCodeBlocks(root, rootNode);
        return new MTTCodeEditorModel(root, rootNode);
    }

    /// <summary>
    /// Adds a code block for each child of an evaluation output
    /// </summary>
    /// <param name="iOutput">the evaluation output</param>
    /// <param name="iNode">the code block node of the evaluation output</param>
    private void AddCodeBlocks(MTTEvaluationOutput* iOutput, MTTCodeBlockNode iNode)
    {
        int count = Module1.MTTEvaluationOutput_GetChildCount(iOutput);
        for (int i = 0; i < count; i++)
        {
            MTTEvaluationOutput* child = Module1.MTTEvaluationOutput_GetChild(iOutput, i);
            sbyte* content = Module1.MTTEvaluationOutput_GetContent(child);
            if (content == null)
            {
                AddCodeBlocks(child, new MTTCodeBlockNode(child, iNode));
            }
            else if (Module1.MTTEvaluationOutput_IsReadOnly(child))
            {
                new MTTCodeBlockLeaf(child, iNode, Marshal.PtrToStringAnsi((IntPtr)content), true);
            }
            else
            {
                new MTTCodeBlockLeaf(child, iNode, Marshal.PtrToStringAnsi((IntPtr)content), Module1.MTTEvaluationOutput_GetIndentationLevel(child));
            }
        }
    }

    /// <summary>
    /// Calculate the coordinates of a code block inside a destination code block relatively to a reference code block.
    /// </summary>
    /// <param name="iReference">The reference code block</param>
    /// <param name="iDestination"> The destination code block </param>
    /// <param name="input">The code block to use to calculate the coordinates</param>
    /// <returns>The corresponding code block in destination</returns>
    public MTLCodeBlock FindCorrespondingOutput(MTLCodeEditorModel iReference, MTLCodeEditorModel iDestination, MTLCodeBlock input)
    {
        // Only models built by this wrapper carry native outputs; any other model gives null
        // rather than an error.
        MTTCodeEditorModel referenceOutputModel = iReference as MTTCodeEditorModel;
        MTTCodeEditorModel destinationOutputModel = iDestination as MTTCodeEditorModel;
        if (referenceOutputModel == null || destinationOutputModel == null)
        {
            return null;
        }
        MTTEvaluationOutput* referenceOutput = referenceOutputModel.GetEvaluationOutput();
        MTTEvaluationOutput* destinationOutput = destinationOutputModel.GetEvaluationOutput();

        MTTEvaluationOutput* inputOutput = null;
        // Leaf is checked before node; a block that is neither leaves inputOutput null and the
        // method returns null.
        MTTCodeBlockLeaf leaf = input as MTTCodeBlockLeaf;
        if (leaf != null)
        {
            inputOutput = leaf.GetEvaluationOutput();
        }
        MTTCodeBlockNode node = input as MTTCodeBlockNode;
        if (node != null)
        {
            inputOutput = node.GetEvaluationOutput();
        }


        // Any missing native pointer, such as from a disposed block or model, ends the search with
        // null.
        if (referenceOutput == null || destinationOutput == null ||
             inputOutput == null)
        {
            return null;
        }

        // The evaluator maps the input's output from the reference tree to the matching output in
        // the destination tree, or returns null.
        MTTEvaluationOutput* output = Module1.MTTEvaluator_FindCorrespondingOutput(_evaluator, referenceOutput, destinationOutput, inputOutput);
        if (output == null)
        {
            return null;
        }

        // The native answer is turned back into a managed block by walking the destination tree
        // and comparing pointers.
        MTTCodeBlockFindEvaluationOutputVisitor blockWithOutputToFind = new MTTCodeBlockFindEvaluationOutputVisitor(output);
        iDestination.GetCodeBlock().Accept(blockWithOutputToFind);
        // Can still be null if no block in the destination tree holds the returned output.
        return blockWithOutputToFind.GetCodeBlock();
    }

    /// <summary>
    /// Destructor.  Called by the ~MTTEvaluatorWrapper that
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
    public void Dispose()
    {
        // Dispose both managed and unmanaged resources
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private MTTEvaluator* _evaluator;
}
