// Native types of the module, as opaque value types the size of their Visual C++ 2010 x64 layout.
using System.Runtime.InteropServices;

namespace std
{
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
    internal struct di { }
}

// std::wstring: +8 inline buffer of 8 chars or the heap pointer, +24 size, +32 capacity
[StructLayout(LayoutKind.Sequential, Size = 40)]
internal struct NativeBlock40 { }

// map<long, wstring>: one tree seen through its bases (+8 _Myhead, +16 size)
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct ba { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bg { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bn { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bv { }

// map<long, STRUCT__IFC__ITEM*>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bb { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bh { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bp { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bz { }

// set<STRUCT__IFC__ITEM*>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bc { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bi { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct br { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct cb { }

// set<long>
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bd { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bj { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bt { }
[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct cd { }

// tree iterators: the node pointer
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct bu { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct ar { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct cm { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct bx { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct at { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct cn { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct au { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct co { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct av { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct cp { }

// pair<long, wstring> and pair<const long, wstring>: key +0, wstring +8
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct be { }
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct bf { }
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct cg { }
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct cw { }

// pair<long, STRUCT__IFC__ITEM*> and pair<const long, STRUCT__IFC__ITEM*>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct cr { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct cv { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct ci { }

// pair<iterator, bool> of map 1 and map 2: iterator +0, bool +8
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct cq { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct ct { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct cs { }
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct cu { }

// less<> comparators and the traits that hold them
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct aw { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct ax { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct ch { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct cj { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct ck { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct cl { }

// allocators of chars, of map 1, 2, set 3, 4 values
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct NativeRecordA { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct NativeRecordB { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct NativeRecordC { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct NativeRecordD { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct NativeRecordE { }
[StructLayout(LayoutKind.Sequential, Size = 1)]
internal struct bl { }

// wstring iterator and const iterator: the char pointer
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct an { }
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct cf { }

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct bw
{
    // +0 left, +8 parent, +16 right, +24 value, then colour and isnil
    [StructLayout(LayoutKind.Sequential, Size = 80)]
    internal struct _Node { }
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct ca
{
    // +0 left, +8 parent, +16 right, +24 value, then colour and isnil
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    internal struct _Node { }
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct cc
{
    // +0 left, +8 parent, +16 right, +24 value, then colour and isnil
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct _Node { }
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
internal struct ce
{
    // +0 left, +8 parent, +16 right, +24 value, then colour and isnil
    [StructLayout(LayoutKind.Sequential, Size = 40)]
    internal struct _Node { }
}

// gcroot<String^> of the module loader: a GCHandle as a pointer
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct NativeHandle { }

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
