/*
 * Sends text commands to a device over an SdcpTcp connection and reads the reply back into the
 * caller's packet, or broadcasts a command over UDP without waiting for an answer. Each
 * sendCommand overload writes the command through a VmcContainer, resets the header, clears the
 * container, sends, then receives. It returns a container over the reply, or null on failure. The
 * STATget helpers build on the two-word sendCommand and read the reply length from byte 12 of the
 * packet. A lock shared by the instance serialises each request and reply, and a shared flag lets
 * another thread stop the retry loop in getSTATgetData.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MonitorNetwork
{
    /// <summary>
    /// The lock only serialises calls made through the same instance, so two instances using one
    /// SdcpTcp do not exclude each other.
    /// </summary>
    public class VmcCommand
    {

        public const int NO_ERROR = 32;

        public const int RECV_ERROR = 34;

        public const int SEND_ERROR = 33;

        // STATget コマンドを指定する定数
        private const string VMC_CMM_GET = "STATget";

        /// <summary>
        /// Held around each send and receive pair, so a second thread cannot send its request
        /// before the first thread has read its reply into the packet.
        /// </summary>
        private object sync_vmc_object;

        // 通信を行うかどうか
        private bool is_get_continue;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VmcCommand()
        {
            is_get_continue = true;                         // 通信を行う

            sync_vmc_object = new object();
        }

        /// <summary>
        /// 通信を行っているかを設定及び取得する
        /// </summary>
        public bool IsCommuniceteContinue
        {
            set
            {
                // Setting false makes getSTATgetData stop at its next loop check and return -1,
                // but a sendCommand already in progress still finishes.
                is_get_continue = value;
            }
            get
            {
                return is_get_continue;
            }
        }

        /// <summary>
        /// コマンドを送り、コンテナを受け取る
        /// </summary>
        /// <param name="category">カテゴリを取り扱う場合はカテゴリ名、空にしたい場合はnull</param>
        /// <param name="cmd">送りたいコマンドの文字列</param>
        /// <param name="sdcpTcp">使用するエンドポイント</param>
        /// <param name="sdcpPacket">送り、受け取るデータを含んだパケット</param>
        /// <returns>受け取ったデータのコンテナ</returns>
        public VmcContainer sendCommand(String category, String cmd, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
        {

            // Both start false, so a failed send leaves isReceiving false and the method returns
            // null without trying to receive.
            bool isSending = false;
            bool isReceiving = false;

            // Entered before the try, so the Exit in finally runs only after the lock was actually
            // taken, even if building or sending throws.
            Monitor.Enter(sync_vmc_object);

            try
            {
                // コンテナの作成
                VmcContainer conSend = sdcpPacket.createVmcContainer();
                // パケットヘッダーの再設定
                sdcpPacket.setupVmcPacketHeader();

                // コンテナを空にする
                sdcpPacket.clearContainer();

                // コマンドを作成する
                conSend.setCommand(category, cmd);

                // コマンドを送信
                isSending = sdcpTcp.sendPacket(sdcpPacket);

                // A failed send skips the receive, so the connection is not read for a reply to a
                // request that never went out.
                if (isSending)
                {
                    // データを受信
                    isReceiving = sdcpTcp.receivePacket(sdcpPacket);
                }
            }
            finally
            {
                Monitor.Exit(sync_vmc_object);
            }

            // 送受信ができなかった場合は終了
            if ((isSending == false) || (isReceiving == false))
            {
                // Null covers both a failed send and a failed receive, so callers cannot tell
                // which one happened.
                return null;
            }

            // 受け取ったデータのコンテナを返す
            return sdcpPacket.createVmcContainer();
        }

        /// <summary>
        /// コマンドを送り、コンテナを受け取る
        /// </summary>
        /// <param name="category">カテゴリを取り扱う場合はカテゴリ名、空にしたい場合はnull</param>
        /// <param name="cmd">送りたいコマンドの文字列</param>
        /// <param name="cmd2">送りたいコマンドの文字列</param>
        /// <param name="sdcpTcp">使用するエンドポイント</param>
        /// <param name="sdcpPacket">送り、受け取るデータを含んだパケット</param>
        /// <returns>受け取ったデータのコンテナ</returns>
        public VmcContainer sendCommand(String category, String cmd, String cmd2, ref SdcpTcp sdcpTcp,
            ref SdcpPacket sdcpPacket)
        {

            bool isSending = false;
            bool isReceiving = false;

            Monitor.Enter(sync_vmc_object);

            // Same sequence as the two-word overload, except that setCommand receives one extra
            // word.
            try
            {
                // コンテナの作成
                VmcContainer conSend = sdcpPacket.createVmcContainer();
                // パケットヘッダーの再設定
                sdcpPacket.setupVmcPacketHeader();

                // コンテナを空にする
                sdcpPacket.clearContainer();

                // コマンドを作成する
                conSend.setCommand(category, cmd, cmd2);

                // コマンドを送信
                isSending = sdcpTcp.sendPacket(sdcpPacket);

                if (isSending)
                {
                    // データを受信
                    isReceiving = sdcpTcp.receivePacket(sdcpPacket);
                }
            }
            finally
            {
                Monitor.Exit(sync_vmc_object);
            }

            // 送受信ができなかった場合は終了
            if ((isSending == false) || (isReceiving == false))
            {
                return null;
            }

            // 受け取ったデータのコンテナを返す
            return sdcpPacket.createVmcContainer();
        }

        /// <summary>
        /// コマンドを送り、コンテナを受け取る
        /// </summary>
        /// <param name="category">カテゴリを取り扱う場合はカテゴリ名、空にしたい場合はnull</param>
        /// <param name="cmd">送りたいコマンドの文字列</param>
        /// <param name="cmd2">送りたいコマンドの文字列</param>
        /// <param name="cmd3">送りたいコマンドの文字列</param>
        /// <param name="sdcpTcp">使用するエンドポイント</param>
        /// <param name="sdcpPacket">送り、受け取るデータを含んだパケット</param>
        /// <returns>受け取ったデータのコンテナ</returns>
        public VmcContainer sendCommand(String category, String cmd, String cmd2, String cmd3, ref SdcpTcp sdcpTcp,
            ref SdcpPacket sdcpPacket)
        {

            bool isSending = false;
            bool isReceiving = false;

            Monitor.Enter(sync_vmc_object);

            // Same sequence again, with three words after the category.
            try
            {
                // コンテナの作成
                VmcContainer conSend = sdcpPacket.createVmcContainer();
                // パケットヘッダーの再設定
                sdcpPacket.setupVmcPacketHeader();

                // コンテナを空にする
                sdcpPacket.clearContainer();

                // コマンドを作成する
                conSend.setCommand(category, cmd, cmd2, cmd3);

                // コマンドを送信
                isSending = sdcpTcp.sendPacket(sdcpPacket);

                if (isSending)
                {
                    // データを受信
                    isReceiving = sdcpTcp.receivePacket(sdcpPacket);
                }
            }
            finally
            {
                Monitor.Exit(sync_vmc_object);
            }

            // 送受信ができなかった場合は終了
            if ((isSending == false) || (isReceiving == false))
            {
                return null;
            }

            // 受け取ったデータのコンテナを返す
            return sdcpPacket.createVmcContainer();
        }

        /// <summary>
        /// 指定されたコマンドをブロードキャストする(受信なし)
        /// </summary>
        /// <param name="category">カテゴリを取り扱う場合はカテゴリ名、空にしたい場合はnull</param>
        /// <param name="cmd">送りたいコマンドの文字列</param>
        /// <param name="broadcastAddr">ブロードキャストのアドレス</param>
        public void sendCommandBroadCast(String category, String cmd, String broadcastAddr)
        {
            // Uses a new packet of its own and takes no lock, so it does not touch a packet that
            // sendCommand may be using.
            SdcpPacket sdcpPacket = new SdcpPacket();
            // コンテナの作成
            VmcContainer conSend = sdcpPacket.createVmcContainer();
            // パケットヘッダーの再設定
            sdcpPacket.setupVmcPacketHeader();

            // 接続先
            sdcpPacket.setAllConnection();

            // コンテナを空にする
            sdcpPacket.clearContainer();

            // コマンドを作成する
            conSend.setCommand(category, cmd);
            // IPAddress.Parse throws FormatException for text that is not an IP address, before
            // any socket is opened.
            IPAddress ipAddress = IPAddress.Parse(broadcastAddr);
            IPEndPoint ipBroadcast = new IPEndPoint(ipAddress, sdcpPacket.sdcpUdpPortNumber);

            Socket scBroadcast = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Without the Broadcast option, the socket refuses to send to a broadcast address.
            scBroadcast.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Broadcast, 1);
            // Sends the whole packet array to the UDP port that the packet gives, and nothing is
            // read back.
            scBroadcast.SendTo(sdcpPacket.packet, ipBroadcast);

            scBroadcast.Close();
        }

        /// <summary>
        /// STATGET命令で情報量が大きい文字列情報を取得する
        /// </summary>
        /// <param name="command">取得したい文字列情報</param>
        /// <param name="sdcpTcp">使用するエンドポイント</param>
        /// <param name="sdcpPacket">受け取ったデータを含んだパケット</param>
        /// <returns></returns>
        public String getSTATgetMessage(String command, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
        {
            // Goes through the locked two-word sendCommand with STATget as the first word, so the
            // reply ends up in the caller's sdcpPacket.
            VmcContainer conData = sendCommand(VMC_CMM_GET, command, ref sdcpTcp, ref sdcpPacket);

            if (null == conData)
            {
                return null;
            }

            // データがないとき
            if (sdcpPacket.packet.Length < 13)
            {
                // A packet shorter than 13 bytes has no byte 12 to hold the reply length.
                return null;
            }

            // データ部の文字列情報をstringの配列に入れる
            int dataLength = sdcpPacket.packet[12];
            // Byte 12 gives the reply length, from 0 to 255, and that many bytes are copied from
            // the start of the data area; for example, a value of 10 copies data[0] to data[9].
            byte[] readMessage = new byte[dataLength];
            Array.Copy(sdcpPacket.data, readMessage, dataLength);

            String retStr;

            // A length of exactly 2 is treated as a reply with no information, so it gives null
            // rather than a two-character string.
            if (2 == dataLength)
            {
                retStr = null;
            }
            else
            {
                // ASCII decoding turns any byte above 127 into a question mark.
                retStr = System.Text.Encoding.ASCII.GetString(readMessage);
            }

            return retStr;
        }

        /// <summary>
        /// STATGET命令で情報量が小さい数値情報を取得する
        /// </summary>
        /// <param name="command">取得したい数値情報</param>
        /// <param name="sdcpTcp">使用するエンドポイント</param>
        /// <param name="sdcpPacket">受け取ったデータを含んだパケット</param>
        /// <returns></returns>
        public int getSTATgetData(String command, ref SdcpTcp sdcpTcp, ref SdcpPacket sdcpPacket)
        {
            // Repeats the whole request until a number arrives or the flag is cleared. A reply of
            // length 2, a reply with fewer than three words, or a third word that is not an
            // integer makes it send the command again at once, with no delay.
            while (is_get_continue)
            {
                String strDataValue = "";

                VmcContainer conData = sendCommand(VMC_CMM_GET, command, ref sdcpTcp, ref sdcpPacket);

                if (null == conData)
                {
                    // A failed exchange returns -1, the same value a cleared flag or a reply of -1
                    // gives.
                    return -1;
                }

                // データがないとき
                if (sdcpPacket.packet.Length < 13)
                {
                    return -1;
                }

                // データ部の文字列情報をstringの配列に入れる
                int dataLength = sdcpPacket.packet[12];
                byte[] readMessage = new byte[dataLength];
                Array.Copy(sdcpPacket.data, readMessage, dataLength);

                // 該当する情報がない場合は再取得する
                if (2 != dataLength)
                {
                    char[] delimiterChars = { ' ' };
                    var str = System.Text.Encoding.ASCII.GetString(readMessage);
                    // Splits on single spaces, so two spaces in a row give an empty word that
                    // still counts toward the three.
                    string[] words = str.Split(delimiterChars);
                    if (3 <= words.Length)
                    {
                        // For example, the reply text "a b 42" splits into three words and returns
                        // 42, while "a b x" fails TryParse and the loop sends again.
                        strDataValue = words[2];
                        int intConvertTemp;

                        if (int.TryParse(strDataValue, out intConvertTemp))
                        {
                            return int.Parse(strDataValue);
                        }
                    }
                }
            }
            // Reached only once the flag is false; if it was already false on entry, no command is
            // sent at all.
            return -1;
        }
    }
}
