using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Configuration;

// Tests share one database and fixed ports, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

/// <summary>
/// Starts what the tests need once per test run: the SQL Server stand-in (stubs/SqlServer) on
/// 127.0.0.1:14339 over fresh databases made from the parts' schema scripts. The connection
/// strings in App.config point at it.
/// </summary>
public static class Services
{
    public const int SqlPort = 14339;
    static readonly object gate = new object();
    static Process sqlServer;

    /// <summary>
    /// Runs before any test. Under Mono, the first use of System.Web in a test host's AppDomain
    /// (Membership in User.GenerateSalt) replaces the configuration with one that sees only
    /// machine.config: use it once here, then put the application's configuration back.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void RestoreConfiguration()
    {
        System.Web.Security.Membership.GeneratePassword(1, 0);
        var client = typeof(ConfigurationManager).Assembly.GetType("System.Configuration.ClientConfigurationSystem");
        if (client != null)
            typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, Activator.CreateInstance(client, true));
    }

    public static string Root
    {
        get
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "HL7Service.slnx"))) dir = dir.Parent;
            return dir.FullName;
        }
    }

    public static void StartSqlServer()
    {
        lock (gate)
        {
            if (sqlServer != null) return;
            string data = Path.Combine(Path.GetTempPath(), "hl7service-tests-" + Guid.NewGuid().ToString("N"));
            sqlServer = Start(Path.Combine(Root, "stubs/SqlServer/bin/Debug/net48/SqlServer.exe"),
                "--port " + SqlPort + " --data " + data +
                " --db FendaVik=" + Path.Combine(Root, "RaltaZo/EMR.sql") +
                " --db PlexusInterface=" + Path.Combine(Root, "IxroDor/PlexusInterface.sql") +
                " --db ObteVia=" + Path.Combine(Root, "ObteVia/ObteVia.sql"), SqlPort);
        }
    }

    /// <summary>Starts a program under Mono and waits until it accepts connections on the port.</summary>
    public static Process Start(string exe, string args, int port)
    {
        try { using (new TcpClient("127.0.0.1", port)) throw new Exception("port " + port + " is already in use"); }
        catch (SocketException) { }
        var p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
        {
            UseShellExecute = false,
            WorkingDirectory = Path.GetDirectoryName(exe),
        });
        EventHandler stop = (s, e) => { try { p.Kill(); } catch { } };
        AppDomain.CurrentDomain.ProcessExit += stop;
        AppDomain.CurrentDomain.DomainUnload += stop;
        for (int i = 0; i < 300; i++)
        {
            if (p.HasExited) throw new Exception(exe + " exited with " + p.ExitCode);
            try { using (new TcpClient("127.0.0.1", port)) return p; }
            catch (SocketException) { Thread.Sleep(100); }
        }
        throw new Exception(exe + " did not open port " + port);
    }
}
