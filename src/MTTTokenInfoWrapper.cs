/*
 * Owns a native token-info block and exposes its fields to managed callers as properties that read
 * and write the block at fixed byte offsets. The scanner wrapper gets the raw pointer through
 * GetTokenInfo and passes it to the native scan call, after which MTTTokenType, Begin, End and
 * State read what is in the block. Dispose, whether explicit or through the Dispose(false) path,
 * releases the block with Module1.delete and nulls the pointer, so the wrapper must outlive any
 * native use of that pointer.
 */
using System;

/// <summary>
/// An token info wrapper exposed to CLR
/// </summary>
public unsafe class MTTTokenInfoWrapper : IDisposable
{
    /// <summary>
    /// Constructor, allocates a zeroed native token info
    /// </summary>
    public MTTTokenInfoWrapper()
    {
        // The size is taken from the native struct, so the buffer has the layout that the
        // offset-based properties below expect; this wrapper owns the block until
        // DisposeNativeUnmanaged releases it.
        _tokenInfo = (MTTTokenInfo*)Module1.@new((uint)sizeof(MTTTokenInfo));
    }

    /// <summary>
    /// Destructor.  Called by the ~MTTTokenInfoWrapper that
    /// the compiler creates.
    /// </summary>
    /// <param name="isDisposing">if called by Dispose()</param>
    protected virtual void Dispose(bool isDisposing)
    {
        // Both branches end in the same native release, because DisposeUnmanaged only forwards to
        // DisposeNativeUnmanaged.
        if (isDisposing)
        {
            DisposeUnmanaged();
        }
        else
        {
            DisposeNativeUnmanaged();
        }
    }

    /// <summary>
    /// The main entry-point for clean up.
    /// </summary>
    public void Dispose()
    {
        // Dispose both managed and unmanaged resources
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeUnmanaged()
    {
        DisposeNativeUnmanaged();
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeNativeUnmanaged()
    {
        // The null check and the reset below make a repeated Dispose a no-op, so calling it twice
        // does not free the block twice.
        if (_tokenInfo != null)
        {
            Module1.delete(_tokenInfo);
        }
        _tokenInfo = null;
    }

    /// <summary>
    /// The MTTTokenType
    /// </summary>
    public MTTTokenTypeWrap MTTTokenType
    {
        get
        {
            MTTTokenTypeWrap type;
            // The type is the field at offset 0 of the native block. It is mapped case by case
            // rather than by a numeric cast, so the wrapper enum's values (0 to 13) need not match
            // the native ones. Any native value outside the thirteen listed cases becomes
            // MTTUnknownW instead of throwing.
            switch(*(global::MTTTokenType*)_tokenInfo)
            {
                case global::MTTTokenType.MTTStatement:
                    type = MTTTokenTypeWrap.MTTStatementW;
                    break;
                case global::MTTTokenType.MTTExpression:
                    type = MTTTokenTypeWrap.MTTExpressionW;
                    break;
                case global::MTTTokenType.MTTVariable:
                    type = MTTTokenTypeWrap.MTTVariableW;
                    break;
                case global::MTTTokenType.MTTText:
                    type = MTTTokenTypeWrap.MTTTextW;
                    break;
                case global::MTTTokenType.MTTComment:
                    type = MTTTokenTypeWrap.MTTCommentW;
                    break;
                case global::MTTTokenType.MTTWord:
                    type = MTTTokenTypeWrap.MTTWordW;
                    break;
                case global::MTTTokenType.MTTSymbol:
                    type = MTTTokenTypeWrap.MTTSymbolW;
                    break;
                case global::MTTTokenType.MTTLBrace:
                    type = MTTTokenTypeWrap.MTTLBraceW;
                    break;
                case global::MTTTokenType.MTTRBrace:
                    type = MTTTokenTypeWrap.MTTRBraceW;
                    break;
                case global::MTTTokenType.MTTLParen:
                    type = MTTTokenTypeWrap.MTTLParenW;
                    break;
                case global::MTTTokenType.MTTRParen:
                    type = MTTTokenTypeWrap.MTTRParenW;
                    break;
                case global::MTTTokenType.MTTStartStatement:
                    type = MTTTokenTypeWrap.MTTStartStatementW;
                    break;
                case global::MTTTokenType.MTTEndStatement:
                    type = MTTTokenTypeWrap.MTTEndStatementW;
                    break;
                default:
                    type = MTTTokenTypeWrap.MTTUnknownW;
                    break;
            }
            return type;
        }
        set
        {
            // The setter mirrors the getter. MTTUnknownW, or an undefined value such as
            // (MTTTokenTypeWrap)99, falls to the default case and writes the native MTTUnknown.
            switch (value)
            {
                case MTTTokenTypeWrap.MTTStatementW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTStatement;
                    break;
                case MTTTokenTypeWrap.MTTExpressionW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTExpression;
                    break;
                case MTTTokenTypeWrap.MTTVariableW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTVariable;
                    break;
                case MTTTokenTypeWrap.MTTTextW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTText;
                    break;
                case MTTTokenTypeWrap.MTTCommentW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTComment;
                    break;
                case MTTTokenTypeWrap.MTTWordW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTWord;
                    break;
                case MTTTokenTypeWrap.MTTSymbolW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTSymbol;
                    break;
                case MTTTokenTypeWrap.MTTLBraceW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTLBrace;
                    break;
                case MTTTokenTypeWrap.MTTRBraceW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTRBrace;
                    break;
                case MTTTokenTypeWrap.MTTLParenW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTLParen;
                    break;
                case MTTTokenTypeWrap.MTTRParenW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTRParen;
                    break;
                case MTTTokenTypeWrap.MTTStartStatementW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTStartStatement;
                    break;
                case MTTTokenTypeWrap.MTTEndStatementW:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTEndStatement;
                    break;
                default:
                    *(global::MTTTokenType*)_tokenInfo = global::MTTTokenType.MTTUnknown;
                    break;
            }
        }
    }

    /// <summary>
    /// The beginning
    /// </summary>
    public int Begin
    {
        get
        {
            // Begin is the int four bytes into the block, directly after the type field. End
            // follows at offset 8 and State at offset 12, so these offsets must stay in step with
            // the native MTTTokenInfo layout.
            return *(int*)((byte*)_tokenInfo + 4);
        }
        set
        {
            *(int*)((byte*)_tokenInfo + 4) = value;
        }
    }

    /// <summary>
    /// The end
    /// </summary>
    public int End
    {
        get
        {
            return *(int*)((byte*)_tokenInfo + 8);
        }
        set
        {
            *(int*)((byte*)_tokenInfo + 8) = value;
        }
    }

    /// <summary>
    /// The state
    /// </summary>
    public int State
    {
        get
        {
            // State is read from the same block the native scan call receives, so its value after
            // a scan is whatever that call left at offset 12.
            return *(int*)((byte*)_tokenInfo + 12);
        }
        set
        {
            *(int*)((byte*)_tokenInfo + 12) = value;
        }
    }

    /// <summary>
    /// Get the token information
    /// </summary>
    /// <returns>the tokenInformation</returns>
    public MTTTokenInfo* GetTokenInfo()
    {
        // The raw pointer is handed out without transferring ownership. Callers must not free it
        // or keep it past Dispose, which deletes the block and nulls this field.
        return _tokenInfo;
    }

    /// <summary>
    /// The owned native block; it is null only after disposal.
    /// </summary>
    private MTTTokenInfo* _tokenInfo;
}
