/*
 * Client-side ship interaction state: SetInteraction and ClearInteraction run the base logic first
 * and then forward the same call to listeners through events. GetSceneInteractionMsg turns the
 * stored message id into display text through the dialog config and the story string table.
 */
using System;
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common.Client;

public class LogicBlockShipCompInteractionClient : LogicBlockShipCompInteractionBase
{
    public override void SetInteraction(SceneInteractionType type, uint optTime, uint range, int message, SceneInteractionFlag flag, int interactionTemplateId = 0, uint singlePlayerInteractionCountMax = 0u)
    {
        base.SetInteraction(type, optTime, range, message, flag, interactionTemplateId, singlePlayerInteractionCountMax);
        // Raised only after the base call has finished, with the same seven arguments; if nothing
        // is subscribed, the event is skipped.
        if (this.EventOnSetInteraction != null)
        {
            this.EventOnSetInteraction(type, optTime, range, message, flag, interactionTemplateId, singlePlayerInteractionCountMax);
        }
    }

    public override void ClearInteraction()
    {
        base.ClearInteraction();
        if (this.EventOnClearInteraction != null)
        {
            this.EventOnClearInteraction();
        }
    }

    public string GetSceneInteractionMsg()
    {
        // A missing dialog entry or an empty content key returns an empty string, so neither case
        // reaches the string table.
        ConfigDataDialogInfo dialogInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataDialogInfo(m_interactionMsgId);
        if (dialogInfo != null && !string.IsNullOrEmpty(dialogInfo.ContentStrKey))
        {
            return ConfigDataHelper.StringTableProvider.GetStringInStoryStringTable(dialogInfo.ContentStrKey);
        }
        return string.Empty;
    }

    public event Action<SceneInteractionType, uint, uint, int, SceneInteractionFlag, int, uint> EventOnSetInteraction;

    public event Action EventOnClearInteraction;
}
