using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MonitorNetwork;
using MonitorStandIn;
using Xunit;

/// <summary>
/// The network jobs of MonitorNetwork against a stand-in monitor on 127.0.0.1, started per test.
/// </summary>
public class NetworkTests : IDisposable
{
    const int SUCCESS = (int)SdcpCommand.SdcpProcError.SDCP_PROC_SUCCESS;

    readonly StandInMonitor monitor = new StandInMonitor("BVM_X300", 7);
    SdcpTcp sdcpTcp = new SdcpTcp();
    SdcpPacket sdcpPacket = new SdcpPacket();

    public NetworkTests()
    {
        monitor.Start();
    }

    public void Dispose()
    {
        sdcpTcp.closeTarget();
        monitor.Stop();
    }

    [Fact]
    public void ModelNameIsReadOverVmc()
    {
        Assert.True(sdcpTcp.openTarget("127.0.0.1"));

        string reply = new VmcCommand().getSTATgetMessage("MODEL", ref sdcpTcp, ref sdcpPacket);

        // The model name is the third space-separated token of the reply.
        Assert.Equal("BVM_X300", reply.Split(' ')[2]);
    }

    [Fact]
    public void UserWbGainSetOverVmsIsReadBack()
    {
        VmsCommand vms = new VmsCommand();
        Assert.True(sdcpTcp.openTarget("127.0.0.1"));

        // Sending and receiving are separate calls; after the receive, byte 32 of packetV4 holds
        // the monitor's response code.
        Assert.Equal(SUCCESS, vms.sendSetAutoColorTempAdjustUserWbGainValBvmx(ref sdcpTcp, sdcpPacket, 1000, 1100, 1200));
        Assert.Equal(SUCCESS, vms.recvVmsPacket(sdcpTcp, sdcpPacket));
        Assert.Equal(VmsCommand.VMS_RESPONSE_OK, sdcpPacket.packetV4[32]);
        Assert.Equal(SUCCESS, vms.sendGetAutoColorTempAdjustUserWbGainValBvmx(ref sdcpTcp, sdcpPacket));
        Assert.Equal(SUCCESS, vms.recvVmsPacket(sdcpTcp, sdcpPacket));

        int[] rgb = new int[3];
        for (int c = 0; c < 3; c++)
        {
            byte[] bytes = new byte[4];
            // Each gain takes 4 bytes from offset 6: red at 6 to 9, green at 10 to 13, blue at 14
            // to 17, passed through conv_endian before BitConverter reads them.
            Array.Copy(sdcpPacket.data, 6 + 4 * c, bytes, 0, 4);
            rgb[c] = BitConverter.ToInt32(vms.conv_endian(bytes), 0);
        }
        Assert.Equal(new[] { 1000, 1100, 1200 }, rgb);
    }

    [Fact]
    public void VmaControlSoftwareVersionIsRead()
    {
        Assert.True(sdcpTcp.openTarget("127.0.0.1"));

        Assert.Equal(VmaServiceCommand.NO_ERROR, new VmaServiceCommand().sendGetControlSoftwareVersion(ref sdcpTcp, ref sdcpPacket));

        // The byte at packet[12], minus VMA_VALUE_INDEX, gives the length of the version text that
        // starts at that index in data.
        int length = sdcpPacket.packet[12] - VmaContainer.VMA_VALUE_INDEX;
        Assert.Equal(monitor.ControlSoftwareVersion, Encoding.ASCII.GetString(sdcpPacket.data, VmaContainer.VMA_VALUE_INDEX, length));
    }

    [Fact]
    public void AfterARestartTheClosedConnectionIsAReceiveError()
    {
        VmaServiceCommand vma = new VmaServiceCommand();
        Assert.True(sdcpTcp.openTarget("127.0.0.1"));

        Assert.Equal(VmaServiceCommand.NO_ERROR, vma.sendUpgradeRestart(ref sdcpTcp, ref sdcpPacket));

        // After the restart command, the next request on the same connection fails when reading
        // its reply.
        Assert.Equal(VmaServiceCommand.RECV_ERROR, vma.sendGetControlSoftwareVersion(ref sdcpTcp, ref sdcpPacket));
    }

    [Fact]
    public void SdapDatagramIsReadWithUnitIdAndSender()
    {
        // The monitor is restarted only after the UDP socket is open, so its announcement arrives
        // while the test is listening.
        monitor.Stop();
        SdapUdp sdapUdp = new SdapUdp();
        Assert.True(sdapUdp.open("127.0.0.1"));
        monitor.Start();
        try
        {
            SdapPacket pack = null;
            string matched;
            bool found = false;
            // Up to 100 tries 50 ms apart, about 5 seconds in all.
            for (int i = 0; i < 100 && !found; i++)
            {
                found = sdapUdp.read(null, out pack, out matched);
                if (!found) Thread.Sleep(50);
            }

            Assert.True(found);
            Assert.Equal(7, pack.unitID);
            Assert.Equal("127.0.0.1", pack.IP_ADDRESS);
            Assert.Equal("BVM_X300", pack.productName);
        }
        finally
        {
            sdapUdp.close();
        }
    }

    [Fact]
    public async Task VmcGetWithoutReplyReturnsMinusOne()
    {
        VmcCommand vmc = new VmcCommand();
        Assert.True(sdcpTcp.openTarget("127.0.0.1"));
        // Stopped after the connection is open, so the request goes out but no reply ever comes.
        monitor.Stop();

        Task<int> get = Task.Run(() => vmc.getSTATgetData("RGAIN", ref sdcpTcp, ref sdcpPacket));
        // The wait is capped at 15 seconds; clearing IsCommuniceteContinue afterwards ends the
        // command's loop in either case, so the task is not left running.
        Task first = await Task.WhenAny(get, Task.Delay(15000));
        vmc.IsCommuniceteContinue = false;

        Assert.Same(get, first);
        Assert.Equal(-1, await get);
    }

    [Fact]
    public void AReplyThatArrivesInTwoPartsIsJoinedByTheReRead()
    {
        monitor.Stop();
        TcpListener peer = new TcpListener(IPAddress.Loopback, StandInMonitor.SDCP_PORT);
        peer.Start();
        try
        {
            Assert.True(sdcpTcp.openTarget("127.0.0.1"));
            using (TcpClient accepted = peer.AcceptTcpClient())
            {
                // A plain reply with 4 data bytes; the last 2 come after the first read.
                byte[] frame = { 3, 11, 0, 0, 0, 0, 0, 0, 2, 0, 1, 1, 4, (byte)'A', (byte)'B', (byte)'C', (byte)'D' };
                accepted.GetStream().Write(frame, 0, 15);
                // The first receive succeeds with only part of the data; the second, with the
                // re-read flag, joins the last 2 bytes onto it.
                Assert.True(sdcpTcp.receivePacket(sdcpPacket));
                accepted.GetStream().Write(frame, 15, 2);
                Assert.True(sdcpTcp.receivePacket(sdcpPacket, true));
            }
        }
        finally
        {
            peer.Stop();
        }
        Assert.Equal("ABCD", Encoding.ASCII.GetString(sdcpPacket.data, 0, 4));
    }
}
