using System.Collections.Generic;

namespace com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel
{
    /// <summary>
    /// A code block holding other code blocks
    /// </summary>
    public class MTLCodeBlockNode : MTLCodeBlock
    {
        /// <summary>
        /// Constructor of the code block node
        /// </summary>
        /// <param name="iParentNode">the parent node, null for a root</param>
        public MTLCodeBlockNode(MTLCodeBlockNode iParentNode)
            : base(iParentNode)
        {
        }

        /// <summary>
        /// Visits the node, then each child in order
        /// </summary>
        /// <param name="iVisitor">the visitor</param>
        public override void Accept(MTLICodeBlockVisitor iVisitor)
        {
            iVisitor.Visit(this);
            foreach (MTLCodeBlock child in _children)
            {
                child.Accept(iVisitor);
            }
        }

        /// <summary>
        /// The children, in order
        /// </summary>
        internal readonly List<MTLCodeBlock> _children = new List<MTLCodeBlock>();
    }
}
