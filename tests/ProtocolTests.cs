using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MultiChannelAnemomaster;
using Xunit;

public class ProtocolTests
{
    [Fact]
    public void VersionReplyRoundTrips()
    {
        var cmd = new RS485Command();
        byte[] frame = cmd.SendCommand(7, 0x20, new byte[] { 0x12, 0x34, 0x56, 0x78 });
        // A four-byte reply decodes to one field: each byte as two hex digits, joined by dots.
        Assert.Equal(new[] { "12.34.56.78" }, cmd.Retrieve_Data(frame));
    }

    [Fact]
    public void DataReplyIsScaledByDecimalPlaceTable()
    {
        // Per-channel decimal places: entry 0 is 2, and entries 1 and 3 are 1.
        var table = new int[12, 4];
        for (int ch = 0; ch < 12; ch++) { table[ch, 0] = 2; table[ch, 1] = 1; table[ch, 3] = 1; }
        // probe_dp and ComposiArray are static, and here they describe one hub that uses the table
        // above.
        DataConfig.ComposiArray = new List<int> { 0 };
        DataConfig.probe_dp = new List<int[,]> { table };

        var payload = new List<byte> { 0x03 };
        // Each channel sends its number and three 16-bit values. 0x05F3 = 1523 is expected as
        // 15.23 with two places, and 0x00FA = 250 and 0x01F4 = 500 as 25.00 and 50.00.
        for (int ch = 1; ch <= 12; ch++) payload.AddRange(new byte[] { (byte)ch, 0x05, 0xF3, 0x00, 0xFA, 0x01, 0xF4 });
        payload.AddRange(new byte[] { 0x00, 0x07 });
        var cmd = new RS485Command();
        string[] f = cmd.Retrieve_Data(cmd.SendCommand(90, 0x48, payload.ToArray()));

        Assert.Equal("3", f[0]);
        Assert.Equal(new[] { "1", "15.23", "25.00", "50.00" }, new[] { f[1], f[2], f[4], f[6] });
        // Channel fields repeat every 7 positions after the leading count, so channel 12 begins at
        // 1 + 11 × 7 = 78.
        Assert.Equal("12", f[78]);
        // The two trailing bytes 0x00 0x07 become the last field, 7.
        Assert.Equal("7", f.Last());
    }

    [Fact]
    public void MarkerBytesAreEscapedAndRestored()
    {
        var cmd = new RS485Command();
        byte[] frame = cmd.SendCommand(7, 0x20, new byte[] { 0xAA, 0xA9, 0xAB, 0x01 });
        // No 0xAA may appear between the first and last byte, and 0xAB occurs once in the whole
        // frame. Payload bytes equal to these must therefore be escaped, then restored on decode,
        // shown in lower-case hex.
        for (int i = 1; i < frame.Length - 1; i++) Assert.NotEqual(0xAA, frame[i]);
        Assert.Equal(1, frame.Count(b => b == 0xAB));
        Assert.Equal(new[] { "aa.a9.ab.01" }, cmd.Retrieve_Data(frame));
    }

    [Fact]
    public void WrongCrcGivesEmptyResult()
    {
        var cmd = new RS485Command();
        byte[] frame = cmd.SendCommand(7, 0x20, new byte[] { 0x12, 0x34, 0x56, 0x78 });
        // Flipping one bit after the frame is built must make the check fail, which yields no
        // fields.
        frame[4] ^= 0x01;
        Assert.Empty(cmd.Retrieve_Data(frame));
    }

    [Fact]
    public void TcpSocketJoinsFrameSentInTwoPieces()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var sock = new TCPSocket();
        Assert.True(sock.Connect("127.0.0.1", port));
        using (var peer = listener.AcceptTcpClient())
        {
            byte[] frame = new RS485Command().SendCommand(5, 0x5A, new byte[] { 0x01, 0x00 });
            var s = peer.GetStream();
            // A stray 0x00 goes before the first three frame bytes, and the rest follows 200 ms
            // later. The socket must drop the stray byte and put exactly the frame into
            // RcvData_TCP.
            s.Write(new byte[] { 0x00 }.Concat(frame.Take(3)).ToArray(), 0, 4);
            s.Flush();
            Thread.Sleep(200);
            s.Write(frame, 3, frame.Length - 3);
            Assert.True(sock.RcvData_TCP.TryTake(out byte[] got, 5000));
            Assert.Equal(frame, got);
        }
        sock.Disconnect();
        listener.Stop();
    }

    [Fact]
    public void SettingsReplyFloatsHexTextAndAnEmptyFrameDecode()
    {
        var cmd = new RS485Command();
        var payload = new List<byte> { 0x03, 0x01 };
        // Two leading bytes, then five big-endian 16-bit values 1 to 5, then seven floats in
        // machine byte order.
        for (int i = 0; i < 5; i++) payload.AddRange(new byte[] { 0x00, (byte)(i + 1) });
        float[] floats = { 1.5f, 2.5f, 3.5f, 4.5f, 5.5f, 6.5f, 7.5f };
        foreach (float f in floats) payload.AddRange(BitConverter.GetBytes(f));
        string[] d = cmd.Retrieve_Data(cmd.SendCommand(payload.Count + 3, 0x44, payload.ToArray()));
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, d.Skip(2).Take(5));
        // The floats come back as their default ToString text.
        Assert.Equal(floats.Select(f => f.ToString()), d.Skip(7));

        // An empty buffer decodes to nothing, and StringToByte skips the doubled space.
        Assert.Empty(cmd.Retrieve_Data(new byte[0]));
        Assert.Equal(new byte[] { 0x1A, 0x02 }, HexCon.StringToByte("1A  02"));
    }

    [Fact]
    public void TcpSocketWriteReadTakesTheReplyOrReportsNone()
    {
        var device = new DeviceStandIn.Device();
        var sock = new TCPSocket();
        Assert.True(sock.Connect("127.0.0.1", device.Start(0)));
        byte[] ask = new RS485Command().SendCommand(3, 0x20, new byte[0]);
        byte[] reply = null;
        Assert.True(sock.Write_Read_Data(ask, ask.Length, ref reply, 64, 10));
        Assert.Equal(new[] { "12.34.56.78" }, new RS485Command().Retrieve_Data(reply));
        sock.Disconnect();
        device.Stop();

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // The same TCPSocket is reused after Disconnect. A peer that accepts but never writes
        // makes Write_Read_Data return false.
        Assert.True(sock.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
        using (listener.AcceptTcpClient())
            Assert.False(sock.Write_Read_Data(ask, ask.Length, ref reply, 64, 10));
        sock.Disconnect();
        listener.Stop();
    }
}
