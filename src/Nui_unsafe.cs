/*
 * Declares fixed-size opaque value types whose bytes are reserved by the StructLayout Size value
 * while their contents stay hidden from managed code, so they can only be embedded by value or
 * handled through pointers. Each struct has one private field that no member reads. Of these
 * types, LLMClass uses only LLMObject, as a pointer passed to LLMAPI calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;


/// <summary>
/// Opaque native C++ types: only the declared size matters, so the runtime reserves that many
/// bytes, while the single field only sets alignment. Changing a Size breaks layout agreement with
/// native code, for example LLMObject must stay 2160 bytes because LLMClass holds an LLMObject
/// pointer that native code allocates.
/// </summary>
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=2160)]
unsafe struct LLMObject
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct co
{
    private long data;
}


/// <summary>
/// The int field gives cp four-byte alignment, unlike the long-based structs beside it, which align
/// on eight bytes.
/// </summary>
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=16)]
unsafe struct cp
{
    private int data;
}
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=32)]
unsafe struct cy
{
    private long data;

    /// <summary>
    /// Union has explicit layout with its long at offset 0. A nested type declaration adds no bytes
    /// to cy because cy declares no field of this type, so cy stays at 32 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=16), NativeCppClass, UnsafeValueType, CLSCompliant(false)]
    public struct Union
    {
        [FieldOffset(0)]
        private long data;
    }
}


[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=12)]
unsafe struct c9
{
    private int data;
}
/// <summary>
/// Same declared size as c0, but the long field makes c5's alignment eight bytes instead of four,
/// so the two layouts are not interchangeable.
/// </summary>
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=36)]
unsafe struct c5
{
    private long data;
}
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=36)]
unsafe struct c0
{
    private int data;
}


/// <summary>
/// Structs without UnsafeValueType, such as cq, carry only NativeCppClass and a size.
/// </summary>
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24)]
unsafe struct cq
{
    private long data;
}
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=32)]
unsafe struct cw
{
    private long data;
}
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=32)]
unsafe struct cx
{
    private long data;
}
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=32)]
unsafe struct cr
{
    private long data;
}


[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=24)]
unsafe struct c6
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=36)]
unsafe struct c3
{
    private int data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct c8
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=20)]
unsafe struct c4
{
    private int data;
}


[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=12)]
unsafe struct dc
{
    private int data;
}


[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct dn
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct dm
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct dt
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct @do
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct dr
{
    private long data;
}


[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct db
{
    private long data;
}


/// <summary>
/// At 152 bytes, df is the largest of these types after LLMObject.
/// </summary>
[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=152)]
unsafe struct df
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
unsafe struct de
{
    private long data;
}


[NativeCppClass, UnsafeValueType, StructLayout(LayoutKind.Sequential, Size=16)]
unsafe struct dp
{
    private int data;
}


[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=16)]
unsafe struct dv
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct ct
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=8)]
unsafe struct cs
{
    private long data;
}
[NativeCppClass, StructLayout(LayoutKind.Sequential, Size=128)]
unsafe struct cu
{
    private long data;
}
