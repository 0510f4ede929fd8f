/*
 * Static support code for a module that mixes native and managed code. It declares native bindings
 * to the ifcengine library, the C runtime and kernel32, plus small helpers for wide strings,
 * stateless allocators, and four binary-search-tree types (Tree1 to Tree4). The trees are walked
 * through raw node pointers and a nil sentinel node. Load and unload form one lifecycle:
 * LoadNativeModule counts the app domain in appDomainCount and runs InitializeModule, while each
 * stage writes a failure message into a GC handle so a failure can be reported with the last stage
 * reached. OnProcessUnload and CleanupAfterLoadFailure both undo that count and run the exit
 * callbacks. A cookie object, reached through cookieHandle and reference-counted by initCount,
 * acts as a Monitor lock and as the guard that must exist before the exit-callback lists are
 * allocated.
 */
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
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address that does not move, so
    /// native code and raw pointers can refer to them. The three Progress.State fields are set back
    /// to Progress.State.Unknown by their matching Reset methods.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress.State LoadProgress;

    /// <summary>
    /// Set back to false by ClearPendingUnload.
    /// </summary>
    [FixedAddressValueType]
    internal static bool unloadPending;

    [FixedAddressValueType]
    internal static Progress.State UnloadProgress;

    [FixedAddressValueType]
    internal static Progress.State RegisterProgress;

    /// <summary>
    /// Works as a once-only latch: OnProcessUnload swaps in 1 with Interlocked.Exchange and runs
    /// its body only if the old value was 0. ResetUnloadGuard sets it back to 0 so a later unload
    /// can run again.
    /// </summary>
    [FixedAddressValueType]
    internal static int unloadGuard;

    /// <summary>
    /// OnProcessUnload does nothing while this is 0, so unload work runs only after a handler has
    /// been marked registered. ResetLoadGuard clears it.
    /// </summary>
    [FixedAddressValueType]
    internal static int handlerRegistered;

    [FixedAddressValueType]
    internal static Progress.State InitProgress;

    /// <summary>
    /// Start of the app-domain exit-callback list, stored as an EncodePointer result rather than a
    /// raw address. It must be decoded before it is used.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// End of the used part of the list; _initatexit_app_domain makes it equal to the start, which
    /// marks the list as empty.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Capacity of the list in entries. It is 32 because the 256-byte block holds 32 pointers of 8
    /// bytes each.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Number of AcquireInitGuard or EnsureCookie calls not yet matched by ReleaseCookieRef. The
    /// cookie handle is freed when this returns to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int initCount;

    /// <summary>
    /// Raw GCHandle value for the cookie object. Null means no cookie has been created, and
    /// GetCookieValue then returns null.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static void* cookieHandle;

    /// <summary>
    /// This and the EncodePointer/DecodePointer pair below support pointers that are stored in
    /// encoded form, such as the exit-list starts set in _initatexit_m and _initatexit_app_domain.
    /// </summary>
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

    /// <summary>
    /// Releases a native sbyte buffer through the C runtime entry point named in the attribute.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??_V@YAXPEAX@Z", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void FreeString(sbyte* p0);

    /// <summary>
    /// ifcengine bindings. Models and instances travel as 64-bit long handles, and extra results
    /// come back through long*, float* or void* out-pointers. SetLastError makes the runtime
    /// capture the Win32 last error after each call, which Marshal.GetLastWin32Error can read.
    /// </summary>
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

    /// <summary>
    /// Called by CloseIfcFile with the handle in globalIfcModel, which is zeroed right after the
    /// call.
    /// </summary>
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

    /// <summary>
    /// Fills caller-supplied float and long buffers. The caller must size them, because nothing
    /// here checks their length.
    /// </summary>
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

    /// <summary>
    /// Returns a pointer to an aggregate. sdaiGetMemberCount and engiGetAggrElement take that same
    /// long* form.
    /// </summary>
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

    /// <summary>
    /// This free and the free(void*) binding further down bind to the same C-runtime entry point
    /// and differ only in pointer type.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void free(sbyte* p0);

    /// <summary>
    /// The C-runtime allocator behind InitInteropBuffer. It returns null when it cannot allocate.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe void* malloc(ulong p0);

    /// <summary>
    /// The __Cxx bindings and the ConstructException/DestroyException pair below are C++ runtime
    /// hooks for registering, filtering and raising native exceptions from managed frames.
    /// </summary>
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
    internal static extern unsafe void free(void* p0);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??1exception@std@@UEAA@XZ", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyException(exception* p0);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("MSVCR100.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "??0exception@std@@QEAA@AEBQEBD@Z", ExactSpelling = true, PreserveSig = true, SetLastError = true)]
    internal static extern unsafe exception* ConstructException(exception* p0, sbyte** p1);

    /// <summary>
    /// Win32 conversion from UTF-16 to a multibyte code page. The last two arguments are the
    /// default-character string and a flag that reports whether it was used.
    /// </summary>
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

    /// <summary>
    /// Runs the C runtime's exit processing. RunExitCallbacks calls it only when
    /// initializedNativeFromModule is set.
    /// </summary>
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

    /// <summary>
    /// Returns _Where unchanged and allocates nothing, so the object is built in memory the caller
    /// already owns. The size argument is ignored.
    /// </summary>
    internal unsafe static void* @new(ulong __unnamed000, void* _Where)
    {
        return _Where;
    }

    internal unsafe static void delete(void* p0, void* p1)
    {
    }

    /// <summary>
    /// memmove counts bytes but this helper counts UTF-16 chars, so the count is doubled. For
    /// example, _N = 5 moves 10 bytes. memmove copes with overlapping source and destination.
    /// </summary>
    internal unsafe static char* wmemmove(char* _S1, char* _S2, ulong _N)
    {
        char* result = (char*)memmove(_S1, _S2, _N * 2uL);
        return result;
    }

    /// <summary>
    /// Compares _Count chars (not bytes) through wmemcmp and returns its negative, zero or positive
    /// result unchanged.
    /// </summary>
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

    /// <summary>
    /// Goes through wmemmove, so overlapping ranges are handled and the count is in chars.
    /// </summary>
    internal unsafe static char* MoveWideChars(char* _First1, char* _First2, ulong _Count)
    {
        char* result = wmemmove(_First1, _First2, _Count);
        return result;
    }

    /// <summary>
    /// Copies a single UTF-16 char from _Right to _Left.
    /// </summary>
    internal unsafe static void CopyWideChar(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    internal unsafe static void AdoptIterator(_Iterator_base0* _This, void* _Parent)
    {
    }

    /// <summary>
    /// The map's memory begins with its tree, so the pointer cast is valid and destruction is left
    /// to DestroyTree1. DestroyMap2, DestroySet3 and DestroySet4 follow the same pattern with their
    /// own tree types.
    /// </summary>
    internal unsafe static void DestroyMap1(Map1* p1)
    {
        DestroyTree1((Tree1*)p1);
    }

    internal unsafe static void DestroyMap2(Map2* p1)
    {
        DestroyTree2((Tree2*)p1);
    }

    internal unsafe static void DestroySet3(Set3* p1)
    {
        DestroyTree3((Tree3*)p1);
    }

    internal unsafe static void DestroySet4(Set4* p1)
    {
        DestroyTree4((Tree4*)p1);
    }

    /// <summary>
    /// The pair begins with its base part, so destruction is handed to DestroyPairBase1.
    /// </summary>
    internal unsafe static void DestroyPair1(Pair1* p1)
    {
        DestroyPairBase1((PairBase1*)p1);
    }

    /// <summary>
    /// Releases the engine model and the item tree, zeroing each global after it is released. A
    /// second call finds both empty and does nothing, and either part may already be empty.
    /// </summary>
    internal unsafe static void CloseIfcFile()
    {
        if (globalIfcModel != 0)
        {
            // Closes through the engine before the handle is cleared, because clearing it first
            // would lose the only handle to the open model.
            sdaiCloseModel(globalIfcModel);
            globalIfcModel = 0L;
        }
        if (baseIfcItem != null)
        {
            // Removes the nested items starting at baseIfcItem before the root pointer is nulled.
            RemoveNestedIfcItem(baseIfcItem);
            baseIfcItem = null;
        }
    }

    /// <summary>
    /// Builds a string from a terminated char pointer through AssignString. The result is p1
    /// itself.
    /// </summary>
    internal unsafe static wstring* ConstructString(wstring* p1, char* _Ptr)
    {
        wstring* result = AssignString(p1, _Ptr);
        return result;
    }

    /// <summary>
    /// Points the begin iterator at the first char of the string's buffer and records the string as
    /// its container.
    /// </summary>
    internal unsafe static StringIterator* GetBeginIterator(wstring* p1, StringIterator* __that)
    {
        InitStringIterator(__that, StringBuffer(p1), (_Container_base0*)p1);
        return __that;
    }

    internal unsafe static wstring* AssignString(wstring* p1, char* _Ptr)
    {
        // Measures _Ptr with StringLength first, so _Ptr must be terminated. That length decides
        // how many chars Assign copies.
        wstring* result = Assign(p1, _Ptr, StringLength(_Ptr));
        return result;
    }

    /// <summary>
    /// The allocators in this file hold no state, so their constructors, destructors and copy
    /// constructors return p1 or do nothing.
    /// </summary>
    internal unsafe static void DestroyAllocator(Allocator* _That)
    {
    }

    internal unsafe static CharAllocator* InitCharAllocator(CharAllocator* p1)
    {
        return p1;
    }

    [SpecialName]
    internal unsafe static CharAllocator* InitCharAllocator(CharAllocator* p1, CharAllocator* _Al)
    {
        return p1;
    }

    internal unsafe static ValueAllocator1* InitValueAllocator1(ValueAllocator1* p1)
    {
        return p1;
    }

    internal unsafe static ValueAllocator2* InitValueAllocator2(ValueAllocator2* p1)
    {
        return p1;
    }

    internal unsafe static ValueAllocator3* InitValueAllocator3(ValueAllocator3* p1)
    {
        return p1;
    }

    internal unsafe static ValueAllocator4* InitValueAllocator4(ValueAllocator4* p1)
    {
        return p1;
    }

    /// <summary>
    /// Delegates to the const-iterator setup; a mutable string iterator has the same layout as the
    /// const one.
    /// </summary>
    internal unsafe static StringIterator* InitStringIterator(StringIterator* p1, char* _Parg, _Container_base0* _Pstring)
    {
        InitConstStringIterator((ConstStringIterator*)p1, _Parg, _Pstring);
        return p1;
    }

    /// <summary>
    /// Copy constructor: assigns all of _Right, from position 0 with npos as the count, into p1.
    /// </summary>
    internal unsafe static wstring* ConstructString(wstring* p1, wstring* _Right)
    {
        wstring* result = CopyString(p1, _Right);
        return result;
    }

    /// <summary>
    /// The count argument is unused; the buffer is released through the native delete binding.
    /// </summary>
    internal unsafe static void DeallocateChars(CharAllocator* p1, char* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Leftmost1 returns the address of the slot that holds the leftmost node. Reading one long
    /// from that slot gives the node pointer, so the iterator starts at the smallest key.
    /// TreeBegin2, TreeBegin3 and TreeBegin4 do the same for their trees.
    /// </summary>
    internal unsafe static Iterator1* TreeBegin1(Tree1* p1, Iterator1* __result)
    {
        InitIterator1(__result, (TreeNod1._Node*)*(long*)Leftmost1(p1), (TreeVal1*)p1);
        return __result;
    }

    [SpecialName]
    internal unsafe static ValueAllocator1* InitValueAllocator1(ValueAllocator1* p1, ValueAllocator1* _Right)
    {
        return p1;
    }

    /// <summary>
    /// Ignores the node count and frees the node storage with the native delete.
    /// </summary>
    internal unsafe static void DeallocateNode1(NodeAllocator1* p1, TreeNod1._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal unsafe static Iterator2* TreeBegin2(Tree2* p1, Iterator2* __result)
    {
        InitIterator2(__result, (TreeNod2._Node*)*(long*)Leftmost2(p1), (TreeVal2*)p1);
        return __result;
    }

    [SpecialName]
    internal unsafe static ValueAllocator2* InitValueAllocator2(ValueAllocator2* p1, ValueAllocator2* _Al)
    {
        return p1;
    }

    internal unsafe static void DeallocateNode2(NodeAllocator2* p1, TreeNod2._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal unsafe static Iterator3* TreeBegin3(Tree3* p1, Iterator3* __result)
    {
        InitIterator3(__result, (TreeNod3._Node*)*(long*)Leftmost3(p1), (TreeVal3*)p1);
        return __result;
    }

    [SpecialName]
    internal unsafe static ValueAllocator3* InitValueAllocator3(ValueAllocator3* p1, ValueAllocator3* _Al)
    {
        return p1;
    }

    internal unsafe static void DeallocateNode3(NodeAllocator3* p1, TreeNod3._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    internal unsafe static Iterator4* TreeBegin4(Tree4* p1, Iterator4* __result)
    {
        InitIterator4(__result, (TreeNod4._Node*)*(long*)Leftmost4(p1), (TreeVal4*)p1);
        return __result;
    }

    [SpecialName]
    internal unsafe static ValueAllocator4* InitValueAllocator4(ValueAllocator4* p1, ValueAllocator4* _Al)
    {
        return p1;
    }

    internal unsafe static void DeallocateNode4(NodeAllocator4* p1, TreeNod4._Node* _Ptr, ulong __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Records the container (AdoptIterator does nothing), then stores the char pointer in the
    /// iterator's first 8 bytes. That is the word that dereference and increment read.
    /// </summary>
    internal unsafe static ConstStringIterator* InitConstStringIterator(ConstStringIterator* p1, char* _Parg, _Container_base0* _Pstring)
    {
        AdoptIterator((_Iterator_base0*)p1, _Pstring);
        *(long*)p1 = (long)_Parg;
        return p1;
    }

    internal unsafe static wstring* CopyString(wstring* p1, wstring* _Right)
    {
        // npos as the count means "to the end of _Right", so the whole string is copied from
        // offset 0.
        wstring* result = Assign(p1, _Right, 0uL, npos);
        return result;
    }

    /// <summary>
    /// The left-child pointer is the node's first field, so the node address is also the address of
    /// its left slot. LeftOf2, LeftOf3 and LeftOf4 rely on the same layout.
    /// </summary>
    internal unsafe static TreeNod1._Node** LeftOf1(TreeNod1._Node* _Pnode)
    {
        TreeNod1._Node** result = (TreeNod1._Node**)_Pnode;
        return result;
    }

    /// <summary>
    /// Allocation goes through NewNodes1 with a zero second argument; the allocator object itself
    /// is not read.
    /// </summary>
    internal unsafe static TreeNod1._Node* AllocateNode1(NodeAllocator1* p1, ulong _Count)
    {
        TreeNod1._Node* result = NewNodes1(_Count, 0L);
        return result;
    }

    internal unsafe static TreeNod2._Node** LeftOf2(TreeNod2._Node* _Pnode)
    {
        TreeNod2._Node** result = (TreeNod2._Node**)_Pnode;
        return result;
    }

    internal unsafe static TreeNod2._Node* AllocateNode2(NodeAllocator2* p1, ulong _Count)
    {
        TreeNod2._Node* result = NewNodes2(_Count, 0L);
        return result;
    }

    internal unsafe static TreeNod3._Node** LeftOf3(TreeNod3._Node* _Pnode)
    {
        TreeNod3._Node** result = (TreeNod3._Node**)_Pnode;
        return result;
    }

    internal unsafe static TreeNod3._Node* AllocateNode3(NodeAllocator3* p1, ulong _Count)
    {
        TreeNod3._Node* result = NewNodes3(_Count, 0L);
        return result;
    }

    internal unsafe static TreeNod4._Node** LeftOf4(TreeNod4._Node* _Pnode)
    {
        TreeNod4._Node** result = (TreeNod4._Node**)_Pnode;
        return result;
    }

    internal unsafe static TreeNod4._Node* AllocateNode4(NodeAllocator4* p1, ulong _Count)
    {
        TreeNod4._Node* result = NewNodes4(_Count, 0L);
        return result;
    }

    /// <summary>
    /// Delegates to the const-iterator setup, which stores the node pointer and the owning tree.
    /// </summary>
    internal unsafe static Iterator1* InitIterator1(Iterator1* p1, TreeNod1._Node* _Pnode, TreeVal1* _Plist)
    {
        InitConstIterator1((ConstIterator1*)p1, _Pnode, _Plist);
        return p1;
    }

    /// <summary>
    /// Two iterators are equal when their stored node pointers match. Which tree they belong to is
    /// not compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals1(ConstIterator1* p1, ConstIterator1* _Right)
    {
        return *(long*)p1 == *(long*)_Right;
    }

    /// <summary>
    /// Defined as the negation of IteratorEquals1 so the two can never disagree. The 2, 3 and 4
    /// variants below follow the same pattern.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsDiffer1(ConstIterator1* p1, ConstIterator1* _Right)
    {
        return !IteratorEquals1(p1, _Right);
    }

    internal unsafe static Iterator2* InitIterator2(Iterator2* p1, TreeNod2._Node* _Pnode, TreeVal2* _Plist)
    {
        InitConstIterator2((ConstIterator2*)p1, _Pnode, _Plist);
        return p1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals2(ConstIterator2* p1, ConstIterator2* _Right)
    {
        return *(long*)p1 == *(long*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsDiffer2(ConstIterator2* p1, ConstIterator2* _Right)
    {
        return !IteratorEquals2(p1, _Right);
    }

    internal unsafe static Iterator3* InitIterator3(Iterator3* p1, TreeNod3._Node* _Pnode, TreeVal3* _Plist)
    {
        InitRawIterator3((RawIterator3*)p1, _Pnode, _Plist);
        return p1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals3(Iterator3* p1, Iterator3* _Right)
    {
        return *(long*)p1 == *(long*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsDiffer3(Iterator3* p1, Iterator3* _Right)
    {
        return !IteratorEquals3(p1, _Right);
    }

    internal unsafe static Iterator4* InitIterator4(Iterator4* p1, TreeNod4._Node* _Pnode, TreeVal4* _Plist)
    {
        InitRawIterator4((RawIterator4*)p1, _Pnode, _Plist);
        return p1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorEquals4(Iterator4* p1, Iterator4* _Right)
    {
        return *(long*)p1 == *(long*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsDiffer4(Iterator4* p1, Iterator4* _Right)
    {
        return !IteratorEquals4(p1, _Right);
    }

    /// <summary>
    /// Allocation goes through NewChars with a zero hint. The result is cast to char*, and _Count
    /// is passed as given.
    /// </summary>
    internal unsafe static char* AllocateChars(CharAllocator* p1, ulong _Count)
    {
        char* result = (char*)NewChars(_Count, 0L);
        return result;
    }

    /// <summary>
    /// The limit is long.MaxValue. The zero check would only raise a zero limit to 1, and this
    /// constant is never zero.
    /// </summary>
    internal unsafe static ulong MaxCharCount(CharAllocator* p1)
    {
        ulong count = long.MaxValue;
        ulong result = (0uL < count) ? count : 1uL;
        return result;
    }

    /// <summary>
    /// Follows right children until the next right child is the nil sentinel, which gives the
    /// largest node in the subtree rooted at _Pnode. MaxNode2 to MaxNode4 do the same for their
    /// trees.
    /// </summary>
    internal unsafe static TreeNod1._Node* MaxNode1(TreeNod1._Node* _Pnode)
    {
        while (*IsNilOf1((TreeNod1._Node*)*(long*)RightOf1(_Pnode)) == 0)
        {
            _Pnode = (TreeNod1._Node*)*(long*)RightOf1(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// Follows left children until the next left child is nil, which gives the smallest node of the
    /// subtree. NextNode1 uses this to step into a right subtree.
    /// </summary>
    internal unsafe static TreeNod1._Node* MinNode1(TreeNod1._Node* _Pnode)
    {
        while (*IsNilOf1((TreeNod1._Node*)*(long*)LeftOf1(_Pnode)) == 0)
        {
            _Pnode = (TreeNod1._Node*)*(long*)LeftOf1(_Pnode);
        }
        return _Pnode;
    }

    /// <summary>
    /// The comparator argument is dropped because LessLong carries no state; key comparison happens
    /// in LessThan.
    /// </summary>
    internal unsafe static Traits1* InitTraits1(Traits1* p1, LessLong _Parg)
    {
        return p1;
    }

    internal unsafe static TreeNod2._Node* MaxNode2(TreeNod2._Node* _Pnode)
    {
        while (*IsNilOf2((TreeNod2._Node*)*(long*)RightOf2(_Pnode)) == 0)
        {
            _Pnode = (TreeNod2._Node*)*(long*)RightOf2(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static TreeNod2._Node* MinNode2(TreeNod2._Node* _Pnode)
    {
        while (*IsNilOf2((TreeNod2._Node*)*(long*)LeftOf2(_Pnode)) == 0)
        {
            _Pnode = (TreeNod2._Node*)*(long*)LeftOf2(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static Traits2* InitTraits2(Traits2* p1, LessLong _Parg)
    {
        return p1;
    }

    internal unsafe static TreeNod3._Node* MaxNode3(TreeNod3._Node* _Pnode)
    {
        while (*IsNilOf3((TreeNod3._Node*)*(long*)RightOf3(_Pnode)) == 0)
        {
            _Pnode = (TreeNod3._Node*)*(long*)RightOf3(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static TreeNod3._Node* MinNode3(TreeNod3._Node* _Pnode)
    {
        while (*IsNilOf3((TreeNod3._Node*)*(long*)LeftOf3(_Pnode)) == 0)
        {
            _Pnode = (TreeNod3._Node*)*(long*)LeftOf3(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static Traits3* InitTraits3(Traits3* p1, LessItem _Parg)
    {
        return p1;
    }

    internal unsafe static TreeNod4._Node* MaxNode4(TreeNod4._Node* _Pnode)
    {
        while (*IsNilOf4((TreeNod4._Node*)*(long*)RightOf4(_Pnode)) == 0)
        {
            _Pnode = (TreeNod4._Node*)*(long*)RightOf4(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static TreeNod4._Node* MinNode4(TreeNod4._Node* _Pnode)
    {
        while (*IsNilOf4((TreeNod4._Node*)*(long*)LeftOf4(_Pnode)) == 0)
        {
            _Pnode = (TreeNod4._Node*)*(long*)LeftOf4(_Pnode);
        }
        return _Pnode;
    }

    internal unsafe static Traits4* InitTraits4(Traits4* p1, LessLong _Parg)
    {
        return p1;
    }

    internal unsafe static ConstIterator1* InitConstIterator1(ConstIterator1* p1, TreeNod1._Node* _Pnode, TreeVal1* _Plist)
    {
        InitRawIterator1((RawIterator1*)p1, _Pnode, _Plist);
        return p1;
    }

    /// <summary>
    /// Advances in key order by one step through NextNode1 and returns the same iterator so calls
    /// can be chained.
    /// </summary>
    internal unsafe static ConstIterator1* IncrementConstIterator1(ConstIterator1* p1)
    {
        NextNode1((RawIterator1*)p1);
        return p1;
    }

    /// <summary>
    /// The iterator's first word is the current node pointer; this reads it back.
    /// </summary>
    internal unsafe static TreeNod1._Node* NodeOf1(RawIterator1* p1)
    {
        TreeNod1._Node* result = (TreeNod1._Node*)*(long*)p1;
        return result;
    }

    internal unsafe static ConstIterator2* InitConstIterator2(ConstIterator2* p1, TreeNod2._Node* _Pnode, TreeVal2* _Plist)
    {
        InitRawIterator2((RawIterator2*)p1, _Pnode, _Plist);
        return p1;
    }

    internal unsafe static ConstIterator2* IncrementConstIterator2(ConstIterator2* p1)
    {
        NextNode2((RawIterator2*)p1);
        return p1;
    }

    internal unsafe static TreeNod2._Node* NodeOf2(RawIterator2* p1)
    {
        TreeNod2._Node* result = (TreeNod2._Node*)*(long*)p1;
        return result;
    }

    /// <summary>
    /// Tree 3 and tree 4 iterators advance the raw iterator directly instead of going through a
    /// const-iterator layer.
    /// </summary>
    internal unsafe static Iterator3* IncrementIterator3(Iterator3* p1)
    {
        NextNode3((RawIterator3*)p1);
        return p1;
    }

    /// <summary>
    /// Stores the node pointer before recording the container. The recording does nothing here, so
    /// the order has no effect on the result.
    /// </summary>
    internal unsafe static RawIterator3* InitRawIterator3(RawIterator3* p1, TreeNod3._Node* _Pnode, TreeVal3* _Plist)
    {
        *(long*)p1 = (long)_Pnode;
        AdoptIterator((_Iterator_base0*)p1, _Plist);
        return p1;
    }

    internal unsafe static TreeNod3._Node* NodeOf3(RawIterator3* p1)
    {
        TreeNod3._Node* result = (TreeNod3._Node*)*(long*)p1;
        return result;
    }

    internal unsafe static Iterator4* IncrementIterator4(Iterator4* p1)
    {
        NextNode4((RawIterator4*)p1);
        return p1;
    }

    internal unsafe static RawIterator4* InitRawIterator4(RawIterator4* p1, TreeNod4._Node* _Pnode, TreeVal4* _Plist)
    {
        *(long*)p1 = (long)_Pnode;
        AdoptIterator((_Iterator_base0*)p1, _Plist);
        return p1;
    }

    internal unsafe static TreeNod4._Node* NodeOf4(RawIterator4* p1)
    {
        TreeNod4._Node* result = (TreeNod4._Node*)*(long*)p1;
        return result;
    }

    /// <summary>
    /// Same two-step setup as InitRawIterator3, for tree 1 nodes.
    /// </summary>
    internal unsafe static RawIterator1* InitRawIterator1(RawIterator1* p1, TreeNod1._Node* _Pnode, TreeVal1* _Plist)
    {
        *(long*)p1 = (long)_Pnode;
        AdoptIterator((_Iterator_base0*)p1, _Plist);
        return p1;
    }

    /// <summary>
    /// Moves to the in-order successor. An iterator on the nil node (end) stays there. A node with
    /// a right subtree moves to that subtree's minimum. Otherwise it climbs while it is its
    /// parent's right child and stops at the first parent reached from the left. In a tree with 5
    /// at the root and children 3 and 8, the step from 3 gives 5, and the step from 8 climbs to 5,
    /// whose parent is nil, so the iterator ends on nil (end).
    /// </summary>
    internal unsafe static RawIterator1* NextNode1(RawIterator1* p1)
    {
        if (*IsNilOf1((TreeNod1._Node*)*(long*)p1) != 0)
        {
        }
        else if (*IsNilOf1((TreeNod1._Node*)*(long*)RightOf1((TreeNod1._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MinNode1((TreeNod1._Node*)*(long*)RightOf1((TreeNod1._Node*)*(long*)p1));
        }
        else
        {
            // Holds the last parent inspected; after the loop it is the successor, or the nil node
            // when the walk ran off the top.
            TreeNod1._Node* _Pnodea;
            while (true)
            {
                _Pnodea = (TreeNod1._Node*)*(long*)ParentOf1((TreeNod1._Node*)*(long*)p1);
                // Stops on a nil parent (top of the tree) or when the current node is not its
                // parent's right child, which is the point where the successor is the parent.
                if (*IsNilOf1(_Pnodea) != 0 || *(long*)p1 != *(long*)RightOf1(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            *(long*)p1 = (long)_Pnodea;
        }
        return p1;
    }

    internal unsafe static RawIterator2* InitRawIterator2(RawIterator2* p1, TreeNod2._Node* _Pnode, TreeVal2* _Plist)
    {
        *(long*)p1 = (long)_Pnode;
        AdoptIterator((_Iterator_base0*)p1, _Plist);
        return p1;
    }

    /// <summary>
    /// Same successor walk as NextNode1, applied to tree 2 nodes.
    /// </summary>
    internal unsafe static RawIterator2* NextNode2(RawIterator2* p1)
    {
        if (*IsNilOf2((TreeNod2._Node*)*(long*)p1) != 0)
        {
        }
        else if (*IsNilOf2((TreeNod2._Node*)*(long*)RightOf2((TreeNod2._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MinNode2((TreeNod2._Node*)*(long*)RightOf2((TreeNod2._Node*)*(long*)p1));
        }
        else
        {
            TreeNod2._Node* _Pnodea;
            while (true)
            {
                _Pnodea = (TreeNod2._Node*)*(long*)ParentOf2((TreeNod2._Node*)*(long*)p1);
                if (*IsNilOf2(_Pnodea) != 0 || *(long*)p1 != *(long*)RightOf2(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            *(long*)p1 = (long)_Pnodea;
        }
        return p1;
    }

    /// <summary>
    /// Same successor walk as NextNode1, applied to tree 3 nodes.
    /// </summary>
    internal unsafe static RawIterator3* NextNode3(RawIterator3* p1)
    {
        if (*IsNilOf3((TreeNod3._Node*)*(long*)p1) != 0)
        {
        }
        else if (*IsNilOf3((TreeNod3._Node*)*(long*)RightOf3((TreeNod3._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MinNode3((TreeNod3._Node*)*(long*)RightOf3((TreeNod3._Node*)*(long*)p1));
        }
        else
        {
            TreeNod3._Node* _Pnodea;
            while (true)
            {
                _Pnodea = (TreeNod3._Node*)*(long*)ParentOf3((TreeNod3._Node*)*(long*)p1);
                if (*IsNilOf3(_Pnodea) != 0 || *(long*)p1 != *(long*)RightOf3(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            *(long*)p1 = (long)_Pnodea;
        }
        return p1;
    }

    /// <summary>
    /// Same successor walk as NextNode1, applied to tree 4 nodes.
    /// </summary>
    internal unsafe static RawIterator4* NextNode4(RawIterator4* p1)
    {
        if (*IsNilOf4((TreeNod4._Node*)*(long*)p1) != 0)
        {
        }
        else if (*IsNilOf4((TreeNod4._Node*)*(long*)RightOf4((TreeNod4._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MinNode4((TreeNod4._Node*)*(long*)RightOf4((TreeNod4._Node*)*(long*)p1));
        }
        else
        {
            TreeNod4._Node* _Pnodea;
            while (true)
            {
                _Pnodea = (TreeNod4._Node*)*(long*)ParentOf4((TreeNod4._Node*)*(long*)p1);
                if (*IsNilOf4(_Pnodea) != 0 || *(long*)p1 != *(long*)RightOf4(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            *(long*)p1 = (long)_Pnodea;
        }
        return p1;
    }

    /// <summary>
    /// Builds a pair from a long key and a char* value. The Move helpers return their pointers
    /// unchanged, so both values are read straight from the caller's storage.
    /// </summary>
    internal unsafe static Pair1* InitPair1(Pair1* p1, long* _Val1, char** _Val2)
    {
        InitPairBase1((PairBase1*)p1, MoveLong(_Val1), MoveChars(_Val2));
        return p1;
    }

    /// <summary>
    /// BuyNode1 makes a node holding a copy of the pair and InsertNode1 links it into the tree. The
    /// outcome (iterator plus flag) is written into __result1, which is also returned.
    /// </summary>
    internal unsafe static InsertResult1* InsertPair1(Tree1* p1, InsertResult1* __result1, Pair1* _Val)
    {
        InsertNode1(p1, __result1, BuyNode1((TreeVal1*)p1, MovePair1(_Val)), false);
        return __result1;
    }

    /// <summary>
    /// Same as InitPair1, but with an item-pointer value.
    /// </summary>
    internal unsafe static Pair2* InitPair2(Pair2* p1, long* _Val1, STRUCT__IFC__ITEM** _Val2)
    {
        InitPairBase2((PairBase2*)p1, MoveLong(_Val1), MoveItem(_Val2));
        return p1;
    }

    /// <summary>
    /// Tree 2 version of InsertPair1, with the same flow through BuyNode2 and InsertNode2.
    /// </summary>
    internal unsafe static InsertResult2* InsertPair2(Tree2* p1, InsertResult2* __result1, Pair2* _Val)
    {
        InsertNode2(p1, __result1, BuyNode2((TreeVal2*)p1, MovePair2(_Val)), false);
        return __result1;
    }

    /// <summary>
    /// AllocatorsEqual always returns true, so this always returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocatorsDiffer(CharAllocator* _Left, CharAllocator* _Right)
    {
        return !AllocatorsEqual(_Left, _Right);
    }

    /// <summary>
    /// These Forward helpers return their argument unchanged.
    /// </summary>
    internal unsafe static CharAllocator* ForwardAllocator(CharAllocator* _Arg)
    {
        return _Arg;
    }

    internal unsafe static wstring* ForwardString(wstring* _Arg)
    {
        return _Arg;
    }

    internal unsafe static NodeValue1* ForwardNodeValue1(NodeValue1* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Destroys the value in place through the allocator; the node's memory is released separately
    /// by DeallocateNode1.
    /// </summary>
    internal unsafe static void DestroyNodeValue1(ValueAllocator1* _Alval, NodeValue1* _Pdest)
    {
        DestroyValue1(_Alval, _Pdest);
    }

    internal unsafe static NodeAllocator1* InitNodeAllocator1(NodeAllocator1* p1, ValueAllocator1* p2)
    {
        return p1;
    }

    internal unsafe static NodeValue2* ForwardNodeValue2(NodeValue2* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyNodeValue2(ValueAllocator2* _Alval, NodeValue2* _Pdest)
    {
        DestroyValue2(_Alval, _Pdest);
    }

    internal unsafe static NodeAllocator2* InitNodeAllocator2(NodeAllocator2* p1, ValueAllocator2* p2)
    {
        return p1;
    }

    internal unsafe static STRUCT__IFC__ITEM** ForwardItemValue(STRUCT__IFC__ITEM** _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyItemValue(ValueAllocator3* _Alval, STRUCT__IFC__ITEM** _Pdest)
    {
        DestroyValue3(_Alval, _Pdest);
    }

    internal unsafe static NodeAllocator3* InitNodeAllocator3(NodeAllocator3* p1, ValueAllocator3* p2)
    {
        return p1;
    }

    internal unsafe static long* ForwardLongValue(long* _Val)
    {
        return _Val;
    }

    internal unsafe static void DestroyLongValue(ValueAllocator4* _Alval, long* _Pdest)
    {
        DestroyValue4(_Alval, _Pdest);
    }

    internal unsafe static NodeAllocator4* InitNodeAllocator4(NodeAllocator4* p1, ValueAllocator4* p2)
    {
        return p1;
    }

    /// <summary>
    /// Runs only the pair's member destruction. Through DestructPair1 the flags are 0, so the
    /// storage itself is not freed.
    /// </summary>
    internal unsafe static void DestroyValue1(ValueAllocator1* p1, NodeValue1* _Ptr)
    {
        DestructPair1(_Ptr);
    }

    /// <summary>
    /// Value types 2, 3 and 4 need no destruction, so their destruct helpers are empty.
    /// </summary>
    internal unsafe static void DestroyValue2(ValueAllocator2* p1, NodeValue2* _Ptr)
    {
        DestructPair2(_Ptr);
    }

    internal unsafe static void DestroyValue3(ValueAllocator3* p1, STRUCT__IFC__ITEM** _Ptr)
    {
        DestructItem(_Ptr);
    }

    internal unsafe static void DestroyValue4(ValueAllocator4* p1, long* _Ptr)
    {
        DestructLong(_Ptr);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringIteratorsDiffer(ConstStringIterator* p1, ConstStringIterator* _Right)
    {
        return !StringIteratorsEqual(p1, _Right);
    }

    /// <summary>
    /// The key is the first field of the stored value, so the value pointer is returned cast to a
    /// key pointer.
    /// </summary>
    internal unsafe static long* KeyOf1(TreeNod1._Node* _Pnode)
    {
        long* result = KeyFromValue1(ValueOf1(_Pnode));
        return result;
    }

    /// <summary>
    /// Strict less-than on the pointed-to longs, so equal keys compare as not-less both ways. For
    /// example, 4 against 4 gives false in either order.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool LessThan(LessLong* p1, long* _Left, long* _Right)
    {
        return *_Left < *_Right;
    }

    internal unsafe static long* KeyOf2(TreeNod2._Node* _Pnode)
    {
        long* result = KeyFromValue2(ValueOf2(_Pnode));
        return result;
    }

    /// <summary>
    /// Fills the pair's base with an iterator and a bool flag; the Move helpers pass both pointers
    /// straight through.
    /// </summary>
    internal unsafe static InsertResult1* InitInsertResult1(InsertResult1* p1, Iterator1* _Val1, bool* _Val2)
    {
        InitInsertResultBase1((InsertResultBase1*)p1, MoveIterator1(_Val1), MoveFlag(_Val2));
        return p1;
    }

    internal unsafe static Iterator1* DecrementIterator1(Iterator1* p1)
    {
        DecrementConstIterator1((ConstIterator1*)p1);
        return p1;
    }

    /// <summary>
    /// The compatibility check does nothing, so equality comes down to the raw char pointers
    /// matching.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringIteratorsEqual(ConstStringIterator* p1, ConstStringIterator* _Right)
    {
        CheckCompatible(p1, _Right);
        return *(long*)p1 == *(long*)_Right;
    }

    internal unsafe static InsertResult2* InitInsertResult2(InsertResult2* p1, Iterator2* _Val1, bool* _Val2)
    {
        InitInsertResultBase2((InsertResultBase2*)p1, MoveIterator2(_Val1), MoveFlag(_Val2));
        return p1;
    }

    internal unsafe static Iterator2* DecrementIterator2(Iterator2* p1)
    {
        DecrementConstIterator2((ConstIterator2*)p1);
        return p1;
    }

    /// <summary>
    /// Steps back through PreviousNode1 and returns the same iterator.
    /// </summary>
    internal unsafe static ConstIterator1* DecrementConstIterator1(ConstIterator1* p1)
    {
        PreviousNode1((RawIterator1*)p1);
        return p1;
    }

    internal unsafe static void CheckCompatible(ConstStringIterator* p1, ConstStringIterator* p2)
    {
    }

    internal unsafe static ConstIterator2* DecrementConstIterator2(ConstIterator2* p1)
    {
        PreviousNode2((RawIterator2*)p1);
        return p1;
    }

    /// <summary>
    /// A fixed upper bound on node count. The zero guard never applies because the constant is
    /// non-zero.
    /// </summary>
    internal unsafe static ulong MaxNodeCount1(ValueAllocator1* p1)
    {
        ulong count = 384307168202282325uL;
        ulong result = (0uL < count) ? count : 1uL;
        return result;
    }

    /// <summary>
    /// Fixed bound for tree 2 values, handled the same way as MaxNodeCount1.
    /// </summary>
    internal unsafe static ulong MaxNodeCount2(ValueAllocator2* p1)
    {
        ulong count = 1152921504606846975uL;
        ulong result = (0uL < count) ? count : 1uL;
        return result;
    }

    /// <summary>
    /// Moves to the in-order predecessor. From the nil node (end) it jumps to the node held in
    /// nil's right slot. A node with a left subtree moves to that subtree's maximum. Otherwise it
    /// climbs while it is its parent's left child. In the tree 5 over 3 and 8, stepping back from 8
    /// gives 5, while stepping back from 3 climbs to 5 and then lands on 5's nil parent.
    /// </summary>
    internal unsafe static RawIterator1* PreviousNode1(RawIterator1* p1)
    {
        TreeNod1._Node* _Pnodea;
        if (*IsNilOf1((TreeNod1._Node*)*(long*)p1) != 0)
        {
            *(long*)p1 = *(long*)RightOf1((TreeNod1._Node*)*(long*)p1);
        }
        else if (*IsNilOf1((TreeNod1._Node*)*(long*)LeftOf1((TreeNod1._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MaxNode1((TreeNod1._Node*)*(long*)LeftOf1((TreeNod1._Node*)*(long*)p1));
        }
        else
        {
            // Climbs as long as the current node is the left child of a non-nil parent. The first
            // parent reached from the right is the predecessor.
            while (true)
            {
                _Pnodea = (TreeNod1._Node*)*(long*)ParentOf1((TreeNod1._Node*)*(long*)p1);
                if (*IsNilOf1(_Pnodea) != 0 || *(long*)p1 != *(long*)LeftOf1(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            // Only a non-nil current node is replaced by the parent found above.
            if (*IsNilOf1((TreeNod1._Node*)*(long*)p1) == 0)
            {
                *(long*)p1 = (long)_Pnodea;
            }
        }
        return p1;
    }

    /// <summary>
    /// Same predecessor walk as PreviousNode1, for tree 2 nodes.
    /// </summary>
    internal unsafe static RawIterator2* PreviousNode2(RawIterator2* p1)
    {
        TreeNod2._Node* _Pnodea;
        if (*IsNilOf2((TreeNod2._Node*)*(long*)p1) != 0)
        {
            *(long*)p1 = *(long*)RightOf2((TreeNod2._Node*)*(long*)p1);
        }
        else if (*IsNilOf2((TreeNod2._Node*)*(long*)LeftOf2((TreeNod2._Node*)*(long*)p1)) == 0)
        {
            *(long*)p1 = (long)MaxNode2((TreeNod2._Node*)*(long*)LeftOf2((TreeNod2._Node*)*(long*)p1));
        }
        else
        {
            while (true)
            {
                _Pnodea = (TreeNod2._Node*)*(long*)ParentOf2((TreeNod2._Node*)*(long*)p1);
                if (*IsNilOf2(_Pnodea) != 0 || *(long*)p1 != *(long*)LeftOf2(_Pnodea))
                {
                    break;
                }
                *(long*)p1 = (long)_Pnodea;
            }
            if (*IsNilOf2((TreeNod2._Node*)*(long*)p1) == 0)
            {
                *(long*)p1 = (long)_Pnodea;
            }
        }
        return p1;
    }

    /// <summary>
    /// These Move helpers return their argument unchanged, so callers read the source values in
    /// place.
    /// </summary>
    internal unsafe static long* MoveLong(long* _Arg)
    {
        return _Arg;
    }

    internal unsafe static char** MoveChars(char** _Arg)
    {
        return _Arg;
    }

    internal unsafe static Pair1* MovePair1(Pair1* _Arg)
    {
        return _Arg;
    }

    internal unsafe static STRUCT__IFC__ITEM** MoveItem(STRUCT__IFC__ITEM** _Arg)
    {
        return _Arg;
    }

    internal unsafe static Pair2* MovePair2(Pair2* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Every CharAllocator is treated as interchangeable, so storage from one may be released
    /// through another.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool AllocatorsEqual(CharAllocator* p1, CharAllocator* p2)
    {
        return true;
    }

    internal unsafe static sbyte* MoveBytes(sbyte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The key sits at offset 0 of the node value, so no arithmetic is needed.
    /// </summary>
    internal unsafe static long* KeyFromValue1(NodeValue1* _Val)
    {
        long* result = (long*)_Val;
        return result;
    }

    /// <summary>
    /// Fills the pair's base with the iterator and flag by forwarding both pointers unchanged.
    /// </summary>
    internal unsafe static InsertResult1* MakeInsertResult1(InsertResult1* p1, Iterator1* _Val1, bool* _Val2)
    {
        ForwardInsertResultBase1((InsertResultBase1*)p1, ForwardIterator1(_Val1), ForwardFlag(_Val2));
        return p1;
    }

    /// <summary>
    /// Flags 0 asks for member destruction only; the node allocator releases the memory itself.
    /// </summary>
    internal unsafe static void DestructPair1(NodeValue1* _Ptr)
    {
        DestructPairWithFlags(_Ptr, 0u);
    }

    internal unsafe static long* KeyFromValue2(NodeValue2* _Val)
    {
        long* result = (long*)_Val;
        return result;
    }

    internal unsafe static InsertResult2* MakeInsertResult2(InsertResult2* p1, Iterator2* _Val1, bool* _Val2)
    {
        ForwardInsertResultBase2((InsertResultBase2*)p1, ForwardIterator2(_Val1), ForwardFlag(_Val2));
        return p1;
    }

    internal unsafe static void DestructPair2(NodeValue2* _Ptr)
    {
    }

    internal unsafe static void DestructItem(STRUCT__IFC__ITEM** _Ptr)
    {
    }

    internal unsafe static void DestructLong(long* _Ptr)
    {
    }

    internal unsafe static Iterator1* MoveIterator1(Iterator1* _Arg)
    {
        return _Arg;
    }

    internal unsafe static bool* MoveFlag(bool* _Arg)
    {
        return _Arg;
    }

    internal unsafe static Iterator2* MoveIterator2(Iterator2* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Always destroys the members. Bit 0 of __flags also releases the storage through delete. For
    /// example, flags 1 destroys and frees, while flags 0 or 2 only destroys. The same address is
    /// returned either way.
    /// </summary>
    internal unsafe static void* DestructPairWithFlags(NodeValue1* p1, uint __flags)
    {
        DestructPairMembers(p1);
        if ((__flags & 1) != 0)
        {
            delete(p1);
        }
        return p1;
    }

    internal unsafe static void DestructPairMembers(NodeValue1* _This)
    {
        DestroyNodeValueBase1((NodeValueBase1*)_This);
    }

    /// <summary>
    /// Returns the char pointer stored in the iterator's first word.
    /// </summary>
    internal unsafe static char* StringIteratorPointer(StringIterator* p1)
    {
        char* result = (char*)*(long*)p1;
        return result;
    }

    internal unsafe static char* DereferenceStringIterator(StringIterator* p1)
    {
        char* result = DereferenceConstStringIterator((ConstStringIterator*)p1);
        return result;
    }

    internal unsafe static StringIterator* IncrementStringIterator(StringIterator* p1)
    {
        IncrementConstStringIterator((ConstStringIterator*)p1);
        return p1;
    }

    internal unsafe static char* DereferenceConstStringIterator(ConstStringIterator* p1)
    {
        char* result = (char*)*(long*)p1;
        return result;
    }

    /// <summary>
    /// Adds 2 bytes, which is one UTF-16 char. An iterator at address 0x1000 moves to 0x1002.
    /// </summary>
    internal unsafe static ConstStringIterator* IncrementConstStringIterator(ConstStringIterator* p1)
    {
        *(long*)p1 = *(long*)p1 + 2L;
        return p1;
    }

    internal unsafe static void ConstructNodeValue1(ValueAllocator1* _Alval, NodeValue1* _Pdest, Pair1* _Src)
    {
        ConstructValue1(_Alval, _Pdest, MovePair1(_Src));
    }

    internal unsafe static void ConstructNodeValue2(ValueAllocator2* _Alval, NodeValue2* _Pdest, Pair2* _Src)
    {
        ConstructValue2(_Alval, _Pdest, MovePair2(_Src));
    }

    internal unsafe static Iterator1* ForwardIterator1(Iterator1* _Arg)
    {
        return _Arg;
    }

    internal unsafe static bool* ForwardFlag(bool* _Arg)
    {
        return _Arg;
    }

    internal unsafe static Iterator2* ForwardIterator2(Iterator2* _Arg)
    {
        return _Arg;
    }

    internal unsafe static long* ForwardLong(long* _Arg)
    {
        return _Arg;
    }

    internal unsafe static STRUCT__IFC__ITEM** ForwardItem(STRUCT__IFC__ITEM** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns the start of the string's char storage through StringText.
    /// </summary>
    internal unsafe static char* StringData(wstring* p1)
    {
        char* result = StringText(p1);
        return result;
    }

    /// <summary>
    /// Stores the malloc result in the buffer's first word. On allocation failure that word is
    /// null, and callers must check GetInteropBuffer before writing.
    /// </summary>
    internal unsafe static char_buffer* InitInteropBuffer(char_buffer* _LVal, ulong _size)
    {
        *(long*)_LVal = (long)malloc(_size);
        return _LVal;
    }

    /// <summary>
    /// Frees whatever pointer the buffer holds. After ReleaseInteropBuffer that is null, and the
    /// C-runtime free ignores null.
    /// </summary>
    internal unsafe static void FreeInteropBuffer(char_buffer* p1)
    {
        free((void*)*(long*)p1);
    }

    internal unsafe static sbyte* GetInteropBuffer(char_buffer* p1)
    {
        return (sbyte*)*(long*)p1;
    }

    /// <summary>
    /// Hands ownership to the caller: the pointer is returned and the buffer's own slot is zeroed,
    /// so a later FreeInteropBuffer will not free it.
    /// </summary>
    internal unsafe static sbyte* ReleaseInteropBuffer(char_buffer* p1)
    {
        sbyte* sByte = (sbyte*)*(long*)p1;
        *(long*)p1 = 0L;
        return sByte;
    }

    /// <summary>
    /// Default-constructs the iterator through the const and raw layers, which leaves a null node
    /// pointer.
    /// </summary>
    internal unsafe static Iterator1* InitIterator1(Iterator1* p1)
    {
        InitConstIterator1((ConstIterator1*)p1);
        return p1;
    }

    internal unsafe static NodeValue1* DereferenceIterator1(Iterator1* p1)
    {
        NodeValue1* result = DereferenceIteratorValue1(p1);
        return result;
    }

    internal unsafe static NodeValue2* DereferenceIterator2(Iterator2* p1)
    {
        NodeValue2* result = DereferenceIteratorValue2(p1);
        return result;
    }

    /// <summary>
    /// Wraps the node returned by FindNode1 in an iterator tied to this tree.
    /// </summary>
    internal unsafe static Iterator1* FindKey1(Tree1* p1, Iterator1* __result, long* _Keyval)
    {
        InitIterator1(__result, FindNode1(p1, _Keyval), (TreeVal1*)p1);
        return __result;
    }

    internal unsafe static NodeValue1* DereferenceIteratorValue1(Iterator1* p1)
    {
        NodeValue1* result = DereferenceConstIterator1((ConstIterator1*)p1);
        return result;
    }

    internal unsafe static ConstIterator1* InitConstIterator1(ConstIterator1* p1)
    {
        InitRawIterator1((RawIterator1*)p1);
        return p1;
    }

    internal unsafe static NodeValue2* DereferenceIteratorValue2(Iterator2* p1)
    {
        NodeValue2* result = DereferenceConstIterator2((ConstIterator2*)p1);
        return result;
    }

    internal unsafe static Iterator2* IncrementIterator2(Iterator2* p1)
    {
        IncrementConstIterator2((ConstIterator2*)p1);
        return p1;
    }

    /// <summary>
    /// Reads the node pointer and returns the address of the value stored inside that node.
    /// </summary>
    internal unsafe static NodeValue1* DereferenceConstIterator1(ConstIterator1* p1)
    {
        NodeValue1* result = ValueOf1((TreeNod1._Node*)*(long*)p1);
        return result;
    }

    /// <summary>
    /// A default raw iterator points at no node; dereferencing it before assignment would read
    /// through null.
    /// </summary>
    internal unsafe static RawIterator1* InitRawIterator1(RawIterator1* p1)
    {
        *(long*)p1 = 0L;
        return p1;
    }

    internal unsafe static NodeValue2* DereferenceConstIterator2(ConstIterator2* p1)
    {
        NodeValue2* result = ValueOf2((TreeNod2._Node*)*(long*)p1);
        return result;
    }

    /// <summary>
    /// Decides whether managed code may run based on the loader phase. It returns true when no
    /// DllMain reason is recorded (uint.MaxValue) or when a vcclrit reason is recorded. Otherwise
    /// it returns false during DllMain reasons 0 and 1, the process detach and attach codes, and
    /// true for any other reason.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Wraps both the first failure and the failure raised while cleaning it up in one exception,
    /// so neither is lost.
    /// </summary>
    internal static void ThrowNestedLoadFailure(Exception innerException, Exception nestedException)
    {
        throw new ModuleLoadExceptionHandlerException(ModuleLoadException.Nested, innerException, nestedException);
    }

    internal static void ThrowLoadFailure(string errorMessage)
    {
        throw new ModuleLoadException(errorMessage);
    }

    internal static void ThrowLoadFailure(string errorMessage, Exception innerException)
    {
        throw new ModuleLoadException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to ModuleUninitializer's list; OnProcessUnload is registered this way
    /// during initialization.
    /// </summary>
    internal static void RegisterUnloadHandler(EventHandler handler)
    {
        ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Matches the cookie-callback signature, ignores the cookie and returns 0.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static int DoNothing(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        // True if the per-process part exists and has not run yet, or if the native part exists,
        // is not initialized and native startup is still uninitialized. A native part that is
        // already starting elsewhere is left alone.
        return (HasPerProcess() && !initializedPerProcess) || (HasNative() && !initializedNative && __native_startup_state == __enative_startup_state.__uninitialized);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLoadInProgress()
    {
        // Returns the loadInProgress flag as it stands, without any locking.
        return loadInProgress;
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

    /// <summary>
    /// The message is stored before the work, so if InitializePerProcess throws, LoadNativeModule
    /// reports this stage's text.
    /// </summary>
    [SecurityCritical]
    internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* _This)
    {
        SetHandleMessage((gcroot*)_This, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializePerProcess();
    }

    /// <summary>
    /// Sets the stage message and then registers OnProcessUnload, so a failed registration is
    /// reported with this text.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void InitializeUninitializer(LanguageSupport* _This)
    {
        SetHandleMessage((gcroot*)_This, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new EventHandler(OnProcessUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callbacks before clearing initializedPerProcess. The C runtime is shut down
    /// only when this module started it; the startup state then goes back to uninitialized so a
    /// later load can start it again. initializedNative is cleared in both cases.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int RunExitCallbacks(void* cookie)
    {
        _exit_callback();
        initializedPerProcess = false;
        if (initializedNativeFromModule)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            initializedNativeFromModule = false;
        }
        initializedNative = false;
        return 0;
    }

    /// <summary>
    /// Runs at most once per guard setting and only after handlerRegistered is set. With two loaded
    /// domains, appDomainCount goes from 2 to 1 and only the app exit callback runs. At the last
    /// domain it reaches 0 and UninitializeDefaultDomain also runs.
    /// </summary>
    [PrePrepareMethod]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void OnProcessUnload(object source, EventArgs arguments)
    {
        // Interlocked.Exchange returns the previous value, so only the first caller sees 0 and
        // gets in. Repeated unload events do nothing.
        if (handlerRegistered != 0 && Interlocked.Exchange(ref unloadGuard, 1) == 0)
        {
            int domainsLeft = Interlocked.Decrement(ref appDomainCount);
            RunAppExitCallback();
            if (domainsLeft == 0)
            {
                UninitializeDefaultDomain();
            }
        }
    }

    /// <summary>
    /// Undoes the appDomainCount increment made by LoadNativeModule and runs the same exit steps as
    /// an unload. Any failure during this is turned into a nested load exception that carries the
    /// original failure.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void CleanupAfterLoadFailure(LanguageSupport* _This, Exception innerException)
    {
        try
        {
            int domainsLeft = Interlocked.Decrement(ref appDomainCount);
            RunAppExitCallback();
            if (domainsLeft == 0)
            {
                UninitializeDefaultDomain();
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

    /// <summary>
    /// Allocates the GC handle that carries the stage message. It must run before SetHandleMessage
    /// or GetHandleMessage use _This.
    /// </summary>
    [SecurityCritical]
    internal unsafe static LanguageSupport* CreateNativeHandle(LanguageSupport* _This)
    {
        AllocateGcHandle((gcroot*)_This);
        return _This;
    }

    [SecurityCritical]
    internal unsafe static void FreeNativeHandle(LanguageSupport* _This)
    {
        FreeGcHandle((gcroot*)_This);
    }

    /// <summary>
    /// Wraps module initialization so any failure leaves appDomainCount balanced and surfaces as
    /// ModuleLoadException with the last stage message.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void LoadNativeModule(LanguageSupport* _This)
    {
        // Records whether the increment happened, so cleanup decrements only a count that was
        // actually raised.
        bool domainCounted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandleMessage((gcroot*)_This, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref appDomainCount);
                domainCounted = true;
            }
            InitializeModule(_This);
        }
        catch (Exception innerException)
        {
            if (domainCounted)
            {
                CleanupAfterLoadFailure(_This, innerException);
            }
            // Reads the message after cleanup, so the text is that of the last stage that set it
            // before the failure.
            ThrowLoadFailure(GetHandleMessage((gcroot*)_This), innerException);
        }
        catch
        {
            if (domainCounted)
            {
                CleanupAfterLoadFailure(_This, null);
            }
            ThrowLoadFailure(GetHandleMessage((gcroot*)_This), (Exception)null);
        }
    }

    /// <summary>
    /// Allocates a normal GC handle with no target and keeps its raw value in the first word of
    /// _This. SetHandleMessage fills the target later.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static gcroot* AllocateGcHandle(gcroot* _This)
    {
        *(long*)_This = (long)(IntPtr)GCHandle.Alloc(null);
        return _This;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot so the old handle value is not used again.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static void FreeGcHandle(gcroot* _This)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)_This);
        gCHandle.Free();
        *(long*)_This = 0L;
    }

    /// <summary>
    /// Replaces the handle's target with the text; the previous message becomes collectable.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static gcroot* SetHandleMessage(gcroot* _This, string t)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)_This);
        gCHandle.Target = t;
        return _This;
    }

    /// <summary>
    /// Casts the handle's target back to string; a handle whose target is still null yields null.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static string GetHandleMessage(gcroot* _This)
    {
        GCHandle gCHandle = (GCHandle)new IntPtr(*(long*)_This);
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the raw pointer and returns it boxed, or null when no cookie has
    /// been created.
    /// </summary>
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

    /// <summary>
    /// Clears the raw pointer, then has AllocateCookieHandle create a handle for the new value.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void SetCookieValue(object value)
    {
        cookieHandle = null;
        AllocateCookieHandle(value);
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasCookie()
    {
        return CookieTarget() != null;
    }

    /// <summary>
    /// Creating the cookie resets the count to 0 before the increment, so the first caller holds
    /// count 1. For example, two EnsureCookie calls give 2, and two ReleaseCookieRef calls bring it
    /// to 0 and free the handle.
    /// </summary>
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

    /// <summary>
    /// Every call must match an earlier EnsureCookie. At 0 the handle is freed and HasCookie turns
    /// false.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseCookieRef()
    {
        initCount--;
        if (initCount == 0)
        {
            FreeCookieHandle();
        }
    }

    /// <summary>
    /// Monitor.Enter throws on a null target, so callers without a known cookie should use
    /// TryLockCookie.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void LockCookie()
    {
        Monitor.Enter(CookieTarget());
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void UnlockCookie()
    {
        Monitor.Exit(CookieTarget());
    }

    /// <summary>
    /// Locks only when a cookie exists and reports whether the lock was taken, so the caller knows
    /// whether to unlock.
    /// </summary>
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

    /// <summary>
    /// Unlocks only when a cookie exists. The caller must own the monitor, because Monitor.Exit
    /// throws otherwise.
    /// </summary>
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

    /// <summary>
    /// Takes a cookie reference and reports whether the cookie now exists. ReleaseInitGuard gives
    /// the reference back.
    /// </summary>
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

    /// <summary>
    /// Returns 1 after allocating the module exit list and 0 when no cookie exists.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        int result = 0;
        if (AcquireInitGuard())
        {
            // 256 bytes hold 32 pointer slots of 8 bytes each. The start is stored encoded, and
            // setting the end equal to it marks the list as empty.
            __onexitbegin_m = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32uL;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same allocation as _initatexit_m for the app-domain list, but it returns 1 even when the
    /// guard could not be acquired.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        if (AcquireInitGuard())
        {
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32uL;
        }
        return 1;
    }

    /// <summary>
    /// The module that defines ThisModule is this assembly's module, so its handle resolves tokens
    /// against this module's metadata.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer's value as a metadata method token truncated to int. It resolves that
    /// token in this module and returns the method's native entry point as a callable pointer.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer().ToPointer();
    }
}
