/*
 * Forwards events from the owner ship's logic blocks to that ship's listeners. The blocks covered
 * are wing ship, IFF, interaction maker, ship item store and flag-ship teleport. Each RegEvent…
 * method subscribes callbacks to one logic block's events. Each Callback… method walks
 * m_ownerShip.EventListenerList and calls the matching IClientSpaceShipEventListener method,
 * adding the owner ship where that method takes it. Nothing is forwarded until the matching Reg
 * method has run, and running one twice subscribes its callbacks twice, so listeners would then be
 * notified twice per event.
 */
namespace EllaLio.ProjectX.ClientSolarSystemNs
{
  using IL;
  using System;
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;

  public partial class LogicBlockShipCompEventDispatcher
  {
    /// <summary>
    /// Every method below starts by reading its own static DelegateBridge field. While the field is
    /// null, the method runs its own body. When it is set, the call and its arguments are handed to
    /// the bridge and the body is skipped. Because the fields are static, one assignment affects
    /// every dispatcher instance.
    /// </summary>
    private static DelegateBridge __Hotfix_CallbackForDropBoxLeaveView;
    private static DelegateBridge __Hotfix_CallbackForFlagShipTeleportChargingFail;
    private static DelegateBridge __Hotfix_CallbackForFlagShipTeleportChargingFinish;
    private static DelegateBridge __Hotfix_CallbackForFlagShipTeleportProcessingFail;
    private static DelegateBridge __Hotfix_CallbackForFlagShipTeleportStartCharging;
    private static DelegateBridge __Hotfix_CallbackForInteractionEnd;
    private static DelegateBridge __Hotfix_CallbackForNeutralTargetChangeToEnemy;
    private static DelegateBridge __Hotfix_CallbackForSceneWingShipSettingChanged;
    private static DelegateBridge __Hotfix_CallbackForShipItemStoreAddItem;
    private static DelegateBridge __Hotfix_CallbackForShipItemStoreRemoveItem;
    private static DelegateBridge __Hotfix_CallbackForStartInteraction;
    private static DelegateBridge __Hotfix_CallbackForWingShipLeaveView;
    private static DelegateBridge __Hotfix_CallbackForWingShipSet;
    private static DelegateBridge __Hotfix_CallbackForWingShipUnSet;
    private static DelegateBridge __Hotfix_RegEventForIFF;
    private static DelegateBridge __Hotfix_RegEventForInteractionMaker;
    private static DelegateBridge __Hotfix_RegEventsForFlagShip;
    private static DelegateBridge __Hotfix_RegEventsForShipItemStore;
    private static DelegateBridge __Hotfix_RegEventsForWingShip;
    /// <summary>
    /// Tells every listener that a drop box has left view. The owner ship is passed first and the
    /// drop box second, which is the reverse of the wing-ship callbacks.
    /// </summary>
    protected void CallbackForDropBoxLeaveView(Common.ILBSpaceDropBox dropBox)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForDropBoxLeaveView;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp5(this, dropBox);
      }
      else
      {
        // Each listener is cast with "as" and used directly, so every entry in EventListenerList
        // must implement IClientSpaceShipEventListener here. A List enumerator also throws
        // InvalidOperationException if a listener adds to or removes from the list during this
        // loop; the same holds for every loop below.
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnDropBoxLeaveView(this.m_ownerShip, dropBox);
        }
      }
    }

    /// <summary>
    /// Subscribes the four wing-ship callbacks. It returns true whether or not a wing-ship block
    /// exists, so callers cannot tell from the result that nothing was registered.
    /// </summary>
    protected bool RegEventsForWingShip()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_RegEventsForWingShip;
      if (hotfix != null)
      {
        return hotfix.__Gen_Delegate_Imp9(this);
      }
      // A ship without a wing-ship logic block is skipped quietly rather than treated as a
      // failure.
      if (this.m_lbWingShip != null)
      {
        this.m_lbWingShip.EventOnWingShipSet += new Action<Common.ILBInSpaceNpcShip>(this.CallbackForWingShipSet);
        this.m_lbWingShip.EventOnWingShipUnset += new Action<Common.ILBInSpaceNpcShip>(this.CallbackForWingShipUnSet);
        this.m_lbWingShip.EventOnWingShipLeaveView += new Action<Common.ILBInSpaceNpcShip>(this.CallbackForWingShipLeaveView);
        this.m_lbWingShip.EventOnSceneWingShipSettingChanged += new Action<EllaLio.ConfigData.SceneWingShipSetting, bool>(this.CallbackForSceneWingShipSettingChanged);
      }
      return true;
    }

    /// <summary>
    /// Relays a wing ship being assigned. The wing ship comes first and the owner ship second in
    /// the listener call.
    /// </summary>
    protected void CallbackForWingShipSet(Common.ILBInSpaceNpcShip wingShip)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForWingShipSet;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp5(this, wingShip);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnWingShipSet(wingShip, this.m_ownerShip);
        }
      }
    }

    /// <summary>
    /// Relays a wing ship being unassigned, with the same argument order as CallbackForWingShipSet.
    /// </summary>
    protected void CallbackForWingShipUnSet(Common.ILBInSpaceNpcShip wingShip)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForWingShipUnSet;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp5(this, wingShip);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnWingShipUnSet(wingShip, this.m_ownerShip);
        }
      }
    }

    /// <summary>
    /// Relays a wing ship leaving view. The wing ship goes first and the owner ship last.
    /// </summary>
    protected void CallbackForWingShipLeaveView(Common.ILBInSpaceNpcShip wingShip)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForWingShipLeaveView;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp5(this, wingShip);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnWingShipLeaveView(wingShip, this.m_ownerShip);
        }
      }
    }

    /// <summary>
    /// Passes the changed scene wing-ship setting and the ignoreCD flag through unchanged, adding
    /// the owner ship as the last argument.
    /// </summary>
    protected void CallbackForSceneWingShipSettingChanged(EllaLio.ConfigData.SceneWingShipSetting setting, bool ignoreCD)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForSceneWingShipSettingChanged;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp1465(this, setting, ignoreCD);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnSceneWingShipSettingChanged(setting, ignoreCD, this.m_ownerShip);
        }
      }
    }

    /// <summary>
    /// Subscribes the single IFF callback and always returns true.
    /// </summary>
    protected bool RegEventForIFF()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_RegEventForIFF;
      if (hotfix != null)
      {
        return hotfix.__Gen_Delegate_Imp9(this);
      }
      // Unlike the other Reg methods, this one has no null check, so m_lbIFF must already be set
      // or this line throws NullReferenceException.
      this.m_lbIFF.EventOnNeutralTargetChangeToEnemy += new Action<Common.ILBSpaceTarget>(this.CallbackForNeutralTargetChangeToEnemy);
      return true;
    }

    /// <summary>
    /// Relays a neutral target turning hostile. The listener receives only the target, not the
    /// owner ship.
    /// </summary>
    protected void CallbackForNeutralTargetChangeToEnemy(Common.ILBSpaceTarget target)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForNeutralTargetChangeToEnemy;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp5(this, target);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnNeutralTargetChangeToEnemy(target);
        }
      }
    }

    /// <summary>
    /// Subscribes the interaction start and end callbacks when an interaction maker block exists.
    /// It returns true either way.
    /// </summary>
    protected bool RegEventForInteractionMaker()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_RegEventForInteractionMaker;
      if (hotfix != null)
      {
        return hotfix.__Gen_Delegate_Imp9(this);
      }
      if (this.m_lbInteractionMaker != null)
      {
        this.m_lbInteractionMaker.EventOnStartInteraction += new Action<uint, uint>(this.CallbackForStartInteraction);
        this.m_lbInteractionMaker.EventOnInteractionEnd += new Action<uint, int>(this.CallbackForInteractionEnd);
      }
      return true;
    }

    /// <summary>
    /// The logic block reports when the interaction ends as an absolute solar-system time.
    /// Listeners instead receive the time remaining from now.
    /// </summary>
    protected void CallbackForStartInteraction(uint npcObjId, uint endSolarSystemTime)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForStartInteraction;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp289(this, npcObjId, endSolarSystemTime);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
          {
            // The remaining time is recomputed for each listener from GetCurrTime. For example, an
            // end time of 1500 with a current time of 1000 gives 500. This is unsigned arithmetic,
            // so an end time earlier than the current time wraps to a very large value instead of
            // going negative.
            uint solarSystemTimeDeltaTime = endSolarSystemTime - this.m_ownerShip.GetSpaceCtx().GetCurrTime();
            (enumerator.Current as IClientSpaceShipEventListener).OnInteractionStart(this.m_ownerShip, npcObjId, solarSystemTimeDeltaTime);
          }
        }
      }
    }

    /// <summary>
    /// Relays the end of an interaction with the owner ship, the NPC object id and the int stop
    /// reason, all passed through unchanged.
    /// </summary>
    protected void CallbackForInteractionEnd(uint npcObjId, int stopReason)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForInteractionEnd;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp1466(this, npcObjId, stopReason);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnInteractionEnd(this.m_ownerShip, npcObjId, stopReason);
        }
      }
    }

    /// <summary>
    /// Subscribes the add and remove callbacks when a ship item store block exists. It returns true
    /// either way.
    /// </summary>
    protected bool RegEventsForShipItemStore()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_RegEventsForShipItemStore;
      if (hotfix != null)
      {
        return hotfix.__Gen_Delegate_Imp9(this);
      }
      if (this.m_lbShipItemStore != null)
      {
        this.m_lbShipItemStore.EventOnSyncEventShipItemStoreAddItem += new Action<List<Common.ShipStoreItemInfo>>(this.CallbackForShipItemStoreAddItem);
        this.m_lbShipItemStore.EventOnSyncEventShipItemStoreRemoveItem += new Action<List<Common.ShipStoreItemInfo>>(this.CallbackForShipItemStoreRemoveItem);
      }
      return true;
    }

    /// <summary>
    /// Forwards the list of added items as the same list reference, without copying. A listener
    /// that changes the list therefore changes what later listeners see.
    /// </summary>
    protected void CallbackForShipItemStoreAddItem(List<Common.ShipStoreItemInfo> itemInfo)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForShipItemStoreAddItem;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp5(this, itemInfo);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnShipItemStoreAddItem(itemInfo);
        }
      }
    }

    /// <summary>
    /// Forwards the removed-item list as the same shared reference, under the same rule as the add
    /// callback.
    /// </summary>
    protected void CallbackForShipItemStoreRemoveItem(List<Common.ShipStoreItemInfo> itemInfo)
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForShipItemStoreRemoveItem;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp5(this, itemInfo);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnShipItemStoreRemoveITem(itemInfo);
        }
      }
    }

    /// <summary>
    /// Subscribes the four teleport callbacks, but only on flag ships. This is the only Reg method
    /// that can return false.
    /// </summary>
    protected bool RegEventsForFlagShip()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_RegEventsForFlagShip;
      if (hotfix != null)
      {
        return hotfix.__Gen_Delegate_Imp9(this);
      }
      // A ship that is not a flag ship has no teleport events, so returning true here means there
      // was nothing to do, not that something failed.
      Common.ILBInSpaceFlagShip ibInSpaceFlagShip = this.m_ownerShip as Common.ILBInSpaceFlagShip;
      if (ibInSpaceFlagShip == null)
        return true;
      // The teleport block must be the client implementation, because the events exist only on
      // that type. If the owner is a flag ship but its teleport block is some other type or null,
      // the method returns false and subscribes nothing.
      Common.Client.LogicBlockFlagShipCompTeleportClient shipCompTeleportClient = ibInSpaceFlagShip.GetLBFlagShipTeleport() as Common.Client.LogicBlockFlagShipCompTeleportClient;
      if (shipCompTeleportClient == null)
        return false;
      shipCompTeleportClient.EventOnFlagShipTeleportStartCharging += new Action(this.CallbackForFlagShipTeleportStartCharging);
      shipCompTeleportClient.EventOnFlagShipTeleportChargingFinish += new Action(this.CallbackForFlagShipTeleportChargingFinish);
      shipCompTeleportClient.EventOnFlagShipTeleportChargingFail += new Action(this.CallbackForFlagShipTeleportChargingFail);
      shipCompTeleportClient.EventOnFlagShipTeleportProcessingFail += new Action(this.CallbackForFlagShipTeleportProcessingFail);
      return true;
    }


    /// <summary>
    /// Tells listeners that teleport charging has started. The owner is cast back to
    /// ILBInSpaceFlagShip; the cast succeeds whenever this callback was subscribed by
    /// RegEventsForFlagShip, since that method checked the owner's type.
    /// </summary>
    private void CallbackForFlagShipTeleportStartCharging()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForFlagShipTeleportStartCharging;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp1(this);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnFlagShipTeleportStartCharging(this.m_ownerShip as Common.ILBInSpaceFlagShip);
        }
      }
    }

    /// <summary>
    /// Tells listeners that teleport charging has finished, passing the owner as a flag ship in the
    /// same way as the start callback.
    /// </summary>
    private void CallbackForFlagShipTeleportChargingFinish()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForFlagShipTeleportChargingFinish;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp1(this);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnFlagShipTeleportChargingFinish(this.m_ownerShip as Common.ILBInSpaceFlagShip);
        }
      }
    }

    /// <summary>
    /// Tells listeners that teleport charging has failed. It takes no arguments from the event and
    /// passes only the owner as a flag ship.
    /// </summary>
    private void CallbackForFlagShipTeleportChargingFail()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForFlagShipTeleportChargingFail;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp1(this);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnFlagShipTeleportChargingFail(this.m_ownerShip as Common.ILBInSpaceFlagShip);
        }
      }
    }

    /// <summary>
    /// Tells listeners that the teleport failed while processing, which is a separate event from a
    /// charging failure. It passes the owner as a flag ship, like the other three teleport
    /// callbacks.
    /// </summary>
    private void CallbackForFlagShipTeleportProcessingFail()
    {
      DelegateBridge hotfix = LogicBlockShipCompEventDispatcher.__Hotfix_CallbackForFlagShipTeleportProcessingFail;
      if (hotfix != null)
      {
        hotfix.__Gen_Delegate_Imp1(this);
      }
      else
      {
        using (List<IClientSpaceObjectEventListener>.Enumerator enumerator = this.m_ownerShip.EventListenerList.GetEnumerator())
        {
          while (enumerator.MoveNext())
            (enumerator.Current as IClientSpaceShipEventListener).OnFlagShipTeleportProcessingFail(this.m_ownerShip as Common.ILBInSpaceFlagShip);
        }
      }
    }
  }
}
