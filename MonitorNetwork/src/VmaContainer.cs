using System;

namespace MonitorNetwork
{
    /// <summary>
    /// Builds one VMA command in the data buffer of a plain SDCP frame (item SDCP_ITEM_VMA). Like
    /// VmcContainer it keeps the packet's own array, so after the receive it sees the reply.
    ///
    /// Data layout (request and reply): 0-1 command code, big-endian (VMA_* below);
    /// 2.. arguments, each int as 4 bytes big-endian, each byte as one byte.
    /// A reply echoes the code; a version reply carries ASCII text from 2, the clock reply year
    /// (2 bytes) month day hour minute second from 2, the probe offset reply x, y, Y (int) from 2.
    /// A reply with nothing to return has data length 2.
    /// </summary>
    public class VmaContainer : ISdcpContainer
    {
        public const ushort VMA_ADJ_MODE = 0x0101;
        public const ushort VMA_SERVICE_ADJ_MODE = 0x0102;
        public const ushort VMA_UF_ADJ_MODE = 0x0103;
        public const ushort VMA_UF_POS = 0x0104;
        public const ushort VMA_UF_TARGET = 0x0105;
        public const ushort VMA_UF_MEAS = 0x0106;
        public const ushort VMA_UF_CALC_MATRIX = 0x0107;
        public const ushort VMA_GET_PROBE_OFFSET = 0x0108;
        public const ushort VMA_UF_PROBE_SENSE_POS = 0x0109;
        public const ushort VMA_UF_PROBE_SENSE_SIZE = 0x010A;
        public const ushort VMA_UF_PROBE_SENSE = 0x010B;
        public const ushort VMA_UPGRADE_CHUNK = 0x0201;
        public const ushort VMA_UPGRADE_KERNEL = 0x0202;
        public const ushort VMA_UPGRADE_FPGA = 0x0203;
        public const ushort VMA_UPGRADE_RESTART = 0x0204;
        public const ushort VMA_GET_RTC = 0x0205;
        public const ushort VMA_GET_CONTROL_SOFTWARE_VERSION = 0x0301;
        public const ushort VMA_GET_KERNEL_VERSION = 0x0302;
        public const ushort VMA_GET_FPGA1_VERSION = 0x0303;
        public const ushort VMA_GET_FPGA2_VERSION = 0x0304;
        public const ushort VMA_GET_FPGA_CORE_VERSION = 0x0305;

        /// <summary>
        /// Offset of the first argument or reply value.
        /// </summary>
        public const int VMA_VALUE_INDEX = 2;

        private byte[] data;

        private UInt16 length;

        public VmaContainer(ref byte[] dt, UInt16 len)
        {
            data = dt;
            length = len;
        }

        public UInt16 dataLength
        {
            set { length = value; }
            get { return length; }
        }

        //---adjustment jig -----------------------
        public void jigAdjMode(byte md) { setCommand(VMA_ADJ_MODE, md); }
        public void jigServiceAdjMode(byte md) { setCommand(VMA_SERVICE_ADJ_MODE, md); }
        public void jigUfAdjMode(byte md) { setCommand(VMA_UF_ADJ_MODE, md); }
        public void jigUfPos(int h, int v) { setCommand(VMA_UF_POS, h, v); }
        public void jigUfTarget(int x3, int y3, int Y) { setCommand(VMA_UF_TARGET, x3, y3, Y); }
        public void jigUfMeas(int x3, int y3, int Y) { setCommand(VMA_UF_MEAS, x3, y3, Y); }
        public void jigUfCalcMatrix() { setCommand(VMA_UF_CALC_MATRIX); }
        public void jigGetProbeOffset() { setCommand(VMA_GET_PROBE_OFFSET); }
        public void jigUfProbeSensePos(int pos_x, int pos_y) { setCommand(VMA_UF_PROBE_SENSE_POS, pos_x, pos_y); }
        public void jigUfProbeSenseSize(int width, int height) { setCommand(VMA_UF_PROBE_SENSE_SIZE, width, height); }
        public void jigUfProbeSense(byte stat) { setCommand(VMA_UF_PROBE_SENSE, stat); }

        /// <summary>
        /// Reads the offsets from the reply now in the buffer; zeros when the reply has none.
        /// </summary>
        public void jigGetProbeOffset(out int offset_x, out int offset_y, out int offset_Y)
        {
            offset_x = readInt(VMA_VALUE_INDEX);
            offset_y = readInt(VMA_VALUE_INDEX + 4);
            offset_Y = readInt(VMA_VALUE_INDEX + 8);
        }

        //---service -----------------------
        public void serviceUpgradeChunk(int no) { setCommand(VMA_UPGRADE_CHUNK, no); }
        public void serviceUpgradeKernel(int size) { setCommand(VMA_UPGRADE_KERNEL, size); }
        public void serviceUpgradeFPGA(int size) { setCommand(VMA_UPGRADE_FPGA, size); }
        public void serviceUpgradeRestart() { setCommand(VMA_UPGRADE_RESTART); }
        public void serviceGetRTC() { setCommand(VMA_GET_RTC); }
        public void GetControlSoftwareVersion() { setCommand(VMA_GET_CONTROL_SOFTWARE_VERSION); }
        public void GetKernelVersion() { setCommand(VMA_GET_KERNEL_VERSION); }
        public void GetFPGA1Version() { setCommand(VMA_GET_FPGA1_VERSION); }
        public void GetFPGA2Version() { setCommand(VMA_GET_FPGA2_VERSION); }
        public void GetFPGACoreVersion() { setCommand(VMA_GET_FPGA_CORE_VERSION); }

        //---PRIVATE -----------------------
        private void setCommand(ushort code, params int[] args)
        {
            data[0] = (byte)(code >> 8);
            data[1] = (byte)code;
            int index = VMA_VALUE_INDEX;
            foreach (int arg in args)
            {
                data[index++] = (byte)(arg >> 24);
                data[index++] = (byte)(arg >> 16);
                data[index++] = (byte)(arg >> 8);
                data[index++] = (byte)arg;
            }
            length = (UInt16)index;
        }

        private void setCommand(ushort code, byte arg)
        {
            data[0] = (byte)(code >> 8);
            data[1] = (byte)code;
            data[VMA_VALUE_INDEX] = arg;
            length = VMA_VALUE_INDEX + 1;
        }

        private int readInt(int index)
        {
            return (data[index] << 24) | (data[index + 1] << 16) | (data[index + 2] << 8) | data[index + 3];
        }
    }
}
