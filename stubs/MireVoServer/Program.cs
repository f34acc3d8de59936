// Stand-in for the platform server (the MireVo API), which can't be had: the console program.
// Usage: MireVoServer.exe [port]   (default 18765, the port the client's BASEURL names)
using System;
using System.Threading;

namespace MireVoServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = StubServer.DefaultPort;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("Usage: MireVoServer.exe [port]");
                return 2;
            }
            using (var server = new StubServer(port))
            {
                server.Start();
                Console.WriteLine("MireVo stand-in server on {0}/ ({1} services); Ctrl+C stops it.", server.State.BaseUrl, string.Join(", ", server.ServiceNames));
                var stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stop.Set();
                };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
