// Stands in for Microsoft SQL Server: listens on 127.0.0.1 and speaks TDS 7.4 to System.Data.SqlClient,
// handing each session to its own MariaDB connection (the login's database = the MariaDB database).
//   dotnet SqlServer.dll [port]      port also from SQLSERVER_PORT, default 14330
//   SQLSERVER_MARIADB                MySqlConnector connection string, default root@127.0.0.1:3306
using System.Net;
using System.Net.Sockets;
using System.Text;
using SqlServer;

Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
int port = args.Length > 0 ? int.Parse(args[0])
    : int.TryParse(Environment.GetEnvironmentVariable("SQLSERVER_PORT"), out var p) ? p : 14330;
string maria = Environment.GetEnvironmentVariable("SQLSERVER_MARIADB") ?? "Server=127.0.0.1;Port=3306;User ID=root;";
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client, maria).Run());
}
