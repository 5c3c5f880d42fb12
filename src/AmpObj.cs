/*
 * Wraps one native amplifier object and its configuration object, which the constructor allocates
 * and Dispose deletes, and exposes amplifier operations as methods and properties. Most members
 * follow one pattern: call the matching CML.CML function on cmlAmp and, when it returns a non-null
 * error pointer, throw an Exception carrying that error's text through getString. The three
 * boolean properties return the native result directly, with no error check. The settings
 * properties exchange data through helper objects whose native struct the native call either fills
 * or reads. Dispose sets both native pointers to null, so any later member passes a null cmlAmp to
 * the native layer.
 */
using System;
using System.Runtime.InteropServices;

namespace CMLCOMLib
{
    public partial class AmpObj : IDisposable
    {
        private string fname;
        private object data;
        /// <summary>
        /// Native amplifier handle created in the constructor and read directly by other classes:
        /// LinkageObj.Initialize collects it into the linkage's pointer array, and LinkageObj's
        /// constructor sets it to null on its placeholder amplifiers.
        /// </summary>
        public unsafe CML.Amp* cmlAmp;
        /// <summary>
        /// Allocated together with cmlAmp in the constructor and deleted together with it in
        /// DeleteAmp.
        /// </summary>
        public unsafe CML.AmpConfig* cmlAmpConfig;

        /// <summary>
        /// err must be non-null, because getString dereferences it to read the text; unlike the
        /// other members, this method does not check err first.
        /// </summary>
        public unsafe void ShowErr(CML.Error* err)
        {
            throw new Exception(getString(err));
        }

        public void InitializeExt(canOpenObj cObj, short nodeID, ampSettingsObj ampSettings)
        {
            unsafe
            {
                CML.Error* err;

                // Binds the native amplifier to node nodeID on the network that cObj holds, using
                // the native struct of the settings object.
                err = CML.CML.AmpInitializeExt(cmlAmp, cObj.cmlCanOpen, nodeID, ampSettings.cmlSettings);
                if (err != null)
                {
                    // On failure the network object passed in is disposed before the throw, so a
                    // caller that catches the exception must not reuse cObj.
                    if (cObj != null)
                        cObj.Dispose();

                    throw new Exception(getString(err));
                }
            }
        }

        public void Enable()
        {
            unsafe
            {
                CML.Error* err;
                err = CML.CML.AmpEnable(cmlAmp, true);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void Disable()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpDisable(cmlAmp, true);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void GoHome()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpHome(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void QuickStop()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpQuick(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void HaltMove()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpHalt(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void Reset()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpReset(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void ClearFaults()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpClearFaults(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void MoveAbs(double position)
        {
            unsafe
            {
                CML.Error* err;

                // The third argument selects relative motion. With false, position is an absolute
                // target; MoveRel passes the same value with true. So MoveAbs(10) and MoveRel(10)
                // end at the same place only when the axis starts at 0.
                err = CML.CML.AmpMove(cmlAmp, position, false);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void MoveRel(double distance)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpMove(cmlAmp, distance, true);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void ReInit()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpReInit(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteInputConfig(short input, CML_INPUT_PIN_CONFIG config)
        {
            unsafe
            {
                CML.Error* err;

                // The pin number is narrowed to sbyte, so in an unchecked context 200 becomes -56.
                // The trailing 0 selects axis 0, which WriteInputConfigMultiAxis replaces with its
                // axis argument.
                err = CML.CML.AmpWriteInputConfig(cmlAmp, (sbyte)input, (CML.INPUT_PIN_CONFIG)config, 0);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteInputConfigMultiAxis(short input, CML_INPUT_PIN_CONFIG config, short axis)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpWriteInputConfig(cmlAmp, (sbyte)input, (CML.INPUT_PIN_CONFIG)config, (UInt16)axis);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteOutputConfig(short output, CML_OUTPUT_PIN_CONFIG config, int mask)
        {
            unsafe
            {
                CML.Error* err;

                // mask fills the first of the two configuration parameters, and the second
                // parameter is fixed at 0, as is the axis. The Ext variants supply both parameters
                // and the MultiAxis variants supply the axis.
                err = CML.CML.AmpWriteOutputConfig(cmlAmp, (sbyte)output, (CML.OUTPUT_PIN_CONFIG)config, (UInt32)mask, 0, 0);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteOutputConfigMultiAxis(short output, CML_OUTPUT_PIN_CONFIG config, int mask, short axis)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpWriteOutputConfig(cmlAmp, (sbyte)output, (CML.OUTPUT_PIN_CONFIG)config, (UInt32)mask, 0, (UInt16)axis);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteOutputConfigExt(short output, CML_OUTPUT_PIN_CONFIG config, int param1, int param2)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpWriteOutputConfig(cmlAmp, (sbyte)output, (CML.OUTPUT_PIN_CONFIG)config, (UInt32)param1, (UInt32)param2, 0);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteOutputConfigExtMultiAxis(short output, CML_OUTPUT_PIN_CONFIG config, int param1, int param2, short axis)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpWriteOutputConfig(cmlAmp, (sbyte)output, (CML.OUTPUT_PIN_CONFIG)config, (UInt32)param1, (UInt32)param2, (UInt16)axis);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WaitMoveDone(int timeout)
        {
            unsafe
            {
                CML.Error* err;

                // timeout is passed to the native wait unchanged, and any error the native call
                // returns is rethrown as an Exception.
                err = CML.CML.AmpWaitMoveDone(cmlAmp, timeout);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void ClearNodeGuardEvent()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpClearNodeGuardEvent(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void LoadDriveConfig(String name, canOpenObj canObj)
        {
            unsafe
            {
                CML.Error* err;
                // The name is copied into unmanaged ANSI memory because the native call takes a
                // byte-string pointer. The buffer is freed right after the call and before the
                // error check, so it is released on the failure path too.
                IntPtr namep = Marshal.StringToHGlobalAnsi(name);
                // Loading goes through the network object passed in, not one stored on this
                // instance.
                err = CML.CML.AmpLoadConfigs(cmlAmp, (sbyte*)namep.ToPointer(), canObj.cmlCanOpen);
                Marshal.FreeHGlobal(namep);
                if (err != null)
                {
                    throw new Exception(getString(err));
                }
            }
        }

        public void WriteInputDebounce(short input, short time)
        {
            unsafe
            {
                CML.Error* err;

                // Rejects values that would not fit the sbyte cast below, so 128 throws here
                // instead of wrapping to -128.
                if (input > 127)
                {
                    throw new Exception("One or more arugments are invalid");
                }

                err = CML.CML.AmpWriteInputDebounce(cmlAmp, (sbyte)input, time);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        /// <summary>
        /// Chooses the download width from the runtime type of the boxed data. SByte and Byte go as
        /// 8-bit, Int16 and UInt16 as 16-bit, Int32 and UInt32 as 32-bit, and String as a string
        /// download. The parameter hides the field of the same name. A null data throws
        /// NullReferenceException from GetType before any native call.
        /// </summary>
        public void SDO_Dnld(short index, short sub, object data)
        {
            unsafe
            {
                CML.Error* err;
                switch (System.Type.GetTypeCode(data.GetType()))
                {
                    case TypeCode.SByte:
                        // Each unbox names the exact boxed type the switch found, which is what
                        // lets it succeed. A boxed int literal therefore always takes the 32-bit
                        // branch: SDO_Dnld(i, s, 5) sends 32 bits, not 8.
                        err = CML.CML.AmpSDODnld8(cmlAmp, index, sub, (sbyte)data);
                        break;
                    case TypeCode.Byte:
                        err = CML.CML.AmpSDODnld8(cmlAmp, index, sub, (byte)data);
                        break;
                    case TypeCode.Int16:
                        err = CML.CML.AmpSDODnld16(cmlAmp, index, sub, (short)data);
                        break;
                    case TypeCode.UInt16:
                        err = CML.CML.AmpSDODnld16(cmlAmp, index, sub, (ushort)data);
                        break;
                    case TypeCode.Int32:
                        err = CML.CML.AmpSDODnld32(cmlAmp, index, sub, (int)data);
                        break;
                    case TypeCode.UInt32:
                        err = CML.CML.AmpSDODnld32(cmlAmp, index, sub, (uint)data);
                        break;
                    case TypeCode.String:
                        // The string is marshalled to unmanaged ANSI memory and freed as soon as
                        // the native call returns, before the shared error check.
                        IntPtr datap = Marshal.StringToHGlobalAnsi(data.ToString());
                        err = CML.CML.AmpSDODnldC(cmlAmp, index, sub, (sbyte*)datap.ToPointer());
                        Marshal.FreeHGlobal(datap);
                        break;
                    // Any other type, such as long, double or bool, is rejected before anything
                    // reaches the native layer.
                    default:
                        throw new Exception("One or more arguments are invalid");
                }
                if (err != null)
                    throw new Exception(getString(err));
            }

        }

        public void WriteTracePeriod(short tracePeriod)
        {
            unsafe
            {
                CML.Error* err;
                err = CML.CML.AmpWriteTracePeriod(cmlAmp, tracePeriod);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteTraceTrigger(CML_AMP_TRACE_TRIGGER type, short channel, int level, short delay)
        {
            unsafe
            {
                CML.Error* err;

                // channel is narrowed to byte, so only its low 8 bits are sent; level and delay
                // pass through unchanged.
                err = CML.CML.AmpWriteTraceTrigger(cmlAmp, (CML.AMP_TRACE_TRIGGER)type, (byte)channel, level, delay);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteTraceChannel(short channel, CML_AMP_TRACE_VAR traceVar, int axisNum)
        {
            unsafe
            {
                CML.Error* err;
                // Sets the axis number into bit 12 and above of the trace variable code by bitwise
                // OR, so axisNum 2 ORs 0x2000 into traceVar. The overload without axisNum sends
                // traceVar unchanged.
                traceVar |= (CML_AMP_TRACE_VAR)(axisNum << 12);
                err = CML.CML.AmpWriteTraceChan(cmlAmp, (byte)channel, (CML.AMP_TRACE_VAR)traceVar);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void WriteTraceChannel(short channel, CML_AMP_TRACE_VAR traceVar)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpWriteTraceChan(cmlAmp, (byte)channel, (CML.AMP_TRACE_VAR)traceVar);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void TraceStart()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpTraceStart(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public void TraceStop()
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpTraceStop(cmlAmp);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public bool IsSoftwareEnabled
        {
            get
            {
                unsafe
                {
                    // Returns the native result directly; this getter and the other two boolean
                    // queries never check for an error.
                    return CML.CML.AmpIsSoftwareEnabled(cmlAmp);
                }
            }
        }

        public bool IsReferenced
        {
            get
            {
                unsafe
                {
                    return CML.CML.AmpIsRefd(cmlAmp);
                }
            }
        }

        /// <summary>
        /// Write-only: the value goes to the amplifier and no getter reads it back. The same holds
        /// for the other set-only properties below.
        /// </summary>
        public ushort IoPullup
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpIoPullup(cmlAmp, value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public UInt32 IoPullup32
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    // The uint is reinterpreted as int for the native call. In an unchecked
                    // context the bit pattern is kept, so 0xFFFFFFFF arrives as -1.
                    err = CML.CML.AmpIoPullup32(cmlAmp, (int)value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public int Outputs
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    // In an unchecked context only the low 16 bits reach the amplifier, so 0x12345
                    // is sent as 0x2345.
                    err = CML.CML.AmpOutputs(cmlAmp, (UInt16)value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public double QuickStopDec
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpQuickStopDec(cmlAmp, value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public CML_HALT_MODE HaltMode
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    // The managed enum is converted to the native enum by numeric value, so the
                    // two enums must keep matching values. The same holds for the other enum casts
                    // in this class.
                    err = CML.CML.AmpHaltMode(cmlAmp, (CML.HALT_MODE)value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public CML_QUICK_STOP_MODE QuickStopMode
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpQuickStopMode(cmlAmp, (CML.QUICK_STOP_MODE)value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }

        }

        public double PositionActual
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetPositionActual(cmlAmp, value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }

        }

        public double PositionMotor
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetPositionMotor(cmlAmp, value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }

        }

        public double PositionLoadEncoder
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetPositionLoadEncoder(cmlAmp, value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public bool IsPWMEnabled
        {
            get
            {
                unsafe
                {
                    return CML.CML.AmpIsPWMEnabled(cmlAmp);
                }
            }
        }

        public CML_AMP_MODE AmpModeWrite
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpModeWrite(cmlAmp, (CML.AMP_MODE)value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }

        }

        public short TorqueTarget
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpTorqueTarget(cmlAmp, value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }

        }

        public Int32 TorqueSlope
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpTorqueSlope(cmlAmp, value);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }

        }

        public String AmplifierName
        {
            set
            {
                unsafe
                {
                    // Null is rejected with ArgumentNullException before any unmanaged memory is
                    // allocated.
                    if (value == null)
                        throw new ArgumentNullException(nameof(value));

                    // Copied to unmanaged ANSI memory and freed right after the native call,
                    // before the error check.
                    IntPtr name = Marshal.StringToHGlobalAnsi(value);
                    CML.Error* err = CML.CML.AmpSetName(cmlAmp, (sbyte*)name.ToPointer());
                    Marshal.FreeHGlobal(name);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public MotorInfoObj MotorInfo
        {
            get
            {
                unsafe
                {
                    CML.Error* err;

                    // Each read builds a new MotorInfoObj and lets the native call fill its
                    // struct. Edits to the returned object change nothing on the amplifier until
                    // the object is assigned back through the setter.
                    MotorInfoObj info = new MotorInfoObj();

                    err = CML.CML.AmpInfo(cmlAmp, info.cmlInfo);
                    if (err != null)
                        throw new Exception(getString(err));

                    return info;
                }
            }

            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetMotorInfo(cmlAmp, value.cmlInfo);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public AmpInfoObj AmpInfo
        {
            get
            {
                unsafe
                {
                    CML.Error* err;

                    // Read-only: each access fills a new object, and there is no setter.
                    AmpInfoObj info = new AmpInfoObj();

                    err = CML.CML.AmpInfoAmp(cmlAmp, info.cmlAmpInfo);
                    if (err != null)
                        throw new Exception(getString(err));

                    return info;
                }
            }
        }

        public PositionLoopSettingsObj PositionLoopSettings
        {
            get
            {
                unsafe
                {
                    CML.Error* err;

                    // Uses the same read-modify-write pattern as MotorInfo: change the returned
                    // object's fields, then assign the object back to apply them.
                    PositionLoopSettingsObj PositionLoopInfo = new PositionLoopSettingsObj();

                    err = CML.CML.AmpPosSettings(cmlAmp, PositionLoopInfo.cmlPos);
                    if (err != null)
                        throw new Exception(getString(err));

                    return PositionLoopInfo;
                }
            }

            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetPosSettings(cmlAmp, value.cmlPos);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public CurrentLoopSettingsObj CurrentLoopSettings
        {
            get
            {
                unsafe
                {
                    CML.Error* err;

                    // Returns a new object on each read, so two reads give two independent copies
                    // of the current-loop settings.
                    CurrentLoopSettingsObj CurrentLoopInfo = new CurrentLoopSettingsObj();

                    err = CML.CML.AmpCrntSettings(cmlAmp, CurrentLoopInfo.cmlCrnt);
                    if (err != null)
                        throw new Exception(getString(err));

                    return CurrentLoopInfo;
                }
            }

            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetCrntSettings(cmlAmp, value.cmlCrnt);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public VelocityLoopSettingsObj VelocityLoopSettings
        {
            get
            {
                unsafe
                {
                    CML.Error* err;

                    // The velocity-loop settings follow the same new-object-per-read pattern as
                    // the other loop settings.
                    VelocityLoopSettingsObj VelocityLoopInfo = new VelocityLoopSettingsObj();

                    err = CML.CML.AmpVelSettings(cmlAmp, VelocityLoopInfo.cmlVel);
                    if (err != null)
                        throw new Exception(getString(err));

                    return VelocityLoopInfo;
                }
            }

            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetVelSettings(cmlAmp, value.cmlVel);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
        }

        public HomeSettingsObj HomeSettings
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetHomeSettings(cmlAmp, value.cmlHome);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
            get
            {
                unsafe
                {
                    CML.Error* err;

                    // Homing settings are read into a new object on each access, like the loop
                    // settings.
                    HomeSettingsObj HomeInfo = new HomeSettingsObj();

                    err = CML.CML.AmpHomeSettings(cmlAmp, HomeInfo.cmlHome);
                    if (err != null)
                        throw new Exception(getString(err));

                    return HomeInfo;
                }
            }
        }

        public ProfileSettingsObj ProfileSettings
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    err = CML.CML.AmpSetProfileSettings(cmlAmp, value.cmlProfile);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
            get
            {
                unsafe
                {
                    CML.Error* err;

                    ProfileSettingsObj ProfileInfo = new ProfileSettingsObj();

                    err = CML.CML.AmpProfileSettings(cmlAmp, ProfileInfo.cmlProfile);
                    if (err != null)
                        throw new Exception(getString(err));

                    return ProfileInfo;
                }
            }
        }

        public TrackingWindowsObj TrackingWindows
        {
            set
            {
                unsafe
                {
                    CML.Error* err;

                    // A null value throws NullReferenceException when its native pointer is read,
                    // before anything is sent to the amplifier.
                    err = CML.CML.AmpSetTrackingWindow(cmlAmp, value.cmlTrackingWindows);
                    if (err != null)
                        throw new Exception(getString(err));
                }
            }
            get
            {
                unsafe
                {
                    CML.Error* err;

                    TrackingWindowsObj TrackingWindows = new TrackingWindowsObj();

                    err = CML.CML.AmpTrackingWindow(cmlAmp, TrackingWindows.cmlTrackingWindows);
                    if (err != null)
                        throw new Exception(getString(err));

                    return TrackingWindows;
                }
            }
        }

        /// <summary>
        /// Native cleanup runs only when disposing is true; a call with false does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.DeleteAmp();
                return;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private unsafe string getString(CML.Error* err)
        {
            // Copies the native error's text into a new managed string; err must not be null,
            // because its text field is dereferenced.
            return new string(err->text);
        }

        private void DeleteAmp()
        {
            unsafe
            {
                // Both native objects are deleted and then both pointers are set to null. After
                // this, a second Dispose passes null to the native delete.
                CML.CML.delete(cmlAmp);
                CML.CML.delete(cmlAmpConfig);
                cmlAmp = null;
                cmlAmpConfig = null;
            }
        }

        /// <summary>
        /// Makes an event that waits on this amplifier's event word for the condition over the given
        /// bits. The event frees its waiter when it is disposed.
        /// </summary>
        public eventObj CreateEvent(CML_EVENT_CONDITION condition, CML_AMP_EVENT ampEvent)
        {
            unsafe
            {
                eventObj evt = new eventObj();
                // The event value is converted to UInt32 and used as the bit mask, and the waiter
                // is created from this amplifier's native handle.
                evt.Init(condition, (UInt32)ampEvent, (EventWaiter*)AmpEventWaiter.Create(cmlAmp));
                return evt;
            }
        }

        /// <summary>
        /// Sets the amplifier's receive PDO pdoNum to the mapping of rpdo and joins rpdo to the
        /// amplifier's network, so that rpdo.SendData reaches it.
        /// </summary>
        public void PDOSet(short pdoNum, RPDOObj rpdo)
        {
            unsafe
            {
                CML.Error* err;

                err = CML.CML.AmpPdoSet(cmlAmp, (UInt16)pdoNum, rpdo.cmlRPDO);
                if (err != null)
                    throw new Exception(getString(err));
                // The network reference is taken from the amplifier only after a successful
                // mapping; on error the throw skips this step and rpdo is left unattached.
                rpdo.SetNetRef(CML.CML.AmpNetRef(cmlAmp));
            }
        }

        /// <summary>
        /// Sets the amplifier's transmit PDO pdoNum to the mapping of tpdo and joins tpdo to the
        /// amplifier's network, so that tpdo.data follows what the amplifier sends.
        /// </summary>
        public void PDOSet(short pdoNum, TPDOObj tpdo)
        {
            unsafe
            {
                CML.Error* err;

                // Passes the address of the transmit PDO embedded in the redirect object, so the
                // amplifier maps that native object. Unlike the receive overload, this overload
                // sets no network reference.
                err = CML.CML.AmpPdoSet(cmlAmp, (UInt16)pdoNum, &tpdo.tpdoRedirect->tpdo);
                if (err != null)
                    throw new Exception(getString(err));
            }
        }

        public AmpObj()
        {
            unsafe
            {
                this.fname = null;
                this.data = null;
                // Allocates the native amplifier and configuration objects. They remain unbound to
                // any network until InitializeExt, and Dispose deletes them.
                this.cmlAmp = CML.CML.Amp();
                this.cmlAmpConfig = CML.CML.AmpConfig();
                return;
            }
        }



    }
}
