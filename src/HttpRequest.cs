/*
 * Sends a binary-framed POST through HttpWebRequest without blocking and hands the decoded reply
 * to a ReceiveMsg callback. send creates the request and starts fetching the request stream,
 * passing an HttpEntry that carries the request, protocol number, payload and session.
 * requestProcess writes a six-byte big-endian header, the session bytes and the payload, then
 * starts waiting for the response. responseProcess parses the reply header and passes the
 * protocol, the result byte and the UTF-8 body to the callback. Both callbacks run on thread-pool
 * threads, not on Unity's main thread.
 */
using UnityEngine;
using System.IO;
using System;
using System.Net;
using System.Text;

/// <summary>
/// State object passed through both async callbacks, so each stage can reach the request and the
/// data it must write.
/// </summary>
public class HttpEntry {
	private HttpWebRequest _request;
	public HttpWebRequest request {
		get { return _request; }
		set { _request = value; }
	}
	private short _protocol;
	public short protocol {
		get { return _protocol; }
		set { _protocol = value; }
	}
	private sbyte _result;
	public sbyte result {
		get { return _result; }
		set { _result = value; }
	}
	private byte[] _data;
	public byte[] data {
		get { return _data; }
		set { _data = value; }
	}
	private String _session;
	public String session {
		get { return _session; }
		set { _session = value; }
	}

	public HttpEntry(HttpWebRequest request, short protocol, byte[] data, String session) {
		this.request = request;
		this.protocol = protocol;
		this.data = data;
		this.session = session;
	}
}

public class HttpRequest {

	/// <summary>
	/// The send header holds packet size, protocol and session length, two bytes each; the receive
	/// header holds packet size and protocol, two bytes each, plus a one-byte result.
	/// </summary>
	private const byte HTTP_SEND_HEAD_LEN = 6;
	private const byte HTTP_RECEIVE_HEAD_LEN = 5;
    private ReceiveMsg receiveMsg;

    public HttpRequest(ReceiveMsg receiveMsg){
        this.receiveMsg = receiveMsg;
    }
    
    public void send(string url, short protocol, byte[] data, String session = null) {
        HttpWebRequest request = (HttpWebRequest) WebRequest.Create(url);
        request.Method = "POST";
		request.ContentType = "text/html;charset=UTF-8";

		// async request body
		request.BeginGetRequestStream(new AsyncCallback(requestProcess), new HttpEntry(request, protocol, data, session));
    }
	
		
    private void requestProcess(IAsyncResult ar) {
		// cast asynchronous state object
		HttpEntry entry = ar.AsyncState as HttpEntry;
		// cast request
		HttpWebRequest request = entry.request;

		// write request body
		Stream stream = request.EndGetRequestStream(ar);

		// serialize packet
		byte[] data = entry.data;
		// The size counts header, session and payload: a 10-byte payload with an 8-byte session
		// gives 6 + 10 + 8 = 24, and only its low 16 bits are written.
		int packetSize = HTTP_SEND_HEAD_LEN + 0;
		if (data != null) {
			packetSize += data.Length;
		}
		// session
		String session = entry.session;
		// A null session becomes empty, so a zero length is written and no session bytes follow.
		if (session == null) {
			session = String.Empty;
		}
		byte[] sessionBytes = System.Text.Encoding.UTF8.GetBytes(session);
		packetSize += sessionBytes.Length;
		// Big-endian order, high byte first: a size of 24 is written as 0x00 then 0x18.
		stream.WriteByte((byte) ((packetSize >> 8) & 0XFF));
		stream.WriteByte((byte) ((packetSize >> 0) & 0XFF));
		stream.WriteByte((byte) ((entry.protocol >> 8) & 0XFF));
		stream.WriteByte((byte) ((entry.protocol >> 0) & 0XFF));
		stream.WriteByte((byte) ((sessionBytes.Length >> 8) & 0XFF));
		stream.WriteByte((byte) ((sessionBytes.Length >> 0) & 0XFF));
		if (sessionBytes.Length > 0) {
			stream.Write(sessionBytes, 0, sessionBytes.Length);
		}
		// body
		if (data != null) {
			stream.Write(data, 0, data.Length);
		}

		// Closing the request stream ends the body, which is why BeginGetResponse comes after it.
		stream.Close();

		// async response body
		request.BeginGetResponse(new AsyncCallback(responseProcess), entry);
	}

	private void responseProcess(IAsyncResult ar) {
		// cast asynchronous state object
		HttpEntry entry = ar.AsyncState as HttpEntry;
		// cast request
		HttpWebRequest request = entry.request;

		// get response
		WebResponse response = request.EndGetResponse(ar);
		// get stream form response
		Stream stream = response.GetResponseStream();

		// read from stream
		BinaryReader br = new BinaryReader(stream);
		// analyse with big-endian
		int index = 0;
		// head
		byte[] headBytes = br.ReadBytes(4);
		// The first four bytes are size and protocol, each a big-endian 16-bit value.
		int packetSize = ((headBytes[index++] & 0XFF) << 8 | (headBytes[index++] & 0XFF));
		int protocol = ((headBytes[index++] & 0XFF) << 8 | (headBytes[index++] & 0XFF));
		sbyte result = br.ReadSByte();
		// The body is whatever the size leaves after the five-byte head: a packetSize of 20 reads
		// 15 bytes.
		byte[] data = br.ReadBytes(packetSize - HTTP_RECEIVE_HEAD_LEN);
		// handle
        if(receiveMsg != null){
            // The single result byte is wrapped in a one-element list so it fits the flag
            // parameter that the socket path also uses.
            receiveMsg(protocol, new System.Collections.Generic.List<int> { result }, Encoding.UTF8.GetString(data));
        }

		br.Close();
		stream.Close();
	}
}
