/*
 * Founds a guild through the client's net tasks and checks the create form's input checks. The
 * first test searches first, then creates the guild and reads the guild block's own record. It
 * then searches by part of the name and expects exactly that guild, with its code name, one member
 * and the emblem layers it was sent. A second create by the same character is refused. The second
 * test loads the create prefab from streaming assets, attaches the three controllers the screen
 * uses and binds their fields. It then checks the form with an empty name and with a name.
 */
using System.IO;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.Resource;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using Xunit;

namespace ProjectX.Tests.Guild
{
    /// <summary>
    /// Found a guild, through the create screen's net tasks (CreateOrSearchGuildUITask's
    /// search and GuildCreateReqNetworkTask) against the stand-in server.
    /// </summary>
    [Collection("GameManager")]
    public class GuildCreateTests
    {
        [Fact]
        public void TheCreateScreenFoundsAGuildThatTheSearchThenFinds()
        {
            using (var world = new GuildServerWorld("founder", "Ada Stone"))
            {
                var lbGuild = world.Ctx.GetLBGuild();
                bool? found = null;
                // The callback stores the search's outcome in found; world.Tick is handed the
                // condition that the callback has fired.
                GuildSearcher.SendGetGuildListNetTask(string.Empty, GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, true, ok => found = ok);
                world.Tick(() => found != null);
                Assert.True(found);
                // Before any guild is founded, the empty search lists none.
                Assert.Empty(lbGuild.GuildList);

                // The emblem as the screen packs it: background 2 and pattern 1, colours 1 and 2.
                var logo = new ProGuildLogoInfo { LayerId = 2 << 16 | 1, LayerColor = 1 << 16 | 2 };
                var create = world.Run(new GuildCreateReqNetworkTask("Star Wardens", "STAR", (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, 0, logo));
                Assert.Equal(0, create.Result);
                var guildId = lbGuild.GetGuildId();
                // The id is unsigned and becomes non-zero once the create reply has been taken in.
                Assert.NotEqual(0u, guildId);
                // The guild's own record, which the guild screens read, is the founded guild.
                Assert.Equal(guildId, lbGuild.GetSelfGuild().GuildId);
                Assert.Equal("Star Wardens", lbGuild.GetSelfGuild().Name);

                // found is reset so that the next Tick waits for this search's callback, not for
                // the earlier search's value still held in found.
                found = null;
                GuildSearcher.SendGetGuildListNetTask("Wardens", GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, true, ok => found = ok);
                world.Tick(() => found != null);
                // "Wardens" is only part of the name; Single also asserts that no other guild is
                // listed.
                var listed = lbGuild.GuildList.Single();
                Assert.Equal(guildId, listed.Guid);
                Assert.Equal("STAR", listed.CodeName);
                Assert.Equal(1, listed.MemberCount);
                // The listed emblem keeps the packed value the create sent, 2 << 16 | 1 = 131073.
                Assert.Equal(2 << 16 | 1, listed.LogoInfo.LayerId);

                // A member founds no second guild: the server answers the client's code.
                create = world.Run(new GuildCreateReqNetworkTask("Night Owls", "OWL", (int)GuildAllianceLanguageType.GuildAllianceLanguageType_Chinese, 0, logo));
                Assert.Equal(-1801, create.Result);
            }
        }
    
        [Fact]
        public void TheCreateFormRefusesAnEmptyName()
        {
            using (var world = new GuildServerWorld("founder", "Ada Stone"))
            {
                // The character filter the names are checked with, as the start's dynamic assembly
                // step makes it; then the create screen's prefab with the controllers its task
                // attaches.
                new EllaLio.InvalidCharacterFilter.InvalidCharacterFilterBase();
                var root = PrefabFileReader.Read(File.ReadAllText(Path.Combine(Application.streamingAssetsPath,
                    "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildCreateUIPrefab.prefab")));
                // Each pair is a path below the prefab root and a controller type name in the
                // runtime UI namespace; ctrls[0] is the root's form controller.
                var ctrls = new[]
                {
                    ("./", "CreateOrSearchGuildUIController"),
                    ("./SearchAndEstablishGroup/EstablishGroup/Dropdown", "GuildRegionController"),
                    ("./SearchAndEstablishGroup/EstablishGroup/SignGroup", "GuildLogoController"),
                }.Select(c => (UIControllerBase)PrefabControllerBase.AddControllerToGameObject(root, c.Item1,
                    new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI." + c.Item2), c.Item2)).ToList();
                // Fields are bound on all three controllers before the form's input fields and
                // state controller are used below.
                ctrls.ForEach(c => c.BindFields());
                var form = (CreateOrSearchGuildUIController)ctrls[0];

                // Only the code name is filled in, so the name check fails and the name group
                // switches to its Hint03 state, showing Hint03Text.
                form.m_guildCodeNumberInputField.text = "STAR";
                Assert.False(form.CheckCreateGuildParameter());
                Assert.True(form.m_guildNameStateCtrl.CheckCurrentState("Hint03"));
                Assert.True(root.transform.Find("SearchAndEstablishGroup/EstablishGroup/NameGroup/Hint03Text").gameObject.activeSelf);

                form.m_guildNameInputField.text = "Star Wardens";
                Assert.True(form.CheckCreateGuildParameter());
                // The prefab root is destroyed so it does not stay in the scene.
                Object.Destroy(root);
            }
        }
    }
}
