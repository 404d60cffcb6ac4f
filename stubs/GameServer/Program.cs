// Stand-in for the game server: the console program (`dotnet run --project stubs/GameServer -- [tcpPort] [httpPort]`).
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            ServerSettings settings;
            try
            {
                settings = ServerSettings.Parse(args);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: " + e.Message);
                Console.Error.WriteLine("usage: GameServer [tcpPort=9100] [httpPort=9101] [--data STREAMINGASSETS]");
                return 2;
            }
            var stopped = new ManualResetEventSlim();
            using (var host = new GameServerHost(settings, line => Console.WriteLine("[{0:HH:mm:ss}] {1}", DateTime.Now, line)))
            {
                try
                {
                    host.Start();
                }
                catch (Exception e) when (e is System.Net.Sockets.SocketException || e is System.Net.HttpListenerException)
                {
                    Console.Error.WriteLine(string.Format("GameServer: cannot listen on 127.0.0.1 ports {0}/{1}: {2}", settings.TcpPort, settings.HttpPort, e.Message));
                    return 1;
                }
                Console.CancelKeyPress += (sender, e) =>
                {
                    e.Cancel = true;
                    stopped.Set();
                };
                // kill (SIGTERM) stops it the same way: the clients are told before the sockets close.
                using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
                {
                    context.Cancel = true;
                    stopped.Set();
                }))
                {
                    Console.WriteLine("GameServer: Ctrl+C stops it");
                    stopped.Wait();
                }
            }
            return 0;
        }
    }
}
