/*
 * Passes HTTP and socket traffic to Lua on the main thread. Both transports are created lazily
 * with onReceiveMsg as their callback, which can fire on network threads. That callback enqueues a
 * MsgEntry under a lock, and Update drains the queue into the Lua receive function. Connection
 * results take the same route: the socket callback only stores an event code, and Update reports
 * it to the Lua connect callback and then resets it to -1. Connect also sets a two-second deadline
 * that Update turns into ConnectFail.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XLua;
using System;

public class MsgEntry {
    public int protocol { get; set; }
    public List<int> flag { get; set; }
    public string data { get; set; }

    public MsgEntry(int protocol, List<int> flag, string data) {
        this.protocol = protocol;
        this.flag = flag;
        this.data = data;
    }
}

[LuaCallCSharp]
public class NetworkManager : MonoBehaviour {
    /// <summary>
    /// Static, so the queue lock is shared by all instances.
    /// </summary>
    private static readonly object m_syncObj = new object();
    private Queue<MsgEntry> msgEntrys;

	private HttpRequest m_http;
    private SocketRequest m_socket;
    /// <summary>
    /// -1 means no pending event; 1, 2 and 3 are handled in Update.
    /// </summary>
    private int m_socketEvent = -1;
    private ReceiveMsg m_luaReceiveFunc;
    private Action<int> m_luaConnectFunc;

    /// <summary>
    /// A deadline in Time.time seconds; zero or less means no deadline is set.
    /// </summary>
    private float _connect_time = -1f;
    /*http 调用*/
    public void sendHttp(string url, short proto, byte[] data)
	{
		// No session is passed, so the HTTP header carries a zero session length.
		Http.send(url, proto, data);
	}
    /*socket send*/
    public void sendSocket(int proto, List<int> flag, string bodyData)
    {
        Socket.send(proto, flag, bodyData);
    }

	private HttpRequest Http {
		get {
			if (m_http == null) {
				m_http = new HttpRequest(new ReceiveMsg(onReceiveMsg));
			}
			return m_http;
		}
	}
    private SocketRequest Socket {
        get {
            if (m_socket == null) {
                m_socket = new SocketRequest(new ReceiveMsg(onReceiveMsg));
            }
            return m_socket;
        }
    }
    private Queue<MsgEntry> MsgEntrys {
        get {
            if (msgEntrys == null) {
                msgEntrys = new Queue<MsgEntry>();
            }
            return msgEntrys;
        }
    }
////////////////////////////////////外部调用
    ///connect
    public void Connect(string url, int port, Action<int> func = null)
    {
        m_luaConnectFunc = func;

        // Example: Connect at Time.time 10 sets the deadline to 12; if no success callback clears
        // it by then, Update calls ConnectFail, which reports 2.
        _connect_time = Time.time + 2;

        Socket.Connect(url, port, delegate(int socketEvent) {
            // 成功建立长连接
            _connect_time = -1;
            m_socketEvent = socketEvent;
        });
    }
    public void setReceiveFunc(ReceiveMsg func)
    {
        m_luaReceiveFunc = func;
    }

//////////////////////////消息处理
    /// update
    void Update()
    {
        if(_connect_time > 0 && _connect_time < Time.time){
            _connect_time = -1;
            Socket.ConnectFail();
        }
        switch (m_socketEvent)
        {
            case 1:// connsuccess
            case 2:// connfail
            case 3:// receivefail
                _connect_time = -1;
                if (m_luaConnectFunc != null)
                {
                    m_luaConnectFunc(m_socketEvent);
                }
                m_socketEvent = -1;
                break;
            default: break;
        }
       
        
        // Count and receiver are checked before locking, so entries stay queued until
        // setReceiveFunc supplies a receiver.
        if (MsgEntrys.Count <= 0)
            return;
        
        if (m_luaReceiveFunc == null)
            return;

        lock (m_syncObj)
        {
            do
            {
                MsgEntry entry = MsgEntrys.Dequeue();
                // The Lua callback runs while the lock is held, so network threads trying to
                // enqueue wait until it returns.
                m_luaReceiveFunc(
                    entry.protocol,
                    entry.flag,
                    entry.data
                    );
            } while (MsgEntrys.Count > 0);
        }
    }

    void OnDestroy() {
        // The Socket property creates a SocketRequest if none exists, then closes it.
        Socket.Close();

		m_http = null;
        m_socket = null;
    }

    public bool socketIsConnected() {
        if (m_socket == null) return false;

        return m_socket.IsConnected;
    }

    public void  closeSocket(){
        if(m_socket != null) {
            m_socket.Close();
        }
    }
  
    private void onReceiveMsg(int protocol, List<int> flag, string bodyData)
    {
        lock (m_syncObj)
        {
            MsgEntrys.Enqueue(new MsgEntry(protocol, flag, bodyData));
        }
    }


}
