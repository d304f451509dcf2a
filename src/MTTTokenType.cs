/// <summary>
/// The kinds of native token; the C++ enum has the same names and values
/// </summary>
internal enum MTTTokenType : int
{
    MTTStatement,
    MTTExpression,
    MTTVariable,
    MTTText,
    MTTComment,
    MTTWord,
    MTTSymbol,
    MTTLBrace,
    MTTRBrace,
    MTTLParen,
    MTTRParen,
    MTTStartStatement,
    MTTEndStatement,
    MTTUnknown,
}
