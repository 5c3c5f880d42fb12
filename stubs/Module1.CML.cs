// Stand-in for the natives of the motion library that Module1 calls on a job's path: the settings
// constructors, the network close, the move steps under DoMove, the amplifier's object access, the
// SDO transfers, the LSS service and the I/O module attach, each working on the simulated bus of
// Sim.cs.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using CML;

internal unsafe partial class Module1
{
	// ---- Settings blocks: each clears the block in place, sets its defaults and returns it.

	internal static AmpSettings* AmpSettingsInit(AmpSettings* a)
	{
		*a = default(AmpSettings);
		a->synchPeriod = 10000;
		return a;
	}

	internal static VelLoopConfig* VelLoopConfigInit(VelLoopConfig* a)
	{
		*a = default(VelLoopConfig);
		return a;
	}

	internal static CrntLoopConfig* CrntLoopConfigInit(CrntLoopConfig* a)
	{
		*a = default(CrntLoopConfig);
		return a;
	}

	internal static HomeConfig* HomeConfigInit(HomeConfig* a)
	{
		*a = default(HomeConfig);
		a->method = (int)ELRIVO_HOME_METHOD.HM_CurrentPosition;
		return a;
	}

	internal static ProfileConfig* ProfileConfigInit(ProfileConfig* a)
	{
		*a = default(ProfileConfig);
		return a;
	}

	internal static PosLoopConfig* PosLoopConfigInit(PosLoopConfig* a)
	{
		*a = default(PosLoopConfig);
		return a;
	}

	internal static MtrInfo* MtrInfoInit(MtrInfo* a)
	{
		*a = default(MtrInfo);
		return a;
	}

	internal static TrackingWindows* TrackingWindowsInit(TrackingWindows* a)
	{
		*a = default(TrackingWindows);
		a->pErrWin = 1000;
		return a;
	}

	// ---- Network close: the devices stop answering and waiters wake.

	internal static void CanOpenClose(CanOpen* a)
	{
		Sim.Get<SimNetwork>(a)?.Close();
	}

	// ---- Moves: SetAmpMode sets the mode of operation, SetTargetPosition the target, StartMove
	// starts the move.

	internal static Error* SetAmpMode(Amp* a, AMP_MODE mode)
	{
		return AmpSdoDownload16(a, 0x6060, 0, (short)mode);
	}

	internal static Error* SetTargetPosition(Amp* a, double pos)
	{
		return AmpSdoDownload32(a, 0x607A, 0, (int)Math.Round(pos));
	}

	/// <summary>
	/// Starts the move (or homing) with a new set-point in the control word, relative when asked,
	/// then clears the set-point bit; the drive must be enabled.
	/// </summary>
	internal static Error* StartMove(Amp* a, bool relative)
	{
		ushort status;
		Error* err = GetStatusWord(a, &status);
		if (err == null && (status & 0x0008) != 0)
		{
			err = Errors.Fault;
		}
		else if (err == null && (status & 0x006F) != 0x0027)
		{
			err = Errors.Disabled;
		}
		if (err == null)
		{
			err = AmpSdoDownload16(a, 0x6040, 0, (ushort)(relative ? 0x005F : 0x001F));
		}
		return err != null ? err : AmpSdoDownload16(a, 0x6040, 0, (ushort)0x000F);
	}

	// ---- The amplifier's objects, through its SDO.

	internal static Error* AmpSdoDownload32(Amp* a, short index, short sub, int value)
	{
		return SdoDownloadInt32((SDO*)a, index, sub, value);
	}

	internal static Error* AmpSdoDownload32(Amp* a, short index, short sub, uint value)
	{
		return SdoDownloadUInt32((SDO*)a, index, sub, value);
	}

	internal static Error* AmpSdoUpload32(Amp* a, short index, short sub, int* value)
	{
		return SdoUploadInt32((SDO*)a, index, sub, value);
	}

	internal static Error* AmpSdoUpload32(Amp* a, short index, short sub, uint* value)
	{
		return SdoUploadUInt32((SDO*)a, index, sub, value);
	}

	internal static Error* AmpSdoDownload16(Amp* a, short index, short sub, short value)
	{
		return SdoDownloadInt16((SDO*)a, index, sub, value);
	}

	internal static Error* AmpSdoDownload16(Amp* a, short index, short sub, ushort value)
	{
		return SdoDownloadUInt16((SDO*)a, index, sub, value);
	}

	internal static Error* AmpSdoUpload16(Amp* a, short index, short sub, short* value)
	{
		return SdoUploadInt16((SDO*)a, index, sub, value);
	}

	internal static Error* AmpSdoUpload16(Amp* a, short index, short sub, ushort* value)
	{
		return SdoUploadUInt16((SDO*)a, index, sub, value);
	}

	internal static Error* AmpSdoUpload8(Amp* a, short index, short sub, byte* value)
	{
		return SdoUploadUInt8((SDO*)a, index, sub, value);
	}

	/// <summary>Reads a string object of up to 40 characters into value, null-terminated.</summary>
	internal static Error* AmpSdoUploadString(Amp* a, short index, short sub, sbyte* value)
	{
		int size = 40;
		Error* err = SdoUploadBytes((SDO*)a, index, sub, &size, value);
		if (err == null)
		{
			value[size] = 0;
		}
		return err;
	}

	// ---- SDO transfers to the node of an amplifier or I/O module.

	private static Error* SdoWrite(SDO* a, short index, short sub, byte[] data)
	{
		SimNode n = Sim.Get<SimNode>(a);
		lock (n.Sync)
		{
			SimDevice d;
			Error* err = Sim.Reach(n, out d);
			return err != null ? err : d.Write((ushort)index, (byte)sub, data);
		}
	}

	private static Error* SdoRead(SDO* a, short index, short sub, out byte[] data)
	{
		SimNode n = Sim.Get<SimNode>(a);
		data = null;
		lock (n.Sync)
		{
			SimDevice d;
			Error* err = Sim.Reach(n, out d);
			if (err == null && !d.Has(index, sub))
			{
				err = Errors.NoObject;
			}
			if (err == null)
			{
				data = d.ReadBytes((ushort)index, (byte)sub);
			}
			return err;
		}
	}

	internal static Error* SdoDownloadUInt32(SDO* a, short index, short sub, uint data)
	{
		return SdoWrite(a, index, sub, BitConverter.GetBytes(data));
	}

	internal static Error* SdoUploadUInt32(SDO* a, short index, short sub, uint* data)
	{
		byte[] b;
		Error* err = SdoRead(a, index, sub, out b);
		if (err == null)
		{
			*data = (uint)Sim.Number(b);
		}
		return err;
	}

	internal static Error* SdoDownloadUInt16(SDO* a, short index, short sub, ushort data)
	{
		return SdoWrite(a, index, sub, BitConverter.GetBytes(data));
	}

	internal static Error* SdoUploadUInt16(SDO* a, short index, short sub, ushort* data)
	{
		byte[] b;
		Error* err = SdoRead(a, index, sub, out b);
		if (err == null)
		{
			*data = (ushort)Sim.Number(b);
		}
		return err;
	}

	internal static Error* SdoDownloadUInt8(SDO* a, short index, short sub, byte data)
	{
		return SdoWrite(a, index, sub, new[] { data });
	}

	internal static Error* SdoUploadUInt8(SDO* a, short index, short sub, byte* data)
	{
		byte[] b;
		Error* err = SdoRead(a, index, sub, out b);
		if (err == null)
		{
			*data = (byte)Sim.Number(b);
		}
		return err;
	}

	internal static Error* SdoDownloadData(SDO* a, short index, short sub, int size, byte* data)
	{
		byte[] b = new byte[size];
		Marshal.Copy((IntPtr)data, b, 0, size);
		return SdoWrite(a, index, sub, b);
	}

	/// <summary>Uploads an object's bytes: size holds the room in data and gets the length copied.</summary>
	internal static Error* SdoUploadData(SDO* a, short index, short sub, int* size, byte* data)
	{
		byte[] b;
		Error* err = SdoRead(a, index, sub, out b);
		if (err == null)
		{
			*size = Math.Min(*size, b.Length);
			Marshal.Copy(b, 0, (IntPtr)data, *size);
		}
		return err;
	}

	/// <summary>The device at the node answers, with the CiA profile given in its device type (0x1000).</summary>
	internal static Error* CheckProfile(SDO* a, uint profile)
	{
		uint type;
		Error* err = SdoUploadUInt32(a, 0x1000, 0, &type);
		return err == null && (type & 0xFFFF) != profile ? Errors.WrongDevice : err;
	}

	// ---- LSS service (CiA 305). Amplifiers take part at the network's bit rate, whatever their node ID.

	internal static Error* OnLss(LSS* a, out SimNetwork net)
	{
		net = Sim.Get<SimLss>(a).net;
		return net == null ? Errors.NotInitialized : !net.open ? Errors.NetworkClosed : null;
	}

	private static List<SimDevice> Configuring(SimNetwork net)
	{
		return net.LssSlaves().FindAll(d => d.lssConfig);
	}

	/// <summary>A command with no data: 23 stores the configuration of the slave in configuration.</summary>
	internal static Error* LssCommand(LSS* a, byte cs)
	{
		SimNetwork net;
		Error* err = OnLss(a, out net);
		if (err != null)
		{
			return err;
		}
		lock (net.sync)
		{
			List<SimDevice> config = Configuring(net);
			if (cs != 23 || config.Count != 1)
			{
				return Errors.LssNoResponse;
			}
			config[0].stored = true;
			return null;
		}
	}

	/// <summary>
	/// A command with a value: 4 switches every slave to configuration (1) or waiting (0, which
	/// activates a configured node ID); 17 configures the node ID and 19 the bit timing of the one
	/// slave in configuration; 21 activates the configured bit timing.
	/// </summary>
	internal static Error* LssCommand(LSS* a, byte cs, uint value)
	{
		SimNetwork net;
		Error* err = OnLss(a, out net);
		if (err != null)
		{
			return err;
		}
		lock (net.sync)
		{
			List<SimDevice> config = Configuring(net);
			switch (cs)
			{
			case 4:
				foreach (SimDevice d in net.LssSlaves())
				{
					d.lssConfig = value == 1;
					if (value == 0)
					{
						d.node = d.pendingNode;
					}
				}
				Monitor.PulseAll(net.sync);
				return null;
			case 17:
				if (config.Count != 1)
				{
					return Errors.LssNoResponse;
				}
				if ((value < 1 || value > 127) && value != 255)
				{
					return Errors.LssNodeId;
				}
				config[0].pendingNode = (byte)value;
				return null;
			case 19:
				if (config.Count != 1)
				{
					return Errors.LssNoResponse;
				}
				if (value >= SimBus.BitRates.Length || SimBus.BitRates[value] == 0)
				{
					return Errors.LssBitRate;
				}
				config[0].pendingBitRate = SimBus.BitRates[value];
				return null;
			case 21:
				foreach (SimDevice d in config)
				{
					d.bitRate = d.pendingBitRate;
				}
				Monitor.PulseAll(net.sync);
				return null;
			default:
				return Errors.LssNoResponse;
			}
		}
	}

	/// <summary>Sets the serial number that the next selection (LssSelect) looks for.</summary>
	internal static Error* LssSetSerialFilter(LSS* a, uint serial)
	{
		SimNetwork net;
		Error* err = OnLss(a, out net);
		if (err == null)
		{
			Sim.Get<SimLss>(a).filter = serial;
		}
		return err;
	}

	/// <summary>
	/// Switches the slave with the filtered serial number to configuration and inquires its node ID.
	/// A zero vendor, product or revision range matches any; the simulated devices report zeros.
	/// </summary>
	internal static Error* LssSelect(LSS* a, long vendor, long product, long revisionLow, long revisionHigh, byte* nodeID)
	{
		SimNetwork net;
		Error* err = OnLss(a, out net);
		if (err != null)
		{
			return err;
		}
		uint serial = Sim.Get<SimLss>(a).filter;
		lock (net.sync)
		{
			SimDevice d = net.LssSlaves().Find(x => x.serial == serial);
			if (d == null || vendor != 0 || product != 0 || revisionLow > 0 || revisionHigh < 0)
			{
				return Errors.LssNoResponse;
			}
			d.lssConfig = true;
			*nodeID = d.node;
			return null;
		}
	}

	// ---- I/O module attach: a CiA 401 module must answer at the node.

	internal static Error* IoModuleAttach(IOModule* a, Network* net, short nodeID, IOModuleSettings* settings)
	{
		SimIo io = Sim.Get<SimIo>(a);
		io.net = Sim.Get<SimNetwork>(net);
		io.node = nodeID;
		byte groups = 0;
		Error* err = CheckProfile((SDO*)a, 401);
		if (err == null)
		{
			err = SdoUploadUInt8((SDO*)a, 0x6200, 0, &groups);
		}
		if (err != null)
		{
			io.net = null;
			return err;
		}
		io.outputs = new byte[groups];
		return null;
	}
}
