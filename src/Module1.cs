/*
 * Flat static helpers that run motion-library, container and runtime-support logic on native
 * structures through raw pointers. Amplifier and I/O helpers each read or write one device object
 * through the SDO routines and return a CML.Error pointer, where null means success. Multi-step
 * helpers such as DoMove return the first error and skip the steps after it. The allocation
 * helpers pair @new (malloc) with delete (free), and cap byte counts before sending large requests
 * to AllocateLarge. GCHandle slots tie managed objects to native structs. Module start-up and
 * unload share startedDomainCount, a reference-counted lock and encoded exit lists, so
 * process-wide native state is torn down only by the last domain.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal unsafe partial class Module1
{
	/// <summary>
	/// Set to 1 by DomainUnload through Interlocked.Exchange, so the unload body runs at most once
	/// until ResetUninitialized puts it back to 0. FixedAddressValueType keeps this static at one
	/// fixed address, as it does for each field below.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitialized;

	/// <summary>
	/// Progress marker for vtable set-up; ResetVtablesProgress returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress initializedVtables;

	/// <summary>
	/// Progress marker for native start-up; ResetNativeProgress returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress initializedNative;

	/// <summary>
	/// DomainUnload does nothing while this is 0; ResetDomainFlag sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainInitialized;

	/// <summary>
	/// Cleared by ResetEnteredFlag.
	/// </summary>
	[FixedAddressValueType]
	internal static bool entered;

	/// <summary>
	/// Progress marker for per-process set-up; ResetPerProcessProgress returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress initializedPerProcess;

	/// <summary>
	/// Progress marker for per-domain set-up; ResetPerAppDomainProgress returns it to NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress initializedPerAppDomain;

	/// <summary>
	/// One past the last used slot of the app-domain exit list. _initatexit_app_domain sets it
	/// equal to __onexitbegin_app_domain, which marks the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value for the object that EnterLock and ExitLock monitor. Null means there is
	/// no lock object, and GetLockGCHandle then returns null instead of a handle. SetLockObject
	/// clears it before storing a new object.
	/// </summary>
	[FixedAddressValueType]
	internal static void* lockHandle;

	/// <summary>
	/// Number of outstanding lock references. AddLockRef restarts it at 0 when it creates a new
	/// lock object, and RemoveLockRef releases the object when the count returns to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockCount;

	/// <summary>
	/// Capacity of the app-domain exit list in entries. The 32 set by _initatexit_app_domain
	/// matches its 256-byte block divided by 8-byte function pointers.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// First slot of the app-domain exit list. It is stored as the EncodePointer form of the
	/// AllocHGlobal block, so it must go through DecodePointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Reverses EncodePointer; it recovers the real exit-list addresses, which are kept in encoded
	/// form.
	/// </summary>
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	public static extern void* DecodePointer(void* _Ptr);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern void* EncodePointer(void* _Ptr);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
	internal static extern void delete(void* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void DeleteArray(void* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "feof", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int feof([In][Out] _iobuf* p0);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* NewArray(ulong p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "rewind", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void rewind([In][Out] _iobuf* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "strncpy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern sbyte* strncpy([In][Out] sbyte* p0, [In][Out] sbyte* p1, ulong p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "getc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int getc([In][Out] _iobuf* p0);

	/// <summary>
	/// GetCCDFileSize calls this with origin 2, the C SEEK_END value, to move to the end of the
	/// file before ftell.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "fseek", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int fseek([In][Out] _iobuf* p0, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "fclose", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int fclose([In][Out] _iobuf* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "fopen", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern _iobuf* fopen([In][Out] sbyte* p0, [In][Out] sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "ftell", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int ftell([In][Out] _iobuf* p0);

	/// <summary>
	/// Bound to the C runtime malloc, which returns null when the request cannot be met.
	/// AllocateBytes, AllocLocalData and the typed allocators below call it; the typed ones use it
	/// only for requests of 1 to 4095 bytes.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl)]
	internal static extern void* @new(ulong p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void DeleteArray(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "CreateEventA", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void* CreateEventA([In][Out] _SECURITY_ATTRIBUTES* p0, int p1, int p2, [In][Out] sbyte* p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "GetOverlappedResult", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int GetOverlappedResult(void* p0, _OVERLAPPED* p1, uint* p2, int p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "CloseHandle", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int CloseHandle(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "CreateFileA", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* CreateFileA([In][Out] sbyte* p0, uint p1, uint p2, [In][Out] _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, [In][Out] void* p6);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "GetLastError", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern uint GetLastError();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "DeviceIoControl", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int DeviceIoControl(void* p0, uint p1, void* p2, uint p3, void* p4, uint p5, [In][Out] uint* p6, [In][Out] _OVERLAPPED* p7);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "CancelIo", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int CancelIo(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "FreeLibrary", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int FreeLibrary([In][Out] HINSTANCE__* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "LoadLibraryA", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern HINSTANCE__* LoadLibraryA([In][Out] sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void delete(void* p0, ulong p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "__CxxQueryExceptionSize", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("msvcrt.dll", EntryPoint = "_CxxThrowException", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _CxxThrowException([In][Out] void* p0, [In][Out] _s__ThrowInfo* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "__CxxDetectRethrow", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int __CxxDetectRethrow(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "__CxxUnregisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void __CxxUnregisterExceptionObject([In][Out] void* p0, int p1);

	[DllImport("msvcrt.dll", EntryPoint = "__CxxExceptionFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxExceptionFilter([In][Out] void* p0, [In][Out] void* p1, int p2, [In][Out] void* p3);

	[DllImport("msvcrt.dll", EntryPoint = "__CxxRegisterExceptionObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int __CxxRegisterExceptionObject([In][Out] void* p0, [In][Out] void* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "rename", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int rename([In][Out] sbyte* p0, [In][Out] sbyte* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "remove", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int remove([In][Out] sbyte* p0);

	[DllImport("msvcrt.dll", EntryPoint = "fflush", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int fflush([In][Out] _iobuf* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "_time64", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern long _time64([In][Out] long* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "_mktime64", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern long _mktime64([In][Out] tm* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "_difftime64", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern double _difftime64(long p0, long p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "isspace", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int isspace(int p0);

	[DllImport("msvcrt.dll", EntryPoint = "strtol", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int strtol([In][Out] sbyte* p0, sbyte** p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "strtoul", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern uint strtoul([In][Out] sbyte* p0, sbyte** p1, int p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "fread", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern ulong fread([In][Out] void* p0, ulong p1, ulong p2, [In][Out] _iobuf* p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "fgetc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int fgetc([In][Out] _iobuf* p0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "QueryPerformanceCounter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int QueryPerformanceCounter([In][Out] _LARGE_INTEGER* p0);

	[DllImport("KERNEL32.dll", EntryPoint = "CreateSemaphoreA", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* CreateSemaphoreA([In][Out] _SECURITY_ATTRIBUTES* p0, int p1, int p2, [In][Out] sbyte* p3);

	[DllImport("KERNEL32.dll", EntryPoint = "TlsGetValue", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void* TlsGetValue(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "QueryPerformanceFrequency", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int QueryPerformanceFrequency([In][Out] _LARGE_INTEGER* p0);

	[DllImport("KERNEL32.dll", EntryPoint = "TlsAlloc", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint TlsAlloc();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "SetEvent", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int SetEvent(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "ReleaseMutex", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int ReleaseMutex(void* p0);

	[DllImport("KERNEL32.dll", EntryPoint = "WaitForSingleObject", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint WaitForSingleObject(void* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "CreateMutexA", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* CreateMutexA([In][Out] _SECURITY_ATTRIBUTES* p0, int p1, [In][Out] sbyte* p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "SetThreadPriority", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int SetThreadPriority(void* p0, int p1);

	[DllImport("KERNEL32.dll", EntryPoint = "WaitForMultipleObjects", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint WaitForMultipleObjects(uint p0, [In][Out] void** p1, int p2, uint p3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("KERNEL32.dll", EntryPoint = "ReleaseSemaphore", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int ReleaseSemaphore(void* p0, int p1, [In][Out] int* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("KERNEL32.dll", EntryPoint = "TlsSetValue", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern int TlsSetValue(uint p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "modf", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern double modf(double p0, double* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "_invalid_parameter_noinfo_noreturn", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void _invalid_parameter_noinfo_noreturn();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "__ExceptionPtrDestroy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void __ExceptionPtrDestroy(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "__std_exception_copy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

	[DllImport("msvcrt.dll", EntryPoint = "NativeStringRoutine", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void NativeStringRoutine(sbyte* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "__ExceptionPtrCopy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void __ExceptionPtrCopy(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* memmove(void* p0, void* p1, ulong p2);

	[DllImport("msvcrt.dll", EntryPoint = "__std_exception_destroy", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __std_exception_destroy(__std_exception_data* p0);

	/// <summary>
	/// CopyNameString calls this with a destination size of 41; a zero return means the copy fit.
	/// </summary>
	[DllImport("msvcrt.dll", EntryPoint = "strcpy_s", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int strcpy_s([In][Out] sbyte* p0, ulong p1, [In][Out] sbyte* p2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "__FrameUnwindFilter", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int __FrameUnwindFilter([In][Out] _EXCEPTION_POINTERS* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "terminate", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void terminate();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void* _getFiberPtrId();

	/// <summary>
	/// Called from UninitializeNative, and only when startedNativeRuntime shows the native runtime
	/// was started here.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "_cexit", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	[DllImport("KERNEL32.dll", EntryPoint = "Sleep", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("msvcrt.dll", EntryPoint = "abort", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	internal static extern void abort();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_wait(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_notify();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _Init_thread_unlock();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void _Init_thread_lock();

	[SpecialName]
	internal unsafe static CML.Error* ErrorAssign(CML.Error* a, CML.Error* e)
	{
		return a;
	}

	/// <summary>
	/// Each of these destroy wrappers passes the pointer to EventDestroy retyped as the base
	/// CML.Event. This works only if the derived struct can be used at the same address as its
	/// Event part.
	/// </summary>
	internal unsafe static void EventAnyDestroy(CML.EventAny* a)
	{
		EventDestroy((CML.Event*)a);
	}

	internal unsafe static void EventAnyClearDestroy(CML.EventAnyClear* a)
	{
		EventDestroy((CML.Event*)a);
	}

	internal unsafe static void EventAllDestroy(CML.EventAll* a)
	{
		EventDestroy((CML.Event*)a);
	}

	internal unsafe static void EventNoneDestroy(CML.EventNone* a)
	{
		EventDestroy((CML.Event*)a);
	}

	internal unsafe static void FirmwareReportAddress(CML.Firmware* a, uint addr)
	{
	}

	internal unsafe static void NodeHandleFrame(CML.Node* a, CML.CanFrame* frame)
	{
	}

	internal unsafe static void NodeStateChanged(CML.Node* a, CML.NodeState from, CML.NodeState to)
	{
	}

	/// <summary>
	/// Programs the trapezoid profile with SetupMove and starts it only if that call returned null.
	/// A setup error is returned as is and no move starts. The relative flag decides whether
	/// StartMove treats the target as an offset or as an absolute position.
	/// </summary>
	internal unsafe static CML.Error* DoMove(CML.Amp* a, CML.ProfileConfigTrap* cfg, [MarshalAs(UnmanagedType.U1)] bool relative)
	{
		CML.Error* result = SetupMove(a, cfg);
		if (result == null)
		{
			result = StartMove(a, relative);
		}
		return result;
	}

	/// <summary>
	/// Same setup-then-start order as the trapezoid overload, for an S-curve profile.
	/// </summary>
	internal unsafe static CML.Error* DoMove(CML.Amp* a, CML.ProfileConfigScurve* cfg, [MarshalAs(UnmanagedType.U1)] bool relative)
	{
		CML.Error* result = SetupMove(a, cfg);
		if (result == null)
		{
			result = StartMove(a, relative);
		}
		return result;
	}

	/// <summary>
	/// A velocity profile has no target position to interpret, so StartMove is always called with
	/// relative set to false.
	/// </summary>
	internal unsafe static CML.Error* DoMove(CML.Amp* a, CML.ProfileConfigVel* cfg)
	{
		CML.Error* result = SetupMove(a, cfg);
		if (result == null)
		{
			result = StartMove(a, false);
		}
		return result;
	}

	/// <summary>
	/// Three ordered steps, each stopping at the first error: switch to profile-position mode, load
	/// the target, then start. If the mode change fails, the target is not written. If writing the
	/// target fails, no move starts. MoveAbs and MoveRel both come through here.
	/// </summary>
	internal unsafe static CML.Error* DoMove(CML.Amp* a, double pos, [MarshalAs(UnmanagedType.U1)] bool relative)
	{
		CML.Error* result = SetAmpMode(a, CML.AMP_MODE.AMP_MODE_PROFILE_POS);
		if (result != null)
		{
			return result;
		}
		result = SetTargetPosition(a, pos);
		if (result != null)
		{
			return result;
		}
		return StartMove(a, relative);
	}

	/// <summary>
	/// Looks only at the high byte of mode (the mask 65280 is 0xFF00); a is not read. A high byte
	/// of 0 allows motion for every mode except AMP_MODE_NONE. High bytes 0x1E (7680) and 0x28
	/// (10240) always allow it, and any other high byte refuses it. For example, a mode of 0x1E05
	/// masks to 0x1E00 and returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ModeAllowsMotion(CML.Amp* a, CML.AMP_MODE mode)
	{
		int num = (int)mode & 65280;
		switch (num)
		{
		case 0:
			bool result = mode != CML.AMP_MODE.AMP_MODE_NONE;
			return result;
		case 7680:
		case 10240:
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Sets only the first 32 bits of the struct to zero and returns the same pointer, so the call
	/// can sit inside an initializer expression.
	/// </summary>
	internal unsafe static CML.ServoLoopConfig* ServoLoopConfigInit(CML.ServoLoopConfig* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Sets the first 32 bits to one fixed default value. GetEncoderErrorConfig later overwrites
	/// the same 32 bits with what the amplifier reports.
	/// </summary>
	internal unsafe static CML.EncoderErrorConfig* EncoderErrorConfigInit(CML.EncoderErrorConfig* a)
	{
		*(int*)a = 6553603;
		return a;
	}

	/// <summary>
	/// Zeroes the first 16 bits, the same width that GetNetworkOptions and SetNetworkOptions
	/// transfer.
	/// </summary>
	internal unsafe static CML.NetworkOptions* NetworkOptionsInit(CML.NetworkOptions* a)
	{
		*(short*)a = 0;
		return a;
	}

	/// <summary>
	/// Zeroes the first 32 bits, the same width that SetDAConfig and GetDAConfig transfer.
	/// </summary>
	internal unsafe static CML.DAConfig* DAConfigInit(CML.DAConfig* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Zeroes the first 32 bits, the width that SetGainScheduling and GetGainScheduling transfer.
	/// </summary>
	internal unsafe static CML.GainScheduling* GainSchedulingInit(CML.GainScheduling* a)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Maps a raw numeric homing code to its enum member. Only the listed codes have a mapping;
	/// every other value, including gaps such as 5 or 21, yields HM_None. For example, 115 gives
	/// HM_IndexPulse and 116 gives HM_None.
	/// </summary>
	internal static CML.ELRIVO_HOME_METHOD ConvertHomeMethod(ushort x)
	{
		switch ((int)x)
		{
		case 0:
			return CML.ELRIVO_HOME_METHOD.HM_NegativeLimitOnIndex;
		case 1:
			return CML.ELRIVO_HOME_METHOD.HM_NegativeLimitToIndex;
		case 2:
			return CML.ELRIVO_HOME_METHOD.HM_PositiveLimitOnIndex;
		case 3:
			return CML.ELRIVO_HOME_METHOD.HM_PositiveLimitToIndex;
		case 4:
			return CML.ELRIVO_HOME_METHOD.HM_NoHardstop;
		case 17:
			return CML.ELRIVO_HOME_METHOD.HM_NegativeLimit;
		case 18:
			return CML.ELRIVO_HOME_METHOD.HM_PositiveLimit;
		case 19:
			return CML.ELRIVO_HOME_METHOD.HM_HomeSwitch;
		case 20:
			return CML.ELRIVO_HOME_METHOD.HM_CurrentPosition;
		case 32:
			return CML.ELRIVO_HOME_METHOD.HM_NegativeHardstopOnIndex;
		case 33:
			return CML.ELRIVO_HOME_METHOD.HM_LimitSwitch1;
		case 34:
			return CML.ELRIVO_HOME_METHOD.HM_LimitSwitch2;
		case 35:
			return CML.ELRIVO_HOME_METHOD.HM_NegativeHardstop;
		case 36:
			return CML.ELRIVO_HOME_METHOD.HM_Hall;
		case 48:
			return CML.ELRIVO_HOME_METHOD.HM_PositiveHardstopOnIndex;
		case 49:
			return CML.ELRIVO_HOME_METHOD.HM_LimitSwitch1_NoIndex;
		case 50:
			return CML.ELRIVO_HOME_METHOD.HM_LimitSwitch2_NoIndex;
		case 51:
			return CML.ELRIVO_HOME_METHOD.HM_PositiveHardstop;
		case 52:
			return CML.ELRIVO_HOME_METHOD.HM_Hall_NoIndex;
		case 98:
			return CML.ELRIVO_HOME_METHOD.HM_ZeroPosition;
		case 99:
			return CML.ELRIVO_HOME_METHOD.HM_ZeroPosition_IndexPulse;
		case 114:
			return CML.ELRIVO_HOME_METHOD.HM_Recorded;
		case 115:
			return CML.ELRIVO_HOME_METHOD.HM_IndexPulse;
		case 259:
			return CML.ELRIVO_HOME_METHOD.HM_HomeSwitch_LimitIndexPulse;
		case 275:
			return CML.ELRIVO_HOME_METHOD.HM_HomeSwitch_IndexPulse;
		case 291:
			return CML.ELRIVO_HOME_METHOD.HM_HomeSwitch_Hall;
		case 307:
			return CML.ELRIVO_HOME_METHOD.HM_NegativeLimit_IndexPulse;
		case 355:
			return CML.ELRIVO_HOME_METHOD.HM_CurrentPosition_IndexPulse;
		case 371:
			return CML.ELRIVO_HOME_METHOD.HM_PositiveLimit_IndexPulse;
		default:
			return CML.ELRIVO_HOME_METHOD.HM_None;
		}
	}

	/// <summary>
	/// Seeks to the end, reads the position as the file length in bytes, then rewinds so the next
	/// read starts at offset 0. The fseek result is not checked. When ftell fails it returns -1,
	/// and that value is passed back as the size.
	/// </summary>
	internal unsafe static int GetCCDFileSize(_iobuf* fp)
	{
		fseek(fp, 0, 2);
		int result = ftell(fp);
		rewind(fp);
		return result;
	}

	/// <summary>
	/// Sends the value's bit pattern unchanged as unsigned; for example, -2 goes out as 0xFFFFFFFE.
	/// </summary>
	internal unsafe static CML.Error* SdoDownloadInt32(CML.SDO* a, short index, short sub, int data)
	{
		return SdoDownloadUInt32(a, index, sub, (uint)data);
	}

	/// <summary>
	/// The unsigned upload writes straight into the int, so a received 0xFFFFFFFF reads back as -1.
	/// </summary>
	internal unsafe static CML.Error* SdoUploadInt32(CML.SDO* a, short index, short sub, int* data)
	{
		return SdoUploadUInt32(a, index, sub, (uint*)data);
	}

	/// <summary>
	/// Shorter form that calls the five-argument FirmwareSendCommand with zero for both extra data
	/// arguments.
	/// </summary>
	internal unsafe static CML.Error* FirmwareSendCommand(FirmwareUpdater* a, ushort cmd, float timeout)
	{
		return FirmwareSendCommand(a, cmd, 0, 0L, timeout);
	}

	/// <summary>
	/// Same bit-pattern rule as the 32-bit case: -1 is sent as 0xFFFF, and the 16-bit upload below
	/// reads 0xFFFF back as -1.
	/// </summary>
	internal unsafe static CML.Error* SdoDownloadInt16(CML.SDO* a, short index, short sub, short data)
	{
		return SdoDownloadUInt16(a, index, sub, (ushort)data);
	}

	internal unsafe static CML.Error* SdoUploadInt16(CML.SDO* a, short index, short sub, short* data)
	{
		return SdoUploadUInt16(a, index, sub, (ushort*)data);
	}

	/// <summary>
	/// Same rule at 8 bits: -1 is sent as 0xFF.
	/// </summary>
	internal unsafe static CML.Error* SdoDownloadInt8(CML.SDO* a, short index, short sub, sbyte data)
	{
		return SdoDownloadUInt8(a, index, sub, (byte)data);
	}

	internal unsafe static CML.Error* SdoUploadInt8(CML.SDO* a, short index, short sub, sbyte* data)
	{
		return SdoUploadUInt8(a, index, sub, (byte*)data);
	}

	/// <summary>
	/// Each ReadParam/WriteParam helper addresses the object whose hexadecimal index is the suffix
	/// of its name, always at sub-index 0; here 8732 is 0x221C. The SDO error is returned
	/// unchanged, and value is only meaningful when that error is null.
	/// </summary>
	internal unsafe static CML.Error* ReadParam221C(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 8732, 0, value);
	}

	internal unsafe static CML.Error* ReadParam221D(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 8733, 0, value);
	}

	internal unsafe static CML.Error* ReadParam221E(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 8734, 0, value);
	}

	/// <summary>
	/// The double is truncated toward zero to an int before the 32-bit write, so 2.9 sends 2 and
	/// -2.9 sends -2.
	/// </summary>
	internal unsafe static CML.Error* WriteParam2123(CML.Amp* a, double value)
	{
		return AmpSdoDownload32(a, 8483, 0, (int)value);
	}

	internal unsafe static CML.Error* ReadParam2301(CML.Amp* a, int* value)
	{
		return AmpSdoUpload32(a, 8961, 0, value);
	}

	internal unsafe static CML.Error* WriteParam2301(CML.Amp* a, int value)
	{
		return AmpSdoDownload32(a, 8961, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2260(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 8800, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2261(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 8801, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2200(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 8704, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2201(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 8705, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2202(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 8706, 0, value);
	}

	/// <summary>
	/// Reads sin from 0x2205 first, and reads cos from 0x2206 only if that succeeded. On a
	/// first-read error, cos is left untouched and that error is returned.
	/// </summary>
	internal unsafe static CML.Error* GetAnalogEncoder(CML.Amp* a, short* sin, short* cos)
	{
		CML.Error* result = null;
		if ((result = AmpSdoUpload16(a, 8709, 0, sin)) == null)
		{
			result = AmpSdoUpload16(a, 8710, 0, cos);
		}
		return result;
	}

	/// <summary>
	/// Same two-step read as GetAnalogEncoder, with u from 0x2203 and v from 0x2204.
	/// </summary>
	internal unsafe static CML.Error* GetPhaseCurrents(CML.Amp* a, short* u, short* v)
	{
		CML.Error* result = null;
		if ((result = AmpSdoUpload16(a, 8707, 0, u)) == null)
		{
			result = AmpSdoUpload16(a, 8708, 0, v);
		}
		return result;
	}

	/// <summary>
	/// Uploads the string held at 0x21A0 into name, a buffer the caller supplies.
	/// </summary>
	internal unsafe static CML.Error* GetAmpName(CML.Amp* a, sbyte* name)
	{
		return AmpSdoUploadString(a, 8608, 0, name);
	}

	/// <summary>
	/// Writes the mode as a 16-bit value to 0x2140.
	/// </summary>
	internal unsafe static CML.Error* SetPwmMode(CML.Amp* a, CML.AMP_PWM_MODE mode)
	{
		return AmpSdoDownload16(a, 8512, 0, (ushort)(int)mode);
	}

	/// <summary>
	/// Writes the mode as a 16-bit value to 0x21C0.
	/// </summary>
	internal unsafe static CML.Error* SetPhaseMode(CML.Amp* a, CML.AMP_PHASE_MODE mode)
	{
		return AmpSdoDownload16(a, 8640, 0, (ushort)(int)mode);
	}

	internal unsafe static CML.Error* ReadParam219A(CML.Amp* a, uint* value)
	{
		return AmpSdoUpload32(a, 8602, 0, value);
	}

	internal unsafe static CML.Error* WriteParam2191(CML.Amp* a, ushort value)
	{
		return AmpSdoDownload16(a, 8593, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2191(CML.Amp* a, ushort* value)
	{
		return AmpSdoUpload16(a, 8593, 0, value);
	}

	internal unsafe static CML.Error* WriteParam219C(CML.Amp* a, int value)
	{
		return AmpSdoDownload32(a, 8604, 0, value);
	}

	internal unsafe static CML.Error* ReadParam219C(CML.Amp* a, int* value)
	{
		return AmpSdoUpload32(a, 8604, 0, value);
	}

	internal unsafe static CML.Error* WriteParam2194(CML.Amp* a, ushort value)
	{
		return AmpSdoDownload16(a, 8596, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2194(CML.Amp* a, ushort* value)
	{
		return AmpSdoUpload16(a, 8596, 0, value);
	}

	internal unsafe static CML.Error* WriteParam2198(CML.Amp* a, int value)
	{
		return AmpSdoDownload32(a, 8600, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2198(CML.Amp* a, int* value)
	{
		return AmpSdoUpload32(a, 8600, 0, value);
	}

	/// <summary>
	/// Reads the value pointed to as a 32-bit pattern and writes it to 0x2182; the caller's value
	/// itself is not changed.
	/// </summary>
	internal unsafe static CML.Error* ClearFaults(CML.Amp* a, CML.AMP_FAULT* value)
	{
		return AmpSdoDownload32(a, 8578, 0, (uint)(*(int*)value));
	}

	/// <summary>
	/// Writes the 32-bit status pattern to 0x2181.
	/// </summary>
	internal unsafe static CML.Error* WriteEventStatus(CML.Amp* a, CML.EVENT_STATUS stat)
	{
		return AmpSdoDownload32(a, 8577, 0, (uint)stat);
	}

	internal unsafe static CML.Error* WriteParam2350(CML.Amp* a, short value)
	{
		return AmpSdoDownload16(a, 9040, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2350(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 9040, 0, value);
	}

	internal unsafe static CML.Error* WriteParam2351(CML.Amp* a, short value)
	{
		return AmpSdoDownload16(a, 9041, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2351(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 9041, 0, value);
	}

	/// <summary>
	/// The capture configuration goes to 0x2400 as 16 bits. ReadParam2402 and ReadParam2403 read
	/// the 32-bit objects 0x2402 and 0x2403.
	/// </summary>
	internal unsafe static CML.Error* SetPositionCaptureConfig(CML.Amp* a, CML.POS_CAPTURE_CFG cfg)
	{
		return AmpSdoDownload16(a, 9216, 0, (ushort)cfg);
	}

	internal unsafe static CML.Error* ReadParam2402(CML.Amp* a, int* value)
	{
		return AmpSdoUpload32(a, 9218, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2403(CML.Amp* a, int* value)
	{
		return AmpSdoUpload32(a, 9219, 0, value);
	}

	/// <summary>
	/// Writes the profile type as 16 bits to 0x6086.
	/// </summary>
	internal unsafe static CML.Error* SetProfileType(CML.Amp* a, CML.PROFILE_TYPE type)
	{
		return AmpSdoDownload16(a, 24710, 0, (short)type);
	}

	/// <summary>
	/// The torque helpers use 0x6071 for the target, 0x6074 for demand, 0x6077 for actual, 0x6087
	/// for slope and 0x6076 for the rated value. Target, demand and actual travel as 16 bits; slope
	/// and rated travel as 32 bits.
	/// </summary>
	internal unsafe static CML.Error* SetTorqueTarget(CML.Amp* a, short value)
	{
		return AmpSdoDownload16(a, 24689, 0, value);
	}

	internal unsafe static CML.Error* GetTorqueTarget(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 24689, 0, value);
	}

	internal unsafe static CML.Error* GetTorqueDemand(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 24692, 0, value);
	}

	internal unsafe static CML.Error* GetTorqueActual(CML.Amp* a, short* value)
	{
		return AmpSdoUpload16(a, 24695, 0, value);
	}

	internal unsafe static CML.Error* SetTorqueSlope(CML.Amp* a, int value)
	{
		return AmpSdoDownload32(a, 24711, 0, value);
	}

	internal unsafe static CML.Error* GetTorqueSlope(CML.Amp* a, int* value)
	{
		return AmpSdoUpload32(a, 24711, 0, value);
	}

	internal unsafe static CML.Error* SetTorqueRated(CML.Amp* a, int value)
	{
		return AmpSdoDownload32(a, 24694, 0, value);
	}

	internal unsafe static CML.Error* GetTorqueRated(CML.Amp* a, int* value)
	{
		return AmpSdoUpload32(a, 24694, 0, value);
	}

	/// <summary>
	/// Halt mode goes to 0x605D, and quick-stop mode, below, goes to 0x605A, both as 16-bit values.
	/// </summary>
	internal unsafe static CML.Error* SetHaltMode(CML.Amp* a, CML.HALT_MODE mode)
	{
		return AmpSdoDownload16(a, 24669, 0, (short)mode);
	}

	internal unsafe static CML.Error* SetQuickStopMode(CML.Amp* a, CML.QUICK_STOP_MODE mode)
	{
		return AmpSdoDownload16(a, 24666, 0, (short)mode);
	}

	/// <summary>
	/// Reads 16-bit 0x2011; ReadParam2013 reads 16-bit 0x2013 and ReadParam2012 reads 32-bit
	/// 0x2012.
	/// </summary>
	internal unsafe static CML.Error* ReadParam2011(CML.Amp* a, short* n)
	{
		return AmpSdoUpload16(a, 8209, 0, n);
	}

	internal unsafe static CML.Error* ReadParam2013(CML.Amp* a, ushort* id)
	{
		return AmpSdoUpload16(a, 8211, 0, id);
	}

	internal unsafe static CML.Error* ReadParam2012(CML.Amp* a, uint* stat)
	{
		return AmpSdoUpload32(a, 8210, 0, stat);
	}

	/// <summary>
	/// Set and get use the same 16-bit object, 0x6068.
	/// </summary>
	internal unsafe static CML.Error* SetPositionWindowTime(CML.Amp* a, ushort value)
	{
		return AmpSdoDownload16(a, 24680, 0, value);
	}

	internal unsafe static CML.Error* GetPositionWindowTime(CML.Amp* a, ushort* value)
	{
		return AmpSdoUpload16(a, 24680, 0, value);
	}

	internal unsafe static CML.Error* WriteParam2105(CML.Amp* a, ushort value)
	{
		return AmpSdoDownload16(a, 8453, 0, value);
	}

	internal unsafe static CML.Error* ReadParam2105(CML.Amp* a, ushort* value)
	{
		return AmpSdoUpload16(a, 8453, 0, value);
	}

	/// <summary>
	/// The status word is read from 0x6041; GetControlWord reads the control word from 0x6040.
	/// </summary>
	internal unsafe static CML.Error* GetStatusWord(CML.Amp* a, ushort* value)
	{
		return AmpSdoUpload16(a, 24641, 0, value);
	}

	internal unsafe static CML.Error* GetControlWord(CML.Amp* a, ushort* value)
	{
		return AmpSdoUpload16(a, 24640, 0, value);
	}

	/// <summary>
	/// Write and read of the 16-bit object 0x2340. WriteParam21C1 and ReadParam21C1 below pair the
	/// same way on 0x21C1.
	/// </summary>
	internal unsafe static CML.Error* WriteParam2340(CML.Amp* a, short crnt)
	{
		return AmpSdoDownload16(a, 9024, 0, crnt);
	}

	internal unsafe static CML.Error* ReadParam2340(CML.Amp* a, short* crnt)
	{
		return AmpSdoUpload16(a, 9024, 0, crnt);
	}

	internal unsafe static CML.Error* WriteParam21C1(CML.Amp* a, short rate)
	{
		return AmpSdoDownload16(a, 8641, 0, rate);
	}

	internal unsafe static CML.Error* ReadParam21C1(CML.Amp* a, short* rate)
	{
		return AmpSdoUpload16(a, 8641, 0, rate);
	}

	/// <summary>
	/// 32-bit read of 0x2502. ReadParam2505 and WriteParam2505 use the 16-bit 0x2505, and
	/// ReadParam2500 does an 8-bit read of 0x2500.
	/// </summary>
	internal unsafe static CML.Error* ReadParam2502(CML.Amp* a, int* per)
	{
		return AmpSdoUpload32(a, 9474, 0, per);
	}

	internal unsafe static CML.Error* ReadParam2505(CML.Amp* a, short* per)
	{
		return AmpSdoUpload16(a, 9477, 0, per);
	}

	internal unsafe static CML.Error* WriteParam2505(CML.Amp* a, short per)
	{
		return AmpSdoDownload16(a, 9477, 0, per);
	}

	internal unsafe static CML.Error* ReadParam2500(CML.Amp* a, byte* max)
	{
		return AmpSdoUpload8(a, 9472, 0, max);
	}

	/// <summary>
	/// Writes 1 to 0x2508; DisableParam2508 writes 0 to the same object.
	/// </summary>
	internal unsafe static CML.Error* EnableParam2508(CML.Amp* a)
	{
		return AmpSdoDownload16(a, 9480, 0, (ushort)1);
	}

	internal unsafe static CML.Error* DisableParam2508(CML.Amp* a)
	{
		return AmpSdoDownload16(a, 9480, 0, (ushort)0);
	}

	/// <summary>
	/// Replaces bits 12 and 13 of config with axis: the mask 53247 (0xCFFF) clears those two bits
	/// and keeps all the others. For config 0x0005 and axis 2 the result is 0x2005. Only axis
	/// values 0 to 3 fit. Larger values spill into bits 14 and up, which GetConfigAxis does not
	/// read back.
	/// </summary>
	internal unsafe static ushort SetConfigAxis(CML.Amp* a, ushort config, ushort axis)
	{
		return (ushort)((int)axis << 12 | (config & 53247));
	}

	/// <summary>
	/// Extracts bits 12 and 13 (mask 12288 is 0x3000) as a number from 0 to 3; 0x2005 gives 2.
	/// </summary>
	internal unsafe static ushort GetConfigAxis(CML.Amp* a, ushort config)
	{
		return (ushort)(((config & 12288) >> 12));
	}

	/// <summary>
	/// Stores the mutex in the locker's first slot, then locks it. MutexLockerDestroy or
	/// MutexLockerRelease later unlocks the stored pointer, so each locker needs one of them to
	/// unlock exactly once.
	/// </summary>
	internal unsafe static CML.MutexLocker* MutexLockerCreate(CML.MutexLocker* a, CML.Mutex* m)
	{
		*(CML.Mutex**)a = m;
		MutexLock(m);
		return a;
	}

	/// <summary>
	/// Same steps as MutexLockerCreate, without returning the locker.
	/// </summary>
	internal unsafe static void MutexLockerInit(CML.MutexLocker* a, CML.Mutex* m)
	{
		*(CML.Mutex**)a = m;
		MutexLock(m);
	}

	/// <summary>
	/// Unlocks the stored mutex if there is one and clears the slot. A second Destroy, or a Destroy
	/// after MutexLockerRelease, therefore unlocks nothing.
	/// </summary>
	internal unsafe static void MutexLockerDestroy(CML.MutexLocker* a)
	{
		CML.Mutex* mutex = *(CML.Mutex**)a;
		if (mutex != null)
		{
			MutexUnlock(mutex);
		}
		*(CML.Mutex**)a = null;
	}

	/// <summary>
	/// Same steps as MutexLockerDestroy. It unlocks early and empties the slot, so the later
	/// destroy does nothing.
	/// </summary>
	internal unsafe static void MutexLockerRelease(CML.MutexLocker* a)
	{
		CML.Mutex* mutex = *(CML.Mutex**)a;
		if (mutex != null)
		{
			MutexUnlock(mutex);
		}
		*(CML.Mutex**)a = null;
	}

	internal unsafe static void PmapRead(CML.Pmap* a, byte* cptr)
	{
	}

	internal unsafe static void PmapWrite(CML.Pmap* a, byte* cptr)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TpdoIsActive(CML.TPDO* a)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TpdoIsTransmit(CML.TPDO* a)
	{
		return true;
	}

	internal unsafe static void TpdoReceived(CML.TPDO* a)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool RpdoIsTransmit(CML.RPDO* a)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HighResTimeIsTransmit(TPDO_HighResTime* a)
	{
		return false;
	}

	internal unsafe static void AmpDestroy(CML.Amp* a)
	{
		AmpDestruct(a);
	}

	/// <summary>
	/// Uploads 32 bits from 0x222B directly into the struct memory, the same width that
	/// EncoderErrorConfigInit fills.
	/// </summary>
	internal unsafe static CML.Error* GetEncoderErrorConfig(CML.Amp* a, CML.EncoderErrorConfig* cfg)
	{
		return AmpSdoUpload32(a, 8747, 0, (uint*)cfg);
	}

	/// <summary>
	/// When the feature check reports 0, nothing is written and null is returned, the same result
	/// as a successful write. Otherwise the first 32 bits of cfg go to 0x2370.
	/// </summary>
	internal unsafe static CML.Error* SetGainScheduling(CML.Amp* a, CML.GainScheduling* cfg)
	{
		if (IsFeatureSupported(a, CML.AMP_FEATURE.AMP_FEATURE_GAIN_SCHEDULING) == 0)
		{
			return null;
		}
		return AmpSdoDownload32(a, 9072, 0, (uint)(*(int*)cfg));
	}

	/// <summary>
	/// Same feature guard as SetGainScheduling; when the feature is unsupported, cfg is not
	/// touched.
	/// </summary>
	internal unsafe static CML.Error* GetGainScheduling(CML.Amp* a, CML.GainScheduling* cfg)
	{
		if (IsFeatureSupported(a, CML.AMP_FEATURE.AMP_FEATURE_GAIN_SCHEDULING) == 0)
		{
			return null;
		}
		return AmpSdoUpload32(a, 9072, 0, (uint*)cfg);
	}

	/// <summary>
	/// Network options travel as one 16-bit value at 0x21B3 in both directions.
	/// </summary>
	internal unsafe static CML.Error* GetNetworkOptions(CML.Amp* a, CML.NetworkOptions* cfg)
	{
		return AmpSdoUpload16(a, 8627, 0, (ushort*)cfg);
	}

	internal unsafe static CML.Error* SetNetworkOptions(CML.Amp* a, CML.NetworkOptions* cfg)
	{
		return AmpSdoDownload16(a, 8627, 0, *(ushort*)cfg);
	}

	/// <summary>
	/// The first 32 bits of cfg are written to 0x21E0 here and read from it in GetDAConfig.
	/// </summary>
	internal unsafe static CML.Error* SetDAConfig(CML.Amp* a, CML.DAConfig* cfg)
	{
		return AmpSdoDownload32(a, 8672, 0, *(int*)cfg);
	}

	internal unsafe static CML.Error* GetDAConfig(CML.Amp* a, CML.DAConfig* cfg)
	{
		return AmpSdoUpload32(a, 8672, 0, (int*)cfg);
	}

	/// <summary>
	/// Writes one fixed 32-bit constant to object 0x1010 at sub-index 1. The two SaveAmpConfig
	/// overloads are the only amplifier helpers here that use a sub-index other than 0.
	/// </summary>
	internal unsafe static CML.Error* SaveAmpConfig(CML.Amp* a)
	{
		return AmpSdoDownload32(a, 4112, 1, 1702257011);
	}

	/// <summary>
	/// Applies cfg through SetAmpConfig first and sends the save command only if that succeeded, so
	/// a failed configuration is never saved.
	/// </summary>
	internal unsafe static CML.Error* SaveAmpConfig(CML.Amp* a, CML.AmpConfig* cfg)
	{
		CML.Error* result = SetAmpConfig(a, cfg);
		if (result == null)
		{
			result = AmpSdoDownload32(a, 4112, 1, 1702257011);
		}
		return result;
	}

	/// <summary>
	/// Returns 1 when fwVer is at least the threshold for the feature, and 0 otherwise. hwType is
	/// not read in any of the family tables. Features without a case here, such as gain scheduling,
	/// return 0. For example, fwVer 1100 supports the brake command (1066) but not compliance
	/// voltage (1101).
	/// </summary>
	internal static int IsFeatureSupportedFamily1(CML.AMP_FEATURE feature, ushort hwType, ushort fwVer)
	{
		switch (feature)
		{
		case CML.AMP_FEATURE.AMP_FEATURE_CURRENT:
			return (fwVer >= 1298) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_COMPLIANCE_VOLTAGE:
			return (fwVer >= 1101) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_BRAKE_COMMAND:
			return (fwVer >= 1066) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE:
			return (fwVer >= 1066) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_IO_POINTS:
			return (fwVer >= 1080) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_TYPE:
			return (fwVer >= 798) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_SINCOS:
			return (fwVer >= 778) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_POSITION_CAPTURE:
			return (fwVer >= 1084) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_VCL_MODE:
			return (fwVer >= 1084) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_PHASE_ANGLE:
			return (fwVer >= 1080) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_POWER_STAGE_CONTROL:
			return (fwVer >= 1080) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_ADC_INPUTS:
			return (fwVer >= 1046) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_FEEDBACK_TYPE:
			return (fwVer >= 803) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS:
			return (fwVer >= 1027) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS_WORD:
			return (fwVer >= 1080) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_COMMUTATION_INITIALIZE_TIME:
			return (fwVer >= 1090) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_CAPTURE_FLAGS:
			return (fwVer >= 1109) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_CONFIG:
			return (fwVer >= 803) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_IP_TUNE:
			return (fwVer >= 1314) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_VOLT_IN_TO_VELOCITY:
			return (fwVer >= 1282) ? 1 : 0;
		}
		return 0;
	}

	/// <summary>
	/// Many features return 1 at any version, others need a minimum fwVer, and unlisted features
	/// return 0. For example, fwVer 280 supports gain scheduling (266) but not exponential current
	/// (290).
	/// </summary>
	internal static int IsFeatureSupportedFamily2(CML.AMP_FEATURE feature, ushort hwType, ushort fwVer)
	{
		switch (feature)
		{
		case CML.AMP_FEATURE.AMP_FEATURE_CURRENT:
			return (fwVer >= 342) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_COMPLIANCE_VOLTAGE:
			return (fwVer >= 40) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_BRAKE_COMMAND:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE:
		case CML.AMP_FEATURE.AMP_FEATURE_IO_POINTS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_SINCOS:
		case CML.AMP_FEATURE.AMP_FEATURE_POSITION_CAPTURE:
		case CML.AMP_FEATURE.AMP_FEATURE_VCL_MODE:
		case CML.AMP_FEATURE.AMP_FEATURE_PHASE_ANGLE:
		case CML.AMP_FEATURE.AMP_FEATURE_POWER_STAGE_CONTROL:
		case CML.AMP_FEATURE.AMP_FEATURE_ADC_INPUTS:
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_FEEDBACK_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS_WORD:
		case CML.AMP_FEATURE.AMP_FEATURE_COMMUTATION_INITIALIZE_TIME:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_CAPTURE_FLAGS:
			return (fwVer >= 55) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MANUAL_INITIALIZE:
			return (fwVer >= 41) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_COMMAND_2:
			return (fwVer >= 259) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_GAIN_SCHEDULING:
			return (fwVer >= 266) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_CONFIG:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_VOLT_IN_TO_VELOCITY:
			return (fwVer >= 28) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_EXPONENTIAL_CURRENT:
			return (fwVer >= 290) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_SOURCE:
			return (fwVer >= 290) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_EXT_OBJ:
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Most early features return 1 at any version, while the newer ones need fwVer at or above the
	/// value listed. For fwVer 300, gain scheduling (292) is supported and STO (310) is not.
	/// </summary>
	internal static int IsFeatureSupportedFamily3(CML.AMP_FEATURE feature, ushort hwType, ushort fwVer)
	{
		switch (feature)
		{
		case CML.AMP_FEATURE.AMP_FEATURE_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_COMPLIANCE_VOLTAGE:
		case CML.AMP_FEATURE.AMP_FEATURE_BRAKE_COMMAND:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE:
		case CML.AMP_FEATURE.AMP_FEATURE_IO_POINTS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_SINCOS:
		case CML.AMP_FEATURE.AMP_FEATURE_POSITION_CAPTURE:
		case CML.AMP_FEATURE.AMP_FEATURE_VCL_MODE:
		case CML.AMP_FEATURE.AMP_FEATURE_PHASE_ANGLE:
		case CML.AMP_FEATURE.AMP_FEATURE_POWER_STAGE_CONTROL:
		case CML.AMP_FEATURE.AMP_FEATURE_ADC_INPUTS:
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_FEEDBACK_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS_WORD:
		case CML.AMP_FEATURE.AMP_FEATURE_COMMUTATION_INITIALIZE_TIME:
		case CML.AMP_FEATURE.AMP_FEATURE_CAPTURE_FLAGS:
		case CML.AMP_FEATURE.AMP_FEATURE_MANUAL_INITIALIZE:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_COMMAND_2:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_GAIN_SCHEDULING:
			return (fwVer >= 292) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_CONFIG:
		case CML.AMP_FEATURE.AMP_FEATURE_IP_TUNE:
		case CML.AMP_FEATURE.AMP_FEATURE_VOLT_IN_TO_VELOCITY:
		case CML.AMP_FEATURE.AMP_FEATURE_EXPONENTIAL_CURRENT:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_BLDC:
		case CML.AMP_FEATURE.AMP_FEATURE_ENCODER_ERROR:
			return (fwVer >= 38) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_COMMUTATION_FILTER_PERIOD:
		case CML.AMP_FEATURE.AMP_FEATURE_PWM_MODE:
			return (fwVer >= 272) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_DAC_OUTPUTS:
			return (fwVer >= 10) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_ADC_RAW_INPUTS:
			return (fwVer >= 38) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER:
			return (fwVer >= 272) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_SOURCE:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_SERVO_LOOP_CONFIG:
		case CML.AMP_FEATURE.AMP_FEATURE_SPEED_FF_TORQUE_FF:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_PERIOD:
			return (fwVer >= 38) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_HALL_PARAMS:
			return (fwVer >= 258) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_PROFILE_MODE_DEFAULTS:
			return (fwVer >= 290) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MSDC_COMMANDED_CURRENT:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_FORCE_ALIGN:
			return (fwVer >= 258) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_CAN_NETWORK_PARAM:
			return (fwVer >= 276) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_EXT_OBJ:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_STO:
			return (fwVer >= 310) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_GAIN_OPTIMIZATION:
			return (fwVer >= 334) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_264_SUPPORT:
			return (fwVer >= 318) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_BISS_ENCODERS:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_DC_PWM:
			return (fwVer >= 534) ? 1 : 0;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Every listed feature returns 1 except motor control options, which needs fwVer 546 or later;
	/// unlisted features return 0.
	/// </summary>
	internal static int IsFeatureSupportedFamily4(CML.AMP_FEATURE feature, ushort hwType, ushort fwVer)
	{
		switch (feature)
		{
		case CML.AMP_FEATURE.AMP_FEATURE_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_COMPLIANCE_VOLTAGE:
		case CML.AMP_FEATURE.AMP_FEATURE_BRAKE_COMMAND:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE:
		case CML.AMP_FEATURE.AMP_FEATURE_IO_POINTS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_SINCOS:
		case CML.AMP_FEATURE.AMP_FEATURE_POSITION_CAPTURE:
		case CML.AMP_FEATURE.AMP_FEATURE_VCL_MODE:
		case CML.AMP_FEATURE.AMP_FEATURE_PHASE_ANGLE:
		case CML.AMP_FEATURE.AMP_FEATURE_POWER_STAGE_CONTROL:
		case CML.AMP_FEATURE.AMP_FEATURE_ADC_INPUTS:
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_FEEDBACK_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS_WORD:
		case CML.AMP_FEATURE.AMP_FEATURE_COMMUTATION_INITIALIZE_TIME:
		case CML.AMP_FEATURE.AMP_FEATURE_CAPTURE_FLAGS:
		case CML.AMP_FEATURE.AMP_FEATURE_MANUAL_INITIALIZE:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_COMMAND_2:
		case CML.AMP_FEATURE.AMP_FEATURE_GAIN_SCHEDULING:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_CONFIG:
		case CML.AMP_FEATURE.AMP_FEATURE_IP_TUNE:
		case CML.AMP_FEATURE.AMP_FEATURE_VOLT_IN_TO_VELOCITY:
		case CML.AMP_FEATURE.AMP_FEATURE_EXPONENTIAL_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_BLDC:
		case CML.AMP_FEATURE.AMP_FEATURE_ENCODER_ERROR:
		case CML.AMP_FEATURE.AMP_FEATURE_COMMUTATION_FILTER_PERIOD:
		case CML.AMP_FEATURE.AMP_FEATURE_PWM_MODE:
		case CML.AMP_FEATURE.AMP_FEATURE_DAC_OUTPUTS:
		case CML.AMP_FEATURE.AMP_FEATURE_ADC_RAW_INPUTS:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_SOURCE:
		case CML.AMP_FEATURE.AMP_FEATURE_SERVO_LOOP_CONFIG:
		case CML.AMP_FEATURE.AMP_FEATURE_SPEED_FF_TORQUE_FF:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_PERIOD:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_HALL_PARAMS:
		case CML.AMP_FEATURE.AMP_FEATURE_PROFILE_MODE_DEFAULTS:
		case CML.AMP_FEATURE.AMP_FEATURE_MSDC_COMMANDED_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_FORCE_ALIGN:
		case CML.AMP_FEATURE.AMP_FEATURE_CAN_NETWORK_PARAM:
		case CML.AMP_FEATURE.AMP_FEATURE_EXT_OBJ:
		case CML.AMP_FEATURE.AMP_FEATURE_STO:
		case CML.AMP_FEATURE.AMP_FEATURE_GAIN_OPTIMIZATION:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_264_SUPPORT:
		case CML.AMP_FEATURE.AMP_FEATURE_BISS_ENCODERS:
		case CML.AMP_FEATURE.AMP_FEATURE_DC_PWM:
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_TEMP:
		case CML.AMP_FEATURE.AMP_FEATURE_HI_RES_ADDITIONAL_TIME_SLOT_MS:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_OVERLAY:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_MOT_CONTROL_OPTIONS:
			return (fwVer >= 546) ? 1 : 0;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Profile-mode defaults need fwVer 270, DC PWM 274 and motor control options 282. The other
	/// listed features return 1 and unlisted ones return 0. Phase angle has no case here, so it
	/// returns 0.
	/// </summary>
	internal static int IsFeatureSupportedFamily5(CML.AMP_FEATURE feature, ushort hwType, ushort fwVer)
	{
		switch (feature)
		{
		case CML.AMP_FEATURE.AMP_FEATURE_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_COMPLIANCE_VOLTAGE:
		case CML.AMP_FEATURE.AMP_FEATURE_BRAKE_COMMAND:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE:
		case CML.AMP_FEATURE.AMP_FEATURE_IO_POINTS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_SINCOS:
		case CML.AMP_FEATURE.AMP_FEATURE_POSITION_CAPTURE:
		case CML.AMP_FEATURE.AMP_FEATURE_VCL_MODE:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_POWER_STAGE_CONTROL:
		case CML.AMP_FEATURE.AMP_FEATURE_ADC_INPUTS:
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_FEEDBACK_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS_WORD:
		case CML.AMP_FEATURE.AMP_FEATURE_COMMUTATION_INITIALIZE_TIME:
		case CML.AMP_FEATURE.AMP_FEATURE_CAPTURE_FLAGS:
		case CML.AMP_FEATURE.AMP_FEATURE_MANUAL_INITIALIZE:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_COMMAND_2:
		case CML.AMP_FEATURE.AMP_FEATURE_GAIN_SCHEDULING:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_CONFIG:
		case CML.AMP_FEATURE.AMP_FEATURE_IP_TUNE:
		case CML.AMP_FEATURE.AMP_FEATURE_VOLT_IN_TO_VELOCITY:
		case CML.AMP_FEATURE.AMP_FEATURE_EXPONENTIAL_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_BLDC:
		case CML.AMP_FEATURE.AMP_FEATURE_ENCODER_ERROR:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_DAC_OUTPUTS:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_SOURCE:
		case CML.AMP_FEATURE.AMP_FEATURE_SERVO_LOOP_CONFIG:
		case CML.AMP_FEATURE.AMP_FEATURE_SPEED_FF_TORQUE_FF:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_PERIOD:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_HALL_PARAMS:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_PROFILE_MODE_DEFAULTS:
			return (fwVer >= 270) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MSDC_COMMANDED_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_FORCE_ALIGN:
		case CML.AMP_FEATURE.AMP_FEATURE_CAN_NETWORK_PARAM:
		case CML.AMP_FEATURE.AMP_FEATURE_EXT_OBJ:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_DC_PWM:
			return (fwVer >= 274) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_TEMP:
		case CML.AMP_FEATURE.AMP_FEATURE_HI_RES_ADDITIONAL_TIME_SLOT_MS:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_OVERLAY:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_MOT_CONTROL_OPTIONS:
			return (fwVer >= 282) ? 1 : 0;
		}
		return 0;
	}

	/// <summary>
	/// Repeats the previous table and adds four features at any version: loop bandwidth, multi-turn
	/// unwrap, encoder position faults and asynchronous profile override. It also adds pre-stage
	/// homing and home distance from fwVer 277.
	/// </summary>
	internal static int IsFeatureSupportedFamily6(CML.AMP_FEATURE feature, ushort hwType, ushort fwVer)
	{
		switch (feature)
		{
		case CML.AMP_FEATURE.AMP_FEATURE_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_COMPLIANCE_VOLTAGE:
		case CML.AMP_FEATURE.AMP_FEATURE_BRAKE_COMMAND:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE:
		case CML.AMP_FEATURE.AMP_FEATURE_IO_POINTS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_TABLE_SINCOS:
		case CML.AMP_FEATURE.AMP_FEATURE_POSITION_CAPTURE:
		case CML.AMP_FEATURE.AMP_FEATURE_VCL_MODE:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_POWER_STAGE_CONTROL:
		case CML.AMP_FEATURE.AMP_FEATURE_ADC_INPUTS:
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_FEEDBACK_TYPE:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS:
		case CML.AMP_FEATURE.AMP_FEATURE_MOTOR_STATUS_WORD:
		case CML.AMP_FEATURE.AMP_FEATURE_COMMUTATION_INITIALIZE_TIME:
		case CML.AMP_FEATURE.AMP_FEATURE_CAPTURE_FLAGS:
		case CML.AMP_FEATURE.AMP_FEATURE_MANUAL_INITIALIZE:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_COMMAND_2:
		case CML.AMP_FEATURE.AMP_FEATURE_GAIN_SCHEDULING:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_CONFIG:
		case CML.AMP_FEATURE.AMP_FEATURE_IP_TUNE:
		case CML.AMP_FEATURE.AMP_FEATURE_VOLT_IN_TO_VELOCITY:
		case CML.AMP_FEATURE.AMP_FEATURE_EXPONENTIAL_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_BLDC:
		case CML.AMP_FEATURE.AMP_FEATURE_ENCODER_ERROR:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_DAC_OUTPUTS:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_SOURCE:
		case CML.AMP_FEATURE.AMP_FEATURE_SERVO_LOOP_CONFIG:
		case CML.AMP_FEATURE.AMP_FEATURE_SPEED_FF_TORQUE_FF:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_PERIOD:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_HALL_PARAMS:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_PROFILE_MODE_DEFAULTS:
			return (fwVer >= 270) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_MSDC_COMMANDED_CURRENT:
		case CML.AMP_FEATURE.AMP_FEATURE_EXTERNAL_ENCODER_FORCE_ALIGN:
		case CML.AMP_FEATURE.AMP_FEATURE_CAN_NETWORK_PARAM:
		case CML.AMP_FEATURE.AMP_FEATURE_EXT_OBJ:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_DC_PWM:
			return (fwVer >= 274) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_AUX_TEMP:
		case CML.AMP_FEATURE.AMP_FEATURE_HI_RES_ADDITIONAL_TIME_SLOT_MS:
		case CML.AMP_FEATURE.AMP_FEATURE_ANALOG_OVERLAY:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_MOT_CONTROL_OPTIONS:
			return (fwVer >= 282) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_LOOP_BANDWIDTH:
		case CML.AMP_FEATURE.AMP_FEATURE_MULTI_TURN_UNWRAP:
		case CML.AMP_FEATURE.AMP_FEATURE_ENCODER_POSITION_FAULTS:
		case CML.AMP_FEATURE.AMP_FEATURE_ASYNC_PROFILE_OVERRIDE:
			return 1;
		case CML.AMP_FEATURE.AMP_FEATURE_PRE_STAGE_HOMING:
			return (fwVer >= 277) ? 1 : 0;
		case CML.AMP_FEATURE.AMP_FEATURE_HOME_DISTANCE:
			return (fwVer >= 277) ? 1 : 0;
		}
		return 0;
	}

	internal unsafe static CML.Error* CanInterfaceOpen(CML.CanInterface* a)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static CML.Error* CanInterfaceClose(CML.CanInterface* a)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static CML.Error* CanInterfaceSetBaud(CML.CanInterface* a, int baud)
	{
		CML.Error* result = null;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CanInterfaceSupportsTimestamps(CML.CanInterface* a)
	{
		return false;
	}

	/// <summary>
	/// Fixed answer: a CanOpen object always reports the CANopen network type.
	/// </summary>
	internal unsafe static CML.NetworkType CanOpenGetNetworkType(CML.CanOpen* a)
	{
		return CML.NetworkType.CML_NETWORK_CANOPEN;
	}

	internal unsafe static CML.CanOpenNodeInfo* CanOpenGetNodeInfo(CML.CanOpen* a, CML.Node* n)
	{
		return (CML.CanOpenNodeInfo*)NodeGetNetworkInfo(n);
	}

	internal unsafe static int ReceiverNewFrame(CML.Receiver* a, CML.CanFrame* frame)
	{
		int num = 0;
		return num;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CanCardSupportsTimestamps(CML.ElrivoCAN* a)
	{
		return true;
	}

	/// <summary>
	/// Allocates 8 bytes, room for the one pointer-sized handle that CloseLocalHandle reads from
	/// the start of the block. FreeLocalData only frees the memory, so CloseLocalHandle has to run
	/// before it.
	/// </summary>
	internal unsafe static void* AllocLocalData()
	{
		return @new(8uL);
	}

	internal unsafe static void FreeLocalData(void* lcl)
	{
		delete(lcl);
	}

	/// <summary>
	/// Closes the handle stored in the first 8 bytes of the block. The CloseHandle result is not
	/// checked, and null is always returned.
	/// </summary>
	internal unsafe static CML.Error* CloseLocalHandle(void* lcl)
	{
		CloseHandle(*(void**)lcl);
		CML.Error* result = null;
		return result;
	}

	internal static void CheckThreadStop()
	{
		CheckWindowsThreadStop();
	}

	/// <summary>
	/// Forwards size bytes of data as raw bytes. size alone decides how many bytes go out, so a
	/// terminator is sent only when size counts it.
	/// </summary>
	internal unsafe static CML.Error* SdoDownloadString(CML.SDO* a, short index, short sub, int size, sbyte* data)
	{
		return SdoDownloadData(a, index, sub, size, (byte*)data);
	}

	/// <summary>
	/// Moves the raw 32 bits into the float with no numeric conversion, so a received 0x3F800000
	/// reads as 1.0f.
	/// </summary>
	internal unsafe static CML.Error* SdoUploadFloat(CML.SDO* a, short index, short sub, float* data)
	{
		return SdoUploadUInt32(a, index, sub, (uint*)data);
	}

	/// <summary>
	/// Sets the count to 0 before the read at 0x6020, so the caller sees 0 rather than an old value
	/// if the read does not fill it.
	/// </summary>
	internal unsafe static CML.Error* GetInputBitCount(CML.IOModule* a, ushort* ct)
	{
		*(short*)ct = 0;
		return IoModuleGetBitCount(a, 24608, ct);
	}

	/// <summary>
	/// Reads the flag for input id from 0x6030. The other GetInputFlag helpers differ only in the
	/// index: 0x6038, 0x6050, 0x6060 and 0x6070.
	/// </summary>
	internal unsafe static CML.Error* GetInputFlag6030(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 24624, id, value);
		return result;
	}

	internal unsafe static CML.Error* GetInputFlag6038(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 24632, id, value);
		return result;
	}

	internal unsafe static CML.Error* GetInputFlag6050(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 24656, id, value);
		return result;
	}

	internal unsafe static CML.Error* GetInputFlag6060(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 24672, id, value);
		return result;
	}

	internal unsafe static CML.Error* GetInputFlag6070(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 24688, id, value);
		return result;
	}

	/// <summary>
	/// Output counterpart of GetInputBitCount, reading 0x6220 after zeroing the count. The output
	/// flag helpers below use 0x6240, 0x6270, 0x6250 and 0x6260.
	/// </summary>
	internal unsafe static CML.Error* GetOutputBitCount(CML.IOModule* a, ushort* ct)
	{
		*(short*)ct = 0;
		return IoModuleGetBitCount(a, 25120, ct);
	}

	internal unsafe static CML.Error* GetOutputFlag6240(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 25152, id, value);
		return result;
	}

	internal unsafe static CML.Error* GetOutputFlag6270(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 25200, id, value);
		return result;
	}

	internal unsafe static CML.Error* GetOutputFlag6250(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 25168, id, value);
		return result;
	}

	internal unsafe static CML.Error* GetOutputFlag6260(CML.IOModule* a, ushort id, bool* value)
	{
		CML.Error* result = IoModuleGetFlag(a, 25184, id, value);
		return result;
	}

	/// <summary>
	/// Attaches the ElrivoIO through its base IOModule form, passing the network, node id and
	/// settings unchanged.
	/// </summary>
	internal unsafe static CML.Error* IoModuleInit(CML.ElrivoIO* a, CML.Network* net, short nodeID, CML.IOModuleSettings* settings)
	{
		CML.Error* result = IoModuleAttach((CML.IOModule*)a, net, nodeID, settings);
		return result;
	}

	/// <summary>
	/// Returns _Time1 minus _Time2 in seconds, as _difftime64 computes it.
	/// </summary>
	internal static double DiffTime(long _Time1, long _Time2)
	{
		return _difftime64(_Time1, _Time2);
	}

	/// <summary>
	/// _mktime64 normalizes the fields of _Tm in place and returns -1 if the time cannot be
	/// represented.
	/// </summary>
	internal unsafe static long MakeTime(tm* _Tm)
	{
		return _mktime64(_Tm);
	}

	/// <summary>
	/// Returns the current time; when _Time is not null, the same value is also stored there.
	/// </summary>
	internal unsafe static long GetTime(long* _Time)
	{
		return _time64(_Time);
	}

	/// <summary>
	/// The BWR, APRD and APWR destroy wrappers each pass the pointer to EcatDgramDestroy, retyped
	/// as the base datagram.
	/// </summary>
	internal unsafe static void BwrDestroy(CML.BWR* a)
	{
		EcatDgramDestroy((CML.EcatDgram*)a);
	}

	internal unsafe static void AprdDestroy(CML.APRD* a)
	{
		EcatDgramDestroy((CML.EcatDgram*)a);
	}

	internal unsafe static void ApwrDestroy(CML.APWR* a)
	{
		EcatDgramDestroy((CML.EcatDgram*)a);
	}

	/// <summary>
	/// Leaves the locker empty, so a later MutexLockerDestroy finds null and unlocks nothing.
	/// </summary>
	internal unsafe static CML.MutexLocker* MutexLockerCreate(CML.MutexLocker* a)
	{
		*(long*)a = 0L;
		return a;
	}

	internal unsafe static CML.NetworkType EtherCatGetNetworkType(CML.EtherCAT* a)
	{
		return CML.NetworkType.CML_NETWORK_ETHERCAT;
	}

	internal unsafe static CML.Error* EcatDgramCheckResponse(CML.EcatDgram* a)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static void TpdoListDestroy(CML.TPDO_List* a)
	{
		PdoListDestroy((CML.PDO_List*)a);
	}

	internal unsafe static CML.Error* RpdoListInit(CML.RPDO_List* a, CML.Node* node)
	{
		CML.Error* result = PdoListInit((CML.PDO_List*)a, node);
		return result;
	}

	internal unsafe static void RpdoListDestroy(CML.RPDO_List* a)
	{
		PdoListDestroy((CML.PDO_List*)a);
	}

	internal unsafe static void EcatCycleThreadDestroy(CML.EtherCAT.EcatCycleThread* a)
	{
		ThreadDestroy((CML.Thread*)a);
	}

	internal unsafe static void EcatReadThreadDestroy(CML.EtherCAT.EcatReadThread* a)
	{
		ThreadDestroy((CML.Thread*)a);
	}

	internal unsafe static CML.EtherCatNodeInfo* EtherCatGetNodeInfo(CML.EtherCAT* a, CML.Node* n)
	{
		return (CML.EtherCatNodeInfo*)NodeGetNetworkInfo(n);
	}

	/// <summary>
	/// Shorter form that passes hw for both hardware arguments of the four-argument EtherCatOpen.
	/// </summary>
	internal unsafe static CML.Error* EtherCatOpen(CML.EtherCAT* a, CML.EtherCatHardware* hw, CML.EtherCatSettings* settings)
	{
		CML.Error* result = EtherCatOpen(a, hw, hw, settings);
		return result;
	}

	internal unsafe static CML.Error* EtherCatCheckNode(CML.EtherCAT* a, CML.Node* n)
	{
		CML.Error* result = null;
		return result;
	}

	/// <summary>
	/// Only the low 4 bits of ecatState are used. Values 1, 2, 3, 4 and 8 map to stopped,
	/// pre-operational, bootstrap, pre-operational and operational. Any other value, including 0,
	/// gives CML_NODE_INVALID_STATE. For example, 0x18 masks to 8 and returns CML_NODE_OPERATIONAL.
	/// </summary>
	internal static CML.NodeState ConvertEcatState(uint ecatState)
	{
		switch (ecatState & 15)
		{
		case 1u:
			return CML.NodeState.CML_NODE_STOPPED;
		case 2u:
			return CML.NodeState.CML_NODE_PREOPERATIONAL;
		case 3u:
			return CML.NodeState.CML_NODE_BOOTSTRAP;
		case 4u:
			return CML.NodeState.CML_NODE_PREOPERATIONAL;
		case 8u:
			return CML.NodeState.CML_NODE_OPERATIONAL;
		default:
			return CML.NodeState.CML_NODE_INVALID_STATE;
		}
	}

	internal unsafe static CML.Error* EtherCatPreOpNode(CML.EtherCAT* a, CML.Node* n)
	{
		// The state codes passed to EtherCatSetNodeState follow the ConvertEcatState table: 2 is pre-op, 1 is reset
		// (stopped), 8 is operational and 3 is bootstrap.
		CML.Error* result = EtherCatSetNodeState(a, n, 2);
		return result;
	}

	internal unsafe static CML.Error* EtherCatResetNode(CML.EtherCAT* a, CML.Node* n)
	{
		CML.Error* result = EtherCatSetNodeState(a, n, 1);
		return result;
	}

	internal unsafe static CML.Error* EtherCatStartNode(CML.EtherCAT* a, CML.Node* n)
	{
		CML.Error* result = EtherCatSetNodeState(a, n, 8);
		return result;
	}

	internal unsafe static CML.Error* EtherCatBootNode(CML.EtherCAT* a, CML.Node* n)
	{
		CML.Error* result = EtherCatSetNodeState(a, n, 3);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool EventIsTrue(CML.Event* a, uint mask)
	{
		bool result = false;
		return result;
	}

	/// <summary>
	/// Negates only values below zero, so NaN and -0f come back unchanged.
	/// </summary>
	internal static float FloatAbs(float f)
	{
		return (f < 0f) ? -f : f;
	}

	/// <summary>
	/// Rounds half away from zero, then clamps to the short range. 2.5f gives 3 and -2.5f gives -3.
	/// 40000f rounds to 40000, which is clamped to 32767.
	/// </summary>
	internal static short RoundToInt16(float f)
	{
		int num = (int)((f > 0f) ? ((double)f + 0.5) : ((double)f - 0.5));
		if (num > 32767)
		{
			return 32767;
		}
		if (num < -32768)
		{
			return -32768;
		}
		return (short)num;
	}

	/// <summary>
	/// Marks the File as not open by zeroing its stream slot; FileClose and FileDestroy test that
	/// slot before calling fclose.
	/// </summary>
	internal unsafe static File* FileCreate(File* a)
	{
		*(long*)a = 0L;
		return a;
	}

	/// <summary>
	/// Closes the stream if one is open and clears the slot, so later FileClose or FileDestroy
	/// calls do nothing.
	/// </summary>
	internal unsafe static void FileDestroy(File* a)
	{
		_iobuf* fp = *(_iobuf**)a;
		if (fp != null)
		{
			fclose(fp);
		}
		*(_iobuf**)a = null;
	}

	/// <summary>
	/// Same steps as FileDestroy: fclose only when a stream is open, then clear the slot.
	/// </summary>
	internal unsafe static void FileClose(File* a)
	{
		_iobuf* fp = *(_iobuf**)a;
		if (fp != null)
		{
			fclose(fp);
		}
		*(_iobuf**)a = null;
	}

	internal unsafe static CML.Error* TrajectoryStartNew(CML.Trajectory* a)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static void TrajectoryFinish(CML.Trajectory* a)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool TrajectoryUseVelocityInfo(CML.Trajectory* a)
	{
		return true;
	}

	/// <summary>
	/// Fixed limit of 10000 points for every trajectory; LinkTrajectoryMaxPoints returns the same
	/// number.
	/// </summary>
	internal unsafe static int TrajectoryMaxPoints(CML.Trajectory* a)
	{
		return 10000;
	}

	internal unsafe static CML.Error* LinkTrajectoryStartNew(CML.LinkTrajectory* a)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static void LinkTrajectoryFinish(CML.LinkTrajectory* a)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LinkTrajectoryUseVelocityInfo(CML.LinkTrajectory* a)
	{
		return true;
	}

	internal unsafe static int LinkTrajectoryMaxPoints(CML.LinkTrajectory* a)
	{
		return 10000;
	}

	internal unsafe static CML.Error* LinkageConvertToAxis(CML.Linkage* a, double* pos)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static CML.Error* LinkageConvertFromAxis(CML.Linkage* a, double* pos)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static CML.Error* LinkageConvertToAxisWithVelocity(CML.Linkage* a, double* pos, double* vel)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static CML.Error* LinkageConvertFromAxisWithVelocity(CML.Linkage* a, double* pos, double* vel)
	{
		CML.Error* result = null;
		return result;
	}

	internal unsafe static void LinkageStateEventDestroy(CML.Linkage.StateEvent* a)
	{
		EventDestroy((CML.Event*)a);
	}

	internal unsafe static CML.Error* LinkageRefresh(CML.Linkage* a)
	{
		hai(a, 271);
		CML.Error* result = null;
		return result;
	}

	internal unsafe static int BmGetSize(CML.bm* a)
	{
		return 32;
	}

	/// <summary>
	/// Sends LSS command 4 with 1 when config is true and 0 when it is false.
	/// </summary>
	internal unsafe static CML.Error* LssSetConfig(CML.LSS* a, [MarshalAs(UnmanagedType.U1)] bool config)
	{
		if (config)
		{
			return LssCommand(a, 4, 1u);
		}
		return LssCommand(a, 4, 0u);
	}

	/// <summary>
	/// Sends LSS command 23 with no data value.
	/// </summary>
	internal unsafe static CML.Error* LssQuery(CML.LSS* a)
	{
		return LssCommand(a, 23);
	}

	/// <summary>
	/// Sets the serial-number filter first. A filter error is returned without calling LssSelect.
	/// Otherwise LssSelect runs with its four 64-bit arguments all 0 and writes to nodeID.
	/// </summary>
	internal unsafe static CML.Error* LssFindBySerial(CML.LSS* a, uint serial, byte* nodeID)
	{
		CML.Error* result = LssSetSerialFilter(a, serial);
		if (result != null)
		{
			return result;
		}
		return LssSelect(a, 0L, 0L, 0L, 0L, nodeID);
	}

	/// <summary>
	/// Fixed 8 for every node; NetworkGetRxPdoSize below returns the same.
	/// </summary>
	internal unsafe static int NetworkGetTxPdoSize(CML.Network* a, CML.Node* n)
	{
		return 8;
	}

	internal unsafe static int NetworkGetRxPdoSize(CML.Network* a, CML.Node* n)
	{
		return 8;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ArcSegLimitStep(CML.ArcSeg* a, double* t)
	{
		// One step may advance t by at most 0.01. For example, if t is 0.30 and PathElementStep moves it to
		// 0.35, t is cut back to 0.31 and false is returned so the caller keeps stepping.
		double num = *t;
		bool result = PathElementStep((CML.PathElement*)a, t);
		if (*t - num > 0.01)
		{
			*t = num + 0.01;
			return false;
		}
		return result;
	}

	internal unsafe static double DelaySegGetLength(CML.DelaySeg* a)
	{
		return 0.0;
	}

	internal unsafe static CML.PointN* PointNAssign(CML.PointN* a, CML.PointN* other)
	{
		return a;
	}

	internal unsafe static int CwGetDimension(CML.cw* a)
	{
		return 2;
	}

	/// <summary>
	/// The id is the first 16 bits of the error object.
	/// </summary>
	internal unsafe static ushort ErrorGetId(CML.Error* a)
	{
		return *(ushort*)a;
	}

	internal unsafe static CML.Error* SdoUploadBytes(CML.SDO* a, short index, short sub, int* size, sbyte* data)
	{
		return SdoUploadData(a, index, sub, size, (byte*)data);
	}

	internal unsafe static void* WinThreadDataDelete(WinThreadData* a, uint flags)
	{
		WinThreadDataDestroy(a);
		// Bit 0 of flags asks for the memory to be freed as well. WinThreadDataDestroy always runs first, so the
		// object is torn down even when it is not freed.
		if ((flags & 1u) != 0u)
		{
			delete((void*)a);
		}
		return (void*)a;
	}

	/// <summary>
	/// A tlsIndex of 0xFFFFFFFF (TLS_OUT_OF_INDEXES) means no TLS slot was allocated, so null is
	/// returned without calling TlsGetValue.
	/// </summary>
	internal unsafe static WinThreadData* GetThreadData()
	{
		if (tlsIndex == 4294967295u)
		{
			return null;
		}
		return (WinThreadData*)TlsGetValue(tlsIndex);
	}

	/// <summary>
	/// Reinterprets the unsigned result as signed, so bytes that decode to 0xFFFFFFFF give -1.
	/// </summary>
	internal unsafe static int BytesToInt32(byte* b)
	{
		return (int)BytesToUInt32(b);
	}

	/// <summary>
	/// Absolute move to pos through the profile-position path of DoMove.
	/// </summary>
	internal unsafe static CML.Error* MoveAbs(CML.Amp* a, double pos)
	{
		CML.Error* result = DoMove(a, pos, false);
		return result;
	}

	/// <summary>
	/// Relative move by dist, along the same path as MoveAbs with relative set to true.
	/// </summary>
	internal unsafe static CML.Error* MoveRel(CML.Amp* a, double dist)
	{
		CML.Error* result = DoMove(a, dist, true);
		return result;
	}

	/// <summary>
	/// Releases the memory with delete (free) only; no destroy routine is called. DeleteAmpIoWaiter
	/// and DeleteIoEventWaiter do the same.
	/// </summary>
	internal unsafe static void DeleteAmpEventWaiter(CMLCOMLib.AmpEventWaiter* a)
	{
		delete((void*)a);
	}

	internal unsafe static void DeleteAmpIoWaiter(CMLCOMLib.AmpIoWaiter* a)
	{
		delete((void*)a);
	}

	/// <summary>
	/// The version string pointer is the first field of the library object, and the text is not
	/// copied.
	/// </summary>
	internal unsafe static sbyte* LibraryGetVersionString(CML.ElrivoMotionLibrary* a)
	{
		return *(sbyte**)a;
	}

	internal unsafe static void EventNotDestroy(CMLCOMLib.EventNOT* a)
	{
		EventDestroy((CML.Event*)a);
	}

	internal unsafe static void DeleteIoEventWaiter(CMLCOMLib.IOEventWaiter* a)
	{
		delete((void*)a);
	}

	/// <summary>
	/// Placement form: no memory is allocated and _Where comes back unchanged, so the caller
	/// constructs into storage it already owns.
	/// </summary>
	internal unsafe static void* @new(ulong _Size, void* _Where)
	{
		return _Where;
	}

	/// <summary>
	/// Largest long value, 2^63 - 1.
	/// </summary>
	internal static long MaxInt64()
	{
		return 9223372036854775807L;
	}

	internal unsafe static void ExceptionPtrDestroy(std.exception_ptr* a)
	{
		__ExceptionPtrDestroy((void*)a);
	}

	/// <summary>
	/// Copies _Rhs into a through __ExceptionPtrCopy and returns a, so assignments can be chained.
	/// </summary>
	[SpecialName]
	internal unsafe static std.exception_ptr* ExceptionPtrAssign(std.exception_ptr* a, std.exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy((void*)a, (void*)_Rhs);
		return a;
	}

	internal unsafe static void ContainerBase0OrphanAll(std._Container_base0* a)
	{
	}

	/// <summary>
	/// Zeroes the first 8 bytes, leaving the first pointer field of the container base null.
	/// </summary>
	internal unsafe static std._Container_base12* ContainerBase12Init(std._Container_base12* a)
	{
		*(long*)a = 0L;
		return a;
	}

	[SpecialName]
	internal unsafe static std._Container_base12* ContainerBase12Assign(std._Container_base12* a, std._Container_base12* other)
	{
		*(long*)a = 0L;
		return a;
	}

	internal unsafe static void IteratorBase12Destroy(std._Iterator_base12* a)
	{
	}

	/// <summary>
	/// Copies the parent's first 8 bytes into the iterator's first 8 bytes. A null parent leaves
	/// the iterator unchanged.
	/// </summary>
	internal unsafe static void IteratorBase12Adopt(std._Iterator_base12* a, std._Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(long*)a = *(long*)_Parent;
		}
	}

	internal unsafe static void ContainerBase12Destroy(std._Container_base12* a)
	{
	}

	/// <summary>
	/// Plain malloc with no size split, unlike AllocateBytesAligned, which sends 4096 bytes and up
	/// to AllocateLarge.
	/// </summary>
	internal unsafe static void* AllocateBytes(ulong _Bytes)
	{
		return @new(_Bytes);
	}

	internal unsafe static void ChainEventDestroy(CMLCOMLib.ChainEvent* a)
	{
		EventDestroy((CML.Event*)a);
	}

	internal unsafe static int AmpLinkTrajectoryGetDimension(CMLCOMLib.ampLinkTrajectory* a)
	{
		return 0;
	}

	/// <summary>
	/// Copies the underlying double deque of other into a and returns a; IntQueueCopy does the same
	/// for int deques.
	/// </summary>
	internal unsafe static std.DoubleQueue* DoubleQueueCopy(std.DoubleQueue* a, std.DoubleQueue* other)
	{
		DoubleDequeCopy((std.DoubleDeque*)a, (std.DoubleDeque*)other);
		return a;
	}

	internal unsafe static std.IntQueue* IntQueueCopy(std.IntQueue* a, std.IntQueue* other)
	{
		IntDequeCopy((std.IntDeque*)a, (std.IntDeque*)other);
		return a;
	}

	/// <summary>
	/// The int queue is first-in first-out over a deque: Push appends at the back and Pop removes
	/// from the front. After pushing 1 and then 2, Front returns 1.
	/// </summary>
	internal unsafe static void IntQueuePop(std.IntQueue* a)
	{
		IntDequePopFront((std.IntDeque*)a);
	}

	internal unsafe static void IntQueuePush(std.IntQueue* a, int* _Val)
	{
		IntDequePushBack((std.IntDeque*)a, _Val);
	}

	/// <summary>
	/// Returns a pointer into the deque, which stays valid only until that front element is popped.
	/// </summary>
	internal unsafe static int* IntQueueFront(std.IntQueue* a)
	{
		return IntDequeFront((std.IntDeque*)a);
	}

	/// <summary>
	/// Each DoubleQueue element is 40 bytes, so element _Pos starts at the vector's first-element
	/// pointer plus _Pos * 40; position 3 is 120 bytes in. The method does not check bounds, so
	/// _Pos must be below the current size.
	/// </summary>
	internal unsafe static std.DoubleQueue* QueueVectorAt(std.QueueVector* a, ulong _Pos)
	{
		return (std.DoubleQueue*)(*(byte**)a + _Pos * 40uL);
	}

	internal unsafe static void QueueVectorPushBack(std.QueueVector* a, std.DoubleQueue* _Val)
	{
		DoubleQueueVectorPushBack(a, _Val);
	}

	internal unsafe static void QueueVectorClear(std.QueueVector* a)
	{
		DoubleQueueVectorClear(a);
	}

	/// <summary>
	/// Double queue: Pop removes the front, Push appends at the back, and Front returns the oldest
	/// element.
	/// </summary>
	internal unsafe static void DoubleQueuePop(std.DoubleQueue* a)
	{
		DoubleDequePopFront((std.DoubleDeque*)a);
	}

	internal unsafe static void DoubleQueuePush(std.DoubleQueue* a, double* _Val)
	{
		DoubleDequePushBack((std.DoubleDeque*)a, _Val);
	}

	internal unsafe static double* DoubleQueueFront(std.DoubleQueue* a)
	{
		return DoubleDequeFront((std.DoubleDeque*)a);
	}

	/// <summary>
	/// The allocator, base and data views all share the starting address, so these getters only
	/// retype a.
	/// </summary>
	internal unsafe static std.DoubleAllocator* DoubleDequeGetAllocator(std.DoubleDequeBase* a)
	{
		return (std.DoubleAllocator*)a;
	}

	internal unsafe static void DoubleDequeAllocProxy(std.DoubleDequeBase* a, std.DoubleAllocator* _Al)
	{
	}

	internal unsafe static void DoubleDequeReleaseProxy(std.DoubleDequeBase* a)
	{
		DoubleDequeFreeProxy(a);
	}

	internal unsafe static std.IntAllocator* IntDequeGetAllocator(std.IntDequeBase* a)
	{
		return (std.IntAllocator*)a;
	}

	internal unsafe static void IntDequeAllocProxy(std.IntDequeBase* a, std.IntAllocator* _Al)
	{
	}

	internal unsafe static void IntDequeReleaseProxy(std.IntDequeBase* a)
	{
		IntDequeFreeProxy(a);
	}

	/// <summary>
	/// Both return the vector base address as the first-element pointer slot, the same slot
	/// QueueVectorAt reads.
	/// </summary>
	internal unsafe static std.DoubleQueue** QueueVectorFirstPtr(std.QueueVectorBase* a)
	{
		return (std.DoubleQueue**)a;
	}

	internal unsafe static std.DoubleQueue** QueueVectorMyFirst(std.QueueVectorBase* a)
	{
		return (std.DoubleQueue**)a;
	}

	internal unsafe static std.QueueAllocator* QueueVectorGetAllocator(std.QueueVectorBase* a)
	{
		return (std.QueueAllocator*)a;
	}

	internal unsafe static void QueueVectorOrphanAll(std.QueueVectorBase* a)
	{
	}

	internal unsafe static void QueueVectorOrphanRange(std.QueueVector* a, std.DoubleQueue* first, std.DoubleQueue* last)
	{
	}

	internal unsafe static void QueueVectorDestroyRange(std.QueueVector* a, std.DoubleQueue* _First, std.DoubleQueue* _Last)
	{
		DestroyDoubleQueueRange(_First, _Last, (std.QueueAllocator*)a);
	}

	internal unsafe static void IntDequeIteratorDestroy(std.IntDequeIterator* a)
	{
	}

	internal unsafe static void DoubleDequeIteratorDestroy(std.DoubleDequeIterator* a)
	{
	}

	internal unsafe static void IntDequeConstIteratorDestroy(std.IntDequeConstIterator* a)
	{
	}

	internal unsafe static void DoubleDequeConstIteratorDestroy(std.DoubleDequeConstIterator* a)
	{
	}

	internal unsafe static std.DoubleAllocator* DoubleDequeValGetAllocator(std.DoubleDequeValPair* a)
	{
		return (std.DoubleAllocator*)a;
	}

	internal unsafe static double* DoubleDequeIteratorDeref(std.DoubleDequeIterator* a)
	{
		return DoubleDequeConstIteratorDeref((std.DoubleDequeConstIterator*)a);
	}

	internal unsafe static void DoubleDequeOrphanAll(std.DoubleDequeBase* a)
	{
	}

	/// <summary>
	/// Passes the 16-byte proxy block in the first slot to delete and then nulls the slot, so the
	/// base no longer points at freed memory.
	/// </summary>
	internal unsafe static void DoubleDequeFreeProxy(std.DoubleDequeBase* a)
	{
		ulong nBytes = 16uL;
		delete(*(void**)a, nBytes);
		*(void**)a = null;
	}

	internal unsafe static std.IntAllocator* IntDequeValGetAllocator(std.IntDequeValPair* a)
	{
		return (std.IntAllocator*)a;
	}

	internal unsafe static int* IntDequeIteratorDeref(std.IntDequeIterator* a)
	{
		return IntDequeConstIteratorDeref((std.IntDequeConstIterator*)a);
	}

	internal unsafe static void IntDequeOrphanAll(std.IntDequeBase* a)
	{
	}

	internal unsafe static void IntDequeFreeProxy(std.IntDequeBase* a)
	{
		ulong nBytes = 16uL;
		delete(*(void**)a, nBytes);
		*(void**)a = null;
	}

	internal unsafe static int* IntAllocate(std.IntAllocator* a, ulong _Count)
	{
		ulong num = _Count * 4uL;
		if (4611686018427387903uL < _Count)
		{
			num = 18446744073709551615uL;
		}
		else if (num < 4096uL)
		{
			return (int*)((num != 0uL) ? @new(num) : null);
		}
		return (int*)AllocateLarge(num);
	}

	internal unsafe static std.QueueAllocator* QueueVectorValGetAllocator(std.QueueVectorValPair* a)
	{
		return (std.QueueAllocator*)a;
	}

	internal unsafe static std.QueueVectorData* QueueVectorGetData(std.QueueVectorBase* a)
	{
		return (std.QueueVectorData*)a;
	}

	internal unsafe static std.QueueVectorData* QueueVectorGetDataConst(std.QueueVectorBase* a)
	{
		return (std.QueueVectorData*)a;
	}

	/// <summary>
	/// Same scheme as IntAllocate with 8-byte elements and an overflow limit of 2^61 - 1. 512
	/// doubles are 4096 bytes and already go to AllocateLarge.
	/// </summary>
	internal unsafe static double* DoubleAllocate(std.DoubleAllocator* a, ulong _Count)
	{
		ulong num = _Count * 8uL;
		if (2305843009213693951uL < _Count)
		{
			num = 18446744073709551615uL;
		}
		else if (num < 4096uL)
		{
			return (double*)((num != 0uL) ? @new(num) : null);
		}
		return (double*)AllocateLarge(num);
	}

	/// <summary>
	/// Elements are 8-byte pointers, with the same limits as DoubleAllocate.
	/// </summary>
	internal unsafe static double** DoublePtrAllocate(std.DoublePtrAllocator* a, ulong _Count)
	{
		ulong num = _Count * 8uL;
		if (2305843009213693951uL < _Count)
		{
			num = 18446744073709551615uL;
		}
		else if (num < 4096uL)
		{
			return (double**)((num != 0uL) ? @new(num) : null);
		}
		return (double**)AllocateLarge(num);
	}

	internal unsafe static std.DoubleDequeData* DoubleDequeGetData(std.DoubleDequeBase* a)
	{
		return (std.DoubleDequeData*)a;
	}

	internal unsafe static std.DoubleDequeData* DoubleDequeGetDataConst(std.DoubleDequeBase* a)
	{
		return (std.DoubleDequeData*)a;
	}

	/// <summary>
	/// The proxy pointer is the first slot of the deque base, the same slot DoubleDequeFreeProxy
	/// frees.
	/// </summary>
	internal unsafe static std._Container_proxy** DoubleDequeProxyPtr(std.DoubleDequeBase* a)
	{
		return (std._Container_proxy**)a;
	}

	/// <summary>
	/// Pointer-sized elements again: 8 bytes each, with a limit of 2^61 - 1.
	/// </summary>
	internal unsafe static int** IntPtrAllocate(std.IntPtrAllocator* a, ulong _Count)
	{
		ulong num = _Count * 8uL;
		if (2305843009213693951uL < _Count)
		{
			num = 18446744073709551615uL;
		}
		else if (num < 4096uL)
		{
			return (int**)((num != 0uL) ? @new(num) : null);
		}
		return (int**)AllocateLarge(num);
	}

	internal unsafe static std.IntDequeData* IntDequeGetData(std.IntDequeBase* a)
	{
		return (std.IntDequeData*)a;
	}

	internal unsafe static std.IntDequeData* IntDequeGetDataConst(std.IntDequeBase* a)
	{
		return (std.IntDequeData*)a;
	}

	internal unsafe static std._Container_proxy** IntDequeProxyPtr(std.IntDequeBase* a)
	{
		return (std._Container_proxy**)a;
	}

	/// <summary>
	/// Largest int count, 2^62 - 1, the same limit IntAllocate checks.
	/// </summary>
	internal unsafe static ulong IntDequeMaxSize(std.IntDeque* a)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static std.QueueVectorData* QueueVectorValGetData(std.QueueVectorValPair* a)
	{
		return (std.QueueVectorData*)a;
	}

	internal unsafe static std.QueueVectorData* QueueVectorValGetDataConst(std.QueueVectorValPair* a)
	{
		return (std.QueueVectorData*)a;
	}

	/// <summary>
	/// Largest double count, 2^61 - 1, matching the limit in DoubleAllocate.
	/// </summary>
	internal unsafe static ulong DoubleDequeMaxSize(std.DoubleDeque* a)
	{
		return 2305843009213693951uL;
	}

	internal unsafe static std._Container_proxy* ProxyAllocate(std.ProxyAllocator* a, ulong _Count)
	{
		ulong num = _Count * 16uL;
		if (1152921504606846975uL < _Count)
		{
			num = 18446744073709551615uL;
		}
		else if (num < 4096uL)
		{
			return (std._Container_proxy*)((num != 0uL) ? @new(num) : null);
		}
		return (std._Container_proxy*)AllocateLarge(num);
	}

	internal unsafe static std.DoubleDequeData* DoubleDequeValGetData(std.DoubleDequeValPair* a)
	{
		return (std.DoubleDequeData*)a;
	}

	internal unsafe static std.DoubleDequeData* DoubleDequeValGetDataConst(std.DoubleDequeValPair* a)
	{
		return (std.DoubleDequeData*)a;
	}

	internal unsafe static ulong DoubleAllocatorMaxSize(std.DoubleAllocator* allocator)
	{
		return 2305843009213693951uL;
	}

	internal unsafe static std.DoubleAllocator* DoubleDequeGetAllocatorConst(std.DoubleDequeBase* a)
	{
		return (std.DoubleAllocator*)a;
	}

	internal unsafe static std.IntDequeData* IntDequeValGetData(std.IntDequeValPair* a)
	{
		return (std.IntDequeData*)a;
	}

	internal unsafe static std.IntDequeData* IntDequeValGetDataConst(std.IntDequeValPair* a)
	{
		return (std.IntDequeData*)a;
	}

	internal unsafe static ulong IntAllocatorMaxSize(std.IntAllocator* allocator)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static std.IntAllocator* IntDequeGetAllocatorConst(std.IntDequeBase* a)
	{
		return (std.IntAllocator*)a;
	}

	internal unsafe static std.DoubleAllocator* DoubleDequeValGetAllocatorConst(std.DoubleDequeValPair* a)
	{
		return (std.DoubleAllocator*)a;
	}

	/// <summary>
	/// Copies the deque data's first 8 bytes into the iterator when a deque is given; a null deque
	/// leaves the iterator as it was.
	/// </summary>
	internal unsafe static void DoubleDequeConstIteratorAdopt(std.DoubleDequeConstIterator* a, std.DoubleDequeData* _Pdeque)
	{
		if (_Pdeque != null)
		{
			*(long*)a = *(long*)_Pdeque;
		}
	}

	internal unsafe static std.IntAllocator* IntDequeValGetAllocatorConst(std.IntDequeValPair* a)
	{
		return (std.IntAllocator*)a;
	}

	internal unsafe static void IntDequeConstIteratorAdopt(std.IntDequeConstIterator* a, std.IntDequeData* _Pdeque)
	{
		if (_Pdeque != null)
		{
			*(long*)a = *(long*)_Pdeque;
		}
	}

	/// <summary>
	/// This and the other Forward and Move helpers return their argument unchanged; nothing is
	/// copied or moved.
	/// </summary>
	internal unsafe static std.IntDeque* ForwardIntDeque(std.IntDeque* _Val)
	{
		return _Val;
	}

	internal unsafe static std.IntDeque* MoveIntDeque(std.IntDeque* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.DoubleQueue* ForwardDoubleQueue(std.DoubleQueue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.DoubleQueue* MoveDoubleQueue(std.DoubleQueue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.DoubleQueue* AddressOfDoubleQueue(std.DoubleQueue* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Moves the deque in a into the storage at _Ptr; the allocator argument is not used.
	/// </summary>
	internal unsafe static void ConstructDoubleQueueByMove(std.QueueAllocator* allocator, std.DoubleQueue* _Ptr, std.DoubleQueue* a)
	{
		DoubleDequeMove((std.DoubleDeque*)_Ptr, (std.DoubleDeque*)a);
	}

	internal unsafe static std.DoubleDeque* ForwardDoubleDeque(std.DoubleDeque* _Val)
	{
		return _Val;
	}

	internal unsafe static std.DoubleDeque* MoveDoubleDeque(std.DoubleDeque* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Always reports the two allocators as equal, so memory from one may be freed through the
	/// other.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DoubleAllocatorNotEqual(std.DoubleAllocator* left, std.DoubleAllocator* right)
	{
		return false;
	}

	internal unsafe static void SwapDoubleAllocator(std.DoubleAllocator* _Left, std.DoubleAllocator* _Right)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IntAllocatorNotEqual(std.IntAllocator* left, std.IntAllocator* right)
	{
		return false;
	}

	internal unsafe static void SwapIntAllocator(std.IntAllocator* _Left, std.IntAllocator* _Right)
	{
	}

	internal unsafe static std.IntPtrAllocator* IntPtrAllocatorFromInt(std.IntPtrAllocator* a, std.IntAllocator* other)
	{
		return a;
	}

	internal unsafe static int** ForwardIntPtr(int** _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyIntPtr(std.IntPtrAllocator* allocator, int** _Ptr)
	{
	}

	internal unsafe static int* AddressOfInt(int* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Copies *a into the slot at _Ptr. An int needs no other construction, and DestroyInt likewise
	/// does nothing.
	/// </summary>
	internal unsafe static void ConstructInt(std.IntAllocator* allocator, int* _Ptr, int* a)
	{
		*_Ptr = *a;
	}

	internal unsafe static void DestroyInt(std.IntAllocator* allocator, int* _Ptr)
	{
	}

	internal unsafe static std.DoublePtrAllocator* DoublePtrAllocatorFromDouble(std.DoublePtrAllocator* a, std.DoubleAllocator* other)
	{
		return a;
	}

	internal unsafe static double** ForwardDoublePtr(double** _Val)
	{
		return _Val;
	}

	internal unsafe static void DestroyDoublePtr(std.DoublePtrAllocator* allocator, double** _Ptr)
	{
	}

	internal unsafe static double* AddressOfDouble(double* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Same copy construction for doubles.
	/// </summary>
	internal unsafe static void ConstructDouble(std.DoubleAllocator* allocator, double* _Ptr, double* a)
	{
		*_Ptr = *a;
	}

	internal unsafe static void DestroyDouble(std.DoubleAllocator* allocator, double* _Ptr)
	{
	}

	internal unsafe static std.ProxyAllocator* ProxyAllocatorFromDouble(std.ProxyAllocator* a, std.DoubleAllocator* other)
	{
		return a;
	}

	internal unsafe static void DestroyProxy(std.ProxyAllocator* allocator, std._Container_proxy* _Ptr)
	{
	}

	/// <summary>
	/// Frees one 16-byte proxy through the sized delete.
	/// </summary>
	internal unsafe static void DeallocateProxy(std.ProxyAllocator* _Al, std._Container_proxy* _Ptr)
	{
		ulong nBytes = 16uL;
		delete((void*)_Ptr, nBytes);
	}

	internal unsafe static std._Container_proxy* AddressOfProxy(std._Container_proxy* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static std.DoubleDequeData* ForwardDoubleDequeData(std.DoubleDequeData* _Val)
	{
		return _Val;
	}

	internal unsafe static std.ProxyAllocator* ProxyAllocatorFromInt(std.ProxyAllocator* a, std.IntAllocator* other)
	{
		return a;
	}

	internal unsafe static std.IntDequeData* ForwardIntDequeData(std.IntDequeData* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Distance in elements between two pointer iterators: the byte difference shifted right by 3,
	/// which divides by the 8-byte pointer size. 24 bytes apart gives 3, and -24 gives -3.
	/// </summary>
	internal unsafe static long IntPtrDistance(int*** _First, int*** _Last)
	{
		return *(long*)_Last - *(long*)_First >> 3;
	}

	internal unsafe static void DestroyIntPtrRange(int** _First, int** _Last, std.IntPtrAllocator* _Al)
	{
	}

	/// <summary>
	/// Byte size for 4-byte elements. It saturates to the maximum ulong when _Count exceeds 2^62 -
	/// 1, so an overflowing request cannot wrap to a small size; 5 elements give 20.
	/// </summary>
	internal static ulong ByteSizeOf4(ulong _Count)
	{
		ulong num = _Count * 4uL;
		ulong result;
		if (_Count <= 4611686018427387903uL)
		{
			result = num;
		}
		else
		{
			result = 18446744073709551615uL;
		}
		return result;
	}

	internal unsafe static void* AllocateBytesAligned(ulong _Bytes)
	{
		// Sizes of 4096 bytes or more go to AllocateLarge. Zero bytes returns null without allocating.
		return (void*)((_Bytes < 4096uL) ? ((_Bytes != 0uL) ? @new(_Bytes) : null) : AllocateLarge(_Bytes));
	}

	internal unsafe static long DoublePtrDistance(double*** _First, double*** _Last)
	{
		return *(long*)_Last - *(long*)_First >> 3;
	}

	internal unsafe static void DestroyDoublePtrRange(double** _First, double** _Last, std.DoublePtrAllocator* _Al)
	{
	}

	/// <summary>
	/// 8-byte version, with a limit of 2^61 - 1; 3 elements give 24.
	/// </summary>
	internal static ulong ByteSizeOf8(ulong _Count)
	{
		ulong num = _Count * 8uL;
		ulong result;
		if (_Count <= 2305843009213693951uL)
		{
			result = num;
		}
		else
		{
			result = 18446744073709551615uL;
		}
		return result;
	}

	/// <summary>
	/// 16-byte version, with a limit of 2^60 - 1; 3 elements give 48.
	/// </summary>
	internal static ulong ByteSizeOf16(ulong _Count)
	{
		ulong num = _Count * 16uL;
		ulong result;
		if (_Count <= 1152921504606846975uL)
		{
			result = num;
		}
		else
		{
			result = 18446744073709551615uL;
		}
		return result;
	}

	/// <summary>
	/// Moves the deque in other into a and returns a.
	/// </summary>
	internal unsafe static std.DoubleQueue* DoubleQueueMoveAssign(std.DoubleQueue* a, std.DoubleQueue* other)
	{
		DoubleDequeMove((std.DoubleDeque*)a, (std.DoubleDeque*)other);
		return a;
	}

	internal unsafe static std.IntAllocator* IntAllocatorSelect(std.IntAllocator* a)
	{
		return a;
	}

	/// <summary>
	/// Moves the queues in [_First, _Last) into uninitialized storage starting at _Dest.
	/// </summary>
	internal unsafe static void QueueVectorUninitMove(std.QueueVector* a, std.DoubleQueue* _First, std.DoubleQueue* _Last, std.DoubleQueue* _Dest)
	{
		UninitMoveDoubleQueues(_First, _Last, _Dest, (std.QueueAllocator*)a);
	}

	internal unsafe static std.DoubleQueue* QueueVectorUninitCopy(std.QueueVector* a, std.DoubleQueue* _First, std.DoubleQueue* _Last, std.DoubleQueue* _Dest)
	{
		return UninitCopyDoubleQueues(_First, _Last, _Dest, (std.QueueAllocator*)a);
	}

	/// <summary>
	/// The largest queue count, 461168601842738790, is the maximum ulong divided by the 40-byte
	/// element size, rounded down.
	/// </summary>
	internal unsafe static ulong QueueVectorMaxSize(std.QueueVector* a)
	{
		return 461168601842738790uL;
	}

	internal unsafe static std.DoubleQueue* QueueAllocate(std.QueueAllocator* a, ulong _Count)
	{
		ulong num = _Count * 40uL;
		if (461168601842738790uL < _Count)
		{
			num = 18446744073709551615uL;
		}
		else if (num < 4096uL)
		{
			return (std.DoubleQueue*)((num != 0uL) ? @new(num) : null);
		}
		return (std.DoubleQueue*)AllocateLarge(num);
	}

	internal unsafe static std.QueueAllocator* QueueAllocatorSelect(std.QueueAllocator* a)
	{
		return a;
	}

	internal unsafe static std.DoubleAllocator* DoubleAllocatorSelect(std.DoubleAllocator* a)
	{
		return a;
	}

	internal unsafe static ulong QueueAllocatorMaxSize(std.QueueAllocator* allocator)
	{
		return 461168601842738790uL;
	}

	internal unsafe static std.QueueAllocator* QueueVectorGetAllocatorConst(std.QueueVectorBase* a)
	{
		return (std.QueueAllocator*)a;
	}

	internal unsafe static void QueueVectorUninitMoveTagged(std.QueueVector* a, std.DoubleQueue* _First, std.DoubleQueue* _Last, std.DoubleQueue* _Dest, std.jl tag)
	{
		UninitMoveDoubleQueues(_First, _Last, _Dest, (std.QueueAllocator*)a);
	}

	internal unsafe static std.QueueAllocator* QueueVectorValGetAllocatorConst(std.QueueVectorValPair* a)
	{
		return (std.QueueAllocator*)a;
	}

	internal unsafe static void SwapDoubleAllocator(std.DoubleAllocator* _Left, std.DoubleAllocator* _Right, std.jk tag)
	{
	}

	internal unsafe static void SwapIntAllocator(std.IntAllocator* _Left, std.IntAllocator* _Right, std.jk tag)
	{
	}

	internal unsafe static int* ForwardInt(int* _Arg)
	{
		return _Arg;
	}

	internal unsafe static double* ForwardDouble(double* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std._Container_proxy* ForwardProxy(std._Container_proxy* _Arg)
	{
		return _Arg;
	}

	internal unsafe static int** UnfancyIntPtr(int** _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static long IntPtrDistanceTagged(int*** _First, int*** _Last, std.random_access_iterator_tag tag)
	{
		return *(long*)_Last - *(long*)_First >> 3;
	}

	internal unsafe static int** UnwrapIntPtrN(int** _Src, long count)
	{
		return _Src;
	}

	internal unsafe static std._Really_trivial_ptr_iterator_tag* PtrCategoryInt(std._Really_trivial_ptr_iterator_tag* a, int*** first, int*** last)
	{
		return a;
	}

	internal unsafe static void SeekIntPtr(int*** _It, int** _UIt)
	{
		*_It = _UIt;
	}

	internal unsafe static void DestroyIntPtrRangeTagged(int** first, int** last, std.IntPtrAllocator* allocator, std.jk tag)
	{
	}

	internal unsafe static double** UnfancyDoublePtr(double** _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static long DoublePtrDistanceTagged(double*** _First, double*** _Last, std.random_access_iterator_tag tag)
	{
		return *(long*)_Last - *(long*)_First >> 3;
	}

	internal unsafe static double** UnwrapDoublePtrN(double** _Src, long count)
	{
		return _Src;
	}

	internal unsafe static std._Really_trivial_ptr_iterator_tag* PtrCategoryDouble(std._Really_trivial_ptr_iterator_tag* a, double*** first, double*** last)
	{
		return a;
	}

	internal unsafe static void SeekDoublePtr(double*** _It, double** _UIt)
	{
		*_It = _UIt;
	}

	internal unsafe static void DestroyDoublePtrRangeTagged(double** first, double** last, std.DoublePtrAllocator* allocator, std.jk tag)
	{
	}

	/// <summary>
	/// Element distance for 40-byte queues: the byte difference divided by 40, truncated toward
	/// zero; 120 bytes gives 3.
	/// </summary>
	internal unsafe static long QueuePtrDistance(std.DoubleQueue** _First, std.DoubleQueue** _Last)
	{
		return (*(long*)_Last - *(long*)_First) / 40L;
	}

	/// <summary>
	/// Returns _Left when the two values are equal, so a tie picks the left operand.
	/// </summary>
	internal unsafe static ulong* MinULong(ulong* _Left, ulong* _Right)
	{
		ulong* result;
		if (*_Right >= *_Left)
		{
			result = _Left;
		}
		else
		{
			result = _Right;
		}
		return result;
	}

	/// <summary>
	/// 40-byte version: 10 elements give 400, and counts above 461168601842738790 give the maximum
	/// ulong.
	/// </summary>
	internal static ulong ByteSizeOf40(ulong _Count)
	{
		ulong num = _Count * 40uL;
		ulong result;
		if (_Count <= 461168601842738790uL)
		{
			result = num;
		}
		else
		{
			result = 18446744073709551615uL;
		}
		return result;
	}

	internal unsafe static std.DoubleAllocator* ForwardDoubleAllocator(std.DoubleAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std._Unused_parameter* UnusedParameterInit(std._Unused_parameter* a, std.jk* value)
	{
		return a;
	}

	internal unsafe static std.IntAllocator* ForwardIntAllocator(std.IntAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.DoubleQueue* UnfancyQueuePtr(std.DoubleQueue* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static long QueuePtrDistanceTagged(std.DoubleQueue** _First, std.DoubleQueue** _Last, std.random_access_iterator_tag tag)
	{
		return (*(long*)_Last - *(long*)_First) / 40L;
	}

	internal unsafe static std.DoubleQueue* UnwrapQueuePtrN(std.DoubleQueue* _Src, long count)
	{
		return _Src;
	}

	internal unsafe static void SeekQueuePtr(std.DoubleQueue** _It, std.DoubleQueue* _UIt)
	{
		*_It = _UIt;
	}

	internal unsafe static std.DoubleAllocator* MoveDoubleAllocator(std.DoubleAllocator* _Arg)
	{
		return _Arg;
	}

	internal unsafe static std.DoubleQueue* MoveDoubleQueueConst(std.DoubleQueue* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void ConstructDoubleQueueCopy(std.QueueAllocator* allocator, std.DoubleQueue* _Ptr, std.DoubleQueue* a)
	{
		hqp((std.DoubleDeque*)_Ptr, (std.DoubleDeque*)a);
	}

	[SpecialName]
	internal unsafe static std.DoubleQueue* DoubleQueueCopyAssign(std.DoubleQueue* a, std.DoubleQueue* other)
	{
		hqp((std.DoubleDeque*)a, (std.DoubleDeque*)other);
		return a;
	}

	internal unsafe static std.DoubleAllocator* DoubleAllocatorCopy(std.DoubleAllocator* a, std.DoubleAllocator* _Al)
	{
		return a;
	}

	internal unsafe static std.DoubleDequeData* MoveDoubleDequeData(std.DoubleDequeData* _Val)
	{
		return _Val;
	}

	internal unsafe static void DoubleDequeConstIteratorCompat(std.DoubleDequeConstIterator* a, std.DoubleDequeConstIterator* _Right)
	{
	}

	/// <summary>
	/// Copies into a 41-byte buffer, which holds 40 characters plus the terminator. The strcpy_s
	/// result is returned, 0 on success.
	/// </summary>
	internal unsafe static int CopyNameString(CppImplementationDetails.CharArray41* _Destination, sbyte* _Source)
	{
		return strcpy_s((sbyte*)_Destination, 41uL, _Source);
	}

	/// <summary>
	/// Reads the GCHandle stored in the first 8 bytes and returns its target as a TPDOObj. The slot
	/// must hold a handle from AllocTpdoHandle that has not been freed.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static CMLCOMLib.TPDOObj GetTpdoObject(TpdoObjHandle* a)
	{
		IntPtr value = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)value;
		return (CMLCOMLib.TPDOObj)gCHandle.Target;
	}

	/// <summary>
	/// Retargets the existing handle to t without allocating a new one; the handle no longer refers
	/// to its previous target.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static TpdoObjHandle* SetTpdoObject(TpdoObjHandle* a, CMLCOMLib.TPDOObj t)
	{
		IntPtr value = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return a;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot; after this, the slot must be filled again by
	/// AllocTpdoHandle before any get or set.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeTpdoHandle(TpdoObjHandle* a)
	{
		IntPtr value = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value in the slot. A normal handle
	/// keeps its target reachable until it is freed, so the object set later stays alive while the
	/// native side holds the handle.
	/// </summary>
	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static TpdoObjHandle* AllocTpdoHandle(TpdoObjHandle* a)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(void**)a = handle.ToPointer();
		return a;
	}

	/// <summary>
	/// Pmap handles follow the same allocate, set and free cycle as the TPDO handles above.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static PmapObjHandle* SetPmapObject(PmapObjHandle* a, CMLCOMLib.PmapObj t)
	{
		IntPtr value = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreePmapHandle(PmapObjHandle* a)
	{
		IntPtr value = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static PmapObjHandle* AllocPmapHandle(PmapObjHandle* a)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(void**)a = handle.ToPointer();
		return a;
	}

	/// <summary>
	/// Computes in double, so negative exponents give fractions: PowInt(2, -1) is 0.5 and PowInt(2,
	/// 10) is 1024.
	/// </summary>
	internal static double PowInt(int _Left, int _Right)
	{
		return System.Math.Pow((double)_Left, (double)_Right);
	}

	/// <summary>
	/// Widens count to ulong for the four-argument form. count must not be negative, since -1 would
	/// widen to 18446744073709551615.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
	{
		__ehvec_dtor(ptr, size, (ulong)count, destructor);
	}

	/// <summary>
	/// Wraps the first failure and the one raised during cleanup in one exception, so both are
	/// kept.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	/// <summary>
	/// Both overloads always throw and never return.
	/// </summary>
	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds handler to the module uninitializer's handler list; InitializeUninitializer uses it to
	/// register DomainUnload.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Returns true only when __scrt_native_dllmain_reason is above 1; values 0 and 1 give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		int safe;
		if (__scrt_native_dllmain_reason > 1u)
		{
			safe = 1;
		}
		else
		{
			safe = 0;
		}
		return safe != 0;
	}

	[SecuritySafeCritical]
	internal unsafe static int NoOpCallback(void* cookie)
	{
		GC.KeepAlive(2147483647);
		return 0;
	}

	/// <summary>
	/// True in two cases: hzr() returns true while eut is false, or hzs() returns true while euz is
	/// false and the native start-up state is still uninitialized. UninitializeNative clears eut
	/// and euz, so after it runs this can report true again.
	/// </summary>
	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInitializationNeeded()
	{
		return (hzr() && !eut) || (hzs() && !euz && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetInitializationFlag()
	{
		return eur;
	}

	/// <summary>
	/// Each Reset helper returns one start-up flag or progress marker to its starting value: 0,
	/// false or NotStarted.
	/// </summary>
	internal static void ResetDomainFlag()
	{
		domainInitialized = 0;
	}

	internal static void ResetUninitialized()
	{
		uninitialized = 0;
	}

	internal static void ResetEnteredFlag()
	{
		entered = false;
	}

	internal static void ResetPerProcessProgress()
	{
		initializedPerProcess = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetVtablesProgress()
	{
		initializedVtables = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetPerAppDomainProgress()
	{
		initializedPerAppDomain = CrtImplementationDetails.Progress.NotStarted;
	}

	internal static void ResetNativeProgress()
	{
		initializedNative = CrtImplementationDetails.Progress.NotStarted;
	}

	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* a)
	{
		// The message is set before DoInitializeDefaultAppDomain runs so that a failure there reports this stage.
		SetHandleString((StringHandle*)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		DoInitializeDefaultAppDomain();
	}

	/// <summary>
	/// Sets the failure message for this stage before registering, so an exception during
	/// registration is reported as a registration failure. DomainUnload is the handler that runs on
	/// unload.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* a)
	{
		SetHandleString((StringHandle*)a, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(DomainUnload));
	}

	/// <summary>
	/// Runs the per-domain exit callback. DomainUnload and Cleanup call it before deciding whether
	/// the process-wide teardown also runs.
	/// </summary>
	[SecurityCritical]
	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal unsafe static int UninitializeNative(void* cookie)
	{
		// Per-process exit callbacks run before the flags are cleared. _cexit runs only when startedNativeRuntime
		// shows that this code started the native runtime, and the startup state goes back to
		// uninitialized so a later load can start it again.
		_exit_callback();
		eut = false;
		if (startedNativeRuntime)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			startedNativeRuntime = false;
		}
		euz = false;
		return 0;
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		// Interlocked.Exchange returns the old value, so only the first caller that finds 0 gets
		// past this check. Later unload events for the same domain skip the body.
		if (domainInitialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
		{
			// startedDomainCount counts the domains that have started this module. Only the domain that brings it
			// to zero runs UninitializeProcessNative, so process-wide native state lasts until the last domain goes.
			bool lastDomain = Interlocked.Decrement(ref startedDomainCount) == 0;
			RunAppExitCallback();
			if (lastDomain)
			{
				UninitializeProcessNative();
			}
		}
	}

	/// <summary>
	/// Undoes the increment made by LanguageSupportInitialize after a failed load. If the teardown
	/// itself throws, both exceptions are wrapped together. A throw that is not an Exception is
	/// wrapped with null as the nested exception.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Cleanup(CrtImplementationDetails.LanguageSupport* a, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref startedDomainCount) == 0;
			RunAppExitCallback();
			if (lastDomain)
			{
				UninitializeProcessNative();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Allocates the GCHandle that holds the current failure message. LanguageSupportDestroy frees
	/// it, so the two calls must be paired.
	/// </summary>
	[SecurityCritical]
	internal unsafe static CrtImplementationDetails.LanguageSupport* LanguageSupportConstruct(CrtImplementationDetails.LanguageSupport* a)
	{
		AllocStringHandle((StringHandle*)a);
		return a;
	}

	[SecurityCritical]
	internal unsafe static void LanguageSupportDestroy(CrtImplementationDetails.LanguageSupport* a)
	{
		FreeStringHandle((StringHandle*)a);
	}

	/// <summary>
	/// Runs every start-up stage. Each stage replaces the message in the handle before doing its
	/// work, so on failure GetHandleString returns the message of the stage that failed.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void LanguageSupportInitialize(CrtImplementationDetails.LanguageSupport* a)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleString((StringHandle*)a, "The C++ module failed to load.\n");
			// The increment sits in a finally block of a constrained region, so a thread abort
			// cannot land between raising startedDomainCount and setting flag.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref startedDomainCount);
				flag = true;
			}
			// Any exception from the stages reaches the catch blocks below with flag already true,
			// so Cleanup rolls back the domain count before ModuleLoadException is thrown.
			LanguageSupportInitializeStages(a);
		}
		catch (Exception innerException)
		{
			// Cleanup runs only if the count was raised; a failure before that point skips it.
			if (flag)
			{
				Cleanup(a, innerException);
			}
			ThrowModuleLoadException(GetHandleString((StringHandle*)a), innerException);
		}
		catch
		{
			if (flag)
			{
				Cleanup(a, null);
			}
			ThrowModuleLoadException(GetHandleString((StringHandle*)a), null);
		}
	}

	/// <summary>
	/// Reads the handle from the first 8 bytes and returns its target as a string, or null if no
	/// message was set.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetHandleString(StringHandle* a)
	{
		IntPtr value = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)value;
		return (string)gCHandle.Target;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static StringHandle* SetHandleString(StringHandle* a, string t)
	{
		IntPtr value = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return a;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeStringHandle(StringHandle* a)
	{
		IntPtr value = new IntPtr(*(long*)a);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(long*)a = 0L;
	}

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal unsafe static StringHandle* AllocStringHandle(StringHandle* a)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(void**)a = handle.ToPointer();
		return a;
	}

	/// <summary>
	/// Same widening as __ehvec_dtor, so count must not be negative here either.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void __ehvec_ctor(void* ptr, ulong size, int count, delegate*<void*, void> constructor, delegate*<void*, void> destructor)
	{
		__ehvec_ctor(ptr, size, (ulong)count, constructor, destructor);
	}

	/// <summary>
	/// Boxes the stored GCHandle as a ValueType, or returns null when lockHandle is null.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockGCHandle()
	{
		if (lockHandle == null)
		{
			return null;
		}
		IntPtr intPtr = new IntPtr(lockHandle);
		return (ValueType)GCHandle.FromIntPtr(intPtr);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void SetLockObject(object value)
	{
		// The stored handle is cleared before StoreLockObject stores the new object, so a failed store leaves
		// no handle pointing to a stale object.
		lockHandle = null;
		StoreLockObject(value);
	}

	/// <summary>
	/// True when GetLockObject returns an object; EnterLock and ExitLock need this to be true.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		int num;
		if (GetLockObject() == null)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return (byte)num != 0;
	}

	/// <summary>
	/// Creates the lock object on first use and restarts the count at 0, then counts this
	/// reference. Two calls leave lockCount at 2, and two RemoveLockRef calls bring it back to 0
	/// and release the object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockRef()
	{
		if (!IsLockInitialized())
		{
			SetLockObject(new object());
			lockCount = 0;
		}
		lockCount++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void RemoveLockRef()
	{
		// The lock object is released by ReleaseLockObject only when the last reference goes. An extra call
		// drives the count below zero and the object is never released.
		lockCount--;
		if (lockCount == 0)
		{
			ReleaseLockObject();
		}
	}

	/// <summary>
	/// Monitor.Enter throws ArgumentNullException when GetLockObject returns null. Call this only
	/// after the lock is set up, or use TryEnterLock instead.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		Monitor.Enter(GetLockObject());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	/// <summary>
	/// Enters only when the lock exists and reports whether it did; ExitLock belongs only after a
	/// true result. TryExitLock below likewise exits only when the lock exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool flag = false;
		if (IsLockInitialized())
		{
			EnterLock();
			flag = true;
		}
		return flag;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool flag = false;
		if (IsLockInitialized())
		{
			ExitLock();
			flag = true;
		}
		return flag;
	}

	/// <summary>
	/// Adds a reference and reports whether the lock object now exists.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return IsLockInitialized();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		RemoveLockRef();
	}

	/// <summary>
	/// The 256 bytes hold 32 eight-byte function pointers. The begin pointer is stored encoded, and
	/// end equals begin, which marks the list as empty. Returns 1 when the lock came up; otherwise
	/// it returns 0 and the list is not set up.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (InitializeLock() == expected)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(256);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size_m = 32uL;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same layout as _initatexit_m, applied to the app-domain list. The list is set up only when
	/// InitializeLock reports that the lock exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool expected = true;
		if (InitializeLock() == expected)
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
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the pointer value as a metadata token of this module, resolves it to a method and
	/// returns that method's native entry point.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(nint)methodToken);
		IntPtr intPtr = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)intPtr.ToPointer();
	}

	internal unsafe static CMLCOMLib.TPDOObjRedirect* TpdoObjRedirectInit(CMLCOMLib.TPDOObjRedirect* a, CMLCOMLib.TPDOObj t)
	{
		// The native TPDO starts with no id and no variables. Its received handler finds t again
		// through the GCHandle slot.
		*a = default(CMLCOMLib.TPDOObjRedirect);
		// Points the native received callback at TpdoObjRedirectReceived, which is how a received
		// TPDO reaches the managed object.
		a->tpdo.received = (delegate*<CML.TPDO*, void>)&TpdoObjRedirectReceived;
		// Allocates the handle first and then stores t in it, because SetTpdoObject needs an
		// allocated handle.
		SetTpdoObject(AllocTpdoHandle(&a->obj), t);
		return a;
	}

	/// <summary>
	/// Casts the TPDO pointer back to the redirect that contains it. This holds only when a is the
	/// address of a TPDOObjRedirect whose tpdo field sits at its start. It then calls Received on
	/// the managed object found through the handle.
	/// </summary>
	internal unsafe static void TpdoObjRedirectReceived(CML.TPDO* a)
	{
		GetTpdoObject(&((CMLCOMLib.TPDOObjRedirect*)a)->obj).Received();
	}
}
