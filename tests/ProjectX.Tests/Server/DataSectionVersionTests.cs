using System.Reflection;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using Xunit;

namespace ProjectX.Tests.Server
{
    /// <summary>
    /// A reconnect's player info init is checked against the sections held
    /// (IsDataCacheDirtyByPlayerInfoInitAck): the held kill-record section counts with its version,
    /// as the server's DSKillRecordVersionList does. The init request names each held section's
    /// own version, which the server compares with its own (ClientSession.OnPlayerInfoInitReq).
    /// </summary>
    [Collection("GameManager")]
    public class DataSectionVersionTests
    {
        [Fact]
        public void AHeldKillRecordSectionIsCurrentAtTheServersVersionAndOutOfDateAtANewerOne()
        {
            var ctx = new ProjectXPlayerContext();
            ctx.OnGameServerMessage(new DSKillRecordInfoNtf { DSKillRecordInfo = new ProDSKillRecordInfo { StartIndex = 0, Version = 3 } }, 0x535);
            bool critical;

            var ack = new PlayerInfoInitAck { DSVersion = new DSVersionNtf() };
            ack.DSVersion.DSKillRecordVersionList.Add(3);
            Assert.False(ctx.IsDataCacheDirtyByPlayerInfoInitAck(ack, out critical));

            // A kill recorded since: the server's section is at 4, so the held data is out of date.
            ack.DSVersion.DSKillRecordVersionList[0] = 4;
            Assert.True(ctx.IsDataCacheDirtyByPlayerInfoInitAck(ack, out critical));
        }

        [Fact]
        public void TheInitRequestNamesThePropertiesSectionsOwnVersion()
        {
            var ctx = new ProjectXPlayerContext();
            ctx.OnGameServerMessage(new DSPlayerPropertiesNtf { Version = 5 }, 0x410);
            ctx.OnGameServerMessage(new DSPlayerProduceNtf { Version = 9 }, 0x50a);

            var build = typeof(ProjectXPlayerContext).GetMethod("BuildPlayerInfoInitReq", BindingFlags.NonPublic | BindingFlags.Instance);
            var req = (PlayerInfoInitReq)build.Invoke(ctx, new object[] { false });
            Assert.Equal(5, req.DSPropertiesBasicVersion);
            Assert.Equal(9, req.DSProduceVersion);
        }
    }
}
