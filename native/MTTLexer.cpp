#include "MTT.h"
#include <cctype>
#include <cstring>

static bool IsNameStart(char c)
{
    return std::isalpha((unsigned char)c) || c == '_';
}

static bool IsNameChar(char c)
{
    return std::isalnum((unsigned char)c) || c == '_';
}

// The last index of the run of name characters that starts at position.
static int NameEnd(const char* s, int length, int position)
{
    while (position + 1 < length && IsNameChar(s[position + 1]))
    {
        position++;
    }
    return position;
}

static bool IsVariable(const char* s, int length, int position)
{
    return s[position] == '$' && position + 1 < length && IsNameStart(s[position + 1]);
}

static bool StartsWith(const char* s, int length, int position, const char* pair)
{
    return position + 1 < length && s[position] == pair[0] && s[position + 1] == pair[1];
}

// A comment through the first "#]" from position on, or to the source's end (state 2).
static void Comment(const char* s, int length, int position, MTTTokenInfo* token)
{
    token->type = MTTComment;
    for (; position + 1 < length; position++)
    {
        if (StartsWith(s, length, position, "#]"))
        {
            token->end = position + 1;
            token->state = 0;
            return;
        }
    }
    token->end = length - 1;
    token->state = 2;
}

bool MTTLex(const char* s, int length, int position, int state, MTTTokenInfo* token)
{
    while (state == 1 && position < length && std::isspace((unsigned char)s[position]))
    {
        position++;
    }
    if (position >= length)
    {
        return false;
    }
    token->begin = token->end = position;
    token->state = state;
    if (state == 2)
    {
        Comment(s, length, position, token);
    }
    else if (state != 1)
    {
        token->state = 0;
        if (StartsWith(s, length, position, "[%"))
        {
            token->type = MTTStartStatement;
            token->end = position + 1;
            token->state = 1;
        }
        else if (StartsWith(s, length, position, "[#"))
        {
            Comment(s, length, position + 2, token);
        }
        else if (IsVariable(s, length, position))
        {
            token->type = MTTVariable;
            token->end = NameEnd(s, length, position + 1);
        }
        else
        {
            token->type = MTTText;
            for (int next = position + 1; next < length && !StartsWith(s, length, next, "[%") &&
                 !StartsWith(s, length, next, "[#") && !IsVariable(s, length, next); next++)
            {
                token->end = next;
            }
        }
    }
    else if (StartsWith(s, length, position, "%]"))
    {
        token->type = MTTEndStatement;
        token->end = position + 1;
        token->state = 0;
    }
    else if (IsNameChar(s[position]))
    {
        token->end = NameEnd(s, length, position);
        std::string word(s + position, token->end - position + 1);
        token->type = word == "if" || word == "else" ? MTTStatement : MTTWord;
    }
    else if (IsVariable(s, length, position))
    {
        token->type = MTTVariable;
        token->end = NameEnd(s, length, position + 1);
    }
    else if (s[position] == '"')
    {
        token->type = MTTExpression;
        const char* quote = static_cast<const char*>(std::memchr(s + position + 1, '"', length - position - 1));
        token->end = quote ? int(quote - s) : length - 1;
    }
    else if (StartsWith(s, length, position, "==") || StartsWith(s, length, position, "!="))
    {
        token->type = MTTSymbol;
        token->end = position + 1;
    }
    else
    {
        static const char singles[] = "(){}";
        static const MTTTokenType types[] = { MTTLParen, MTTRParen, MTTLBrace, MTTRBrace };
        const char* single = std::strchr(singles, s[position]);
        token->type = single && *single ? types[single - singles] : MTTUnknown;
    }
    return true;
}
