#include "MTT.h"

extern "C" void CopyNativeCell(NativeCell* target, const NativeCell* source)
{
    *target = *source;
}

extern "C" void ReleaseNativeCell(NativeCell* cell)
{
    cell->value = 0;
}

extern "C" void CopyNativeHandle(NativeHandle* target, const NativeHandle* source)
{
    *target = *source;
}

extern "C" void DestroyNativeHandle(NativeHandle* handle)
{
    handle->value = 0;
}
