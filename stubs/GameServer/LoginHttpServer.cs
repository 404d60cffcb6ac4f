// Stand-in for the game server: the login web service (server info, login agent, login announcement).
using System;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

namespace GameServer
{
    /// <summary>
    /// Answers the URLs the client fetches during login (GameTXTConfig's keys; only the last path
    /// segment counts, so any folder in the configured URL works):
    ///   .../serverInfo.txt       key=value lines for ServerInfoTxtConfig: serverStatus (1 normal), GMUserList (*),
    ///                            LoginAgent_Android, TranslateServerUrl (chat translation: not
    ///                            answered here)
    ///   .../Announcements_XX.txt the login announcement (LoginUITask inserts "_" + localization
    ///                            before ".txt"), plain text
    ///   .../LoginAgent?opcode=&amp;channelId=&amp;data=&amp;deviceId=
    ///                            the platform sign-in check: JSON {"status":"ok","platformName",
    ///                            "userId","token"} or {"status":"fail","error"} (LoginUITask.ParseLoginAgentAck)
    /// </summary>
    public class LoginHttpServer
    {
        // LoginUITask.GetPdSdkConvertErrorCode: "1002" is the generic sign-in failure.
        public const string LoginAgentErrorNoAccount = "1002";

        private readonly HttpListener m_listener = new HttpListener();
        private readonly ServerSettings m_settings;
        private readonly AccountStore m_store;
        private readonly Action<string> m_log;
        private Thread m_thread;

        public LoginHttpServer(ServerSettings settings, AccountStore store, Action<string> log)
        {
            m_settings = settings;
            m_store = store;
            m_log = log;
        }

        public string BaseUrl
        {
            get { return string.Format("http://127.0.0.1:{0}/", m_settings.HttpPort); }
        }

        public void Start()
        {
            m_listener.Prefixes.Add(BaseUrl);
            m_listener.Start();
            m_thread = new Thread(Run) { IsBackground = true, Name = "GameServer.Http" };
            m_thread.Start();
        }

        public void Stop()
        {
            if (m_listener.IsListening)
            {
                m_listener.Stop();
            }
            m_listener.Close();
        }

        private void Run()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    // Stopped.
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    m_log("http: " + e.Message);
                    try
                    {
                        context.Response.Abort();
                    }
                    catch (Exception)
                    {
                        // The client is gone already.
                    }
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            var name = path.Substring(path.LastIndexOf('/') + 1);
            string body = null;
            var contentType = "text/plain; charset=utf-8";
            if (name.Equals("serverInfo.txt", StringComparison.OrdinalIgnoreCase))
            {
                body = BuildServerInfo();
            }
            else if (name.StartsWith("Announcements", StringComparison.OrdinalIgnoreCase) && name.EndsWith(".txt", StringComparison.OrdinalIgnoreCase))
            {
                body = BuildAnnouncement(name);
            }
            else if (name.Equals("LoginAgent", StringComparison.OrdinalIgnoreCase))
            {
                body = BuildLoginAgentAck(context.Request.QueryString["channelId"], context.Request.QueryString["data"]);
                contentType = "application/json; charset=utf-8";
            }
            m_log(string.Format("http: GET {0} -> {1}", context.Request.Url.PathAndQuery, body != null ? 200 : 404));
            var response = context.Response;
            if (body == null)
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = 200;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        /// <summary>
        /// serverInfo.txt: one key=value a line (the client splits a line at its first '=').
        /// </summary>
        public string BuildServerInfo()
        {
            var sb = new StringBuilder();
            sb.Append("// ").Append(m_settings.AnnouncementTitle).Append('\n');
            sb.Append("serverStatus=1\n");
            // The stand-in is a development server: every user sees the GM panel.
            sb.Append("GMUserList=*\n");
            sb.Append("LoginAgent_Android=").Append(BaseUrl).Append("LoginAgent").Append('\n');
            sb.Append("TranslateServerUrl=").Append(BaseUrl).Append("Translate").Append('\n');
            return sb.ToString();
        }

        /// <summary>
        /// The announcement for the localization in the file name (Announcements_en.txt), which
        /// it names; the server's state follows.
        /// </summary>
        public string BuildAnnouncement(string fileName)
        {
            var localization = string.Empty;
            var underscore = fileName.IndexOf('_');
            if (underscore >= 0)
            {
                localization = fileName.Substring(underscore + 1, fileName.Length - underscore - 1 - ".txt".Length);
            }
            var sb = new StringBuilder();
            sb.Append(m_settings.AnnouncementTitle);
            if (localization.Length > 0)
            {
                sb.Append(" [").Append(localization).Append(']');
            }
            sb.Append('\n');
            sb.Append("The server is open.\n");
            sb.Append(string.Join("\n", ClientSession.Announcements)).Append('\n');
            sb.AppendFormat("Server time {0:yyyy-MM-dd HH:mm}. Accounts: {1}, online: {2}.\n", DateTime.Now, m_store.AccountCount, m_store.OnlineCount);
            return sb.ToString();
        }

        /// <summary>
        /// The login agent checks the platform's sign-in data and answers with the game user and
        /// an auth token. The stand-in trusts the data: its text is the platform user id.
        /// </summary>
        public string BuildLoginAgentAck(string channelId, string data)
        {
            var json = new JsonData();
            if (string.IsNullOrEmpty(data) || data.Trim().Length == 0)
            {
                json["status"] = "fail";
                json["error"] = LoginAgentErrorNoAccount;
                return json.ToJson();
            }
            string gameUserId;
            var token = m_store.IssueLoginAgentToken(data.Trim(), out gameUserId);
            json["status"] = "ok";
            json["platformName"] = string.IsNullOrEmpty(channelId) ? "stand-in" : channelId;
            json["userId"] = gameUserId;
            json["token"] = token;
            return json.ToJson();
        }
    }
}
