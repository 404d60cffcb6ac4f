/*
 * Fills one row of the guild fleet member list from a member detail record and forwards
 * scroll-list item events to the ScrollItemBaseUIController on the same GameObject.
 * OnBindFiledsCompleted fetches that controller, so it must have run before Init, the index
 * accessors or any event registration, since they all go through m_scrollCtrl.
 * UpdateGuildFleetMemberInfo picks the row, captain, location and position states first. It then
 * fills the location, ship and position text through private helpers that read the string table
 * and the player context's current solar system.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using EllaLio.ProjectX.PlayerContext;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
  public sealed class GuildFleetMemberInfoUIController : UIControllerBase, IScrollItem
  {
    /// <summary>
    /// Found with GetComponent in OnBindFiledsCompleted rather than auto-bound, so it stays null
    /// until binding completes.
    /// </summary>
    public ScrollItemBaseUIController m_scrollCtrl;
    /// <summary>
    /// Written on each UpdateGuildFleetMemberInfo call so the row remembers whose data it is
    /// currently showing.
    /// </summary>
    public string m_playerUserId;
    private const string StateNormal = "Normal";
    private const string StateEmpty = "Empty";
    [AutoBind("./NameText/CaptainImage", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController GuildFleetCommanderStateCtrl;
    [AutoBind("./ShipNameText", AutoBindAttribute.InitState.NotInit, false)]
    public Text ShipNameText;
    [AutoBind("./NameText", AutoBindAttribute.InitState.NotInit, false)]
    public Text NameText;
    [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController GuildFleetMemberInfoUIPrefabCommonUIStateController;
    [AutoBind("./PositionGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController PositionStateCtrl;
    [AutoBind("./PositionGroup/PositionText", AutoBindAttribute.InitState.NotInit, false)]
    public Text PositionText;
    [AutoBind("./LocationGroup", AutoBindAttribute.InitState.NotInit, false)]
    public CommonUIStateController LocationStateCtrl;
    [AutoBind("./LocationGroup/LocationText", AutoBindAttribute.InitState.NotInit, false)]
    public Text LocationText;

    public void Init(bool careClick)
    {
      this.m_scrollCtrl.Init(this, careClick);
    }

    public void UpdateGuildFleetMemberInfo(GuildFleetDetailsUITask.GuildFleetMemberDetailInfo member, string selfUserId)
    {
      this.m_playerUserId = member.m_gameUserId;
      // The own row always gets "Self", even when offline. For other members a negative ship
      // location, which GetMemberLocationString also reads as offline, greys the row, and any
      // other value shows it as online.
      this.GuildFleetMemberInfoUIPrefabCommonUIStateController.SetToUIStateExtra(selfUserId == this.m_playerUserId ? "Self" : (member.DynamicInfo.m_currShipLocation < 0 ? "Gray" : "Online"), false, false, (UIIntent) null);
      this.GuildFleetCommanderStateCtrl.SetToUIStateExtra(member.BasicInfo.CheckFleetPosition(FleetPosition.FleetPosition_Commander) ? "Captain" : "Normal", false, true, (UIIntent) null);
      // The viewer's own location is never shown, so the location group is switched to "Empty" and
      // LocationText keeps whatever it held before.
      if (member.m_gameUserId == selfUserId)
      {
        this.LocationStateCtrl.SetToUIStateExtra("Empty", false, false, (UIIntent) null);
      }
      else
      {
        this.LocationStateCtrl.SetToUIStateExtra("Normal", false, false, (UIIntent) null);
        this.LocationText.text = this.GetMemberLocationString(member.DynamicInfo.m_currShipLocation, member.m_isInView);
      }
      this.ShipNameText.text = this.GetMemberShipString(member.DynamicInfo.m_currShipConfigId, member.DynamicInfo.m_isInSpace);
      this.NameText.text = member.RuntimeInfo.m_name;
      List<FleetPosition> allFleetPositions = member.BasicInfo.GetAllFleetPositions();
      // Rows without any fleet position hide the position group and leave PositionText untouched.
      // This also keeps GetMemberPositionString from being called with an empty list.
      if (allFleetPositions.Count > 0)
      {
        this.PositionStateCtrl.SetToUIStateExtra("Normal", false, false, (UIIntent) null);
        this.PositionText.text = this.GetMemberPositionString(allFleetPositions);
      }
      else
        this.PositionStateCtrl.SetToUIStateExtra("Empty", false, false, (UIIntent) null);
    }

    public RectTransform GetMemberInfoRectTansform()
    {
      return this.transform as RectTransform;
    }

    public void RegisterItemNeedFillEvent(System.Action<UIControllerBase> action)
    {
      this.m_scrollCtrl.EventOnUIItemNeedFill += action;
    }

    public void RegisterItemDoubleClickEvent(System.Action<UIControllerBase> action)
    {
    }

    public void UnregisterItemNeedFillEvent(System.Action<UIControllerBase> action)
    {
      this.m_scrollCtrl.EventOnUIItemNeedFill -= action;
    }

    public void RegisterItemClickEvent(System.Action<UIControllerBase> action)
    {
      this.m_scrollCtrl.EventOnUIItemClick += action;
    }

    public void UnRegisterItemClickEvent(System.Action<UIControllerBase> action)
    {
      this.m_scrollCtrl.EventOnUIItemClick -= action;
    }

    public int GetItemIndex()
    {
      return this.m_scrollCtrl.ItemIndex;
    }

    public void SetItemIndex(int index)
    {
      this.m_scrollCtrl.ItemIndex = index;
    }

    protected override void OnBindFiledsCompleted()
    {
      base.OnBindFiledsCompleted();
      // Every scroll-item method in this class delegates to this component, so it has to sit on
      // the same GameObject as this controller.
      this.m_scrollCtrl = this.gameObject.GetComponent<ScrollItemBaseUIController>();
    }

    /// <summary>
    /// The checks run in order and the first match wins. A negative location reads as offline and 0
    /// as unknown. A match with the viewer's current system gives "near by" when nearBy is set,
    /// otherwise "same solar system". If the viewer's own system has type 2, the distance is never
    /// computed and the result is unknown.
    /// </summary>
    private string GetMemberLocationString(int location, bool nearBy)
    {
      if (location < 0)
        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_OffLine, new object[0]);
      if (location == 0)
        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Unknown, new object[0]);
      ProjectXPlayerContext playerContext = (ProjectXPlayerContext) GameManager.Instance.PlayerContext;
      if (location == playerContext.CurrSolarSystemId)
        return !nearBy ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_SameSolarSystem, new object[0]) : StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NearBy, new object[0]);
      if (playerContext.CurrSolarSystemInfo.SolarsystemType == 2)
        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Unknown, new object[0]);
      // A negative distance means no jump route could be found and is shown as unknown. Otherwise,
      // say for 3 jumps, the result is the target system's name, a hyphen, then the jump-count
      // text with 3 filled into its format.
      int distanceWithCache = playerContext.GDBHelper.CalcSolarSystemJumpDistanceWithCache(location, playerContext.CurrSolarSystemId);
      if (distanceWithCache < 0)
        return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Unknown, new object[0]);
      string jumpCountText = string.Format(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NavigationJumpCountInfo, new object[0]), distanceWithCache);
      return string.Format("{0}-{1}", CommonLogicUtil.GetSolarSystemName(location), jumpCountText);
    }

    private string GetMemberShipString(int shipConfigId, bool isInSpace)
    {
      ConfigDataSpaceShipInfo configDataSpaceShipInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(shipConfigId);
      // A config id with no ship entry gives "unknown". A known ship that is not in space is shown
      // as "in station", and only a ship in space shows its localized name.
      return configDataSpaceShipInfo != null ? (!isInSpace ? StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_InStation, new object[0]) : ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(configDataSpaceShipInfo.NameStrKey)) : StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_Unknown, new object[0]);
    }

    /// <summary>
    /// Puts at most two position names on the first line, joined by "/", and any further ones on a
    /// second line. For example, positions A, B, C and D give "A/B\nC/D", while a single position
    /// gives just "A" with no separator or line break.
    /// </summary>
    private string GetMemberPositionString(List<FleetPosition> positions)
    {
      bool hasFirstLinePosition = false;
      StringBuilder stringBuilder = new StringBuilder();
      for (int index = 0; index < 2 && positions.Count > index; ++index)
      {
        if (hasFirstLinePosition)
          stringBuilder.Append("/");
        stringBuilder.Append(GuildUIHelper.GetGuildFleetPositionName(positions[index]));
        hasFirstLinePosition = true;
      }
      bool isSecondLineStart = true;
      bool hasSecondLinePosition = false;
      // isSecondLineStart adds the line break once before the third position, and hasSecondLinePosition keeps "/" off the
      // start of the second line.
      for (int index = 2; index < positions.Count; ++index)
      {
        if (isSecondLineStart)
          stringBuilder.Append("\n");
        if (hasSecondLinePosition)
          stringBuilder.Append("/");
        stringBuilder.Append(GuildUIHelper.GetGuildFleetPositionName(positions[index]));
        hasSecondLinePosition = true;
        isSecondLineStart = false;
      }
      return stringBuilder.ToString();
    }
  }
}
