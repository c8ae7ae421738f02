/*
 * Drives one or two stepper axes of a serial motion drive by building text command lines and
 * passing them through the inherited connection, overriding the operations its base motion-axis
 * class declares. Every exchange goes through COMWriteLine or COMWriteLineReadResult, which wait
 * on the shared openGate handle, send the line behind a header and timeout, split the
 * comma-separated reply and signal the gate again on every path past the wait. ProvisionHardware
 * names and saves a drive; InitializeHardware then pushes switch, debounce, current, microstep and
 * encoder settings to each axis; SendCommand hands moves to per-axis helpers that first send a
 * motion preamble. An XY table uses both axis addresses, any other motion type only the X address,
 * and xInvert and yInvert flip step signs, slew signs, limit bits and limit messages throughout.
 * Status and error queries parse numeric replies, and GetErrorCodes clears drive errors after
 * reading them and turns them into text through GetExtendedErrorInfo.
 */
using System;
using System.Text;
using System.Threading;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Reads its configuration (axis addresses, currents, homing, limit and inversion settings)
    /// from inherited members; outside the constructor, the only inherited state its methods change
    /// is the XInitInvalid and YInitInvalid flags and the openGate handle.
    /// </summary>
    public sealed class IMSmDrive : LECBaseMotionAxis
    {
        //Device header string
        public static string DeviceModelName = "IMS MDrivePlus";

        /// <summary>
        /// One string holding several semicolon-separated identifiers, handed back unchanged by
        /// GetProductID.
        /// </summary>
        public readonly string ProductID = "MDI;MLI;MFI";

        /// <summary>
        /// Starts every outgoing line, followed by the per-call timeout and a comma, so with a
        /// timeout of 2000 the connection receives "18,2000," followed by the command text.
        /// </summary>
        private readonly string writeLineHeader = "18,";
        /// <summary>
        /// Escape character; ResetHardware sends it, wrapped in LF and prefixed with an axis
        /// address, to reset that axis.
        /// </summary>
        private readonly string ESC = ((char)0x1B).ToString();
        /// <summary>
        /// Carriage return; it ends the unaddressed lines ProvisionHardware sends before the device
        /// name is set, while every other command is wrapped in LF on both sides instead.
        /// </summary>
        private readonly string CR = ((char)0x0D).ToString();
        private readonly string LF = ((char)0x0A).ToString();
        /// <summary>
        /// Ctrl-C character, sent alone at the start of provisioning and again before the CR whose
        /// result decides whether provisioning goes on.
        /// </summary>
        private readonly string CTRLC = ((char)0x03).ToString();

        //readTimeout is in milliseconds
        private readonly int readTimeout = 2000;

        //Used for axis input
        private enum Axis
        {
            /// <summary>
            /// Used only by MoveHome, to pick whether xInvert or yInvert governs the homing
            /// direction.
            /// </summary>
            X,
            Y
        };

        //Real Time queries
        [Flags]
        private enum SwitchMap
        {
            /// <summary>
            /// Bit values for the integer parsed from the " PR IL" reply in GetStatus; for an
            /// inverted axis the two limit bits are exchanged there while the Home bit is left as
            /// read.
            /// </summary>
            Home = 0x0001,
            LimitPlus = 0x0002,
            LimitMinus = 0x0004
        }

        /// <summary>
        /// Both axis addresses start empty, and every command line embeds XAxisAddressName or
        /// YAxisAddressName, so with empty names the lines go out with no address between LF and
        /// the command.
        /// </summary>
        public IMSmDrive()
        {
            XAxisAddressName = "";
            YAxisAddressName = "";
            // These bounds are only stored on the base class here; nothing in this class compares
            // the values it sends with them.
            MaxDebounceTime = 255;
            MaxTimeout = 1000;
            MaxMicrostepResolution = 256;
            MinMicrostepResolution = 1;

            MaxMoveDelay = 64500;		// Max motor settling delay in ms

            MaxDeadband = 65000;
            MinDeadband = 0;

            MaxStallFactor = 65000;
            MinStallFactor = 0;

            // The three per-kind maxima are stored as -1 while MaxTotalAxes caps the total at 32.
            MaxLinearAxes = -1;
            MaxRotaryAxes = -1;
            MaxXYTableAxes = -1;
            MaxTotalAxes = 32;

            EncoderCapable = true;
            ControllerType = DeviceModelName; // the name its saved axis block is read back by
        }

        /* Read only properties */

        // Steps/Revolution
        public override int StepsPerRev
        {
            // Returns 8 when EncoderEnable is set and 200 otherwise; the choice is made on every
            // read, so the result changes as soon as EncoderEnable changes.
            get
            {
                if (EncoderEnable)
                {
                    return 8;
                }
                else
                {
                    return 200;
                }
            }
        }

        // Maximum position (in controller steps) for the X axis
        public override int MaxControllerXPosition
        {
            // With the encoder on, X positions are bounded by a symmetric range of plus or minus
            // 85899345 steps; with it off, the full int range is allowed.
            get
            {
                if (EncoderEnable)
                {
                    return 85899345;
                }
                else
                {
                    return int.MaxValue;
                }
            }
        }

        // Minimum position (in controller steps) for the X axis
        public override int MinControllerXPosition
        {
            // Mirror of MaxControllerXPosition: -85899345 with the encoder on, int.MinValue with
            // it off.
            get
            {
                if (EncoderEnable)
                {
                    return -85899345;
                }
                else
                {
                    return int.MinValue;
                }
            }
        }

        // Maximum position (in controller steps) for the Y axis
        public override int MaxControllerYPosition
        {
            // Same bounds as X, chosen on each read from EncoderEnable.
            get
            {
                if (EncoderEnable)
                {
                    return 85899345;
                }
                else
                {
                    return int.MaxValue;
                }
            }
        }

        // Minimum position (in controller steps) for the Y axis
        public override int MinControllerYPosition
        {
            // Same lower bound as X, chosen on each read from EncoderEnable.
            get
            {
                if (EncoderEnable)
                {
                    return -85899345;
                }
                else
                {
                    return int.MinValue;
                }
            }
        }

        // Maximum valid initial velocity
        public override int MaxInitialVelocity
        {
            // The encoder-on limit, 200000, is far lower than the encoder-off limit of 5000000;
            // both are fixed constants.
            get
            {
                if (EncoderEnable)
                {
                    return 200000;
                }
                else
                {
                    return 5000000;
                }
            }
        }

        // Maximum valid slew velocity
        public override int MaxSlewVelocity
        {
            // Uses the same pair of values as MaxInitialVelocity, so initial and slew velocity
            // share one ceiling for a given encoder setting.
            get
            {
                if (EncoderEnable)
                {
                    return 200000;
                }
                else
                {
                    return 5000000;
                }
            }
        }

        // Maximum valid acceleration / deceleration rate
        public override int MaxRampSlope
        {
            get
            {
                // Encoder on gives 61035159, encoder off 1525878997; both fit in a signed int.
                if (EncoderEnable)
                {
                    return 61035159;
                }
                else
                {
                    return 1525878997;
                }
            }
        }

        // Minimum valid acceleration / deceleration rate
        public override int MinRampSlope
        {
            // Lower ramp bound: 4 with the encoder on, 91 with it off, so the encoder-on range is
            // lower at both ends.
            get
            {
                if (EncoderEnable)
                {
                    return 4;
                }
                else
                {
                    return 91;
                }
            }
        }

        /// <summary>
        /// Smallest allowed settling delay: 50 ms with the encoder on, 0 without; the hard-stop
        /// homing moves in MoveHome also pass 50 as their settling delay.
        /// </summary>
        public override int MinMoveDelay
        {
            get
            {
                if (EncoderEnable)
                {
                    return 50;
                }
                else
                {
                    return 0;
                }
            }
        }

        // Brackets the hardware provisioning process with COMLib calls
        public override LECResponse ProvisionHardware(MotorAxes motorAxis, bool restoreDefaults)
        {
            // The target address is YAxisAddressName only for MotorAxes.YAxis; every other axis
            // value provisions the X address. Before the address is written, results of the
            // wake-up steps are overwritten by later ones, so only the final CR exchange can end
            // the method early.
            LECResponse retVal = LECResponse.NoError;
            string axisAddress = XAxisAddressName;
            if (motorAxis == MotorAxes.YAxis)
            {
                axisAddress = YAxisAddressName;
            }

            // Ctrl-C goes out first, followed by a fixed two-second pause before any further line.
            retVal = COMWriteLine(CTRLC, readTimeout);
            System.Threading.Thread.Sleep(2000);

            // Get into full duplex mode by sending a CR
            retVal = COMWriteLine(CR, readTimeout);
            // Kills full duplex mode
            retVal = COMWriteLine("FD" + CR, readTimeout * 4);
            // At this time we don't know whether we were in full duplex mode or not.
            // If we when not in full duplex mode we just turned it on and need to
            // send one more CR to get it back out full duplex mode.
            if (retVal != LECResponse.NoError)
            {
                // Reached only when the plain FD line failed; the fallback wraps an
                // asterisk-prefixed FD in LF and allows twice the base timeout, 4000 ms.
                retVal = COMWriteLine(LF + "*FD" + LF, readTimeout * 2);
            }

            // A second fixed two-second pause lets the drive settle before the reset exchange
            // below.
            System.Threading.Thread.Sleep(2000);

            // If we were failing the previous command the IMS may still be
            // full duplex mode so send a CR again and see if we were able to
            // exit full duplex mode.
            retVal = COMWriteLine(CTRLC, readTimeout);
            // This CR gets three times the base timeout, 6000 ms, and its result alone decides
            // whether provisioning continues; any error is returned as is.
            retVal = COMWriteLine(CR, readTimeout * 3);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            // With restoreDefaults the method stops after the reset exchange and returns NoError,
            // leaving the name, echo mode and saved settings untouched.
            if (restoreDefaults)
            {
                return LECResponse.NoError;
            }
            System.Threading.Thread.Sleep(2000);

            // Will only echo the user string and not any returns.
            retVal = COMWriteLine("EM=1" + CR, readTimeout * 4);
            // EM, DN and PY each get four times the base timeout, 8000 ms, and any failure returns
            // at once, leaving the later settings unsent and nothing saved.
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            // Update the address
            retVal = COMWriteLine("DN=\"" + axisAddress + "\"" + CR, readTimeout * 4);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            retVal = COMWriteLine("PY=1" + CR, readTimeout * 4);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            // From here the lines switch to the LF-wrapped, address-prefixed form used everywhere
            // else, using the name DN has just assigned, still with the 8000 ms timeout.
            retVal = COMWriteLine(LF + axisAddress + "ES=3" + LF, readTimeout * 4);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            // Save the settings
            retVal = COMWriteLine(LF + axisAddress + "S" + LF, readTimeout * 4);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            // Success is reported only after the save line addressed to the new name was
            // acknowledged.
            return LECResponse.NoError;
        }

        // Resets the hardware
        public override LECResponse ResetHardware()
        {
            // Signals the gate before sending, so the reset goes out even when the gate was left
            // unsignalled. Each pass sends ESC addressed to one axis, X first; the first failure
            // returns at once, so Y is not reset when X fails.
            openGate.Set();
            string currentAxis = XAxisAddressName;
            for (int i = 0; i < 2; i++)
            {
                LECResponse rVal = COMWriteLine(LF + currentAxis + ESC + LF, readTimeout);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                // The second pass, for the Y address, happens only on an XY table; any other
                // motion type breaks after X.
                if (MotionType != MotorType.XYTable)
                {
                    break;
                }
                currentAxis = YAxisAddressName;
            }
            return LECResponse.NoError;
        }

        // Called every time we reset the drive, and for provisioned drives at launch
        public override LECResponse InitializeHardware()
        {
            // Per axis: read the X1 value, skip an axis already marked and not flagged invalid,
            // push every setting, write the marker, then clear the invalid flag. Any failed
            // exchange returns immediately, leaving that axis's invalid flag as it was and the Y
            // axis untouched.
            string currentAxis = XAxisAddressName;
            bool currentInvalidFlag = XInitInvalid;
            // Holds, for the axis being processed, whether its X1 reply was exactly "1"; it is
            // reassigned on each pass and read at the end of the pass to decide whether the X1=1
            // marker still has to be written.
            bool xInternalEncoderLinesUnknown = false;
            for (int i = 0; i < 2; i++)
            {
                // The second pass switches both the address and the invalid flag to Y, but only on
                // an XY table; otherwise the loop ends after X.
                if (i == 1)
                {
                    // For stand alone LECs will start off with i == 0
                    // which will handle XAxis, skip YAxis for stand alone LECs
                    if (MotionType != MotorType.XYTable)
                    {
                        break;
                    }
                    else
                    {
                        currentAxis = YAxisAddressName;
                        currentInvalidFlag = YInitInvalid;
                    }
                }

                // determine if the X or Y axis has an encoder
                string encoderLines;
                // A Timeout on this first query is reported as ParsingFailure, while any other
                // error is returned unchanged.
                LECResponse rVal = COMWriteLineReadResult(LF + currentAxis + " PR X1" + LF,
                    readTimeout, out encoderLines);
                if (rVal != LECResponse.NoError)
                {
                    if (rVal == LECResponse.Timeout)
                    {
                        return LECResponse.ParsingFailure;
                    }
                    return rVal;
                }
                else if (encoderLines.Contains("PR X1"))
                {
                    // A reply that still contains the query text "PR X1" is treated as a parse
                    // failure rather than a value.
                    return LECResponse.ParsingFailure;
                }
                else if (encoderLines.CompareTo("1") == 0)
                {
                    // Reply "1": if the axis is not flagged invalid, continue skips every setting
                    // and leaves the flag false. Example: X1 reads "1" and XInitInvalid is false,
                    // so X is skipped; with XInitInvalid true, X is configured again but the
                    // marker is not rewritten.
                    xInternalEncoderLinesUnknown = true;
                    if (currentInvalidFlag == false)
                    {
                        continue;
                    }
                }
                else
                {
                    // Any other reply, such as "0" or an empty string, leads to a full setup
                    // followed by writing X1=1 at the end of the pass.
                    xInternalEncoderLinesUnknown = false;
                }

                // Set the various switch maps
                if (HomeDetection == HomeDetect.HomeLowActive)
                {
                    // S1 sets the home input: its second field is 0 for low-active and 1 for
                    // high-active, its third field 0 for Logic input mode and 1 for any other
                    // mode. HomeDetection values other than the two active levels send no S1 line
                    // and leave the drive's setting as it was.
                    if (HomeInputMode == InputMode.Logic)
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S1=1,0,0" + LF, readTimeout);
                    }
                    else
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S1=1,0,1" + LF, readTimeout);
                    }
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }
                else if (HomeDetection == HomeDetect.HomeHighActive)
                {
                    if (HomeInputMode == InputMode.Logic)
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S1=1,1,0" + LF, readTimeout);
                    }
                    else
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S1=1,1,1" + LF, readTimeout);
                    }
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }

                // S2 and S3 set the two limit inputs with the same field pattern, first field 2
                // and 3; LimitsIgnore writes 0,0,0 to both, and any other LimitDetection value
                // sends nothing.
                if (LimitDetection == LimitDetect.LimitsLowActive)
                {
                    if (LimitInputMode == InputMode.Logic)
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S2=2,0,0" + LF, readTimeout);
                    }
                    else
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S2=2,0,1" + LF, readTimeout);
                    }
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    if (LimitInputMode == InputMode.Logic)
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S3=3,0,0" + LF, readTimeout);
                    }
                    else
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S3=3,0,1" + LF, readTimeout);
                    }
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }
                else if (LimitDetection == LimitDetect.LimitsHighActive)
                {
                    if (LimitInputMode == InputMode.Logic)
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S2=2,1,0" + LF, readTimeout);
                    }
                    else
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S2=2,1,1" + LF, readTimeout);
                    }
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    if (LimitInputMode == InputMode.Logic)
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S3=3,1,0" + LF, readTimeout);
                    }
                    else
                    {
                        rVal = COMWriteLine(LF + currentAxis + "S3=3,1,1" + LF, readTimeout);
                    }
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }
                else if (LimitDetection == LimitDetect.LimitsIgnore)
                {
                    // Ignoring limits clears both limit inputs in turn; a failure on S2 leaves S3
                    // unsent.
                    rVal = COMWriteLine(LF + currentAxis + "S2=0,0,0" + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    rVal = COMWriteLine(LF + currentAxis + "S3=0,0,0" + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }

                // Set the various debounce times
                rVal = COMWriteLine(LF + currentAxis + "D1=" + Convert.ToString(this.HomeDebounce) + LF, readTimeout);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                // Both limit inputs share LimitDebounce, while the home input uses HomeDebounce
                // sent just before; values go out as their decimal text.
                rVal = COMWriteLine(LF + currentAxis + "D2=" + Convert.ToString(this.LimitDebounce) + LF, readTimeout);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                rVal = COMWriteLine(LF + currentAxis + "D3=" + Convert.ToString(this.LimitDebounce) + LF, readTimeout);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }

                // Set the various motor currents
                if (currentAxis == XAxisAddressName)
                {
                    // The X branch is chosen by comparing the current address string with
                    // XAxisAddressName; the same comparison picks X or Y values for the microstep
                    // and encoder settings below.
                    rVal = COMWriteLine(LF + currentAxis + "HC=" + Convert.ToString(this.XHoldCurrent) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    rVal = COMWriteLine(LF + currentAxis + "RC=" + Convert.ToString(this.XRunCurrent) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }
                else
                {
                    rVal = COMWriteLine(LF + currentAxis + "HC=" + Convert.ToString(this.YHoldCurrent) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    rVal = COMWriteLine(LF + currentAxis + "RC=" + Convert.ToString(this.YRunCurrent) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }

                // Set the microstep resolution
                if (currentAxis == XAxisAddressName)
                {
                    // Microstep resolution is sent as the decimal text of the stored value for the
                    // axis being configured.
                    rVal = COMWriteLine(LF + currentAxis + "MS=" + Convert.ToString(this.XMicrostepResolution) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }
                else
                {
                    rVal = COMWriteLine(LF + currentAxis + "MS=" + Convert.ToString(this.YMicrostepResolution) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }

                // Turn on encoder and turn on stall detection parameters
                if (EncoderEnable)
                {
                    // Encoder enable is written, then read back; any reply other than "1" returns
                    // EncoderFailedToInit before deadband or stall settings are sent.
                    rVal = COMWriteLine(LF + currentAxis + "EE=1" + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    // Sanity check to verify encoder got turned on.
                    string encoderEnable;
                    rVal = COMWriteLineReadResult(LF + currentAxis + " PR EE" + LF,
                        readTimeout, out encoderEnable);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    else if (encoderEnable.CompareTo("1") != 0)
                    {
                        return LECResponse.EncoderFailedToInit;
                    }

                    if (currentAxis == XAxisAddressName)
                    {
                        // X encoder settings go out in the order DB, SF, SM, PM, each returning at
                        // its first failure.
                        rVal = COMWriteLine(LF + currentAxis + "DB=" +
                            Convert.ToString(this.XDeadband) + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }

                        rVal = COMWriteLine(LF + currentAxis + "SF=" +
                            Convert.ToString(this.XStallFactor) + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }

                        // SM==1 -> Disable, SM==0 means Specify motor action when stalled.
                        string stallMotor = "1";
                        // SM is the inverse of the flag: XStopOnStall true sends SM=0, false sends
                        // SM=1.
                        if (XStopOnStall)
                        {
                            // SM==0 means Specify motor action when stalled
                            stallMotor = "0";
                        }
                        rVal = COMWriteLine(LF + currentAxis + "SM=" + stallMotor + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }

                        // PM==0 -> Disable, PM==1 -> Enabled
                        string positionMaintain = "0";
                        // PM follows the flag directly: XPositionMaintain true sends 1, false
                        // sends 0.
                        if (XPositionMaintain)
                        {
                            positionMaintain = "1";
                        }
                        rVal = COMWriteLine(LF + currentAxis + "PM=" + positionMaintain + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }
                    }
                    else
                    {
                        // Same four settings in the same order as for X, taken from the Y-axis
                        // properties.
                        rVal = COMWriteLine(LF + currentAxis + "DB=" +
                            Convert.ToString(this.YDeadband) + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }

                        rVal = COMWriteLine(LF + currentAxis + "SF=" +
                            Convert.ToString(this.YStallFactor) + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }

                        // SM==1 -> Disable, SM==0 -> Specify motor action when stalled.
                        string stallMotor = "1";
                        if (YStopOnStall)
                        {
                            // SM==0 -> Specify motor action when stalled.
                            stallMotor = "0";
                        }
                        rVal = COMWriteLine(LF + currentAxis + "SM=" + stallMotor + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }

                        // PM==0 -> Disable, PM==1 -> Enabled
                        string positionMaintain = "0";
                        if (YPositionMaintain)
                        {
                            positionMaintain = "1";
                        }
                        rVal = COMWriteLine(LF + currentAxis + "PM=" + positionMaintain + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }
                    }
                }
                else
                {
                    // Without the encoder, EE=0 is written and GetErrorCodes then reads and clears
                    // error codes on X, and on Y for an XY table; its result and outputs are
                    // discarded, so a failure there does not stop initialization.
                    rVal = COMWriteLine(LF + currentAxis + "EE=0" + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    // Here to satisfy Firmware consistecy requirements for Encoder Enable settings
                    int errorCode = 0;    // not used
                    int yErrorCode = 0;   // not used
                    string extendedErrorInfo = "";    // not used
                    string yExtendedErrorInfo = "";    // not used
                    this.GetErrorCodes(MoveMethod.Home, ref errorCode, ref yErrorCode, ref extendedErrorInfo, ref yExtendedErrorInfo);
                }

                // The marker is written only when X1 was not already "1"; a failed write returns
                // before the invalid flag is cleared, so the next initialization configures the
                // axis again.
                if (xInternalEncoderLinesUnknown == false)
                {
                    // Set the axis to use 1 as it's encoder lines value
                    rVal = COMWriteLine(LF + currentAxis + "VA X1=1" + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                }

                if (currentAxis == XAxisAddressName)
                {
                    // Clearing the flag is the last step of a pass, so it marks an axis only after
                    // every setting for it was acknowledged.
                    this.XInitInvalid = false;
                }
                else
                {
                    this.YInitInvalid = false;
                }
            }
            // Reached after one pass for a single axis or two for an XY table, with every
            // processed axis either skipped or fully configured.
            return LECResponse.NoError;
        }

        // Releases the hardware
        protected override void ReleaseHardware()
        {
            // Whenever XInitInvalid is set the method returns without any drive traffic; otherwise
            // each axis gets the ESC reset and the reset's result is discarded.
            if ((MotionType == MotorType.XYTable) && XInitInvalid && YInitInvalid)
            {
                // Doing nothing is okay because we're unloading and another IMSmDrive
                // object instance should either no longer exist or be loading.
                return;
            }
            if (this.XInitInvalid)
            {
                // Doing nothing is okay because another LEC should be configuring the
                // drive to be used by this LEC.
                return;
            }
            this.ResetHardware();
        }

        //Disables the motors
        public override void Abort()
        {
            // Uses the same guard as ReleaseHardware, so an axis still flagged invalid is never
            // stopped or reset from here.
            if ((MotionType == MotorType.XYTable) && XInitInvalid && YInitInvalid)
            {
                // Doing nothing is okay because we're unloading and another IMSmDrive
                // object instance should either no longer exist or be loading.
                return;
            }
            if (this.XInitInvalid)
            {
                // Doing nothing is okay because another LEC should be configuring the
                // drive to be used by this LEC.
                return;
            }
            // Soft abort ramps down with HomeDecelerationSteps as the deceleration and sends SL 0
            // to each axis; hard abort resets each axis with ESC through ResetHardware.
            if (EnableSoftAbort)
            {
                if (MotionType == MotorType.XYTable)
                {
                    StopXYMove(this.HomeDecelerationSteps);
                }
                else
                {
                    StopMove(this.XAxisAddressName, this.HomeDecelerationSteps);
                }
            }
            else
            {
                this.ResetHardware();
            }
        }

        //Returns the moving flags
        public override LECResponse GetMovingFlags(ref bool xMovingFlag, ref bool yMovingFlag)
        {
            // Both flags are cleared first, so an early failure leaves them false; an axis counts
            // as moving only when its MV reply is exactly "1", and any exception becomes
            // ResponseError.
            try
            {
                xMovingFlag = false;
                yMovingFlag = false;

                // Actually find out the Moving flags
                string movingFlag;
                LECResponse rVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR MV" + LF,
                    readTimeout, out movingFlag);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                else if (movingFlag.CompareTo("1") == 0)
                {
                    xMovingFlag = true;
                }

                // Y is queried only on an XY table; otherwise yMovingFlag stays false.
                if (MotionType == MotorType.XYTable)
                {
                    rVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR MV" + LF,
                        readTimeout, out movingFlag);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    else if (movingFlag.CompareTo("1") == 0)
                    {
                        yMovingFlag = true;
                    }
                }
                return LECResponse.NoError;
            }
            catch
            {
                return LECResponse.ResponseError;
            }
        }

        //Reads and clears the drive error codes and translates them into extended info
        public override LECResponse GetErrorCodes(MoveMethod moveMethod, ref int xError,
            ref int yError, ref string xExtendedInfo, ref string yExtendedInfo)
        {
            // Outputs are zeroed first. A non-numeric ER reply makes Convert.ToInt32 throw and the
            // catch returns ResponseError. Example: X answers "83", so ER=0 is sent and
            // GetExtendedErrorInfo may still turn that code into 0 and an empty message when the
            // limit was expected.
            int errorCode = 0;
            int yErrorCode = 0;

            try
            {
                xError = 0;
                yError = 0;
                xExtendedInfo = "";
                yExtendedInfo = "";

                // Get the latest Error Codes
                string sExtendedError;
                LECResponse rVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR ER" + LF,
                    readTimeout, out sExtendedError);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                else
                {
                    errorCode = Convert.ToInt32(sExtendedError);
                    if (errorCode != 0)
                    {
                        // The error is cleared on the drive before it is translated, so it is
                        // cleared even when the translation then reports nothing.
                        rVal = COMWriteLine(LF + XAxisAddressName + "ER=0" + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }

                        xExtendedInfo = GetExtendedErrorInfo(MotorAxes.XAxis, this.XAxisAddressName,
                            moveMethod, errorCode, out xError);
                    }
                }

                // The Y error register is read and cleared only on an XY table; otherwise yError
                // stays 0 and yExtendedInfo empty.
                if (this.MotionType == MotorType.XYTable)
                {
                    rVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR ER" + LF,
                        readTimeout, out sExtendedError);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    else
                    {
                        yErrorCode = Convert.ToInt32(sExtendedError);
                        if (yErrorCode != 0)
                        {
                            rVal = COMWriteLine(LF + YAxisAddressName + "ER=0" + LF, readTimeout);
                            if (rVal != LECResponse.NoError)
                            {
                                return rVal;
                            }

                            yExtendedInfo = GetExtendedErrorInfo(MotorAxes.YAxis,
                                this.YAxisAddressName, moveMethod, yErrorCode, out yError);
                        }
                    }
                }

                return LECResponse.NoError;
            }
            catch
            {
                return LECResponse.ResponseError;
            }
        }

        //Returns the Axis statuses
        public override LECResponse GetStatus(ref int xPosition, ref int yPosition,
            ref int xStatus, ref int yStatus, ref int xIOState, ref int yIOState)
        {
            try
            {
                // Outputs are zeroed up front, so an early return leaves every value not yet read
                // at 0.
                xPosition = 0;
                yPosition = 0;
                xStatus = 0;
                yStatus = 0;
                xIOState = 0;
                yIOState = 0;

                //Real Position
                string ipcPosition;
                LECResponse rVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR P" + LF,
                    readTimeout, out ipcPosition);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                else
                {
                    // Position is reported in the caller's sign convention: a raw drive position
                    // of 1200 on an inverted X axis is returned as -1200.
                    xPosition = Convert.ToInt32(ipcPosition);
                    if (xInvert)
                    {
                        xPosition = -xPosition;
                    }
                }

                // The Y position is read only on an XY table and is negated when yInvert is set.
                if (this.MotionType == MotorType.XYTable)
                {
                    //Real Position
                    rVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR P" + LF,
                        readTimeout, out ipcPosition);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    else
                    {
                        yPosition = Convert.ToInt32(ipcPosition);
                        if (yInvert)
                        {
                            yPosition = -yPosition;
                        }
                    }
                }

                //Switch Positions

                //IO Statuses
                rVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR IL" + LF,
                    readTimeout, out ipcPosition);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                else
                {
                    // The IL reply is taken as a bit set; on an inverted axis the plus and minus
                    // limit bits are exchanged while Home is untouched. Example: 3 (Home and
                    // LimitPlus) becomes 7 after setting LimitMinus, then 5 after clearing
                    // LimitPlus.
                    xIOState = Convert.ToInt32(ipcPosition);
                    if (xInvert)
                    {
                        // Both limit bits are captured before either is changed, so the second
                        // update does not see the result of the first.
                        bool switchA = (xIOState & (int)SwitchMap.LimitPlus) > 0;
                        bool switchB = (xIOState & (int)SwitchMap.LimitMinus) > 0;

                        if (switchA)
                        {
                            xIOState = xIOState | ((int)SwitchMap.LimitMinus);
                        }
                        else
                        {
                            xIOState = xIOState & ~((int)SwitchMap.LimitMinus);
                        }
                        if (switchB)
                        {
                            xIOState = xIOState | ((int)SwitchMap.LimitPlus);
                        }
                        else
                        {
                            xIOState = xIOState & ~((int)SwitchMap.LimitPlus);
                        }
                    }
                }

                if (this.MotionType == MotorType.XYTable)
                {
                    //IO Statuses
                    rVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR IL" + LF,
                        readTimeout, out ipcPosition);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    else
                    {
                        yIOState = Convert.ToInt32(ipcPosition);
                        if (yInvert)
                        {
                            bool switchA = (yIOState & (int)SwitchMap.LimitPlus) > 0;
                            bool switchB = (yIOState & (int)SwitchMap.LimitMinus) > 0;
                            if (switchA)
                            {
                                yIOState = yIOState | ((int)SwitchMap.LimitMinus);
                            }
                            else
                            {
                                yIOState = yIOState & ~((int)SwitchMap.LimitMinus);
                            }
                            if (switchB)
                            {
                                yIOState = yIOState | ((int)SwitchMap.LimitPlus);
                            }
                            else
                            {
                                yIOState = yIOState & ~((int)SwitchMap.LimitPlus);
                            }
                        }
                    }
                }

                //Moving flag
                string ipcSetting;
                rVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR MV" + LF,
                    readTimeout, out ipcSetting);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                // Bit 0x0001 is the only status bit this method sets, and only when the MV reply
                // is exactly "1"; every other status bit stays 0.
                if (ipcSetting == "1")
                {
                    xStatus |= 0x0001;
                }

                if (this.MotionType == MotorType.XYTable)
                {
                    //Moving flag
                    rVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR MV" + LF,
                        readTimeout, out ipcSetting);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    if (ipcSetting == "1")
                    {
                        yStatus |= 0x0001;
                    }
                }

                // Reads happen in the order positions, I/O, moving flags, so a failure at any step
                // leaves the later outputs at zero.
                return LECResponse.NoError;
            }
            catch
            {
                return LECResponse.ResponseError;
            }
        }

        //Sets the X ang Y byte flags, returns True if they are set
        //if they are not set it sets them false.
        public override LECResponse GetHomedOnceFlags(ref bool xFlag, ref bool yFlag)
        {
            // Both flags start true, so on a single-axis setup yFlag stays true, and an early
            // error return leaves not-yet-read flags true. A queried axis counts as homed only
            // when its X2 reply is exactly "1", the value ResetCounters writes.
            xFlag = true;
            yFlag = true;

            string currentAxis = XAxisAddressName;
            for (int i = 0; i < 2; i++)
            {
                string modHome;
                LECResponse rVal = COMWriteLineReadResult(LF + currentAxis + " PR X2" + LF,
                    readTimeout,
                    out modHome);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                else
                {
                    // Which flag receives the result is chosen by comparing the current address
                    // with XAxisAddressName.
                    if (currentAxis == XAxisAddressName)
                    {
                        if (modHome.CompareTo("1") == 0)
                        {
                            xFlag = true;
                        }
                        else
                        {
                            xFlag = false;
                        }
                    }
                    else
                    {
                        if (modHome.CompareTo("1") == 0)
                        {
                            yFlag = true;
                        }
                        else
                        {
                            yFlag = false;
                        }
                    }
                }
                if (MotionType != MotorType.XYTable)
                {
                    break;
                }
                currentAxis = YAxisAddressName;
            }
            return LECResponse.NoError;
        }

        //Determines if the X ang Y axis have been inited correctly or not
        public override LECResponse GetInitFlags(ref bool xFlag, ref bool yFlag, ref string errorInfo)
        {
            // No drive traffic: each flag is the inverse of the invalid flag InitializeHardware
            // clears, and errorInfo is always returned empty.
            if (MotionType == MotorType.XYTable)
            {
                xFlag = !this.XInitInvalid;
                yFlag = !this.YInitInvalid;
            }
            else
            {
                xFlag = !this.XInitInvalid;
                yFlag = true;       // there is not a Y axis object so it is initialized
            }
            errorInfo = "";
            return LECResponse.NoError;
        }

        //Returns the productID
        public override LECResponse GetProductID(ref string productID)
        {
            // Returns the constant field; no drive traffic.
            productID = ProductID;
            return LECResponse.NoError;
        }

        //Returns the detailed drive information based on the nodeID.
        public override LECResponse GetDriveDetails(MotorAxes targetAxis,
                                               ref string modelName,
                                               ref string xInternalName,
                                               ref string yInternalName,
                                               ref string xPartNum,
                                               ref string yPartNum,
                                               ref string xSerialNum,
                                               ref string ySerialNum,
                                               ref string xFirmwareVersion,
                                               ref string yFirmwareVersion)
        {
            // Model and internal names are always filled; part, serial and firmware fields stay
            // empty until read. Queries allow twice the base timeout, 4000 ms, and a failure
            // returns with the fields read so far already filled.
            modelName = DeviceModelName;
            xInternalName = this.XAxisAddressName;
            yInternalName = this.YAxisAddressName;
            xPartNum = "";
            yPartNum = "";
            xSerialNum = "";
            ySerialNum = "";
            xFirmwareVersion = "";
            yFirmwareVersion = "";

            string temp;
            // X details are read for XAxis or XYAxes regardless of MotionType; only the
            // part-number reply is checked for echoed query text.
            if (targetAxis == MotorAxes.XAxis || targetAxis == MotorAxes.XYAxes)
            {
                // Part Number
                LECResponse rVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR PN" + LF,
                    readTimeout * 2, out temp);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                else if (temp.Contains("PR PN"))
                {
                    return LECResponse.ParsingFailure;
                }
                xPartNum = temp;

                // Serial Number
                rVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR SN" + LF,
                    readTimeout * 2, out temp);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                xSerialNum = temp;

                // Firmware Version
                rVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR VR" + LF,
                    readTimeout * 2, out temp);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                xFirmwareVersion = temp;
            }

            // Y details are read for YAxis or XYAxes even when the motion type is not an XY table.
            if (targetAxis == MotorAxes.YAxis || targetAxis == MotorAxes.XYAxes)
            {
                // Part Number
                LECResponse rVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR PN" + LF,
                    readTimeout * 2, out temp);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                else if (temp.Contains("PR PN"))
                {
                    return LECResponse.ParsingFailure;
                }
                yPartNum = temp;

                // Serial Number
                rVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR SN" + LF,
                    readTimeout * 2, out temp);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                ySerialNum = temp;

                // Firmware Version
                rVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR VR" + LF,
                    readTimeout * 2, out temp);
                if (rVal != LECResponse.NoError)
                {
                    return rVal;
                }
                yFirmwareVersion = temp;
            }

            return LECResponse.NoError;
        }

        //Sends the move command when we are in the current move method
        public override LECResponse SendCommand(MoveMethod moveMethod, MotionSequence motionSequence,
            int numXSteps, int numYSteps, int initialVelocity, int slewVelocity, int accelRate,
            int decelRate, int motorSettlingDelay, bool waitForCompletion)
        {
            // A null connection returns ComLibNotLoaded before anything is sent. Steps are negated
            // per inversion flag so the helpers receive drive-frame values: 500 X steps with
            // xInvert go out as -500.
            if (ThisConnection == null)
            {
                return LECResponse.ComLibNotLoaded;
            }

            //Invert the steps if the X ot Y are Inverted individually
            int tmpNumXSteps = numXSteps;
            if (xInvert)
            {
                tmpNumXSteps = -numXSteps;
            }
            int tmpNumYSteps = numYSteps;
            if (yInvert)
            {
                tmpNumYSteps = -numYSteps;
            }

            // On an XY table every move goes to an XY helper; Stop uses decelRate on both axes.
            if (MotionType == MotorType.XYTable)
            {
                switch (moveMethod)
                {
                    case MoveMethod.Absolute:
                        return MoveXYAbsolute(motionSequence, tmpNumXSteps, tmpNumYSteps,
                            initialVelocity, slewVelocity, accelRate, decelRate, motorSettlingDelay,
                            waitForCompletion);
                    case MoveMethod.ContinuousXPlusYMinus:
                    case MoveMethod.ContinuousXPlusYPlus:
                    case MoveMethod.ContinuousXMinusYPlus:
                    case MoveMethod.ContinuousXMinusYMinus:
                        return MoveXYContinuous(moveMethod, motionSequence, initialVelocity,
                            slewVelocity, accelRate, decelRate, motorSettlingDelay);
                    // Continuous_Stop is answered with NoError and sends nothing, on either motion
                    // type.
                    case MoveMethod.Continuous_Stop:
                        return LECResponse.NoError;
                    case MoveMethod.Home:
                        return MoveXYHome(motionSequence);
                    case MoveMethod.Relative:
                        return MoveXYRelative(motionSequence, tmpNumXSteps, tmpNumYSteps,
                            initialVelocity, slewVelocity, accelRate, decelRate, motorSettlingDelay,
                            waitForCompletion);
                    case MoveMethod.Stop:
                        return StopXYMove(decelRate);
                }
            }
            else
            {
                // On a single axis the slew velocity is negated only for the continuous moves;
                // Absolute and Relative pass slewVelocity unchanged. The two mixed-direction
                // continuous methods match no case and reach the final NoError with no motion.
                int tmpSlewVelocity = slewVelocity;
                if (xInvert)
                {
                    tmpSlewVelocity = -tmpSlewVelocity;
                }
                switch (moveMethod)
                {
                    case MoveMethod.Absolute:
                        return MoveAbsolute(this.XAxisAddressName,
                            tmpNumXSteps, initialVelocity, slewVelocity, accelRate, decelRate,
                            motorSettlingDelay, waitForCompletion);
                    case MoveMethod.ContinuousXPlusYPlus:
                        return MoveContinuousPlus(this.XAxisAddressName,
                            initialVelocity, tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                    case MoveMethod.ContinuousXMinusYMinus:
                        return MoveContinuousMinus(this.XAxisAddressName,
                            initialVelocity, tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                    case MoveMethod.Continuous_Stop:
                        return LECResponse.NoError;
                    case MoveMethod.Home:
                        return MoveHome(this.XAxisAddressName, Axis.X);
                    case MoveMethod.Relative:
                        return MoveRelative(this.XAxisAddressName,
                            tmpNumXSteps, initialVelocity, slewVelocity, accelRate, decelRate,
                            motorSettlingDelay, waitForCompletion);
                    case MoveMethod.Stop:
                        return StopMove(this.XAxisAddressName, decelRate);
                }
            }
            // Any move method without a matching case returns NoError with nothing sent.
            return LECResponse.NoError;
        }

        public override LECResponse ResetCounters(MotorAxes motorAxis)
        {
            // X is reset for XAxis or XYAxes, Y for YAxis or XYAxes but only on an XY table.
            // Afterwards error codes are read and cleared with the result ignored, so the method
            // returns NoError whenever the position writes succeeded.
            LECResponse retVal;
            string tempResponse;

            switch (motorAxis)
            {
                case MotorAxes.XAxis:
                case MotorAxes.XYAxes:

                    // HomeXPosition is sent as stored, without applying xInvert.
                    retVal = COMWriteLine(LF + XAxisAddressName + "P=" +
                        Convert.ToString(this.HomeXPosition) + LF, readTimeout);
                    if (retVal != LECResponse.NoError)
                    {
                        return retVal;
                    }

                    retVal = COMWriteLineReadResult(LF + XAxisAddressName + " PR X2" + LF,
                        readTimeout, out tempResponse);
                    if (retVal != LECResponse.NoError)
                    {
                        return retVal;
                    }
                    // X2 is written only when it does not already read "1"; this is the flag
                    // GetHomedOnceFlags reports as homed once.
                    if (tempResponse.CompareTo("1") != 0)
                    {
                        retVal = COMWriteLine(LF + XAxisAddressName + "VA X2=1" + LF, readTimeout);
                        if (retVal != LECResponse.NoError)
                        {
                            return retVal;
                        }
                    }
                    break;
            }

            // On any motion type other than an XY table, a request for YAxis sends no position
            // line at all and reaches only the error read below.
            if (MotionType == MotorType.XYTable)
            {
                switch (motorAxis)
                {
                    case MotorAxes.YAxis:
                    case MotorAxes.XYAxes:
                        retVal = COMWriteLine(LF + YAxisAddressName + "P=" +
                            Convert.ToString(this.HomeYPosition) + LF, readTimeout);
                        if (retVal != LECResponse.NoError)
                        {
                            return retVal;
                        }

                        retVal = COMWriteLineReadResult(LF + YAxisAddressName + " PR X2" + LF,
                            readTimeout, out tempResponse);
                        if (retVal != LECResponse.NoError)
                        {
                            return retVal;
                        }
                        if (tempResponse.CompareTo("1") != 0)
                        {
                            retVal = COMWriteLine(LF + YAxisAddressName + "VA X2=1" + LF, readTimeout);
                            if (retVal != LECResponse.NoError)
                            {
                                return retVal;
                            }
                        }
                        break;
                }
            }

            // These values only receive GetErrorCodes' outputs; the call itself clears any pending
            // drive errors left by the reset.
            int errorCode = 0;    // not used
            int yErrorCode = 0;   // not used
            string extendedErrorInfo = "";    // not used
            string yExtendedErrorInfo = "";    // not used
            this.GetErrorCodes(MoveMethod.Home, ref errorCode, ref yErrorCode, ref extendedErrorInfo, ref yExtendedErrorInfo);
            return LECResponse.NoError;
        }

        private LECResponse SendMovePreamble(string axisAddressName,
            int initialVelocity, int slewVelocity, int accelRate,
            int decelRate, int motorSettlingDelay)
        {
            // Parameters go out in the order VI, VM, A, D, MT, then LM; the first failure returns,
            // leaving later parameters at their previous drive values.
            LECResponse retVal;
            retVal = COMWriteLine(LF + axisAddressName + "VI=" +
                Convert.ToString(initialVelocity) + LF, readTimeout);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            retVal = COMWriteLine(LF + axisAddressName + "VM=" +
                Convert.ToString(slewVelocity) + LF, readTimeout);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            retVal = COMWriteLine(LF + axisAddressName + "A=" +
                Convert.ToString(accelRate) + LF, readTimeout);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            retVal = COMWriteLine(LF + axisAddressName + "D=" +
                Convert.ToString(decelRate) + LF, readTimeout);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            retVal = COMWriteLine(LF + axisAddressName + "MT=" +
                Convert.ToString(motorSettlingDelay) + LF, readTimeout);
            if (retVal != LECResponse.NoError)
            {
                return retVal;
            }

            // LM is 2 with soft limits enabled and 5 without; MoveHome's homing branch uses 1 and
            // 4 instead.
            if (EnableSoftLimits)
            {
                retVal = COMWriteLine(LF + axisAddressName + "LM=" + 2 + LF, readTimeout);
                if (retVal != LECResponse.NoError)
                {
                    return retVal;
                }
            }
            else
            {
                retVal = COMWriteLine(LF + axisAddressName + "LM=" + 5 + LF, readTimeout);
                if (retVal != LECResponse.NoError)
                {
                    return retVal;
                }
            }
            return LECResponse.NoError;
        }

        //Helper function for move to absolute sends the required header to move in absolute mode
        private LECResponse MoveAbsolute(string axisAddressName, int numSteps,
            int initialVelocity, int slewVelocity, int accelRate, int decelRate,
            int motorSettlingDelay, bool waitForCompletion)
        {
            //Find out if the move is to it's current location, if it is, return as we don't
            //want to move when the IMSmDrives will not send a response back.
            string currentLocation;
            // The target, already in drive sign, is compared with the raw drive position. Example:
            // drive at 1000 and target 1000 returns NoError with nothing sent; target 1500 sends
            // the preamble, then "MA 1500".
            LECResponse rVal = COMWriteLineReadResult(LF + axisAddressName + " PR P" + LF,
                readTimeout,
                out currentLocation);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }
            else
            {
                int nLoc = Convert.ToInt32(currentLocation);
                if (numSteps == nLoc)
                {
                    return LECResponse.NoError;
                }
            }

            // The preamble is sent only after the position check, so a move to the current spot
            // changes no drive parameters.
            rVal = SendMovePreamble(axisAddressName, initialVelocity, slewVelocity, accelRate,
                decelRate, motorSettlingDelay);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }

            //Now that it's sent off the WriteRead.
            rVal = COMWriteLine(LF + axisAddressName + "MA " + Convert.ToString(numSteps) + LF, readTimeout);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }

            return LECResponse.NoError;
        }

        //Helper function for move to relative sends the required header to move in relative mode
        private LECResponse MoveRelative(string axisAddressName, int numSteps,
            int initialVelocity, int slewVelocity, int accelRate, int decelRate,
            int motorSettlingDelay, bool waitForCompletion)
        {
            // Unlike MoveAbsolute there is no position check; MR carries the signed step count, so
            // a zero count is still sent.
            LECResponse rVal = SendMovePreamble(axisAddressName, initialVelocity, slewVelocity, accelRate,
                decelRate, motorSettlingDelay);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }

            //Now that it's sent off the WriteRead.
            rVal = COMWriteLine(LF + axisAddressName + "MR " + Convert.ToString(numSteps) + LF, readTimeout);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }
            return LECResponse.NoError;
        }

        //Helper function for move to continuous sends the required header to move in continuous mode
        private LECResponse MoveContinuousPlus(string axisAddressName, int initialVelocity,
            int slewVelocity, int accelRate, int decelRate, int motorSettlingDelay)
        {
            // SL carries slewVelocity as given: 800 goes out as "SL 800", and an inverted axis,
            // whose caller already passed -800, sends "SL -800". The preamble's VM receives the
            // same signed value.
            LECResponse rVal = SendMovePreamble(axisAddressName, initialVelocity, slewVelocity, accelRate,
                decelRate, motorSettlingDelay);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }

            rVal = COMWriteLine(LF + axisAddressName + "SL " + Convert.ToString(slewVelocity) + LF, readTimeout);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }
            return LECResponse.NoError;
        }

        //Helper function for move to continuous sends the required header to move in continuous mode
        private LECResponse MoveContinuousMinus(string axisAddressName, int initialVelocity,
            int slewVelocity, int accelRate, int decelRate, int motorSettlingDelay)
        {
            // SL carries the negated velocity: 800 goes out as "SL -800", and an inverted axis
            // whose caller passed -800 sends "SL 800".
            LECResponse rVal = SendMovePreamble(axisAddressName, initialVelocity, slewVelocity, accelRate,
                decelRate, motorSettlingDelay);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }

            rVal = COMWriteLine(LF + axisAddressName + "SL " + Convert.ToString(-slewVelocity) + LF, readTimeout);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }
            return LECResponse.NoError;
        }

        //Helper function for move to home sends the required header to move in home mode
        private LECResponse MoveHome(string axisAddressName, Axis axisToHome)
        {
            LECResponse rVal;

            // "HM 1" stays as the command when HomingMethod matches none of the four methods
            // handled below.
            string sendLine = "HM 1";
            bool bInvert = false;
            if (axisToHome == Axis.X)
            {
                if (xInvert == true)
                {
                    bInvert = true;
                }
            }
            else if (axisToHome == Axis.Y)
            {
                if (yInvert == true)
                {
                    bInvert = true;
                }
            }

            // Hard-stop homing negates the home slew velocity for an inverted axis, then runs a
            // continuous move with the home ramp and a settling delay of 50 through the normal
            // preamble, so LM follows the move values 2 and 5.
            int nSlewVelocity = this.HomeSlewVelocity;
            switch (this.HomingMethod)
            {
                case HomeMethod.HardStopCW:
                    if (bInvert)
                    {
                        nSlewVelocity = -nSlewVelocity;
                    }
                    return MoveContinuousMinus(axisAddressName, this.HomeInitialVelocity,
                        nSlewVelocity, this.HomeAccelerationSteps, this.HomeDecelerationSteps, 50);
                case HomeMethod.HardStopCCW:
                    if (bInvert)
                    {
                        nSlewVelocity = -nSlewVelocity;
                    }
                    return MoveContinuousPlus(axisAddressName, this.HomeInitialVelocity,
                        nSlewVelocity, this.HomeAccelerationSteps, this.HomeDecelerationSteps, 50);
                default:
                    // HI is used when HomeDetection is HomeToIndex, HM otherwise; inversion
                    // exchanges 1 with 3 and 2 with 4. Example: InwardCW with a switch home on an
                    // inverted axis sends "HM 4".
                    if (this.HomingMethod == HomeMethod.InwardCW)
                    {
                        if (this.HomeDetection == HomeDetect.HomeToIndex)
                        {
                            sendLine = "HI 2";
                            if (bInvert)
                            {
                                sendLine = "HI 4";
                            }
                        }
                        else
                        {
                            sendLine = "HM 2";
                            if (bInvert)
                            {
                                sendLine = "HM 4";
                            }
                        }
                    }
                    else if (this.HomingMethod == HomeMethod.OutwardCW)
                    {
                        if (this.HomeDetection == HomeDetect.HomeToIndex)
                        {
                            sendLine = "HI 1";
                            if (bInvert)
                            {
                                sendLine = "HI 3";
                            }
                        }
                        else
                        {
                            sendLine = "HM 1";
                            if (bInvert)
                            {
                                sendLine = "HM 3";
                            }
                        }
                    }
                    else if (this.HomingMethod == HomeMethod.InwardCCW)
                    {
                        if (this.HomeDetection == HomeDetect.HomeToIndex)
                        {
                            sendLine = "HI 3";
                            if (bInvert)
                            {
                                sendLine = "HI 1";
                            }
                        }
                        else
                        {
                            sendLine = "HM 3";
                            if (bInvert)
                            {
                                sendLine = "HM 1";
                            }
                        }
                    }
                    else if (this.HomingMethod == HomeMethod.OutwardCCW)
                    {
                        if (this.HomeDetection == HomeDetect.HomeToIndex)
                        {
                            sendLine = "HI 4";
                            if (bInvert)
                            {
                                sendLine = "HI 2";
                            }
                        }
                        else
                        {
                            sendLine = "HM 4";
                            if (bInvert)
                            {
                                sendLine = "HM 2";
                            }
                        }
                    }

                    // Set the Slew Velocity to the Homing Settings
                    rVal = COMWriteLine(LF + axisAddressName + "A=" +
                        Convert.ToString(this.HomeAccelerationSteps) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    // Unlike SendMovePreamble this order starts with A, omits MT, and sends
                    // HomeSlewVelocity unsigned even for an inverted axis.
                    rVal = COMWriteLine(LF + axisAddressName + "VI=" +
                        Convert.ToString(this.HomeInitialVelocity) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    rVal = COMWriteLine(LF + axisAddressName + "VM=" +
                        Convert.ToString(this.HomeSlewVelocity) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    rVal = COMWriteLine(LF + axisAddressName + "D=" +
                        Convert.ToString(this.HomeDecelerationSteps) + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    // Homing uses LM=1 with soft limits and LM=4 without, before the homing line
                    // is sent.
                    if (EnableSoftLimits)
                    {
                        rVal = COMWriteLine(LF + axisAddressName + "LM=" + 1 + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }
                    }
                    else
                    {
                        rVal = COMWriteLine(LF + axisAddressName + "LM=" + 4 + LF, readTimeout);
                        if (rVal != LECResponse.NoError)
                        {
                            return rVal;
                        }
                    }

                    //START!
                    rVal = COMWriteLine(LF + axisAddressName + sendLine + LF, readTimeout);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    return LECResponse.NoError;
            }
        }

        //Stops the acutal IMS Driver.
        private LECResponse StopMove(string axisAddressName, int decelRate)
        {
            // Deceleration is written first; if that line fails, SL 0 is never sent.
            LECResponse rVal = COMWriteLine(LF + axisAddressName + "D=" +
                Convert.ToString(decelRate) + LF, readTimeout);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }

            // SL 0 is the same continuous-move line MoveContinuousPlus uses, here with zero
            // velocity.
            rVal = COMWriteLine(LF + axisAddressName + "SL 0" + LF, readTimeout);
            if (rVal != LECResponse.NoError)
            {
                return rVal;
            }
            return LECResponse.NoError;
        }

        /// For XY MOTORS ONLY ///
        /////////////////////////
        //Helper function for move to absolute sends the required header to move in absolute mode
        private LECResponse MoveXYAbsolute(MotionSequence moveSequence, int numXSteps,
            int numYSteps, int initialVelocity, int slewVelocity, int accelRate, int decelRate,
            int motorSettlingDelay, bool waitForCompletion)
        {
            // MotionDisabled does nothing, XFirst moves only X and YFirst only Y in this method.
            // Simultaneous first reads status, returning its error, then sends the X and Y moves
            // back to back without waiting; a failure on X leaves Y unsent.
            LECResponse rVal;

            int xPosition = 0;
            int yPosition = 0;
            int xStatus = 0;
            int yStatus = 0;
            int xIOState = 0;
            int yIOState = 0;

            switch (moveSequence)
            {
                case MotionSequence.MotionDisabled:
                    return LECResponse.NoError;

                case MotionSequence.XFirst:
                    return MoveAbsolute(this.XAxisAddressName, numXSteps, initialVelocity,
                        slewVelocity, accelRate, decelRate, motorSettlingDelay, waitForCompletion);

                case MotionSequence.YFirst:
                    return MoveAbsolute(this.YAxisAddressName, numYSteps, initialVelocity,
                        slewVelocity, accelRate, decelRate, motorSettlingDelay, waitForCompletion);

                case MotionSequence.Simultaneous:
                    // The status values read here are not used later in this method; only the
                    // status call's error result is checked.
                    rVal = GetStatus(ref xPosition, ref yPosition, ref xStatus,
                        ref yStatus, ref xIOState, ref yIOState);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    rVal = MoveAbsolute(this.XAxisAddressName, numXSteps, initialVelocity, slewVelocity,
                        accelRate, decelRate,
                        motorSettlingDelay, waitForCompletion);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    rVal = MoveAbsolute(this.YAxisAddressName, numYSteps, initialVelocity, slewVelocity,
                        accelRate, decelRate,
                        motorSettlingDelay, waitForCompletion);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    break;
            }
            return LECResponse.NoError;
        }

        //Helper function for move to relative sends the required header to move in relative mode
        private LECResponse MoveXYRelative(MotionSequence moveSequence, int numXSteps,
            int numYSteps, int initialVelocity, int slewVelocity, int accelRate, int decelRate,
            int motorSettlingDelay, bool waitForCompletion)
        {
            // Same shape as MoveXYAbsolute without the status read: XFirst and YFirst each move a
            // single axis, Simultaneous sends X then Y.
            LECResponse rVal;
            switch (moveSequence)
            {
                case MotionSequence.MotionDisabled:
                    return LECResponse.NoError;

                case MotionSequence.XFirst:
                    return MoveRelative(this.XAxisAddressName, numXSteps, initialVelocity, slewVelocity,
                        accelRate, decelRate, motorSettlingDelay, waitForCompletion);

                case MotionSequence.YFirst:
                    return MoveRelative(this.YAxisAddressName, numYSteps, initialVelocity, slewVelocity,
                        accelRate, decelRate, motorSettlingDelay, waitForCompletion);

                case MotionSequence.Simultaneous:
                    rVal = MoveRelative(this.XAxisAddressName, numXSteps, initialVelocity, slewVelocity,
                        accelRate, decelRate, motorSettlingDelay, waitForCompletion);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }

                    rVal = MoveRelative(this.YAxisAddressName, numYSteps, initialVelocity, slewVelocity,
                        accelRate, decelRate, motorSettlingDelay, waitForCompletion);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    break;
            }
            return LECResponse.NoError;
        }

        //Helper function for move to continuous sends the required header to move in continuous mode
        private LECResponse MoveXYContinuous(MoveMethod moveMethod, MotionSequence moveSequence,
            int initialVelocity, int slewVelocity, int accelRate, int decelRate, int motorSettlingDelay)
        {
            // Each axis gets its own signed slew. Example: ContinuousXMinusYPlus, Simultaneous,
            // neither axis inverted, slew 600 sends "SL -600" to X and "SL 600" to Y.
            int tmpSlewVelocity = slewVelocity;
            int tmpSlewVelocitySecond = slewVelocity;
            if (xInvert)
            {
                tmpSlewVelocity = -tmpSlewVelocity;
            }
            if (yInvert)
            {
                tmpSlewVelocitySecond = -tmpSlewVelocitySecond;
            }

            LECResponse rVal;
            switch (moveSequence)
            {
                case MotionSequence.Simultaneous:
                    switch (moveMethod)
                    {
                        case MoveMethod.ContinuousXMinusYMinus:
                            rVal = MoveContinuousMinus(XAxisAddressName, initialVelocity,
                                tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                            if (rVal != LECResponse.NoError)
                            {
                                return rVal;
                            }
                            return MoveContinuousMinus(YAxisAddressName, initialVelocity,
                                tmpSlewVelocitySecond, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXMinusYPlus:
                            rVal = MoveContinuousMinus(XAxisAddressName, initialVelocity,
                                tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                            if (rVal != LECResponse.NoError)
                            {
                                return rVal;
                            }
                            return MoveContinuousPlus(YAxisAddressName, initialVelocity,
                                tmpSlewVelocitySecond, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXPlusYMinus:
                            rVal = MoveContinuousPlus(XAxisAddressName, initialVelocity,
                                tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                            if (rVal != LECResponse.NoError)
                            {
                                return rVal;
                            }
                            return MoveContinuousMinus(YAxisAddressName, initialVelocity,
                                tmpSlewVelocitySecond, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXPlusYPlus:
                            rVal = MoveContinuousPlus(XAxisAddressName, initialVelocity,
                                tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                            if (rVal != LECResponse.NoError)
                            {
                                return rVal;
                            }
                            return MoveContinuousPlus(YAxisAddressName, initialVelocity,
                                tmpSlewVelocitySecond, accelRate, decelRate, motorSettlingDelay);
                    }
                    break;

                // XFirst moves only X, in the direction named for X in the move method.
                case MotionSequence.XFirst:
                    switch (moveMethod)
                    {
                        case MoveMethod.ContinuousXMinusYMinus:
                            return MoveContinuousMinus(XAxisAddressName, initialVelocity,
                                tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXMinusYPlus:
                            return MoveContinuousMinus(XAxisAddressName, initialVelocity,
                                tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXPlusYMinus:
                            return MoveContinuousPlus(XAxisAddressName, initialVelocity,
                                tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXPlusYPlus:
                            return MoveContinuousPlus(XAxisAddressName, initialVelocity,
                                tmpSlewVelocity, accelRate, decelRate, motorSettlingDelay);
                    }
                    break;

                // YFirst moves only Y, in the direction named for Y in the move method.
                case MotionSequence.YFirst:
                    switch (moveMethod)
                    {
                        case MoveMethod.ContinuousXMinusYMinus:
                            return MoveContinuousMinus(YAxisAddressName, initialVelocity,
                                tmpSlewVelocitySecond, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXMinusYPlus:
                            return MoveContinuousPlus(YAxisAddressName, initialVelocity,
                                tmpSlewVelocitySecond, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXPlusYMinus:
                            return MoveContinuousMinus(YAxisAddressName, initialVelocity,
                                tmpSlewVelocitySecond, accelRate, decelRate, motorSettlingDelay);
                        case MoveMethod.ContinuousXPlusYPlus:
                            return MoveContinuousPlus(YAxisAddressName, initialVelocity,
                                tmpSlewVelocitySecond, accelRate, decelRate, motorSettlingDelay);
                    }
                    break;
            }
            // Sequences without a case here, such as MotionDisabled, send nothing and return
            // NoError.
            return LECResponse.NoError;
        }

        private LECResponse MoveXYHome(MotionSequence moveSequence)
        {
            LECResponse rVal;
            // Simultaneous homes X then Y, with each homing line sent without waiting for the
            // previous one to finish; a failure on X skips Y.
            switch (moveSequence)
            {
                case MotionSequence.MotionDisabled:
                    return LECResponse.NoError;

                case MotionSequence.XFirst:
                    return MoveHome(this.XAxisAddressName, Axis.X);

                case MotionSequence.YFirst:
                    return MoveHome(this.YAxisAddressName, Axis.Y);

                case MotionSequence.Simultaneous:
                    rVal = MoveHome(this.XAxisAddressName, Axis.X);
                    if (rVal != LECResponse.NoError)
                    {
                        return rVal;
                    }
                    return MoveHome(this.YAxisAddressName, Axis.Y);
            }
            return LECResponse.NoError;
        }

        //Stops both axes, reporting the first failure
        private LECResponse StopXYMove(int decelRate)
        {
            // Both stops are sent before either result is looked at, so an X failure does not keep
            // Y running; when both fail, the X error is returned.
            LECResponse xResponse = StopMove(this.XAxisAddressName, decelRate);
            LECResponse yResponse = StopMove(this.YAxisAddressName, decelRate);
            if (xResponse != LECResponse.NoError)
            {
                return xResponse;
            }
            if (yResponse != LECResponse.NoError)
            {
                return yResponse;
            }
            return LECResponse.NoError;
        }

        //Sends a command line to the drive and checks the acknowledge
        private LECResponse COMWriteLine(string commandString, int readTimeout)
        {
            // An empty command returns NoError without waiting on the gate or using the
            // connection.
            string response = null;
            if (commandString == "")
            {
                return LECResponse.NoError;
            }

            // The gate wait always uses twice the field readTimeout, 4000 ms, regardless of the
            // parameter; on expiry GateTimeout is returned and nothing is sent.
            if (!openGate.WaitOne(this.readTimeout * 2))
            {
                return LECResponse.GateTimeout;
            }

            try
            {
                // The parameter readTimeout hides the field: it is written into the line and, plus
                // 1000 ms, is how long the connection waits for the reply.
                LECResponse sendResult = ThisConnection.SendLine(writeLineHeader +
                    Convert.ToString(readTimeout) + "," + commandString, out response, true, readTimeout + 1000);
                if (sendResult != LECResponse.NoError)
                {
                    openGate.Set();
                    return sendResult;
                }

                // Field 0 must be "0"; otherwise it is converted and cast to LECResponse. Example:
                // "0" or "0,5" gives NoError, "0,?" gives ResponseError, "5,..." gives
                // (LECResponse)5; a non-numeric field 0 throws and the catch returns
                // ResponseError.
                string[] fields = response.Split(new char[] { ',' });
                if (fields[0] != "0")
                {
                    openGate.Set();
                    return (LECResponse)Convert.ToInt32(fields[0]);
                }
                // A "?" in the second field is the only reply content this method treats as a
                // rejection once the status field is "0".
                if (fields.Length > 1 && fields[1] == "?")
                {
                    openGate.Set();
                    return LECResponse.ResponseError;
                }

                openGate.Set();
                return LECResponse.NoError;
            }
            catch
            {
                openGate.Set();
                return LECResponse.ResponseError;
            }
        }

        //Sends a command line to the drive and returns the value it answered with
        private LECResponse COMWriteLineReadResult(string commandString, int readTimeout, out string returnString)
        {
            // An empty command sets an empty result and returns NoError without touching the gate
            // or the connection.
            string response = null;
            if (commandString == "")
            {
                returnString = "";
                return LECResponse.NoError;
            }

            // Same 4000 ms gate wait as COMWriteLine; on expiry the result is empty and nothing is
            // sent.
            if (!openGate.WaitOne(this.readTimeout * 2))
            {
                returnString = "";
                return LECResponse.GateTimeout;
            }

            try
            {
                // Unlike COMWriteLine, the connection waits exactly readTimeout, with no extra
                // 1000 ms.
                LECResponse sendResult = ThisConnection.SendLine(writeLineHeader +
                    Convert.ToString(readTimeout) + "," + commandString, out response, true, readTimeout);
                if (sendResult != LECResponse.NoError)
                {
                    openGate.Set();
                    returnString = "";
                    return sendResult;
                }

                string[] fields = response.Split(new char[] { ',' });
                if (fields[0] != "0")
                {
                    openGate.Set();
                    returnString = "";
                    return (LECResponse)Convert.ToInt32(fields[0]);
                }

                // Only field 1 is returned: "0,1200" yields "1200", anything after a second comma
                // is dropped, and a reply without a comma yields "". A "?" is passed back as the
                // value, not turned into an error.
                if (fields.Length > 1)
                {
                    returnString = fields[1];
                }
                else
                {
                    returnString = "";
                }

                openGate.Set();
                return LECResponse.NoError;
            }
            catch
            {
                returnString = "";
                openGate.Set();
                return LECResponse.ResponseError;
            }
        }

        //Translates a drive error code into a readable message, ignoring limit hits that are expected
        private string GetExtendedErrorInfo(MotorAxes currentAxis, string axisAddressName,
            MoveMethod moveMethod, int rawerrorCode, out int errorCode)
        {
            // homedOnce defaults to true and is looked up only for Home moves. GetHomedOnceFlags
            // starts its flags true, so a failed lookup counts as homed; a Y-axis error on any
            // motion type other than an XY table counts as not homed.
            bool homedOnce = true;
            if (moveMethod == MoveMethod.Home)
            {
                bool xHomedOnce = false;
                bool yHomedOnce = false;
                GetHomedOnceFlags(ref xHomedOnce, ref yHomedOnce);
                homedOnce = (currentAxis == MotorAxes.XAxis && xHomedOnce) ||
                    (MotionType == MotorType.XYTable && currentAxis == MotorAxes.YAxis && yHomedOnce);
            }

            // Limits the current move is expected to run into
            bool ignorePlusLimit = false;
            // The plus limit is expected during a Home move when homing with HardStopCCW, which
            // runs a MoveContinuousPlus, or when the axis was never homed, and during continuous
            // moves heading plus on this axis.
            if (moveMethod == MoveMethod.Home &&
                (this.HomingMethod == HomeMethod.HardStopCCW || !homedOnce))
            {
                ignorePlusLimit = true;
            }
            else if (currentAxis == MotorAxes.XAxis &&
                (moveMethod == MoveMethod.ContinuousXPlusYMinus || moveMethod == MoveMethod.ContinuousXPlusYPlus))
            {
                ignorePlusLimit = true;
            }
            else if (currentAxis == MotorAxes.YAxis &&
                (moveMethod == MoveMethod.ContinuousXMinusYPlus || moveMethod == MoveMethod.ContinuousXPlusYPlus))
            {
                ignorePlusLimit = true;
            }

            bool ignoreMinusLimit = false;
            // The minus limit is expected during a Home move when homing with HardStopCW or when
            // the axis was never homed, and during continuous moves heading minus on this axis.
            if (moveMethod == MoveMethod.Home &&
                (this.HomingMethod == HomeMethod.HardStopCW || !homedOnce))
            {
                ignoreMinusLimit = true;
            }
            else if (currentAxis == MotorAxes.XAxis &&
                (moveMethod == MoveMethod.ContinuousXMinusYMinus || moveMethod == MoveMethod.ContinuousXMinusYPlus))
            {
                ignoreMinusLimit = true;
            }
            else if (currentAxis == MotorAxes.YAxis &&
                (moveMethod == MoveMethod.ContinuousXMinusYMinus || moveMethod == MoveMethod.ContinuousXPlusYMinus))
            {
                ignoreMinusLimit = true;
            }

            // Swap the limits for inverted axes
            bool inverted = false;
            // For an inverted axis the two expected-limit flags trade places and the limit
            // messages below name the opposite switch, matching the exchanged limit bits in
            // GetStatus.
            if (currentAxis == MotorAxes.XAxis && xInvert)
            {
                inverted = true;
                bool swap = ignorePlusLimit;
                ignorePlusLimit = ignoreMinusLimit;
                ignoreMinusLimit = swap;
            }
            else if (currentAxis == MotorAxes.YAxis && yInvert)
            {
                inverted = true;
                bool swap = ignorePlusLimit;
                ignorePlusLimit = ignoreMinusLimit;
                ignoreMinusLimit = swap;
            }

            // errorCode starts as the raw code and is forced to 0 for an expected limit hit or a
            // code not listed, so callers then see 0 and an empty message.
            errorCode = rawerrorCode;
            string prefix = "Axis (" + axisAddressName + "): ";
            switch (rawerrorCode)
            {
                // Code 0 gives an empty message and leaves errorCode at 0.
                case 0:
                    return "";
                case 6:
                    return prefix + "I/O already set to this type";
                case 8:
                    return prefix + "Tried to set an I/O to an incorrect type";
                case 9:
                    return prefix + "Tried to write to I/O set to Input";
                case 10:
                    return prefix + "Illegal I/O number";
                case 11:
                    return prefix + "Incorrect CLOCK type";
                case 12:
                    return prefix + "Illegal trip / capture";
                case 20:
                    return prefix + "Tried to set unknown variable or flag";
                case 23:
                    return prefix + "Slew velocity is set less than or equal to Initial velocity";
                case 25:
                    return prefix + "Variable or flag is read only";
                case 26:
                    return prefix + "Cannot increment variable or flag";
                case 27:
                    return prefix + "Trip not defined";
                case 28:
                    return prefix + "WARNING! Trying to redefine a label or variable";
                case 29:
                    return prefix + "Trying to redefine a built in command";
                case 31:
                    return prefix + "Program label or user variable table is full";
                case 32:
                    return prefix + "Trying to set value of a label";
                case 33:
                    return prefix + "Trying to SET an instruction";
                case 34:
                    return prefix + "Trying to execute a variable or flag";
                case 35:
                    return prefix + "Trying to print illegal variable or flag";
                case 36:
                    return prefix + "Illegal motor count to encoder ratio";
                case 37:
                    return prefix + "Command, variable or flag not available in Command";
                case 38:
                    return prefix + "Missing parameter separator";
                case 39:
                    return prefix + "Trip on position and trip on relative distance not allowed together";
                case 60:
                    return prefix + "Not used";
                case 61:
                    return prefix + "Trying to set illegal BAUD rate";
                case 62:
                    return prefix + "IV already pending or IF flag already TRUE";
                case 70:
                    return prefix + "FLASH check sum failed";
                case 71:
                    return prefix + "Internal Temperature warning";
                case 72:
                    return prefix + "Internal Over Temperature fault";
                case 73:
                    return prefix + "Tried to SAVE while moving";
                case 74:
                    return prefix + "Tried to initialize or clear program while moving";
                case 75:
                    return prefix + "Linear Over Temperature warning";
                case 80:
                    return prefix + "HOME switch not defined";
                case 81:
                    return prefix + "HOME type not defined";
                case 82:
                    return prefix + "Went to both limits and did not find HOME";
                case 83:
                    // Example: X axis, ContinuousXPlusYPlus, not inverted: code 83 is suppressed
                    // to 0. With xInvert the suppression moves to code 84, and 83 reports "Reached
                    // minus LIMIT switch".
                    if (ignorePlusLimit)
                    {
                        errorCode = 0;
                        return "";
                    }
                    if (inverted)
                    {
                        return prefix + "Reached minus LIMIT switch";
                    }
                    return prefix + "Reached plus LIMIT switch";
                // Mirror of code 83: suppressed when the minus limit is expected, otherwise
                // reported as the minus switch, or as the plus switch on an inverted axis.
                case 84:
                    if (ignoreMinusLimit)
                    {
                        errorCode = 0;
                        return "";
                    }
                    if (inverted)
                    {
                        return prefix + "Reached plus LIMIT switch";
                    }
                    return prefix + "Reached minus LIMIT switch";
                case 85:
                    return prefix + "Move absolute or move relative not allowed duting HOME routine";
                case 86:
                    return prefix + "Stall detected";
                case 87:
                    return prefix + "JOG not allowed in clock mode";
                case 88:
                    return prefix + "Following error out of range";
                case 89:
                    return prefix + "Reserved";
                case 90:
                    return prefix + "Motion variables are too low, switching encoder on";
                case 91:
                    return prefix + "Motion stoipped by I/O set as STOP";
                case 92:
                    return prefix + "Position failed to stay within deadband";
                case 93:
                    return prefix + "Move relative or move absolute not allowed while correcting position of previous move";
                default:
                    // Codes not listed are reported as no error: errorCode 0 and an empty message.
                    errorCode = 0;
                    return "";
            }
        }
    }
}
