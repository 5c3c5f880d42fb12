namespace CMLCOMLib
{
	/// <summary>
	/// Native base of the waiters an eventObj runs on. Wait is a
	/// delegate*&lt;EventWaiter*, CML_EVENT_CONDITION, uint, int, uint*, CML.Error*&gt; that blocks until
	/// the waited-on event word meets the condition over the mask, or the timeout (ms) passes; it
	/// is kept as void* because Mono cannot load a struct with a function pointer field.
	/// </summary>
	public unsafe struct EventWaiter
	{
		internal void* Wait;
	}

	/// <summary>Waits on one amplifier's event word.</summary>
	public unsafe struct AmpEventWaiter
	{
		internal EventWaiter waiter;

		internal CML.Amp* amp;

		internal static AmpEventWaiter* Create(CML.Amp* amp)
		{
			AmpEventWaiter* a = (AmpEventWaiter*)Module1.@new((ulong)sizeof(AmpEventWaiter));
			a->waiter.Wait = (delegate*<EventWaiter*, CML_EVENT_CONDITION, uint, int, uint*, CML.Error*>)&Wait;
			a->amp = amp;
			return a;
		}

		private static CML.Error* Wait(EventWaiter* w, CML_EVENT_CONDITION cond, uint mask, int timeout, uint* match)
		{
			return CML.CML.AmpWaitEvent(((AmpEventWaiter*)w)->amp, (CML.EVENT_CONDITION)cond, mask, timeout, match);
		}
	}

	/// <summary>
	/// The native TPDO behind a TPDOObj: its received handler reaches TPDOObj.Received through the
	/// GCHandle in obj (Module1.TpdoObjRedirectInit).
	/// </summary>
	internal struct TPDOObjRedirect
	{
		internal CML.TPDO tpdo;

		internal TpdoObjHandle obj;
	}

	/// <summary>The linkage's trajectory; the library makes and frees it.</summary>
	public struct ampLinkTrajectory { }

	// Native helpers that only code no job runs names.
	public struct AmpIoWaiter { }
	public struct IOEventWaiter { }
	public struct EventNOT { }
	public struct ChainEvent { }
	public struct PmapObjRedirect { }
}
