namespace com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel
{
    /// <summary>
    /// A code block holding code
    /// </summary>
    public class MTLCodeBlockLeaf : MTLCodeBlock
    {
        /// <summary>
        /// Constructor of a modifiable code block leaf
        /// </summary>
        /// <param name="iParentNode">the parent node</param>
        /// <param name="iContent">the content</param>
        /// <param name="indentationLevel">the indentation level</param>
        public MTLCodeBlockLeaf(MTLCodeBlockNode iParentNode, string iContent, int indentationLevel)
            : base(iParentNode)
        {
            _content = iContent;
            _indentationLevel = indentationLevel;
        }

        /// <summary>
        /// Constructor of a code block leaf
        /// </summary>
        /// <param name="iParentNode">the parent node</param>
        /// <param name="iContent">the content</param>
        /// <param name="iReadOnly">if the content is not modifiable</param>
        public MTLCodeBlockLeaf(MTLCodeBlockNode iParentNode, string iContent, bool iReadOnly)
            : base(iParentNode)
        {
            _content = iContent;
            _readOnly = iReadOnly;
        }

        /// <summary>
        /// Get the content
        /// </summary>
        /// <returns>the content</returns>
        public string GetContent()
        {
            return _content;
        }

        /// <summary>
        /// Get the indentation level
        /// </summary>
        /// <returns>the indentation level</returns>
        public int GetIndentationLevel()
        {
            return _indentationLevel;
        }

        /// <summary>
        /// If the content is not modifiable
        /// </summary>
        /// <returns>true for a read-only leaf</returns>
        public bool IsReadOnly()
        {
            return _readOnly;
        }

        /// <summary>
        /// Visits the leaf
        /// </summary>
        /// <param name="iVisitor">the visitor</param>
        public override void Accept(MTLICodeBlockVisitor iVisitor)
        {
            iVisitor.Visit(this);
        }

        private readonly string _content;
        private readonly int _indentationLevel;
        private readonly bool _readOnly;
    }
}
