using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using ProjectX.Tests.Guild;
using Xunit;

namespace ProjectX.Tests.Character
{
    /// <summary>
    /// The character window's property points as CharacterPropertyAddUITask spends them, through
    /// its net task and the player context against the stand-in server: a new character holds the
    /// free points of its level, more than are free is refused with the client's code and nothing
    /// is spent, points within them move into the properties on both sides, and a clear without
    /// its item is refused; then the character's level up, skills, chip schemes and chips the same way.
    /// </summary>
    [Collection("GameManager")]
    public class CharacterPropertyTests : IDisposable
    {
        private readonly GuildServerWorld m_world = new GuildServerWorld("pilot", "Ada Vance");

        private ProjectXPlayerContext m_ctx => m_world.Ctx;

        public void Dispose() => m_world.Dispose();

        [Fact]
        public void FreePointsAreSpentOnTwoPropertiesAndMoreThanAreFreeOrAClearWithoutItsItemIsRefused()
        {
            // The profession's start values and, at level 1 (the auto-add level of the config),
            // LeveUpPropertiesFree4Add free points.
            var properties = m_ctx.GetLBCharacterBasicProperties();
            Assert.Equal(3, properties.GetFreeBasicProperties());
            Assert.Equal(5f, properties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Attack));

            // Four points with three free: the server answers the client's code and spends none.
            var tooMany = new CharBasicPropertiesAddReqNetTask(new List<int> { (int)BasicPropertyId.BasicPropertyId_Attack }, new List<int> { 4 });
            m_world.Run(tooMany);
            Assert.Equal(-160, tooMany.m_result);
            Assert.Equal(3, properties.GetFreeBasicProperties());

            // Two on weapons, one on defence: taken, and the client's logic block spends them.
            var add = new CharBasicPropertiesAddReqNetTask(
                new List<int> { (int)BasicPropertyId.BasicPropertyId_Attack, (int)BasicPropertyId.BasicPropertyId_Defense }, new List<int> { 2, 1 });
            m_world.Run(add);
            Assert.Equal(0, add.m_result);
            Assert.Equal(0, properties.GetFreeBasicProperties());
            Assert.Equal(7f, properties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Attack));
            Assert.Equal(6f, properties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Defence));
            // CharacterClearPropertyPointsUITask: the clear uses up a reset item, which the character
            // does not hold; refused with the client's code, nothing given back.
            var clear = new CharBasicPropertiesClearReqNetTask();
            m_world.Run(clear);
            Assert.Equal(ErrorCode.ErrCodePlayerBasicPropertyClearItemError, clear.m_result);
            Assert.Equal(0, properties.GetFreeBasicProperties());
            // The server keeps them: the next init sends the section as it now stands.
            m_ctx.InitDataSections();
            m_world.Run(new PlayerInfoInitReqNetTask(false));
            Assert.Equal(7f, m_ctx.GetLBCharacterBasicProperties().GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Attack));
        }

        /// <summary>
        /// One request that puts points on the same property in two entries: both are added there
        /// (the server's and the client's logic block) and their free points spent.
        /// </summary>
        [Fact]
        public void TwoEntriesForOnePropertyAddBothOfTheirPoints()
        {
            var properties = m_ctx.GetLBCharacterBasicProperties();
            var add = new CharBasicPropertiesAddReqNetTask(
                new List<int> { (int)BasicPropertyId.BasicPropertyId_Attack, (int)BasicPropertyId.BasicPropertyId_Attack }, new List<int> { 1, 2 });
            m_world.Run(add);
            Assert.Equal(0, add.m_result);
            Assert.Equal(0, properties.GetFreeBasicProperties());
            Assert.Equal(8f, properties.GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Attack));
            m_ctx.InitDataSections();
            m_world.Run(new PlayerInfoInitReqNetTask(false));
            Assert.Equal(8f, m_ctx.GetLBCharacterBasicProperties().GetBasicPropertiesByCategory(PropertyCategory.PropertyCategory_Attack));
        }

        /// <summary>
        /// CommanderLevelUpTipsUITask's source: the GM panel's experience (GMADDEXP) raises the
        /// level on the server and, through PlayerExpAddNtf, on the client (the level-up balance
        /// event BGWatchingUITask turns into the tips), with each level's free points; at the top
        /// level of the config the rest is dropped.
        /// </summary>
        [Fact]
        public void ExperienceRaisesTheLevelOnBothSidesWithItsFreePointsUpToTheTopLevel()
        {
            var character = m_ctx.GetLBCharacter();
            var balances = new List<string>();
            character.EventOnLevelUpBalance += (pre, curr) => balances.Add(pre + "->" + curr);
            Assert.True(m_ctx.SendGMReq("GMADDEXP Exp 1500"));
            m_world.Tick(() => balances.Count == 1);
            Assert.Equal("1->2", balances[0]);
            Assert.Equal(500u, character.GetCurrLevelExp());
            Assert.Equal(6, m_ctx.GetLBCharacterBasicProperties().GetFreeBasicProperties());
            // Level 3 has no level after it: the rest of 5000 is dropped.
            Assert.True(m_ctx.SendGMReq("GMADDEXP Exp 5000"));
            m_world.Tick(() => balances.Count == 2);
            Assert.Equal("2->3", balances[1]);
            m_ctx.InitDataSections();
            m_world.Run(new PlayerInfoInitReqNetTask(false));
            Assert.Equal(3, m_ctx.GetLBCharacter().GetLevel());
            Assert.Equal(0u, m_ctx.GetLBCharacter().GetCurrLevelExp());
            Assert.Equal(9, m_ctx.GetLBCharacterBasicProperties().GetFreeBasicProperties());
        }

        /// <summary>
        /// CharacterSkillDetailInfoUITask's learn: CharSkillLearnReq by the client's rules on the
        /// server (a skill whose required skill is not learnt -169, a level whose bind money the
        /// character lacks -194) and, once taken, on the client's skill block; the server keeps
        /// the levels for the next init.
        /// </summary>
        [Fact]
        public void SkillsAreLearntWhenTheirRequiredSkillAndBindMoneyAreThere()
        {
            var rapidFire = new CharSkillLearnReqNetTask(26002, 1);
            m_world.Run(rapidFire);
            Assert.Equal(-169, rapidFire.m_result);
            var gunnery = new CharSkillLearnReqNetTask(26001, 1);
            m_world.Run(gunnery);
            Assert.Equal(0, gunnery.m_result);
            Assert.Equal(1, m_ctx.GetLBCharacterSkill().GetPassiveSkill(26001).GetLevel());
            var gunnery2 = new CharSkillLearnReqNetTask(26001, 2);
            m_world.Run(gunnery2);
            Assert.Equal(-194, gunnery2.m_result);
            rapidFire = new CharSkillLearnReqNetTask(26002, 1);
            m_world.Run(rapidFire);
            Assert.Equal(0, rapidFire.m_result);
            m_ctx.InitDataSections();
            m_world.Run(new PlayerInfoInitReqNetTask(false));
            Assert.Equal(2, m_ctx.GetLBCharacterSkill().GetPassiveSkillList().Count);
        }

        /// <summary>
        /// The character window's chip schemes (CharacterChipSwitchOrUnlockSchemeConfirmUITask's
        /// confirms): an unlock without its trade money is refused (-198), with it the money is
        /// paid on both sides; a locked scheme is not switched to, an unlocked one is.
        /// </summary>
        [Fact]
        public void AChipSchemeIsUnlockedForItsTradeMoneyAndThenSwitchedTo()
        {
            var unlock = new CharChipSchemeUnlockReqNetTask();
            m_world.Run(unlock);
            Assert.Equal(-198, unlock.m_result);
            Assert.True(m_ctx.SendGMReq("GMADDCURRENCY CurrencyType 2 Count 1000"));
            m_world.Tick(() => m_ctx.GetLBCharacter().GetTradeMoney() == 1000);
            unlock = new CharChipSchemeUnlockReqNetTask();
            m_world.Run(unlock);
            Assert.Equal(0, unlock.m_result);
            Assert.Equal(500ul, m_ctx.GetLBCharacter().GetTradeMoney());
            var toLocked = new CharChipSchemeSwithReqNetTask(2);
            m_world.Run(toLocked);
            Assert.NotEqual(0, toLocked.m_result);
            var toUnlocked = new CharChipSchemeSwithReqNetTask(1);
            m_world.Run(toUnlocked);
            Assert.Equal(0, toUnlocked.m_result);
            Assert.Equal(1, ((EllaLio.ProjectX.Common.Client.LogicBlockCharacterChipClient)m_ctx.GetLBCharacterChip()).GetCurrSchemeIndex());
        }

        /// <summary>
        /// CharacterChipSetUITask's equip and the slot panel's discharge: a chip from the item
        /// store goes into a slot of the character's level (a slot of a higher level is refused,
        /// -176) and leaves the store; taken out, it is back in the store.
        /// </summary>
        [Fact]
        public void AChipGoesFromTheStoreIntoAnOpenSlotAndBack()
        {
            var store = m_ctx.GetLBItemStore();
            Assert.True(m_ctx.SendGMReq("GMADDITEM ItemType 6 ConfigId 26001 Count 1"));
            m_world.Tick(() => store.GetItemByIndex(1) != null && store.GetItemByIndex(1).GetItemCount() == 1);
            var locked = new CharChipSetReqNetTask(1, 4);
            m_world.Run(locked);
            Assert.Equal(-176, locked.m_result);
            var set = new CharChipSetReqNetTask(1, 0);
            m_world.Run(set);
            Assert.Equal(0, set.m_result);
            var chips = m_ctx.GetLBCharacterChip();
            Assert.Equal(26001, chips.GetSlotByIndex(0).GetChip().GetChipId());
            Assert.True(store.GetItemByIndex(1) == null || store.GetItemByIndex(1).GetItemCount() == 0);
            var unset = new CharChipUnSetReqNetTask(0);
            m_world.Run(unset);
            Assert.Equal(0, unset.m_result);
            Assert.Null(chips.GetSlotByIndex(0).GetChip());
            m_world.Tick(() => store.GetItemByIndex(1) != null && store.GetItemByIndex(1).GetItemCount() == 1);
        }
    }
}
