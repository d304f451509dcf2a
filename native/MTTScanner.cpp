#include "MTT.h"
#include <cstring>

extern "C" MTTScanner* MTTScanner_New()
{
    return new MTTScanner();
}

extern "C" void MTTScanner_Delete(MTTScanner* scanner)
{
    delete scanner;
}

// Keeps the caller's source, which it neither copies nor frees; an offset outside it leaves no
// token to scan.
extern "C" int MTTScanner_SetSource(MTTScanner* scanner, const char* source, int offset)
{
    scanner->source = source;
    scanner->length = int(std::strlen(source));
    bool inside = offset >= 0 && offset <= scanner->length;
    scanner->position = inside ? offset : scanner->length;
    return inside ? 0 : -1;
}

extern "C" int MTTScanner_ScanTokenAndProvideInfoAboutIt(MTTScanner* scanner, MTTTokenInfo* info, int state)
{
    if (!MTTLex(scanner->source, scanner->length, scanner->position, state, info))
    {
        return -1;
    }
    scanner->position = info->end + 1;
    return 1;
}
