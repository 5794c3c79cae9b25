// Stand-in for the kiosk form's two outside servers, on 127.0.0.1:
//  - the price feed (UDP): each keepalive "K00711" from a form is answered with a price frame
//    (code '1') carrying the totals of the bids taken so far for numbers 1 to 5;
//  - the bid server (TCP): greets with 'E', takes the 44-byte login "A007<token>" (answer 'C' 0x01
//    for a known token that is not logged in yet, else 'C' 0x02), then stage selects "P01<n>" and
//    bids "S011" + race (int32) + price (int32) + 0x80|odds code + unit (0x81 buy, 0x82 adjust) + data no.
// Usage: KioskServers <price port> <bid port> <token>[,<token>...]   Every frame taken is logged on standard output.
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;

var pricePort = int.Parse(args[0]);
var bidPort = int.Parse(args[1]);
var tokens = args[2].Split(',').ToHashSet();
var loggedIn = new ConcurrentDictionary<string, bool>();
var totals = new int[6];
var serial = 0;

void Log(string line) { lock (Console.Out) { Console.WriteLine(line); Console.Out.Flush(); } }

var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, pricePort));
_ = Task.Run(async () =>
{
    while (true)
    {
        var got = await udp.ReceiveAsync();
        if (got.Buffer.Length == 0 || got.Buffer[0] != (byte)'K') continue;
        Log("price keepalive from " + got.RemoteEndPoint);
        var frame = new byte[43];
        Encoding.ASCII.GetBytes("110101" + (char)('0' + serial++ % 10)).CopyTo(frame, 0);
        frame[7] = 5;
        lock (totals)
            for (var n = 1; n <= 5; n++) BitConverter.GetBytes(totals[n]).CopyTo(frame, 7 + 4 * n);
        await udp.SendAsync(frame, frame.Length, got.RemoteEndPoint);
    }
});

var tcp = new TcpListener(IPAddress.Loopback, bidPort);
tcp.Start();
Log($"kiosk servers: price feed udp {pricePort}, bid server tcp {bidPort}");
while (true)
{
    var client = await tcp.AcceptTcpClientAsync();
    _ = Task.Run(() => Serve(client));
}

async Task Serve(TcpClient client)
{
    using var _ = client;
    var s = client.GetStream();
    await s.WriteAsync(new[] { (byte)'E' });
    var login = await Read(s, 44);
    var token = Encoding.ASCII.GetString(login, 4, 40).TrimEnd('\0');
    var ok = Encoding.ASCII.GetString(login, 0, 4) == "A007" && tokens.Contains(token) && loggedIn.TryAdd(token, true);
    Log(ok ? "login " + token : "login refused " + token);
    await s.WriteAsync(new byte[] { (byte)'C', (byte)(ok ? 1 : 2) });
    if (!ok) return;
    try
    {
        while (true)
        {
            var command = Encoding.ASCII.GetString(await Read(s, 4));
            if (command.StartsWith("P01")) Log("stage " + command[3]);
            else if (command == "S011")
            {
                var bid = await Read(s, 11);
                int race = BitConverter.ToInt32(bid, 0), price = BitConverter.ToInt32(bid, 4), code = bid[8] & 0x7f;
                lock (totals) if (code >= 1 && code <= 5) totals[code] += price;
                Log($"bid race {race} price {price} code {code} unit {bid[9]:x2}");
            }
            else Log("unknown " + command);
        }
    }
    catch (EndOfStreamException) { }
    finally { loggedIn.TryRemove(token, out bool _); }
}

static async Task<byte[]> Read(NetworkStream s, int count)
{
    var buffer = new byte[count];
    await s.ReadExactlyAsync(buffer);
    return buffer;
}
