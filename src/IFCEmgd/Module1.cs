using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using ModuleLoading;
using msclr.interop.details;
using std;

internal partial class Module1
{
    [FixedAddressValueType]
    internal static Progress.State LoadProgress;

    [FixedAddressValueType]
    internal static bool unloadPending;

    [FixedAddressValueType]
    internal static Progress.State UnloadProgress;

    [FixedAddressValueType]
    internal static Progress.State RegisterProgress;

    [FixedAddressValueType]
    internal static int unloadGuard;

    [FixedAddressValueType]
    internal static int handlerRegistered;

    [FixedAddressValueType]
    internal static Progress.State InitProgress;

    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    [FixedAddressValueType]
    internal static int initCount;

    [FixedAddressValueType]
    internal unsafe static void* cookieHandle;

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "_encoded_null")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* _encoded_null();

    [SecurityCritical]
    [DllImport("KERNEL32.dll", ExactSpelling = true, EntryPoint = "DecodePointer")]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* DecodePointer(void* Ptr);

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DllImport("KERNEL32.dll", ExactSpelling = true, EntryPoint = "EncodePointer")]
    [SuppressUnmanagedCodeSecurity]
    public unsafe static extern void* EncodePointer(void* Ptr);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??3@YAXPEAX@Z", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??2@YAPEAX_K@Z", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??_V@YAXPEAX@Z", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void FreeString(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "SetBehavior", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern void SetBehavior(long p0, long p1, long p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "owlGetModel", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void owlGetModel(long p0, long* p1);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fclose", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "fgetws", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe char* fgetws(char* p0, int p1, _iobuf* p2);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_wfopen_s", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wfopen_s(_iobuf** p0, char* p1, char* p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_wcslwr", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe char* _wcslwr(char* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetSPFFHeaderItem", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe long GetSPFFHeaderItem(long p0, long p1, long p2, long p3, sbyte** p4);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "sdaiOpenModelBNUnicode", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe long sdaiOpenModelBNUnicode(long p0, void* p1, void* p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "setStringUnicode", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern long setStringUnicode(long p0);

    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "sdaiCloseModel", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void sdaiCloseModel(long p0);

    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "setFormat", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void setFormat(long p0, long p1, long p2);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "cleanMemory", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern void cleanMemory(long p0, long p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "getConceptualFaceEx", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe long getConceptualFaceEx(long p0, long p1, long* p2, long* p3, long* p4, long* p5, long* p6, long* p7, long* p8, long* p9, long* p10, long* p11);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "getConceptualFaceCnt", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern long getConceptualFaceCnt(long p0);

    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "finalizeModelling", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long finalizeModelling(long p0, float* p1, long* p2, long p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "GetBoundingBox", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void GetBoundingBox(long p0, void* p1, void* p2, void* p3);

    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "owlGetInstance", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void owlGetInstance(long p0, long p1, long* p2);

    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "initializeModellingInstance", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long initializeModellingInstance(long p0, long* p1, long* p2, double p3, long p4);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "circleSegments", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern void circleSegments(long p0, long p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "sdaiGetEntityExtentBN", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe long* sdaiGetEntityExtentBN(long p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "sdaiGetInstanceType", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern long sdaiGetInstanceType(long p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "sdaiGetEntity", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe long sdaiGetEntity(long p0, sbyte* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "engiGetAggrElement", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void* engiGetAggrElement(long* p0, long p1, long p2, void* p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "sdaiGetMemberCount", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe long sdaiGetMemberCount(long* p0);

    [DllImport("ifcengine", CallingConvention = CallingConvention.Cdecl, EntryPoint = "sdaiGetAttrBN", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* sdaiGetAttrBN(long p0, sbyte* p1, long p2, void* p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void ReleaseString(sbyte* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void* AllocateRawMemory(ulong p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxUnregisterExceptionObject", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxQueryExceptionSize", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxDetectRethrow", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxRegisterExceptionObject", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__CxxExceptionFilter", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??0exception@std@@QEAA@AEBV01@@Z", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe exception* ConstructException(exception* p0, exception* p1);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_CxxThrowException", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void FreeRawMemory(void* p0);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??1exception@std@@UEAA@XZ", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyException(exception* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??0exception@std@@QEAA@AEBQEBD@Z", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe exception* ConstructException(exception* p0, sbyte** p1);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "WideCharToMultiByte", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "_getFiberPtrId")]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_amsg_exit", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern void _amsg_exit(int p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true, EntryPoint = "__security_init_cookie")]
    internal static extern void __security_init_cookie();

    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Sleep", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "?terminate@@YAXXZ", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern void terminate();

    internal unsafe static void RemoveColor(STRUCT__COLOR* color)
    {
    }

    internal unsafe static void* @new(ulong __unnamed000, void* _Where)
    {
        void* result = _Where;
        return result;
    }

    internal unsafe static void delete(void* p0, void* p1)
    {
    }

    internal unsafe static char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
        char* result = (char*)memmove(_S1, _S2, _N * 2uL);
        return result;
    }

    internal unsafe static int CompareWideChars(char* _First1, char* _First2, ulong _Count)
    {
        int result = wmemcmp(_First1, _First2, _Count);
        return result;
    }

    internal unsafe static char* CopyWideChars(char* _First1, char* _First2, ulong _Count)
    {
        char* result = wmemcpy(_First1, _First2, _Count);
        return result;
    }

    internal unsafe static char* MoveWideChars(char* _First1, char* _First2, ulong _Count)
    {
        char* result = wmemmove(_First1, _First2, _Count);
        return result;
    }

    internal unsafe static void CopyWideChar(char* _Left, char* _Right)
    {
        *(short*)_Left = *(short*)_Right;
    }

    internal unsafe static void AdoptIterator(_Iterator_base0* _This, void* _Parent)
    {
    }

    internal unsafe static void DestroyMap1(ba* p1)
    {
        pt((bg*)p1);
    }

    internal unsafe static void DestroyMap2(bb* p1)
    {
        pw((bh*)p1);
    }

    internal unsafe static void DestroyMap3(bc* p1)
    {
        py((bi*)p1);
    }

    internal unsafe static void DestroyMap4(bd* p1)
    {
        qa((bj*)p1);
    }

    internal unsafe static void DestroyPair1(be* p1)
    {
        pk((bf*)p1);
    }

    internal unsafe static void CloseIfcFile()
    {
        if (globalIfcModel != 0)
        {
            sdaiCloseModel(globalIfcModel);
            globalIfcModel = 0L;
        }
        if (baseIfcItem != null)
        {
            RemoveNestedIfcItem(baseIfcItem);
            baseIfcItem = null;
        }
    }

    internal unsafe static NativeBlock40* ConstructString(NativeBlock40* p1, char* _Ptr)
    {
        NativeBlock40* result = AssignString(p1, _Ptr);
        return result;
    }

    internal unsafe static an* GetBeginIterator(NativeBlock40* p1, an* __that)
    {
        InitStringIterator(__that, qd(p1), (_Container_base0*)p1);
        an* result = __that;
        return result;
    }

    internal unsafe static NativeBlock40* AssignString(NativeBlock40* p1, char* _Ptr)
    {
        NativeBlock40* result = qb(p1, _Ptr, oi(_Ptr));
        return result;
    }

    internal unsafe static void DestroyAllocator(bl* _That)
    {
    }

    internal unsafe static NativeRecordA* InitAllocatorA(NativeRecordA* p1)
    {
        return p1;
    }

    [SpecialName]
    internal unsafe static NativeRecordA* InitAllocatorA(NativeRecordA* p1, NativeRecordA* _Al)
    {
        return p1;
    }

    internal unsafe static NativeRecordB* InitAllocatorB(NativeRecordB* p1)
    {
        return p1;
    }

    internal unsafe static NativeRecordC* InitAllocatorC(NativeRecordC* p1)
    {
        return p1;
    }

    internal unsafe static NativeRecordD* InitAllocatorD(NativeRecordD* p1)
    {
        return p1;
    }

    internal unsafe static NativeRecordE* InitAllocatorE(NativeRecordE* p1)
    {
        return p1;
    }

    internal unsafe static an* InitStringIterator(an* p1, char* _Parg, _Container_base0* _Pstring)
    {
        InitConstStringIterator((cf*)p1, _Parg, _Pstring);
        return p1;
    }

    internal unsafe static NativeBlock40* ConstructString(NativeBlock40* p1, NativeBlock40* _Right)
    {
        NativeBlock40* result = CopyString(p1, _Right);
        return result;
    }

    internal unsafe static void DeallocateChars(NativeRecordA* p1, char* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal unsafe static bu* TreeBegin1(bg* p1, bu* __result)
    {
        InitIterator1(__result, (bw._Node*)*(long*)sh(p1), (bn*)p1);
        bu* result = __result;
        return result;
    }

    [SpecialName]
    internal unsafe static NativeRecordB* InitAllocatorB(NativeRecordB* p1, NativeRecordB* _Right)
    {
        return p1;
    }

    internal unsafe static void DeallocateNode1(bv* p1, bw._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal unsafe static bx* TreeBegin2(bh* p1, bx* __result)
    {
        InitIterator2(__result, (ca._Node*)*(long*)sq(p1), (bp*)p1);
        bx* result = __result;
        return result;
    }

    [SpecialName]
    internal unsafe static NativeRecordC* InitAllocatorC(NativeRecordC* p1, NativeRecordC* _Al)
    {
        return p1;
    }

    internal unsafe static void DeallocateNode2(bz* p1, ca._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal unsafe static au* TreeBegin3(bi* p1, au* __result)
    {
        InitIterator3(__result, (cc._Node*)*(long*)tc(p1), (br*)p1);
        au* result = __result;
        return result;
    }

    [SpecialName]
    internal unsafe static NativeRecordD* InitAllocatorD(NativeRecordD* p1, NativeRecordD* _Al)
    {
        return p1;
    }

    internal unsafe static void DeallocateNode3(cb* p1, cc._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal unsafe static av* TreeBegin4(bj* p1, av* __result)
    {
        InitIterator4(__result, (ce._Node*)*(long*)tl(p1), (bt*)p1);
        av* result = __result;
        return result;
    }

    [SpecialName]
    internal unsafe static NativeRecordE* InitAllocatorE(NativeRecordE* p1, NativeRecordE* _Al)
    {
        return p1;
    }

    internal unsafe static void DeallocateNode4(cd* p1, ce._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal unsafe static cf* InitConstStringIterator(cf* p1, char* _Parg, _Container_base0* _Pstring)
    {
        AdoptIterator((_Iterator_base0*)p1, _Pstring);
        *(long*)p1 = (long)_Parg;
        return p1;
    }

    internal unsafe static NativeBlock40* CopyString(NativeBlock40* p1, NativeBlock40* _Right)
    {
        NativeBlock40* result = qb(p1, _Right, 0uL, jj);
        return result;
    }

    internal unsafe static bw._Node** LeftOf1(bw._Node* _Pnode)
    {
        bw._Node** result = (bw._Node**)_Pnode;
        return result;
    }

    internal unsafe static bw._Node* AllocateNode1(bv* p1, ulong _Count)
    {
        bw._Node* result = wy(_Count, 0L);
        return result;
    }

    internal unsafe static ca._Node** LeftOf2(ca._Node* _Pnode)
    {
        ca._Node** result = (ca._Node**)_Pnode;
        return result;
    }

    internal unsafe static ca._Node* AllocateNode2(bz* p1, ulong _Count)
    {
        ca._Node* result = xc(_Count, 0L);
        return result;
    }

    internal unsafe static cc._Node** LeftOf3(cc._Node* _Pnode)
    {
        cc._Node** result = (cc._Node**)_Pnode;
        return result;
    }

    internal unsafe static cc._Node* AllocateNode3(cb* p1, ulong _Count)
    {
        cc._Node* result = xg(_Count, 0L);
        return result;
    }

    internal unsafe static ce._Node** LeftOf4(ce._Node* _Pnode)
    {
        ce._Node** result = (ce._Node**)_Pnode;
        return result;
    }

    internal unsafe static ce._Node* AllocateNode4(cd* p1, ulong _Count)
    {
        ce._Node* result = xk(_Count, 0L);
        return result;
    }

    internal unsafe static bu* InitIterator1(bu* p1, bw._Node* _Pnode, bn* _Plist)
    {
        InitConstIterator1((ar*)p1, _Pnode, _Plist);
        return p1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals1(ar* p1, ar* _Right)
    {
        byte result;
        if (*(long*)p1 == *(long*)_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsDiffer1(ar* p1, ar* _Right)
    {
        byte result;
        if (!IteratorEquals1(p1, _Right))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal unsafe static bx* InitIterator2(bx* p1, ca._Node* _Pnode, bp* _Plist)
    {
        InitConstIterator2((at*)p1, _Pnode, _Plist);
        return p1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals2(at* p1, at* _Right)
    {
        byte result;
        if (*(long*)p1 == *(long*)_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsDiffer2(at* p1, at* _Right)
    {
        byte result;
        if (!IteratorEquals2(p1, _Right))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal unsafe static au* InitIterator3(au* p1, cc._Node* _Pnode, br* _Plist)
    {
        InitRawIterator3((co*)p1, _Pnode, _Plist);
        return p1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals3(au* p1, au* _Right)
    {
        byte result;
        if (*(long*)p1 == *(long*)_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsDiffer3(au* p1, au* _Right)
    {
        byte result;
        if (!IteratorEquals3(p1, _Right))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal unsafe static av* InitIterator4(av* p1, ce._Node* _Pnode, bt* _Plist)
    {
        InitRawIterator4((cp*)p1, _Pnode, _Plist);
        return p1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals4(av* p1, av* _Right)
    {
        byte result;
        if (*(long*)p1 == *(long*)_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsDiffer4(av* p1, av* _Right)
    {
        byte result;
        if (!IteratorEquals4(p1, _Right))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal unsafe static char* AllocateChars(NativeRecordA* p1, ulong _Count)
    {
        char* result = (char*)xl(_Count, 0L);
        return result;
    }

    internal unsafe static ulong MaxCharCount(NativeRecordA* p1)
    {
        ulong count = 9223372036854775807uL;
        ulong result = (0uL < count) ? count : 1uL;
        return result;
    }

    internal unsafe static bw._Node* MaxNode1(bw._Node* _Pnode)
    {
        while (*sj((bw._Node*)*(long*)sm(_Pnode)) == 0)
        {
            _Pnode = (bw._Node*)*(long*)sm(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static bw._Node* MinNode1(bw._Node* _Pnode)
    {
        while (*sj((bw._Node*)*(long*)LeftOf1(_Pnode)) == 0)
        {
            _Pnode = (bw._Node*)*(long*)LeftOf1(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static ch* InitLess1(ch* p1, aw _Parg)
    {
        return p1;
    }

    internal unsafe static ca._Node* MaxNode2(ca._Node* _Pnode)
    {
        while (*ss((ca._Node*)*(long*)sv(_Pnode)) == 0)
        {
            _Pnode = (ca._Node*)*(long*)sv(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static ca._Node* MinNode2(ca._Node* _Pnode)
    {
        while (*ss((ca._Node*)*(long*)LeftOf2(_Pnode)) == 0)
        {
            _Pnode = (ca._Node*)*(long*)LeftOf2(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static cj* InitLess2(cj* p1, aw _Parg)
    {
        return p1;
    }

    internal unsafe static cc._Node* MaxNode3(cc._Node* _Pnode)
    {
        while (*te((cc._Node*)*(long*)th(_Pnode)) == 0)
        {
            _Pnode = (cc._Node*)*(long*)th(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static cc._Node* MinNode3(cc._Node* _Pnode)
    {
        while (*te((cc._Node*)*(long*)LeftOf3(_Pnode)) == 0)
        {
            _Pnode = (cc._Node*)*(long*)LeftOf3(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static ck* InitLess3(ck* p1, ax _Parg)
    {
        return p1;
    }

    internal unsafe static ce._Node* MaxNode4(ce._Node* _Pnode)
    {
        while (*tn((ce._Node*)*(long*)tq(_Pnode)) == 0)
        {
            _Pnode = (ce._Node*)*(long*)tq(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static ce._Node* MinNode4(ce._Node* _Pnode)
    {
        while (*tn((ce._Node*)*(long*)LeftOf4(_Pnode)) == 0)
        {
            _Pnode = (ce._Node*)*(long*)LeftOf4(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static cl* InitLess4(cl* p1, aw _Parg)
    {
        return p1;
    }

    internal unsafe static ar* InitConstIterator1(ar* p1, bw._Node* _Pnode, bn* _Plist)
    {
        InitRawIterator1((cm*)p1, _Pnode, _Plist);
        return p1;
    }

    internal unsafe static ar* IncrementConstIterator1(ar* p1)
    {
        NextNode1((cm*)p1);
        ar* result = p1;
        return result;
    }

    internal unsafe static bw._Node* NodeOf1(cm* p1)
    {
        bw._Node* result = (bw._Node*)*(long*)p1;
        return result;
    }

    internal unsafe static at* InitConstIterator2(at* p1, ca._Node* _Pnode, bp* _Plist)
    {
        InitRawIterator2((cn*)p1, _Pnode, _Plist);
        return p1;
    }

    internal unsafe static at* IncrementConstIterator2(at* p1)
    {
        NextNode2((cn*)p1);
        at* result = p1;
        return result;
    }

    internal unsafe static ca._Node* NodeOf2(cn* p1)
    {
        ca._Node* result = (ca._Node*)*(long*)p1;
        return result;
    }

    internal unsafe static au* IncrementIterator3(au* p1)
    {
        NextNode3((co*)p1);
        au* result = p1;
        return result;
    }

    internal unsafe static co* InitRawIterator3(co* p1, cc._Node* _Pnode, br* _Plist)
    {
        *(long*)p1 = (long)_Pnode;
        AdoptIterator((_Iterator_base0*)p1, _Plist);
        return p1;
    }

    internal unsafe static cc._Node* NodeOf3(co* p1)
    {
        cc._Node* result = (cc._Node*)*(long*)p1;
        return result;
    }

    internal unsafe static av* IncrementIterator4(av* p1)
    {
        NextNode4((cp*)p1);
        av* result = p1;
        return result;
    }

    internal unsafe static cp* InitRawIterator4(cp* p1, ce._Node* _Pnode, bt* _Plist)
    {
        *(long*)p1 = (long)_Pnode;
        AdoptIterator((_Iterator_base0*)p1, _Plist);
        return p1;
    }

    internal unsafe static ce._Node* NodeOf4(cp* p1)
    {
        ce._Node* result = (ce._Node*)*(long*)p1;
        return result;
    }

    internal unsafe static cm* InitRawIterator1(cm* p1, bw._Node* _Pnode, bn* _Plist)
    {
        *(long*)p1 = (long)_Pnode;
        AdoptIterator((_Iterator_base0*)p1, _Plist);
        return p1;
    }

    internal unsafe static cm* NextNode1(cm* p1)
    {
        if (*sj((bw._Node*)*(long*)p1) != 0)
        {
        }
        else if (*sj((bw._Node*)*(long*)sm((bw._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MinNode1((bw._Node*)*(long*)sm((bw._Node*)*(long*)p1));
        }
        else
        {
            bw._Node* _Pnodea;
            while (true)
            {
                _Pnodea = (bw._Node*)*(long*)sl((bw._Node*)*(long*)p1);
                if (*sj(_Pnodea) != 0 || *(long*)p1 != *(long*)sm(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            *(long*)p1 = (long)_Pnodea;
        }
        return p1;
    }

    internal unsafe static cn* InitRawIterator2(cn* p1, ca._Node* _Pnode, bp* _Plist)
    {
        *(long*)p1 = (long)_Pnode;
        AdoptIterator((_Iterator_base0*)p1, _Plist);
        return p1;
    }

    internal unsafe static cn* NextNode2(cn* p1)
    {
        if (*ss((ca._Node*)*(long*)p1) != 0)
        {
        }
        else if (*ss((ca._Node*)*(long*)sv((ca._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MinNode2((ca._Node*)*(long*)sv((ca._Node*)*(long*)p1));
        }
        else
        {
            ca._Node* _Pnodea;
            while (true)
            {
                _Pnodea = (ca._Node*)*(long*)su((ca._Node*)*(long*)p1);
                if (*ss(_Pnodea) != 0 || *(long*)p1 != *(long*)sv(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            *(long*)p1 = (long)_Pnodea;
        }
        return p1;
    }

    internal unsafe static co* NextNode3(co* p1)
    {
        if (*te((cc._Node*)*(long*)p1) != 0)
        {
        }
        else if (*te((cc._Node*)*(long*)th((cc._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MinNode3((cc._Node*)*(long*)th((cc._Node*)*(long*)p1));
        }
        else
        {
            cc._Node* _Pnodea;
            while (true)
            {
                _Pnodea = (cc._Node*)*(long*)tg((cc._Node*)*(long*)p1);
                if (*te(_Pnodea) != 0 || *(long*)p1 != *(long*)th(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            *(long*)p1 = (long)_Pnodea;
        }
        return p1;
    }

    internal unsafe static cp* NextNode4(cp* p1)
    {
        if (*tn((ce._Node*)*(long*)p1) != 0)
        {
        }
        else if (*tn((ce._Node*)*(long*)tq((ce._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MinNode4((ce._Node*)*(long*)tq((ce._Node*)*(long*)p1));
        }
        else
        {
            ce._Node* _Pnodea;
            while (true)
            {
                _Pnodea = (ce._Node*)*(long*)tp((ce._Node*)*(long*)p1);
                if (*tn(_Pnodea) != 0 || *(long*)p1 != *(long*)tq(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            *(long*)p1 = (long)_Pnodea;
        }
        return p1;
    }

    internal unsafe static be* InitPair1(be* p1, long* _Val1, char** _Val2)
    {
        yq((bf*)p1, MoveLong(_Val1), MoveChars(_Val2));
        return p1;
    }

    internal unsafe static cq* InsertPair1(bg* p1, cq* __result1, be* _Val)
    {
        xm(p1, __result1, ys((bn*)p1, MovePair1(_Val)), false);
        cq* result = __result1;
        return result;
    }

    internal unsafe static cr* InitPair2(cr* p1, long* _Val1, STRUCT__IFC__ITEM** _Val2)
    {
        yw((cv*)p1, MoveLong(_Val1), MoveItem(_Val2));
        return p1;
    }

    internal unsafe static cs* InsertPair2(bh* p1, cs* __result1, cr* _Val)
    {
        xo(p1, __result1, yy((bp*)p1, MovePair2(_Val)), false);
        cs* result = __result1;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocatorsDiffer(NativeRecordA* _Left, NativeRecordA* _Right)
    {
        byte result;
        if (!AllocatorsEqual(_Left, _Right))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal unsafe static NativeRecordA* ForwardAllocator(NativeRecordA* _Arg)
    {
        NativeRecordA* result = _Arg;
        return result;
    }

    internal unsafe static NativeBlock40* ForwardString(NativeBlock40* _Arg)
    {
        NativeBlock40* result = _Arg;
        return result;
    }

    internal unsafe static cg* ForwardNodeValue1(cg* _Val)
    {
        cg* result = _Val;
        return result;
    }

    internal unsafe static void DestroyNodeValue1(NativeRecordB* _Alval, cg* _Pdest)
    {
        DestroyValue1(_Alval, _Pdest);
    }

    internal unsafe static bv* InitTreeVal1(bv* p1, NativeRecordB* p2)
    {
        return p1;
    }

    internal unsafe static ci* ForwardNodeValue2(ci* _Val)
    {
        ci* result = _Val;
        return result;
    }

    internal unsafe static void DestroyNodeValue2(NativeRecordC* _Alval, ci* _Pdest)
    {
        DestroyValue2(_Alval, _Pdest);
    }

    internal unsafe static bz* InitTreeVal2(bz* p1, NativeRecordC* p2)
    {
        return p1;
    }

    internal unsafe static STRUCT__IFC__ITEM** ForwardItemValue(STRUCT__IFC__ITEM** _Val)
    {
        STRUCT__IFC__ITEM** result = _Val;
        return result;
    }

    internal unsafe static void DestroyItemValue(NativeRecordD* _Alval, STRUCT__IFC__ITEM** _Pdest)
    {
        DestroyValue3(_Alval, _Pdest);
    }

    internal unsafe static cb* InitTreeVal3(cb* p1, NativeRecordD* p2)
    {
        return p1;
    }

    internal unsafe static long* ForwardLongValue(long* _Val)
    {
        long* result = _Val;
        return result;
    }

    internal unsafe static void DestroyLongValue(NativeRecordE* _Alval, long* _Pdest)
    {
        DestroyValue4(_Alval, _Pdest);
    }

    internal unsafe static cd* InitTreeVal4(cd* p1, NativeRecordE* p2)
    {
        return p1;
    }

    internal unsafe static void DestroyValue1(NativeRecordB* p1, cg* _Ptr)
    {
        DestructPair1(_Ptr);
    }

    internal unsafe static void DestroyValue2(NativeRecordC* p1, ci* _Ptr)
    {
        DestructPair2(_Ptr);
    }

    internal unsafe static void DestroyValue3(NativeRecordD* p1, STRUCT__IFC__ITEM** _Ptr)
    {
        DestructItem(_Ptr);
    }

    internal unsafe static void DestroyValue4(NativeRecordE* p1, long* _Ptr)
    {
        DestructLong(_Ptr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringIteratorsDiffer(cf* p1, cf* _Right)
    {
        byte result;
        if (!StringIteratorsEqual(p1, _Right))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal unsafe static long* KeyOf1(bw._Node* _Pnode)
    {
        long* result = KeyFromValue1(ut(_Pnode));
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool LessThan(aw* p1, long* _Left, long* _Right)
    {
        byte result;
        if (*_Left < *_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal unsafe static long* KeyOf2(ca._Node* _Pnode)
    {
        long* result = KeyFromValue2(vc(_Pnode));
        return result;
    }

    internal unsafe static cq* InitInsertResult1(cq* p1, bu* _Val1, bool* _Val2)
    {
        yf((ct*)p1, MoveIterator1(_Val1), MoveFlag(_Val2));
        return p1;
    }

    internal unsafe static bu* DecrementIterator1(bu* p1)
    {
        DecrementConstIterator1((ar*)p1);
        bu* result = p1;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringIteratorsEqual(cf* p1, cf* _Right)
    {
        CheckCompatible(p1, _Right);
        byte result;
        if (*(long*)p1 == *(long*)_Right)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result != 0;
    }

    internal unsafe static cs* InitInsertResult2(cs* p1, bx* _Val1, bool* _Val2)
    {
        yi((cu*)p1, MoveIterator2(_Val1), MoveFlag(_Val2));
        return p1;
    }

    internal unsafe static bx* DecrementIterator2(bx* p1)
    {
        DecrementConstIterator2((at*)p1);
        bx* result = p1;
        return result;
    }

    internal unsafe static ar* DecrementConstIterator1(ar* p1)
    {
        PreviousNode1((cm*)p1);
        ar* result = p1;
        return result;
    }

    internal unsafe static void CheckCompatible(cf* p1, cf* p2)
    {
    }

    internal unsafe static at* DecrementConstIterator2(at* p1)
    {
        PreviousNode2((cn*)p1);
        at* result = p1;
        return result;
    }

    internal unsafe static ulong MaxNodeCount1(NativeRecordB* p1)
    {
        ulong count = 384307168202282325uL;
        ulong result = (0uL < count) ? count : 1uL;
        return result;
    }

    internal unsafe static ulong MaxNodeCount2(NativeRecordC* p1)
    {
        ulong count = 1152921504606846975uL;
        ulong result = (0uL < count) ? count : 1uL;
        return result;
    }

    internal unsafe static cm* PreviousNode1(cm* p1)
    {
        bw._Node* _Pnodea;
        if (*sj((bw._Node*)*(long*)p1) != 0)
        {
            *(long*)p1 = *(long*)sm((bw._Node*)*(long*)p1);
        }
        else if (*sj((bw._Node*)*(long*)LeftOf1((bw._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MaxNode1((bw._Node*)*(long*)LeftOf1((bw._Node*)*(long*)p1));
        }
        else
        {
            while (true)
            {
                _Pnodea = (bw._Node*)*(long*)sl((bw._Node*)*(long*)p1);
                if (*sj(_Pnodea) != 0 || *(long*)p1 != *(long*)LeftOf1(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            if (*sj((bw._Node*)*(long*)p1) == 0)
            {
                *(long*)p1 = (long)_Pnodea;
            }
        }
        return p1;
    }

    internal unsafe static cn* PreviousNode2(cn* p1)
    {
        ca._Node* _Pnodea;
        if (*ss((ca._Node*)*(long*)p1) != 0)
        {
            *(long*)p1 = *(long*)sv((ca._Node*)*(long*)p1);
        }
        else if (*ss((ca._Node*)*(long*)LeftOf2((ca._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MaxNode2((ca._Node*)*(long*)LeftOf2((ca._Node*)*(long*)p1));
        }
        else
        {
            while (true)
            {
                _Pnodea = (ca._Node*)*(long*)su((ca._Node*)*(long*)p1);
                if (*ss(_Pnodea) != 0 || *(long*)p1 != *(long*)LeftOf2(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            if (*ss((ca._Node*)*(long*)p1) == 0)
            {
                *(long*)p1 = (long)_Pnodea;
            }
        }
        return p1;
    }

    internal unsafe static long* MoveLong(long* _Arg)
    {
        long* result = _Arg;
        return result;
    }

    internal unsafe static char** MoveChars(char** _Arg)
    {
        char** result = _Arg;
        return result;
    }

    internal unsafe static be* MovePair1(be* _Arg)
    {
        be* result = _Arg;
        return result;
    }

    internal unsafe static STRUCT__IFC__ITEM** MoveItem(STRUCT__IFC__ITEM** _Arg)
    {
        STRUCT__IFC__ITEM** result = _Arg;
        return result;
    }

    internal unsafe static cr* MovePair2(cr* _Arg)
    {
        cr* result = _Arg;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocatorsEqual(NativeRecordA* p1, NativeRecordA* p2)
    {
        return true;
    }

    internal unsafe static sbyte* MoveBytes(sbyte* _Arg)
    {
        sbyte* result = _Arg;
        return result;
    }

    internal unsafe static long* KeyFromValue1(cg* _Val)
    {
        long* result = (long*)_Val;
        return result;
    }

    internal unsafe static cq* MakeInsertResult1(cq* p1, bu* _Val1, bool* _Val2)
    {
        aaa((ct*)p1, ForwardIterator1(_Val1), ForwardFlag(_Val2));
        return p1;
    }

    internal unsafe static void DestructPair1(cg* _Ptr)
    {
        DestructPairWithFlags(_Ptr, 0u);
    }

    internal unsafe static long* KeyFromValue2(ci* _Val)
    {
        long* result = (long*)_Val;
        return result;
    }

    internal unsafe static cs* MakeInsertResult2(cs* p1, bx* _Val1, bool* _Val2)
    {
        aac((cu*)p1, ForwardIterator2(_Val1), ForwardFlag(_Val2));
        return p1;
    }

    internal unsafe static void DestructPair2(ci* _Ptr)
    {
    }

    internal unsafe static void DestructItem(STRUCT__IFC__ITEM** _Ptr)
    {
    }

    internal unsafe static void DestructLong(long* _Ptr)
    {
    }

    internal unsafe static bu* MoveIterator1(bu* _Arg)
    {
        bu* result = _Arg;
        return result;
    }

    internal unsafe static bool* MoveFlag(bool* _Arg)
    {
        bool* result = _Arg;
        return result;
    }

    internal unsafe static bx* MoveIterator2(bx* _Arg)
    {
        bx* result = _Arg;
        return result;
    }

    internal unsafe static void* DestructPairWithFlags(cg* p1, uint __flags)
    {
        DestructPairMembers(p1);
        if ((__flags & 1) != 0)
        {
            delete(p1);
        }
        void* result = p1;
        return result;
    }

    internal unsafe static void DestructPairMembers(cg* _This)
    {
        zo((cw*)_This);
    }

    internal unsafe static char* StringIteratorPointer(an* p1)
    {
        char* result = (char*)*(long*)p1;
        return result;
    }

    internal unsafe static char* DereferenceStringIterator(an* p1)
    {
        char* result = DereferenceConstStringIterator((cf*)p1);
        return result;
    }

    internal unsafe static an* IncrementStringIterator(an* p1)
    {
        IncrementConstStringIterator((cf*)p1);
        an* result = p1;
        return result;
    }

    internal unsafe static char* DereferenceConstStringIterator(cf* p1)
    {
        char* result = (char*)*(long*)p1;
        return result;
    }

    internal unsafe static cf* IncrementConstStringIterator(cf* p1)
    {
        *(long*)p1 = *(long*)p1 + 2L;
        return p1;
    }

    internal unsafe static void ConstructNodeValue1(NativeRecordB* _Alval, cg* _Pdest, be* _Src)
    {
        aad(_Alval, _Pdest, MovePair1(_Src));
    }

    internal unsafe static void ConstructNodeValue2(NativeRecordC* _Alval, ci* _Pdest, cr* _Src)
    {
        aae(_Alval, _Pdest, MovePair2(_Src));
    }

    internal unsafe static bu* ForwardIterator1(bu* _Arg)
    {
        bu* result = _Arg;
        return result;
    }

    internal unsafe static bool* ForwardFlag(bool* _Arg)
    {
        bool* result = _Arg;
        return result;
    }

    internal unsafe static bx* ForwardIterator2(bx* _Arg)
    {
        bx* result = _Arg;
        return result;
    }

    internal unsafe static long* ForwardLong(long* _Arg)
    {
        long* result = _Arg;
        return result;
    }

    internal unsafe static STRUCT__IFC__ITEM** ForwardItem(STRUCT__IFC__ITEM** _Arg)
    {
        STRUCT__IFC__ITEM** result = _Arg;
        return result;
    }

    internal unsafe static char* StringData(NativeBlock40* p1)
    {
        char* result = ahm(p1);
        return result;
    }

    internal unsafe static di* InitInteropBuffer(di* _LVal, ulong _size)
    {
        sbyte* sByte = (sbyte*)AllocateRawMemory(_size);
        *(long*)_LVal = (long)sByte;
        return _LVal;
    }

    internal unsafe static void FreeInteropBuffer(di* p1)
    {
        FreeRawMemory((void*)*(long*)p1);
    }

    internal unsafe static sbyte* GetInteropBuffer(di* p1)
    {
        sbyte* sByte = (sbyte*)*(long*)p1;
        return sByte;
    }

    internal unsafe static sbyte* ReleaseInteropBuffer(di* p1)
    {
        sbyte* sByte;
        sbyte* sByte1 = (sbyte*)*(long*)p1;
        *(long*)p1 = 0L;
        sByte = sByte1;
        return sByte;
    }

    internal unsafe static bu* InitIterator1(bu* p1)
    {
        InitConstIterator1((ar*)p1);
        return p1;
    }

    internal unsafe static cg* DereferenceIterator1(bu* p1)
    {
        cg* result = DereferenceIteratorValue1(p1);
        return result;
    }

    internal unsafe static ci* DereferenceIterator2(bx* p1)
    {
        ci* result = DereferenceIteratorValue2(p1);
        return result;
    }

    internal unsafe static bu* FindKey1(bg* p1, bu* __result, long* _Keyval)
    {
        InitIterator1(__result, abb(p1, _Keyval), (bn*)p1);
        bu* result = __result;
        return result;
    }

    internal unsafe static cg* DereferenceIteratorValue1(bu* p1)
    {
        cg* result = DereferenceConstIterator1((ar*)p1);
        return result;
    }

    internal unsafe static ar* InitConstIterator1(ar* p1)
    {
        InitRawIterator1((cm*)p1);
        return p1;
    }

    internal unsafe static ci* DereferenceIteratorValue2(bx* p1)
    {
        ci* result = DereferenceConstIterator2((at*)p1);
        return result;
    }

    internal unsafe static bx* IncrementIterator2(bx* p1)
    {
        IncrementConstIterator2((at*)p1);
        bx* result = p1;
        return result;
    }

    internal unsafe static cg* DereferenceConstIterator1(ar* p1)
    {
        cg* result = ut((bw._Node*)*(long*)p1);
        return result;
    }

    internal unsafe static cm* InitRawIterator1(cm* p1)
    {
        *(long*)p1 = 0L;
        return p1;
    }

    internal unsafe static ci* DereferenceConstIterator2(at* p1)
    {
        ci* result = vc((ca._Node*)*(long*)p1);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeRuntimeUnloading()
    {
        int result;
        if (__native_dllmain_reason == uint.MaxValue)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        if ((byte)result == 0)
        {
            return true;
        }
        int result2;
        if (__native_vcclrit_reason == uint.MaxValue)
        {
            result2 = 0;
        }
        else
        {
            result2 = 1;
        }
        if ((byte)result2 != 0)
        {
            return true;
        }
        int result3;
        if (__native_dllmain_reason != 1u && __native_dllmain_reason != 0u)
        {
            result3 = 1;
        }
        else
        {
            result3 = 0;
        }
        return (byte)result3 != 0;
    }

    internal static void ThrowNestedLoadFailure(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowLoadFailure(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowLoadFailure(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterUnloadHandler(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [SecuritySafeCritical]
    internal unsafe static int KeepCookieAlive(void* cookie)
    {
        GC.KeepAlive(2147483647);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldRunStartupCleanup()
    {
        int result;
        if ((abm() && !mn) || (abn() && !mq && __native_startup_state == __enative_startup_state.__uninitialized))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLoadInProgress()
    {
        return mp;
    }

    internal static void ResetLoadGuard()
    {
        handlerRegistered = 0;
    }

    internal static void ResetUnloadGuard()
    {
        unloadGuard = 0;
    }

    internal static void ClearPendingUnload()
    {
        unloadPending = false;
    }

    internal static void ResetLoadProgress()
    {
        LoadProgress = Progress.State.Unknown;
    }

    internal static void ResetRegisterProgress()
    {
        RegisterProgress = Progress.State.Unknown;
    }

    internal static void ResetInitProgress()
    {
        InitProgress = Progress.State.Unknown;
    }

    internal static void ResetUnloadProgress()
    {
        UnloadProgress = Progress.State.Unknown;
    }

    [SecurityCritical]
    internal unsafe static void FailAppDomainInit(LanguageSupport* _This)
    {
        SetHandleMessage((NativeHandle*)_This, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        abq();
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FailUnloadRegistration(LanguageSupport* _This)
    {
        SetHandleMessage((NativeHandle*)_This, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new EventHandler(OnProcessUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    [SecurityCritical]
    internal unsafe static int RunExitCallbacks(void* cookie)
    {
        _exit_callback();
        mn = false;
        if (mu)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            mu = false;
        }
        mq = false;
        return 0;
    }

    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void OnProcessUnload(object source, EventArgs arguments)
    {
        if (handlerRegistered != 0 && Interlocked.Exchange(ref unloadGuard, 1) == 0)
        {
            int num = Interlocked.Decrement(ref mr);
            RunAppExitCallback();
            if (num == 0)
            {
                ach();
            }
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void OnUnloadFailure(LanguageSupport* _This, Exception innerException)
    {
        try
        {
            int num = Interlocked.Decrement(ref mr);
            RunAppExitCallback();
            if (num == 0)
            {
                ach();
            }
        }
        catch (Exception nestedException)
        {
            ThrowNestedLoadFailure(innerException, nestedException);
        }
        catch
        {
            ThrowNestedLoadFailure(innerException, null);
        }
    }

    [SecurityCritical]
    internal unsafe static LanguageSupport* CreateNativeHandle(LanguageSupport* _This)
    {
        AllocateGcHandle((NativeHandle*)_This);
        return _This;
    }

    [SecurityCritical]
    internal unsafe static void FreeNativeHandle(LanguageSupport* _This)
    {
        FreeGcHandle((NativeHandle*)_This);
    }

    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void LoadNativeModule(LanguageSupport* _This)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleMessage((NativeHandle*)_This, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref mr);
                flag = true;
            }
            ace(_This);
        }
        catch (Exception innerException)
        {
            if (flag)
            {
                OnUnloadFailure(_This, innerException);
            }
            ThrowLoadFailure(GetHandleMessage((NativeHandle*)_This), innerException);
        }
        catch
        {
            if (flag)
            {
                OnUnloadFailure(_This, null);
            }
            ThrowLoadFailure(GetHandleMessage((NativeHandle*)_This), (Exception)null);
        }
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static NativeHandle* AllocateGcHandle(NativeHandle* _This)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(long*)_This = (long)intPtr.ToPointer();
        return _This;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeGcHandle(NativeHandle* _This)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)_This);
        gCHandle.Free();
        *(long*)_This = 0L;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static NativeHandle* SetHandleMessage(NativeHandle* _This, string t)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)_This);
        gCHandle.Target = t;
        return _This;
    }

    [SecuritySafeCritical]
    internal unsafe static string GetHandleMessage(NativeHandle* _This)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)_This);
        return (string)gCHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static ValueType GetCookieValue()
    {
        if (cookieHandle != null)
        {
            return (ValueType)GCHandle.FromIntPtr(new IntPtr(cookieHandle));
        }
        return null;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void SetCookieValue(object value)
    {
        cookieHandle = null;
        acu(value);
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasCookie()
    {
        int result;
        if (acv() != null)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnsureCookie()
    {
        if (!HasCookie())
        {
            SetCookieValue(new object());
            initCount = 0;
        }
        initCount++;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseCookieRef()
    {
        initCount--;
        if (initCount == 0)
        {
            acw();
        }
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LockCookie()
    {
        Monitor.Enter(acv());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void UnlockCookie()
    {
        Monitor.Exit(acv());
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryLockCookie()
    {
        bool result = false;
        if (HasCookie())
        {
            LockCookie();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryUnlockCookie()
    {
        bool result = false;
        if (HasCookie())
        {
            UnlockCookie();
            result = true;
        }
        return result;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AcquireInitGuard()
    {
        EnsureCookie();
        return HasCookie();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseInitGuard()
    {
        ReleaseCookieRef();
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (AcquireInitGuard())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            nc = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            nd = nc;
            nb = 32uL;
            result = 1;
        }
        return result;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (AcquireInitGuard())
        {
            IntPtr intPtr = Marshal.AllocHGlobal(256);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        return 1;
    }

    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer().ToPointer();
    }
}
