using System;

using System.Runtime.InteropServices;

/// <summary>
/// An scanner wrapper exposed to CLR
/// </summary>
public unsafe partial class MTTScannerWrapper : IDisposable
{
    /// <summary>
    /// Constructor, creates the native scanner
    /// </summary>
    public MTTScannerWrapper()
    {
        _scanner = Module1.MTTScanner_New();
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeNativeUnmanaged()
    {
        // The scanner is deleted before the source that it reads.
        if (_scanner != null)
        {
            Module1.MTTScanner_Delete(_scanner);
        }
        _scanner = null;
        if (IntPtr.Zero != _source)
        {
            Marshal.FreeHGlobal(_source);
        }
        _source = IntPtr.Zero;
    }

    /// <summary>
    /// A helper method for clean up.
    /// </summary>
    private void DisposeUnmanaged()
    {
        DisposeNativeUnmanaged();
    }

    /// <summary>
    /// Add a source, the offset is the offset already
    /// scanned
    /// </summary>
    /// <param name="source">The source to parse</param>
    /// <param name="offset">the offset already scanned</param>
    /// <returns>If it went well</returns>
    public bool SetSource(string source, int offset)
    {
        // The previous source buffer is freed first because only one source is kept per scanner.
        if (IntPtr.Zero != _source)
        {
            Marshal.FreeHGlobal(_source);
        }

        // The text is copied as ANSI, so characters outside the current code page can change.
        _source = Marshal.StringToHGlobalAnsi(source);

        // A missing scanner or a negative native result both give false; the new buffer is still
        // kept.
        //scanner does not take the ownership of the strings !!
        return _scanner != null && Module1.MTTScanner_SetSource( _scanner, (sbyte*)_source.ToPointer(), offset) >= 0;
    }

    /// <summary>
    /// Get the scanner results and get the corresponding wrapper object information
    /// </summary>
    /// <param name="tokenInfo">the token information wrapper to put the information to</param>
    /// <param name="state">the state</param>
    /// <returns>If it went well</returns>
    public bool ScanTokenAndProvideInfoAboutIt(MTTTokenInfoWrapper tokenInfo, int state)
    {
        // The token wrapper must not be disposed yet, or the scanner writes through a freed
        // pointer.
        MTTTokenInfo* tokenI = tokenInfo.GetTokenInfo();

        // Results go straight into the wrapper's native struct, read back through Begin, End,
        // State and the type.
        return _scanner != null && Module1.MTTScanner_ScanTokenAndProvideInfoAboutIt(_scanner, tokenI, state) >= 0;
    }

    /// <summary>
    /// Destructor.  Called by the ~MTTScannerWrapper that
    /// the compiler creates.
    /// </summary>
    /// <param name="isDisposing">if called by Dispose()</param>
    protected virtual void Dispose(bool isDisposing)
    {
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

    private MTTScanner* _scanner;
    private IntPtr _source;
}
