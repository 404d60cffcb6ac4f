using System;
using EllaLio.ProjectX.Static;
using Xunit;

namespace ProjectX.Tests.Login
{
    public class ServerInfoTxtTests
    {
        [Fact]
        public void UnderMaintenanceOnlyTheListedUsersMayEnterTheGame()
        {
            // The server status text the login screen downloads before it offers "enter game"
            // (LoginUITask.OnDownloadServerListEnd), as the server list URL serves it. An instance
            // of its own, so the shared one other tests read stays as they set it.
            var config = (ServerInfoTxtConfig)Activator.CreateInstance(typeof(ServerInfoTxtConfig), true);
            config.InitServerInfoConfig("// status 0: maintenance\nserverStatus=0\nuserIdList=tester1, tester2\n");

            Assert.False(config.IsServerNormal());
            Assert.True(config.IsUserIdValidUnderMaintenance("tester2"));
            Assert.False(config.IsUserIdValidUnderMaintenance("player"));

            config.InitServerInfoConfig("serverStatus=1\n");
            Assert.True(config.IsServerNormal());
            // With no user list nobody is let in during a maintenance.
            Assert.False(config.IsUserIdValidUnderMaintenance("tester2"));
        }
    }
}
