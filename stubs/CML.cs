// Stand-in for the motion library's flat functions (CML.CML): each works on the simulated bus of
// Sim.cs. A function returning Error* returns null on success or one of the static errors.
using System;

namespace CML
{
	public enum CAN_CARD { ELRIVO, KVASER, IXXAT_V3, IXXAT }

	public static unsafe partial class CML
	{
		public static void delete(void* p) => throw null;

		// Network
		public static CanInterface* CanCardOpen(CAN_CARD kind, sbyte* port, int bitRate) => throw null;
		public static CanOpen* CanOpen(CanInterface* card) => throw null;
		public static Network* NetworkFromRef(uint netRef) => throw null;

		// Amplifier
		public static Amp* Amp() => throw null;
		public static AmpConfig* AmpConfig() => throw null;
		public static Error* AmpInitializeExt(Amp* a, CanOpen* net, short nodeID, AmpSettings* settings) => throw null;
		public static uint AmpNetRef(Amp* a) => throw null;
		public static Error* AmpEnable(Amp* a, bool wait) => throw null;
		public static Error* AmpDisable(Amp* a, bool wait) => throw null;
		public static Error* AmpHome(Amp* a) => throw null;
		public static Error* AmpQuick(Amp* a) => throw null;
		public static Error* AmpHalt(Amp* a) => throw null;
		public static Error* AmpReset(Amp* a) => throw null;
		public static Error* AmpClearFaults(Amp* a) => throw null;
		public static Error* AmpMove(Amp* a, double pos, bool relative) => throw null;
		public static Error* AmpReInit(Amp* a) => throw null;
		public static Error* AmpWriteInputConfig(Amp* a, sbyte pin, INPUT_PIN_CONFIG cfg, ushort axis) => throw null;
		public static Error* AmpWriteOutputConfig(Amp* a, sbyte pin, OUTPUT_PIN_CONFIG cfg, uint param1, uint param2, ushort axis) => throw null;
		public static Error* AmpWaitMoveDone(Amp* a, int timeout) => throw null;
		public static Error* AmpClearNodeGuardEvent(Amp* a) => throw null;
		public static Error* AmpLoadConfigs(Amp* a, sbyte* name, CanOpen* net) => throw null;
		public static Error* AmpWriteInputDebounce(Amp* a, sbyte pin, short time) => throw null;
		public static Error* AmpSDODnld8(Amp* a, short index, short sub, sbyte data) => throw null;
		public static Error* AmpSDODnld8(Amp* a, short index, short sub, byte data) => throw null;
		public static Error* AmpSDODnld16(Amp* a, short index, short sub, short data) => throw null;
		public static Error* AmpSDODnld16(Amp* a, short index, short sub, ushort data) => throw null;
		public static Error* AmpSDODnld32(Amp* a, short index, short sub, int data) => throw null;
		public static Error* AmpSDODnld32(Amp* a, short index, short sub, uint data) => throw null;
		public static Error* AmpSDODnldC(Amp* a, short index, short sub, sbyte* data) => throw null;
		public static Error* AmpWriteTracePeriod(Amp* a, short period) => throw null;
		public static Error* AmpWriteTraceTrigger(Amp* a, AMP_TRACE_TRIGGER type, byte channel, int level, short delay) => throw null;
		public static Error* AmpWriteTraceChan(Amp* a, byte channel, AMP_TRACE_VAR var) => throw null;
		public static Error* AmpTraceStart(Amp* a) => throw null;
		public static Error* AmpTraceStop(Amp* a) => throw null;
		public static bool AmpIsSoftwareEnabled(Amp* a) => throw null;
		public static bool AmpIsRefd(Amp* a) => throw null;
		public static bool AmpIsPWMEnabled(Amp* a) => throw null;
		public static Error* AmpIoPullup(Amp* a, ushort value) => throw null;
		public static Error* AmpIoPullup32(Amp* a, int value) => throw null;
		public static Error* AmpOutputs(Amp* a, ushort value) => throw null;
		public static Error* AmpQuickStopDec(Amp* a, double value) => throw null;
		public static Error* AmpHaltMode(Amp* a, HALT_MODE mode) => throw null;
		public static Error* AmpQuickStopMode(Amp* a, QUICK_STOP_MODE mode) => throw null;
		public static Error* AmpSetPositionActual(Amp* a, double value) => throw null;
		public static Error* AmpSetPositionMotor(Amp* a, double value) => throw null;
		public static Error* AmpSetPositionLoadEncoder(Amp* a, double value) => throw null;
		public static Error* AmpModeWrite(Amp* a, AMP_MODE mode) => throw null;
		public static Error* AmpTorqueTarget(Amp* a, short value) => throw null;
		public static Error* AmpTorqueSlope(Amp* a, int value) => throw null;
		public static Error* AmpSetName(Amp* a, sbyte* name) => throw null;
		public static Error* AmpInfo(Amp* a, MtrInfo* info) => throw null;
		public static Error* AmpSetMotorInfo(Amp* a, MtrInfo* info) => throw null;
		public static Error* AmpInfoAmp(Amp* a, AmpInfo* info) => throw null;
		public static Error* AmpPosSettings(Amp* a, PosLoopConfig* cfg) => throw null;
		public static Error* AmpSetPosSettings(Amp* a, PosLoopConfig* cfg) => throw null;
		public static Error* AmpCrntSettings(Amp* a, CrntLoopConfig* cfg) => throw null;
		public static Error* AmpSetCrntSettings(Amp* a, CrntLoopConfig* cfg) => throw null;
		public static Error* AmpVelSettings(Amp* a, VelLoopConfig* cfg) => throw null;
		public static Error* AmpSetVelSettings(Amp* a, VelLoopConfig* cfg) => throw null;
		public static Error* AmpHomeSettings(Amp* a, HomeConfig* cfg) => throw null;
		public static Error* AmpSetHomeSettings(Amp* a, HomeConfig* cfg) => throw null;
		public static Error* AmpProfileSettings(Amp* a, ProfileConfig* cfg) => throw null;
		public static Error* AmpSetProfileSettings(Amp* a, ProfileConfig* cfg) => throw null;
		public static Error* AmpTrackingWindow(Amp* a, TrackingWindows* cfg) => throw null;
		public static Error* AmpSetTrackingWindow(Amp* a, TrackingWindows* cfg) => throw null;
		public static Error* AmpWaitEvent(Amp* a, EVENT_CONDITION cond, uint mask, int timeout, uint* match) => throw null;
		public static Error* AmpPdoSet(Amp* a, ushort pdoNum, RPDO* pdo) => throw null;
		public static Error* AmpPdoSet(Amp* a, ushort pdoNum, TPDO* pdo) => throw null;

		// PDOs
		public static Pmap8* Pmap8(ushort index, byte sub) => throw null;
		public static Pmap16* Pmap16(ushort index, byte sub) => throw null;
		public static Pmap24* Pmap24(ushort index, byte sub) => throw null;
		public static Pmap32* Pmap32(ushort index, byte sub) => throw null;
		public static void PmapSet(Pmap* m, int value) => throw null;
		public static int PmapGet(Pmap* m) => throw null;
		public static RPDO* RPDO() => throw null;
		public static void PdoSetId(PDO* p, uint canID) => throw null;
		public static Error* PdoAddVar(PDO* p, Pmap* m) => throw null;
		public static void PdoSetType(PDO* p, byte type) => throw null;
		public static void TpdoRelease(TPDO* p) => throw null;
		public static Error* RpdoTransmit(RPDO* p, Network* net) => throw null;

		// I/O module
		public static IOModule* IO() => throw null;
		public static Error* IO8Dout8Write(IOModule* io, byte group, byte value, bool viaSDO) => throw null;

		// LSS
		public static LSS* LSS(CanOpen* net) => throw null;
		public static Error* LSSFindAmps(LSS* lss, int max, uint* serial, int* count) => throw null;
		public static Error* LSSSwitchModeGlobal(LSS* lss, bool config) => throw null;
		public static Error* LSSStoreConfig(LSS* lss) => throw null;
		public static Error* LSSGetAmpNodeId(LSS* lss, uint serial, byte* nodeID) => throw null;
		public static Error* LSSSetAmpNodeId(LSS* lss, uint serial, byte nodeID) => throw null;
		public static Error* LSSSetNodeId(LSS* lss, byte nodeID) => throw null;
		public static Error* LSSSelectAmp(LSS* lss, uint serial) => throw null;
		public static Error* LSSSetBitRate(LSS* lss, uint rate) => throw null;
		public static Error* LSSActivateBitRate(LSS* lss, ushort delay) => throw null;

		// Linkage
		public static Linkage* Linkage() => throw null;
		public static CMLCOMLib.ampLinkTrajectory* LinkageTrajectory() => throw null;
		public static LinkSettings* LinkageSettings() => throw null;
		public static Error* LinkageInit(Linkage* link, int count, Amp** amps) => throw null;
		public static Error* LinkageInitializeExt(Linkage* link, LinkSettings* settings) => throw null;
		public static Error* LinkageSetMoveLimits(Linkage* link, double vel, double acc, double dec, double jrk) => throw null;
		public static Error* LinkageWaitMoveDone(Linkage* link, int timeout) => throw null;
		public static Error* LinkageHalt(Linkage* link) => throw null;
	}
}
