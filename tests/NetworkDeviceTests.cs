/*
 * Exercises layer-setting services, a digital I/O module, a multi-axis linkage, amplifier events
 * and process data objects against a simulated CAN network. Each test opens a fresh network with
 * Open, builds the object under test on it, and checks the effect through the static Bus helpers
 * or by reading the simulated device directly. Most tests close the network at the end. Failure
 * cases are expected to surface as a plain Exception.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;
using static CMLCOMLib.Tests.Bus;

namespace CMLCOMLib.Tests
{
	/// <summary>The LSS, I/O module, linkage, event and PDO jobs (issue 5).</summary>
	public unsafe class NetworkDeviceTests
	{
		[Fact]
		public void LssFindsAmplifiersAndSetsTheirNodeIds()
		{
			var can = Open();
			var lss = new LSSObj(can);
			var serial = new uint[8];
			// Up to eight serial numbers fit in the buffer, but only three amplifiers answer, so
			// the count is 3 and only the first three slots are compared.
			Assert.Equal(3, lss.FindAmps(8, serial));
			Assert.Equal(new uint[] { 1001, 1002, 1003 }, serial.Take(3));
			lss.SetAmplifierNodeID(1002, 5);
			Assert.Equal(5, NodeOf(lss, 1002));
			Assert.Equal("SimAmp 402", Amp(can, 5).AmpInfo.model);
			Assert.Equal(3, lss.FindAndDisableAmps(serial));
			// After FindAndDisableAmps the amplifier reports node 255. Enabling it moves it to
			// 127, and disabling it returns it to 255.
			Assert.Equal(255, NodeOf(lss, 1001));
			lss.EnableAmplifier(1001);
			Assert.Equal(127, NodeOf(lss, 1001));
			lss.DisableAmplifier(1001);
			Assert.Equal(255, NodeOf(lss, 1001));
			can.Close();
		}

		[Fact]
		public void LssConfigurationModeSetsNodeIdAndBitRate()
		{
			var can = Open();
			var lss = new LSSObj(can);
			lss.SelectAmp(1003);
			lss.SetNodeID(7);
			lss.StoreConfig();
			// Leaving configuration mode lets the stored node ID take effect, so the amplifier is
			// reachable as node 7 afterwards.
			lss.SwitchModeGlobal(false);
			Assert.Equal(7, NodeOf(lss, 1003));
			Amp(can, 7);
			lss.SelectAmp(1001);
			lss.SetBitRate(500000);
			// The new bit rate is switched on here. Amplifier 1001 then drops off the network,
			// which still runs at its original rate.
			lss.ActivateBitRate(10);
			// At 500 kbit/s it no longer answers on the 1 Mbit/s network (the failure disposes it).
			Assert.Throws<Exception>(() => Amp(can, 1));
		}

		[Fact]
		public void LssThrowsOnAnUnknownSerialOrABadArgument()
		{
			var can = Open();
			var lss = new LSSObj(can);
			Assert.Throws<Exception>(() => NodeOf(lss, 4242));
			// 128 is rejected because it lies outside the accepted node ID range.
			Assert.Throws<Exception>(() => lss.SetAmplifierNodeID(1001, 128));
			Assert.Throws<Exception>(() => lss.StoreConfig()); // no amplifier selected
			lss.SelectAmp(1001);
			// 123 is not an accepted bit rate, so SetBitRate throws even with an amplifier
			// selected.
			Assert.Throws<Exception>(() => lss.SetBitRate(123));
			can.Close();
		}

		[Fact]
		public void WritesAnOutputGroupOfTheIoModule()
		{
			var can = Open();
			var io = new IOObj();
			io.Init(can, 16);
			// The module's output group, read on the simulated device itself.
			var module = CML.Sim.Get<CML.SimNetwork>(can.cmlCanOpen).Find(16);
			io.Dout8Write(0, 0xA5, false);
			Assert.Equal(0xA5L, module.Read(0x6200, 1));
			io.Dout8Write(0, 0x3C, true);
			Assert.Equal(0x3CL, module.Read(0x6200, 1));
			io.ReleaseWaiter();
			can.Close();
		}

		[Fact]
		public void IoModuleThrowsWithoutAModuleOrOutputGroup()
		{
			var can = Open();
			// No I/O module exists at node 1, so Init fails.
			Assert.Throws<Exception>(() => new IOObj().Init(can, 1));
			var io = new IOObj();
			io.Init(can, 16);
			// Group 1 does not exist on the module at node 16, while group 0 is writable as shown
			// above.
			Assert.Throws<Exception>(() => io.Dout8Write(1, 1, false));
			can.Close();
		}

		[Fact]
		public void LinkageSetsLimitsWaitsAndHaltsEveryAmplifier()
		{
			var can = Open();
			var amps = new[] { Amp(can, 1), Amp(can, 2), Amp(can, 3) };
			var link = new LinkageObj();
			link.InitializeExt(amps, new LinkageSettingsObj { moveAckTimeout = 200 });
			link.SetMoveLimits(1000, 2000, 3000, 4000);
			foreach (var amp in amps)
			{
				amp.Enable();
				amp.MoveRel(100);
			}
			// The wait gives the three relative moves up to 1000 to finish before the halt is
			// issued.
			link.WaitMoveDone(1000);
			link.HaltMove();
			foreach (var amp in amps)
			{
				var p = amp.ProfileSettings.cmlProfile;
				Assert.Equal((1000.0, 2000.0, 3000.0, 4000.0), (p->vel, p->acc, p->dec, p->jrk));
				// Bit 0x100 of each amplifier's control value must be set after HaltMove.
				Assert.NotEqual(0, Control(amp) & 0x100);
			}
			can.Close();
		}

		[Fact]
		public void LinkageThrowsOnNoTooManyOrUninitializedAmplifiers()
		{
			var can = Open();
			var amp = Amp(can);
			var settings = new LinkageSettingsObj();
			Assert.Throws<Exception>(() => new LinkageObj().InitializeExt(new AmpObj[0], settings));
			// 33 copies are rejected as too many amplifiers for one linkage.
			Assert.Throws<Exception>(() => new LinkageObj().InitializeExt(Enumerable.Repeat(amp, 33).ToArray(), settings));
			// A freshly constructed amplifier was never initialized on a network, so linkage setup
			// fails.
			Assert.Throws<Exception>(() => new LinkageObj().InitializeExt(new[] { new AmpObj() }, settings));
			can.Close();
		}

		[Fact]
		public void EventReportsTheAmplifierReferencedByHoming()
		{
			var can = Open();
			var amp = Amp(can);
			// Homing on the current position completes without motion, which raises the referenced
			// event.
			amp.HomeSettings = new HomeSettingsObj { HomeMethod = CML_HOME_METHOD.HM_CurrentPosition };
			amp.Enable();
			var (match, timedOut) = WaitEvent(amp, CML_EVENT_CONDITION.EVENT_ANY, CML_AMP_EVENT.AMPEVENT_REFERENCED, 5000, amp.GoHome);
			Assert.Equal(CML_AMP_EVENT.AMPEVENT_REFERENCED, match & CML_AMP_EVENT.AMPEVENT_REFERENCED);
			Assert.False(timedOut);
			can.Close();
		}

		[Fact]
		public void EventTimesOutAndStops()
		{
			var can = Open();
			var amp = Amp(can);
			Assert.True(WaitEvent(amp, CML_EVENT_CONDITION.EVENT_ANY, CML_AMP_EVENT.AMPEVENT_FAULT, 50).timedOut);
			var evt = amp.CreateEvent(CML_EVENT_CONDITION.EVENT_ANY, CML_AMP_EVENT.AMPEVENT_FAULT);
			// Stopping an event that was never started throws.
			Assert.Throws<Exception>(() => evt.Stop()); // never started
			int raised = 0;
			evt.EventNotify += (m, t) => Interlocked.Increment(ref raised);
			evt.Start(true, 20);
			Assert.True(SpinWait.SpinUntil(() => raised > 0, 5000));
			evt.Stop();
			// The first pause lets any notification already in flight arrive. The count is then
			// sampled and must stay the same over a second pause.
			Thread.Sleep(200);
			int after = raised;
			Thread.Sleep(200);
			Assert.Equal(after, raised);
			can.Close();
		}

		[Fact]
		public void RpdoWritesAndTpdoReportsTheAmplifiersObjects()
		{
			var can = Open();
			var amp = Amp(can);
			var rpdo = new RPDOObj();
			// The three maps cover 8, 16 and 24 bits and carry the mode object, the torque target
			// and the profile velocity in that order.
			rpdo.Init(0x201, new PmapObj[] { new Pmap8Obj(), new Pmap16Obj(), new Pmap24Obj() }, new[] { 0x6060, 0x6071, 0x6081 }, 255);
			amp.PDOSet(0, rpdo);
			rpdo.SendData(new[] { 4, 123, 20000 }, 7);
			short torque;
			Check(Module1.GetTorqueTarget(amp.cmlAmp, &torque));
			Assert.Equal((4, 123, 20000), (U8(amp, 0x6060), (int)torque, I32(amp, 0x6081)));
			var tpdo = new TPDOObj();
			tpdo.Init(0x181, new PmapObj[] { new Pmap32Obj() }, new[] { 0x6064 }, 255);
			amp.PDOSet(0, tpdo);
			amp.Enable();
			amp.MoveAbs(2500);
			amp.WaitMoveDone(1000);
			// The transmit PDO picks up the reached position of 2500 after the move.
			Assert.Equal(2500, tpdo.data[0]);
			can.Close();
		}

		[Fact]
		public void PdoThrowsUnjoinedOverIndexedOrOverMapped()
		{
			var can = Open();
			var amp = Amp(can);
			var rpdo = new RPDOObj();
			rpdo.Init(0x201, new PmapObj[] { new Pmap16Obj() }, new[] { 0x6071 }, 255);
			Assert.Throws<Exception>(() => rpdo.SendData(new[] { 1 }, 1)); // not joined by PDOSet
			amp.PDOSet(0, rpdo);
			Assert.Throws<Exception>(() => rpdo.SendData(new[] { 1, 2 }, 2)); // above 2^1 - 1
			var three = new PmapObj[] { new Pmap32Obj(), new Pmap32Obj(), new Pmap32Obj() };
			// Three 32-bit maps add up to 96 bits, which is more than a PDO's 64-bit payload, so
			// Init throws.
			Assert.Throws<Exception>(() => new TPDOObj().Init(0x181, three, new[] { 0x6064, 0x6063, 0x6081 }, 255));
			can.Close();
		}
	}
}
