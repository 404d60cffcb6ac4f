// Stand-in for the game server: its settings, from the command line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace GameServer
{
    /// <summary>
    /// What the stand-in listens on and the few rules it keeps. Usage:
    ///   GameServer [tcpPort] [httpPort] [--data DIR]
    /// tcpPort defaults to 9100, httpPort to 9101 (PROJECTX_TCP_PORT / PROJECTX_HTTP_PORT when set,
    /// as a CI test lane sets them); a port of 0 takes a free one. DIR is the
    /// StreamingAssets folder the client ships (the galaxy data gives the start station).
    /// </summary>
    public class ServerSettings
    {
        public const int DefaultTcpPort = 9100;
        public const int DefaultHttpPort = 9101;

        public int TcpPort = PortFromEnvironment("PROJECTX_TCP_PORT", DefaultTcpPort);
        public int HttpPort = PortFromEnvironment("PROJECTX_HTTP_PORT", DefaultHttpPort);
        // Null: look for 001_EllaLioProjectX/StreamingAssets or UnityPlayer/Data/StreamingAssets above the program.
        public string DataRoot;
        public int ServerRealmId = 1;
        public int ServerSiteId = 1;
        public TimeSpan SessionTokenLifetime = TimeSpan.FromDays(7);
        // Well inside the client's 30 s in space without one (BGWatchingUITask.GetServerHeartTimeOutTime).
        public TimeSpan HeartbeatInterval = TimeSpan.FromSeconds(10);
        // Sent in the player's static info: how long a ship stays in space after a disconnect.
        public long DisconnectTimeoutMilliseconds = 60000;
        // The client's own name check (CharacterUITask) allows 100 characters.
        public int PlayerNameMaxLength = 100;
        // The first line of the login announcement.
        public string AnnouncementTitle = "ProjectX stand-in server";

        public static ServerSettings Parse(string[] args)
        {
            var settings = new ServerSettings();
            var positional = 0;
            for (var i = 0; i < args.Length; i++)
            {
                var arg = args[i];
                switch (arg)
                {
                    case "--data":
                        settings.DataRoot = NextArg(args, ref i);
                        break;
                    default:
                        if (arg.StartsWith("--"))
                        {
                            throw new ArgumentException("unknown option " + arg);
                        }
                        var port = int.Parse(arg, CultureInfo.InvariantCulture);
                        if (positional == 0)
                        {
                            settings.TcpPort = port;
                        }
                        else if (positional == 1)
                        {
                            settings.HttpPort = port;
                        }
                        else
                        {
                            throw new ArgumentException("too many ports: " + arg);
                        }
                        positional++;
                        break;
                }
            }
            return settings;
        }

        /// <summary>
        /// The StreamingAssets folder to read the galaxy from: the one given, else the first
        /// shipped or copied one holding the config data found above the program's folder; null
        /// when there is none.
        /// </summary>
        public string FindDataRoot()
        {
            if (!string.IsNullOrEmpty(DataRoot))
            {
                return Directory.Exists(DataRoot) ? DataRoot : null;
            }
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null)
            {
                foreach (var candidate in new[] { Path.Combine(dir.FullName, "001_EllaLioProjectX", "StreamingAssets"), Path.Combine(dir.FullName, "UnityPlayer", "Data", "StreamingAssets") })
                {
                    if (Directory.Exists(Path.Combine(candidate, GalaxyStartLocations.ConfigDataFolder)))
                    {
                        return candidate;
                    }
                }
                dir = dir.Parent;
            }
            return null;
        }

        private static int PortFromEnvironment(string name, int port)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? port : int.Parse(value, CultureInfo.InvariantCulture);
        }

        private static string NextArg(string[] args, ref int i)
        {
            if (i + 1 >= args.Length)
            {
                throw new ArgumentException(args[i] + " needs a value");
            }
            return args[++i];
        }
    }
}
