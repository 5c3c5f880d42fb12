/*
 * Wraps network, amplifier and object reads into one-line test helpers. Open and Amp return an
 * initialized network and amplifier. Each reader fills a stack local through a pointer call and
 * passes the returned error to Check. WaitEvent arms an event, runs an optional trigger and blocks
 * until it is notified.
 */
using System;
using System.Threading;
using Xunit;

namespace CMLCOMLib.Tests
{
	/// <summary>
	/// Opens networks on the simulated bus (each one freshly powered), initializes amplifiers, and
	/// reads their objects back through Module1's own read helpers.
	/// </summary>
	static unsafe class Bus
	{
		public static canOpenObj Open()
		{
			var can = new canOpenObj();
			can.Initialize();
			return can;
		}

		public static AmpObj Amp(canOpenObj can, short node = 1)
		{
			var amp = new AmpObj();
			amp.InitializeExt(can, node, new ampSettingsObj());
			return amp;
		}

		/// <summary>
		/// A null pointer means success; otherwise the error's text becomes the exception message.
		/// </summary>
		public static void Check(CML.Error* err)
		{
			if (err != null)
				throw new Exception(new string(err->text));
		}

		public static int U8(AmpObj amp, int index, int sub = 0)
		{
			byte v;
			// Index and sub are cast to short, so an index above 0x7FFF becomes negative.
			Check(Module1.AmpSdoUpload8(amp.cmlAmp, (short)index, (short)sub, &v));
			return v;
		}

		public static int U16(AmpObj amp, int index, int sub = 0)
		{
			ushort v;
			Check(Module1.AmpSdoUpload16(amp.cmlAmp, (short)index, (short)sub, &v));
			return v;
		}

		public static int I32(AmpObj amp, int index, int sub = 0)
		{
			int v;
			Check(Module1.AmpSdoUpload32(amp.cmlAmp, (short)index, (short)sub, &v));
			return v;
		}

		public static int Status(AmpObj amp)
		{
			ushort v;
			Check(Module1.GetStatusWord(amp.cmlAmp, &v));
			return v;
		}

		public static int Control(AmpObj amp)
		{
			ushort v;
			Check(Module1.GetControlWord(amp.cmlAmp, &v));
			return v;
		}

		public static string Name(AmpObj amp)
		{
			// new string reads the 41-byte buffer up to its first zero byte.
			sbyte* name = stackalloc sbyte[41];
			Check(Module1.GetAmpName(amp.cmlAmp, name));
			return new string(name);
		}

		public static byte NodeOf(LSSObj lss, uint serial)
		{
			byte node;
			lss.GetAmplifierNodeID(serial, &node);
			return node;
		}

		/// <summary>
		/// Starts a one-shot event on amp for cond over bits, runs trigger, and returns what
		/// EventNotify reported.
		/// </summary>
		public static (CML_AMP_EVENT match, bool timedOut) WaitEvent(AmpObj amp, CML_EVENT_CONDITION cond,
			CML_AMP_EVENT bits, int timeout = 1000, Action trigger = null)
		{
			var evt = amp.CreateEvent(cond, bits);
			var raised = new ManualResetEvent(false);
			(CML_AMP_EVENT, bool) got = default;
			evt.EventNotify += (match, timedOut) => { got = (match, timedOut); raised.Set(); };
			// Starting before the trigger runs keeps an event caused by the trigger from being
			// missed.
			evt.Start(false, timeout);
			trigger?.Invoke();
			// The extra 5000 ms lets a timed-out notification still arrive.
			Assert.True(raised.WaitOne(timeout + 5000), "EventNotify was not raised");
			return got;
		}
	}
}
