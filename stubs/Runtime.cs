// Stand-in for the C/C++ runtime and the Win32 types that Module1 names. The mixed-mode assembly
// this code came from linked them from the Visual C++ runtime and the Windows headers; here they are
// declarations only (no job reads their contents), so that Module1 compiles and loads on Mono.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace std
{
	public struct IntQueue { }
	public struct DoubleQueue { }
	public struct IntDeque { }
	public struct QueueVector { }
	public struct DoubleDeque { }
	public struct DoubleDequeBase { }
	public struct DoubleAllocator { }
	public struct IntDequeBase { }
	public struct IntAllocator { }
	public struct QueueVectorBase { }
	public struct QueueAllocator { }
	public struct IntDequeIterator { }
	public struct DoubleDequeIterator { }
	public struct IntDequeConstIterator { }
	public struct DoubleDequeConstIterator { }
	public struct DoubleDequeValPair { }
	public struct DoublePtrAllocator { }
	public struct IntDequeValPair { }
	public struct IntPtrAllocator { }
	public struct QueueVectorValPair { }
	public struct QueueVectorData { }
	public struct DoubleDequeData { }
	public struct IntDequeData { }
	public struct ProxyAllocator { }
	public struct jk { }
	public struct jl { }
	public struct exception_ptr { }
	public struct _Container_base0 { }
	public struct _Container_base12 { }
	public struct _Container_proxy { }
	public struct _Iterator_base12 { }
	public struct _Really_trivial_ptr_iterator_tag { }
	public struct random_access_iterator_tag { }
	public struct _Unused_parameter { }
}

namespace CrtImplementationDetails
{
	internal enum Progress { NotStarted, Started, Finished }

	internal struct LanguageSupport { }

	internal class ThisModule { }

	internal class ModuleLoadException : Exception
	{
		public ModuleLoadException(string message) : base(message) { }

		public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
	}

	internal class ModuleLoadExceptionHandlerException : ModuleLoadException
	{
		public Exception NestedException { get; }

		public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
			: base(message, innerException)
		{
			NestedException = nestedException;
		}
	}

	internal static class ModuleUninitializer
	{
		internal static class _ModuleUninitializer
		{
			/// <summary>
			/// This stub hooks each handler straight onto DomainUnload, so handlers run in the
			/// order they were added and only when the domain unloads. The C++/CLI runtime's
			/// ModuleUninitializer instead keeps them on a stack and runs them last-added first,
			/// both when the domain unloads and when the process exits.
			/// </summary>
			internal static void AddHandler(EventHandler handler)
			{
				AppDomain.CurrentDomain.DomainUnload += handler;
			}
		}
	}
}

namespace CppImplementationDetails
{
	public struct CharArray41 { }
}

/// <summary>An 8-byte slot holding a GCHandle value, as Module1's Alloc/Set/Get/Free helpers use it.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct TpdoObjHandle { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct PmapObjHandle { }

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct StringHandle { }

public struct _iobuf { }
public struct tm { }
public struct _SECURITY_ATTRIBUTES { }
public struct _OVERLAPPED { }
public struct HINSTANCE__ { }
public struct _s__ThrowInfo { }
public struct __std_exception_data { }
public struct _EXCEPTION_POINTERS { }
public struct _LARGE_INTEGER { }
public struct WinThreadData { }
public struct File { }
public struct FirmwareUpdater { }
public struct TPDO_HighResTime { }

internal enum __scrt_native_startup_state { uninitialized, initializing, initialized }

internal unsafe partial class Module1
{
	internal static bool eur;
	internal static bool eut;
	internal static int startedDomainCount;
	internal static bool startedNativeRuntime;
	internal static bool euz;
	internal static delegate*<void>* __onexitbegin_m;
	internal static ulong __exit_list_size_m;
	internal static delegate*<void>* __onexitend_m;
	internal static uint tlsIndex = uint.MaxValue;
	internal static uint __scrt_native_dllmain_reason = uint.MaxValue;
	internal static __scrt_native_startup_state __scrt_current_native_startup_state;

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void _app_exit_callback();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void _exit_callback();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void CheckWindowsThreadStop();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void __ehvec_dtor(void* ptr, ulong size, ulong count, delegate*<void*, void> destructor);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void __ehvec_ctor(void* ptr, ulong size, ulong count, delegate*<void*, void> constructor, delegate*<void*, void> destructor);
}
