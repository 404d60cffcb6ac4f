/*
 * Drives the month card input script through a station run, with the SDK setting applied on the
 * first frame and the platform's pay answer set to paid. It then checks each stage against the
 * server log, the player context's card state, the wallet and item store, and on-screen texts. The
 * test completes the payment by calling the server store directly. It clicks the reward dialog's
 * Confirm and the card's daily reward button by finding their objects in the scene. A finally
 * block resets the pay answer and logs the SDK out whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ZendaNex.Runtime;
using ProjectX.Tests.Start;
using ProjectX.Tests.Station;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ProjectX.Tests.Activities
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel, so this run does not overlap the
    /// other game start tests.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class MonthCardInputTests
    {
        /// <summary>
        /// README's month card run (activities.monthcard.input with activities-sdk.setting.json), with
        /// the platform's payment set paid by the test: the order, reported paid to the server as the
        /// billing platform would, delivers the card (its once reward of IR); its daily reward then
        /// shows and is taken, and taken again it is refused by the client with its tip. The
        /// subscription screen's Close leaves the black market running, so its gift package tab
        /// opens (the input waits for ever at that tab otherwise).
        /// </summary>
        [Fact]
        public void WithTheSdkSettingTheMonthCardPaidOnThePlatformIsDeliveredAndItsDailyRewardTakenOnce()
        {
            // Walks up from the test output directory until a folder holding
            // UnityHost/activities-sdk.setting.json is found.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "UnityHost", "activities-sdk.setting.json")))
            {
                dir = dir.Parent;
            }
            var setting = File.ReadAllText(Path.Combine(dir.FullName, "UnityHost", "activities-sdk.setting.json"));
            // Set before the run starts, so the SDK's payment call made during the script answers
            // paid.
            PDSDK.Instance.PayAnswer = true;
            try
            {
                using (var run = new StationInputRun("activities.monthcard.input"))
                {
                    bool applied = false;
                    // The guard makes the setting land on GameClientSetting only once, on the
                    // first frame; PopulateObject overwrites only the properties the JSON names.
                    run.OnFrame = () =>
                    {
                        if (!applied)
                        {
                            applied = true;
                            Newtonsoft.Json.JsonConvert.PopulateObject(setting, GameManager.Instance.GameClientSetting);
                        }
                    };
                    // Tip texts are gathered as they appear during the run, for the refusal check
                    // at the end.
                    var tips = run.CollectTexts("TipWindowTextItem(Clone)");
                    string pending;
                    // On failure, pending holds the message that the assertion shows.
                    Assert.True(run.RunThroughJob(99, out pending), pending);
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RechargeMonthlyCardListReq -> 0, version 1, 36001 not bought, 36002 not bought"));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RechargeMonthlyCardBuyReq 36001 -> 0, order 1 waits for its payment"));
                    // The Pilot Card's subscription screen's Confirm makes its order.
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RechargeMonthlyCardBuyReq 36002 -> 0, order 2 waits for its payment"));
                    // Closing the subscription screen leaves both orders waiting rather than
                    // cancelling them.
                    Assert.DoesNotContain(run.ServerLog, line => line.Contains("RechargeMonthlyCardBuyCancelReq"));
                    lock (run.Logs)
                    {
                        // A pause of the black market task would mean the screen's Close had left
                        // it; the resume shows the gift package tab opened.
                        Assert.DoesNotContain(run.Logs, line => line == "UITask OnPause BlackMarketManagerUITask");
                        Assert.Contains(run.Logs, line => line.StartsWith("UITask OnResume SpecialGiftPackageUITask"));
                    }
                    var ctx = (ProjectXPlayerContext)GameManager.Instance.PlayerContext;
                    var cards = (LogicBlockRechargeMonthlyCardClient)ctx.GetLBRechargeMonthlyCard();
                    var card = cards.GetRechargeMonthlyCard(36001);
                    // An order waiting for payment does not count as bought.
                    Assert.False(cards.IsRechargeMonthlyCardBought(card));

                    // Order 1 is the one made for card 36001; marking it paid stands in for the
                    // billing platform's report.
                    run.Server.Store.OnRechargeOrderPaid(1);
                    var name = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable("36016");
                    var title = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_RechargeOrderTitleText), name);
                    // The reward dialog is recognised by a DescText equal to the order title
                    // formatted with the card's name.
                    Assert.True(run.RunFramesUntil(() => Array.Exists(UnityEngine.Object.FindObjectsOfType<Text>(), text => text.name == "DescText" && text.text == title)));
                    // The once reward of 300 in currency 3 shows as the 300 real money checked
                    // below.
                    Assert.Contains(run.ServerLog, line => line.Contains("order 1 paid, month card 36001 delivered until ") && line.EndsWith("(currency 3 x300)"));
                    // Fetched again so the check reads the card state after delivery.
                    card = cards.GetRechargeMonthlyCard(36001);
                    Assert.True(cards.IsRechargeMonthlyCardBought(card));
                    Assert.Equal(300UL, ctx.GetLBCharacter().GetRealMoney());

                    // The rewards' Confirm; the card now shows its daily reward button, which takes it.
                    GiftPackageInputTests.Click(Array.Find(UnityEngine.Object.FindObjectsOfType<Text>(), text => text.name == "DescText" && text.text == title).transform.parent.parent.Find("ConfirmButton").gameObject);
                    // The loop polls each frame until the card item titled with the card name
                    // shows an active daily reward button; until then dailyReward stays null.
                    GameObject dailyReward = null;
                    Assert.True(run.RunFramesUntil(() =>
                    {
                        var item = Array.Find(UnityEngine.Object.FindObjectsOfType<MonthCardItemUIController>(), ctrl => ctrl.CardTitleText.text == name);
                        dailyReward = item != null && item.DailyRewardButton.gameObject.activeInHierarchy ? item.DailyRewardButton.gameObject : null;
                        return dailyReward != null;
                    }));
                    GiftPackageInputTests.Click(dailyReward);
                    Assert.True(run.RunFramesUntil(() => cards.GetRechargeMonthlyCard(36001).m_readonlyInfo.m_isDailyRewardReceived));
                    Assert.Contains(run.ServerLog, line => line.EndsWith("RechargeMonthlyCardDailyRewardReceiveReq 36001 -> 0 (currency 1 x100, 400101 x1)"));
                    // Bind money 100 and one item 400101 match the reward listed in the server log
                    // line above.
                    Assert.Equal(100UL, ctx.GetLBCharacter().GetBindMoney());
                    Assert.Equal(1, ctx.GetLBItemStore().GetMSStoreItemCountById(StoreItemType.StoreItemType_Normal, 400101));

                    // Taken today: the client refuses a second time with its tip and sends nothing.
                    GiftPackageInputTests.Click(dailyReward);
                    var taken = StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_MonthCardDailyRewardAlreadyReceive);
                    // If the assertion fails, its message lists every tip seen.
                    Assert.True(run.RunFramesUntil(() => { run.OnFrame(); return tips.Contains(taken); }), string.Join(", ", tips));
                    // Only the first tap reached the server; the second was refused on the client.
                    Assert.Single(run.ServerLog.FindAll(line => line.Contains("RechargeMonthlyCardDailyRewardReceiveReq")));
                }
            }
            finally
            {
                // Resetting both keeps the paid answer and the logged-in account from carrying
                // into later tests of the collection.
                PDSDK.Instance.PayAnswer = false;
                PDSDK.Instance.Logout(string.Empty);
            }
        }
    }
}
