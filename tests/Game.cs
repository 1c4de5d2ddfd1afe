using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as the README does: the house-ads server, then the example with an empty
// PlayerPrefs store; commands go through the example and what the game prints is read back.
public abstract class Game : IDisposable
{
    protected static readonly string houseAds = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/houseAds"));
    StringWriter output = new StringWriter();
    int read;
    Process server;

    protected Game()
    {
        File.Delete("PlayerPrefs.txt");
        Console.SetOut(output);
        Start(houseAds);
    }

    public void Dispose()
    {
        server.Kill();
        server.WaitForExit();
    }

    // Serves the folder's house ads on a free port, points http_proxy's setting at it, then starts.
    protected void Start(string folder)
    {
        server?.Kill();
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        server = Process.Start(new ProcessStartInfo("python3") { ArgumentList = { Path.Combine(houseAds, "server.py"), port.ToString(), folder } });
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
        for (int i = 0; i < 100 && !Listening(port); i++)
        {
            Thread.Sleep(50);
        }
        Program.Setup();
    }

    static bool Listening(int port)
    {
        try
        {
            using (new TcpClient("127.0.0.1", port))
            {
                return true;
            }
        }
        catch (SocketException)
        {
            return false;
        }
    }

    // Runs the commands; returns what was printed since the last call (the first call: since the start).
    protected string Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
        string printed = output.ToString().Substring(read);
        read += printed.Length;
        return printed;
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static Vector3 At(string name)
    {
        return Find(name).transform.position;
    }

    protected static int Count(string text, string line)
    {
        return text.Split('\n').Count(l => l == line);
    }

    protected static string SpriteOf(string name)
    {
        return Find(name).GetComponent<SpriteRenderer>().sprite.name;
    }

    protected static bool StarsShown(string level)
    {
        return Find(level).transform.GetChild(0).gameObject.activeInHierarchy;
    }
}
