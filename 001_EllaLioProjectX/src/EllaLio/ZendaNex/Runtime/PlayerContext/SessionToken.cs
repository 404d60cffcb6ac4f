using System;
using System.Globalization;
using System.Text;

namespace EllaLio.ZendaNex.Runtime.PlayerContext
{
    /// <summary>
    /// What the client reads from the session token the game server gives in LoginByAuthTokenAck.
    /// The token is text of three parts joined by '.': the account it was given to (base64 of its
    /// UTF-8 bytes), the time it expires (local DateTime ticks) and the server's own key. The
    /// client uses it to decide whether a kept token can still log in; only the server checks the
    /// key.
    /// </summary>
    public class SessionToken
    {
        public const char Separator = '.';

        public string AuthId { get; private set; }

        /// <summary>
        /// When the token expires, in local time (as Timer.m_currTime).
        /// </summary>
        public DateTime TimeStamp { get; private set; }

        public string Key { get; private set; }

        /// <summary>
        /// The token's parts, or null when the text is not a session token.
        /// </summary>
        public static SessionToken GetSessionObject(string sessionToken)
        {
            if (string.IsNullOrEmpty(sessionToken))
            {
                return null;
            }
            var parts = sessionToken.Split(Separator);
            if (parts.Length != 3)
            {
                return null;
            }
            long ticks;
            if (!long.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out ticks)
                || ticks < DateTime.MinValue.Ticks || ticks > DateTime.MaxValue.Ticks)
            {
                return null;
            }
            string authId;
            try
            {
                authId = Encoding.UTF8.GetString(Convert.FromBase64String(parts[0]));
            }
            catch (FormatException)
            {
                return null;
            }
            return new SessionToken
            {
                AuthId = authId,
                TimeStamp = new DateTime(ticks, DateTimeKind.Local),
                Key = parts[2],
            };
        }
    }
}
