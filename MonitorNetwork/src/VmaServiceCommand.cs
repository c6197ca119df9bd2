/*
 * Issues VMA service requests, covering firmware chunk and image upgrades, a restart, a clock read
 * and version queries, each as one command on a caller-supplied packet and connection. Every
 * method resets the packet with setupVma and clearContainer, writes one command through a new
 * VmaContainer and sends it; all except the restart then pass the same packet to receivePacket.
 * Results use the same three status values as VmaAdjustmentCommand. Nothing is read back from the
 * reply here; the caller keeps the packet that was passed to receivePacket.
 */
using System;

namespace MonitorNetwork
{
	/// <summary>
	/// Has no instance state, only the status constants.
	/// </summary>
	public class VmaServiceCommand
	{
		public const Int32 NO_ERROR = 32;		//	Input command environment valid(ENV_OK),no problem with input command.
		public const Int32 SEND_ERROR = 33;	//	Input command environment error(ENV_NACK),problem with input command.
		public const Int32 RECV_ERROR = 34;	//	Input command environment error(ENV_ERROR),big problem with input command.

		// write firmware(binary) chunk   -sender
		public int sendUpgradeChunk(int no, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				// no is handed to serviceUpgradeChunk unchanged; this class does not track chunk
				// numbers, so ordering and counting the chunks is left to the caller.
				vmaContainer.serviceUpgradeChunk(no);
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			// RECV_ERROR is returned only after a successful send, so a caller can tell whether
			// the request left this side.
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
		
		// update "kernel" image -sender
		public int sendUpgradeKernel(int size, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				// size is forwarded without any check here, so a zero or negative value is written
				// into the command as given.
				vmaContainer.serviceUpgradeKernel( size );
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
		
		// update "fpga" image -sender
		public int sendUpgradeFPGA(int size, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				// Same as sendUpgradeKernel, except that the size is written by
				// serviceUpgradeFPGA.
				vmaContainer.serviceUpgradeFPGA( size );
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
		
		// restart vma -sender
		public int sendUpgradeRestart(ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.serviceUpgradeRestart();
			}
			// Only the send is checked and no receive follows, so this method returns SEND_ERROR
			// or NO_ERROR and never RECV_ERROR.
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			return NO_ERROR;
		}
		
		// get clock of vma's RTC  -sender
		public int sendserviceGetRTC(ref SdcpTcp sdcpTcp, SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				// The clock query takes no arguments, and the method returns only a status; the
				// clock value is not extracted here.
				vmaContainer.serviceGetRTC();
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
		
		// get version of the current running control's software  -sender
		public int sendGetControlSoftwareVersion(ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.GetControlSoftwareVersion();
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
		
		// get version of the current running kernel software  -sender
		public int sendGetKernelVersion(ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.GetKernelVersion();
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
		
		// get version of the current running fpga software  -sender
		public int sendGetFPGA1Version(ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				// The FPGA1, FPGA2 and core version queries are separate requests, each needing
				// its own send and receive on the connection.
				vmaContainer.GetFPGA1Version();
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
		
		// get version of the current running fpga software  -sender
		public int sendGetFPGA2Version(ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.GetFPGA2Version();
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
		
		// get version of the current running fpga software  -sender
		public int sendGetFPGACoreVersion(ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.GetFPGACoreVersion();
			}
			ret_Tcp = sdcpTcp.sendPacket(sdcpPacket);
			if (!ret_Tcp) {
				return SEND_ERROR;
			}
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}
	}
}
