using System.Diagnostics;
using System.Net.Sockets;

namespace Tests.Shared;

/// <summary>Starts host/start.sh once (unless every site of host/sites.txt already answers) and names the sites.</summary>
public static class WebHost
{
    /// <summary>
    /// Serialises Start, so parallel test classes cannot run start.sh twice at once.
    /// </summary>
    private static readonly object Gate = new();

    public static string RepoRoot { get; } = FindRoot();

    /// <summary>
    /// One "name port" per line; blank and # lines are skipped and extra fields ignored. A bad port
    /// throws on first use of the class.
    /// </summary>
    public static IReadOnlyList<(string Name, int Port)> Sites { get; } = File.ReadAllLines(Path.Combine(RepoRoot, "host", "sites.txt"))
        .Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith('#'))
        .Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Select(p => (p[0], int.Parse(p[1]))).ToList();

    /// <summary>The base address of a site, with the host started.</summary>
    public static Uri Site(string name)
    {
        Start();
        return new Uri($"http://127.0.0.1:{Sites.Single(s => s.Name == name).Port}/");
    }

    public static void Start()
    {
        lock (Gate)
        {
            // The script is skipped only when every site and port 3306 answer.
            if (Sites.All(s => Answers(s.Port)) && Answers(3306)) return;
            var p = Process.Start(new ProcessStartInfo("bash", Path.Combine(RepoRoot, "host", "start.sh")) { UseShellExecute = false })!;
            // Waits at most 600 000 ms, ten minutes.
            if (!p.WaitForExit(600_000) || p.ExitCode != 0) throw new InvalidOperationException("host/start.sh failed");
        }
    }

    private static bool Answers(int port)
    {
        try { using var c = new TcpClient(); c.Connect("127.0.0.1", port); return true; }
        catch (SocketException) { return false; }
    }

    private static string FindRoot()
    {
        // Walks up from the test binaries until a folder holds host/start.sh.
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (d != null && !File.Exists(Path.Combine(d.FullName, "host", "start.sh"))) d = d.Parent;
        return d?.FullName ?? throw new DirectoryNotFoundException("repo root with host/start.sh");
    }
}
