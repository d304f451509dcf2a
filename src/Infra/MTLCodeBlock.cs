using System;

namespace com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel
{
    /// <summary>
    /// A block of a code editor model
    /// </summary>
    public abstract class MTLCodeBlock : IDisposable
    {
        /// <summary>
        /// Constructor, adds the block to the children of its parent
        /// </summary>
        /// <param name="iParentNode">the parent node, null for a root</param>
        protected MTLCodeBlock(MTLCodeBlockNode iParentNode)
        {
            iParentNode?._children.Add(this);
        }

        /// <summary>
        /// Lets a visitor visit the block
        /// </summary>
        /// <param name="iVisitor">the visitor</param>
        public abstract void Accept(MTLICodeBlockVisitor iVisitor);

        /// <summary>
        /// The main entry-point for clean up; a managed block holds nothing to release.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
