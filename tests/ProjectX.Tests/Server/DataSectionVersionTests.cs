using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Protocol;
using Xunit;

namespace ProjectX.Tests.Server
{
    /// <summary>
    /// A reconnect's player info init is checked against the sections held
    /// (IsDataCacheDirtyByPlayerInfoInitAck): the held kill-record section counts with its version,
    /// as the server's DSKillRecordVersionList does.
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
    }
}
