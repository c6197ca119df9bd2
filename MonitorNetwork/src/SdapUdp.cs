/*
 * Listens for SDAP broadcast datagrams on a fixed UDP port and turns each into an SdapPacket,
 * optionally keeping only those whose product name starts with one of a list of prefixes. A caller
 * opens the socket first, on one local address or on all of them, then polls read repeatedly and
 * calls close at the end. read never blocks: when nothing is waiting it still checks an empty
 * packet, which fails the header check, so false means either that nothing arrived or that the
 * datagram was rejected.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

namespace MonitorNetwork
{
    public class SdapUdp
    {
        private const int SDAP_PORT_NUMBER = 53862;

        private Socket socket = null;
        /// <summary>
        /// Set by open and reused by read as the starting value of the sender endpoint that
        /// ReceiveFrom overwrites.
        /// </summary>
        private IPEndPoint ip_end_point = null;

        public SdapUdp() { socket = null; }

        /// <summary>
        /// Binds to the given local address; a string IPAddress.Parse cannot read throws before any
        /// socket is made, and a failed Bind, for instance on a port already in use, returns false.
        /// </summary>
        public bool open(string ipAddress)
        {
            IPAddress address = IPAddress.Parse(ipAddress);

            ip_end_point = new IPEndPoint(address, SDAP_PORT_NUMBER);
            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            try
            {
                socket.Bind(ip_end_point);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Winsock error" + ex.ToString());
                return false;
            }
            return true;
        }
        public bool open()
        {
            // Binding to IPAddress.Any receives broadcasts arriving on every local interface.
            IPAddress address = IPAddress.Any;
            ip_end_point = new IPEndPoint(address, SDAP_PORT_NUMBER);

            // Unlike the other overload, an exception from creating the socket here reaches the
            // caller.
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                socket.Bind(ip_end_point);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Winsock error" + ex.ToString());
                return false;
            }
            return true;
        }
        public void close()
        {
            if(socket != null)
            {
                try { 
                    // Exceptions are only logged, and the field is cleared in every case, so a
                    // second close does nothing.
                    socket.Shutdown(SocketShutdown.Both);
                    System.Threading.Thread.Sleep(300);
                    socket.Close();
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
            socket = null;
        }

        public void disconnect()
        {
            // Unlike close, this leaves the socket field set, so later reads still use the same
            // socket; errors are only logged.
            if (socket != null)
            {
                try
                {
                    socket.Shutdown(SocketShutdown.Both);
                    socket.Disconnect(true);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }
        public bool read(List<string> productNameFilter, out SdapPacket pack, out string matched)
        {
            pack = new SdapPacket();
            // ReceiveFrom replaces this reference with the sender's endpoint, from which the
            // source address is then taken.
            EndPoint endpoint = ip_end_point;
            
            matched = "";
            try
            {
                // Checking Available first keeps ReceiveFrom from blocking when no datagram is
                // queued.
                if (socket.Available != 0)
                {
                    socket.ReceiveFrom(pack.packet, ref endpoint);
                    pack.ipAddress = ((IPEndPoint)endpoint).Address.GetAddressBytes();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }

            // Both marker checks must pass before any filtering; otherwise the result is false
            // whatever the filter holds.
            if (pack.isHeaderOk() && pack.isCommunityOk())
            {
                // A null filter accepts every packet that passes the checks and leaves `matched`
                // empty, whereas an empty list accepts none.
                if (productNameFilter == null)
                    return true;
                else
                {
                    foreach (String product in productNameFilter)
                    {
                        int prod_len = product.Length;
                        // Prefix match in list order, first hit wins: filter "AB" matches product
                        // name "ABC", a filter longer than the name is skipped, an empty name
                        // never matches, and an empty filter string matches any non-empty name.
                        if (pack.productName.Length > 0 && prod_len <= pack.productName.Length)
                        {
                            String prod = pack.productName.Substring(0,prod_len);
                            if(product == prod)
                            {
                                matched = product;
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }

            else 
                return false;
        }
    }
}
