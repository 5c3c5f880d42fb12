/*
 * Waits on a native EventWaiter on a background thread and reports each result through
 * EventNotify. Init must come first to set the waiter, condition and mask. Start then stores the
 * timeout and repeat flag and starts a thread running run, which calls the waiter's Wait and
 * raises the event with the matched bits and with true whenever Wait returned an error. Dispose
 * deletes the waiter.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using CML;
using Thread = System.Threading.Thread;

namespace CMLCOMLib
{
	public partial class eventObj : IDisposable
	{
		public delegate void EventHandler(CML_AMP_EVENT match, [MarshalAs(UnmanagedType.U1)] bool timeout);

		private Thread evtThread;

		private unsafe EventWaiter* waiter;

		private bool repeat;

		private int to;

		private uint mask;

		private CML_EVENT_CONDITION cond;

		private unsafe Error* lastErr;

		private EventHandler eventNotify;

		public unsafe eventObj()
		{
			repeat = false;
			// Replaced by Start's timeout argument before each thread is created.
			to = -1;
			waiter = null;
			lastErr = null;
		}

		public void Start([MarshalAs(UnmanagedType.U1)] bool repeats, int timeout)
		{
			to = timeout;
			repeat = repeats;
			evtThread = new Thread(run);
			evtThread.Start();
		}

		public void Stop()
		{
			Thread thread = evtThread;
			if (thread == null)
			{
				throw new Exception("There is no Event Object thread running that can be stopped!");
			}
			// Only the thread from the latest Start is held, so a thread from an earlier Start
			// call is not stopped here.
			thread.Abort();
		}

		public unsafe void Init(CML_EVENT_CONDITION cond, uint mask, EventWaiter* w)
		{
			waiter = w;
			this.mask = mask;
			this.cond = cond;
		}

		public event EventHandler EventNotify
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				eventNotify = (EventHandler)Delegate.Combine(eventNotify, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				eventNotify = (EventHandler)Delegate.Remove(eventNotify, value);
			}
		}

		[SpecialName]
		protected void raise_EventNotify(CML_AMP_EVENT match, [MarshalAs(UnmanagedType.U1)] bool timeout)
		{
			// Copies the field first, so the null check and the call see the same delegate even if
			// a handler is removed meanwhile.
			EventHandler eventHandler = eventNotify;
			if (eventHandler != null)
			{
				eventHandler(match, timeout);
			}
		}

		/// <summary>
		/// The thread body: waits for the condition, raises EventNotify with the bits that matched and
		/// whether the wait timed out, and goes round again while repeat is set.
		/// </summary>
		private unsafe void run()
		{
			do
			{
				// Reset to zero on each pass, so bits from a previous wait never carry into the
				// next event.
				uint match = 0;
				lastErr = ((delegate*<EventWaiter*, CML_EVENT_CONDITION, uint, int, uint*, Error*>)waiter->Wait)(waiter, cond, mask, to, &match);
				raise_EventNotify((CML_AMP_EVENT)match, lastErr != null);
			}
			while (repeat);
		}

		private unsafe void DeleteWaiter()
		{
			Module1.DeleteAmpEventWaiter((AmpEventWaiter*)waiter);
			waiter = null;
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DeleteWaiter();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
