/*
 * Runs the amplifier and network calls of the library against a bus with amplifiers at nodes 1 to
 * 3 and an I/O module at node 16, each test opening a network of its own and most closing it at
 * the end. Most assertions compare objects of the amplifier's dictionary by index and subindex, so
 * a call is checked by what it wrote and by how the CiA 402 state machine reacted to the control
 * word, mode and position objects. Failure cases expect an Exception wherever the bus returns an
 * error, such as a silent node, a missing object or a value that does not fit.
 */
using System;
using System.IO;
using Xunit;
using static CMLCOMLib.Tests.Bus;

namespace CMLCOMLib.Tests
{
	/// <summary>The network and amplifier jobs (issue 4), each on its own simulated bus.</summary>
	public unsafe class AmplifierTests
	{
		[Fact]
		public void OpensAndClosesTheNetwork()
		{
			// The card has one port, CAN0, so this network finds the amplifiers at their power-up
			// nodes.
			var can = new canOpenObj { PortName = "CAN0", BitRate = CML_BIT_RATES.BITRATE_1000K };
			can.Initialize();
			Amp(can, 1);
			// Closing clears the network's open flag, so any later reach of a node fails with the
			// closed-network error rather than a timeout.
			can.Close();
			// A closed network reaches no amplifier (and the failed InitializeExt disposes it).
			Assert.Throws<Exception>(() => Amp(can, 2));
		}

		/// <summary>
		/// CAN9 is not the card's port, and 123 lies outside the nine-entry bit rate table.
		/// </summary>
		[Theory]
		[InlineData("CAN9", CML_BIT_RATES.BITRATE_1000K)]
		[InlineData("CAN0", (CML_BIT_RATES)123)]
		public void InitializeThrowsOnAPortOrBitRateTheCardLacks(string port, CML_BIT_RATES rate)
		{
			var can = new canOpenObj { PortName = port, BitRate = rate };
			Assert.Throws<Exception>(() => can.Initialize());
		}

		[Fact]
		public void InitializesAnAmplifierAndReadsItsModel()
		{
			var can = Open();
			var amp = new AmpObj();
			// The model is the 40-byte string object 0x1008 that every amplifier defines at
			// power-up.
			amp.InitializeExt(can, 2, new ampSettingsObj { synchPeriod = 2000 });
			Assert.Equal("SimAmp 402", amp.AmpInfo.model);
			can.Close();
		}

		[Fact]
		public void InitializeExtThrowsWhereNoAmplifierAnswers()
		{
			var can = Open();
			// Node 9 holds no device; only 1 to 3 and 16 answer, so the lookup finds nothing and
			// the node reports no response.
			Assert.Throws<Exception>(() => Amp(can, 9)); // this also disposes the network
		}

		[Fact]
		public void EnablesAndDisables()
		{
			var can = Open();
			var amp = Amp(can);
			// A control word whose low nibble is 0x0F enables the drive, and the status word
			// becomes 0x0427.
			amp.Enable();
			Assert.True(amp.IsSoftwareEnabled);
			Assert.True(amp.IsPWMEnabled);
			amp.Disable();
			Assert.False(amp.IsSoftwareEnabled);
			Assert.False(amp.IsPWMEnabled);
			can.Close();
		}

		[Fact]
		public void MovesHaltsQuickStopsAndSetsPositions()
		{
			var can = Open();
			var amp = Amp(can);
			amp.Enable();
			// In profile position mode a new set-point moves the axis at once, setting 0x6064 to
			// the target.
			amp.MoveAbs(1000);
			amp.WaitMoveDone(1000);
			Assert.Equal(1000, I32(amp, 0x6064));
			// The relative bit 0x40 adds the target to the last demand: 1000 + (-300) = 700.
			amp.MoveRel(-300);
			amp.WaitMoveDone(1000);
			Assert.Equal(700, I32(amp, 0x6064));
			// Writing the mode sets both 0x6060 and the mode display 0x6061, which is why 0x6060
			// reads 4 below.
			amp.AmpModeWrite = CML_AMP_MODE.AMP_MODE_PROFILE_TORQUE;
			amp.TorqueTarget = 120;
			amp.TorqueSlope = 5000;
			short torque; int slope;
			Check(Module1.GetTorqueTarget(amp.cmlAmp, &torque));
			Check(Module1.GetTorqueSlope(amp.cmlAmp, &slope));
			Assert.Equal((4, 120, 5000), (U8(amp, 0x6060), (int)torque, slope));
			amp.HaltMode = CML_HALT_MODE.HALT_QUICKSTOP;
			// Halting in quick-stop mode writes 2 to 0x605D and sets the halt bit 0x100 of the
			// control word.
			amp.HaltMove();
			Assert.Equal(2, U16(amp, 0x605D));
			Assert.NotEqual(0, Control(amp) & 0x100);
			amp.QuickStopDec = 40000;
			amp.QuickStopMode = CML_QUICK_STOP_MODE.QSTOP_QUICKSTOP;
			// With quick-stop option 2 in 0x605A, below 5, clearing bit 0x04 leaves the drive
			// disabled instead of held in quick stop, so PWM goes off.
			amp.QuickStop();
			Assert.Equal((40000, 2), (I32(amp, 0x6085), U16(amp, 0x605A)));
			Assert.False(amp.IsPWMEnabled);
			// The drive is disabled here, so redefining the actual position raises no following
			// error and the demand follows it to 250.
			amp.PositionActual = 250;
			amp.PositionMotor = 260;
			amp.PositionLoadEncoder = 270;
			Assert.Equal((250, 260, 270), (I32(amp, 0x6064), I32(amp, 0x6063), I32(amp, 0x2242)));
			can.Close();
		}

		[Fact]
		public void MoveThrowsWhileDisabledOrInQuickStop()
		{
			var can = Open();
			var amp = Amp(can);
			Assert.Throws<Exception>(() => amp.MoveAbs(100));
			amp.Enable();
			// This mode's code is at least 5, so the drive enters quick stop, keeps PWM on and
			// reports status 0x0407, whose bit 0x20 is clear.
			amp.QuickStopMode = CML_QUICK_STOP_MODE.QSTOP_QUICKSTOP_STAY;
			amp.QuickStop();
			Assert.True(amp.IsPWMEnabled);
			Assert.Equal(0, Status(amp) & 0x20);
			// A move is refused in quick stop; a new enable returns the drive to the enabled
			// state, after which the move succeeds.
			Assert.Throws<Exception>(() => amp.MoveRel(100));
			amp.Enable();
			amp.MoveRel(100);
			can.Close();
		}

		[Fact]
		public void HomesToTheOffset()
		{
			var can = Open();
			var amp = Amp(can);
			// Homing here needs no motion: a new set-point in homing mode moves to the home offset
			// and marks the axis referenced.
			amp.HomeSettings = new HomeSettingsObj { HomeMethod = CML_HOME_METHOD.HM_CurrentPosition };
			amp.Enable();
			amp.MoveAbs(800);
			amp.WaitMoveDone(1000);
			Assert.False(amp.IsReferenced);
			// With the default offset the position returns from 800 to 0, and status bit 0x8000
			// shows the axis referenced.
			amp.GoHome();
			amp.WaitMoveDone(1000);
			Assert.True(amp.IsReferenced);
			Assert.Equal(0, I32(amp, 0x6064));
			can.Close();
		}

		[Fact]
		public void HomeSettingsThrowsOnAMethodCodeItDoesNotKnow()
		{
			var can = Open();
			var amp = Amp(can);
			// Code 5 is not a member of the method enumeration, and the setter rejects it before
			// any write reaches the drive.
			var home = new HomeSettingsObj { HomeMethod = (CML_HOME_METHOD)5 };
			Assert.Throws<Exception>(() => { amp.HomeSettings = home; });
			can.Close();
		}

		[Fact]
		public void LatchesAndClearsAFollowingErrorThenResets()
		{
			var can = Open();
			var amp = Amp(can);
			amp.Enable();
			amp.PositionActual = 5000; // beyond the 1000-count window around the demand, 0
			// The error latches bit 0x0400 in 0x2182 and puts the drive in fault, whose status
			// word 0x0008 carries this bit.
			Assert.NotEqual(0, Status(amp) & 0x08);
			Assert.False(amp.IsPWMEnabled);
			// In fault the control word is ignored, so enabling cannot succeed until the latched
			// bits are cleared.
			Assert.Throws<Exception>(() => amp.Enable());
			// Writing the latched bits back clears them; with 0x2182 at zero the drive leaves
			// fault for disabled.
			amp.ClearFaults();
			Assert.Equal(0, Status(amp) & 0x08);
			amp.Enable();
			// The reset restores every object and the settings blocks to their power-up values,
			// dropping the reference and the demand.
			amp.Reset();
			Assert.False(amp.IsPWMEnabled);
			Assert.False(amp.IsReferenced);
			Assert.Equal(0, I32(amp, 0x6064));
			var guard = CML_AMP_EVENT.AMPEVENT_NODEGUARD;
			// The reset counts as a boot, so the node guard event is already set and the wait
			// returns without timing out.
			Assert.Equal((guard, false), WaitEvent(amp, CML_EVENT_CONDITION.EVENT_ANY, guard));
			amp.ClearNodeGuardEvent();
			// Once cleared, waiting for the event to be absent also returns at once.
			Assert.False(WaitEvent(amp, CML_EVENT_CONDITION.EVENT_NONE, guard).timedOut);
			amp.ReInit();
			amp.Enable();
			Assert.True(amp.IsPWMEnabled);
			can.Close();
		}

		[Fact]
		public void SettingsRoundTrip()
		{
			var can = Open();
			var amp = Amp(can);
			// Each settings block is written back whole and kept by the drive as raw bytes, so one
			// changed field must read back unchanged.
			var motor = amp.MotorInfo; motor.type = 3; amp.MotorInfo = motor;
			var pos = amp.PositionLoopSettings; pos.PosLoopKp = 321; amp.PositionLoopSettings = pos;
			var vel = amp.VelocityLoopSettings; vel.VelLoopKp = 654; amp.VelocityLoopSettings = vel;
			var crnt = amp.CurrentLoopSettings; crnt.CrntLoopKp = 987; amp.CurrentLoopSettings = crnt;
			var win = amp.TrackingWindows; win.PositionErrorWindow = 2500; amp.TrackingWindows = win;
			var prof = amp.ProfileSettings; prof.ProfileType = CML_PROFILE_TYPE.PROFILE_SCURVE; amp.ProfileSettings = prof;
			Assert.Equal(3, amp.MotorInfo.type);
			Assert.Equal(321, amp.PositionLoopSettings.PosLoopKp);
			Assert.Equal(654, amp.VelocityLoopSettings.VelLoopKp);
			Assert.Equal(987, amp.CurrentLoopSettings.CrntLoopKp);
			Assert.Equal(2500, amp.TrackingWindows.PositionErrorWindow);
			Assert.Equal(CML_PROFILE_TYPE.PROFILE_SCURVE, amp.ProfileSettings.ProfileType);
			// Disposing twice frees each native block once.
			foreach (IDisposable settings in new IDisposable[] { motor, pos, vel, crnt, win, prof, amp.AmpInfo,
				new HomeSettingsObj(), new LinkageSettingsObj(), new ampSettingsObj() })
			{
				settings.Dispose();
				settings.Dispose();
			}
			can.Close();
		}

		[Fact]
		public void WritesPinConfigurationsPullupsAndOutputs()
		{
			var can = Open();
			var amp = Amp(can);
			// Input pins are numbered from 0 but stored at subindex pin + 1 of 0x2192, so pin 3
			// lands at subindex 4.
			amp.WriteInputConfig(3, CML_INPUT_PIN_CONFIG.INCFG_HOME_H);
			// The axis goes in bits 12 and up beside the pin code: axis 1 gives 5 | 1 << 12 =
			// 0x1005.
			amp.WriteInputConfigMultiAxis(4, CML_INPUT_PIN_CONFIG.INCFG_POSLIM_H, 1);
			amp.WriteInputDebounce(2, 15);
			// An output pin's code goes to 0x2193 and its mask to 0x2196, both at subindex pin +
			// 1.
			amp.WriteOutputConfig(0, CML_OUTPUT_PIN_CONFIG.OUTCFG_MANUAL_H, 5);
			amp.WriteOutputConfigMultiAxis(1, CML_OUTPUT_PIN_CONFIG.OUTCFG_EVENT_LATCH_H, 3, 1);
			amp.WriteOutputConfigExt(2, CML_OUTPUT_PIN_CONFIG.OUTCFG_EVENT_STATUS_H, 7, 9);
			// The extended form adds a second word in 0x2197; with axis 2 the code becomes 0x100 |
			// 2 << 12 = 0x2100.
			amp.WriteOutputConfigExtMultiAxis(3, CML_OUTPUT_PIN_CONFIG.OUTCFG_MANUAL_H, 11, 12, 2);
			amp.IoPullup = 0x00F0;
			amp.IoPullup32 = 0x12345678;
			amp.Outputs = 0x0005;
			Assert.Equal((13, 5 | 1 << 12, 15), (U16(amp, 0x2192, 4), U16(amp, 0x2192, 5), U16(amp, 0x2195, 3)));
			Assert.Equal((0x100, 5), (U16(amp, 0x2193, 1), I32(amp, 0x2196, 1)));
			Assert.Equal((2 | 1 << 12, 3), (U16(amp, 0x2193, 2), I32(amp, 0x2196, 2)));
			Assert.Equal((0, 7, 9), (U16(amp, 0x2193, 3), I32(amp, 0x2196, 3), I32(amp, 0x2197, 3)));
			Assert.Equal((0x100 | 2 << 12, 11, 12), (U16(amp, 0x2193, 4), I32(amp, 0x2196, 4), I32(amp, 0x2197, 4)));
			ushort pullup, outputs; int pullup32;
			Check(Module1.ReadParam2191(amp.cmlAmp, &pullup));
			Check(Module1.ReadParam219C(amp.cmlAmp, &pullup32));
			Check(Module1.ReadParam2194(amp.cmlAmp, &outputs));
			Assert.Equal((0xF0, 0x12345678, 5), ((int)pullup, pullup32, (int)outputs));
			can.Close();
		}

		[Fact]
		public void PinAndTraceChannelNumbersOutOfRangeThrow()
		{
			var can = Open();
			var amp = Amp(can);
			// Input pins run 0 to 15, output pins 0 to 7 and trace channels 0 to 5, the subindex
			// ranges the drive defines.
			Assert.Throws<Exception>(() => amp.WriteInputConfig(16, CML_INPUT_PIN_CONFIG.INCFG_HOME_H));
			Assert.Throws<Exception>(() => amp.WriteOutputConfig(8, CML_OUTPUT_PIN_CONFIG.OUTCFG_MANUAL_H, 1));
			Assert.Throws<Exception>(() => amp.WriteTraceChannel(6, CML_AMP_TRACE_VAR.TRACEVAR_POS_ACT));
			can.Close();
		}

		[Fact]
		public void SdoDownloadsWriteTheObjects()
		{
			var can = Open();
			var amp = Amp(can);
			amp.SDO_Dnld(0x6081, 0, 20000);
			// The value's CLR type picks the transfer width; a one-byte mode write also updates
			// 0x6061.
			amp.SDO_Dnld(0x6060, 0, (sbyte)3);
			amp.SDO_Dnld(0x6071, 0, (short)77);
			// Strings go to the 40-byte text object 0x21A0 as ASCII with trailing NULs trimmed.
			amp.SDO_Dnld(0x21A0, 0, "Axis A");
			Assert.Equal((20000, 3, 77), (I32(amp, 0x6081), U8(amp, 0x6060), U16(amp, 0x6071)));
			Assert.Equal("Axis A", Name(amp));
			can.Close();
		}

		[Theory]
		[InlineData(0x5FFF, 1)]
		[InlineData(0x6081, 1.0)]
		public void SdoDownloadThrowsOnAMissingObjectOrAnotherType(int index, object value)
		{
			var can = Open();
			var amp = Amp(can);
			// 0x5FFF is absent from the dictionary, while 0x6081 exists but is given a double.
			Assert.Throws<Exception>(() => amp.SDO_Dnld((short)index, 0, value));
			can.Close();
		}

		[Fact]
		public void LoadsADriveConfigurationFile()
		{
			var can = Open();
			var amp = Amp(can);
			var file = Path.GetTempFileName();
			// Each line holds index, subindex and value; comment and blank lines are skipped, and
			// 0x7530 reads back as 30000.
			System.IO.File.WriteAllText(file, "# profile velocity and quick stop deceleration\n\n0x6081 0 15000\n0x6085 0 0x7530\n");
			amp.LoadDriveConfig(file, can);
			System.IO.File.Delete(file);
			Assert.Equal((15000, 30000), (I32(amp, 0x6081), I32(amp, 0x6085)));
			can.Close();
		}

		[Theory]
		[InlineData(null)] // no such file
		[InlineData("0x6081 0 fast\n")]
		[InlineData("0x5FFF 0 1\n")]
		public void LoadDriveConfigThrowsOnAMissingOrBadFile(string text)
		{
			var can = Open();
			var amp = Amp(can);
			var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
			// With null no file is written, so the load meets a missing file; File.Delete then
			// does nothing.
			if (text != null)
				System.IO.File.WriteAllText(file, text);
			Assert.Throws<Exception>(() => amp.LoadDriveConfig(file, can));
			System.IO.File.Delete(file);
			can.Close();
		}

		[Fact]
		public void ConfiguresStartsAndStopsATrace()
		{
			var can = Open();
			var amp = Amp(can);
			amp.WriteTracePeriod(4);
			amp.WriteTraceChannel(0, CML_AMP_TRACE_VAR.TRACEVAR_POS_ACT);
			amp.WriteTraceChannel(2, CML_AMP_TRACE_VAR.TRACEVAR_VEL_ACT, 1);
			// The trigger's type code, channel, level and last argument land at 0x2506 subindices
			// 1 to 4.
			amp.WriteTraceTrigger(CML_AMP_TRACE_TRIGGER.TRACETRIG_ABOVE, 2, 500, 10);
			amp.TraceStart();
			short period;
			Check(Module1.ReadParam2505(amp.cmlAmp, &period));
			// Trace channel 2 on axis 1 is stored at subindex 3 as the variable code with the axis
			// in bits 12 and up.
			Assert.Equal((4, 9, 6 | 1 << 12), ((int)period, U16(amp, 0x2501, 1), U16(amp, 0x2501, 3)));
			Assert.Equal((1, 2, 500, 10), (U16(amp, 0x2506, 1), U16(amp, 0x2506, 2), I32(amp, 0x2506, 3), U16(amp, 0x2506, 4)));
			Assert.Equal(1, U16(amp, 0x2508));
			amp.TraceStop();
			Assert.Equal(0, U16(amp, 0x2508));
			can.Close();
		}

		[Fact]
		public void NamesTheAmplifier()
		{
			var can = Open();
			var amp = Amp(can);
			amp.AmplifierName = "Left axis";
			Assert.Equal("Left axis", Name(amp));
			// A null name is rejected before anything is written to the drive.
			Assert.Throws<ArgumentNullException>(() => amp.AmplifierName = null);
			// The drive holds at most 40 characters: a longer name is refused, not dropped.
			Assert.Throws<Exception>(() => amp.AmplifierName = new string('x', 41));
			Assert.Equal("Left axis", Name(amp));
			can.Close();
		}
	}
}
