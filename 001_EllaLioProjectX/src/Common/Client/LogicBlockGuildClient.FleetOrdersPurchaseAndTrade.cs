/*
 * Keeps the client-side guild state for fleet targeting, fleet positions and operation cooldowns,
 * guild purchase orders and prices, and guild trade port, purchase and transport caches. Most
 * purchase-order and trade-port calls forward to m_guild; the purchase-order ones also stamp
 * LastPurchaseOrderListUpdateTime with the current server time. Fleet request checks run local
 * guards first and pass the final decision to fire control or m_guild through errCode. Billboard
 * purchases, own-guild purchases and transports are held in dictionaries on this partial class.
 * The nested types hold cached panel data and a paged staffing log.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Protocol;
using System;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common.Client {
  public partial class LogicBlockGuildClient : LogicBlockGuildBase {
    /// <summary>
    /// Checks run in a fixed order and the first one that fails sets errCode. The order is: fleet
    /// data initialized, character in space, in a guild, in a fleet, fleet id matches. Next, the
    /// ship's fire control must be able to lock the target, and it sets errCode itself. Only then
    /// does m_guild make the final decision for this player's user id.
    /// </summary>
    public bool CheckForGuildFleetFireFocusTargetReq(ulong fleetId, ILBInSpacePlayerShip selfShip, ILBSpaceTarget target, out int errCode) {
      if (!this.IsGuildFleetDSInitialized()) {
        errCode = -2122;
        return false;
      }
      if (!this.m_playerCtx.GetLBCharacter().IsInSpace()) {
        errCode = -2120;
        return false;
      }
      if (this.GetGuildId() == 0U) {
        errCode = -1800;
        return false;
      }
      if (this.GetGuildFleetId() == 0UL) {
        errCode = -2108;
        return false;
      }
      if (this.GetGuildFleetId() != fleetId) {
        errCode = -2101;
        return false;
      }
      if (!selfShip.GetLBFireControll().CheckLockTarget(target, out errCode))
        return false;
      return this.m_guild.CheckForGuildFleetFireFocusTarget(this.m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, out errCode);
    }

    /// <summary>
    /// Uses the same space, guild and fleet guards as the fire-focus check, but without the
    /// initialization check. The target must be non-null and must be a player ship. Its captain's
    /// game user id must also appear in m_guildDC's member info for this fleet. Otherwise it fails
    /// with -2123 before m_guild is asked.
    /// </summary>
    public bool CheckForGuildFleetProtectTargetReq(ulong fleetId, ILBInSpacePlayerShip selfShip, ILBSpaceTarget target, out int errCode) {
      if (!this.m_playerCtx.GetLBCharacter().IsInSpace()) {
        errCode = -2120;
        return false;
      }
      if (this.GetGuildId() == 0U) {
        errCode = -1800;
        return false;
      }
      if (this.GetGuildFleetId() == 0UL) {
        errCode = -2108;
        return false;
      }
      if (this.GetGuildFleetId() != fleetId) {
        errCode = -2101;
        return false;
      }
      if (target == null) {
        errCode = -602;
        return false;
      }
      ILBInSpacePlayerShip ilbInSpacePlayerShip = target as ILBInSpacePlayerShip;
      if (ilbInSpacePlayerShip == null || this.m_guildDC.GetGuildFleetMemberInfo(fleetId, ilbInSpacePlayerShip.GetLBCaptain().GetPlayerGameUserId()) == null) {
        errCode = -2123;
        return false;
      }
      return this.m_guild.CheckForGuildFleetProtectTarget(this.m_playerCtx.GetLBCharacter().GetPlayerUserId(), fleetId, out errCode);
    }

    /// <summary>
    /// Fire focus and protect targets never hold the same non-zero id. For example, with protect =
    /// 5, setting focus to 5 stores focus 5 and clears protect to 0. Setting focus to 0 leaves
    /// protect untouched. The int casts compare the same bits as the uint values.
    /// </summary>
    public void SetFleetFireFocusTargetId(uint targetId) {
      this.m_fireFoucsTargetId = targetId;
      if ((int) this.m_protectTargetId == 0 || (int) this.m_protectTargetId != (int) targetId)
        return;
      this.m_protectTargetId = 0U;
    }

    /// <summary>
    /// Mirror of SetFleetFireFocusTargetId. Protecting an id that is the current fire focus target
    /// clears the focus to 0.
    /// </summary>
    public void SetFleetProtectTargetId(uint targetId) {
      this.m_protectTargetId = targetId;
      if ((int) this.m_fireFoucsTargetId == 0 || (int) this.m_fireFoucsTargetId != (int) targetId)
        return;
      this.m_fireFoucsTargetId = 0U;
    }

    public uint GetFleetFireFocusTargetId() {
      return this.m_fireFoucsTargetId;
    }

    public uint GetFleetProtectTargetId() {
      return this.m_protectTargetId;
    }

    /// <summary>
    /// Looks up the player's current fleet and returns the first member holding pos. Returns null
    /// when there is no fleet info, or when no member has the position.
    /// </summary>
    public GuildFleetMemberInfo GetGuildFleetMemberByPosition(FleetPosition pos) {
      GuildFleetInfo guildFleetInfo = this.GetGuildFleetInfo(this.GetGuildFleetId());
      if (guildFleetInfo != null)
        return guildFleetInfo.m_fleetMemberList.Find(member => member.CheckFleetPosition(pos));
      return null;
    }

    /// <summary>
    /// Returns false whenever the player has no fleet id, even if m_ownFleetMemberDict still holds
    /// entries.
    /// </summary>
    public bool IsSelfGuildFleetMember(string gameUserId) {
      if (this.GetGuildFleetId() == 0UL)
        return false;
      return this.m_ownFleetMemberDict.Contains(gameUserId);
    }

    /// <summary>
    /// An operation with no cooldown entry counts as allowed, so only operations registered in
    /// m_fleetOperationCdInfoDic are ever throttled.
    /// </summary>
    public bool CheckFleetOperationCdTime(GuildFleetOperationType operation) {
      LogicBlockGuildClient.GuildFleetOperationCDInfo otherPlayerProfile;
      if (this.m_fleetOperationCdInfoDic.TryGetValue((int) operation, out otherPlayerProfile))
        return otherPlayerProfile.CheckOperationCdTime();
      return true;
    }

    /// <summary>
    /// Does nothing for operations without a cooldown entry. Call it after the operation is sent so
    /// that CheckFleetOperationCdTime sees the new next time.
    /// </summary>
    public void UpdateFleetOperationCdTime(GuildFleetOperationType operation) {
      LogicBlockGuildClient.GuildFleetOperationCDInfo otherPlayerProfile;
      if (!this.m_fleetOperationCdInfoDic.TryGetValue((int) operation, out otherPlayerProfile))
        return;
      otherPlayerProfile.UpdateNextOperationTime();
    }

    /// <summary>
    /// Compares this player's member info held by m_guild, the old state, against their entry in
    /// memberList, the new state. It fills m_newFleetPositions and m_removeFleetPositions, which
    /// are cleared first so results never pile up. If the player is missing from memberList, it
    /// returns false with both lists empty. If there was no old info, every new position counts as
    /// added.
    /// </summary>
    private bool GetSelfChangedPositionList(ulong fleetId, List<GuildFleetMemberInfo> memberList) {
      bool isChanged = false;
      this.m_newFleetPositions.Clear();
      this.m_removeFleetPositions.Clear();
      GuildFleetMemberInfo memberInfo = this.m_guild.GetGuildFleetMemberInfo(fleetId, this.m_playerCtx.GetPlayerSimpleInfo().m_playerGameUserId);
      GuildFleetMemberInfo guildFleetMemberInfo = memberList.Find(member => member.m_memberGameUserId == this.m_playerCtx.GetPlayerSimpleInfo().m_playerGameUserId);
      if (guildFleetMemberInfo != null) {
        if (memberInfo == null) {
          List<FleetPosition> allFleetPositions = guildFleetMemberInfo.GetAllFleetPositions();
          if (allFleetPositions.Count > 0) {
            isChanged = true;
            this.m_newFleetPositions.AddRange(allFleetPositions);
          }
        } else {
          // Only positions 0 to 2 are compared. For example, holding position 0 before and
          // position 1 now gives new = [1], removed = [0], and a result of true.
          for (ushort index = 0; index < 3; ++index) {
            FleetPosition pos = (FleetPosition) index;
            bool hadPosition = memberInfo.CheckFleetPosition(pos);
            bool hasPosition = guildFleetMemberInfo.CheckFleetPosition(pos);
            if (hasPosition && !hadPosition) {
              isChanged = true;
              this.m_newFleetPositions.Add(pos);
            } else if (hadPosition && !hasPosition) {
              isChanged = true;
              this.m_removeFleetPositions.Add(pos);
            }
          }
        }
      }
      return isChanged;
    }

    public event Action<List<FleetPosition>, List<FleetPosition>> EventOnSelfFleetPositionChanged;

    public event Action<bool> EventOnSetFormationActive;

    public event Action<string, int> EventOnGuildFleetDismissed;

    /// <summary>
    /// Each purchase-order mutation below forwards to m_guild and then records the server time.
    /// Code that compares against LastPurchaseOrderListUpdateTime can then tell that the list
    /// changed.
    /// </summary>
    public void GuildPurchaseOrderListUpdate(List<ProGuildPurchaseOrderListItemInfo> orderList) {
      this.m_guild.GuildPurchaseOrderListUpdate(orderList);
      this.LastPurchaseOrderListUpdateTime = this.m_playerCtx.GetCurrServerTime();
    }

    public void GuildPurchaseOrderCreate(GuildPurchaseOrderInfo order) {
      this.m_guild.GuildPurchaseOrderCreate(order);
      this.LastPurchaseOrderListUpdateTime = this.m_playerCtx.GetCurrServerTime();
    }

    public void GuildPurchaseOrderModify(bool isCancel, ulong instanceId, GuildPurchaseOrderInfo modifyOrder) {
      this.m_guild.GuildPurchaseOrderModify(isCancel, instanceId, modifyOrder);
      this.LastPurchaseOrderListUpdateTime = this.m_playerCtx.GetCurrServerTime();
    }

    public void GuildPurchaseOrderCancel() {
    }

    /// <summary>
    /// Sets errCode to 0 and returns true after forwarding and stamping the time.
    /// </summary>
    public bool GuildPurchaseOrderCommitForSale(GuildPurchaseOrderInfo info, out int errCode) {
      errCode = 0;
      this.m_guild.GuildPurchaseOrderCommitForSale(info);
      this.LastPurchaseOrderListUpdateTime = this.m_playerCtx.GetCurrServerTime();
      return true;
    }

    public List<GuildPurchaseOrderInfo> GetGuildPurchaseOrderListInfo() {
      return this.m_guild.GetGuildPurchaseOrderListInfo();
    }

    /// <summary>
    /// The timestamp advances only when m_guild reports that the update was applied.
    /// </summary>
    public bool UpdateGuildPurchaseOrder(GuildPurchaseOrderInfo info) {
      bool flag = this.m_guild.UpdateGuildPurchaseOrder(info);
      if (flag)
        this.LastPurchaseOrderListUpdateTime = this.m_playerCtx.GetCurrServerTime();
      return flag;
    }

    /// <summary>
    /// The order is added first and then run through the same update path that
    /// UpdateGuildPurchaseOrder uses.
    /// </summary>
    public void AddGuildPurchaseOrder(GuildPurchaseOrderInfo info) {
      this.m_guild.AddGuildPurchaseOrder(info);
      this.m_guild.UpdateGuildPurchaseOrder(info);
      this.LastPurchaseOrderListUpdateTime = this.m_playerCtx.GetCurrServerTime();
    }

    public void CancelGuildPurchaseOrder(ulong OrderInstanceId) {
      this.m_guild.CancelGuildPurchaseOrder(OrderInstanceId);
      this.LastPurchaseOrderListUpdateTime = this.m_playerCtx.GetCurrServerTime();
    }

    /// <summary>
    /// Adds or overwrites the price per auction id. Ids missing from priceList keep their old
    /// value.
    /// </summary>
    public void SetGuildPrice(List<ProIdValueInfo> priceList) {
      foreach (ProIdValueInfo price in priceList)
        this.m_priceDict[price.Id] = price.Value;
    }

    /// <summary>
    /// Returns -1 for an auction id with no known price, so callers must treat negative values as
    /// "no price".
    /// </summary>
    public long GetGuildPrice(int auctionId) {
      if (this.m_priceDict.ContainsKey(auctionId))
        return this.m_priceDict[auctionId];
      return -1;
    }

    public void GuildPurchaseAuctionIdAndPriceListSet(List<ProIdValueInfo> info) {
      this.SetGuildPrice(info);
    }

    public void OnGuildTradePurchaseOrderCreate(int solarSystemId, ulong purchaseInstanceId) {
      this.m_guild.OnGuildTradePurchaseOrderCreate(solarSystemId, purchaseInstanceId);
    }

    public void OnGuildTradePurchaseOrderRemove(int solarSystemId, ulong purchaseInstanceId) {
      this.m_guild.OnGuildTradePurchaseOrderRemove(solarSystemId, purchaseInstanceId);
    }

    public void OnGuildTradeTransportPlanCreate(int solarSystemId, ulong transportInstanceId) {
      this.m_guild.OnGuildTradeTransportPlanCreate(solarSystemId, transportInstanceId);
    }

    public void OnGuildTradeTransportPlanComplete(int solarSystemId, ulong transportInstanceId) {
      this.m_guild.OnGuildTradeTransportPlanComplete(solarSystemId, transportInstanceId);
    }

    public GuildTradePortExtraInfo GetGuildTradePortExtraInfoBySolarSystemId(int solarSystemId) {
      return this.m_guild.GetGuildTradePortExtraInfoBySolarSystemId(solarSystemId);
    }

    public List<GuildTradePortExtraInfo> GetGuildTradePortExtraInfoList() {
      return this.m_guild.GetGuildTradePortExtraInfoList();
    }

    public ConfigDataSpaceShipInfo GetSpaceShipConfigInfoByTradePortSolarSystemId(int solarSystemId) {
      return this.m_guild.GetSpaceShipConfigInfoByTradePortSolarSystemId(solarSystemId);
    }

    public ushort GetGuildTradePortDataVersion() {
      return this.m_guild.GetGuildTradePortDataVersion();
    }

    public void GuildTradePortExtraInfoUpdate(GuildTradePortExtraInfo guildTradePortExtraInfo) {
      this.m_guild.GuildTradePortExtraInfoUpdate(guildTradePortExtraInfo);
    }

    public void GuildTradePortExtraInfoListUpdate(List<GuildTradePortExtraInfo> guildTradePortExtraInfoList, ushort dataVersion) {
      this.m_guild.GuildTradePortExtraInfoListUpdate(guildTradePortExtraInfoList, dataVersion);
    }

    /// <summary>
    /// Linear scan of the billboard cache, keeping entries whose config id and item type both
    /// match. Returns a new list, which is empty when nothing matches.
    /// </summary>
    public List<GuildTradePurchaseInfo> GetGuildTradePurchaseInfoListByItem(int itemConfigId, StoreItemType itemType) {
      List<GuildTradePurchaseInfo> purchaseInfoList = new List<GuildTradePurchaseInfo>();
      using (Dictionary<ulong, GuildTradePurchaseInfo>.ValueCollection.Enumerator enumerator = this.m_billboardGuildTradePurchaseInfoDict.Values.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          GuildTradePurchaseInfo current = enumerator.Current;
          if (itemConfigId == current.m_configId && itemType == current.m_itemType)
            purchaseInfoList.Add(current);
        }
      }
      return purchaseInfoList;
    }

    /// <summary>
    /// Returns null when the player's guild has no purchase entry for the solar system.
    /// </summary>
    public GuildTradePurchaseInfo GetSelfGuildTradePurchaseInfoBySolarSystemId(int solarSystemId) {
      GuildTradePurchaseInfo tradePurchaseInfo = null;
      this.m_selfGuildTradePurchaseInfoDict.TryGetValue(solarSystemId, out tradePurchaseInfo);
      return tradePurchaseInfo;
    }

    /// <summary>
    /// Returns null when the player's guild has no transport entry for the solar system.
    /// </summary>
    public GuildTradeTransportInfo GetSelfGuildTradeTransportInfoBySolarSystemId(int solarSystemId) {
      GuildTradeTransportInfo tradeTransportInfo = null;
      this.m_selfGuildTradeTransportInfoDict.TryGetValue(solarSystemId, out tradeTransportInfo);
      return tradeTransportInfo;
    }

    /// <summary>
    /// Returns the live cache dictionary itself, so changes a caller makes alter this client's
    /// state.
    /// </summary>
    public Dictionary<int, GuildTradeTransportInfo> GetSelfGuildTradeTransportInfoDict() {
      return this.m_selfGuildTradeTransportInfoDict;
    }

    public List<GuildTradeTransportInfo> GetGuildTradeTransportInfoList2Self() {
      return this.m_guildTradeTransportInfoList2Self;
    }

    /// <summary>
    /// Removals are applied before the upserts, which are keyed by instance id. An id that is both
    /// removed and re-sent therefore ends up present with the new data.
    /// </summary>
    public void GuildTradePurchaseInfoListUpdate(int itemConfigId, StoreItemType itemType, List<GuildTradePurchaseInfo> guildTradePurchaseInfoList, List<ulong> removeList) {
      foreach (ulong remove in removeList)
        this.m_billboardGuildTradePurchaseInfoDict.Remove(remove);
      foreach (GuildTradePurchaseInfo tradePurchaseInfo in guildTradePurchaseInfoList) {
        if (this.m_billboardGuildTradePurchaseInfoDict.ContainsKey(tradePurchaseInfo.m_instanceId))
          this.m_billboardGuildTradePurchaseInfoDict[tradePurchaseInfo.m_instanceId] = tradePurchaseInfo;
        else
          this.m_billboardGuildTradePurchaseInfoDict.Add(tradePurchaseInfo.m_instanceId, tradePurchaseInfo);
      }
    }

    /// <summary>
    /// The own-guild purchase cache holds at most one entry per solar system. A newer entry for the
    /// same system replaces the older one.
    /// </summary>
    public void SelfGuildTradePurchaseInfoUpdateOrAdd(GuildTradePurchaseInfo guildTradePurchaseInfo) {
      if (this.m_selfGuildTradePurchaseInfoDict.ContainsKey(guildTradePurchaseInfo.m_solarSystemId))
        this.m_selfGuildTradePurchaseInfoDict[guildTradePurchaseInfo.m_solarSystemId] = guildTradePurchaseInfo;
      else
        this.m_selfGuildTradePurchaseInfoDict.Add(guildTradePurchaseInfo.m_solarSystemId, guildTradePurchaseInfo);
    }

    public void SelfGuildTradePurchaseInfoRemove(int solarSystemId) {
      this.m_selfGuildTradePurchaseInfoDict.Remove(solarSystemId);
    }

    /// <summary>
    /// Keyed by solar system like the purchase cache, so there is one transport entry per system.
    /// </summary>
    public void SelfGuildTradeTransportInfoUpdateOrAdd(GuildTradeTransportInfo guildTradeTransportInfo) {
      if (this.m_selfGuildTradeTransportInfoDict.ContainsKey(guildTradeTransportInfo.m_solarSystemId))
        this.m_selfGuildTradeTransportInfoDict[guildTradeTransportInfo.m_solarSystemId] = guildTradeTransportInfo;
      else
        this.m_selfGuildTradeTransportInfoDict.Add(guildTradeTransportInfo.m_solarSystemId, guildTradeTransportInfo);
    }

    public void SelfGuildTradeTransportInfoRemove(int solarSystemId) {
      this.m_selfGuildTradeTransportInfoDict.Remove(solarSystemId);
    }

    /// <summary>
    /// Solar system ids are gathered first and removed in a second loop. Removing from the
    /// dictionary while enumerating its Values would invalidate the enumerator. Instance ids that
    /// match no cached entry are ignored.
    /// </summary>
    public void SelfGuildTradeTransportInfoRemove(List<ulong> transportInstanceIdList) {
      List<int> intList = new List<int>();
      foreach (GuildTradeTransportInfo tradeTransportInfo in this.m_selfGuildTradeTransportInfoDict.Values) {
        if (transportInstanceIdList.Contains(tradeTransportInfo.m_instanceId))
          intList.Add(tradeTransportInfo.m_solarSystemId);
      }
      foreach (int solarSystemId in intList)
        this.SelfGuildTradeTransportInfoRemove(solarSystemId);
    }

    /// <summary>
    /// Replaces the contents in place and keeps the same list instance. A list already returned by
    /// GetGuildTradeTransportInfoList2Self therefore sees the new data.
    /// </summary>
    public void GuildTradeTransportInfoList2SelfUpdate(List<GuildTradeTransportInfo> guildTradeTransportInfoList) {
      this.m_guildTradeTransportInfoList2Self.Clear();
      this.m_guildTradeTransportInfoList2Self.AddRange(guildTradeTransportInfoList);
    }

    /// <summary>
    /// Cached data for another guild's main panel. m_nextUpdateTime records when the cache is next
    /// due for a refresh.
    /// </summary>
    private class OtherGuildMainPanelInfo {
      public GuildBasicInfo m_basicInfo;
      public GuildSimpleRuntimeInfo m_simpleRuntimeInfo;
      public GuildDynamicInfo m_dynamicInfo;
      public List<GuildMomentsInfo> m_momentsBriefInfoList;
      public DateTime m_nextUpdateTime;

      /// <summary>
      /// Starts the moments list empty rather than null, so readers can enumerate it straight away.
      /// </summary>
      public OtherGuildMainPanelInfo() {
        this.m_momentsBriefInfoList = new List<GuildMomentsInfo>();
      }
    }

    /// <summary>
    /// Staffing log cache whose last list element is treated as the oldest log fetched so far.
    /// earliestLogTime marks the oldest log that exists.
    /// </summary>
    public class GuildStaffingLogFullInfo {
      public GuildStaffingLogListInfo listInfo;
      public DateTime earliestLogTime;

      public GuildStaffingLogFullInfo() {
        this.listInfo = new GuildStaffingLogListInfo();
      }

      /// <summary>
      /// An empty cache always reports more. Otherwise there is more while the last cached log is
      /// newer than earliestLogTime. For example, a last log at 10:00 with an earliest time of
      /// 09:00 gives true, and once they are equal it gives false.
      /// </summary>
      public bool HasMore() {
        if (this.listInfo.m_logList.Count > 0) {
          int index = this.listInfo.m_logList.Count - 1;
          return this.earliestLogTime < this.listInfo.m_logList[index].m_time;
        }
        return true;
      }

      /// <summary>
      /// Returns DateTime.MinValue when the cache is empty, otherwise the time of the last cached
      /// log.
      /// </summary>
      public DateTime GetCacheLastLogTime() {
        if (this.listInfo.m_logList.Count > 0) {
          int index = this.listInfo.m_logList.Count - 1;
          return this.listInfo.m_logList[index].m_time;
        }
        return DateTime.MinValue;
      }

      /// <summary>
      /// Clears only the log list. earliestLogTime keeps its value.
      /// </summary>
      public void Clear() {
        this.listInfo.m_logList.Clear();
      }
    }
  }
}
