// Stand-in for the motion library's flat functions (CML.CML): each works on the simulated bus of
// Sim.cs. A function returning Error* returns null on success or one of the static Errors. Where a
// Module1 helper of the project already does a step, the function calls it.
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

namespace CML
{
	public enum CAN_CARD { ELRIVO, KVASER, IXXAT_V3, IXXAT }

	public static unsafe partial class CML
	{
		public static void delete(void* p)
		{
			Sim.Free(p);
		}

		// ---- Network

		/// <summary>Opens a card of that kind at the port and bit rate, or returns null when there is none.</summary>
		public static CanInterface* CanCardOpen(CAN_CARD kind, sbyte* port, int bitRate)
		{
			if (kind != SimBus.CardKind || new string(port) != SimBus.CardPort || bitRate == 0 || Array.IndexOf(SimBus.BitRates, bitRate) < 0)
			{
				return null;
			}
			return Sim.New<CanInterface>(new SimCard { bitRate = bitRate });
		}

		/// <summary>Opens a CANopen network on the card; its devices power up.</summary>
		public static CanOpen* CanOpen(CanInterface* card)
		{
			SimNetwork net = new SimNetwork(Sim.Get<SimCard>(card).bitRate);
			CanOpen* p = Sim.New<CanOpen>(net);
			net.handle = (IntPtr)p;
			return p;
		}

		/// <summary>The open network with that reference, or null.</summary>
		public static Network* NetworkFromRef(uint netRef)
		{
			SimNetwork net = SimNetwork.FromRef(netRef);
			return net == null ? null : (Network*)net.handle;
		}

		// ---- Amplifier

		public static Amp* Amp()
		{
			return Sim.New<Amp>(new SimAmp());
		}

		public static AmpConfig* AmpConfig()
		{
			return Sim.Alloc<AmpConfig>();
		}

		public static Error* AmpInitializeExt(Amp* a, CanOpen* net, short nodeID, AmpSettings* settings)
		{
			SimAmp amp = Sim.Get<SimAmp>(a);
			amp.net = Sim.Get<SimNetwork>(net);
			amp.node = nodeID;
			amp.synchPeriod = settings->synchPeriod;
			return Init(a);
		}

		/// <summary>
		/// Checks that a CiA 402 drive answers at the amplifier's node and gives it the settings; on
		/// failure the amplifier is left on no network.
		/// </summary>
		private static Error* Init(Amp* a)
		{
			SimAmp amp = Sim.Get<SimAmp>(a);
			Error* err = Module1.CheckProfile((SDO*)a, 402);
			if (err == null)
			{
				err = Module1.SdoDownloadUInt32((SDO*)a, 0x1006, 0, (uint)amp.synchPeriod);
			}
			if (err != null)
			{
				amp.net = null;
			}
			amp.nodeGuard = false;
			return err;
		}

		public static Error* AmpReInit(Amp* a)
		{
			return Init(a);
		}

		public static uint AmpNetRef(Amp* a)
		{
			SimAmp amp = Sim.Get<SimAmp>(a);
			return amp.net == null ? 0 : amp.net.netRef;
		}

		public static Error* AmpEnable(Amp* a, bool wait)
		{
			ushort status;
			Error* err = Module1.GetStatusWord(a, &status);
			if (err == null && (status & 0x0008) != 0)
			{
				err = Errors.Fault;
			}
			return err != null ? err : Module1.AmpSdoDownload16(a, 0x6040, 0, (ushort)0x000F);
		}

		public static Error* AmpDisable(Amp* a, bool wait)
		{
			return Module1.AmpSdoDownload16(a, 0x6040, 0, (ushort)0x0006);
		}

		public static Error* AmpQuick(Amp* a)
		{
			return Module1.AmpSdoDownload16(a, 0x6040, 0, (ushort)0x000B);
		}

		public static Error* AmpHalt(Amp* a)
		{
			ushort cw;
			Error* err = Module1.GetControlWord(a, &cw);
			return err != null ? err : Module1.AmpSdoDownload16(a, 0x6040, 0, (ushort)(cw | 0x0100));
		}

		public static Error* AmpHome(Amp* a)
		{
			Error* err = Module1.SetAmpMode(a, AMP_MODE.AMP_MODE_HOMING);
			return err != null ? err : Module1.StartMove(a, false);
		}

		/// <summary>An NMT reset of the node: the drive powers up again and the host sees it boot.</summary>
		public static Error* AmpReset(Amp* a)
		{
			SimAmp amp = Sim.Get<SimAmp>(a);
			lock (amp.Sync)
			{
				SimDevice d;
				Error* err = Sim.Reach(amp, out d);
				if (err == null)
				{
					d.PowerUp();
					amp.nodeGuard = true;
					Monitor.PulseAll(amp.Sync);
				}
				return err;
			}
		}

		public static Error* AmpClearFaults(Amp* a)
		{
			AMP_FAULT all = (AMP_FAULT)(-1);
			return Module1.ClearFaults(a, &all);
		}

		public static Error* AmpMove(Amp* a, double pos, bool relative)
		{
			return relative ? Module1.MoveRel(a, pos) : Module1.MoveAbs(a, pos);
		}

		public static Error* AmpWaitMoveDone(Amp* a, int timeout)
		{
			uint match;
			Error* err = AmpWaitEvent(a, EVENT_CONDITION.EVENT_ANY, (uint)(AMP_EVENT.AMPEVENT_MOTION_DONE | AMP_EVENT.AMPEVENT_FAULT | AMP_EVENT.AMPEVENT_DISABLED), timeout, &match);
			if (err == null && (match & (uint)AMP_EVENT.AMPEVENT_FAULT) != 0)
			{
				err = Errors.Fault;
			}
			else if (err == null && (match & (uint)AMP_EVENT.AMPEVENT_DISABLED) != 0)
			{
				err = Errors.Disabled;
			}
			return err;
		}

		public static Error* AmpClearNodeGuardEvent(Amp* a)
		{
			SimAmp amp = Sim.Get<SimAmp>(a);
			if (amp.net == null)
			{
				return Errors.NotInitialized;
			}
			lock (amp.Sync)
			{
				amp.nodeGuard = false;
				Monitor.PulseAll(amp.Sync);
			}
			return null;
		}

		/// <summary>
		/// Downloads a drive configuration file: one object a line, "index sub value", the index in
		/// hex with 0x, the value decimal or 0x hex; blank lines and lines starting with # are skipped.
		/// </summary>
		public static Error* AmpLoadConfigs(Amp* a, sbyte* name, CanOpen* net)
		{
			string[] lines;
			try
			{
				lines = System.IO.File.ReadAllLines(new string(name));
			}
			catch (Exception)
			{
				return Errors.FileOpen;
			}
			foreach (string line in lines)
			{
				string text = line.Trim();
				if (text.Length == 0 || text.StartsWith("#"))
				{
					continue;
				}
				string[] f = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				ushort index;
				byte sub;
				long value;
				if (f.Length != 3 || !f[0].StartsWith("0x") || !ushort.TryParse(f[0].Substring(2), NumberStyles.HexNumber, null, out index)
					|| !byte.TryParse(f[1], out sub) || !(f[2].StartsWith("0x") ? long.TryParse(f[2].Substring(2), NumberStyles.HexNumber, null, out value) : long.TryParse(f[2], out value)))
				{
					return Errors.FileFormat;
				}
				Error* err = Module1.SdoDownloadInt32((SDO*)a, (short)index, sub, (int)value);
				if (err != null)
				{
					return err;
				}
			}
			return null;
		}

		public static Error* AmpWriteInputConfig(Amp* a, sbyte pin, INPUT_PIN_CONFIG cfg, ushort axis)
		{
			return Module1.AmpSdoDownload16(a, 0x2192, (short)(pin + 1), Module1.SetConfigAxis(a, (ushort)cfg, axis));
		}

		public static Error* AmpWriteOutputConfig(Amp* a, sbyte pin, OUTPUT_PIN_CONFIG cfg, uint param1, uint param2, ushort axis)
		{
			Error* err = Module1.AmpSdoDownload16(a, 0x2193, (short)(pin + 1), Module1.SetConfigAxis(a, (ushort)cfg, axis));
			if (err == null)
			{
				err = Module1.AmpSdoDownload32(a, 0x2196, (short)(pin + 1), param1);
			}
			return err != null ? err : Module1.AmpSdoDownload32(a, 0x2197, (short)(pin + 1), param2);
		}

		public static Error* AmpWriteInputDebounce(Amp* a, sbyte pin, short time)
		{
			return Module1.AmpSdoDownload16(a, 0x2195, (short)(pin + 1), time);
		}

		public static Error* AmpSDODnld8(Amp* a, short index, short sub, sbyte data)
		{
			return Module1.SdoDownloadInt8((SDO*)a, index, sub, data);
		}

		public static Error* AmpSDODnld8(Amp* a, short index, short sub, byte data)
		{
			return Module1.SdoDownloadInt8((SDO*)a, index, sub, (sbyte)data);
		}

		public static Error* AmpSDODnld16(Amp* a, short index, short sub, short data)
		{
			return Module1.SdoDownloadInt16((SDO*)a, index, sub, data);
		}

		public static Error* AmpSDODnld16(Amp* a, short index, short sub, ushort data)
		{
			return Module1.SdoDownloadInt16((SDO*)a, index, sub, (short)data);
		}

		public static Error* AmpSDODnld32(Amp* a, short index, short sub, int data)
		{
			return Module1.SdoDownloadInt32((SDO*)a, index, sub, data);
		}

		public static Error* AmpSDODnld32(Amp* a, short index, short sub, uint data)
		{
			return Module1.SdoDownloadInt32((SDO*)a, index, sub, (int)data);
		}

		public static Error* AmpSDODnldC(Amp* a, short index, short sub, sbyte* data)
		{
			return Module1.SdoDownloadString((SDO*)a, index, sub, Strlen(data), data);
		}

		public static Error* AmpWriteTracePeriod(Amp* a, short period)
		{
			return Module1.WriteParam2505(a, period);
		}

		public static Error* AmpWriteTraceTrigger(Amp* a, AMP_TRACE_TRIGGER type, byte channel, int level, short delay)
		{
			byte channels;
			Error* err = Module1.ReadParam2500(a, &channels);
			if (err == null && channel >= channels)
			{
				err = Errors.ValueRange;
			}
			if (err == null)
			{
				err = Module1.AmpSdoDownload16(a, 0x2506, 1, (ushort)type);
			}
			if (err == null)
			{
				err = Module1.AmpSdoDownload16(a, 0x2506, 2, (ushort)channel);
			}
			if (err == null)
			{
				err = Module1.AmpSdoDownload32(a, 0x2506, 3, level);
			}
			return err != null ? err : Module1.AmpSdoDownload16(a, 0x2506, 4, delay);
		}

		public static Error* AmpWriteTraceChan(Amp* a, byte channel, AMP_TRACE_VAR var)
		{
			return Module1.AmpSdoDownload16(a, 0x2501, (short)(channel + 1), (ushort)var);
		}

		public static Error* AmpTraceStart(Amp* a)
		{
			return Module1.EnableParam2508(a);
		}

		public static Error* AmpTraceStop(Amp* a)
		{
			return Module1.DisableParam2508(a);
		}

		/// <summary>The host asks for the drive enabled: bit 3 (enable operation) of the control word.</summary>
		public static bool AmpIsSoftwareEnabled(Amp* a)
		{
			ushort cw;
			return Module1.GetControlWord(a, &cw) == null && (cw & 0x0008) != 0;
		}

		/// <summary>Referenced: bit 15 of the status word, set once homing is done.</summary>
		public static bool AmpIsRefd(Amp* a)
		{
			ushort status;
			return Module1.GetStatusWord(a, &status) == null && (status & 0x8000) != 0;
		}

		/// <summary>The output stage is on: bit 2 (operation enabled) of the status word.</summary>
		public static bool AmpIsPWMEnabled(Amp* a)
		{
			ushort status;
			return Module1.GetStatusWord(a, &status) == null && (status & 0x0004) != 0;
		}

		public static Error* AmpIoPullup(Amp* a, ushort value)
		{
			return Module1.WriteParam2191(a, value);
		}

		public static Error* AmpIoPullup32(Amp* a, int value)
		{
			return Module1.WriteParam219C(a, value);
		}

		public static Error* AmpOutputs(Amp* a, ushort value)
		{
			return Module1.WriteParam2194(a, value);
		}

		public static Error* AmpQuickStopDec(Amp* a, double value)
		{
			return Module1.AmpSdoDownload32(a, 0x6085, 0, (uint)value);
		}

		public static Error* AmpHaltMode(Amp* a, HALT_MODE mode)
		{
			return Module1.SetHaltMode(a, mode);
		}

		public static Error* AmpQuickStopMode(Amp* a, QUICK_STOP_MODE mode)
		{
			return Module1.SetQuickStopMode(a, mode);
		}

		public static Error* AmpSetPositionActual(Amp* a, double value)
		{
			return Module1.AmpSdoDownload32(a, 0x6064, 0, (int)Math.Round(value));
		}

		public static Error* AmpSetPositionMotor(Amp* a, double value)
		{
			return Module1.AmpSdoDownload32(a, 0x6063, 0, (int)Math.Round(value));
		}

		public static Error* AmpSetPositionLoadEncoder(Amp* a, double value)
		{
			return Module1.AmpSdoDownload32(a, 0x2242, 0, (int)Math.Round(value));
		}

		public static Error* AmpModeWrite(Amp* a, AMP_MODE mode)
		{
			return Module1.SetAmpMode(a, mode);
		}

		public static Error* AmpTorqueTarget(Amp* a, short value)
		{
			return Module1.SetTorqueTarget(a, value);
		}

		public static Error* AmpTorqueSlope(Amp* a, int value)
		{
			return Module1.SetTorqueSlope(a, value);
		}

		public static Error* AmpSetName(Amp* a, sbyte* name)
		{
			return Module1.SdoDownloadString((SDO*)a, 0x21A0, 0, Strlen(name), name);
		}

		/// <summary>The amplifier's model: its manufacturer device name (object 0x1008).</summary>
		public static Error* AmpInfoAmp(Amp* a, AmpInfo* info)
		{
			int size = 39;
			Error* err = Module1.SdoUploadBytes((SDO*)a, 0x1008, 0, &size, info->model);
			if (err == null)
			{
				info->model[size] = 0;
			}
			return err;
		}

		public static Error* AmpInfo(Amp* a, MtrInfo* info)
		{
			return Block(a, info, false);
		}

		public static Error* AmpSetMotorInfo(Amp* a, MtrInfo* info)
		{
			return Block(a, info, true);
		}

		public static Error* AmpPosSettings(Amp* a, PosLoopConfig* cfg)
		{
			return Block(a, cfg, false);
		}

		public static Error* AmpSetPosSettings(Amp* a, PosLoopConfig* cfg)
		{
			return Block(a, cfg, true);
		}

		public static Error* AmpCrntSettings(Amp* a, CrntLoopConfig* cfg)
		{
			return Block(a, cfg, false);
		}

		public static Error* AmpSetCrntSettings(Amp* a, CrntLoopConfig* cfg)
		{
			return Block(a, cfg, true);
		}

		public static Error* AmpVelSettings(Amp* a, VelLoopConfig* cfg)
		{
			return Block(a, cfg, false);
		}

		public static Error* AmpSetVelSettings(Amp* a, VelLoopConfig* cfg)
		{
			return Block(a, cfg, true);
		}

		public static Error* AmpHomeSettings(Amp* a, HomeConfig* cfg)
		{
			return Block(a, cfg, false);
		}

		public static Error* AmpSetHomeSettings(Amp* a, HomeConfig* cfg)
		{
			if (Module1.ConvertHomeMethod((ushort)cfg->method) == ELRIVO_HOME_METHOD.HM_None)
			{
				return Errors.BadHomeMethod;
			}
			return Block(a, cfg, true);
		}

		public static Error* AmpProfileSettings(Amp* a, ProfileConfig* cfg)
		{
			return Block(a, cfg, false);
		}

		public static Error* AmpSetProfileSettings(Amp* a, ProfileConfig* cfg)
		{
			return Block(a, cfg, true);
		}

		public static Error* AmpTrackingWindow(Amp* a, TrackingWindows* cfg)
		{
			return Block(a, cfg, false);
		}

		public static Error* AmpSetTrackingWindow(Amp* a, TrackingWindows* cfg)
		{
			return Block(a, cfg, true);
		}

		/// <summary>Copies a settings block from the drive, or with write to it.</summary>
		private static Error* Block<T>(Amp* a, T* cfg, bool write) where T : unmanaged
		{
			SimAmp amp = Sim.Get<SimAmp>(a);
			lock (amp.Sync)
			{
				SimDevice d;
				Error* err = Sim.Reach(amp, out d);
				if (err == null && write)
				{
					Marshal.Copy((IntPtr)cfg, ((SimAmpDevice)d).blocks[typeof(T)], 0, sizeof(T));
				}
				else if (err == null)
				{
					Marshal.Copy(((SimAmpDevice)d).blocks[typeof(T)], 0, (IntPtr)cfg, sizeof(T));
				}
				return err;
			}
		}

		/// <summary>
		/// Waits until the amplifier's event word meets the condition over the mask, or timeout ms
		/// pass (a negative timeout waits for ever); match gets the masked word.
		/// </summary>
		public static Error* AmpWaitEvent(Amp* a, EVENT_CONDITION cond, uint mask, int timeout, uint* match)
		{
			SimAmp amp = Sim.Get<SimAmp>(a);
			if (amp.net == null)
			{
				return Errors.NotInitialized;
			}
			DateTime end = DateTime.UtcNow.AddMilliseconds(Math.Max(timeout, 0));
			lock (amp.Sync)
			{
				while (true)
				{
					uint word = EventWord(amp) & mask;
					*match = word;
					if (cond == EVENT_CONDITION.EVENT_ANY ? word != 0 : cond == EVENT_CONDITION.EVENT_ALL ? word == mask : word == 0)
					{
						return null;
					}
					if (timeout < 0)
					{
						Monitor.Wait(amp.Sync);
						continue;
					}
					int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
					if (left <= 0)
					{
						return Errors.Timeout;
					}
					Monitor.Wait(amp.Sync, left);
				}
			}
		}

		/// <summary>The event word, from the drive's status and control words and the host's own flags.</summary>
		private static uint EventWord(SimAmp amp)
		{
			SimDevice d;
			if (Sim.Reach(amp, out d) != null)
			{
				return (uint)AMP_EVENT.AMPEVENT_NODEGUARD;
			}
			long status = d.Read(0x6041, 0);
			AMP_EVENT word = 0;
			if ((status & 0x0400) != 0) word |= AMP_EVENT.AMPEVENT_MOTION_DONE;
			if (amp.nodeGuard) word |= AMP_EVENT.AMPEVENT_NODEGUARD;
			if ((status & 0x0008) != 0) word |= AMP_EVENT.AMPEVENT_FAULT;
			if ((status & 0x0004) == 0) word |= AMP_EVENT.AMPEVENT_DISABLED;
			if ((d.Read(0x6040, 0) & 0x0100) != 0) word |= AMP_EVENT.AMPEVENT_HALT;
			if ((status & 0x006F) == 0x0007) word |= AMP_EVENT.AMPEVENT_QUICKSTOP;
			if ((status & 0x8000) != 0) word |= AMP_EVENT.AMPEVENT_REFERENCED;
			return (uint)word;
		}

		public static Error* AmpPdoSet(Amp* a, ushort pdoNum, RPDO* pdo)
		{
			return SetPdo(a, 0x1400 + pdoNum, 0x1600 + pdoNum, &pdo->pdo);
		}

		/// <summary>Sets the drive's TPDO and has the host receive it on the amplifier's network.</summary>
		public static Error* AmpPdoSet(Amp* a, ushort pdoNum, TPDO* pdo)
		{
			Error* err = SetPdo(a, 0x1800 + pdoNum, 0x1A00 + pdoNum, &pdo->pdo);
			if (err == null)
			{
				SimNetwork net = Sim.Get<SimAmp>(a).net;
				lock (net.sync)
				{
					if (!net.receivers.Contains((IntPtr)pdo))
					{
						net.receivers.Add((IntPtr)pdo);
					}
				}
			}
			return err;
		}

		/// <summary>
		/// Writes a PDO's communication and mapping objects by SDO (CiA 301): invalid while the
		/// mapping changes, then valid with its COB-ID and type.
		/// </summary>
		private static Error* SetPdo(Amp* a, int comm, int map, PDO* pdo)
		{
			Error* err = Module1.AmpSdoDownload32(a, (short)comm, 1, pdo->id | 0x80000000);
			if (err == null)
			{
				err = Module1.AmpSdoDownload16(a, (short)map, 0, (ushort)0);
			}
			for (int i = 0; err == null && i < pdo->count; i++)
			{
				Pmap* m = (Pmap*)pdo->map[i];
				err = Module1.AmpSdoDownload32(a, (short)map, (short)(i + 1), (uint)(m->index << 16 | m->sub << 8 | m->bits));
			}
			if (err == null)
			{
				err = Module1.AmpSdoDownload16(a, (short)map, 0, (ushort)pdo->count);
			}
			if (err == null)
			{
				err = Module1.AmpSdoDownload16(a, (short)comm, 2, (ushort)pdo->type);
			}
			return err != null ? err : Module1.AmpSdoDownload32(a, (short)comm, 1, pdo->id);
		}

		// ---- PDOs

		public static Pmap8* Pmap8(ushort index, byte sub)
		{
			return (Pmap8*)NewPmap(index, sub, 8);
		}

		public static Pmap16* Pmap16(ushort index, byte sub)
		{
			return (Pmap16*)NewPmap(index, sub, 16);
		}

		public static Pmap24* Pmap24(ushort index, byte sub)
		{
			return (Pmap24*)NewPmap(index, sub, 24);
		}

		public static Pmap32* Pmap32(ushort index, byte sub)
		{
			return (Pmap32*)NewPmap(index, sub, 32);
		}

		private static Pmap* NewPmap(ushort index, byte sub, byte bits)
		{
			Pmap* m = Sim.Alloc<Pmap>();
			m->index = index;
			m->sub = sub;
			m->bits = bits;
			return m;
		}

		/// <summary>Sets a mapped variable's value, cut to its width.</summary>
		public static void PmapSet(Pmap* m, int value)
		{
			m->value = (int)((uint)value & Sim.Mask(m->bits));
		}

		public static int PmapGet(Pmap* m)
		{
			return m->value;
		}

		public static RPDO* RPDO()
		{
			return Sim.Alloc<RPDO>();
		}

		public static void PdoSetId(PDO* p, uint canID)
		{
			p->id = canID;
		}

		public static Error* PdoAddVar(PDO* p, Pmap* m)
		{
			int bits = m->bits;
			for (int i = 0; i < p->count; i++)
			{
				bits += ((Pmap*)p->map[i])->bits;
			}
			if (p->count == 8 || bits > 64)
			{
				return Errors.PdoFull;
			}
			p->map[p->count++] = (long)m;
			return null;
		}

		public static void PdoSetType(PDO* p, byte type)
		{
			p->type = type;
		}

		/// <summary>Stops the host receiving the TPDO on any network.</summary>
		public static void TpdoRelease(TPDO* p)
		{
			SimNetwork.ReleaseReceiver((IntPtr)p);
		}

		/// <summary>Sends the RPDO's mapped values on the network.</summary>
		public static Error* RpdoTransmit(RPDO* p, Network* net)
		{
			SimNetwork n = Sim.Get<SimNetwork>(net);
			if (n == null)
			{
				return Errors.NetworkClosed;
			}
			long[] values = new long[p->pdo.count];
			int[] bits = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				Pmap* m = (Pmap*)p->pdo.map[i];
				values[i] = (uint)m->value;
				bits[i] = m->bits;
			}
			lock (n.sync)
			{
				if (!n.open)
				{
					return Errors.NetworkClosed;
				}
				n.Send(p->pdo.id, Sim.Pack(values, bits), null);
			}
			return null;
		}

		// ---- I/O module

		public static IOModule* IO()
		{
			return Sim.New<IOModule>(new SimIo());
		}

		/// <summary>
		/// Writes an 8-bit output group (CiA 401 object 0x6200) by SDO, or in the module's RPDO 1
		/// with the other groups as last written.
		/// </summary>
		public static Error* IO8Dout8Write(IOModule* io, byte group, byte value, bool viaSDO)
		{
			SimIo h = Sim.Get<SimIo>(io);
			if (viaSDO)
			{
				return Module1.SdoDownloadInt8((SDO*)io, 0x6200, (short)(group + 1), (sbyte)value);
			}
			lock (h.Sync)
			{
				SimDevice d;
				Error* err = Sim.Reach(h, out d);
				if (err == null && group >= h.outputs.Length)
				{
					err = Errors.NoObject;
				}
				if (err == null)
				{
					h.outputs[group] = value;
					h.net.Send((uint)(0x200 + h.node), h.outputs, null);
				}
				return err;
			}
		}

		// ---- LSS

		public static LSS* LSS(CanOpen* net)
		{
			return Sim.New<LSS>(new SimLss { net = Sim.Get<SimNetwork>(net) });
		}

		/// <summary>
		/// Finds the amplifiers' serial numbers by identifying remote slaves over halving serial
		/// ranges (CiA 305), in ascending order, at most max of them.
		/// </summary>
		public static Error* LSSFindAmps(LSS* lss, int max, uint* serial, int* count)
		{
			SimNetwork net;
			Error* err = Module1.OnLss(lss, out net);
			*count = 0;
			if (err != null)
			{
				return err;
			}
			lock (net.sync)
			{
				System.Collections.Generic.Stack<ulong[]> ranges = new System.Collections.Generic.Stack<ulong[]>();
				ranges.Push(new ulong[] { 0, uint.MaxValue });
				while (ranges.Count > 0 && *count < max)
				{
					ulong[] r = ranges.Pop();
					if (!net.LssSlaves().Exists(d => d.serial >= r[0] && d.serial <= r[1]))
					{
						continue;
					}
					if (r[0] == r[1])
					{
						serial[(*count)++] = (uint)r[0];
						continue;
					}
					ulong mid = (r[0] + r[1]) / 2;
					ranges.Push(new ulong[] { mid + 1, r[1] });
					ranges.Push(new ulong[] { r[0], mid });
				}
			}
			return null;
		}

		public static Error* LSSSwitchModeGlobal(LSS* lss, bool config)
		{
			return Module1.LssSetConfig(lss, config);
		}

		public static Error* LSSStoreConfig(LSS* lss)
		{
			return Module1.LssQuery(lss);
		}

		public static Error* LSSGetAmpNodeId(LSS* lss, uint serial, byte* nodeID)
		{
			Error* err = Module1.LssFindBySerial(lss, serial, nodeID);
			return err != null ? err : Module1.LssSetConfig(lss, false);
		}

		/// <summary>Selects the amplifier, configures its node ID, and returns it to waiting, which activates the ID.</summary>
		public static Error* LSSSetAmpNodeId(LSS* lss, uint serial, byte nodeID)
		{
			byte current;
			Error* err = Module1.LssFindBySerial(lss, serial, &current);
			if (err != null)
			{
				return err;
			}
			err = Module1.LssCommand(lss, 17, nodeID);
			Error* back = Module1.LssSetConfig(lss, false);
			return err != null ? err : back;
		}

		public static Error* LSSSetNodeId(LSS* lss, byte nodeID)
		{
			return Module1.LssCommand(lss, 17, nodeID);
		}

		public static Error* LSSSelectAmp(LSS* lss, uint serial)
		{
			byte nodeID;
			return Module1.LssFindBySerial(lss, serial, &nodeID);
		}

		/// <summary>Configures the bit rate, given in bit/s, by its index in the CiA 305 table.</summary>
		public static Error* LSSSetBitRate(LSS* lss, uint rate)
		{
			int index = rate == 0 ? -1 : Array.IndexOf(SimBus.BitRates, (int)rate);
			return index < 0 ? Errors.LssBitRate : Module1.LssCommand(lss, 19, (uint)index);
		}

		public static Error* LSSActivateBitRate(LSS* lss, ushort delay)
		{
			return Module1.LssCommand(lss, 21, delay);
		}

		// ---- Linkage

		public static Linkage* Linkage()
		{
			return Sim.New<Linkage>(new SimLinkage());
		}

		public static CMLCOMLib.ampLinkTrajectory* LinkageTrajectory()
		{
			return Sim.Alloc<CMLCOMLib.ampLinkTrajectory>();
		}

		public static LinkSettings* LinkageSettings()
		{
			LinkSettings* s = Sim.Alloc<LinkSettings>();
			s->moveAckTimeout = 2000;
			return s;
		}

		public static Error* LinkageInit(Linkage* link, int count, Amp** amps)
		{
			if (count < 1 || count > 32)
			{
				return Errors.LinkageCount;
			}
			IntPtr[] list = new IntPtr[count];
			for (int i = 0; i < count; i++)
			{
				if (Sim.Get<SimAmp>(amps[i]) == null || Sim.Get<SimAmp>(amps[i]).net == null)
				{
					return Errors.NotInitialized;
				}
				list[i] = (IntPtr)amps[i];
			}
			Sim.Get<SimLinkage>(link).amps = list;
			return null;
		}

		public static Error* LinkageInitializeExt(Linkage* link, LinkSettings* settings)
		{
			Sim.Get<SimLinkage>(link).moveAckTimeout = settings->moveAckTimeout;
			return null;
		}

		/// <summary>Writes the limits into the profile settings of every amplifier of the linkage.</summary>
		public static Error* LinkageSetMoveLimits(Linkage* link, double vel, double acc, double dec, double jrk)
		{
			foreach (IntPtr p in Sim.Get<SimLinkage>(link).amps)
			{
				ProfileConfig cfg;
				Error* err = AmpProfileSettings((Amp*)p, &cfg);
				cfg.vel = vel;
				cfg.acc = acc;
				cfg.dec = dec;
				cfg.jrk = jrk;
				if (err != null || (err = AmpSetProfileSettings((Amp*)p, &cfg)) != null)
				{
					return err;
				}
			}
			return null;
		}

		public static Error* LinkageWaitMoveDone(Linkage* link, int timeout)
		{
			foreach (IntPtr p in Sim.Get<SimLinkage>(link).amps)
			{
				Error* err = AmpWaitMoveDone((Amp*)p, timeout);
				if (err != null)
				{
					return err;
				}
			}
			return null;
		}

		public static Error* LinkageHalt(Linkage* link)
		{
			foreach (IntPtr p in Sim.Get<SimLinkage>(link).amps)
			{
				Error* err = AmpHalt((Amp*)p);
				if (err != null)
				{
					return err;
				}
			}
			return null;
		}

		private static int Strlen(sbyte* s)
		{
			int n = 0;
			while (s[n] != 0)
			{
				n++;
			}
			return n;
		}
	}
}
