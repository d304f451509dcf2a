/// <summary>
/// The kinds of token exposed to CLR
/// </summary>
public enum MTTTokenTypeWrap : int
{
    /// <summary>
    /// These numbers are public wrapper values; the property maps them case by case, not by
    /// casting.
    /// </summary>
    MTTStatementW = 0,
    MTTExpressionW = 1,
    MTTVariableW = 2,
    MTTTextW = 3,
    MTTCommentW = 4,
    MTTWordW = 5,
    MTTSymbolW = 6,
    MTTLBraceW = 7,
    MTTRBraceW = 8,
    MTTLParenW = 9,
    MTTRParenW = 10,
    MTTStartStatementW = 11,
    MTTEndStatementW = 12,
    MTTUnknownW = 13,
}
