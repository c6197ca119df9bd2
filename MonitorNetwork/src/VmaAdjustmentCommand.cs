/*
 * Builds single VMA jig commands and exchanges each one with a device over SdcpTcp, reporting the
 * outcome as one of three status codes. Every method follows the same sequence on the caller's
 * packet: setupVma, clearContainer, createVmaContainer, one jig call that writes the command, then
 * sendPacket and receivePacket on that same packet object. The packet is reused across calls and
 * is reset with setupVma and clearContainer before each command is written. The overloads that
 * take arrays drive four connections in lockstep, pairing sdcpTcp[i] with sdcpPacket[i] and with
 * any per-unit argument at the same index.
 */
using System;

namespace MonitorNetwork
{
	/// <summary>
	/// Has no instance state, only constants, so one instance can serve any number of connections;
	/// the caller owns the SdcpTcp and SdcpPacket objects and decides how they are reused between
	/// calls.
	/// </summary>
	public class VmaAdjustmentCommand
	{
		/// <summary>
		/// Status values start at 32 rather than 0, so callers must compare against these constants
		/// instead of testing for zero; VmaServiceCommand uses the same three numbers.
		/// </summary>
		public  const Int32 NO_ERROR = 32;		//	Input command environment valid(ENV_OK),no problem with input command.
		public  const Int32 SEND_ERROR = 33;	//	Input command environment error(ENV_NACK),problem with input command.
		public  const Int32 RECV_ERROR = 34;	//	Input command environment error(ENV_ERROR),big problem with input command.

		// get adjustment mode -sender
		public int sendAdjustmentMode( byte md, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			// md is passed unchanged to jigAdjMode with no range check here. A send failure
			// returns SEND_ERROR at once without attempting a receive, so RECV_ERROR means the
			// send succeeded but reading the reply failed.
			bool ret_Tcp = false;
			
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.jigAdjMode( md );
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

		// get adjustment mode -sender -p
		public int sendAdjustmentMode( byte md, ref SdcpTcp[] sdcpTcp, ref SdcpPacket[] sdcpPacket)
		{
			// Each array must hold at least four entries because the count 4 is fixed: a shorter
			// array throws IndexOutOfRangeException, and any extra entries are ignored.
			int id = 0;
			bool ret_Tcp = false;
			
			// All four packets are built before any is sent, so the four sends follow one another
			// with no command building in between.
			for (id = 0; id < 4; id++)
			{
				sdcpPacket[id].setupVma();
				sdcpPacket[id].clearContainer();
				{
					VmaContainer vmaContainer = sdcpPacket[id].createVmaContainer();
					vmaContainer.jigAdjMode( md );
				}
			}
			
			// Sending stops at the first failure. If unit 2 fails, units 0 and 1 have already been
			// sent, unit 3 has not, and no replies are read before SEND_ERROR returns.
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].sendPacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return SEND_ERROR;
				}
			}
			
			// Replies are read in index order only after all four sends succeed; a failure at any
			// index returns RECV_ERROR and leaves the remaining replies unread.
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].receivePacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return RECV_ERROR;
				}
			}
			return NO_ERROR;
		}

		// service adjustment mode -sender
		public int sendServiceAdjustmentMode( byte md, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
				
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.jigServiceAdjMode( md );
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

		// service adjustment mode -sender -p
		public int sendServiceAdjustmentMode( byte md, ref SdcpTcp[] sdcpTcp, ref SdcpPacket[] sdcpPacket)
		{
			// Same prepare, send-all, receive-all sequence as the four-unit sendAdjustmentMode,
			// with jigServiceAdjMode writing md into every packet.
			int id = 0;
			
			for (id = 0; id < 4; id++)
			{
				sdcpPacket[id].setupVma();
				sdcpPacket[id].clearContainer();
				{
					VmaContainer vmaContainer = sdcpPacket[id].createVmaContainer();
					vmaContainer.jigServiceAdjMode( md );
				}
			}
			
			bool ret_Tcp;
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].sendPacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return SEND_ERROR;
				}
			}
			
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].receivePacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return RECV_ERROR;
				}
			}
			return NO_ERROR;
		}

		// uf adjustment mode -sender
		public int sendUfAdjMode( byte md, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.jigUfAdjMode( md );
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

		// uf adjustment mode -sender -p
		public int sendUfAdjMode( byte md, ref SdcpTcp[] sdcpTcp, ref SdcpPacket[] sdcpPacket)
		{
			int id = 0;
			
			// Every unit gets the same md byte, whereas sendUfProbeSensePos and the other per-unit
			// overloads give each unit its own values.
			for (id = 0; id < 4; id++)
			{
				sdcpPacket[id].setupVma();
				sdcpPacket[id].clearContainer();
				
				{
					VmaContainer vmaContainer = sdcpPacket[id].createVmaContainer();
					vmaContainer.jigUfAdjMode( md );
				}
			}
			
			bool ret_Tcp;
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].sendPacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return SEND_ERROR;
				}
			}
			
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].receivePacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return RECV_ERROR;
				}
			}
			return NO_ERROR;
		}

		// move probe -sender
		public int sendUfPos( int h, int v, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				// h and v go to jigUfPos as given; this method has no array overload, so it
				// addresses one connection only.
				vmaContainer.jigUfPos(h, v);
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
		
		// set target color  -sender
		public int sendUfTarget(ref int x3, ref int y3, ref int Y, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				// x3, y3 and Y are only read here; although they are passed by ref, nothing in
				// this method writes them back.
				vmaContainer.jigUfTarget(x3, y3, Y);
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
		
		// set measuarement color  -sender
		public int sendUfMeas(ref int x3, ref int y3, ref int Y, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.jigUfMeas(x3, y3, Y);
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
		
		// calclation matrix -sender
		public int sendUfCalcMatrix(ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				// The matrix command takes no arguments, so the only input is the command written
				// by jigUfCalcMatrix.
				vmaContainer.jigUfCalcMatrix();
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

		// get probe offset -sender
		public int sendGetProbeOffset(ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket, out int offset_x, out int offset_y, out int offset_Y)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp, ret_send;
			// Unlike the other methods, the container is kept in scope because the same object is
			// queried for the offsets after the receive.
			VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
			vmaContainer.jigGetProbeOffset();
			ret_send = sdcpTcp.sendPacket(sdcpPacket);
			// Unlike the other single-unit methods, the receive is attempted even when the send
			// has failed, and both results are checked only after the offsets are read.
			ret_Tcp = sdcpTcp.receivePacket(sdcpPacket);
			// C# requires out parameters to be assigned before any return, so the offsets are read
			// before either status check and are set on every path, including failures.
			vmaContainer.jigGetProbeOffset(out offset_x, out offset_y, out offset_Y);
			// A send failure takes precedence: if both the send and the receive fail, SEND_ERROR
			// is returned.
			if (!ret_send) {
				return SEND_ERROR;
			}
			if (!ret_Tcp) {
				return RECV_ERROR;
			}
			return NO_ERROR;
		}

		// change position of uf probe display -sender
		public int sendUfProbeSensePos(int pos_x, int pos_y, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.jigUfProbeSensePos(pos_x, pos_y);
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
		
		// change position of uf probe display -sender -p
		public int sendUfProbeSensePos(int []pos_x, int []pos_y, ref SdcpTcp []sdcpTcp, ref SdcpPacket[] sdcpPacket)
		{
			// pos_x[i] and pos_y[i] go to unit i, so each of the four units can be given its own
			// position; both arrays need at least four entries.
			int id = 0;
			
			for (id = 0; id < 4; id++)
			{
				sdcpPacket[id].setupVma();
				sdcpPacket[id].clearContainer();
				{
					VmaContainer vmaContainer = sdcpPacket[id].createVmaContainer();
					vmaContainer.jigUfProbeSensePos(pos_x[id], pos_y[id]);
				}
			}
			
			bool ret_Tcp;
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].sendPacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return SEND_ERROR;
				}
			}
			
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].receivePacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return RECV_ERROR;
				}
			}
			return NO_ERROR;
		}
		
		// change size of uf probe display -sender
		public int sendUfProbeSenseSize(int width, int height, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.jigUfProbeSenseSize(width, height);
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
		
		// change size of uf probe display -sender -p
		public int sendUfProbeSenseSize(int []width, int []height, ref SdcpTcp []sdcpTcp, ref SdcpPacket[] sdcpPacket)
		{
			// width[i] and height[i] are paired with unit i in the same way as in the position
			// overload.
			int id = 0;
			
			for (id = 0; id < 4; id++)
			{
				sdcpPacket[id].setupVma();
				sdcpPacket[id].clearContainer();
				{
					VmaContainer vmaContainer = sdcpPacket[id].createVmaContainer();
					vmaContainer.jigUfProbeSenseSize(width[id], height[id]);
				}
			}
			
			bool ret_Tcp;
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].sendPacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return SEND_ERROR;
				}
			}
			
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].receivePacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return RECV_ERROR;
				}
			}
			return NO_ERROR;
		}
		
		// setup uf probe display -sender
		public int sendUfProbeSense(byte stat, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
		{
			sdcpPacket.setupVma();
			sdcpPacket.clearContainer();
			
			bool ret_Tcp;
			{
				VmaContainer vmaContainer = sdcpPacket.createVmaContainer();
				vmaContainer.jigUfProbeSense(stat);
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
		
		// setup uf probe display -sender -p
		public int sendUfProbeSense(byte []stat, ref SdcpTcp []sdcpTcp, ref SdcpPacket[] sdcpPacket)
		{
			// stat[i] is sent to unit i, so unlike the mode overloads, each unit can receive its
			// own setting from one byte array.
			int id = 0;
			
			for (id = 0; id < 4; id++)
			{
				sdcpPacket[id].setupVma();
				sdcpPacket[id].clearContainer();
				{
					VmaContainer vmaContainer = sdcpPacket[id].createVmaContainer();
					vmaContainer.jigUfProbeSense(stat[id]);
				}
			}
			
			bool ret_Tcp;
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].sendPacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return SEND_ERROR;
				}
			}
			
			for (id = 0; id < 4; id++)
			{
				ret_Tcp = sdcpTcp[id].receivePacket(sdcpPacket[id]);
				if (!ret_Tcp) {
					return RECV_ERROR;
				}
			}
			return NO_ERROR;
		}
    }
}
