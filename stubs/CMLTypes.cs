// Stand-in for the motion library's types (namespace CML). Structs the project reads through a
// pointer have the layout it reads; the others are opaque handles or names only dead code uses.
using System;
using System.Runtime.InteropServices;

namespace CML
{
	/// <summary>An error: its 16-bit id first, then its text. The stand-in's errors are static.</summary>
	public unsafe struct Error
	{
		public ushort id;
		public sbyte* text;
	}

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	public struct AmpSettings { public int synchPeriod; }

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	public struct CrntLoopConfig { public short kp; }

	[StructLayout(LayoutKind.Sequential, Size = 20)]
	public struct PosLoopConfig { public short kp; }

	[StructLayout(LayoutKind.Sequential, Size = 48)]
	public struct VelLoopConfig { public short kp; }

	[StructLayout(LayoutKind.Sequential, Size = 48)]
	public struct HomeConfig { public int method; public double offset; }

	[StructLayout(LayoutKind.Sequential, Size = 56)]
	public struct ProfileConfig { public int type; public double vel; public double acc; public double dec; public double jrk; }

	[StructLayout(LayoutKind.Sequential, Size = 48)]
	public struct TrackingWindows { public double pErrWin; }

	[StructLayout(LayoutKind.Sequential, Size = 232)]
	public struct MtrInfo { public ushort type; }

	public unsafe struct AmpInfo { public fixed sbyte model[40]; }

	public struct LinkSettings { public float moveAckTimeout; }
}

namespace CML
{
	// Handles: each holds the GCHandle of the simulated object behind it (see Sim.cs).
	public struct Amp { internal IntPtr obj; }
	public struct CanInterface { internal IntPtr obj; }
	public struct Network { internal IntPtr obj; }
	public struct CanOpen { internal IntPtr obj; }
	public struct SDO { internal IntPtr obj; }
	public struct Node { internal IntPtr obj; }
	public struct IOModule { internal IntPtr obj; }
	public struct LSS { internal IntPtr obj; }
	public struct Linkage { internal IntPtr obj; public struct StateEvent { } }
	public struct AmpConfig { }

	/// <summary>A PDO-mapped variable: the object it maps, its width in bits and its value.</summary>
	public struct Pmap { public ushort index; public byte sub; public byte bits; public int value; }
	public struct Pmap8 { public Pmap map; }
	public struct Pmap16 { public Pmap map; }
	public struct Pmap24 { public Pmap map; }
	public struct Pmap32 { public Pmap map; }

	/// <summary>A PDO: its COB-ID, transmission type and up to eight mapped variables (Pmap*).</summary>
	public unsafe struct PDO { public uint id; public byte type; public byte count; public fixed long map[8]; }

	/// <summary>
	/// A transmit PDO of a device, as the host receives it. received is a delegate*<TPDO*, void> run
	/// after each frame (kept as void*: Mono cannot load a struct with a function pointer field).
	/// </summary>
	public unsafe struct TPDO { public PDO pdo; public void* received; }

	/// <summary>A receive PDO of a device, which the host sends.</summary>
	public struct RPDO { public PDO pdo; }

	// Names that only Module1's dead code uses.
	public struct APRD { } public struct APWR { } public struct BWR { } public struct ArcSeg { }
	public struct CanFrame { } public struct CanOpenNodeInfo { } public struct DAConfig { }
	public struct DelaySeg { } public struct EcatDgram { } public struct ElrivoCAN { } public struct ElrivoIO { }
	public struct ElrivoMotionLibrary { } public struct EncoderErrorConfig { }
	public struct EtherCAT { public struct EcatCycleThread { } public struct EcatReadThread { } }
	public struct EtherCatHardware { } public struct EtherCatNodeInfo { } public struct EtherCatSettings { }
	public struct Event { } public struct EventAll { } public struct EventAny { } public struct EventAnyClear { }
	public struct EventNone { } public struct Firmware { } public struct GainScheduling { }
	public struct IOModuleSettings { } public struct LinkTrajectory { } public struct Mutex { }
	public struct MutexLocker { } public struct NetworkOptions { } public struct PDO_List { }
	public struct PathElement { } public struct PointN { } public struct ProfileConfigScurve { }
	public struct ProfileConfigTrap { } public struct ProfileConfigVel { } public struct RPDO_List { }
	public struct Receiver { } public struct ServoLoopConfig { } public struct TPDO_List { }
	public struct Thread { } public struct Trajectory { } public struct bm { } public struct cw { }

	public enum NetworkType { CML_NETWORK_CANOPEN, CML_NETWORK_ETHERCAT }

	public enum NodeState { CML_NODE_INVALID_STATE, CML_NODE_STOPPED, CML_NODE_PREOPERATIONAL, CML_NODE_OPERATIONAL, CML_NODE_BOOTSTRAP }

	public enum AMP_FAULT { }
	public enum AMP_PHASE_MODE { }
	public enum AMP_PWM_MODE { }
	public enum EVENT_STATUS { }
	public enum POS_CAPTURE_CFG { }

	public enum AMP_FEATURE
	{
		AMP_FEATURE_CURRENT, AMP_FEATURE_COMPLIANCE_VOLTAGE, AMP_FEATURE_BRAKE_COMMAND, AMP_FEATURE_MOTOR_TABLE,
		AMP_FEATURE_IO_POINTS, AMP_FEATURE_MOTOR_TABLE_TYPE, AMP_FEATURE_MOTOR_TABLE_SINCOS, AMP_FEATURE_POSITION_CAPTURE,
		AMP_FEATURE_VCL_MODE, AMP_FEATURE_PHASE_ANGLE, AMP_FEATURE_POWER_STAGE_CONTROL, AMP_FEATURE_ADC_INPUTS,
		AMP_FEATURE_AUX_FEEDBACK_TYPE, AMP_FEATURE_MOTOR_STATUS, AMP_FEATURE_MOTOR_STATUS_WORD,
		AMP_FEATURE_COMMUTATION_INITIALIZE_TIME, AMP_FEATURE_CAPTURE_FLAGS, AMP_FEATURE_MANUAL_INITIALIZE,
		AMP_FEATURE_ANALOG_COMMAND_2, AMP_FEATURE_GAIN_SCHEDULING, AMP_FEATURE_ANALOG_CONFIG, AMP_FEATURE_IP_TUNE,
		AMP_FEATURE_VOLT_IN_TO_VELOCITY, AMP_FEATURE_EXPONENTIAL_CURRENT, AMP_FEATURE_EXTERNAL_ENCODER_SOURCE,
		AMP_FEATURE_EXT_OBJ, AMP_FEATURE_BLDC, AMP_FEATURE_ENCODER_ERROR, AMP_FEATURE_COMMUTATION_FILTER_PERIOD,
		AMP_FEATURE_PWM_MODE, AMP_FEATURE_DAC_OUTPUTS, AMP_FEATURE_ADC_RAW_INPUTS, AMP_FEATURE_EXTERNAL_ENCODER,
		AMP_FEATURE_SERVO_LOOP_CONFIG, AMP_FEATURE_SPEED_FF_TORQUE_FF, AMP_FEATURE_EXTERNAL_ENCODER_PERIOD,
		AMP_FEATURE_EXTERNAL_ENCODER_HALL_PARAMS, AMP_FEATURE_PROFILE_MODE_DEFAULTS, AMP_FEATURE_MSDC_COMMANDED_CURRENT,
		AMP_FEATURE_EXTERNAL_ENCODER_FORCE_ALIGN, AMP_FEATURE_CAN_NETWORK_PARAM, AMP_FEATURE_STO,
		AMP_FEATURE_GAIN_OPTIMIZATION, AMP_FEATURE_EXTERNAL_ENCODER_264_SUPPORT, AMP_FEATURE_BISS_ENCODERS,
		AMP_FEATURE_DC_PWM, AMP_FEATURE_AUX_TEMP, AMP_FEATURE_HI_RES_ADDITIONAL_TIME_SLOT_MS, AMP_FEATURE_ANALOG_OVERLAY,
		AMP_FEATURE_MOT_CONTROL_OPTIONS, AMP_FEATURE_LOOP_BANDWIDTH, AMP_FEATURE_MULTI_TURN_UNWRAP,
		AMP_FEATURE_ENCODER_POSITION_FAULTS, AMP_FEATURE_ASYNC_PROFILE_OVERRIDE, AMP_FEATURE_PRE_STAGE_HOMING,
		AMP_FEATURE_HOME_DISTANCE
	}

	/// <summary>The home method codes that Module1.ConvertHomeMethod maps; HM_None marks an unknown code.</summary>
	public enum ELRIVO_HOME_METHOD
	{
		HM_None = -1,
		HM_NegativeLimitOnIndex = 0, HM_NegativeLimitToIndex = 1, HM_PositiveLimitOnIndex = 2,
		HM_PositiveLimitToIndex = 3, HM_NoHardstop = 4, HM_NegativeLimit = 17, HM_PositiveLimit = 18,
		HM_HomeSwitch = 19, HM_CurrentPosition = 20, HM_NegativeHardstopOnIndex = 32, HM_LimitSwitch1 = 33,
		HM_LimitSwitch2 = 34, HM_NegativeHardstop = 35, HM_Hall = 36, HM_PositiveHardstopOnIndex = 48,
		HM_LimitSwitch1_NoIndex = 49, HM_LimitSwitch2_NoIndex = 50, HM_PositiveHardstop = 51, HM_Hall_NoIndex = 52,
		HM_ZeroPosition = 98, HM_ZeroPosition_IndexPulse = 99, HM_Recorded = 114, HM_IndexPulse = 115,
		HM_HomeSwitch_LimitIndexPulse = 259, HM_HomeSwitch_IndexPulse = 275, HM_HomeSwitch_Hall = 291,
		HM_NegativeLimit_IndexPulse = 307, HM_CurrentPosition_IndexPulse = 355, HM_PositiveLimit_IndexPulse = 371
	}
}

namespace CML
{
	// Twins of CMLCOMLib's public enums: the same members with the same values.
	public enum AMP_MODE { AMP_MODE_NONE = 0, AMP_MODE_PROFILE_POS = 1, AMP_MODE_PROFILE_VEL = 3, AMP_MODE_PROFILE_TORQUE = 4, AMP_MODE_HOMING = 6 }
	public enum HALT_MODE { HALT_DECEL = 1, HALT_QUICKSTOP = 2, HALT_ABRUPT = 3 }
	public enum QUICK_STOP_MODE { QSTOP_DISABLE = 0, QSTOP_DECEL = 1, QSTOP_QUICKSTOP = 2, QSTOP_ABRUPT = 3, QSTOP_DECEL_STAY = 5, QSTOP_QUICKSTOP_STAY = 6, QSTOP_ABRUPT_STAY = 7 }
	public enum PROFILE_TYPE { PROFILE_TRAP = 0, PROFILE_SCURVE = 3 }
	public enum INPUT_PIN_CONFIG { INCFG_NONE = 0, INCFG_RESET_R = 2, INCFG_POSLIM_H = 5, INCFG_NEGLIM_H = 7, INCFG_HOME_H = 13 }
	public enum OUTPUT_PIN_CONFIG { OUTCFG_MANUAL_H = 0x0100, OUTCFG_EVENT_STATUS_H = 0x0000, OUTCFG_EVENT_LATCH_H = 0x0002 }
	public enum AMP_TRACE_TRIGGER { TRACETRIG_NONE = 0, TRACETRIG_ABOVE = 1, TRACETRIG_BELOW = 2, TRACETRIG_RISE = 3, TRACETRIG_FALL = 4 }
	public enum AMP_TRACE_VAR { TRACEVAR_NONE = 0, TRACEVAR_CRNT_ACT = 3, TRACEVAR_VEL_ACT = 6, TRACEVAR_POS_ACT = 9 }
	public enum AMP_EVENT { AMPEVENT_MOTION_DONE = 0x0001, AMPEVENT_NODEGUARD = 0x0004, AMPEVENT_FAULT = 0x0010, AMPEVENT_DISABLED = 0x0020, AMPEVENT_HALT = 0x0040, AMPEVENT_QUICKSTOP = 0x0080, AMPEVENT_REFERENCED = 0x0100 }
	public enum EVENT_CONDITION { EVENT_ANY = 0, EVENT_ALL = 1, EVENT_NONE = 2 }
}
