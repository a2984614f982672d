/*
 * Drives NetworkManager against loopback servers: a TcpListener plays the socket server and an
 * HttpListener plays the HTTP server. Each test gets a fresh manager whose receive function
 * records every message as "protocol flags data". Connect reports its states into events. Socket
 * packets are a 4-byte big-endian body length, a 4-byte big-endian protocol, 4 flag bytes and the
 * body, with the second flag byte marking a gzip body. RunUntil steps frames until the server
 * side's writes show up.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>The game server is played by a loopback listener on a port the system picks.</summary>
public class NetworkTests : SceneTest
{
    /// <summary>
    /// State codes from Connect, as the tests expect them: 1 connected, 2 refused, 3 reset or
    /// closed.
    /// </summary>
    private readonly List<int> events = new List<int>();
    private readonly List<string> received = new List<string>();
    private readonly NetworkManager network;

    public NetworkTests()
    {
        network = new GameObject("Network").AddComponent<NetworkManager>();
        // Flags are joined with no separator, so the flag bytes 1, 0, 0, 2 read as "1002".
        network.setReceiveFunc((protocol, flag, data) => received.Add(protocol + " " + string.Join("", flag) + " " + data));
    }

    private static byte[] BigEndian(int value)
    {
        // Most significant byte first: 6 becomes 0, 0, 0, 6.
        return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    }

    private static byte[] Packet(int protocol, byte compressed, byte[] body)
    {
        // The length field counts the body only, not the 12 header bytes.
        return BigEndian(body.Length).Concat(BigEndian(protocol)).Concat(new byte[] { 0, compressed, 0, 0 }).Concat(body).ToArray();
    }

    private static int FreePort()
    {
        // Port 0 lets the system pick a port; the probe is stopped at once, so nothing listens
        // there for the refused-connection case.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private Socket ConnectToServer(TcpListener listener)
    {
        // Accepting starts before Connect, so the server end is ready when the game dials in.
        var accept = listener.AcceptSocketAsync();
        network.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, events.Add);
        // Short frames, so that a slow machine does not reach the game's 2 s connect timeout first.
        Assert.True(RunUntil(() => events.Contains(1), 0.005f));
        return accept.Result;
    }

    [Fact]
    public void SocketSendsAndReceivesWholePackets()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        using (var server = ConnectToServer(listener))
        {
            Assert.True(network.socketIsConnected());
            var stream = new NetworkStream(server);

            network.sendSocket(101, new List<int> { 1, 0, 0, 2 }, "héllo");
            var sent = new byte[18];
            stream.ReadExactly(sent, 0, sent.Length);
            // 18 bytes in total: length 6 (é takes two UTF-8 bytes in "héllo"), protocol 101, the
            // four flag bytes, then the six body bytes.
            Assert.Equal(BigEndian(6).Concat(BigEndian(101)).Concat(new byte[] { 1, 0, 0, 2 }).Concat(Encoding.UTF8.GetBytes("héllo")), sent);

            // Two packets in one write must give two messages; the gzip one carries flag 1 and
            // arrives inflated, with flags "0100".
            var both = Packet(201, 0, Encoding.UTF8.GetBytes("plain")).Concat(Packet(202, 1, GZipUtil.CompressString("inflated"))).ToArray();
            stream.Write(both, 0, both.Length);
            var split = Packet(203, 0, Encoding.UTF8.GetBytes("split in two"));
            // 7 bytes is less than the 12-byte header, so no third message may arrive until the
            // rest is written.
            stream.Write(split, 0, 7);
            stream.Flush();
            Assert.True(RunUntil(() => received.Count == 2));
            stream.Write(split, 7, split.Length - 7);
            Assert.True(RunUntil(() => received.Count == 3));

            Assert.Equal(new[] { "201 0000 plain", "202 0100 inflated", "203 0000 split in two" }, received);
            network.closeSocket();
            Assert.False(network.socketIsConnected());
        }
        listener.Stop();
    }

    [Fact]
    public void SocketReportsRefusedAndResetConnections()
    {
        network.Connect("127.0.0.1", FreePort(), events.Add);
        Assert.True(RunUntil(() => events.Count > 0, 0.1f));
        Assert.Equal(new[] { 2 }, events);
        Assert.False(Logged("Exception"));

        events.Clear();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var server = ConnectToServer(listener);
        // Linger 0 makes Close reset the connection instead of ending it normally; the game
        // reports 3.
        server.LingerState = new LingerOption(true, 0);
        server.Close();
        Assert.True(RunUntil(() => events.Contains(3)));
        Assert.False(network.socketIsConnected());

        // A normal close ends the stream: the game goes on and hears 3 as well.
        events.Clear();
        server = ConnectToServer(listener);
        server.Shutdown(SocketShutdown.Both);
        server.Close();
        Assert.True(RunUntil(() => events.Contains(3)));
        Assert.False(network.socketIsConnected());
        Frames(2);
        listener.Stop();
    }

    [Fact]
    public async Task HttpAnswerReachesTheReceiveFunction()
    {
        var url = "http://127.0.0.1:" + FreePort() + "/";
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        listener.Start();
        var serve = Task.Run(() =>
        {
            var context = listener.GetContext();
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            var data = Encoding.UTF8.GetBytes("answer");
            // Answer frame: two bytes of total length 5 + 6 = 11, then 0, 7 for protocol 7, then
            // the byte 0xFF and the text; it arrives with flag -1.
            var answer = new byte[] { 0, (byte)(5 + data.Length), 0, 7, 0xFF }.Concat(data).ToArray();
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
            return context.Request.HttpMethod + " " + context.Request.ContentType + " " + string.Join(",", body.ToArray());
        });

        network.sendHttp(url, 7, Encoding.UTF8.GetBytes("ask"));
        Assert.True(RunUntil(() => received.Count == 1));

        // The request body puts 6 header bytes before "ask": length 9 (6 + 3) in two bytes,
        // protocol 7 in two bytes, then two zero bytes.
        Assert.Equal("POST text/html;charset=UTF-8 0,9,0,7,0,0,97,115,107", await serve);
        Assert.Equal("7 -1 answer", received[0]);
        listener.Stop();
    }

    [Fact]
    public void HttpToNobodyDeliversNothing()
    {
        network.sendHttp("http://127.0.0.1:" + FreePort() + "/", 7, new byte[] { 1 });
        // Nothing arrives in 50 frames of 1/30 s; the frame count confirms that all 50 frames ran,
        // and the manager stays enabled.
        Assert.False(RunUntil(() => received.Count > 0, 1 / 30f, 50));
        Assert.Equal(50, Time.frameCount);
        Assert.True(network.isActiveAndEnabled);
    }
}
