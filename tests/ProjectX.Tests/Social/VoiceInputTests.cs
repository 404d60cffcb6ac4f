using System.Text.RegularExpressions;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using Xunit;

namespace ProjectX.Tests.Social
{
    /// <summary>
    /// README's voice run: UnityHost with --input UnityHost/social-voice.input: the chat's sound
    /// button held for three seconds records, the Speex stand-in compresses the recording, the local
    /// channel's broadcast brings the voice back and its row, tapped, plays it.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class VoiceInputTests
    {
        [Fact]
        public void AVoiceHeldForTwoSecondsIsSentComesBackAndPlays()
        {
            using (var run = new StationInputRun("social-voice.input"))
            {
                bool played = false;
                run.OnFrame = () => played |= GameManager.Instance?.AudioManager != null
                    && GameManager.Instance.AudioManager.IsAudioPlaying(AudioType.PlayerVoice, "TempClip");
                // The whole input (about 40 s here).
                string pending;
                Assert.True(run.RunThroughJob(99, out pending), pending);
                string voice;
                lock (run.ServerLog)
                {
                    voice = run.ServerLog.Find(line => line.Contains("Chat local (Voice)"));
                }
                // At least two of the three seconds held, 16000 samples a second; VoiceRecordHelper drops
                // a recording under a second.
                var match = Regex.Match(voice ?? "", "\"voice (\\d+) s, (\\d+) samples at 16000 Hz in (\\d+) bytes\" -> 0$");
                Assert.True(match.Success, voice);
                Assert.True(int.Parse(match.Groups[1].Value) >= 2);
                Assert.True(int.Parse(match.Groups[2].Value) >= 32000);
                Assert.True(int.Parse(match.Groups[3].Value) > 0);
                Assert.True(played);
            }
        }
    }
}
