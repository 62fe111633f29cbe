// Stands in for Microsoft SQL Server: listens on 127.0.0.1 and speaks the part of TDS 7.4 that
// Mono's System.Data.SqlClient (managed SNI) uses, relaying every request to MariaDB through
// MySqlConnector. Usage: dotnet SqlServer.dll [port=1433] [mariadbHost:port=127.0.0.1:3307]
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

static class Program
{
    static int nextSpid = 51;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
        string target = args.Length > 1 ? args[1] : "127.0.0.1:3307";
        int colon = target.LastIndexOf(':');
        string host = colon < 0 ? target : target[..colon];
        int dbPort = colon < 0 ? 3307 : int.Parse(target[(colon + 1)..]);
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}, relaying to MariaDB at {host}:{dbPort}");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            var spid = (ushort)Interlocked.Increment(ref nextSpid);
            new Thread(() => new Session(client, spid, host, dbPort).Run()) { IsBackground = true }.Start();
        }
    }
}
