namespace com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel
{
    /// <summary>
    /// A visitor of code blocks
    /// </summary>
    public interface MTLICodeBlockVisitor
    {
        /// <summary>
        /// Visits a leaf
        /// </summary>
        /// <param name="iCodeBlock">the leaf</param>
        void Visit(MTLCodeBlockLeaf iCodeBlock);

        /// <summary>
        /// Visits a node
        /// </summary>
        /// <param name="iCodeBlock">the node</param>
        void Visit(MTLCodeBlockNode iCodeBlock);
    }
}
