using System;

namespace com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel
{
    /// <summary>
    /// The model of a code editor: a tree of code blocks
    /// </summary>
    public class MTLCodeEditorModel : IDisposable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iRootNode">the root of the code blocks</param>
        public MTLCodeEditorModel(MTLCodeBlockNode iRootNode)
        {
            _rootNode = iRootNode;
        }

        /// <summary>
        /// Get the root code block
        /// </summary>
        /// <returns>the root node</returns>
        public MTLCodeBlockNode GetCodeBlock()
        {
            return _rootNode;
        }

        /// <summary>
        /// The main entry-point for clean up; a managed model holds nothing to release.
        /// </summary>
        public virtual void Dispose()
        {
        }

        private readonly MTLCodeBlockNode _rootNode;
    }
}
