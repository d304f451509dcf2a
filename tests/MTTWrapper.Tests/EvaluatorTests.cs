/*
 * Tests the evaluator wrapper end to end: templates come from strings or files, effectivities are
 * set, and each evaluated tree is flattened to pre-order blocks or joined leaf text. The cases
 * cover nested block shape and indentation, rejected code, branch choice at evaluation time,
 * mapping blocks between evaluations and double disposal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel;
using Xunit;

public class EvaluatorTests
{
    /// <summary>
    /// Records every block in visit order; since a node visits itself before its children, the list
    /// is pre-order, with each node just ahead of its content.
    /// </summary>
    private class BlockCollector : MTLICodeBlockVisitor
    {
        public readonly List<MTLCodeBlock> Blocks = new List<MTLCodeBlock>();
        public void Visit(MTLCodeBlockLeaf iCodeBlock) => Blocks.Add(iCodeBlock);
        public void Visit(MTLCodeBlockNode iCodeBlock) => Blocks.Add(iCodeBlock);
    }

    private static List<MTLCodeBlock> Blocks(MTLCodeEditorModel model)
    {
        var collector = new BlockCollector();
        model.GetCodeBlock().Accept(collector);
        return collector.Blocks;
    }

    private static string Text(MTLCodeEditorModel model) =>
        string.Concat(Blocks(model).OfType<MTLCodeBlockLeaf>().Select(leaf => leaf.GetContent()));

    [Fact]
    public void AddStringThenEvaluateBuildsTheModel()
    {
        using var evaluator = new MTTEvaluatorWrapper();
        evaluator.SetEffectivity("NAME", "Shape");
        evaluator.SetEffectivity("OS", "linux");
        evaluator.AddString("class $NAME {\n[# a\nnote #][% if ($DEBUG == \"\") {\n%]  [% if ($OS != linux) { %]win[% } else { %]lin[% } %]\n[% } %]}$ 5\n");
        evaluator.AddString("x");

        List<MTLCodeBlock> blocks = Blocks(evaluator.Evaluate());

        // Nodes show as "N" and read-only leaves end in "!". The substituted $NAME is read-only
        // and the comment yields no leaf. The unset $DEBUG compares equal to "". OS is linux, so
        // the else branch gives "lin". "$ 5" stays text, and the second AddString adds its own
        // node.
        Assert.Equal(new[] { "N", "N", "class ", "Shape!", " {\n", "N", "  ", "N", "lin", "\n", "}$ 5\n", "N", "x" },
            blocks.Select(block => block is MTLCodeBlockLeaf leaf ? leaf.GetContent() + (leaf.IsReadOnly() ? "!" : "") : "N"));
        // Levels count the enclosing if blocks: "  " and "\n" sit in one, "lin" in two and the
        // rest in none.
        Assert.Equal(new[] { 0, 0, 1, 2, 1, 0, 0 },
            blocks.OfType<MTLCodeBlockLeaf>().Where(leaf => !leaf.IsReadOnly()).Select(leaf => leaf.GetIndentationLevel()));
    }

    [Fact]
    public void AddFileParsesTheFileAndRejectsAMissingOne()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "[% if ($A == b) { %]yes[% } %]");
        using var evaluator = new MTTEvaluatorWrapper();
        evaluator.SetEffectivity("A", "b");
        evaluator.AddFile(path);
        // Deleting the file before evaluating shows its content is kept at AddFile time; the same
        // path then fails as missing.
        File.Delete(path);

        Assert.Equal("yes", Text(evaluator.Evaluate()));
        Assert.Throws<ArgumentException>(() => evaluator.AddFile(path));
    }

    [Theory]
    [InlineData("[% if (a == b) { %]never closed")]
    [InlineData("stray [% } %]")]
    [InlineData("[% if (a == b) { %]x[% } else { %]y[% } else { %]z[% } %]")]
    [InlineData("[% if (a == b) { %")]
    [InlineData("[# never closed")]
    [InlineData("[% while (a == b) { %]x[% } %]")]
    [InlineData("[% if (a = b) { %]x[% } %]")]
    [InlineData("[% if (a == \"b) { %]x[% } %]")]
    public void CodeThatDoesNotParseThrowsAndIsNotKept(string code)
    {
        using var evaluator = new MTTEvaluatorWrapper();
        Assert.Throws<ArgumentException>(() => evaluator.AddString(code));
        // Only the root remains, so rejected code leaves no node behind.
        Assert.Single(Blocks(evaluator.Evaluate()));
    }

    [Fact]
    public void SetEffectivityChoosesTheBranchWhenEvaluating()
    {
        using var evaluator = new MTTEvaluatorWrapper();
        evaluator.AddString("[% if ($A == x) { %]eq[% } %][% if ($A != \"x\") { %]ne[% } %]");
        evaluator.SetEffectivity("A", "x");
        MTLCodeEditorModel first = evaluator.Evaluate();
        // Comparison is case-sensitive, so "X" gives "ne", and quoted "x" equals bare x; the
        // earlier model keeps "eq" after this change.
        evaluator.SetEffectivity("A", "X");

        Assert.Equal("ne", Text(evaluator.Evaluate()));
        Assert.Equal("eq", Text(first));
    }

    [Fact]
    public void FindCorrespondingOutputFollowsTheCoordinates()
    {
        using var evaluator = new MTTEvaluatorWrapper();
        evaluator.AddString("a[% if ($X == 1) { %]one[% } else { %]other $X[% } %]");
        evaluator.SetEffectivity("X", "1");
        MTLCodeEditorModel one = evaluator.Evaluate();
        evaluator.SetEffectivity("X", "2");
        MTLCodeEditorModel two = evaluator.Evaluate();
        MTLCodeBlockLeaf oneLeaf = Blocks(one).OfType<MTLCodeBlockLeaf>().Last();
        MTLCodeBlockLeaf valueLeaf = Blocks(two).OfType<MTLCodeBlockLeaf>().Last();

        // The "one" leaf maps to the leaf at the same place in the other branch, "other ", and the
        // root maps to the root.
        var found = Assert.IsAssignableFrom<MTLCodeBlockLeaf>(evaluator.FindCorrespondingOutput(one, two, oneLeaf));
        Assert.Equal("other ", found.GetContent());
        Assert.Same(two.GetCodeBlock(), evaluator.FindCorrespondingOutput(one, two, one.GetCodeBlock()));
        // The $X value has no counterpart, "one" is not in two, and a model merely wrapping two's
        // root is not taken as two, so each gives null.
        Assert.Null(evaluator.FindCorrespondingOutput(two, one, valueLeaf));
        Assert.Null(evaluator.FindCorrespondingOutput(two, one, oneLeaf));
        Assert.Null(evaluator.FindCorrespondingOutput(new MTLCodeEditorModel(two.GetCodeBlock()), one, valueLeaf));
    }

    [Fact]
    public void WrappersCanBeDisposedTwice()
    {
        var evaluator = new MTTEvaluatorWrapper();
        var scanner = new MTTScannerWrapper();
        var token = new MTTTokenInfoWrapper();
        scanner.SetSource("x", 0);
        // Each wrapper appears twice, so the second Dispose must not throw.
        foreach (IDisposable wrapper in new IDisposable[] { evaluator, scanner, token, evaluator, scanner, token })
        {
            wrapper.Dispose();
        }
    }
}
