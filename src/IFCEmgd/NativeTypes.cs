// Native types of the module, as opaque value types the size of their Visual C++ 2010 x64 layout.
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// An empty C++ class still takes one byte, hence Size 1 here and on the comparators, traits
    /// and allocators.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Container_base0 { }
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    internal struct _Iterator_base0 { }
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct exception { }
}

namespace msclr.interop.details
{
    // char_buffer<char>: one pointer
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct char_buffer { }
}

// std::wstring: +8 inline buffer of 8 chars or the heap pointer, +24 size, +32 capacity
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct wstring { }

// map<long, wstring>: one tree seen through its bases (+8 _Myhead, +16 size)
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct Map1 { }
/// <summary>
/// The tree, its value base and its allocator are one object seen three ways, so each view is 24
/// bytes, with the head at +8 and the size at +16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct Tree1 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TreeVal1 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NodeAllocator1 { }

// map<long, STRUCT__IFC__ITEM*>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct Map2 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct Tree2 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TreeVal2 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NodeAllocator2 { }

// set<STRUCT__IFC__ITEM*>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct Set3 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct Tree3 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TreeVal3 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NodeAllocator3 { }

// set<long>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct Set4 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct Tree4 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TreeVal4 { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct NodeAllocator4 { }

// tree iterators: the node pointer
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Iterator1 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ConstIterator1 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct RawIterator1 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Iterator2 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ConstIterator2 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct RawIterator2 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Iterator3 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct RawIterator3 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct Iterator4 { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct RawIterator4 { }

// pair<long, wstring> and pair<const long, wstring>: key +0, wstring +8
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct Pair1 { }
/// <summary>
/// An 8-byte key plus a 40-byte wstring gives 48.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct PairBase1 { }
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct NodeValue1 { }
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct NodeValueBase1 { }

// pair<long, STRUCT__IFC__ITEM*> and pair<const long, STRUCT__IFC__ITEM*>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct Pair2 { }
/// <summary>
/// A key and a pointer, 8 bytes each.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct PairBase2 { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct NodeValue2 { }

// pair<iterator, bool> of Map1 and Map2: iterator +0, bool +8
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct InsertResult1 { }
/// <summary>
/// The bool after the 8-byte iterator is padded to 16.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct InsertResultBase1 { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct InsertResult2 { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct InsertResultBase2 { }

// less<> comparators and the traits that hold them
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct LessLong { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct LessItem { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct Traits1 { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct Traits2 { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct Traits3 { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct Traits4 { }

// allocators of chars and of Map1, Map2, Set3 and Set4 values, then the one DestroyAllocator takes
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct CharAllocator { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct ValueAllocator1 { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct ValueAllocator2 { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct ValueAllocator3 { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct ValueAllocator4 { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct Allocator { }

// wstring iterator and const iterator: the char pointer
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct StringIterator { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ConstStringIterator { }

/// <summary>
/// These sizes must match the native nodes, since sizeof drives NewNodes1 and the accessors add
/// fixed offsets. The node holds 24 bytes of links, a 48-byte value and two flag bytes, which makes
/// 74, padded to 80.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TreeNod1
{
    // +0 left, +8 parent, +16 right, +24 value, then colour and isnil
    [StructLayout(LayoutKind.Sequential, Size = 80)]
    internal struct _Node { }
}

/// <summary>
/// 24 + 16 + 2 = 42, padded to 48.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TreeNod2
{
    // +0 left, +8 parent, +16 right, +24 value, then colour and isnil
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    internal struct _Node { }
}

/// <summary>
/// 24 + 8 + 2 = 34, padded to 40.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TreeNod3
{
    // +0 left, +8 parent, +16 right, +24 value, then colour and isnil
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct _Node { }
}

/// <summary>
/// A long value gives the same 40 bytes as the pointer set.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct TreeNod4
{
    // +0 left, +8 parent, +16 right, +24 value, then colour and isnil
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct _Node { }
}

// gcroot<String^> of the module loader: a GCHandle as a pointer
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct gcroot { }

// C++/CLI module loader state: a NativeHandle at +0
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct LanguageSupport { }

[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct _iobuf { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _s__ThrowInfo { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct _EXCEPTION_POINTERS { }

internal struct STRUCT__COLOR { }

// The module's IFC item tree node, as far as RemoveNestedIfcItem walks it
internal unsafe struct STRUCT__IFC__ITEM
{
    public STRUCT__IFC__ITEM* child;
    public STRUCT__IFC__ITEM* next;
}

internal class Progress
{
    internal enum State { Unknown }
}

internal enum __enative_startup_state { __uninitialized }

internal class ThisModule { }
