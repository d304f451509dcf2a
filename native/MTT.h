// MTT: the native template engine behind the managed wrappers of src/.
#pragma once
#include <deque>
#include <map>
#include <string>
#include <vector>

/// The kinds of token; the managed MTTTokenType has the same names and values.
enum MTTTokenType : int
{
    MTTStatement, MTTExpression, MTTVariable, MTTText, MTTComment, MTTWord, MTTSymbol,
    MTTLBrace, MTTRBrace, MTTLParen, MTTRParen, MTTStartStatement, MTTEndStatement, MTTUnknown
};

/// A token: its type, its first and last character in the source, and the state after it
/// (0 in text, 1 in a statement, 2 in a comment).
struct MTTTokenInfo
{
    MTTTokenType type;
    int begin;
    int end;
    int state;
};

/// Reads the token that starts at or after position in the given state; false when none is left.
/// The one lexer of the engine: the evaluator's parser and the scanner both read through it.
bool MTTLex(const char* source, int length, int position, int state, MTTTokenInfo* token);

/// An operand of a condition: a variable's name, or a word's or a string's text.
struct MTTOperand
{
    bool variable;
    std::string text;
};

/// A parsed part of a template: a text run, a $NAME (in left) or an if with its two branches.
struct MTTItem
{
    enum Kind { Text, Variable, If } kind;
    std::string text;
    MTTOperand left;
    MTTOperand right;
    bool equal;
    std::vector<MTTItem> branches[2];
};

/// A node (with children) or a leaf (with content) of an evaluation.
struct MTTEvaluationOutput
{
    MTTEvaluationOutput* parent;
    int index;
    bool leaf;
    bool readOnly;
    int indentationLevel;
    std::string content;
    std::vector<MTTEvaluationOutput*> children;
};

/// The templates, the effectivities, and every output made, alive until the evaluator is deleted.
struct MTTEvaluator
{
    std::vector<std::vector<MTTItem>> templates;
    std::map<std::string, std::string> effectivities;
    std::deque<MTTEvaluationOutput> outputs;
};

/// A source that the caller owns, and where the next token starts.
struct MTTScanner
{
    const char* source;
    int length;
    int position;
};

struct NativeCell
{
    int value;
};

struct NativeHandle
{
    int value;
};
