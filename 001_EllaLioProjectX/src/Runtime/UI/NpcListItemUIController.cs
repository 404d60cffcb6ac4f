/*
 * Fills one NPC list entry with a talker's name, square icon and quest state. SetNpcInfo reads
 * everything from the talker and the config tables, keeps the talker's id in NpcId and switches
 * NPCStateCtrl to a named state. For faction-credit talkers, GetFactionNameByNpcID supplies the
 * name prefix from the config tables and the default string table.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class NpcListItemUIController : UIControllerBase
    {
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController NPCStateCtrl;

        [AutoBind(".", AutoBindAttribute.InitState.NotInit, false)]
        public Toggle ChooseToggle;

        [AutoBind("./NpcIconRoot/IconImage", AutoBindAttribute.InitState.NotInit, false)]
        public Image NpcIcon;

        [AutoBind("./NpcNameText", AutoBindAttribute.InitState.NotInit, false)]
        public Text NpcNameText;

        /// <summary>
        /// Set only by SetNpcInfo, so it holds the id of the talker last shown and stays 0 until
        /// then.
        /// </summary>
        public int NpcId { get; private set; }

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
        }

        public void SetNpcInfo(LBNpcTalkerBase npcTalker, Dictionary<string, UnityEngine.Object> resDict)
        {
            NpcId = npcTalker.GetNpcTalkerId();
            string title = NpcUIHelper.GetFunctionNpcPrefix(npcTalker.GetNpcFunctionType());

            // Faction-credit talkers replace the function prefix with a faction name; an empty
            // result leaves only the plain name.
            if (npcTalker.GetConfInfo().ScriptType == NpcTalkerScriptType.NpcTalkerScriptType_FactionCredit)
            {
                title = GetFactionNameByNpcID(NpcId);
            }

            NpcNameText.text = !string.IsNullOrEmpty(title)
                ? StringFormatUtil.GetStringByTitleAndNameConcatenation(title, npcTalker.GetName())
                : npcTalker.GetName();

            ConfigDataNpcTalkerInfo conf = npcTalker.GetConfInfo();
            ConfigDataNpcTalkerResInfo resInfo = ConfigDataLoader.GetConfigDataNpcTalkerResInfo(conf.ResId);
            // The icon path joins a fixed character image folder with the talker's configured
            // ResPath, and the sprite is taken from the caller's resDict.
            string resPath = CommonLogicUtil.GetSquareIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/UIImages/Character/", resInfo.ResPath);
            NpcIcon.sprite = CommonUIUtil.GetSpriteFromCache(resDict, resPath, true);

            // Complete is tested first, so a talker with quests both to complete and to accept
            // shows Complete.
            if (npcTalker.HasQuest2Complete())
            {
                NPCStateCtrl.SetToUIStateExtra("Complete", false, true, null);
            }
            else if (npcTalker.HasQuest2Accept())
            {
                NPCStateCtrl.SetToUIStateExtra("Accept", false, true, null);
            }
            else
            {
                NPCStateCtrl.SetToUIStateExtra("Normal", false, true, null);
            }
        }

        string GetFactionNameByNpcID(int npcId)
        {
            var factionCreditNpcInfoDict = ConfigDataLoader.GetAllConfigDataFactionCreditNpcInfo();
            ConfigDataFactionInfo factionInfo = null;
            // Linear scan of every faction credit entry; the first entry with a matching NpcId
            // wins.
            foreach (var creditNpcInfo in factionCreditNpcInfoDict)
            {
                if(creditNpcInfo.Value.NpcId == npcId)
                {
                    ConfigDataFactionInfo info = ConfigDataLoader.GetConfigDataFactionInfo(creditNpcInfo.Value.FactionID);
                    // The name comes from the parent of the entry's faction, not from the entry's
                    // own faction.
                    factionInfo = ConfigDataLoader.GetConfigDataFactionInfo(info.ParentFaction);
                    break;
                }
            }
            if (factionInfo != null)
            {
                return GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(factionInfo.NameStrKey);
            }
            // Reached when no entry matches, making SetNpcInfo show the name without a title.
            return string.Empty;
        }
    }
}
