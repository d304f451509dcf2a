/*
 * Tests the scanner wrapper by listing each token as its type, inclusive begin-end position and
 * the state it leaves, feeding that state into the next scan. State 0 is plain text, 1 is inside a
 * statement and 2 is inside an unclosed comment, and the state carries over between lines.
 */
using System.Collections.Generic;
using Xunit;

public class ScannerTests
{
    // Scans what is left of the source, passing each token's state on to the next.
    private static List<string> Scan(MTTScannerWrapper scanner, ref int state)
    {
        var tokens = new List<string>();
        using var token = new MTTTokenInfoWrapper();
        while (scanner.ScanTokenAndProvideInfoAboutIt(token, state))
        {
            state = token.State;
            tokens.Add($"{token.MTTTokenType} {token.Begin}-{token.End} {state}");
        }
        return tokens;
    }

    private static List<string> Scan(string source, int offset, ref int state)
    {
        using var scanner = new MTTScannerWrapper();
        Assert.True(scanner.SetSource(source, offset));
        return Scan(scanner, ref state);
    }

    [Fact]
    public void ScansTheTokensOfALine()
    {
        int state = 0;
        // Ends are inclusive: "class " spans 0-5 and the lone space spans 11-11; blanks inside the
        // statement give no token.
        Assert.Equal(new[] { "MTTTextW 0-5 0", "MTTVariableW 6-10 0", "MTTTextW 11-11 0", "MTTStartStatementW 12-13 1",
                "MTTStatementW 15-16 1", "MTTLParenW 18-18 1", "MTTVariableW 19-24 1", "MTTSymbolW 26-27 1",
                "MTTExpressionW 29-32 1", "MTTRParenW 33-33 1", "MTTLBraceW 35-35 1", "MTTEndStatementW 37-38 0" },
            Scan("class $NAME [% if ($DEBUG == \"on\") { %]", 0, ref state));
    }

    [Fact]
    public void PassesTheStateFromLineToLine()
    {
        int state = 0;
        // The line ends in an open comment, so state 2 makes the next line begin with the comment
        // text "m #]" at 0-3.
        Assert.Equal(new[] { "MTTTextW 0-4 0", "MTTVariableW 5-6 0", "MTTCommentW 7-11 2" }, Scan("a $ [$A[# co", 0, ref state));
        Assert.Equal(new[] { "MTTCommentW 0-3 0", "MTTStartStatementW 4-5 1", "MTTWordW 7-8 1" }, Scan("m #][% w1", 0, ref state));
        Assert.Equal(new[] { "MTTSymbolW 2-3 1", "MTTUnknownW 5-5 1", "MTTExpressionW 7-9 1", "MTTRBraceW 10-10 1", "MTTEndStatementW 11-12 0" },
            Scan("  != = \"x\"}%]", 0, ref state));
        // Offset 3 skips "ab ", yet positions stay counted from the start of the string.
        Assert.Equal(new[] { "MTTVariableW 3-4 0", "MTTStartStatementW 5-6 1", "MTTExpressionW 7-8 1" }, Scan("ab $X[%\"y", 3, ref state));
    }

    [Fact]
    public void SetSourceRefusesAnOffsetOutsideTheSource()
    {
        using var scanner = new MTTScannerWrapper();
        int state = 0;
        // An offset equal to the length is accepted with nothing to scan; an offset past the end
        // or a negative one is refused, and nothing is scanned after.
        Assert.True(scanner.SetSource("ab", 2));
        Assert.Empty(Scan(scanner, ref state));
        Assert.False(scanner.SetSource("ab", 3));
        Assert.False(scanner.SetSource("ab", -1));
        Assert.Empty(Scan(scanner, ref state));
    }
}
