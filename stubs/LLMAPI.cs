// Stand-in for the native licence client, the C++ half of this library that allocates and owns
// the opaque LLMObject; that library is not part of this repository. Only the two calls that
// LLMClass.Cleanup makes are here, and nothing in this code creates an LLMObject.
using System;
using System.Runtime.InteropServices;

internal static unsafe class LLMAPI
{
    /// <summary>
    /// Ends the native object; the stand-in clears its bytes.
    /// </summary>
    internal static void DestroyLLMObject(LLMObject* native)
    {
        new Span<byte>(native, sizeof(LLMObject)).Clear();
    }

    /// <summary>
    /// Releases memory that was allocated with Marshal.AllocHGlobal.
    /// </summary>
    internal static void FreeMem(void* memory)
    {
        Marshal.FreeHGlobal((IntPtr)memory);
    }
}
