/*
 * Handles the server's replies and notices about redeploy, stopping navigation, a guild member
 * leaving a space station, and in-space scene messages such as NPC dialogs, text notices, progress
 * bars and system announcements, and sends three kinds of request. Each send method builds a
 * request, passes it to m_networkClient.SendMessage and returns false only when that call reports
 * failure. The ack handlers log the result code and apply a zero result to m_lbMotherShip. Then
 * they raise their event with the code, whatever it is. Local state is updated before any event
 * fires, so subscribers read the new state.
 */
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.PlayerContext;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using EllaLio.ProjectX.Protocol;
using EllaLio.ProjectX.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EllaLio.ProjectX.PlayerContext
{
  public partial class ProjectXPlayerContext : PlayerContextBase, ILBPlayerContext, ILBPlayerContextClient, IPlayerInfoProvider, ILBClientCustomDataDCProvider, ILBPlayerContextDCProvider, ILBPlayerContextLBProvider, ILBPlayerContextLBProviderClient, ILBPlayerContextDCProviderClient
  {
    /// <summary>
    /// The cost applied comes from the ack's RealMoneyCost field and is not worked out on the
    /// client. The mothership is charged only when Result is 0.
    /// </summary>
    private void OnRedeploySpeedUpByRealMoneyAck(RedeploySpeedUpByRealMoneyAck ack)
    {
      Debug.Log(string.Format("OnRedeploySpeedUpByRealMoneyAck msg.Result == {0}", ack.Result));
      if (ack.Result != 0)
      {
        Debug.LogError(string.Format("OnRedeploySpeedUpByRealMoneyAck error : msg.Result == {0}", ack.Result));
      }
      else
      {
        m_lbMotherShip.RedeploySpeedUpByRealMoney(ack.RealMoneyCost);
      }
      // Subscribers get the code on failure as well. For example, Result 5 logs an error, leaves
      // m_lbMotherShip unchanged and passes 5 to the event.
      if (EventOnRedeploySpeedUpByRealMoneyAck != null)
      {
        EventOnRedeploySpeedUpByRealMoneyAck(ack.Result);
      }
    }

    /// <summary>
    /// Uses the same pattern as the speed-up ack: the mothership runs RedeployConfirm only on a
    /// zero result, and the event always fires.
    /// </summary>
    private void OnRedeployConfirmAck(RedeployConfirmAck ack)
    {
      Debug.Log(string.Format("OnRedeployConfirmAck msg.Result == {0}", ack.Result));
      if (ack.Result != 0)
      {
        Debug.LogError(string.Format("OnRedeployConfirmAck error : msg.Result == {0}", ack.Result));
      }
      else
      {
        m_lbMotherShip.RedeployConfirm();
      }
      if (EventOnRedeployConfirmAck != null)
      {
        EventOnRedeployConfirmAck(ack.Result);
      }
    }

    /// <summary>
    /// This notice has no result code, so the solar system id and then the space station id are
    /// written unconditionally. The event carries no arguments, so subscribers read the new ids
    /// from the mothership.
    /// </summary>
    private void OnRedeployInCurrSpaceStationNtf(RedeployInCurrSpaceStationNtf ntf)
    {
      Debug.Log(string.Format("OnRedeployInCurrSpaceStationNtf SolarSystemId:{0},SpaceStationId:{1}", ntf.SolarSystemId, ntf.SpaceStationId));
      m_lbMotherShip.UpdateSolarSystemId(ntf.SolarSystemId);
      m_lbMotherShip.UpdateSpaceStationId(ntf.SpaceStationId);
      if (EventOnRedeployInCurrSpaceStationNtf != null)
      {
        EventOnRedeployInCurrSpaceStationNtf();
      }
    }

    /// <summary>
    /// m_lbMotherShip.RedeployCancle runs only on a zero result, and the code is forwarded either
    /// way.
    /// </summary>
    private void OnRedeployCancleAck(RedeployCancleAck ack)
    {
      Debug.Log(string.Format("OnRedeployCancleAck msg.Result == {0}", ack.Result));
      if (ack.Result != 0)
      {
        Debug.LogError(string.Format("OnRedeployCancleAck error : msg.Result == {0}", ack.Result));
      }
      else
      {
        m_lbMotherShip.RedeployCancle();
      }
      if (EventOnRedeployCancleAck != null)
      {
        EventOnRedeployCancleAck(ack.Result);
      }
    }

    public event Action<int> EventOnRedployStartAck;

    public event Action<int> EventOnRedeploySpeedUpAck;

    public event Action<int> EventOnRedeploySpeedUpByRealMoneyAck;

    public event Action<int> EventOnRedeployConfirmAck;

    public event Action<int> EventOnRedeployCancleAck;

    public event Action EventOnRedeployInCurrSpaceStationNtf;

    /// <summary>
    /// The return value tells only whether the message was handed to the network client. The
    /// navigation state changes only later, in OnNavigationStopAck.
    /// </summary>
    public bool SendNavigationStopReq()
    {
      Debug.Log("SendMessage send SendNavigationStopReq");
      NavigationStopReq req = new NavigationStopReq();
      if (!m_networkClient.SendMessage(req))
      {
        Debug.LogError("SendMessage send SendNavigationStopReq fail");
        return false;
      }
      return true;
    }

    /// <summary>
    /// Both arguments go into the request exactly as given. The outcome comes back through
    /// EventOnSpaceStationLeaveForGuildMemberAck, not through this return value.
    /// </summary>
    public bool SendSpaceStationLeaveForGuildMemberReq(
      ulong shipInstanceid,
      string guildMemberGameUserId)
    {
      Debug.Log(string.Format("SendMessage send SendSpaceStationLeaveForGuildMemberReq ShipInstanceid:{0} GuildMemberGameUserId:{1}", shipInstanceid, guildMemberGameUserId));
      SpaceStationLeaveForGuildMemberReq req = new SpaceStationLeaveForGuildMemberReq();
      req.ShipInstanceId = shipInstanceid;
      req.GuildMemberGameUserId = guildMemberGameUserId;
      if (!m_networkClient.SendMessage(req))
      {
        Debug.LogError("SendMessage send SendSpaceStationLeaveForGuildMemberReq fail");
        return false;
      }
      return true;
    }

    private void OnNavigationInfoNtf(NavigationInfoNtf ntf)
    {
      Debug.Log(string.Format("OnNavigationInfoNtf StartSolarSystemId={0} EndSolarSystemId={1}", ntf.StartSolarSystemId, ntf.EndSolarSystemId));
      m_lbNavigation.OnNavigationInfoNtf(ntf.StartSolarSystemId, ntf.EndSolarSystemId);
    }

    /// <summary>
    /// The ack has no result field that is read here, so navigation is stopped unconditionally
    /// before the event fires.
    /// </summary>
    private void OnNavigationStopAck(NavigationStopAck ack)
    {
      Debug.Log("OnNavigationStopAck");
      m_lbNavigation.OnNavigationStop();
      if (EventOnNavigationStopAck != null)
      {
        EventOnNavigationStopAck();
      }
    }

    /// <summary>
    /// No local state is changed. The server's result code is only forwarded to subscribers.
    /// </summary>
    private void OnSpaceStationLeaveForGuildMemberAck(
      SpaceStationLeaveForGuildMemberAck ack)
    {
      Debug.Log(string.Format("OnSpaceStationLeaveForGuildMemberAck msg Result:{0}", ack.Result));
      if (EventOnSpaceStationLeaveForGuildMemberAck != null)
      {
        EventOnSpaceStationLeaveForGuildMemberAck(ack.Result);
      }
    }

    public event Action EventOnNavigationStopAck;

    public event Action<int> EventOnSpaceStationLeaveForGuildMemberAck;

    /// <summary>
    /// The dialog id is sent as StartDailogId. No reply to this request is handled here.
    /// </summary>
    public bool SendInSpaceSimpleNpcDialogEndReq(int startDlgId)
    {
      Debug.Log(string.Format("SendMessage send InSpaceSimpleNpcDailogEndReq startDlgId:{0}", startDlgId));
      InSpaceSimpleNpcDailogEndReq req = new InSpaceSimpleNpcDailogEndReq();
      req.StartDailogId = startDlgId;
      if (!m_networkClient.SendMessage(req))
      {
        Debug.LogError("SendMessage send InSpaceSimpleNpcDailogEndReq fail");
        return false;
      }
      return true;
    }

    /// <summary>
    /// Lets callers feed a chat notice they already hold through the same path a server notice
    /// takes, so the same subscribers receive it.
    /// </summary>
    public void StartNPCTalkerChat(
      InSpaceNpcTalkerChatNtf inSpaceNpcTalkerChatNtf)
    {
      OnInSpaceNpcTalkerChatNtf(inSpaceNpcTalkerChatNtf);
    }

    private void OnInSpaceNpcTalkerChatNtf(InSpaceNpcTalkerChatNtf inSpaceNpcTalkerChatNtf)
    {
      Debug.Log("OnInSpaceNpcTalkerChatNtf");
      if (EventOnInSpaceNpcTalkerChatNtf != null)
      {
        EventOnInSpaceNpcTalkerChatNtf(inSpaceNpcTalkerChatNtf);
      }
    }

    private void OnInSpaceSceneTextNoticeNtf(
      InSpaceSceneTextNoticeNtf inSpaceSceneTextNoticeNtf)
    {
      Debug.Log(string.Format("OnInSpaceSceneTextNoticeNtf DialogID {0}  NoticeType {1}", inSpaceSceneTextNoticeNtf.DailogId, inSpaceSceneTextNoticeNtf.NoticeType));
      if (EventOnInSpaceSceneTextNoticeNtf != null)
      {
        // Arguments go out in this order: IsClear, DailogId, NoticeType, then ExtraParam turned
        // into a string array to fit the event signature.
        EventOnInSpaceSceneTextNoticeNtf(inSpaceSceneTextNoticeNtf.IsClear, inSpaceSceneTextNoticeNtf.DailogId, inSpaceSceneTextNoticeNtf.NoticeType, inSpaceSceneTextNoticeNtf.ExtraParam.ToArray());
      }
    }

    private void OnInSpaceSceneProcessBarNtf(InSpaceSceneProcessBarNtf ntf)
    {
      Debug.Log(string.Format("OnInSpaceSceneProcessBarNtf Type:{0}", ntf.Type));
      if (EventOnInSpaceSceneProcessBarNtf != null)
      {
        EventOnInSpaceSceneProcessBarNtf(ntf);
      }
    }

    private void OnInSpaceSceneProcessBarUpdateNtf(
      InSpaceSceneProcessBarUpdateNtf ntf)
    {
      Debug.Log(string.Format("OnInSpaceSceneProcessBarUpdateNtf Type:{0}", ntf.Type));
      if (EventOnInSpaceSceneProcessBarUpdateNtf != null)
      {
        EventOnInSpaceSceneProcessBarUpdateNtf(ntf);
      }
    }

    private void OnInSpaceSimpleNpcDialogNtf(InSpaceSimpleNpcDailogNtf ntf)
    {
      // The conversion runs before the subscriber check, so the log line below always has a value.
      // When the converted NPC is null, the log shows -1 in place of its NpcId.
      NpcDNId replaceNpc = CommonLogicUtil.Convert2NpcDNId(ntf.ReplaceNpc);
      if (EventOnInSpaceSimpleNpcDialogNtf != null)
      {
        EventOnInSpaceSimpleNpcDialogNtf(replaceNpc, ntf.StartDailogId, ntf.EndDailogId, ntf.WatchTargetObjId);
      }
      // Logging comes after the event, so an exception thrown by a subscriber skips this log line.
      Debug.Log(string.Format("OnInSpaceSimpleNpcDialogNtf StartDailogId:{0} EndDailogId:{1} WatchTargetObjId:{2} ReplaceNpc_NpcID:{3}", ntf.StartDailogId, ntf.EndDailogId, ntf.WatchTargetObjId, replaceNpc == null ? -1 : replaceNpc.NpcId));
    }

    private void OnSystemAnnouncementNtf(SystemAnnouncementNtf ntf)
    {
      Debug.Log(string.Format("OnSystemAnnouncementNtf Id:{0}", ntf.Id));
      // The parameter list is built only when someone subscribes. A null or empty
      // FormatStrParamList gives subscribers null, not an empty list, so they must handle null.
      if (EventOnSystemAnnouncementNtf != null)
      {
        List<FormatStringParamInfo> paramList = null;
        if (ntf.FormatStrParamList != null && ntf.FormatStrParamList.Count > 0)
        {
          paramList = new List<FormatStringParamInfo>();
          // Each protocol parameter is converted in order. For example, three incoming entries
          // become a three-item list in the same order.
          foreach (ProFormatStringParamInfo param in ntf.FormatStrParamList)
          {
            paramList.Add(CommonLogicUtil.Convert2FormatStringParamInfo(param));
          }
        }
        EventOnSystemAnnouncementNtf(ntf.Id, ntf.Content, paramList);
      }
    }

    public event Action<InSpaceNpcTalkerChatNtf> EventOnInSpaceNpcTalkerChatNtf;

    public event Action<bool, int, int, string[]> EventOnInSpaceSceneTextNoticeNtf;

    public event Action<InSpaceSceneProcessBarNtf> EventOnInSpaceSceneProcessBarNtf;

    public event Action<InSpaceSceneProcessBarUpdateNtf> EventOnInSpaceSceneProcessBarUpdateNtf;

    /// <summary>
    /// Arguments are the converted replacement NPC, the start dialog id, the end dialog id and the
    /// watched target object id, as filled in by OnInSpaceSimpleNpcDialogNtf.
    /// </summary>
    public event Action<NpcDNId, int, int, uint> EventOnInSpaceSimpleNpcDialogNtf;
  }
}
