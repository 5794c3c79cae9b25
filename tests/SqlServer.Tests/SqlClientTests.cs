using System.Diagnostics;
using System.Net.Sockets;
using MySqlConnector;
using Tests.Shared;
using Xunit;

namespace SqlServer.Tests;

/// <summary>Starts MariaDB and the SQL Server stand-in (host/start.sh) if they do not answer, lays out the
/// test database and builds the Mono client that talks to the stand-in through Mono's System.Data.SqlClient.</summary>
public sealed class StandIn
{
    public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=tdstest;User ID=sa;Password=x;Pooling=false";
    private readonly string client = Path.Combine(Path.GetTempPath(), "tdstest-client.exe");

    public StandIn()
    {
        if (!Answers(14330)) Run("bash", Path.Combine(WebHost.RepoRoot, "host", "start.sh"));
        else WebHost.Start();
        using var db = new MySqlConnection("Server=127.0.0.1;User ID=root;");
        db.Open();
        // Rebuilt on every fixture construction, so each test class starts from the same four
        // rows. The procedure sets RETURN_VALUE to 7, the ret the proc test expects.
        new MySqlCommand(@"DROP DATABASE IF EXISTS tdstest; CREATE DATABASE tdstest; USE tdstest;
            CREATE TABLE items(id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(50), price DECIMAL(10,2), made DATETIME);
            INSERT INTO items(name, price, made) VALUES ('apple', 2.50, '2024-03-05 10:00:00'), ('pear', 1.00, NULL), ('melon', 3.75, NULL), ('lemon', 4, NULL);
            CREATE PROCEDURE add_item(IN name VARCHAR(50), IN p_price DECIMAL(10,2), OUT new_id INT, OUT RETURN_VALUE INT)
            BEGIN INSERT INTO items(name, price) VALUES (name, p_price); SET new_id = LAST_INSERT_ID(), RETURN_VALUE = 7; END", db).ExecuteNonQuery();
        // Compiled once per fixture; the tests then run it under mono.
        Run("mcs", $"-r:System.Data.dll -out:{client} {Path.Combine(AppContext.BaseDirectory, "MonoClient", "Client.cs")}");
    }

    /// <summary>Runs one job of the Mono client; returns its output lines.</summary>
    public string[] Client(string job) => Run("mono", $"{client} \"{ConnectionString}\" {job}").Split('\n', StringSplitOptions.RemoveEmptyEntries);

    private static string Run(string file, string args)
    {
        var p = Process.Start(new ProcessStartInfo(file, args) { RedirectStandardOutput = true, RedirectStandardError = true })!;
        // Both streams are read to the end before waiting on the process.
        string output = p.StandardOutput.ReadToEnd(), error = p.StandardError.ReadToEnd();
        if (!p.WaitForExit(600_000) || p.ExitCode != 0) throw new InvalidOperationException($"{file} {args}: {output}{error}");
        return output;
    }

    private static bool Answers(int port)
    {
        try { using var c = new TcpClient(); c.Connect("127.0.0.1", port); return true; }
        catch (SocketException) { return false; }
    }
}

public class SqlClientTests : IClassFixture<StandIn>
{
    private readonly StandIn standIn;
    public SqlClientTests(StandIn standIn) => this.standIn = standIn;

    [Fact]
    public void ParameterisedQueryRunsItsTSqlOnMariaDb()
    {
        // TOP, [brackets], dbo., ISNULL, CONVERT(varchar(10), d, 101) and '%' + @p + '%' in one query
        Assert.Equal(new[] { "apple|2.50|03/05/2024", "melon|3.75|" }, standIn.Client("query"));
    }

    [Fact]
    public void ProcedureReturnsOutputParameterAndReturnValue()
    {
        var line = Assert.Single(standIn.Client("proc"));
        // The id depends on auto-increment, so only its digits are matched.
        Assert.Matches(@"^id=\d+ ret=7$", line);
    }

    [Fact]
    public void RolledBackTransactionLeavesNoRow()
    {
        Assert.Equal(new[] { "inserted=1", "left=0" }, standIn.Client("rollback"));
    }

    [Fact]
    public void MariaDbErrorReachesTheCallerAsSqlException()
    {
        // 208 is SQL Server's number for an invalid object name.
        Assert.StartsWith("SqlException 208:", Assert.Single(standIn.Client("error")));
    }
}
