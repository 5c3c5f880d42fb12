namespace CMLCOMLib
{
	/// <summary>Bit rates of the CAN network in bit/s (CiA 301).</summary>
	public enum CML_BIT_RATES
	{
		BITRATE_1000K = 1000000, BITRATE_800K = 800000, BITRATE_500K = 500000, BITRATE_250K = 250000,
		BITRATE_125K = 125000, BITRATE_50K = 50000, BITRATE_20K = 20000, BITRATE_10K = 10000
	}

	/// <summary>
	/// Modes of operation: CiA 402 modes in the low byte of group 0, manufacturer groups in the high
	/// byte (see Module1.ModeAllowsMotion). Casts to CML.AMP_MODE.
	/// </summary>
	public enum CML_AMP_MODE
	{
		AMP_MODE_NONE = 0, AMP_MODE_PROFILE_POS = 1, AMP_MODE_PROFILE_VEL = 3, AMP_MODE_PROFILE_TORQUE = 4,
		AMP_MODE_HOMING = 6
	}

	/// <summary>Halt option codes of CiA 402 (object 0x605D). Casts to CML.HALT_MODE.</summary>
	public enum CML_HALT_MODE { HALT_DECEL = 1, HALT_QUICKSTOP = 2, HALT_ABRUPT = 3 }

	/// <summary>
	/// Quick stop option codes of CiA 402 (object 0x605A): up to 4 the drive ends disabled, from 5 it
	/// stays in quick stop. Casts to CML.QUICK_STOP_MODE.
	/// </summary>
	public enum CML_QUICK_STOP_MODE
	{
		QSTOP_DISABLE = 0, QSTOP_DECEL = 1, QSTOP_QUICKSTOP = 2, QSTOP_ABRUPT = 3,
		QSTOP_DECEL_STAY = 5, QSTOP_QUICKSTOP_STAY = 6, QSTOP_ABRUPT_STAY = 7
	}

	/// <summary>Motion profile types of CiA 402 (object 0x6086). Casts to CML.PROFILE_TYPE.</summary>
	public enum CML_PROFILE_TYPE { PROFILE_TRAP = 0, PROFILE_SCURVE = 3 }

	/// <summary>The home method codes that Module1.ConvertHomeMethod knows.</summary>
	public enum CML_HOME_METHOD
	{
		HM_NegativeLimitOnIndex = 0, HM_NegativeLimitToIndex = 1, HM_PositiveLimitOnIndex = 2,
		HM_PositiveLimitToIndex = 3, HM_NoHardstop = 4, HM_NegativeLimit = 17, HM_PositiveLimit = 18,
		HM_HomeSwitch = 19, HM_CurrentPosition = 20, HM_NegativeHardstopOnIndex = 32, HM_LimitSwitch1 = 33,
		HM_LimitSwitch2 = 34, HM_NegativeHardstop = 35, HM_Hall = 36, HM_PositiveHardstopOnIndex = 48,
		HM_LimitSwitch1_NoIndex = 49, HM_LimitSwitch2_NoIndex = 50, HM_PositiveHardstop = 51, HM_Hall_NoIndex = 52,
		HM_ZeroPosition = 98, HM_ZeroPosition_IndexPulse = 99, HM_Recorded = 114, HM_IndexPulse = 115,
		HM_HomeSwitch_LimitIndexPulse = 259, HM_HomeSwitch_IndexPulse = 275, HM_HomeSwitch_Hall = 291,
		HM_NegativeLimit_IndexPulse = 307, HM_CurrentPosition_IndexPulse = 355, HM_PositiveLimit_IndexPulse = 371
	}

	/// <summary>
	/// Input pin functions; bits 12 and 13 are left for the axis (Module1.SetConfigAxis). Casts to
	/// CML.INPUT_PIN_CONFIG.
	/// </summary>
	public enum CML_INPUT_PIN_CONFIG { INCFG_NONE = 0, INCFG_RESET_R = 2, INCFG_POSLIM_H = 5, INCFG_NEGLIM_H = 7, INCFG_HOME_H = 13 }

	/// <summary>
	/// Output pin functions; bits 12 and 13 are left for the axis. Casts to CML.OUTPUT_PIN_CONFIG.
	/// </summary>
	public enum CML_OUTPUT_PIN_CONFIG { OUTCFG_MANUAL_H = 0x0100, OUTCFG_EVENT_STATUS_H = 0x0000, OUTCFG_EVENT_LATCH_H = 0x0002 }

	/// <summary>Trace trigger types. Casts to CML.AMP_TRACE_TRIGGER.</summary>
	public enum CML_AMP_TRACE_TRIGGER { TRACETRIG_NONE = 0, TRACETRIG_ABOVE = 1, TRACETRIG_BELOW = 2, TRACETRIG_RISE = 3, TRACETRIG_FALL = 4 }

	/// <summary>
	/// Trace variables; the axis goes in bit 12 and above (AmpObj.WriteTraceChannel). Casts to
	/// CML.AMP_TRACE_VAR.
	/// </summary>
	public enum CML_AMP_TRACE_VAR { TRACEVAR_NONE = 0, TRACEVAR_CRNT_ACT = 3, TRACEVAR_VEL_ACT = 6, TRACEVAR_POS_ACT = 9 }

	/// <summary>Bits of an amplifier's event word. Casts to CML.AMP_EVENT.</summary>
	public enum CML_AMP_EVENT
	{
		AMPEVENT_MOTION_DONE = 0x0001, AMPEVENT_NODEGUARD = 0x0004, AMPEVENT_FAULT = 0x0010,
		AMPEVENT_DISABLED = 0x0020, AMPEVENT_HALT = 0x0040, AMPEVENT_QUICKSTOP = 0x0080, AMPEVENT_REFERENCED = 0x0100
	}

	/// <summary>How an event waits on its mask: any bit set, all bits set, or none set.</summary>
	public enum CML_EVENT_CONDITION { EVENT_ANY = 0, EVENT_ALL = 1, EVENT_NONE = 2 }
}
