/*
 * Sets each NAME=VALUE argument as an effectivity, parses the template file, prints the evaluated
 * leaf text, and then prints each file line with its scanned tokens. A parse failure prints the
 * exception message and exits with 1.
 */
using System;
using System.IO;
using com.tellenix_systemes.alsavel.codegen.Infra.CodeEditorModel;

// Usage: TEMPLATE_FILE [NAME=VALUE ...]. Prints the evaluated text, then each line with its tokens.
using var evaluator = new MTTEvaluatorWrapper();
foreach (string setting in args[1..])
{
    // The limit of 2 keeps any later '=' in the value, so "A=b=c" sets A to "b=c".
    string[] nameAndValue = setting.Split('=', 2);
    evaluator.SetEffectivity(nameAndValue[0], nameAndValue[1]);
}
try
{
    evaluator.AddFile(args[0]);
}
catch (ArgumentException e)
{
    Console.WriteLine(e.Message);
    return 1;
}
evaluator.Evaluate().GetCodeBlock().Accept(new TextPrinter());

using var scanner = new MTTScannerWrapper();
using var token = new MTTTokenInfoWrapper();
// This is carried across lines so that a comment or statement left open continues on the next
// line.
int state = 0;
foreach (string line in File.ReadAllLines(args[0]))
{
    Console.WriteLine(line);
    scanner.SetSource(line, 0);
    while (scanner.ScanTokenAndProvideInfoAboutIt(token, state))
    {
        state = token.State;
        Console.Write($"  {token.MTTTokenType} {token.Begin}-{token.End}");
    }
    Console.WriteLine();
}
return 0;

// Prints the content of the leaves, in order.
class TextPrinter : MTLICodeBlockVisitor
{
    public void Visit(MTLCodeBlockLeaf iCodeBlock) => Console.Write(iCodeBlock.GetContent());

    public void Visit(MTLCodeBlockNode iCodeBlock)
    {
    }
}
