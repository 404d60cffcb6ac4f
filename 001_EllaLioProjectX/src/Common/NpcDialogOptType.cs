/*
 * Lists the options an NPC dialog can offer, numbered from NextDialog at 1.
 * FactionCreditQuestToAccept is 13, so Max is 14.
 */
namespace EllaLio.ProjectX.Common
{
	public enum NpcDialogOptType : int
    {
		NextDialog = 1,
		Close,
		Confirm2Server,
		Quest2Accept,
		QuestCondDialog,
		QuestCondCommitItem,
		OpenShop,
		OpenAuction,
		GuildBaseSolarSystemSet,
		OpenBlackMarket,
		OpenTradeLegalNpcShop,
		OpenTradeIllegalNpcShop,
		FactionCreditQuestToAccept,
		Max,
	}
}
