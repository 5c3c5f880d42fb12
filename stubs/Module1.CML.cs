// Stand-in for the natives of the motion library that Module1 calls on a job's path: the settings
// constructors, the network close, the move steps under DoMove, the amplifier's object access, the
// SDO transfers and the LSS service, each working on the simulated bus of Sim.cs.
using CML;

internal unsafe partial class Module1
{
	// Settings blocks: each initializes the block in place with the defaults and returns it.
	internal static AmpSettings* feb(AmpSettings* a) => throw null;
	internal static VelLoopConfig* ffa(VelLoopConfig* a) => throw null;
	internal static CrntLoopConfig* ffb(CrntLoopConfig* a) => throw null;
	internal static HomeConfig* ffc(HomeConfig* a) => throw null;
	internal static ProfileConfig* ffd(ProfileConfig* a) => throw null;
	internal static PosLoopConfig* fex(PosLoopConfig* a) => throw null;
	internal static MtrInfo* fse(MtrInfo* a) => throw null;
	internal static TrackingWindows* fsn(TrackingWindows* a) => throw null;

	// Network close.
	internal static void fxu(CanOpen* a) => throw null;

	// Moves: fdo sets the mode of operation, fjv the target, fcz starts the move.
	internal static Error* fdo(Amp* a, AMP_MODE mode) => throw null;
	internal static Error* fjv(Amp* a, double pos) => throw null;
	internal static Error* fcz(Amp* a, bool relative) => throw null;

	// The amplifier's objects: write 32/16 bits, read 32/16/8 bits and a string.
	internal static Error* fml(Amp* a, short index, short sub, int value) => throw null;
	internal static Error* fml(Amp* a, short index, short sub, uint value) => throw null;
	internal static Error* fmm(Amp* a, short index, short sub, int* value) => throw null;
	internal static Error* fmm(Amp* a, short index, short sub, uint* value) => throw null;
	internal static Error* fmn(Amp* a, short index, short sub, short value) => throw null;
	internal static Error* fmn(Amp* a, short index, short sub, ushort value) => throw null;
	internal static Error* fmo(Amp* a, short index, short sub, short* value) => throw null;
	internal static Error* fmo(Amp* a, short index, short sub, ushort* value) => throw null;
	internal static Error* fmq(Amp* a, short index, short sub, byte* value) => throw null;
	internal static Error* fmr(Amp* a, short index, short sub, sbyte* value) => throw null;

	// SDO transfers.
	internal static Error* fgd(SDO* a, short index, short sub, uint data) => throw null;
	internal static Error* fge(SDO* a, short index, short sub, uint* data) => throw null;
	internal static Error* fgo(SDO* a, short index, short sub, ushort data) => throw null;
	internal static Error* fgp(SDO* a, short index, short sub, ushort* data) => throw null;
	internal static Error* fgq(SDO* a, short index, short sub, byte data) => throw null;
	internal static Error* fgr(SDO* a, short index, short sub, byte* data) => throw null;
	internal static Error* gdu(SDO* a, short index, short sub, int size, byte* data) => throw null;
	internal static Error* hhy(SDO* a, short index, short sub, int* size, byte* data) => throw null;

	// LSS service (CiA 305 command specifiers).
	internal static Error* hbz(LSS* a, byte cs) => throw null;
	internal static Error* hci(LSS* a, byte cs, uint value) => throw null;
	internal static Error* hcf(LSS* a, uint serial) => throw null;
	internal static Error* hca(LSS* a, long vendor, long product, long revision, long serialMask, byte* nodeID) => throw null;

	// I/O module attach.
	internal static Error* gwo(IOModule* a, Network* net, short nodeID, IOModuleSettings* settings) => throw null;
}
