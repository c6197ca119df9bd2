/*
 * Turns monitor commands into blocking request-and-reply calls. Each public method asks the shared
 * VmsCommand to build and send one request over the caller's SdcpTcp, then calls recvVmsPacket to
 * read the reply into the same SdcpPacket, and turns the outcome into an ErrorMsg code. A send
 * failure gives VMS_COMMAND_ERR and a receive failure gives VMS_RECEIVE_ERR. A reply whose
 * response byte is 0x00 is mapped through its main and sub error bytes to a specific VMS_EXE_ERR
 * code, and any pair not listed falls back to VMS_RECEIVE_ERR. Getters decode fields at fixed
 * offsets of sdcpPacket.data only after that check passes. Many methods differ only in the
 * model-specific send method and the one-byte selector they pass, and the next call on the same
 * packet replaces the reply that was read.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace BvmAutoWhiteBalanceTool
{
    public partial class ControlVmsCommand
    {
        /// <summary>
        /// The single VmsCommand used for every send, receive and byte conversion in the class. The
        /// methods keep no other state, so everything that changes between calls travels in the
        /// SdcpTcp and SdcpPacket that the caller passes in.
        /// </summary>
        MonitorNetwork.VmsCommand vms_command;
        /// <summary>
        /// Value that isNetworkSwitchLan compares with data[2] of its reply. Any other byte there
        /// leaves is_lan false.
        /// </summary>
        const byte SWITCH_LAN = 0x02;

        /// <summary>
        /// Creates the one VmsCommand that every method shares. No connection is opened here,
        /// because the caller supplies the SdcpTcp on each call.
        /// </summary>
        public ControlVmsCommand()
        {
            // Created once and never replaced, so all calls on one instance go through the same
            // VmsCommand object.
            vms_command = new MonitorNetwork.VmsCommand();
        }
		
        /// <summary>
        /// Reads the response code from packetV4[32] and the two error detail bytes from
        /// packetV4[37] and packetV4[38]. The guard 0x27 is 39, the smallest length at which index
        /// 38 exists. A shorter reply yields all three bytes as zero, so callers treat it as
        /// response 0x00 with main byte 0. That falls past every main-0x01 branch to
        /// VMS_RECEIVE_ERR instead of throwing IndexOutOfRangeException.
        /// </summary>
        private void get_check_code_packetV4(ref MonitorNetwork.SdcpPacket sdcpPacket, out byte respons_code, out byte check_code1, out byte check_code2)
        {
            // Example: a 39-byte reply passes the guard and bytes 32, 37 and 38 are read. A
            // 38-byte reply takes the else branch.
            if (sdcpPacket.packetV4.Length >= 0x27)
            {
                // Callers count only 0x00 here as a failure. Any other value, not just 0x01, lets
                // the command succeed.
                respons_code = sdcpPacket.packetV4[32];
                // Main error byte. Every mapping in this class expects 0x01 here before it looks
                // at the sub byte.
                check_code1 = sdcpPacket.packetV4[37];
                // Sub error byte. It picks the specific VMS_EXE_ERR code when the main byte is
                // 0x01.
                check_code2 = sdcpPacket.packetV4[38];
                
                // Writes the length and the three bytes in hex to the debug listeners only.
                // Debug.WriteLine is compiled out of builds without the DEBUG symbol, so release
                // builds log nothing here.
                System.Diagnostics.Debug.WriteLine("VMS_Packect Length[{0:X2}]/Response[{1:X2}]/cd1[{2:X2}]/cd2[{3:X2}]",
                    sdcpPacket.packetV4.Length, respons_code, check_code1, check_code2);
            }
            else
            {
                // On a short reply only the length is logged, in decimal, so it can be compared
                // with the 39-byte minimum.
                System.Diagnostics.Debug.WriteLine("VMS_Packect Length:{0}", sdcpPacket.packetV4.Length);
                // Zero in all three outputs meets the out contract and sends every caller down its
                // error path, which ends in VMS_RECEIVE_ERR.
                respons_code = 0;
                check_code1 = 0;
                check_code2 = 0;
            }
        }
        /// <summary>
        /// Sends the common control start request and checks the reply itself, without
        /// get_check_code_packetV4. Two rules differ from the other commands. The lock pair
        /// 0x01/0x27 is tested first and wins whatever the response byte holds. After that, success
        /// needs the response byte to be exactly 0x01, while elsewhere any non-zero value passes.
        /// </summary>
        public int execCommonControlStart(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            // Holds the VmsCommand result until the last step, then only ErrorMsg codes are
            // returned.
            int ret;
            // A send failure returns at once, so recvVmsPacket is not called for this request.
            ret = vms_command.sendCommonControlStart(ref sdcpTcp, sdcpPacket);
            // SDCP_PROC_SUCCESS is cast to int because the send and receive methods report their
            // outcome as a plain int.
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            // Fills the same sdcpPacket with the reply. The bytes read at 32, 37 and 38 below come
            // from that packet.
            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            // Only a successful receive reaches the byte checks, and a failed one skips them and
            // returns VMS_RECEIVE_ERR.
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                // Indexes packetV4 directly, with no length guard, so the reply must hold at least
                // 39 bytes. A shorter array throws here instead of returning an ErrorMsg code.
                byte cmdMainIndex = sdcpPacket.packetV4[37];
                byte cmdSubIndex = sdcpPacket.packetV4[38];
                // The lock test runs before the status test, so a locked device reports
                // VMS_LOCKED_ERR, not VMS_RECEIVE_ERR.
                if (cmdMainIndex == 0x01 && cmdSubIndex == 0x27)
                {
                    // Device communication locked.
                    return ErrorMsg.VMS_LOCKED_ERR;
                }

                // Read only after the lock test has passed.
                byte resCode = sdcpPacket.packetV4[32];
                // Values 0x00, 0x02 and above all count as failure here. Only 0x01 lets the method
                // reach MNW_NO_ERROR.
                if (resCode != 0x01)
                {
                    // Command response status error.
                    return ErrorMsg.VMS_RECEIVE_ERR;
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Reached only with a received reply that is neither locked nor carries a status other
            // than 0x01.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Queries the model name, software version and serial number, and splits them out of one
        /// 26-byte ASCII field that starts at data[2]. The outputs start as null and stay null for
        /// any layout the parser does not recognise, yet the method still returns MNW_NO_ERROR.
        /// Callers must therefore test each string before use. The response byte is not checked
        /// here, so only a transport failure gives an error code.
        /// </summary>
        public int execCommonGetProductInformation(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out string modelName, out string softwareVersion, out string serialNumber)
        {
            // Set before anything else so that the send and receive failure returns also leave all
            // three outputs null.
            modelName = null;
            softwareVersion = null;
            serialNumber = null;

            int ret;
            // A send failure returns VMS_COMMAND_ERR with all three strings still null.
            ret = vms_command.sendGetProductInformation(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            // The reply lands in sdcpPacket.data, from which the 26 bytes below are copied.
            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
				// Fixed width: the field is always taken as 26 bytes, whatever the reply length
				// says.
				byte[] dataBytes = new byte[26];
                // Copies data[2] through data[27]. The data array must be at least 28 bytes long,
                // or Array.Copy throws ArgumentException.
                Array.Copy(sdcpPacket.data, 2, dataBytes, 0, 26);
                // Encoding.ASCII decodes each byte to one char and turns bytes above 0x7F into
                // '?'. The string therefore has exactly 26 chars, and the lengths tested below
                // equal byte counts.
                string dataString = System.Text.Encoding.ASCII.GetString(dataBytes, 0, 26);
                
                // NUL bytes separate the fields. Runs of NULs and trailing padding give empty
                // pieces, for example "AB\0CD\0EF\0\0" splits into "AB", "CD", "EF", "" and "".
                List<string> dataStrings = new List<string>(dataString.Split('\x00')).ToList();
                // After the empty pieces are removed, the count reflects only fields that hold
                // text. The example above drops to three, and an all-NUL field drops to zero,
                // which leaves every output null.
                dataStrings.RemoveAll(s => s == "");
                
                // With three or more fields, the first three are taken in order as model, version
                // and serial, and any further fields are ignored.
                if(dataStrings.Count >= 3)
                {
                    modelName = dataStrings[0];
                    softwareVersion = dataStrings[1];
                    serialNumber = dataStrings[2];
                }
                else if(dataStrings.Count == 2)
                {
                    // Two fields mean that one separator was missing. If the first field is longer
                    // than 12 chars, model and version are taken as run together. A 19-char first
                    // field, for example, gives a 12-char model and a 7-char version, and the
                    // second field becomes the serial.
                    if(dataStrings[0].Length > 12)
                    {
                        modelName = dataStrings[0].Substring(0, 12);
                        // Takes everything after char 12 of the first field, so the version length
                        // is the first field's length minus 12.
                        softwareVersion = dataStrings[0].Substring(12, dataStrings[0].Length-12);
                        serialNumber = dataStrings[1];
                    }
                    else if(dataStrings[1].Length > 7)
                    {
                        // Otherwise the model stands alone and the second field holds version and
                        // serial run together. A 10-char second field gives a 7-char version and a
                        // 3-char serial. If the first field has 12 chars or fewer and the second
                        // has 7 or fewer, all three outputs stay null.
                        modelName = dataStrings[0];
                        softwareVersion = dataStrings[1].Substring(0, 7);
                        serialNumber = dataStrings[1].Substring(7, dataStrings[1].Length-7);
                    }
                }
                else if(dataStrings.Count == 1)
                {
                    // A single field is split only when it fills all 26 bytes with no NUL, as 12
                    // chars of model, 7 of version and 7 of serial, since 12 + 7 + 7 = 26. A
                    // single field of any other length leaves the outputs null.
                    if(dataStrings[0].Length == 26)
                    {
                        modelName = dataStrings[0].Substring(0, 12);
                        softwareVersion = dataStrings[0].Substring(12, 7);
                        serialNumber = dataStrings[0].Substring(19, 7);
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Returned both when the strings were parsed and when the layout was not recognised.
            // Only the null outputs tell the two cases apart.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Sends the auto color temperature adjust request through the BVM_EF send method with
        /// selector 0x01. The user WB, cancel and end variants below send 0x02, 0x03 and 0x04. The
        /// reply check here is written inline rather than shared with recvVmsPacket_WithErrorCheck,
        /// so the pair 0x01/0x2C is not listed and ends in VMS_RECEIVE_ERR.
        /// </summary>
        public int execStartAutoColorTemperatureAdjustBVM_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The selector is the only thing that differs among the four BVM_EF adjust methods.
            // The send method and the connection are the same.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBVM_EF(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            // Receives into the packet that the request was built in, so the request bytes are
            // replaced by the reply.
            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Passes the packet by ref to read bytes 32, 37 and 38. A reply under 39 bytes
                // yields zeros and ends in VMS_RECEIVE_ERR below.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Only 0x00 triggers the error mapping. Any other response byte drops through to
                // MNW_NO_ERROR with no data read.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Covers a main byte other than 0x01, such as the zero from a short reply,
                        // and a sub byte that no branch above maps.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // A successful adjust command returns no values, and the reply stays in sdcpPacket.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// The same BVM_EF adjust request as the start method, but with selector 0x02. The inline
        /// mapping is identical, so the pair 0x01/0x2C reports VMS_RECEIVE_ERR here, while the
        /// PVMA_EF and later variants map it to VMS_EXE_ERR_INVALID_COLOR_TEMP through the shared
        /// helper.
        /// </summary>
        public int execStartUserWbAdjustBVM_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Selector 0x02 is the only byte that separates this request from
            // execStartAutoColorTemperatureAdjustBVM_EF.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBVM_EF(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Same status read as in the start method. A zero response byte leads to the
                // mapping below.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Main byte not 0x01, or a sub byte outside the five listed, gives the
                        // generic receive error.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Any non-zero response byte counts as success.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x03 on the BVM_EF adjust request. One mapping differs from the other BVM_EF
        /// methods: the pair 0x01/0x03 returns VMS_RECEIVE_ERR instead of
        /// VMS_EXE_ERR_INVALID_SETTING. A caller cannot tell that refusal from a transport failure
        /// by the code alone.
        /// </summary>
        public int execCancelAutoColorTemperatureAdjustBVM_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Uses the same send method as start and end, with only the selector changed.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBVM_EF(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // The status bytes come from the raw packet as in the other BVM_EF methods.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // Status error. Not in adjusting white level status.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Besides unknown pairs, this return shares its code with the 0x01/0x03
                        // case above.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // A non-zero response byte ends the cancel step with no data read.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x04 on the BVM_EF adjust request. Unlike the cancel method, the pair 0x01/0x03
        /// here gives VMS_EXE_ERR_INVALID_SETTING, matching start and user WB.
        /// </summary>
        public int execEndAutoColorTemperatureAdjustBVM_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The final selector of the four. The start, user WB, cancel and end methods pass 0x01
            // to 0x04 in that order.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBVM_EF(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Reads the status bytes from the end-step reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unmapped pairs, and a main byte other than 0x01, report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // No values are decoded on success.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Most model-specific wrappers from here on have two steps. They send through the model's
        /// own VmsCommand method, then hand the reply to recvVmsPacket_WithErrorCheck. Selector
        /// 0x01 matches the BVM_EF start, and the method returns whatever the helper produces, so a
        /// send failure is the only code it makes itself.
        /// </summary>
        public int execStartAutoColorTemperatureAdjustPVMA_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The PVMA_EF send method receives the same selector values, 0x01 to 0x04, as the
            // BVM_EF one.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPVMA_EF(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            // The connection is passed on by ref, and the helper then gives it to recvVmsPacket by
            // value.
            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            // Returns the helper's code unchanged. This is MNW_NO_ERROR for any non-zero response
            // byte.
            return ret;
        }

        /// <summary>
        /// Shared reply check for wrappers that decode no data. It receives into sdcpPacket, reads
        /// the status bytes through get_check_code_packetV4, and returns MNW_NO_ERROR for any
        /// non-zero response byte. For response 0x00 it maps main 0x01 with sub 0x20, 0x03, 0x24,
        /// 0x22, 0x21 or 0x2C to a specific code, and everything else to VMS_RECEIVE_ERR. It only
        /// receives, so the request must already have been sent on the same connection.
        /// </summary>
        public int recvVmsPacket_WithErrorCheck(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            // A receive failure skips the status check and returns VMS_RECEIVE_ERR from the else
            // branch.
            int ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // A reply shorter than 39 bytes yields response 0x00 with main 0, which leads to
                // VMS_RECEIVE_ERR.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Only a zero response byte is inspected further, so values such as 0x01 or 0x02
                // both mean success.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x2C == resCodeSub))
                    {
                        // can not exec by bias waste over
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else
                    {
                        // Reached for a main byte other than 0x01, such as the zeros from a short
                        // reply, and for sub bytes outside the six listed.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success carries no decoded data. Callers that need values must read sdcpPacket
            // themselves before the next command reuses it.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x02 through the PVMA_EF send method. The error mapping comes from
        /// recvVmsPacket_WithErrorCheck, so unlike the BVM_EF user WB path it also recognises sub
        /// 0x2C.
        /// </summary>
        public int execStartUserWbAdjustPVMA_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The selector byte goes to the model-specific send method unchanged.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPVMA_EF(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            // Shared check, so the pair 0x01/0x03 gives VMS_EXE_ERR_INVALID_SETTING.
            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x03 for PVMA_EF. Through the shared helper, the pair 0x01/0x03 maps to
        /// VMS_EXE_ERR_INVALID_SETTING, not the VMS_RECEIVE_ERR that
        /// execCancelAutoColorTemperatureAdjustBVM_EF returns for the same bytes.
        /// </summary>
        public int execCancelAutoColorTemperatureAdjustPVMA_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The same PVMA_EF send method as start, with only the selector changed.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPVMA_EF(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 for PVMA_EF, with the shared reply check.
        /// </summary>
        public int execEndAutoColorTemperatureAdjustPVMA_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The final step of the PVMA_EF sequence, whose selectors run 0x01 to 0x04.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPVMA_EF(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the LMDA_EF send method. Apart from the send method it matches the
        /// PVMA_EF start, and it returns the code from recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execStartAutoColorTemperatureAdjustLMDA_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Only the name of the send method separates this from the PVMA_EF start.
            ret = vms_command.sendSetAutoColorTempAdjustExecutLMDA_EF(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the LMDA_EF send method, with the shared reply check.
        /// </summary>
        public int execStartUserWbAdjustLMDA_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Same send method as the LMDA_EF start, with 0x02 in place of 0x01.
            ret = vms_command.sendSetAutoColorTempAdjustExecutLMDA_EF(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x03 through the LMDA_EF send method. The shared helper maps the pair 0x01/0x03
        /// to VMS_EXE_ERR_INVALID_SETTING.
        /// </summary>
        public int execCancelAutoColorTemperatureAdjustLMDA_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The cancel selector, passed to the same LMDA_EF send method.
            ret = vms_command.sendSetAutoColorTempAdjustExecutLMDA_EF(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the LMDA_EF send method. It returns MNW_NO_ERROR when the reply's
        /// response byte is non-zero.
        /// </summary>
        public int execEndAutoColorTemperatureAdjustLMDA_EF(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The end selector, sent on the caller's connection like the other three.
            ret = vms_command.sendSetAutoColorTempAdjustExecutLMDA_EF(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Bvmx send method. The reply is judged by
        /// recvVmsPacket_WithErrorCheck, and the return value is that helper's code, or
        /// VMS_COMMAND_ERR if the send fails.
        /// </summary>
        public int execStartAutoColorTemperatureAdjustBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The Bvmx group uses the same four selectors as the groups above.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Bvmx send method, with the shared reply check.
        /// </summary>
        public int execStartUserWbAdjustBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The user WB selector for Bvmx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmx(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x03 through the Bvmx send method. The reply is mapped by the shared helper,
        /// including sub 0x2C.
        /// </summary>
        public int execCancelAutoColorTemperatureAdjustBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The cancel selector for Bvmx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmx(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Bvmx send method, with the shared reply check.
        /// </summary>
        public int execEndAutoColorTemperatureAdjustBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The end selector for Bvmx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmx(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Pvmx send method. The structure is the same as the Bvmx start,
        /// and only the send method differs.
        /// </summary>
        public int execStartAutoColorTemperatureAdjustPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The Pvmx group also uses the four selectors 0x01 to 0x04.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Pvmx send method, with the shared reply check.
        /// </summary>
        public int execStartUserWbAdjustPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The user WB selector for Pvmx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPvmx(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x03 through the Pvmx send method. The pair 0x01/0x03 maps to
        /// VMS_EXE_ERR_INVALID_SETTING through the helper.
        /// </summary>
        public int execCancelAutoColorTemperatureAdjustPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The cancel selector for Pvmx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPvmx(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Pvmx send method, with the shared reply check.
        /// </summary>
        public int execEndAutoColorTemperatureAdjustPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The end selector for Pvmx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPvmx(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Bvmhx send method, judged by recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execStartAutoColorTemperatureAdjustBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The Bvmhx group follows the same selector order as the other model groups.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmhx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Bvmhx send method, with the shared reply check.
        /// </summary>
        public int execStartUserWbAdjustBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The user WB selector for Bvmhx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmhx(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x03 through the Bvmhx send method, with the shared reply check.
        /// </summary>
        public int execCancelAutoColorTemperatureAdjustBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The cancel selector for Bvmhx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmhx(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Bvmhx send method, with the shared reply check.
        /// </summary>
        public int execEndAutoColorTemperatureAdjustBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The end selector for Bvmhx.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmhx(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Pvmxxx00 send method, judged by recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execStartAutoColorTemperatureAdjustPvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The Pvmxxx00 group uses the same selector values as the others.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPvmxxx00(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Pvmxxx00 send method, with the shared reply check.
        /// </summary>
        public int execStartUserWbAdjustPvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The user WB selector for Pvmxxx00.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPvmxxx00(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x03 through the Pvmxxx00 send method, with the shared reply check.
        /// </summary>
        public int execCancelAutoColorTemperatureAdjustPvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The cancel selector for Pvmxxx00.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPvmxxx00(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Pvmxxx00 send method, with the shared reply check.
        /// </summary>
        public int execEndAutoColorTemperatureAdjustPvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The end selector for Pvmxxx00.
            ret = vms_command.sendSetAutoColorTempAdjustExecutPvmxxx00(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Bvmhxxx10 send method, judged by recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execStartAutoColorTemperatureAdjustBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The Bvmhxxx10 group is the last to follow the 0x01 to 0x04 pattern.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmhxxx10(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Bvmhxxx10 send method, with the shared reply check.
        /// </summary>
        public int execStartUserWbAdjustBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The user WB selector for Bvmhxxx10.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmhxxx10(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x03 through the Bvmhxxx10 send method, with the shared reply check.
        /// </summary>
        public int execCancelAutoColorTemperatureAdjustBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The cancel selector for Bvmhxxx10.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmhxxx10(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Bvmhxxx10 send method, with the shared reply check.
        /// </summary>
        public int execEndAutoColorTemperatureAdjustBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The end selector for Bvmhxxx10.
            ret = vms_command.sendSetAutoColorTempAdjustExecutBvmhxxx10(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the internal signal request with selector 0x01. Bias, backlight and initial
        /// setting pass 0x02, 0x03 and 0x04 to the same send method. The inline mapping lists subs
        /// 0x20, 0x03, 0x24 and 0x21 only. A reply with the pair 0x01/0x22 therefore returns
        /// VMS_RECEIVE_ERR here, while the suffixed variants return
        /// VMS_EXE_ERR_INVALID_INPUT_SOURCE for it.
        /// </summary>
        public int execAutoColorTemperatureAdjustGainSetting(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The selector picks the kind of setting, and all four use
            // sendSetAutoColorTempAdjInternalSignal.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignal(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
				// Reads response, main and sub bytes from the raw reply, with zeros for a reply
				// shorter than 39 bytes.
				get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // A non-zero response byte skips the mapping and returns MNW_NO_ERROR.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Includes sub 0x22 and sub 0x2C, neither of which this method lists.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // No reply data is decoded for this setting.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x02 on the internal signal request, with the same four-entry inline mapping as
        /// the gain method, so sub 0x22 also falls to VMS_RECEIVE_ERR.
        /// </summary>
        public int execAutoColorTemperatureAdjustBiasSetting(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Only the selector differs from the gain setting call.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignal(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
				// Same status read as the gain method.
				get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);

                // Zero response byte: the pairs below decide the code.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unlisted pairs and main bytes other than 0x01 give VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Any non-zero response byte ends here.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x03 on the internal signal request. Among the suffixed groups only PvmaLmda
        /// also sends 0x03. The Bvmx, Pvmx, Bvmhx, Pvmxxx00 and Bvmhxxx10 groups shown here send
        /// 0x01, 0x02 and 0x04 only.
        /// </summary>
        public int execAutoColorTemperatureAdjustBacklightSetting(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The backlight selector.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignal(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the backlight reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unlisted pairs, including 0x01/0x22, report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // No data is read back for the backlight setting.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x04 on the internal signal request, with the same inline mapping as the other
        /// three unsuffixed setting methods.
        /// </summary>
        public int execAutoColorTemperatureAdjustInitialSetting(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The initial setting selector.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignal(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the initial setting reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Generic error for anything not matched above.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success means only that the response byte was non-zero.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x01 through the PvmaLmda internal signal send method. The reply goes through
        /// recvVmsPacket_WithErrorCheck, so sub 0x22 maps to VMS_EXE_ERR_INVALID_INPUT_SOURCE here,
        /// unlike the unsuffixed gain method.
        /// </summary>
        public int execAutoColorTemperatureAdjustGainSettingPvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The PvmaLmda send method takes the same selector values as the unsuffixed one.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmaLmda(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the PvmaLmda internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustBiasSettingPvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The bias selector for PvmaLmda.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmaLmda(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x03 through the PvmaLmda internal signal send method. This is the only
        /// suffixed backlight setting shown.
        /// </summary>
        public int execAutoColorTemperatureAdjustBacklightSettingPvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The backlight selector for PvmaLmda.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmaLmda(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the PvmaLmda internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustInitialSettingPvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The initial setting selector for PvmaLmda.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmaLmda(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Bvmx internal signal send method, judged by
        /// recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execAutoColorTemperatureAdjustGainSettingBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The Bvmx internal signal methods pass 0x01, 0x02 and 0x04.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Bvmx internal signal send method, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustBiasSettingBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The bias selector for Bvmx.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmx(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Bvmx internal signal send method. The Bvmx group has no 0x03
        /// method.
        /// </summary>
        public int execAutoColorTemperatureAdjustInitialSettingBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // 0x04 follows 0x02 directly in this group.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmx(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Pvmx internal signal send method, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustGainSettingPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The gain selector for Pvmx.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Pvmx internal signal send method, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustBiasSettingPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The bias selector for Pvmx.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmx(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Pvmx internal signal send method. Like Bvmx, this group skips
        /// 0x03.
        /// </summary>
        public int execAutoColorTemperatureAdjustInitialSettingPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The initial setting selector for Pvmx.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmx(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Bvmhx internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustGainSettingBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The gain selector for Bvmhx.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmhx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Bvmhx internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustBiasSettingBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The bias selector for Bvmhx.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmhx(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Bvmhx internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustInitialSettingBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The initial setting selector for Bvmhx.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmhx(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Pvmxxx00 internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustGainSettingPvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The gain selector for Pvmxxx00.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmxxx00(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Pvmxxx00 internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustBiasSettingPvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The bias selector for Pvmxxx00.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmxxx00(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Pvmxxx00 internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustInitialSettingPvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The initial setting selector for Pvmxxx00.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalPvmxxx00(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Bvmhxxx10 internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustGainSettingBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The gain selector for Bvmhxxx10.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmhxxx10(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Bvmhxxx10 internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustBiasSettingBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The bias selector for Bvmhxxx10.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmhxxx10(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x04 through the Bvmhxxx10 internal signal send method, with the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustInitialSettingBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The initial setting selector for Bvmhxxx10.
            ret = vms_command.sendSetAutoColorTempAdjInternalSignalBvmhxxx10(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends three float gains for the panel correction. The VmsCommand send method encodes
        /// them, and the inline reply check lists subs 0x20, 0x03 and 0x21 only. A PC-input refusal
        /// (0x22) or a manual color temperature refusal (0x24) therefore reports VMS_RECEIVE_ERR.
        /// </summary>
        public int execSetAutoColorTemperaturePanelCorrectGainValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, float r_data, float g_data, float b_data)
        {
            int ret;
            // The r, g, b order of the arguments is kept as given. How each float becomes bytes is
            // decided in sendSetAutoColorTempAdjustPannelCorrectGainVal.
            ret = vms_command.sendSetAutoColorTempAdjustPannelCorrectGainVal(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the reply to the gain write.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Non-zero response byte: the write is treated as accepted.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Includes 0x01/0x22 and 0x01/0x24, which this method does not list.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // No value is read back, so a caller that wants to confirm the write uses
            // execGetAutoColorTemperaturePanelCorrectGainValue.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads the three panel correction gains. Each is 8 bytes of reply data converted by
        /// reconvVmsFloatValue. The outputs are 0.0f on every error return, so a zero gain cannot
        /// be told apart from a failure without the return code.
        /// </summary>
        public int execGetAutoColorTemperaturePanelCorrectGainValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out float r_data, out float g_data, out float b_data)
        {
            // Zeroed first so that every early return leaves defined outputs.
            r_data = 0.0f; g_data = 0.0f; b_data = 0.0f;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustPannelCorrectGainVal(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // The status is checked before any data is decoded, so an error reply never
                // reaches the copies below.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Subs 0x20, 0x03, 0x21 and 0x22 are mapped for this read. 0x24 is not.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Unlisted pairs stop decoding and return VMS_RECEIVE_ERR with the outputs
                        // still 0.0f.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Three 8-byte blocks start at data[6], data[14] and data[22], so data must hold
                // at least 30 bytes or Array.Copy throws.
                byte[] r_data_bytes = new byte[8];
                byte[] g_data_bytes = new byte[8];
                byte[] b_data_bytes = new byte[8];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 8);
                // The temporary names cross twice. data[14..21] is copied into b_data_bytes but
                // decoded into g_data, and data[22..29] is copied into g_data_bytes but decoded
                // into b_data. The reply order is R, G, B, and changing only one of the paired
                // lines would swap G and B.
                Array.Copy(sdcpPacket.data, 14, b_data_bytes, 0, 8);
                Array.Copy(sdcpPacket.data, 22, g_data_bytes, 0, 8);
                // reconvVmsFloatValue turns each 8-byte block into the float that is returned.
                r_data = vms_command.reconvVmsFloatValue(r_data_bytes);
                // Reads the block from offset 14, so g_data holds the second value in the reply.
                g_data = vms_command.reconvVmsFloatValue(b_data_bytes);
                // Reads the block from offset 22, so b_data holds the third value in the reply.
                b_data = vms_command.reconvVmsFloatValue(g_data_bytes);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Reached only after all three gains have been decoded.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Sends three 16-bit bias values for the panel correction. The inline reply check matches
        /// the gain write, with subs 0x20, 0x03 and 0x21, and everything else falls to
        /// VMS_RECEIVE_ERR.
        /// </summary>
        public int execSetAutoColorTemperaturePanelCorrectBiasValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, short r_data, short g_data, short b_data)
        {
            int ret;
            // Values are passed as short. Encoding them into the request is left to
            // sendSetAutoColorTempAdjustPannelCorrectBiasVal.
            ret = vms_command.sendSetAutoColorTempAdjustPannelCorrectBiasVal(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the reply to the bias write.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Only response 0x00 is treated as a refusal.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Also covers 0x01/0x22, which is not listed for this write.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Accepted write. Nothing is read back.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads the three panel correction biases as signed 16-bit values from data[6], data[8]
        /// and data[10]. Every error return leaves them 0, and data must hold at least 12 bytes.
        /// </summary>
        public int execGetAutoColorTemperaturePanelCorrectBiasValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out short r_data, out short g_data, out short b_data)
        {
            // Zeroed before any network work so that all failure returns give zeros.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustPannelCorrectBiasVal(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status is checked before the data, as in the gain read.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Subs 0x20, 0x03, 0x22 and 0x21 are mapped for this read.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unlisted pairs end the call before any bytes are decoded.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Each value is 2 bytes. The arrays are filled from consecutive offsets 6, 8 and
                // 10.
                byte[] r_data_bytes = new byte[2];
                byte[] g_data_bytes = new byte[2];
                byte[] b_data_bytes = new byte[2];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 2);
                // As in the gain read, the names cross. data[8..9] goes into b_data_bytes and then
                // into g_data, and data[10..11] goes into g_data_bytes and then into b_data,
                // giving R, G, B in reply order.
                Array.Copy(sdcpPacket.data, 8, b_data_bytes, 0, 2);
                Array.Copy(sdcpPacket.data, 10, g_data_bytes, 0, 2);
                // BitConverter.ToInt16 reads the two bytes returned by conv_endian in the host's
                // byte order.
                r_data = BitConverter.ToInt16(vms_command.conv_endian(r_data_bytes), 0);
                // Decodes offset 8 into g_data.
                g_data = BitConverter.ToInt16(vms_command.conv_endian(b_data_bytes), 0);
                // Decodes offset 10 into b_data.
                b_data = BitConverter.ToInt16(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Reached only after all three biases have been decoded.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes the three user white balance gains as ints. The inline check maps subs 0x20, 0x03
        /// and 0x21, so any other refusal, including 0x22, reports VMS_RECEIVE_ERR.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbGainValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // The encoding of the ints into the request is left to the send method.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbGainVal(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the reply to the gain write.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Non-zero response byte: accepted.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unlisted pairs and a main byte other than 0x01 give the generic code.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Nothing is read back after a successful write.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads the three user white balance gains as 32-bit ints from data[6], data[10] and
        /// data[14]. Outputs are 0 on any error, and data must hold at least 18 bytes.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbGainValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults returned on every early exit.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbGainVal(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // The status is checked before decoding, so an error reply leaves the zeros.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Four pairs are mapped: 0x20, 0x03, 0x21, 0x22.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Anything else stops the read with VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Each channel is 4 bytes at consecutive offsets, R at 6, then 10 and 14.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // The names cross: data[10..13] is copied into b_data_bytes but decoded into
                // g_data, and data[14..17] is copied into g_data_bytes but decoded into b_data.
                // The result is R, G, B in reply order.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // BitConverter.ToInt32 reads the bytes returned by conv_endian in the host's byte
                // order.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                // Offset 10 ends in g_data.
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                // Offset 14 ends in b_data.
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Reached only after all three gains have been decoded.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance gains through the PvmaLmda send method. The reply goes to
        /// recvVmsPacket_WithErrorCheck, so subs 0x22, 0x24 and 0x2C get their own codes here,
        /// unlike the unsuffixed write.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbGainValuePvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // The three ints are passed in r, g, b order.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbGainValPvmaLmda(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the PvmaLmda user white balance gains with the same layout as the unsuffixed read:
        /// R at data[6], G at data[10], B at data[14], 4 bytes each. Outputs stay 0 on any error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbGainValuePvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Zeroed so that failures return defined values.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbGainValPvmaLmda(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // The status bytes decide whether the data below is decoded.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);

                // Only four pairs are mapped here. 0x24 and 0x2C fall to VMS_RECEIVE_ERR.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Stops before decoding and leaves the zeros.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // The same 4-byte layout as the other gain reads, so data must hold at least 18
                // bytes.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // Offset 10 goes through b_data_bytes into g_data, and offset 14 through
                // g_data_bytes into b_data.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Each value is decoded by BitConverter.ToInt32 after conv_endian.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success only after all three values are set.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance gains through the Bvmx send method and checks the reply with
        /// recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbGainValueBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // The send method for Bvmx receives the three ints unchanged.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbGainValBvmx(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the Bvmx user white balance gains: R at data[6], G at data[10], B at data[14], 4
        /// bytes each. Outputs stay 0 on any error return.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbGainValueBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for every early exit.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbGainValBvmx(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // The status check runs before any data is read.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Zero response byte: the mapping below picks the code and nothing is decoded.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Pairs outside 0x20, 0x03, 0x21 and 0x22 give VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Three 4-byte blocks, so data must hold at least 18 bytes.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // The crossed names route offset 10 to g_data and offset 14 to b_data.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Decoded through conv_endian and BitConverter.ToInt32.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Reached after all three gains are decoded.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance gains through the Pvmx send method, with the shared reply
        /// check.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbGainValuePvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // The ints are passed on in r, g, b order.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbGainValPvmx(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the Pvmx user white balance gains with the usual layout of 4 bytes at offsets 6,
        /// 10 and 14, and zeros on error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbGainValuePvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults that every early return keeps.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbGainValPvmx(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before decoding.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // A non-zero response byte skips to the data copies.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Unlisted pairs end the call with VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // The reply needs at least 18 data bytes for the three copies.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // Offset 10 ends in g_data and offset 14 in b_data, through the crossed temporary
                // names.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Each 4-byte block goes through conv_endian before BitConverter.ToInt32.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success with all three outputs set.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance gains through the Bvmhx send method, with the shared reply
        /// check.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbGainValueBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // Arguments are passed through unchanged.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbGainValBvmhx(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the Bvmhx user white balance gains: 4 bytes each at data offsets 6, 10 and 14,
        /// with zeros on error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbGainValueBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for the error returns.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbGainValBvmhx(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before any decoding.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Zero response byte: map the error and stop.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Pairs not listed above give the generic receive error.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // The same 4-byte blocks as the other gain reads.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // The temporary names cross, giving R, G, B in reply order.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Decoded with conv_endian and BitConverter.ToInt32.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Reached after decoding all three values.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance gains through the Pvmxxx00 send method, with the shared reply
        /// check.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbGainValuePvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // The ints go to the Pvmxxx00 send method unchanged.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbGainValPvmxxx00(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the Pvmxxx00 user white balance gains from data offsets 6, 10 and 14, 4 bytes
        /// each, and leaves zeros on error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbGainValuePvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for all failure paths.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbGainValPvmxxx00(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before the data copies.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Only 0x00 leads into the error mapping.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Unmatched pairs end with VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // At least 18 bytes of data are needed for these copies.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // Offset 10 goes to g_data and offset 14 to b_data, through the crossed names.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // BitConverter.ToInt32 reads each block after conv_endian.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success after all three outputs are set.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance gains through the Bvmhxxx10 send method, with the shared reply
        /// check.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbGainValueBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // Passes r, g and b unchanged.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbGainValBvmhxxx10(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the Bvmhxxx10 user white balance gains with the same 4-byte layout at offsets 6,
        /// 10 and 14, and zeros on error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbGainValueBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults kept by every early return.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbGainValBvmhxxx10(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before decoding.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // A zero response byte means a refusal, mapped below.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Other pairs report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Three 4-byte temporaries for the channels.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // The crossed names route offset 10 to g_data and offset 14 to b_data.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Each value is decoded by BitConverter.ToInt32 after conv_endian.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success with all three gains set.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes the three user white balance biases as ints. The inline reply check maps subs
        /// 0x20, 0x03 and 0x21 only, so 0x22, 0x24 and 0x2C give VMS_RECEIVE_ERR.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbBiasValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // The send method encodes the three ints into the request.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbBiasVal(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the reply to the bias write.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Only response 0x00 is examined further.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unlisted pairs give the generic code.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Nothing is read back on success.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads the three user white balance biases as 32-bit ints from data[6], data[10] and
        /// data[14]. Outputs are 0 on any error, and data must hold at least 18 bytes.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbBiasValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for every early return.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbBiasVal(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read first, so an error reply is never decoded.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Four pairs are mapped for this read: 0x20, 0x03, 0x21 and 0x22.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Unmatched pairs return before decoding.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // The same 4-byte layout as the gain reads.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // As in the gain reads, offset 10 ends in g_data and offset 14 in b_data through
                // the crossed names.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // BitConverter.ToInt32 reads the bytes from conv_endian in host byte order.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success after the three biases are decoded.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance biases through the PvmaLmda send method. The reply goes
        /// through recvVmsPacket_WithErrorCheck, so 0x22, 0x24 and 0x2C each get their own codes.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbBiasValuePvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // Arguments are passed through unchanged.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbBiasValPvmaLmda(ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the PvmaLmda user white balance biases: 4 bytes each at data offsets 6, 10 and 14,
        /// with zeros on any error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbBiasValuePvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for failure returns.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbBiasValPvmaLmda(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before the copies.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);

                // A zero response byte goes to the mapping below.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Other pairs report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // At least 18 bytes of data are needed here.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // Offsets 10 and 14 end in g_data and b_data through the crossed names.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Decoded with conv_endian and BitConverter.ToInt32.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success after all three are set.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads two lock status bytes from data[6] and data[7] after the status check. The outputs
        /// start at 1 rather than 0 and stay 1 on any error return. The error mapping uses a switch
        /// with a preset VMS_RECEIVE_ERR, so the result matches the if-chains: subs 0x20, 0x03,
        /// 0x24 and 0x21 are mapped, and anything else gives the generic code.
        /// </summary>
        public int execCommonColorTemperatureAdjustmentPasswordLockStatus(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket,
            out byte presetX,
            out byte userX)
        {
            // Defaults are 1, not 0, for both outputs.
            presetX = 1;
            userX = 1;

            int ret;
            // A send failure returns VMS_COMMAND_ERR with both outputs still 1.
            ret = vms_command.sendCommonColorTemperatureAdjustmentPasswordLockStatus(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before the data bytes.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);

                // A zero response byte returns from inside this block, so data[6] and data[7] are
                // read only for a non-zero response.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    ret = ErrorMsg.VMS_RECEIVE_ERR;

                    // A main byte other than 0x01 skips the switch and keeps the preset
                    // VMS_RECEIVE_ERR.
                    if ((0x01 == resCodeMain))
                    {
                        // Each case overwrites the preset code. The default case leaves it, so an
                        // unknown sub byte such as 0x22 or 0x2C returns VMS_RECEIVE_ERR.
                        switch (resCodeSub)
                        {
                            case 0x20:
                                // It cannot be accepted because the input interface is not compatible(not accepted).
                                ret = ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                                break;
                            case 0x03:
                                // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                                ret = ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                                break;
                            case 0x24:
                                // White balance cannot be adjusted because the color temperature setting is manual setting.
                                ret = ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                                break;
                            case 0x21:
                                // Cannot be adjusted because SD input .
                                ret = ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                                break;
                            default:
                                break;
                        }
                    }

                    // Returns whichever code the switch left, always an error here.
                    return ret;
                }

                // First status byte of the payload. The reply data must hold at least 8 bytes.
                presetX = sdcpPacket.data[6];
                // Second status byte, read right after the first.
                userX = sdcpPacket.data[7];
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success with both bytes copied from the reply.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance biases through the Bvmx send method in
        /// Bias_Setting_mode.OTHER_THAN_MAKE_MATRIX, and checks the reply with
        /// recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbBiasValueBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // The mode argument comes first in this send method and selects which variant of the
            // bias request is built.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbBiasValBvmx(MonitorNetwork.VmsCommand.Bias_Setting_mode.OTHER_THAN_MAKE_MATRIX, ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            // Same shared check as the other Bvmx setters.
            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        public int execSetAutoColorTemperatureUserWbBiasValueBvmx_MakeMatrix(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            // @note This only executes bias matrix set.
            int ret;
            // Differs from execSetAutoColorTemperatureUserWbBiasValueBvmx only in passing
            // Bias_Setting_mode.MAKE_MATRIX. The reply check is the same shared helper.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbBiasValBvmx(MonitorNetwork.VmsCommand.Bias_Setting_mode.MAKE_MATRIX, ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            // The reply is judged as for every other Bvmx setter.
            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the Bvmx user white balance biases from data offsets 6, 10 and 14, 4 bytes each,
        /// with zeros on any error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbBiasValueBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for failure returns.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbBiasValBvmx(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before decoding.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // A zero response byte goes to the mapping below.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Unlisted pairs end with VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // The same 4-byte layout as the other bias reads.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // The crossed names send offset 10 to g_data and offset 14 to b_data.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Each block is decoded by BitConverter.ToInt32 after conv_endian.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success after all three biases are decoded.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Writes user white balance biases through the Pvmx send method in
        /// Bias_Setting_mode.OTHER_THAN_MAKE_MATRIX, with the shared reply check.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbBiasValuePvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // As with Bvmx, the mode argument leads the parameter list.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbBiasValPvmx(MonitorNetwork.VmsCommand.Bias_Setting_mode.OTHER_THAN_MAKE_MATRIX, ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Pvmx counterpart of the Bvmx matrix method: it passes Bias_Setting_mode.MAKE_MATRIX
        /// to the Pvmx send method and is otherwise the same as the plain Pvmx bias write.
        /// </summary>
        public int execSetAutoColorTemperatureUserWbBiasValuePvmx_MakeMatrix(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, int r_data, int g_data, int b_data)
        {
            int ret;
            // Only the mode value differs from execSetAutoColorTemperatureUserWbBiasValuePvmx.
            ret = vms_command.sendSetAutoColorTempAdjustUserWbBiasValPvmx(MonitorNetwork.VmsCommand.Bias_Setting_mode.MAKE_MATRIX, ref sdcpTcp, sdcpPacket, r_data, g_data, b_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Reads the Pvmx user white balance biases from data offsets 6, 10 and 14, 4 bytes each,
        /// with zeros on any error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbBiasValuePvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults kept on failure.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbBiasValPvmx(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read first.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Only 0x00 leads into the mapping.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Other pairs give VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Three 4-byte temporaries, so data must hold at least 18 bytes.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // The crossed names route offset 10 to g_data and offset 14 to b_data.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Decoded with conv_endian and BitConverter.ToInt32.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success after decoding.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads the Bvmhx user white balance biases with the same 4-byte layout at offsets 6, 10
        /// and 14, and zeros on error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbBiasValueBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for error returns.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbBiasValBvmhx(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before decoding.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Zero response byte: map the pair and stop.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Unlisted pairs report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Temporaries for the three 4-byte channels.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // Offsets 10 and 14 end in g_data and b_data through the crossed names.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // BitConverter.ToInt32 after conv_endian for each channel.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success with all three outputs set.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads the Pvmxxx00 user white balance biases from data offsets 6, 10 and 14, 4 bytes
        /// each, with zeros on error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbBiasValuePvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for every early exit.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbBiasValPvmxxx00(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before decoding.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // A zero response byte is a refusal.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Other pairs give the generic code.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // At least 18 bytes of reply data are needed.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // The crossed names keep the reply order R, G, B.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Decoded with conv_endian and BitConverter.ToInt32.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success after all three are decoded.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads the Bvmhxxx10 user white balance biases from data offsets 6, 10 and 14, 4 bytes
        /// each, with zeros on error.
        /// </summary>
        public int execGetAutoColorTemperatureUserWbBiasValueBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out int r_data, out int g_data, out int b_data)
        {
            // Defaults for failure paths.
            r_data = 0; g_data = 0; b_data = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustUserWbBiasValBvmhxxx10(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before decoding.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Only 0x00 is mapped to an error.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Unmatched pairs report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // The same 4-byte layout as the other bias reads.
                byte[] r_data_bytes = new byte[4];
                byte[] g_data_bytes = new byte[4];
                byte[] b_data_bytes = new byte[4];
                Array.Copy(sdcpPacket.data, 6, r_data_bytes, 0, 4);
                // Offset 10 goes to g_data and offset 14 to b_data through the crossed names.
                Array.Copy(sdcpPacket.data, 10, b_data_bytes, 0, 4);
                Array.Copy(sdcpPacket.data, 14, g_data_bytes, 0, 4);
                // Each block goes through conv_endian before BitConverter.ToInt32.
                r_data = BitConverter.ToInt32(vms_command.conv_endian(r_data_bytes), 0);
                g_data = BitConverter.ToInt32(vms_command.conv_endian(b_data_bytes), 0);
                b_data = BitConverter.ToInt32(vms_command.conv_endian(g_data_bytes), 0);
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success with the three biases set.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Sends one 16-bit backlight value through the LMDA send method and returns the code from
        /// recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execSetAutoColorTempAdjBacklightValLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, short l_data)
        {
            int ret;
            // The short is passed through unchanged. Its encoding is left to the send method.
            ret = vms_command.sendSetAutoColorTempAdjBacklightValLmda(ref sdcpTcp, sdcpPacket, l_data);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }


        /// <summary>
        /// Reads one mode byte from data[6]. Only subs 0x20 and 0x03 are mapped, so every other
        /// refusal gives VMS_RECEIVE_ERR. The output is 0 on any error, which is indistinguishable
        /// from a reported mode of 0 without the return code.
        /// </summary>
        public int execGetAutoColorTemperatureTargetLuminanceMode(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out byte mode)
        {
            // Default for every early return.
            mode = 0;

            int ret;
            ret = vms_command.sendGetAutoColorTempAdjustTargetLuminamceMode(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before the mode byte.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // A zero response byte returns before data[6] is read.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else
                    {
                        // Covers all pairs other than 0x01/0x20 and 0x01/0x03.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Needs at least 7 bytes of reply data.
                mode = sdcpPacket.data[6];
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success after the mode byte has been copied.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Sends the four unsigned 16-bit target values, x, y, highlight and lowlight, in that
        /// order. The inline reply check maps subs 0x20, 0x03, 0x21 and 0x22, so 0x24 and 0x2C give
        /// VMS_RECEIVE_ERR here.
        /// </summary>
        public int execSetAutoColorTemperatureTargetValue(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket,
            UInt16 target_x, UInt16 target_y, UInt16 target_highlight, UInt16 target_lowlight)
        {
            int ret;
            // The argument order must match the order of the send method's parameters, since all
            // four share one type and a swap would not fail to compile.
            ret = vms_command.sendSetAutoColorTempAdjustTargetValue(
                ref sdcpTcp, sdcpPacket, target_x, target_y, target_highlight, target_lowlight);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the reply to the target write.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Only response 0x00 is examined.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else
                    {
                        // Unlisted pairs give the generic code.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Nothing is read back on success.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Sends the four target values through the PvmaLmda send method, with the shared reply
        /// check, which also maps 0x24 and 0x2C.
        /// </summary>
        public int execSetAutoColorTemperatureTargetValuePvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket,
            UInt16 target_x, UInt16 target_y, UInt16 target_highlight, UInt16 target_lowlight)
        {
            int ret;
            // Same argument order as the unsuffixed target write.
            ret = vms_command.sendSetAutoColorTempAdjustTargetValuePvmaLmda(
                ref sdcpTcp, sdcpPacket, target_x, target_y, target_highlight, target_lowlight);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the four target values through the Bvmx send method, with the shared reply check.
        /// </summary>
        public int execSetAutoColorTemperatureTargetValueBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket,
            UInt16 target_x, UInt16 target_y, UInt16 target_highlight, UInt16 target_lowlight)
        {
            int ret;
            // All four UInt16 values are passed in x, y, highlight, lowlight order.
            ret = vms_command.sendSetAutoColorTempAdjustTargetValueBvmx(
                ref sdcpTcp, sdcpPacket, target_x, target_y, target_highlight, target_lowlight);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the four target values through the Pvmx send method, with the shared reply check.
        /// </summary>
        public int execSetAutoColorTemperatureTargetValuePvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket,
            UInt16 target_x, UInt16 target_y, UInt16 target_highlight, UInt16 target_lowlight)
        {
            int ret;
            // Same argument order as the other target writes.
            ret = vms_command.sendSetAutoColorTempAdjustTargetValuePvmx(
                ref sdcpTcp, sdcpPacket, target_x, target_y, target_highlight, target_lowlight);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the four target values through the Bvmhx send method, with the shared reply check.
        /// </summary>
        public int execSetAutoColorTemperatureTargetValueBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket,
            UInt16 target_x, UInt16 target_y, UInt16 target_highlight, UInt16 target_lowlight)
        {
            int ret;
            // Arguments are passed unchanged in the common order.
            ret = vms_command.sendSetAutoColorTempAdjustTargetValueBvmhx(
                ref sdcpTcp, sdcpPacket, target_x, target_y, target_highlight, target_lowlight);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the four target values through the Pvmxxx00 send method, with the shared reply
        /// check.
        /// </summary>
        public int execSetAutoColorTemperatureTargetValuePvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket,
            UInt16 target_x, UInt16 target_y, UInt16 target_highlight, UInt16 target_lowlight)
        {
            int ret;
            // Same x, y, highlight, lowlight order.
            ret = vms_command.sendSetAutoColorTempAdjustTargetValuePvmxxx00(
                ref sdcpTcp, sdcpPacket, target_x, target_y, target_highlight, target_lowlight);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the four target values through the Bvmhxxx10 send method, with the shared reply
        /// check.
        /// </summary>
        public int execSetAutoColorTemperatureTargetValueBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket,
            UInt16 target_x, UInt16 target_y, UInt16 target_highlight, UInt16 target_lowlight)
        {
            int ret;
            // Arguments are passed unchanged.
            ret = vms_command.sendSetAutoColorTempAdjustTargetValueBvmhxxx10(
                ref sdcpTcp, sdcpPacket, target_x, target_y, target_highlight, target_lowlight);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the contrast and bright hold request with selector 0x01, and the On method sends
        /// 0x02. The inline check maps subs 0x20, 0x03, 0x22 and 0x21, so 0x24 and 0x2C give
        /// VMS_RECEIVE_ERR.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightHoldOff(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // 0x01 is used for Off here and 0x02 for On in the sibling method.
            ret = vms_command.sendSetAutoColorTempAdjustContrastBrightHold(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the hold reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Only 0x00 leads into the mapping.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unlisted pairs report the generic code.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Any non-zero response byte counts as accepted.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x02 on the same contrast and bright hold request, with the same inline mapping
        /// as the Off method.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightHoldOn(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The On selector.
            ret = vms_command.sendSetAutoColorTempAdjustContrastBrightHold(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the hold reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // A zero response byte is treated as a refusal.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unmatched pairs give VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Accepted with no data read.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x01 through the PvmaLmda hold send method, with the reply judged by
        /// recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightHoldOffPvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Same Off selector as the unsuffixed method.
            ret = vms_command.sendSetAutoColorTempAdjustContrastBrightHoldPvmaLmda(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the PvmaLmda hold send method, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightHoldOnPvmaLmda(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The On selector for PvmaLmda.
            ret = vms_command.sendSetAutoColorTempAdjustContrastBrightHoldPvmaLmda(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Bvmx hold send method, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightHoldOffBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The Off selector for Bvmx.
            ret = vms_command.sendSetAutoColorTempAdjustContrastBrightHoldBvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Bvmx hold send method, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightHoldOnBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The On selector for Bvmx.
            ret = vms_command.sendSetAutoColorTempAdjustContrastBrightHoldBvmx(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x01 through the Pvmx hold send method, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightHoldOffPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The Off selector for Pvmx.
            ret = vms_command.sendSetAutoColorTempAdjustContrastBrightHoldPvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 through the Pvmx hold send method, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightHoldOnPvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The On selector for Pvmx.
            ret = vms_command.sendSetAutoColorTempAdjustContrastBrightHoldPvmx(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the Y adjustment mode request with selector 0x01 for Off, and the On method sends
        /// 0x02. The reply goes to recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execAutoColorTemperatureAdjustYAdjustmentModeOff(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // 0x01 for Off, matching the byte order of the hold methods.
            ret = vms_command.sendSetAutoColorTemperatureAdjustYAdjustmentMode(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Selector 0x02 for On on the same Y adjustment mode request, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustYAdjustmentModeOn(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The On selector.
            ret = vms_command.sendSetAutoColorTemperatureAdjustYAdjustmentMode(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Bvmx Y adjustment mode method takes a bool instead of a selector byte, and the send
        /// method turns it into the request.
        /// </summary>
        public int execAutoColorTemperatureAdjustYAdjustmentModeBvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, bool mode)
        {
            int ret;
            // The bool is passed unchanged to the model-specific send method.
            ret = vms_command.sendSetAutoColorTemperatureAdjustYAdjustmentModeBvmx(ref sdcpTcp, sdcpPacket, mode);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Pvmx Y adjustment mode method takes a bool as well, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustYAdjustmentModePvmx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, bool mode)
        {
            int ret;
            // The bool is passed unchanged.
            ret = vms_command.sendSetAutoColorTemperatureAdjustYAdjustmentModePvmx(ref sdcpTcp, sdcpPacket, mode);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Bvmhx Y adjustment mode method takes a bool, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustYAdjustmentModeBvmhx(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, bool mode)
        {
            int ret;
            // Passes the bool unchanged.
            ret = vms_command.sendSetAutoColorTemperatureAdjustYAdjustmentModeBvmhx(ref sdcpTcp, sdcpPacket, mode);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Pvmxxx00 Y adjustment mode method takes a bool, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustYAdjustmentModePvmxxx00(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, bool mode)
        {
            int ret;
            // Passes the bool unchanged.
            ret = vms_command.sendSetAutoColorTemperatureAdjustYAdjustmentModePvmxxx00(ref sdcpTcp, sdcpPacket, mode);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Bvmhxxx10 Y adjustment mode method takes a bool, with the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustYAdjustmentModeBvmhxxx10(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, bool mode)
        {
            int ret;
            // Passes the bool unchanged.
            ret = vms_command.sendSetAutoColorTemperatureAdjustYAdjustmentModeBvmhxxx10(ref sdcpTcp, sdcpPacket, mode);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the contrast, bright and Y adjustment execution request with the fixed byte 0x01.
        /// No other byte value is sent from this group, and the reply goes to
        /// recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecution(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The byte is fixed at 0x01 and callers cannot choose it.
            ret = vms_command.sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecution(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Bvmx form of the execution request, also with fixed byte 0x01 and the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmx(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Fixed 0x01, as in the unsuffixed method.
            ret = vms_command.sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Pvmx form of the execution request, with fixed byte 0x01 and the shared reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionPvmx(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Fixed 0x01.
            ret = vms_command.sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionPvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Bvmhx form of the execution request, with fixed byte 0x01 and the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmhx(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Fixed 0x01.
            ret = vms_command.sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmhx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Pvmxxx00 form of the execution request, with fixed byte 0x01 and the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionPvmxxx00(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Fixed 0x01.
            ret = vms_command.sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionPvmxxx00(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Bvmhxxx10 form of the execution request, with fixed byte 0x01 and the shared reply
        /// check.
        /// </summary>
        public int execAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmhxxx10(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Fixed 0x01.
            ret = vms_command.sendSetAutoColorTemperatureAdjustContrastBrightYAdjustmentExecutionBvmhxxx10(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// Sends the internal signal level calculation request with the fixed byte 0x01, and
        /// returns the code from recvVmsPacket_WithErrorCheck.
        /// </summary>
        public int execAutoColorTemperatureAdjustInternalSignalLevelCalcExecution(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Only 0x01 is ever sent for this request.
            ret = vms_command.sendSetAutoColorTemperatureAdjustInternalSignalLevelCalcExecution(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Bvmx form of the level calculation request, with fixed byte 0x01 and the shared
        /// reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustInternalSignalLevelCalcExecutionBvmx(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Fixed 0x01.
            ret = vms_command.sendSetAutoColorTemperatureAdjustInternalSignalLevelCalcExecutionBvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        /// <summary>
        /// The Pvmx form of the level calculation request, with fixed byte 0x01 and the shared
        /// reply check.
        /// </summary>
        public int execAutoColorTemperatureAdjustInternalSignalLevelCalcExecutionPvmx(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // Fixed 0x01.
            ret = vms_command.sendSetAutoColorTemperatureAdjustInternalSignalLevelCalcExecutionPvmx(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = this.recvVmsPacket_WithErrorCheck(ref sdcpTcp, sdcpPacket);

            return ret;
        }

        // white level look up table
        public int execStartLuminanceSensorCalibrationExecution(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            // The luminance sensor calibration methods pass selectors 0x01 to 0x04 for start,
            // apply, cancel and end to the same send method. Each checks the reply inline with the
            // five mapped subs 0x20, 0x03, 0x24, 0x22 and 0x21, and 0x2C is not among them.
            int ret;
            // Start selector 0x01.
            ret = vms_command.sendSetLuminanceSensorCalibrationExecution(ref sdcpTcp, sdcpPacket, (byte)0x01);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the calibration reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Only response 0x00 is mapped to an error.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unlisted pairs, 0x2C among them, report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // A non-zero response byte means the step was accepted.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x02 for apply, with the same inline mapping as the start step.
        /// </summary>
        public int execApplyLuminanceSensorCalibrationExecution(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The apply selector.
            ret = vms_command.sendSetLuminanceSensorCalibrationExecution(ref sdcpTcp, sdcpPacket, (byte)0x02);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the apply reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // A zero response byte leads into the mapping.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Other pairs give the generic code.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Accepted with no data decoded.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x03 for cancel. As in the BVM_EF cancel, the pair 0x01/0x03 returns
        /// VMS_RECEIVE_ERR rather than VMS_EXE_ERR_INVALID_SETTING, so that state shares its code
        /// with a failed receive.
        /// </summary>
        public int execCancelLuminanceSensorCalibrationExecution(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The cancel selector.
            ret = vms_command.sendSetLuminanceSensorCalibrationExecution(ref sdcpTcp, sdcpPacket, (byte)0x03);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the cancel reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // Only 0x00 is examined further.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // Status error. Not in adjusting white level status.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Shares its code with the 0x01/0x03 branch above.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Accepted cancel.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Selector 0x04 for end, with the full five-entry mapping, in which 0x01/0x03 gives
        /// VMS_EXE_ERR_INVALID_SETTING.
        /// </summary>
        public int execEndLuminanceSensorCalibrationExecution(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The end selector.
            ret = vms_command.sendSetLuminanceSensorCalibrationExecution(ref sdcpTcp, sdcpPacket, (byte)0x04);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status bytes from the end reply.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
				
                // A zero response byte means refusal.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else if ((0x01 == resCodeMain) && (0x24 == resCodeSub))
                    {
                        // White balance cannot be adjusted because the color temperature setting is manual setting.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                    }
                    else if ((0x01 == resCodeMain) && (0x22 == resCodeSub))
                    {
                        // Cannot be adjusted because PC input.
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE;
                    }
                    else if ((0x01 == resCodeMain) && (0x21 == resCodeSub))
                    {
                        // Cannot be adjusted because SD input .
                        return ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                    }
                    else
                    {
                        // Unmatched pairs report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Accepted end step.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Reads one calibration status byte from data[6]. Only subs 0x20 and 0x03 are mapped, and
        /// the output is 0 on any error return.
        /// </summary>
        public int execGetLuminanceSensorCalibrationExecutionStatus(
            ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out byte status)
        {
            // Default for every failure path.
            status = 0;

            int ret;
            ret = vms_command.sendGetLuminanceSensorCalibrationExecutionStatus(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before the payload byte.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // Zero response byte: return before data[6] is touched.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    if ((0x01 == resCodeMain) && (0x20 == resCodeSub))
                    {
                        // It cannot be accepted because the input interface is not compatible(not accepted).
                        return ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                    }
                    else if ((0x01 == resCodeMain) && (0x03 == resCodeSub))
                    {
                        // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                        return ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                    }
                    else
                    {
                        // All other pairs report VMS_RECEIVE_ERR.
                        return ErrorMsg.VMS_RECEIVE_ERR;
                    }
                }

                // Needs at least 7 bytes of reply data.
                status = sdcpPacket.data[6];
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success with the status byte copied.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Asks the monitor for its network switch setting and sets is_lan when data[2] equals
        /// SWITCH_LAN. The response byte is not consulted, so a reply that reports failure is still
        /// read. Only a send or receive failure produces an error code, and is_lan stays false in
        /// those cases.
        /// </summary>
        public int isNetworkSwitchLan(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out bool is_lan)
        {
            // False is also the result for any received value other than 0x02.
            is_lan = false;

            int ret;
            ret = vms_command.sendGetMonitorNetworkSwitch(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                // Reads data[2], the first byte after the two leading bytes, so the reply data
                // must hold at least 3 bytes.
                byte inputNetworkSetting = sdcpPacket.data[2];

                // Exact match only. For example 0x02 gives true, while 0x01 or 0x03 leaves false.
                if (SWITCH_LAN == inputNetworkSetting)
                {
                    is_lan = true;
                }
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Returned whether or not the setting matched, so the answer is carried only in
            // is_lan.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Sends the sendGetRejionConfig request and only confirms that a reply arrived. Neither
        /// the response byte nor any data is examined, and the reply stays in sdcpPacket for the
        /// caller to read before the next command reuses the packet.
        /// </summary>
        public int execAutoPackagedStatusPackagedCommonStatus(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket)
        {
            int ret;
            // The request is built and sent by VmsCommand, and this method adds only the code
            // translation.
            ret = vms_command.sendGetRejionConfig(ref sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            // Unlike the other methods, only the negative test is needed, because nothing is
            // decoded on success.
            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success here means only that send and receive both completed.
            return ErrorMsg.MNW_NO_ERROR;
        }

        /// <summary>
        /// Sends the color customizing color temperature request with a true flag and two fixed
        /// byte values, then reads the returned user preset and color temperature bytes from
        /// data[6] and data[7]. Both outputs are 0 on any error return. The error mapping is the
        /// same switch form as the password lock status method.
        /// </summary>
        public int execColorCustomizingColorTempSense(ref MonitorNetwork.SdcpTcp sdcpTcp,
            MonitorNetwork.SdcpPacket sdcpPacket, out byte userPreset, out byte colorTemp)
        {
            // Defaults of 0, unlike the 1 used by the password lock status method.
            userPreset = 0;
            colorTemp = 0;

            int ret;
            // These constants and the true flag go to sendColorCustomizingColorTemp unchanged. The
            // outputs come from the reply, not from these values.
            const byte DEFAULT_USER_PRESET = 0xFF;
            const byte DEFAULT_COLOR_TEMP = 0x01;

            // Sends the same fixed arguments on every call, so the request never varies.
            ret = vms_command.sendColorCustomizingColorTemp(
                ref sdcpTcp, sdcpPacket, true,
                DEFAULT_USER_PRESET, DEFAULT_COLOR_TEMP);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS != ret)
            {
                return ErrorMsg.VMS_COMMAND_ERR;
            }

            ret = vms_command.recvVmsPacket(sdcpTcp, sdcpPacket);
            if ((int)MonitorNetwork.SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS == ret)
            {
                byte resCode, resCodeMain, resCodeSub;
                // Status read before the payload bytes.
                get_check_code_packetV4(ref sdcpPacket, out resCode, out resCodeMain, out resCodeSub);
                // A zero response byte returns from inside this block, so data[6] and data[7] are
                // read only for a non-zero response.
                if (resCode == 0x00)
                {
                    // Command response status error.
                    ret = ErrorMsg.VMS_RECEIVE_ERR;

                    // A main byte other than 0x01 keeps the preset VMS_RECEIVE_ERR.
                    if ((0x01 == resCodeMain))
                    {
                        // Mapped subs overwrite the preset code, and the default case leaves it
                        // unchanged.
                        switch (resCodeSub)
                        {
                            case 0x20:
                                // It cannot be accepted because the input interface is not compatible(not accepted).
                                ret = ErrorMsg.VMS_EXE_ERR_NOT_ACCEPTED;
                                break;
                            case 0x03:
                                // It cannot be accepted because the setting value is out of range(Not made meaningful setting when developed).
                                ret = ErrorMsg.VMS_EXE_ERR_INVALID_SETTING;
                                break;
                            case 0x24:
                                // White balance cannot be adjusted because the color temperature setting is manual setting.
                                ret = ErrorMsg.VMS_EXE_ERR_INVALID_COLOR_TEMP;
                                break;
                            case 0x21:
                                // Cannot be adjusted because SD input .
                                ret = ErrorMsg.VMS_EXE_ERR_INVALID_INPUT_SOURCE_SD;
                                break;
                            default:
                                break;
                        }
                    }
                    // Always an error code at this point.
                    return ret;
                }

                // First payload byte. The reply data must hold at least 8 bytes.
                userPreset = sdcpPacket.data[6];
                // Second payload byte, read right after the first.
                colorTemp = sdcpPacket.data[7];
            }
            else
            {
                // Command response receiving error.
                return ErrorMsg.VMS_RECEIVE_ERR;
            }

            // Success with both bytes copied from the reply.
            return ErrorMsg.MNW_NO_ERROR;
        }

    }
}
