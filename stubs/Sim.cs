// Stand-in for the hardware behind the motion library: a simulated CAN bus with its card, three
// CiA 402 amplifiers and one CiA 401 digital I/O module. The CML stand-in (CML.cs, Module1.CML.cs)
// reaches these devices through their object dictionaries, by SDO, PDO, NMT and LSS, as the real
// library reaches real devices; nothing here answers with canned values.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace CML
{
	/// <summary>
	/// What this machine has, in one place: one Kvaser card at CAN0 with the CiA 301 bit rates, and
	/// on its bus amplifiers at nodes 1 to 3 and a digital I/O module at node 16. Each network opened
	/// on the card powers up its own devices.
	/// </summary>
	internal static class SimBus
	{
		internal const CAN_CARD CardKind = CAN_CARD.KVASER;

		internal const string CardPort = "CAN0";

		/// <summary>The CiA 305 bit timing table: index to bit/s (index 5 is reserved).</summary>
		internal static readonly int[] BitRates = { 1000000, 800000, 500000, 250000, 125000, 0, 50000, 20000, 10000 };

		internal static readonly uint[] AmpSerials = { 1001, 1002, 1003 };

		internal const string AmpModel = "SimAmp 402";

		internal const byte IoNode = 16;

		internal static List<SimDevice> PowerUp(SimNetwork net)
		{
			List<SimDevice> devices = new List<SimDevice>();
			for (int i = 0; i < AmpSerials.Length; i++)
			{
				devices.Add(new SimAmpDevice(net, (byte)(i + 1), AmpSerials[i]));
			}
			devices.Add(new SimIoDevice(net, IoNode));
			return devices;
		}
	}

	/// <summary>The errors of the stand-in: each a static Error with its id and text.</summary>
	internal static unsafe class Errors
	{
		internal static readonly Error* NoResponse = Make(1, "No response from the node (SDO timeout)");
		internal static readonly Error* NetworkClosed = Make(2, "The network is not open");
		internal static readonly Error* NotInitialized = Make(3, "The object is not initialized on a network");
		internal static readonly Error* WrongDevice = Make(4, "The device at that node is not of the expected kind");
		internal static readonly Error* Disabled = Make(5, "The amplifier is not enabled");
		internal static readonly Error* Fault = Make(6, "The amplifier is in fault");
		internal static readonly Error* BadHomeMethod = Make(7, "Unknown home method");
		internal static readonly Error* NoObject = Make(8, "SDO abort: the object does not exist");
		internal static readonly Error* ValueRange = Make(9, "SDO abort: value out of range");
		internal static readonly Error* Timeout = Make(10, "Timeout waiting for the event");
		internal static readonly Error* FileOpen = Make(11, "Unable to open the drive configuration file");
		internal static readonly Error* FileFormat = Make(12, "Bad line in the drive configuration file");
		internal static readonly Error* LssNoResponse = Make(13, "No LSS slave answered");
		internal static readonly Error* LssNodeId = Make(14, "LSS: node ID out of range");
		internal static readonly Error* LssBitRate = Make(15, "LSS: bit rate not supported");
		internal static readonly Error* LinkageCount = Make(16, "A linkage takes 1 to 32 amplifiers");
		internal static readonly Error* PdoFull = Make(17, "A PDO maps at most 8 variables and 64 bits");

		private static Error* Make(ushort id, string text)
		{
			Error* e = (Error*)Marshal.AllocHGlobal(sizeof(Error));
			e->id = id;
			e->text = (sbyte*)Marshal.StringToHGlobalAnsi(text);
			return e;
		}
	}

	/// <summary>
	/// Native handles: a block whose first field is the GCHandle of the simulated object behind it.
	/// </summary>
	internal static unsafe class Sim
	{
		private static readonly HashSet<IntPtr> handles = new HashSet<IntPtr>();

		internal static T* New<T>(object target) where T : unmanaged
		{
			T* p = Alloc<T>();
			*(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(target));
			lock (handles)
			{
				handles.Add((IntPtr)p);
			}
			return p;
		}

		/// <summary>A zeroed block of a plain struct.</summary>
		internal static T* Alloc<T>() where T : unmanaged
		{
			T* p = (T*)Marshal.AllocHGlobal(sizeof(T));
			*p = default(T);
			return p;
		}

		internal static T Get<T>(void* p) where T : class
		{
			return p == null ? null : GCHandle.FromIntPtr(*(IntPtr*)p).Target as T;
		}

		internal static void Free(void* p)
		{
			if (p == null)
			{
				return;
			}
			bool handle;
			lock (handles)
			{
				handle = handles.Remove((IntPtr)p);
			}
			if (handle)
			{
				GCHandle h = GCHandle.FromIntPtr(*(IntPtr*)p);
				(h.Target as SimNetwork)?.Close();
				h.Free();
			}
			Marshal.FreeHGlobal((IntPtr)p);
		}

		/// <summary>The device reached from a host object, or the error a real bus would give.</summary>
		internal static Error* Reach(SimNode n, out SimDevice d)
		{
			d = null;
			if (n == null || n.net == null)
			{
				return Errors.NotInitialized;
			}
			if (!n.net.open)
			{
				return Errors.NetworkClosed;
			}
			d = n.net.Find(n.node);
			return d == null ? Errors.NoResponse : null;
		}

		/// <summary>
		/// Packs values of the given widths into a frame, least significant bit first (CiA 301).
		/// </summary>
		internal static byte[] Pack(long[] values, int[] bits)
		{
			ulong acc = 0;
			int pos = 0;
			for (int i = 0; i < values.Length; i++)
			{
				acc |= ((ulong)values[i] & Mask(bits[i])) << pos;
				pos += bits[i];
			}
			byte[] frame = new byte[(pos + 7) / 8];
			for (int i = 0; i < frame.Length; i++)
			{
				frame[i] = (byte)(acc >> (8 * i));
			}
			return frame;
		}

		internal static long[] Unpack(byte[] frame, int[] bits)
		{
			ulong acc = (ulong)Number(frame);
			long[] values = new long[bits.Length];
			int pos = 0;
			for (int i = 0; i < bits.Length; i++)
			{
				values[i] = (long)((acc >> pos) & Mask(bits[i]));
				pos += bits[i];
			}
			return values;
		}

		/// <summary>A number from its bytes, least significant first.</summary>
		internal static long Number(byte[] data)
		{
			long value = 0;
			for (int i = 0; i < data.Length && i < 8; i++)
			{
				value |= (long)data[i] << (8 * i);
			}
			return value;
		}

		internal static ulong Mask(int bits)
		{
			return bits >= 64 ? ulong.MaxValue : (1UL << bits) - 1;
		}
	}

	/// <summary>A CANopen network opened on the card: its devices, and the host's TPDO receivers.</summary>
	internal unsafe class SimNetwork
	{
		private static readonly Dictionary<uint, SimNetwork> byRef = new Dictionary<uint, SimNetwork>();

		private static uint lastRef;

		/// <summary>One lock for the bus and all that is on it; waiters wait on it for changes.</summary>
		internal readonly object sync = new object();

		internal readonly int bitRate;

		internal readonly uint netRef;

		internal readonly List<SimDevice> devices;

		internal readonly List<IntPtr> receivers = new List<IntPtr>();

		internal bool open = true;

		internal IntPtr handle;

		internal SimNetwork(int bitRate)
		{
			this.bitRate = bitRate;
			devices = SimBus.PowerUp(this);
			lock (byRef)
			{
				netRef = ++lastRef;
				byRef[netRef] = this;
			}
		}

		internal static SimNetwork FromRef(uint netRef)
		{
			lock (byRef)
			{
				SimNetwork net;
				return byRef.TryGetValue(netRef, out net) && net.open ? net : null;
			}
		}

		internal static void ReleaseReceiver(IntPtr tpdo)
		{
			lock (byRef)
			{
				foreach (SimNetwork net in byRef.Values)
				{
					lock (net.sync)
					{
						net.receivers.Remove(tpdo);
					}
				}
			}
		}

		internal void Close()
		{
			lock (sync)
			{
				open = false;
				Monitor.PulseAll(sync);
			}
			lock (byRef)
			{
				byRef.Remove(netRef);
			}
		}

		/// <summary>The device answering at a node: configured there and running at this bit rate.</summary>
		internal SimDevice Find(int node)
		{
			return devices.Find(d => d.node == node && d.Answers);
		}

		/// <summary>The LSS slaves that answer: amplifiers running at this bit rate, whatever their node ID.</summary>
		internal List<SimDevice> LssSlaves()
		{
			return devices.FindAll(d => d.lss && d.Answers);
		}

		/// <summary>Sends a frame to every other device and to the host's TPDOs of that COB-ID.</summary>
		internal void Send(uint cobId, byte[] frame, SimDevice from)
		{
			foreach (SimDevice d in devices)
			{
				if (d != from && d.Answers)
				{
					d.Receive(cobId, frame);
				}
			}
			foreach (IntPtr p in receivers.ToArray())
			{
				TPDO* t = (TPDO*)p;
				if (t->pdo.id == cobId)
				{
					PDO* pdo = &t->pdo;
					int[] bits = new int[pdo->count];
					for (int i = 0; i < bits.Length; i++)
					{
						bits[i] = ((Pmap*)pdo->map[i])->bits;
					}
					long[] values = Sim.Unpack(frame, bits);
					for (int i = 0; i < values.Length; i++)
					{
						CML.PmapSet((Pmap*)pdo->map[i], (int)values[i]);
					}
					((delegate*<TPDO*, void>)t->received)(t);
				}
			}
		}
	}

	/// <summary>
	/// A device on the bus: its object dictionary, node ID, bit rate and LSS state. Objects are
	/// numbers of 1 to 4 bytes or strings; PDOs follow the CiA 301 communication and mapping objects.
	/// </summary>
	internal abstract class SimDevice
	{
		private class Entry
		{
			internal int size;

			internal long value;

			internal string text;
		}

		private readonly Dictionary<uint, Entry> od = new Dictionary<uint, Entry>();

		protected readonly SimNetwork net;

		internal readonly uint serial;

		internal readonly bool lss;

		internal byte node;

		internal byte pendingNode;

		internal int bitRate;

		internal int pendingBitRate;

		internal bool lssConfig;

		internal bool stored;

		protected SimDevice(SimNetwork net, byte node, uint serial, bool lss)
		{
			this.net = net;
			this.node = pendingNode = node;
			this.serial = serial;
			this.lss = lss;
			bitRate = pendingBitRate = net.bitRate;
			PowerUp();
		}

		internal bool Answers
		{
			get { return net.open && bitRate == net.bitRate; }
		}

		/// <summary>Sets every object to its power-up value (also what an NMT reset does).</summary>
		internal virtual void PowerUp()
		{
			od.Clear();
			Define(0x1018, 4, 4, serial);
			for (int n = 0; n < 4; n++)
			{
				Define(0x1400 + n, 1, 4, 0x80000000L | (uint)(0x200 + 0x100 * n + node));
				Define(0x1400 + n, 2, 1, 255);
				Define(0x1800 + n, 1, 4, 0x80000000L | (uint)(0x180 + 0x100 * n + node));
				Define(0x1800 + n, 2, 1, 255);
				Define(0x1600 + n, 0, 1, 0);
				Define(0x1A00 + n, 0, 1, 0);
				for (int sub = 1; sub <= 8; sub++)
				{
					Define(0x1600 + n, sub, 4, 0);
					Define(0x1A00 + n, sub, 4, 0);
				}
			}
		}

		/// <summary>Defines a number of size bytes, or with a negative size a string of at most -size bytes.</summary>
		protected void Define(int index, int sub, int size, long value, string text = "")
		{
			od[Key(index, sub)] = new Entry { size = size, value = value, text = text };
		}

		private static uint Key(int index, int sub)
		{
			return (uint)(index << 8 | sub);
		}

		internal bool Has(int index, int sub)
		{
			return od.ContainsKey(Key((ushort)index, (byte)sub));
		}

		internal long Read(int index, int sub)
		{
			return od[Key(index, sub)].value;
		}

		/// <summary>An object as an SDO upload gives it: its bytes, least significant first.</summary>
		internal byte[] ReadBytes(int index, int sub)
		{
			Entry e = od[Key(index, sub)];
			if (e.size < 0)
			{
				return Encoding.ASCII.GetBytes(e.text);
			}
			byte[] b = new byte[e.size];
			for (int i = 0; i < b.Length; i++)
			{
				b[i] = (byte)(e.value >> (8 * i));
			}
			return b;
		}

		/// <summary>A write from the network (SDO download or RPDO): the object must exist and fit.</summary>
		internal unsafe Error* Write(int index, int sub, byte[] data)
		{
			Entry e;
			if (!od.TryGetValue(Key((ushort)index, (byte)sub), out e))
			{
				return Errors.NoObject;
			}
			if (e.size < 0)
			{
				if (data.Length > -e.size)
				{
					return Errors.ValueRange;
				}
				e.text = Encoding.ASCII.GetString(data).TrimEnd('\0');
				Changed(Key(index, sub));
				return null;
			}
			return Store(index, sub, Sim.Number(data));
		}

		/// <summary>How the device takes a written number; the amplifier reacts to some objects.</summary>
		protected virtual unsafe Error* Store(int index, int sub, long value)
		{
			Set(index, sub, value);
			return null;
		}

		/// <summary>Sets an object's value, sending the TPDOs that map it when it changes.</summary>
		protected void Set(int index, int sub, long value)
		{
			Entry e = od[Key(index, sub)];
			value = (long)((ulong)value & Sim.Mask(8 * e.size));
			if (e.value != value)
			{
				e.value = value;
				Changed(Key(index, sub));
			}
		}

		private void Changed(uint key)
		{
			Monitor.PulseAll(net.sync);
			for (int n = 0; n < 4; n++)
			{
				long cob = Read(0x1800 + n, 1);
				int count = (int)Read(0x1A00 + n, 0);
				if ((cob & 0x80000000L) != 0 || count == 0)
				{
					continue;
				}
				bool mapped = false;
				long[] values = new long[count];
				int[] bits = new int[count];
				for (int i = 0; i < count; i++)
				{
					long m = Read(0x1A00 + n, i + 1);
					uint k = Key((int)(m >> 16), (int)(m >> 8) & 0xFF);
					mapped |= k == key;
					values[i] = od.ContainsKey(k) ? od[k].value : 0;
					bits[i] = (int)(m & 0xFF);
				}
				if (mapped)
				{
					net.Send((uint)cob, Sim.Pack(values, bits), this);
				}
			}
		}

		/// <summary>A frame on the bus: an RPDO of this device writes the objects it maps.</summary>
		internal unsafe void Receive(uint cobId, byte[] frame)
		{
			for (int n = 0; n < 4; n++)
			{
				if (Read(0x1400 + n, 1) != cobId)
				{
					continue;
				}
				int count = (int)Read(0x1600 + n, 0);
				int[] bits = new int[count];
				for (int i = 0; i < count; i++)
				{
					bits[i] = (int)(Read(0x1600 + n, i + 1) & 0xFF);
				}
				long[] values = Sim.Unpack(frame, bits);
				for (int i = 0; i < count; i++)
				{
					long m = Read(0x1600 + n, i + 1);
					byte[] data = BitConverter.GetBytes(values[i]);
					Array.Resize(ref data, bits[i] / 8);
					Write((int)(m >> 16), (int)(m >> 8) & 0xFF, data);
				}
			}
		}
	}

	/// <summary>
	/// A CiA 402 servo amplifier. Its control word (0x6040) drives the state machine; a new set-point
	/// moves it at once in profile position mode, or homes it in homing mode. The settings blocks of
	/// the settings objects are kept as the bytes they were written with.
	/// </summary>
	internal unsafe class SimAmpDevice : SimDevice
	{
		internal enum State { Disabled, Enabled, QuickStop, Fault }

		internal const long FollowingError = 0x0400;

		internal State state;

		internal bool referenced;

		internal int demand;

		internal readonly Dictionary<Type, byte[]> blocks = new Dictionary<Type, byte[]>();

		internal SimAmpDevice(SimNetwork net, byte node, uint serial) : base(net, node, serial, true)
		{
		}

		internal override void PowerUp()
		{
			base.PowerUp();
			state = State.Disabled;
			referenced = false;
			demand = 0;
			Define(0x1000, 0, 4, 0x00020192);
			Define(0x1006, 0, 4, 0);
			Define(0x1008, 0, -40, 0, SimBus.AmpModel);
			Define(0x21A0, 0, -40, 0);
			Define(0x6040, 0, 2, 0);
			Define(0x6041, 0, 2, Status());
			Define(0x605A, 0, 2, 2);
			Define(0x605D, 0, 2, 1);
			Define(0x6060, 0, 1, 0);
			Define(0x6061, 0, 1, 0);
			foreach (int index in new[] { 0x6063, 0x6064, 0x607A, 0x6081, 0x6083, 0x6084, 0x6085, 0x6087, 0x2182, 0x219C, 0x2242 })
			{
				Define(index, 0, 4, 0);
			}
			foreach (int index in new[] { 0x6071, 0x2191, 0x2194, 0x2505, 0x2508 })
			{
				Define(index, 0, 2, 0);
			}
			for (int pin = 1; pin <= 16; pin++)
			{
				Define(0x2192, pin, 2, 0);
				Define(0x2195, pin, 2, 0);
			}
			for (int pin = 1; pin <= 8; pin++)
			{
				Define(0x2193, pin, 2, 0);
				Define(0x2196, pin, 4, 0);
				Define(0x2197, pin, 4, 0);
			}
			Define(0x2500, 0, 1, 6);
			for (int ch = 1; ch <= 6; ch++)
			{
				Define(0x2501, ch, 2, 0);
			}
			Define(0x2506, 1, 2, 0);
			Define(0x2506, 2, 2, 0);
			Define(0x2506, 3, 4, 0);
			Define(0x2506, 4, 2, 0);
			PosLoopConfig pos;
			VelLoopConfig vel;
			CrntLoopConfig crnt;
			HomeConfig home;
			ProfileConfig profile;
			TrackingWindows windows;
			MtrInfo motor;
			Keep(Module1.PosLoopConfigInit(&pos));
			Keep(Module1.VelLoopConfigInit(&vel));
			Keep(Module1.CrntLoopConfigInit(&crnt));
			Keep(Module1.HomeConfigInit(&home));
			Keep(Module1.ProfileConfigInit(&profile));
			Keep(Module1.TrackingWindowsInit(&windows));
			Keep(Module1.MtrInfoInit(&motor));
		}

		private void Keep<T>(T* block) where T : unmanaged
		{
			byte[] b = new byte[sizeof(T)];
			Marshal.Copy((IntPtr)block, b, 0, b.Length);
			blocks[typeof(T)] = b;
		}

		internal long Status()
		{
			long word = state == State.Enabled ? 0x0427 : state == State.QuickStop ? 0x0407 : state == State.Fault ? 0x0008 : 0x0040;
			return referenced ? word | 0x8000 : word;
		}

		protected override Error* Store(int index, int sub, long value)
		{
			switch (index)
			{
			case 0x6040:
				Set(index, sub, value);
				Control((int)value);
				break;
			case 0x6060:
				Set(0x6060, 0, value);
				Set(0x6061, 0, value);
				break;
			case 0x2182:
				// Writing the latched fault register clears the bits written; with none left the
				// drive leaves fault.
				Set(index, sub, Read(index, sub) & ~value);
				if (state == State.Fault && Read(index, sub) == 0)
				{
					Enter(State.Disabled);
				}
				break;
			case 0x6064:
				// Redefining the actual position while the loop holds the demanded one: farther
				// than the position error window is a following error.
				int position = (int)value;
				fixed (byte* w = blocks[typeof(TrackingWindows)])
				{
					if ((state == State.Enabled || state == State.QuickStop) && Math.Abs((double)position - demand) > ((TrackingWindows*)w)->pErrWin)
					{
						Set(0x2182, 0, Read(0x2182, 0) | FollowingError);
						Enter(State.Fault);
					}
				}
				if (state != State.Enabled && state != State.QuickStop)
				{
					demand = position;
				}
				Set(0x6064, 0, position);
				break;
			default:
				Set(index, sub, value);
				break;
			}
			return null;
		}

		private void Enter(State s)
		{
			state = s;
			Set(0x6041, 0, Status());
		}

		private void Control(int cw)
		{
			if (state == State.Fault)
			{
				return;
			}
			if ((cw & 0x02) == 0 || (cw & 0x0F) == 0x06 || (cw & 0x0F) == 0x07)
			{
				Enter(State.Disabled);
			}
			else if ((cw & 0x04) == 0)
			{
				if (state == State.Enabled)
				{
					Enter((short)Read(0x605A, 0) >= 5 ? State.QuickStop : State.Disabled);
				}
			}
			else if ((cw & 0x0F) == 0x0F)
			{
				Enter(State.Enabled);
			}
			if (state == State.Enabled && (cw & 0x0110) == 0x0010)
			{
				sbyte mode = (sbyte)Read(0x6061, 0);
				if (mode == (sbyte)AMP_MODE.AMP_MODE_PROFILE_POS)
				{
					int target = (int)Read(0x607A, 0);
					MoveTo((cw & 0x40) != 0 ? demand + target : target);
				}
				else if (mode == (sbyte)AMP_MODE.AMP_MODE_HOMING)
				{
					fixed (byte* h = blocks[typeof(HomeConfig)])
					{
						MoveTo((int)Math.Round(((HomeConfig*)h)->offset));
					}
					referenced = true;
					Set(0x6041, 0, Status());
				}
			}
		}

		private void MoveTo(int target)
		{
			Set(0x6063, 0, Read(0x6063, 0) + target - demand);
			demand = target;
			Set(0x6064, 0, target);
		}
	}

	/// <summary>A CiA 401 digital I/O module with one group of 8 outputs (0x6200 sub 1).</summary>
	internal class SimIoDevice : SimDevice
	{
		internal SimIoDevice(SimNetwork net, byte node) : base(net, node, 0, false)
		{
		}

		internal override void PowerUp()
		{
			base.PowerUp();
			Define(0x1000, 0, 4, 0x00020191);
			Define(0x6200, 0, 1, 1);
			Define(0x6200, 1, 1, 0);
			// The predefined RPDO 1 takes the output group.
			Define(0x1400, 1, 4, 0x200 + node);
			Define(0x1600, 0, 1, 1);
			Define(0x1600, 1, 4, 0x62000108);
		}
	}

	/// <summary>Host side of a node: the network and node ID it is reached at.</summary>
	internal class SimNode
	{
		internal SimNetwork net;

		internal int node;

		/// <summary>The lock of its network, or of itself before it joins one.</summary>
		internal object Sync
		{
			get { return net != null ? net.sync : this; }
		}
	}

	internal class SimAmp : SimNode
	{
		internal int synchPeriod;

		/// <summary>Set when the node was seen to boot (reset); ClearNodeGuardEvent clears it.</summary>
		internal bool nodeGuard;
	}

	internal class SimIo : SimNode
	{
		internal byte[] outputs;
	}

	internal class SimCard
	{
		internal int bitRate;
	}

	internal class SimLss
	{
		internal SimNetwork net;

		internal uint filter;
	}

	internal class SimLinkage
	{
		internal IntPtr[] amps = new IntPtr[0];

		internal float moveAckTimeout;
	}
}
