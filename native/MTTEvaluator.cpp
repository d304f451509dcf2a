#include "MTT.h"
#include <cstring>
#include <fstream>
#include <sstream>

namespace
{
// Reads one template from the lexer's tokens.
struct Parser
{
    const char* s;
    int length;
    int position = 0;
    int state = 0;
    int ifCount = 0;
    MTTTokenInfo token = {};

    bool Next()
    {
        if (!MTTLex(s, length, position, state, &token))
        {
            return false;
        }
        position = token.end + 1;
        state = token.state;
        return true;
    }

    std::string Text() const
    {
        return std::string(s + token.begin, token.end - token.begin + 1);
    }

    bool Expect(MTTTokenType type)
    {
        return Next() && token.type == type;
    }

    bool Operand(MTTOperand& operand)
    {
        if (!Next())
        {
            return false;
        }
        operand.variable = token.type == MTTVariable;
        operand.text = Text();
        if (token.type == MTTVariable || token.type == MTTExpression)
        {
            operand.text = operand.text.substr(1, token.type == MTTVariable ? std::string::npos : operand.text.size() - 2);
        }
        return token.type == MTTWord || token.type == MTTVariable ||
               (token.type == MTTExpression && token.end > token.begin && s[token.end] == '"');
    }

    // Reads items up to the source's end (0), a "}" statement (1) or a "} else {" statement (2);
    // -1 when the code does not parse.
    int Items(std::vector<MTTItem>& items)
    {
        while (Next())
        {
            if (token.type == MTTText)
            {
                items.push_back({ MTTItem::Text, Text() });
            }
            else if (token.type == MTTVariable)
            {
                items.push_back({ MTTItem::Variable, "", { true, Text().substr(1) } });
            }
            else if (token.type == MTTComment)
            {
                if (state == 2)
                {
                    return -1;
                }
            }
            else if (!Next()) // a statement, after its "[%"
            {
                return -1;
            }
            else if (token.type == MTTRBrace)
            {
                if (Expect(MTTEndStatement))
                {
                    return 1;
                }
                return Text() == "else" && Expect(MTTLBrace) && Expect(MTTEndStatement) ? 2 : -1;
            }
            else
            {
                MTTItem item = { MTTItem::If };
                if (Text() != "if" || !Expect(MTTLParen) || !Operand(item.left) || !Expect(MTTSymbol))
                {
                    return -1;
                }
                item.equal = s[token.begin] == '=';
                if (!Operand(item.right) || !Expect(MTTRParen) || !Expect(MTTLBrace) || !Expect(MTTEndStatement))
                {
                    return -1;
                }
                ifCount++;
                int end = Items(item.branches[0]);
                if (end == 2)
                {
                    end = Items(item.branches[1]);
                }
                if (end != 1)
                {
                    return -1;
                }
                items.push_back(std::move(item));
            }
        }
        return 0;
    }
};

std::string Value(const MTTEvaluator* evaluator, const MTTOperand& operand)
{
    if (!operand.variable)
    {
        return operand.text;
    }
    auto found = evaluator->effectivities.find(operand.text);
    return found == evaluator->effectivities.end() ? std::string() : found->second;
}

MTTEvaluationOutput* NewOutput(MTTEvaluator* evaluator, MTTEvaluationOutput* parent)
{
    evaluator->outputs.emplace_back();
    MTTEvaluationOutput* output = &evaluator->outputs.back();
    output->parent = parent;
    if (parent != nullptr)
    {
        output->index = int(parent->children.size());
        parent->children.push_back(output);
    }
    return output;
}

void Emit(MTTEvaluator* evaluator, const std::vector<MTTItem>& items, MTTEvaluationOutput* parent, int level)
{
    for (const MTTItem& item : items)
    {
        MTTEvaluationOutput* output = NewOutput(evaluator, parent);
        if (item.kind == MTTItem::If)
        {
            bool equal = Value(evaluator, item.left) == Value(evaluator, item.right);
            Emit(evaluator, item.branches[equal == item.equal ? 0 : 1], output, level + 1);
        }
        else
        {
            output->leaf = true;
            output->readOnly = item.kind == MTTItem::Variable;
            output->content = output->readOnly ? Value(evaluator, item.left) : item.text;
            output->indentationLevel = level;
        }
    }
}
}

extern "C" MTTEvaluator* MTTEvaluator_New()
{
    return new MTTEvaluator();
}

extern "C" void MTTEvaluator_Delete(MTTEvaluator* evaluator)
{
    delete evaluator;
}

extern "C" int MTTEvaluator_AddString(MTTEvaluator* evaluator, const char* code)
{
    Parser parser = { code, int(std::strlen(code)) };
    std::vector<MTTItem> items;
    if (parser.Items(items) != 0)
    {
        return -1;
    }
    evaluator->templates.push_back(std::move(items));
    return parser.ifCount;
}

extern "C" int MTTEvaluator_AddFile(MTTEvaluator* evaluator, const char* path)
{
    std::ifstream file(path, std::ios::binary);
    std::stringstream code;
    if (!file || !(code << file.rdbuf()))
    {
        return -1;
    }
    return MTTEvaluator_AddString(evaluator, code.str().c_str());
}

extern "C" void MTTEvaluator_SetEffectivity(MTTEvaluator* evaluator, const char* name, const char* value)
{
    evaluator->effectivities[name] = value;
}

extern "C" MTTEvaluationOutput* MTTEvaluator_Evaluate(MTTEvaluator* evaluator)
{
    MTTEvaluationOutput* root = NewOutput(evaluator, nullptr);
    for (const std::vector<MTTItem>& items : evaluator->templates)
    {
        Emit(evaluator, items, NewOutput(evaluator, root), 0);
    }
    return root;
}

// The child indices from reference to input, followed from destination.
extern "C" MTTEvaluationOutput* MTTEvaluator_FindCorrespondingOutput(MTTEvaluator*, MTTEvaluationOutput* reference,
    MTTEvaluationOutput* destination, MTTEvaluationOutput* input)
{
    std::vector<int> coordinates;
    for (; input != reference; input = input->parent)
    {
        if (input == nullptr)
        {
            return nullptr;
        }
        coordinates.push_back(input->index);
    }
    for (auto index = coordinates.rbegin(); index != coordinates.rend(); ++index)
    {
        if (*index >= int(destination->children.size()))
        {
            return nullptr;
        }
        destination = destination->children[*index];
    }
    return destination;
}

extern "C" int MTTEvaluationOutput_GetChildCount(MTTEvaluationOutput* output)
{
    return int(output->children.size());
}

extern "C" MTTEvaluationOutput* MTTEvaluationOutput_GetChild(MTTEvaluationOutput* output, int index)
{
    return output->children[index];
}

extern "C" const char* MTTEvaluationOutput_GetContent(MTTEvaluationOutput* output)
{
    return output->leaf ? output->content.c_str() : nullptr;
}

extern "C" int MTTEvaluationOutput_GetIndentationLevel(MTTEvaluationOutput* output)
{
    return output->indentationLevel;
}

extern "C" bool MTTEvaluationOutput_IsReadOnly(MTTEvaluationOutput* output)
{
    return output->readOnly;
}
