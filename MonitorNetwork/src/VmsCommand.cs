/*
 * Builds and sends the binary VMS requests used in monitor colour-temperature adjustment as V4
 * SDCP frames, and checks the replies. Every public send method goes through sendVms. sendVms
 * joins a command byte and a family byte into the 16-bit item code, sizes the data from the
 * encoded arguments, sets up the V4 header on the caller's SdcpPacket and passes the packet to
 * SdcpTcp.sendPacketV4. The toBytes overloads and convVmsFloatValue turn arguments into big-endian
 * bytes, and both rely on conv_endian. A reply is read only when the caller then calls
 * recvVmsPacket with the same packet, which overwrites the request in the shared data buffer. The
 * class keeps no state of its own, so one instance can serve any number of packets.
 */
using System;

namespace MonitorNetwork
{
    /// <summary>
    /// The binary "VMS" commands, sent as V4 frames (see SdcpPacket). Each send method builds one
    /// request in the caller's packet and writes it; recvVmsPacket then reads the reply into the
    /// same packet. Both return SdcpCommand.SdcpProcError values.
    ///
    /// Command code (V4 header bytes 9-10): high byte the command (VMS_* below), low byte the
    /// monitor family (FAMILY_* below); methods without a family suffix use FAMILY_BVM.
    /// Data of request and reply, all values big-endian:
    ///   0-1 command code (a reply echoes it)   2-3 reserved
    ///   4-5 error detail main/sub in an error reply (fixed: packetV4[37], [38])
    ///   6.. values (fixed for replies): int 4 bytes, short/UInt16 2 bytes, byte/bool 1 byte,
    ///       float 8 bytes (an IEEE double, see convVmsFloatValue).
    ///   Only the product information reply (ASCII model 12, version 7, serial 7 from data[2])
    ///   and the network switch reply (data[2]) use the bytes from 2 (fixed by the callers).
    /// Arguments go in the order of the method's parameters; the bias setters with a
    /// Bias_Setting_mode send R, G, B and then the mode as one byte (1 make matrix, 0 other).
    /// </summary>
    public class VmsCommand
    {
        /// <summary>
        /// Command bytes go in the high byte of the item code and in data[0]. sendVms pairs each
        /// one with a family byte, so VMS_SET_ADJUST_EXECUTE (0x10) with FAMILY_PVMX (0x04) goes
        /// out as code 0x1004.
        /// </summary>
        public const byte VMS_CONTROL_START = 0x01;
        /// <summary>
        /// Sent with no arguments. Its reply is one of the two read from data[2] instead of
        /// VMS_VALUE_INDEX.
        /// </summary>
        public const byte VMS_GET_PRODUCT_INFORMATION = 0x02;
        public const byte VMS_GET_PASSWORD_LOCK_STATUS = 0x03;
        public const byte VMS_GET_NETWORK_SWITCH = 0x04;
        public const byte VMS_GET_REGION_CONFIG = 0x05;
        /// <summary>
        /// The mode byte at data[6] of the reply is read through BVMxSetting, PVMSetting or
        /// LMDSetting.
        /// </summary>
        public const byte VMS_GET_TARGET_LUMINANCE_MODE = 0x06;
        /// <summary>
        /// Sent with no arguments; the set counterpart VMS_SET_SENSOR_CALIBRATION takes one exec
        /// byte.
        /// </summary>
        public const byte VMS_GET_SENSOR_CALIBRATION_STATUS = 0x07;
        public const byte VMS_SET_SENSOR_CALIBRATION = 0x08;
        /// <summary>
        /// One command byte serves all eight families; the exec byte picks the session step listed
        /// above the execute senders.
        /// </summary>
        public const byte VMS_SET_ADJUST_EXECUTE = 0x10;
        public const byte VMS_SET_INTERNAL_SIGNAL = 0x11;
        public const byte VMS_SET_CONTRAST_BRIGHT_HOLD = 0x12;
        public const byte VMS_SET_Y_ADJUSTMENT_MODE = 0x13;
        public const byte VMS_EXEC_CONTRAST_BRIGHT_Y_ADJUSTMENT = 0x14;
        public const byte VMS_EXEC_INTERNAL_SIGNAL_LEVEL_CALC = 0x15;
        /// <summary>
        /// Takes four UInt16 values, so its data length is 6 + 4 × 2 = 14.
        /// </summary>
        public const byte VMS_SET_TARGET_VALUE = 0x16;
        public const byte VMS_SET_USER_WB_GAIN = 0x17;
        public const byte VMS_GET_USER_WB_GAIN = 0x18;
        public const byte VMS_SET_USER_WB_BIAS = 0x19;
        public const byte VMS_GET_USER_WB_BIAS = 0x1A;
        /// <summary>
        /// The setter sends three 8-byte doubles, so its data length is 6 + 3 × 8 = 30.
        /// </summary>
        public const byte VMS_SET_PANEL_GAIN = 0x20;
        public const byte VMS_GET_PANEL_GAIN = 0x21;
        /// <summary>
        /// The setter sends three shorts of two bytes each, so its data length is 12.
        /// </summary>
        public const byte VMS_SET_PANEL_BIAS = 0x22;
        public const byte VMS_GET_PANEL_BIAS = 0x23;
        /// <summary>
        /// Sent only with FAMILY_LMDA and one short, giving a data length of 8.
        /// </summary>
        public const byte VMS_SET_BACKLIGHT = 0x24;
        /// <summary>
        /// Preset and colour temperature: data 6 user preset, 7 colour temperature, 8 VMS_SENSE to
        /// read them (the reply carries them at 6 and 7) or VMS_SET to set them.
        /// </summary>
        public const byte VMS_COLOR_TEMP = 0x25;

        /// <summary>
        /// Family bytes go in the low byte of the item code and in data[1]. The same command byte
        /// is a separate request for each family.
        /// </summary>
        public const byte FAMILY_BVM = 0x00;
        public const byte FAMILY_PVMA = 0x01;       // also the PvmaLmda commands
        public const byte FAMILY_LMDA = 0x02;
        public const byte FAMILY_BVMX = 0x03;
        public const byte FAMILY_PVMX = 0x04;
        public const byte FAMILY_BVMHX = 0x05;
        public const byte FAMILY_PVMXXX00 = 0x06;
        public const byte FAMILY_BVMHXXX10 = 0x07;
        /// <summary>
        /// Number of family codes, 0x00 to 0x07 above.
        /// </summary>
        public const int FAMILY_COUNT = 8;

        /// <summary>
        /// Byte values of the on/off arguments. The bool Y adjustment senders map true to VMS_ON
        /// (2) and false to VMS_OFF (1), so they never send 0.
        /// </summary>
        public const byte VMS_OFF = 0x01;
        public const byte VMS_ON = 0x02;
        /// <summary>
        /// VMS_SET and VMS_SENSE fill data[8] of VMS_COLOR_TEMP. They share values with VMS_OFF and
        /// VMS_RESPONSE_OK but belong to other fields.
        /// </summary>
        public const byte VMS_SET = 0x00;
        public const byte VMS_SENSE = 0x01;
        /// <summary>
        /// Values of the response code byte at packetV4[32]; recvVmsPacket does not look at it.
        /// </summary>
        public const byte VMS_RESPONSE_OK = 0x01;
        public const byte VMS_RESPONSE_ERROR = 0x00;

        /// <summary>
        /// Offsets into data, not into the frame. Add SDCP_V4_HEADER_SIZE (33) to index packetV4,
        /// so 4 becomes 37 and 6 becomes 39.
        /// </summary>
        public const int VMS_ERROR_MAIN_INDEX = 4;
        public const int VMS_ERROR_SUB_INDEX = 5;
        /// <summary>
        /// First argument byte of a request. sendVms starts its data length here, so a command
        /// without arguments still sends 6 data bytes.
        /// </summary>
        public const int VMS_VALUE_INDEX = 6;

        /// <summary>
        /// Sent as the last argument byte by the BVMX and PVMX bias setters. toBytes maps it to 1
        /// or 0, so the wire value is not the enum's own number.
        /// </summary>
        public enum Bias_Setting_mode
        {
            MAKE_MATRIX,
            OTHER_THAN_MAKE_MATRIX,
        }

        /// <summary>
        /// Mode byte of the target luminance mode reply (data[6]) on BVM models.
        /// </summary>
        public enum BVMxSetting
        {
            /// <summary>
            /// The values 1 to 4 are the same in all three mode enums. The byte alone does not say
            /// which enum applies; that depends on which family's monitor replied.
            /// </summary>
            PICTURE_PRE_1_SIGNAL_FORMAT_709 = 0x01,
            PICTURE_PRE_2_SIGNAL_FORMAT_709 = 0x02,
            PICTURE_PRE_1_SIGNAL_FORMAT_XYZ = 0x03,
            PICTURE_PRE_2_SIGNAL_FORMAT_XYZ = 0x04,
        }
        public enum PVMSetting
        {
            PICTURE_PRE_1_DRE_PLV_LATTICE_709 = 0x01,
            PICTURE_PRE_2_DRE_PLV_LATTICE_709 = 0x02,
            PICTURE_PRE_1_DRE_PLV_LATTICE_XYZ = 0x03,
            PICTURE_PRE_2_DRE_PLV_LATTICE_XYZ = 0x04,
        }
        public enum LMDSetting
        {
            PICTURE_PRE_1_DRE_PLV_LATTICE_709 = 0x01,
            PICTURE_PRE_2_DRE_PLV_LATTICE_709 = 0x02,
            PICTURE_PRE_1_DRE_PLV_LATTICE_XYZ = 0x03,
            PICTURE_PRE_2_DRE_PLV_LATTICE_XYZ = 0x04,
        }

        /// <summary>
        /// Reads one reply into packetV4. A read that fails (e.g. the connection was closed), or that
        /// brings no V4 reply frame with at least the six fixed data bytes, is an error.
        /// </summary>
        public int recvVmsPacket(SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            // The receive fills the packet's V4 header and shared data buffer in place, replacing
            // the request that was built there.
            if (!sdcpTcp.receivePacketV4(sdcpPacket))
            {
                return (int)SdcpCommand.SdcpProcError.SDCP_PROC_RECEIVE_ERROR;
            }
            // packetV4 rebuilds the frame from the stored header. Its length is 33 plus the data
            // length the reply declares, capped at 1024, and bytes 6 and 7 hold the packet's own
            // group and unit IDs.
            byte[] reply = sdcpPacket.packetV4;
            // Byte 0 tells a V4 frame (4) from a plain one (3), and byte 8 must be SDCP_RESPONSE.
            // The length test needs a declared data length of at least 6. A reply declaring 2
            // gives a 35-byte frame, under 39, and is a packet error.
            if (reply[SdcpPacket.INDEX_VERSION] != SdcpPacket.SDCP_VERSION_V4 ||
                reply[SdcpPacket.INDEX_REQUEST] != SdcpPacket.SDCP_RESPONSE ||
                reply.Length < SdcpPacket.SDCP_V4_HEADER_SIZE + VMS_VALUE_INDEX)
            {
                return (int)SdcpCommand.SdcpProcError.SDCP_PROC_PACKET_ERROR;
            }
            // The response code at byte 32 is not checked here. Success only means that a
            // well-formed reply arrived; callers read packetV4[32] and the error detail
            // themselves.
            return (int)SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS;
        }

        /// <summary>
        /// Turns a big-endian value from the wire into the host's order for BitConverter, and back.
        /// </summary>
        public byte[] conv_endian(byte[] bytes)
        {
            // The copy leaves the passed array untouched. The whole array is reversed, so it must
            // hold exactly one value.
            byte[] converted = (byte[])bytes.Clone();
            // On a big-endian host the copy is returned unchanged. On a little-endian host the
            // bytes are reversed, so int 300 turns from 2C 01 00 00 into 00 00 01 2C. Applying it
            // twice gives back the input.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(converted);
            }
            return converted;
        }

        /// <summary>
        /// An 8-byte float field is an IEEE 754 double, big-endian.
        /// </summary>
        public byte[] convVmsFloatValue(float value)
        {
            // The float is widened to double first, so 1.0f goes out as 3F F0 00 00 00 00 00 00,
            // always 8 bytes.
            return conv_endian(BitConverter.GetBytes((double)value));
        }
        public float reconvVmsFloatValue(byte[] bytes)
        {
            return (float)BitConverter.ToDouble(conv_endian(bytes), 0);
        }

        //---common -----------------------

        public int sendCommonControlStart(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            // A request with no arguments: the data is only the 6 fixed bytes and the code is
            // 0x0100.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_CONTROL_START, FAMILY_BVM);
        }

        public int sendGetProductInformation(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_PRODUCT_INFORMATION, FAMILY_BVM);
        }

        public int sendCommonColorTemperatureAdjustmentPasswordLockStatus(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_PASSWORD_LOCK_STATUS, FAMILY_BVM);
        }

        public int sendGetMonitorNetworkSwitch(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_NETWORK_SWITCH, FAMILY_BVM);
        }

        public int sendGetRejionConfig(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_REGION_CONFIG, FAMILY_BVM);
        }

        public int sendGetAutoColorTempAdjustTargetLuminamceMode(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_TARGET_LUMINANCE_MODE, FAMILY_BVM);
        }

        public int sendGetLuminanceSensorCalibrationExecutionStatus(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_SENSOR_CALIBRATION_STATUS, FAMILY_BVM);
        }

        public int sendSetLuminanceSensorCalibrationExecution(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            // exec fills data[6], so the data length is 7.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_SENSOR_CALIBRATION, FAMILY_BVM, toBytes(exec));
        }

        public int sendColorCustomizingColorTemp(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, bool is_sense, byte userPreset, byte colorTemp)
        {
            // data[6] holds the preset, data[7] the colour temperature and data[8] 1 to read or 0
            // to set, giving a data length of 9. The family is always BVM, and the preset and
            // temperature bytes are sent when sensing too.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_COLOR_TEMP, FAMILY_BVM, toBytes(userPreset), toBytes(colorTemp), toBytes(is_sense ? VMS_SENSE : VMS_SET));
        }

        //---adjustment session: 1 start, 2 user white balance start, 3 cancel, 4 end -----------------------

        public int sendSetAutoColorTempAdjustExecutBVM_EF(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            // The eight execute senders differ only in the family byte; here it is 0x00, giving
            // code 0x1000 and a data length of 7.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_ADJUST_EXECUTE, FAMILY_BVM, toBytes(exec));
        }

        public int sendSetAutoColorTempAdjustExecutPVMA_EF(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            // FAMILY_PVMA (0x01), code 0x1001.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_ADJUST_EXECUTE, FAMILY_PVMA, toBytes(exec));
        }

        public int sendSetAutoColorTempAdjustExecutLMDA_EF(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            // LMDA has its own family byte here. Internal signal, hold, targets and user white
            // balance for LMDA go through the PvmaLmda senders, which use FAMILY_PVMA.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_ADJUST_EXECUTE, FAMILY_LMDA, toBytes(exec));
        }

        public int sendSetAutoColorTempAdjustExecutBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_ADJUST_EXECUTE, FAMILY_BVMX, toBytes(exec));
        }

        public int sendSetAutoColorTempAdjustExecutPvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_ADJUST_EXECUTE, FAMILY_PVMX, toBytes(exec));
        }

        public int sendSetAutoColorTempAdjustExecutBvmhx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_ADJUST_EXECUTE, FAMILY_BVMHX, toBytes(exec));
        }

        public int sendSetAutoColorTempAdjustExecutPvmxxx00(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_ADJUST_EXECUTE, FAMILY_PVMXXX00, toBytes(exec));
        }

        public int sendSetAutoColorTempAdjustExecutBvmhxxx10(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_ADJUST_EXECUTE, FAMILY_BVMHXXX10, toBytes(exec));
        }

        //---internal signal: 1 gain, 2 bias, 3 backlight, 4 initial -----------------------

        public int sendSetAutoColorTempAdjInternalSignal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte signal)
        {
            // signal fills data[6]. There is no separate LMDA-family form; the PvmaLmda sender
            // below covers LMDA.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_INTERNAL_SIGNAL, FAMILY_BVM, toBytes(signal));
        }

        public int sendSetAutoColorTempAdjInternalSignalPvmaLmda(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte signal)
        {
            // Sends FAMILY_PVMA (0x01) for both PVMA and LMDA monitors.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_INTERNAL_SIGNAL, FAMILY_PVMA, toBytes(signal));
        }

        public int sendSetAutoColorTempAdjInternalSignalBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte signal)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_INTERNAL_SIGNAL, FAMILY_BVMX, toBytes(signal));
        }

        public int sendSetAutoColorTempAdjInternalSignalPvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte signal)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_INTERNAL_SIGNAL, FAMILY_PVMX, toBytes(signal));
        }

        public int sendSetAutoColorTempAdjInternalSignalBvmhx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte signal)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_INTERNAL_SIGNAL, FAMILY_BVMHX, toBytes(signal));
        }

        public int sendSetAutoColorTempAdjInternalSignalPvmxxx00(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte signal)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_INTERNAL_SIGNAL, FAMILY_PVMXXX00, toBytes(signal));
        }

        public int sendSetAutoColorTempAdjInternalSignalBvmhxxx10(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte signal)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_INTERNAL_SIGNAL, FAMILY_BVMHXXX10, toBytes(signal));
        }

        //---contrast and brightness hold: 1 off, 2 on -----------------------

        public int sendSetAutoColorTempAdjustContrastBrightHold(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte hold)
        {
            // Only four families have a hold sender. hold is passed through as a raw byte (1 off,
            // 2 on), not mapped from a bool.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_CONTRAST_BRIGHT_HOLD, FAMILY_BVM, toBytes(hold));
        }

        public int sendSetAutoColorTempAdjustContrastBrightHoldPvmaLmda(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte hold)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_CONTRAST_BRIGHT_HOLD, FAMILY_PVMA, toBytes(hold));
        }

        public int sendSetAutoColorTempAdjustContrastBrightHoldBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte hold)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_CONTRAST_BRIGHT_HOLD, FAMILY_BVMX, toBytes(hold));
        }

        public int sendSetAutoColorTempAdjustContrastBrightHoldPvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte hold)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_CONTRAST_BRIGHT_HOLD, FAMILY_PVMX, toBytes(hold));
        }

        //---Y adjustment mode: 1 off, 2 on; the bool forms send the same bytes -----------------------

        public int sendSetAutoColorTemperatureAdjustYAdjustmentMode(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte mode)
        {
            // The BVM form takes the raw byte, while the other families build it from a bool. Both
            // paths put 1 or 2 in data[6].
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_Y_ADJUSTMENT_MODE, FAMILY_BVM, toBytes(mode));
        }

        public int sendSetAutoColorTemperatureAdjustYAdjustmentModeBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, bool mode)
        {
            // true sends VMS_ON (2) and false sends VMS_OFF (1); the code is 0x1303.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_Y_ADJUSTMENT_MODE, FAMILY_BVMX, toBytes(mode ? VMS_ON : VMS_OFF));
        }

        public int sendSetAutoColorTemperatureAdjustYAdjustmentModePvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, bool mode)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_Y_ADJUSTMENT_MODE, FAMILY_PVMX, toBytes(mode ? VMS_ON : VMS_OFF));
        }

        public int sendSetAutoColorTemperatureAdjustYAdjustmentModeBvmhx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, bool mode)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_Y_ADJUSTMENT_MODE, FAMILY_BVMHX, toBytes(mode ? VMS_ON : VMS_OFF));
        }

        public int sendSetAutoColorTemperatureAdjustYAdjustmentModePvmxxx00(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, bool mode)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_Y_ADJUSTMENT_MODE, FAMILY_PVMXXX00, toBytes(mode ? VMS_ON : VMS_OFF));
        }

        public int sendSetAutoColorTemperatureAdjustYAdjustmentModeBvmhxxx10(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, bool mode)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_Y_ADJUSTMENT_MODE, FAMILY_BVMHXXX10, toBytes(mode ? VMS_ON : VMS_OFF));
        }

        //---executions: 1 execute -----------------------

        public int sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecution(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            // Code 0x1400, with exec in data[6].
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_CONTRAST_BRIGHT_Y_ADJUSTMENT, FAMILY_BVM, toBytes(exec));
        }

        public int sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_CONTRAST_BRIGHT_Y_ADJUSTMENT, FAMILY_BVMX, toBytes(exec));
        }

        public int sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionPvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_CONTRAST_BRIGHT_Y_ADJUSTMENT, FAMILY_PVMX, toBytes(exec));
        }

        public int sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmhx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_CONTRAST_BRIGHT_Y_ADJUSTMENT, FAMILY_BVMHX, toBytes(exec));
        }

        public int sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionPvmxxx00(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_CONTRAST_BRIGHT_Y_ADJUSTMENT, FAMILY_PVMXXX00, toBytes(exec));
        }

        public int sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmhxxx10(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_CONTRAST_BRIGHT_Y_ADJUSTMENT, FAMILY_BVMHXXX10, toBytes(exec));
        }

        public int sendSetAutoColorTemperatureAdjustInternalSignalLevelCalcExecution(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            // Only BVM, BVMX and PVMX have a sender for the internal signal level calculation.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_INTERNAL_SIGNAL_LEVEL_CALC, FAMILY_BVM, toBytes(exec));
        }

        public int sendSetAutoColorTemperatureAdjustInternalSignalLevelCalcExecutionBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_INTERNAL_SIGNAL_LEVEL_CALC, FAMILY_BVMX, toBytes(exec));
        }

        public int sendSetAutoColorTemperatureAdjustInternalSignalLevelCalcExecutionPvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte exec)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_EXEC_INTERNAL_SIGNAL_LEVEL_CALC, FAMILY_PVMX, toBytes(exec));
        }

        //---targets: x and y in thousandths, highlight and lowlight luminance -----------------------

        public int sendSetAutoColorTempAdjustTargetValue(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, UInt16 x, UInt16 y, UInt16 hi, UInt16 lo)
        {
            // data[6-7] holds x, [8-9] y, [10-11] highlight and [12-13] lowlight, each big-endian,
            // for a data length of 14. For example, x = 313 goes out as 01 39.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_TARGET_VALUE, FAMILY_BVM, toBytes(x), toBytes(y), toBytes(hi), toBytes(lo));
        }

        public int sendSetAutoColorTempAdjustTargetValuePvmaLmda(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, UInt16 x, UInt16 y, UInt16 hi, UInt16 lo)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_TARGET_VALUE, FAMILY_PVMA, toBytes(x), toBytes(y), toBytes(hi), toBytes(lo));
        }

        public int sendSetAutoColorTempAdjustTargetValueBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, UInt16 x, UInt16 y, UInt16 hi, UInt16 lo)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_TARGET_VALUE, FAMILY_BVMX, toBytes(x), toBytes(y), toBytes(hi), toBytes(lo));
        }

        public int sendSetAutoColorTempAdjustTargetValuePvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, UInt16 x, UInt16 y, UInt16 hi, UInt16 lo)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_TARGET_VALUE, FAMILY_PVMX, toBytes(x), toBytes(y), toBytes(hi), toBytes(lo));
        }

        public int sendSetAutoColorTempAdjustTargetValueBvmhx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, UInt16 x, UInt16 y, UInt16 hi, UInt16 lo)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_TARGET_VALUE, FAMILY_BVMHX, toBytes(x), toBytes(y), toBytes(hi), toBytes(lo));
        }

        public int sendSetAutoColorTempAdjustTargetValuePvmxxx00(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, UInt16 x, UInt16 y, UInt16 hi, UInt16 lo)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_TARGET_VALUE, FAMILY_PVMXXX00, toBytes(x), toBytes(y), toBytes(hi), toBytes(lo));
        }

        public int sendSetAutoColorTempAdjustTargetValueBvmhxxx10(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, UInt16 x, UInt16 y, UInt16 hi, UInt16 lo)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_TARGET_VALUE, FAMILY_BVMHXXX10, toBytes(x), toBytes(y), toBytes(hi), toBytes(lo));
        }

        //---user white balance: R, G, B as int -----------------------

        public int sendSetAutoColorTempAdjustUserWbGainVal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            // r, g and b take 4 bytes each, big-endian from data[6], for a data length of 18. A
            // negative value goes out in two's complement, so −1 is FF FF FF FF.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_GAIN, FAMILY_BVM, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendSetAutoColorTempAdjustUserWbGainValPvmaLmda(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_GAIN, FAMILY_PVMA, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendSetAutoColorTempAdjustUserWbGainValBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_GAIN, FAMILY_BVMX, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendSetAutoColorTempAdjustUserWbGainValPvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_GAIN, FAMILY_PVMX, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendSetAutoColorTempAdjustUserWbGainValBvmhx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_GAIN, FAMILY_BVMHX, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendSetAutoColorTempAdjustUserWbGainValPvmxxx00(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_GAIN, FAMILY_PVMXXX00, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendSetAutoColorTempAdjustUserWbGainValBvmhxxx10(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_GAIN, FAMILY_BVMHXXX10, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendGetAutoColorTempAdjustUserWbGainVal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            // Get requests carry no arguments; the values come back in the reply from data[6].
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_GAIN, FAMILY_BVM);
        }

        public int sendGetAutoColorTempAdjustUserWbGainValPvmaLmda(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_GAIN, FAMILY_PVMA);
        }

        public int sendGetAutoColorTempAdjustUserWbGainValBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_GAIN, FAMILY_BVMX);
        }

        public int sendGetAutoColorTempAdjustUserWbGainValPvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_GAIN, FAMILY_PVMX);
        }

        public int sendGetAutoColorTempAdjustUserWbGainValBvmhx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_GAIN, FAMILY_BVMHX);
        }

        public int sendGetAutoColorTempAdjustUserWbGainValPvmxxx00(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_GAIN, FAMILY_PVMXXX00);
        }

        public int sendGetAutoColorTempAdjustUserWbGainValBvmhxxx10(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_GAIN, FAMILY_BVMHXXX10);
        }

        public int sendSetAutoColorTempAdjustUserWbBiasVal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            // Same layout as the gain setter. The BVMX and PVMX bias setters at the end add a mode
            // byte.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_BIAS, FAMILY_BVM, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendSetAutoColorTempAdjustUserWbBiasValPvmaLmda(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_BIAS, FAMILY_PVMA, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendGetAutoColorTempAdjustUserWbBiasVal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_BIAS, FAMILY_BVM);
        }

        public int sendGetAutoColorTempAdjustUserWbBiasValPvmaLmda(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_BIAS, FAMILY_PVMA);
        }

        public int sendGetAutoColorTempAdjustUserWbBiasValBvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_BIAS, FAMILY_BVMX);
        }

        public int sendGetAutoColorTempAdjustUserWbBiasValPvmx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_BIAS, FAMILY_PVMX);
        }

        public int sendGetAutoColorTempAdjustUserWbBiasValBvmhx(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_BIAS, FAMILY_BVMHX);
        }

        public int sendGetAutoColorTempAdjustUserWbBiasValPvmxxx00(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_BIAS, FAMILY_PVMXXX00);
        }

        public int sendGetAutoColorTempAdjustUserWbBiasValBvmhxxx10(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_USER_WB_BIAS, FAMILY_BVMHXXX10);
        }

        //---panel correction and backlight -----------------------

        public int sendSetAutoColorTempAdjustPannelCorrectGainVal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, float r, float g, float b)
        {
            // Three 8-byte doubles from data[6], for a data length of 30.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_PANEL_GAIN, FAMILY_BVM, convVmsFloatValue(r), convVmsFloatValue(g), convVmsFloatValue(b));
        }

        public int sendGetAutoColorTempAdjustPannelCorrectGainVal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_PANEL_GAIN, FAMILY_BVM);
        }

        public int sendSetAutoColorTempAdjustPannelCorrectBiasVal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, short r, short g, short b)
        {
            // Each short takes 2 bytes, so −2 is FF FE; the data length is 12.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_PANEL_BIAS, FAMILY_BVM, toBytes(r), toBytes(g), toBytes(b));
        }

        public int sendGetAutoColorTempAdjustPannelCorrectBiasVal(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_GET_PANEL_BIAS, FAMILY_BVM);
        }

        public int sendSetAutoColorTempAdjBacklightValLmda(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, short backlight)
        {
            // Besides the LMDA execute sender, the only sender that uses FAMILY_LMDA; the data
            // length is 8.
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_BACKLIGHT, FAMILY_LMDA, toBytes(backlight));
        }
        /// <summary>
        /// mode comes first among the parameters but last on the wire. data[6-17] holds r, g and b,
        /// and data[18] is 1 for MAKE_MATRIX or 0 otherwise, for a data length of 19.
        /// </summary>
        public int sendSetAutoColorTempAdjustUserWbBiasValBvmx(Bias_Setting_mode mode, ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_BIAS, FAMILY_BVMX, toBytes(r), toBytes(g), toBytes(b), toBytes(mode));
        }

        public int sendSetAutoColorTempAdjustUserWbBiasValPvmx(Bias_Setting_mode mode, ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, int r, int g, int b)
        {
            return sendVms(ref sdcpTcp, sdcpPacket, VMS_SET_USER_WB_BIAS, FAMILY_PVMX, toBytes(r), toBytes(g), toBytes(b), toBytes(mode));
        }

        //---PRIVATE -----------------------
        private int sendVms(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket, byte command, byte family, params byte[][] values)
        {
            // Command in the high byte, family in the low byte: VMS_SET_TARGET_VALUE (0x16) with
            // FAMILY_BVMX (0x03) gives 0x1603.
            ushort code = (ushort)((command << 8) | family);
            // The length counts the 6 fixed bytes plus every encoded argument. It goes into header
            // bytes 12-13, which fix how many data bytes packetV4 sends.
            int length = VMS_VALUE_INDEX;
            foreach (byte[] value in values) length += value.Length;

            // This clears the whole shared data buffer, so any VMC or VMA payload or reply left in
            // the packet is lost. Data bytes 2-5 stay zero as the reserved and error fields of a
            // request.
            sdcpPacket.setupVmsPacketHeader(code, (UInt16)length);
            // data is the packet's own array, so the writes below are exactly what packetV4 sends.
            byte[] data = sdcpPacket.data;
            // data[0] and data[1] repeat the header's item code in the same big-endian order.
            data[0] = command;
            data[1] = family;
            int index = VMS_VALUE_INDEX;
            foreach (byte[] value in values)
            {
                // Arguments are laid back to back in parameter order, with no padding between
                // different sizes.
                Array.Copy(value, 0, data, index, value.Length);
                index += value.Length;
            }

            // This only sends; the reply stays unread until recvVmsPacket is called with the same
            // packet.
            if (!sdcpTcp.sendPacketV4(sdcpPacket))
            {
                return (int)SdcpCommand.SdcpProcError.SDCP_PROC_SEND_ERROR;
            }
            return (int)SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS;
        }

        /// <summary>
        /// The overload is chosen by static type. Byte arguments and the byte VMS_* constants take
        /// the one-byte form, while an int-typed argument sends 4 bytes even for a small value.
        /// </summary>
        private byte[] toBytes(int value) { return conv_endian(BitConverter.GetBytes(value)); }
        private byte[] toBytes(short value) { return conv_endian(BitConverter.GetBytes(value)); }
        private byte[] toBytes(UInt16 value) { return conv_endian(BitConverter.GetBytes(value)); }
        private byte[] toBytes(byte value) { return new byte[] { value }; }
        /// <summary>
        /// MAKE_MATRIX sends 1 and OTHER_THAN_MAKE_MATRIX sends 0, the reverse of their enum
        /// values.
        /// </summary>
        private byte[] toBytes(Bias_Setting_mode mode) { return new byte[] { (byte)(mode == Bias_Setting_mode.MAKE_MATRIX ? 1 : 0) }; }
    }
}
