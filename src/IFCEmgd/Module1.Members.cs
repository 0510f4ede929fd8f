using System;
using System.Runtime.InteropServices;

// The members of Module1 that the decompiled file calls but does not hold: the module's IFC state,
// the STL internals of its trees and strings (Visual C++ 2010 x64 layouts) and the C++/CLI start-up.
internal partial class Module1
{
    internal static long globalIfcModel;

    internal unsafe static STRUCT__IFC__ITEM* baseIfcItem;

    internal unsafe static void RemoveNestedIfcItem(STRUCT__IFC__ITEM* ifcItem)
    {
        while (ifcItem != null)
        {
            if (ifcItem->child != null)
            {
                RemoveNestedIfcItem(ifcItem->child);
            }
            STRUCT__IFC__ITEM* next = ifcItem->next;
            delete(ifcItem);
            ifcItem = next;
        }
    }

    // Tree nodes: +0 left, +8 parent, +16 right, +24 value, then colour and isnil.
    internal unsafe static bw._Node** sh(bg* p1)
    {
        return LeftOf1((bw._Node*)*(long*)((byte*)p1 + 8));
    }

    internal unsafe static ca._Node** sq(bh* p1)
    {
        return LeftOf2((ca._Node*)*(long*)((byte*)p1 + 8));
    }

    internal unsafe static cc._Node** tc(bi* p1)
    {
        return LeftOf3((cc._Node*)*(long*)((byte*)p1 + 8));
    }

    internal unsafe static ce._Node** tl(bj* p1)
    {
        return LeftOf4((ce._Node*)*(long*)((byte*)p1 + 8));
    }

    internal unsafe static bw._Node** sl(bw._Node* _Pnode)
    {
        return (bw._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static bw._Node** sm(bw._Node* _Pnode)
    {
        return (bw._Node**)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* sj(bw._Node* _Pnode)
    {
        return (sbyte*)_Pnode + 73;
    }

    internal unsafe static cg* ut(bw._Node* _Pnode)
    {
        return (cg*)((byte*)_Pnode + 24);
    }

    internal unsafe static ca._Node** su(ca._Node* _Pnode)
    {
        return (ca._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static ca._Node** sv(ca._Node* _Pnode)
    {
        return (ca._Node**)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* ss(ca._Node* _Pnode)
    {
        return (sbyte*)_Pnode + 41;
    }

    internal unsafe static ci* vc(ca._Node* _Pnode)
    {
        return (ci*)((byte*)_Pnode + 24);
    }

    internal unsafe static cc._Node** tg(cc._Node* _Pnode)
    {
        return (cc._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static cc._Node** th(cc._Node* _Pnode)
    {
        return (cc._Node**)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* te(cc._Node* _Pnode)
    {
        return (sbyte*)_Pnode + 33;
    }

    internal unsafe static ce._Node** tp(ce._Node* _Pnode)
    {
        return (ce._Node**)((byte*)_Pnode + 8);
    }

    internal unsafe static ce._Node** tq(ce._Node* _Pnode)
    {
        return (ce._Node**)((byte*)_Pnode + 16);
    }

    internal unsafe static sbyte* tn(ce._Node* _Pnode)
    {
        return (sbyte*)_Pnode + 33;
    }

    internal unsafe static bw._Node* wy(ulong _Count, long p1)
    {
        return (bw._Node*)@new(_Count * (ulong)sizeof(bw._Node));
    }

    internal unsafe static ca._Node* xc(ulong _Count, long p1)
    {
        return (ca._Node*)@new(_Count * (ulong)sizeof(ca._Node));
    }

    internal unsafe static cc._Node* xg(ulong _Count, long p1)
    {
        return (cc._Node*)@new(_Count * (ulong)sizeof(cc._Node));
    }

    internal unsafe static ce._Node* xk(ulong _Count, long p1)
    {
        return (ce._Node*)@new(_Count * (ulong)sizeof(ce._Node));
    }

    internal unsafe static char* xl(ulong _Count, long p1)
    {
        return (char*)@new(_Count * 2uL);
    }

    internal unsafe static bw._Node* ys(bn* p1, be* _Val)
    {
        long head = *(long*)((byte*)p1 + 8);
        bw._Node* _Pnode = AllocateNode1((bv*)p1, 1uL);
        *(long*)LeftOf1(_Pnode) = head;
        *(long*)sl(_Pnode) = head;
        *(long*)sm(_Pnode) = head;
        *((sbyte*)_Pnode + 72) = 0;
        *sj(_Pnode) = 0;
        ConstructNodeValue1((NativeRecordB*)p1, ut(_Pnode), _Val);
        return _Pnode;
    }

    internal unsafe static ca._Node* yy(bp* p1, cr* _Val)
    {
        long head = *(long*)((byte*)p1 + 8);
        ca._Node* _Pnode = AllocateNode2((bz*)p1, 1uL);
        *(long*)LeftOf2(_Pnode) = head;
        *(long*)su(_Pnode) = head;
        *(long*)sv(_Pnode) = head;
        *((sbyte*)_Pnode + 40) = 0;
        *ss(_Pnode) = 0;
        ConstructNodeValue2((NativeRecordC*)p1, vc(_Pnode), _Val);
        return _Pnode;
    }

    internal unsafe static cq* xm(bg* p1, cq* __result, bw._Node* _Newnode, bool _Leftish)
    {
        bw._Node* head = (bw._Node*)*(long*)((byte*)p1 + 8);
        bw._Node* _Trynode = (bw._Node*)*(long*)sl(head);
        bw._Node* _Wherenode = head;
        bool _Addleft = true;
        while (*sj(_Trynode) == 0)
        {
            _Wherenode = _Trynode;
            _Addleft = _Leftish ? !LessThan((aw*)p1, KeyOf1(_Trynode), KeyOf1(_Newnode)) : LessThan((aw*)p1, KeyOf1(_Newnode), KeyOf1(_Trynode));
            _Trynode = *(_Addleft ? LeftOf1(_Trynode) : sm(_Trynode));
        }
        bu _Where;
        bu _Begin;
        InitIterator1(&_Where, _Wherenode, (bn*)p1);
        bool _Inserted = _Addleft && IteratorEquals1((ar*)&_Where, (ar*)TreeBegin1(p1, &_Begin));
        if (!_Inserted)
        {
            if (_Addleft)
            {
                DecrementIterator1(&_Where);
            }
            _Inserted = LessThan((aw*)p1, KeyOf1(NodeOf1((cm*)&_Where)), KeyOf1(_Newnode));
        }
        if (!_Inserted)
        {
            DestroyNodeValue1((NativeRecordB*)p1, ut(_Newnode));
            DeallocateNode1((bv*)p1, _Newnode, 1uL);
            return MakeInsertResult1(__result, &_Where, &_Inserted);
        }
        *sl(_Newnode) = _Wherenode;
        if (_Wherenode == head)
        {
            *sl(head) = _Newnode;
            *LeftOf1(head) = _Newnode;
            *sm(head) = _Newnode;
        }
        else if (_Addleft)
        {
            *LeftOf1(_Wherenode) = _Newnode;
            if (_Wherenode == *LeftOf1(head))
            {
                *LeftOf1(head) = _Newnode;
            }
        }
        else
        {
            *sm(_Wherenode) = _Newnode;
            if (_Wherenode == *sm(head))
            {
                *sm(head) = _Newnode;
            }
        }
        *(long*)((byte*)p1 + 16) += 1;
        InitIterator1(&_Where, _Newnode, (bn*)p1);
        return MakeInsertResult1(__result, &_Where, &_Inserted);
    }

    internal unsafe static cs* xo(bh* p1, cs* __result, ca._Node* _Newnode, bool _Leftish)
    {
        ca._Node* head = (ca._Node*)*(long*)((byte*)p1 + 8);
        ca._Node* _Trynode = (ca._Node*)*(long*)su(head);
        ca._Node* _Wherenode = head;
        bool _Addleft = true;
        while (*ss(_Trynode) == 0)
        {
            _Wherenode = _Trynode;
            _Addleft = _Leftish ? !LessThan((aw*)p1, KeyOf2(_Trynode), KeyOf2(_Newnode)) : LessThan((aw*)p1, KeyOf2(_Newnode), KeyOf2(_Trynode));
            _Trynode = *(_Addleft ? LeftOf2(_Trynode) : sv(_Trynode));
        }
        bx _Where;
        bx _Begin;
        InitIterator2(&_Where, _Wherenode, (bp*)p1);
        bool _Inserted = _Addleft && IteratorEquals2((at*)&_Where, (at*)TreeBegin2(p1, &_Begin));
        if (!_Inserted)
        {
            if (_Addleft)
            {
                DecrementIterator2(&_Where);
            }
            _Inserted = LessThan((aw*)p1, KeyOf2(NodeOf2((cn*)&_Where)), KeyOf2(_Newnode));
        }
        if (!_Inserted)
        {
            DestroyNodeValue2((NativeRecordC*)p1, vc(_Newnode));
            DeallocateNode2((bz*)p1, _Newnode, 1uL);
            return MakeInsertResult2(__result, &_Where, &_Inserted);
        }
        *su(_Newnode) = _Wherenode;
        if (_Wherenode == head)
        {
            *su(head) = _Newnode;
            *LeftOf2(head) = _Newnode;
            *sv(head) = _Newnode;
        }
        else if (_Addleft)
        {
            *LeftOf2(_Wherenode) = _Newnode;
            if (_Wherenode == *LeftOf2(head))
            {
                *LeftOf2(head) = _Newnode;
            }
        }
        else
        {
            *sv(_Wherenode) = _Newnode;
            if (_Wherenode == *sv(head))
            {
                *sv(head) = _Newnode;
            }
        }
        *(long*)((byte*)p1 + 16) += 1;
        InitIterator2(&_Where, _Newnode, (bp*)p1);
        return MakeInsertResult2(__result, &_Where, &_Inserted);
    }

    internal unsafe static bw._Node* abb(bg* p1, long* _Keyval)
    {
        bw._Node* head = (bw._Node*)*(long*)((byte*)p1 + 8);
        bw._Node* _Wherenode = head;
        bw._Node* _Pnode = *sl(head);
        while (*sj(_Pnode) == 0)
        {
            if (LessThan((aw*)p1, KeyOf1(_Pnode), _Keyval))
            {
                _Pnode = *sm(_Pnode);
            }
            else
            {
                _Wherenode = _Pnode;
                _Pnode = *LeftOf1(_Pnode);
            }
        }
        if (_Wherenode == head || LessThan((aw*)p1, _Keyval, KeyOf1(_Wherenode)))
        {
            return head;
        }
        return _Wherenode;
    }

    // Destroy a whole tree: each leaf in turn is cut from its parent and freed, then the head.
    internal unsafe static void pt(bg* p1)
    {
        bw._Node* head = (bw._Node*)*(long*)((byte*)p1 + 8);
        bw._Node* _Pnode = *sl(head);
        while (*sj(_Pnode) == 0)
        {
            if (*sj(*LeftOf1(_Pnode)) == 0)
            {
                _Pnode = *LeftOf1(_Pnode);
            }
            else if (*sj(*sm(_Pnode)) == 0)
            {
                _Pnode = *sm(_Pnode);
            }
            else
            {
                bw._Node* _Parent = *sl(_Pnode);
                *(*LeftOf1(_Parent) == _Pnode ? LeftOf1(_Parent) : sm(_Parent)) = head;
                DestroyNodeValue1((NativeRecordB*)p1, ut(_Pnode));
                DeallocateNode1((bv*)p1, _Pnode, 1uL);
                _Pnode = _Parent;
            }
        }
        DeallocateNode1((bv*)p1, head, 1uL);
    }

    internal unsafe static void pw(bh* p1)
    {
        ca._Node* head = (ca._Node*)*(long*)((byte*)p1 + 8);
        ca._Node* _Pnode = *su(head);
        while (*ss(_Pnode) == 0)
        {
            if (*ss(*LeftOf2(_Pnode)) == 0)
            {
                _Pnode = *LeftOf2(_Pnode);
            }
            else if (*ss(*sv(_Pnode)) == 0)
            {
                _Pnode = *sv(_Pnode);
            }
            else
            {
                ca._Node* _Parent = *su(_Pnode);
                *(*LeftOf2(_Parent) == _Pnode ? LeftOf2(_Parent) : sv(_Parent)) = head;
                DestroyNodeValue2((NativeRecordC*)p1, vc(_Pnode));
                DeallocateNode2((bz*)p1, _Pnode, 1uL);
                _Pnode = _Parent;
            }
        }
        DeallocateNode2((bz*)p1, head, 1uL);
    }

    internal unsafe static void py(bi* p1)
    {
        cc._Node* head = (cc._Node*)*(long*)((byte*)p1 + 8);
        cc._Node* _Pnode = *tg(head);
        while (*te(_Pnode) == 0)
        {
            if (*te(*LeftOf3(_Pnode)) == 0)
            {
                _Pnode = *LeftOf3(_Pnode);
            }
            else if (*te(*th(_Pnode)) == 0)
            {
                _Pnode = *th(_Pnode);
            }
            else
            {
                cc._Node* _Parent = *tg(_Pnode);
                *(*LeftOf3(_Parent) == _Pnode ? LeftOf3(_Parent) : th(_Parent)) = head;
                DestroyItemValue((NativeRecordD*)p1, (STRUCT__IFC__ITEM**)((byte*)_Pnode + 24));
                DeallocateNode3((cb*)p1, _Pnode, 1uL);
                _Pnode = _Parent;
            }
        }
        DeallocateNode3((cb*)p1, head, 1uL);
    }

    internal unsafe static void qa(bj* p1)
    {
        ce._Node* head = (ce._Node*)*(long*)((byte*)p1 + 8);
        ce._Node* _Pnode = *tp(head);
        while (*tn(_Pnode) == 0)
        {
            if (*tn(*LeftOf4(_Pnode)) == 0)
            {
                _Pnode = *LeftOf4(_Pnode);
            }
            else if (*tn(*tq(_Pnode)) == 0)
            {
                _Pnode = *tq(_Pnode);
            }
            else
            {
                ce._Node* _Parent = *tp(_Pnode);
                *(*LeftOf4(_Parent) == _Pnode ? LeftOf4(_Parent) : tq(_Parent)) = head;
                DestroyLongValue((NativeRecordE*)p1, (long*)((byte*)_Pnode + 24));
                DeallocateNode4((cd*)p1, _Pnode, 1uL);
                _Pnode = _Parent;
            }
        }
        DeallocateNode4((cd*)p1, head, 1uL);
    }

    // Pairs: pair<long, wstring> has its key at +0 and its wstring at +8; the wstring's capacity is at +40.
    internal unsafe static bf* yq(bf* p1, long* _Val1, char** _Val2)
    {
        *(long*)p1 = *_Val1;
        *(long*)((byte*)p1 + 40) = 7L;
        pk(p1);
        ConstructString((NativeBlock40*)((byte*)p1 + 8), *_Val2);
        return p1;
    }

    internal unsafe static cv* yw(cv* p1, long* _Val1, STRUCT__IFC__ITEM** _Val2)
    {
        *(long*)p1 = *_Val1;
        *(long*)((byte*)p1 + 8) = (long)*_Val2;
        return p1;
    }

    internal unsafe static ct* yf(ct* p1, bu* _Val1, bool* _Val2)
    {
        *(long*)p1 = *(long*)_Val1;
        *(bool*)((byte*)p1 + 8) = *_Val2;
        return p1;
    }

    internal unsafe static ct* aaa(ct* p1, bu* _Val1, bool* _Val2)
    {
        return yf(p1, _Val1, _Val2);
    }

    internal unsafe static cu* yi(cu* p1, bx* _Val1, bool* _Val2)
    {
        *(long*)p1 = *(long*)_Val1;
        *(bool*)((byte*)p1 + 8) = *_Val2;
        return p1;
    }

    internal unsafe static cu* aac(cu* p1, bx* _Val1, bool* _Val2)
    {
        return yi(p1, _Val1, _Val2);
    }

    // The node value takes the pair's wstring over; the pair is left holding an empty one.
    internal unsafe static void aad(NativeRecordB* p1, cg* _Pdest, be* _Src)
    {
        *_Pdest = *(cg*)_Src;
        *(long*)((byte*)_Src + 40) = 7L;
        pk((bf*)_Src);
    }

    internal unsafe static void aae(NativeRecordC* p1, ci* _Pdest, cr* _Src)
    {
        *_Pdest = *(ci*)_Src;
    }

    internal unsafe static void pk(bf* p1)
    {
        zo((cw*)p1);
    }

    internal unsafe static void zo(cw* p1)
    {
        NativeBlock40* str = (NativeBlock40*)((byte*)p1 + 8);
        ulong _Res = *(ulong*)((byte*)str + 32);
        if (8uL <= _Res)
        {
            DeallocateChars((NativeRecordA*)str, qd(str), _Res + 1);
        }
        *(long*)((byte*)str + 32) = 7L;
        *(long*)((byte*)str + 24) = 0L;
        *(char*)((byte*)str + 8) = '\0';
    }

    // wstring: +8 inline buffer of 8 chars or the heap pointer, +24 size, +32 capacity.
    internal unsafe static NativeBlock40* qb(NativeBlock40* p1, char* _Ptr, ulong _Count)
    {
        ulong _Res = *(ulong*)((byte*)p1 + 32);
        if (_Res < _Count)
        {
            char* _Buf = AllocateChars((NativeRecordA*)p1, (_Count | 7uL) + 1);
            if (8uL <= _Res)
            {
                DeallocateChars((NativeRecordA*)p1, qd(p1), _Res + 1);
            }
            *(long*)((byte*)p1 + 8) = (long)_Buf;
            *(ulong*)((byte*)p1 + 32) = _Count | 7uL;
        }
        CopyWideChars(qd(p1), _Ptr, _Count);
        *(ulong*)((byte*)p1 + 24) = _Count;
        qd(p1)[_Count] = '\0';
        return p1;
    }

    internal unsafe static NativeBlock40* qb(NativeBlock40* p1, NativeBlock40* _Right, ulong _Roff, ulong _Count)
    {
        ulong _Num = *(ulong*)((byte*)_Right + 24) - _Roff;
        if (_Num < _Count)
        {
            _Count = _Num;
        }
        return qb(p1, qd(_Right) + _Roff, _Count);
    }

    internal unsafe static char* qd(NativeBlock40* p1)
    {
        if (8uL <= *(ulong*)((byte*)p1 + 32))
        {
            return (char*)*(long*)((byte*)p1 + 8);
        }
        return (char*)((byte*)p1 + 8);
    }

    internal unsafe static char* ahm(NativeBlock40* p1)
    {
        return qd(p1);
    }

    internal unsafe static ulong oi(char* _Ptr)
    {
        ulong _Count = 0uL;
        while (_Ptr[_Count] != '\0')
        {
            _Count++;
        }
        return _Count;
    }

    internal static ulong jj = ulong.MaxValue;

    internal unsafe static int wmemcmp(char* _S1, char* _S2, ulong _N)
    {
        for (ulong i = 0uL; i < _N; i++)
        {
            if (_S1[i] != _S2[i])
            {
                return (_S1[i] < _S2[i]) ? -1 : 1;
            }
        }
        return 0;
    }

    internal unsafe static char* wmemcpy(char* _S1, char* _S2, ulong _N)
    {
        for (ulong i = 0uL; i < _N; i++)
        {
            _S1[i] = _S2[i];
        }
        return _S1;
    }

    // C++/CLI start-up and exit.
    internal static int mr;

    internal static bool mn;

    internal static bool mq;

    internal static bool mu;

    internal static bool mp;

    internal unsafe static delegate*<void>* nc;

    internal unsafe static delegate*<void>* nd;

    internal static ulong nb;

    internal static uint __native_dllmain_reason = uint.MaxValue;

    internal static uint __native_vcclrit_reason = uint.MaxValue;

    internal static __enative_startup_state __native_startup_state;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool abm()
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool abn()
    {
        return false;
    }

    internal static void abq()
    {
        if (!mn)
        {
            _initatexit_m();
            mn = true;
        }
    }

    internal unsafe static void ace(LanguageSupport* _This)
    {
        FailAppDomainInit(_This);
        _initatexit_app_domain();
        handlerRegistered = 1;
        FailUnloadRegistration(_This);
    }

    internal unsafe static void ach()
    {
        if (mn || mq)
        {
            RunExitCallbacks(null);
        }
    }

    internal unsafe static void acu(object value)
    {
        cookieHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal unsafe static object acv()
    {
        if (cookieHandle == null)
        {
            return null;
        }
        return GCHandle.FromIntPtr(new IntPtr(cookieHandle)).Target;
    }

    internal unsafe static void acw()
    {
        if (cookieHandle != null)
        {
            GCHandle.FromIntPtr(new IntPtr(cookieHandle)).Free();
            cookieHandle = null;
        }
    }

    internal unsafe static void _exit_callback()
    {
        if (nc == null)
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)DecodePointer(nc);
        delegate*<void>* end = (delegate*<void>*)DecodePointer(nd);
        while (--end >= begin)
        {
            delegate*<void> func = (delegate*<void>)DecodePointer(*end);
            if (func != null)
            {
                func();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
        nc = nd = null;
        nb = 0uL;
    }

    internal unsafe static void _app_exit_callback()
    {
        if (__onexitbegin_app_domain == null)
        {
            return;
        }
        delegate*<void>* begin = (delegate*<void>*)DecodePointer(__onexitbegin_app_domain);
        delegate*<void>* end = (delegate*<void>*)DecodePointer(__onexitend_app_domain);
        while (--end >= begin)
        {
            delegate*<void> func = (delegate*<void>)DecodePointer(*end);
            if (func != null)
            {
                func();
            }
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
        __onexitbegin_app_domain = __onexitend_app_domain = null;
        __exit_list_size_app_domain = 0uL;
    }
}
