/*
 * A TCP client that frames messages and reports connection events through socketEventNotify: 1
 * connected, 2 connect failed, 3 send or receive failed. Connect resolves the host, picks an IPv6
 * or IPv4 client from the first address and starts an async connect; success starts the read loop
 * and reports 1. send writes length, protocol, flag bytes and the UTF-8 body into streamSend, then
 * writes the result to the socket asynchronously. Each completed read is appended to streamRecive,
 * and OnReceive splits out whole packets for receiveMsg. All callbacks run on I/O threads.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Text;
using System;

/// <summary>
/// Shared with the HTTP path; flag carries the frame's flag bytes, or the single result byte for
/// HTTP.
/// </summary>
public delegate void ReceiveMsg(int protocol, List<int> flag, string bodyData);
public class SocketRequest {
    private const int MAX_READ = 1024;
    /// <summary>
    /// The receive header is 12 bytes: a 4-byte length, a 4-byte protocol and four flag bytes.
    /// </summary>
    private const byte SOCKET_RECEIVE_MIN_LEN = 4 + 4 + 4;//包长度+协议号+压缩标志
	private const int PACKET_MAX_LEN = 2100000000;
	
    private TcpClient client;
    private ByteStream streamSend;
    private ByteStream streamRecive;
    private ReceiveMsg receiveMsg;
    /// <summary>
    /// One buffer serves every read; the next BeginRead is only issued after the previous bytes are
    /// handled, so one read is pending at a time.
    /// </summary>
    private byte[] byteBuffer = new byte[MAX_READ];
    private Action<int> socketEventNotify;

    public SocketRequest(ReceiveMsg receiveMsg){
       
        streamSend = new ByteStream();
        streamRecive = new ByteStream();

        this.receiveMsg = receiveMsg;
    }

    /// <summary>
    /// The finalizer closes the client and both buffers, then clears the buffer references.
    /// </summary>
    ~SocketRequest(){
        Close();

        if (streamSend != null) {
            this.streamSend.Close();
            streamSend = null;
        }
        if (streamRecive != null) {
            this.streamRecive.Close();
            streamRecive = null;
        }
    }

    public void Connect(string ip, int port, Action<int> callBack) {
        socketEventNotify = callBack;

		client = null;
        
        // A resolution failure reports 2 and returns before any client is made.
        IPAddress[] address = new IPAddress[0];
        try {
            address = Dns.GetHostAddresses(ip);
        } catch (Exception e) {
            if (socketEventNotify != null) {
                socketEventNotify(2);
            }
            return;
        }

        // The first resolved address picks the socket family; BeginConnect still receives the host
        // string.
        if (address[0].AddressFamily == AddressFamily.InterNetworkV6)
        {
            Debug.Log("Connect IPV6");

            client = new TcpClient(AddressFamily.InterNetworkV6);
        }
        else

        {
            Debug.Log("Connect IPV4");

            client = new TcpClient();
        }

        client.SendTimeout = 1000;
        client.ReceiveTimeout = 1000;
        // Disables Nagle's algorithm so small packets go out immediately.
        client.NoDelay = true;
        try {
            client.BeginConnect(ip, port, new AsyncCallback(OnAsyncConnect), null);
        } catch (Exception e) {
            Close();

            if (socketEventNotify != null) {
                socketEventNotify(2);
            }
        }
    }

    public void ConnectFail() {
        Close();

        if (socketEventNotify != null) {
            socketEventNotify(2);
        }
    }

    private void OnAsyncConnect(IAsyncResult asr) {
        try {
            client.EndConnect(asr);
        } catch (Exception e) {
            // NetworkManager's connect timeout calls ConnectFail, which reports 2.
            return;
        }
        // The read loop starts before success is reported, so data that arrives early is not
        // missed.
        client.GetStream().BeginRead(byteBuffer, 0, MAX_READ, new AsyncCallback(OnAsyncRead), null);
      
        if (this.IsConnected) {
            if (socketEventNotify != null) {
                socketEventNotify(1);
            }
        }
    }

    public void send(int protocol, List<int> flag, string bodyData)
    {
        // serialize packet
        byte[] data = System.Text.Encoding.UTF8.GetBytes(bodyData);
        // The length field counts only the body and not the header: "hi" gives 2.
        int packetSize = data.Length;
        streamSend.WritInt(packetSize);// 包内容长度
        streamSend.WritInt(protocol);// 协议号
        // Each flag is cast to a byte, keeping its low 8 bits; no count of flags is written, only
        // the bytes.
        for (var i = 0; i < flag.Count; i++) {
            streamSend.WriteByte((byte)(flag[i]));
        }
        
        streamSend.Write(data, 0, packetSize);// 包数据
        streamSend.Flush();

        // send data
        byte[] sendBytes = streamSend.ToArray();
        // clear send buffer
        streamSend.Clear();

        // When not connected, nothing is written and 3 is reported instead.
        if (this.IsConnected) {
            client.GetStream().BeginWrite(sendBytes, 0, sendBytes.Length, new AsyncCallback(OnAsyncSend), null);
        } else {
            if (socketEventNotify != null) {
                socketEventNotify(3);//发送失败，重新连接
            }
        }
    }

    private void OnAsyncSend(IAsyncResult r) {
        try {
            client.GetStream().EndWrite(r);
        }
        catch (Exception e) {
            if (socketEventNotify != null) {
                socketEventNotify(3);//发送失败，重新连接
            }
        }
    }

    private void OnAsyncRead(IAsyncResult asr)
    {
        int bytesRead = 0;

        try
        {
            lock (client.GetStream())
            {
                bytesRead = client.GetStream().EndRead(asr);
            }
            if (bytesRead > 0)
            {
                this.OnReceive(byteBuffer, bytesRead);
            }
            else
            {
                // 0 bytes is the end of the stream: the server closed the connection.
                throw new System.IO.EndOfStreamException();
            }

            // thread signals
            lock (client.GetStream())
            {
                //清空字节缓存器
                Array.Clear(byteBuffer, 0, byteBuffer.Length);

                client.GetStream().BeginRead(byteBuffer, 0, MAX_READ, new AsyncCallback(OnAsyncRead), null);
            }
        }
        catch (Exception e)
        {
            // Any failure, including end of stream or an exception thrown in OnReceive, closes the
            // client and reports 3.
            Close();
            if (socketEventNotify != null) {
                socketEventNotify(3);//包接收失败，重新连接
            }
        }
    }

    /// <summary>
    /// Appends the new bytes, rewinds, and reads packets while a 12-byte header is available.
    /// Example: a header says 30 but only 20 body bytes follow, so the reader steps back 12 bytes
    /// and stops, and the next read appends the rest.
    /// </summary>
    private void OnReceive(byte[] bytes, int length) {
        streamRecive.Append(bytes, 0, length);
        streamRecive.SeekToBegin();
        
        //prepare read header
        while (streamRecive.Avilable >= SOCKET_RECEIVE_MIN_LEN) {
            int packetLen = streamRecive.ReadInt();
            int protocol = streamRecive.ReadInt();
            List<int> flag = new List<int>();
            flag.Add(streamRecive.ReadByte());//结构体标志(小端存储)
            flag.Add(streamRecive.ReadByte());//压缩标志
            flag.Add(streamRecive.ReadByte());//线上调试标志
            flag.Add(streamRecive.ReadByte());//预留
            
            // A negative length throws; OnAsyncRead catches it, closes the client and reports 3.
            if (packetLen < 0) {
                throw new ArgumentOutOfRangeException("packetLen");
            }
            
            if (streamRecive.Avilable < packetLen) {
                streamRecive.SeekOffest(-SOCKET_RECEIVE_MIN_LEN);
                break;
            }
			
			if (packetLen <= SocketRequest.PACKET_MAX_LEN) {
				// prepare read body
				byte[] bodyBytes = streamRecive.ReadBytes(packetLen);
				string bodyData;
                // A nonzero second flag byte marks a compressed body, which goes through
                // GZipUtil.DecompressString before UTF-8 decoding.
                if (flag[1] > 0) {
                    byte[] decompressBytes = GZipUtil.DecompressString(bodyBytes);
                    bodyData = System.Text.Encoding.UTF8.GetString(decompressBytes);
                }else{
                    bodyData = System.Text.Encoding.UTF8.GetString(bodyBytes);
                }
                
                if (receiveMsg != null) {
                    receiveMsg (protocol, flag, bodyData);
                }
			}
        }

        streamRecive.ConvertToAvilable();
    }

    /// <summary>
    /// Can be called repeatedly; with the client set to null, IsConnected returns false.
    /// </summary>
    public void Close() {
        if (client != null) {
            client.Close();
        }
        client = null;
    }
   
    public bool IsConnected {
        get { return client != null && client.Connected; }
    }
}
