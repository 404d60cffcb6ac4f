/*
 * Shows a production queue as a scrolling list of item controllers, in a personal mode fed by
 * LBProductionLine data or a guild mode fed by GuildProductionLineInfo data. Each mode's Init
 * method instantiates a hidden template from the asset container. That Init must run before the
 * matching Update method, which clones the template into Content whenever the pool is too small.
 * Pooled controllers are never destroyed; each update rebinds them by index and hides the extras.
 * Item click and completion events pass through the protected relay handlers to this controller's
 * public events.
 */
namespace EllaLio.ProjectX.Runtime.UI
{
  using EllaLio.ZendaNex.Runtime.Prefab;
  using EllaLio.ZendaNex.Runtime.UI;
  using EllaLio.ProjectX.Common;
  using EllaLio.ProjectX.Runtime;
  using System;
  using System.Collections.Generic;
  using UnityEngine;
  using UnityEngine.UI;

  public class ProduceQueueUIController : UIControllerBase
  {
    // Fields
    // 自己的生产队列
    public List<LBProductionLine> m_currProduceItemListForSelf = new List<LBProductionLine>();
    /// <summary>
    /// Pool of personal item controllers; it only grows, and controllers left over from an earlier,
    /// longer list are hidden rather than removed.
    /// </summary>
    public List<ProduceQueueItemUIController> m_queueItemCtrlListForSelf = new List<ProduceQueueItemUIController>();
    /// <summary>
    /// Hidden template that UpdateProduceQueueInfoForSelf clones for each new slot.
    /// </summary>
    public UnityEngine.GameObject m_itemObjectForSelf;
    protected const int MinPipeLineCountforSelf = 5;
    // 公会生产队列
    public List<GuildProductionLineInfo> m_currProduceItemListForGuild = new List<GuildProductionLineInfo>();
    /// <summary>
    /// Pool of guild item controllers, grown and reused the same way as the personal pool.
    /// </summary>
    public List<GuildProduceQueueItemUIController> m_queueItemCtrlListForGuild = new List<GuildProduceQueueItemUIController>();
    public GameObject m_itemObjectForGuild;
    /// <summary>
    /// Number of empty guild slots shown after the last real production line.
    /// </summary>
    protected const int UnLockPipeLineShowCountforGuild = 1;
    [AutoBind("./ToggleScrollView", AutoBindAttribute.InitState.NotInit, false)]
    public ScrollRect ScrollView;
    [AutoBind("./ToggleScrollView/Viewport/Content", AutoBindAttribute.InitState.NotInit, false)]
    public GameObject Content;
    private bool m_isGuildProduceMode;

    // 自己
    public void InitForSelfProduceMode()
    {
      UnityEngine.Object item = base.GetAssetInContainer("SelfProduceQueueItem");
      this.m_itemObjectForSelf = GameObject.Instantiate(item) as GameObject;
      // Runs on the template before any clone is made, so every clone is copied from the prepared
      // template.
      PrefabControllerCreater.CreateAllControllers(this.m_itemObjectForSelf);
      this.m_itemObjectForSelf.transform.SetParent(this.ScrollView.viewport.transform, false);
      // Clones of an inactive template also start inactive; the update loop activates only the
      // slots it needs.
      this.m_itemObjectForSelf.SetActive(false);
    }

    public void InitForGuildProduceMode()
    {
      UnityEngine.Object item = base.GetAssetInContainer("GuildProduceQueueItem");
      this.m_itemObjectForGuild = GameObject.Instantiate(item) as GameObject;
      PrefabControllerCreater.CreateAllControllers(this.m_itemObjectForGuild);
      this.m_itemObjectForGuild.transform.SetParent(this.ScrollView.viewport.transform, false);
      this.m_itemObjectForGuild.SetActive(false);
      base.OnBindFiledsCompleted();
    }

    // 自己
    public void UpdateProduceQueueInfoForSelf(List<LBProductionLine> produceLineList, Dictionary<string, UnityEngine.Object> resDict)
    {
      // The list is stored even when null or empty, but in that case nothing below runs and the
      // visible items keep their previous content.
      this.m_currProduceItemListForSelf = produceLineList;
      if ((this.m_currProduceItemListForSelf != null) && (produceLineList.Count != 0))
      {
        // At least five slots are shown: 3 lines give 5 slots (2 empty), while 7 lines give 7
        // slots.
        int slotCount = (this.m_currProduceItemListForSelf.Count > 5) ? this.m_currProduceItemListForSelf.Count : 5;
        if (this.m_queueItemCtrlListForSelf.Count < slotCount)
        {
          int addCount = slotCount - this.m_queueItemCtrlListForSelf.Count;
          for (int i = 0; i < addCount; i++)
          {
            GameObject itemObj = GameObject.Instantiate<GameObject>(this.m_itemObjectForSelf);
            itemObj.transform.SetParent(this.Content.transform, false);
            ProduceQueueItemUIController item = itemObj.GetComponent<ProduceQueueItemUIController>();
            item.Init();
            // Handlers are attached once, when the controller is created, because pooled
            // controllers are reused on later updates.
            item.EventOnItemClick += new Action<LBProductionLine, int>(this.OnSelfProduceQueueItemClick);
            item.EventOnItemProduceCompleted += new Action<LBProductionLine>(this.OnSelfProduceQueueItemComplete);
            this.m_queueItemCtrlListForSelf.Add(item);
          }
        }
        // Walks the whole pool, not just slotCount, so that controllers beyond the current need
        // get hidden.
        for (int j = 0; j < this.m_queueItemCtrlListForSelf.Count; j++)
        {
          ProduceQueueItemUIController item = this.m_queueItemCtrlListForSelf[j];
          item.m_commonItemCtrl.SetItemIndex(j);
          if (j < this.m_currProduceItemListForSelf.Count)
          {
            item.gameObject.SetActive(true);
            // Also activates the item's parent, which is Content after the reparenting above.
            item.transform.parent.gameObject.SetActive(true);
            item.UpdateItemInfo(this.m_currProduceItemListForSelf[j], resDict);
          }
          else if (j < 5)
          {
            item.gameObject.SetActive(true);
            item.transform.parent.gameObject.SetActive(true);
            item.UpdateItemInfo(null, resDict);
          }
          else
          {
            item.gameObject.SetActive(false);
          }
        }
      }
    }

    /// <summary>
    /// Selects only the item whose line index matches the given line and deselects the others;
    /// slots with no line keep their current state.
    /// </summary>
    public void AutoCalibrationButtonSelectedForSelf(LBProductionLine selectedProduceLine)
    {
      foreach (ProduceQueueItemUIController current in this.m_queueItemCtrlListForSelf)
      {
        if (current.CurrProduceLine != null)
        {
          if (current.CurrProduceLine.GetIndex() == selectedProduceLine.GetIndex())
          {
            current.SetSelecteState(true);
          }
          else
          {
            current.SetSelecteState(false);
          }
        }
      }
    }

    /// <summary>
    /// Returns the transform of the first item whose line reports idle, skipping empty null-line
    /// slots; returns null when no line is idle.
    /// </summary>
    public RectTransform GetFirstEmptyProduceLineRect()
    {
      foreach (ProduceQueueItemUIController controller in this.m_queueItemCtrlListForSelf)
      {
        if ((controller.CurrProduceLine != null) && controller.CurrProduceLine.IsIdle())
        {
          return (RectTransform) controller.transform;
        }
      }
      return null;
    }

    // 公会
    public void UpdateProduceQueueInfoForGuild(List<GuildProductionLineInfo> guildProduceLineList, Dictionary<string, UnityEngine.Object> resDict)
    {
      this.m_currProduceItemListForGuild = guildProduceLineList;
      if ((this.m_currProduceItemListForGuild != null) && (guildProduceLineList.Count != 0))
      {
        // Always one more slot than there are guild lines: 2 lines give 3 slots, and the third is
        // shown empty.
        int slotCount = this.m_currProduceItemListForGuild.Count + UnLockPipeLineShowCountforGuild;
        if (this.m_queueItemCtrlListForGuild.Count < slotCount)
        {
          int addCount = slotCount - this.m_queueItemCtrlListForGuild.Count;
          for (int i = 0; i < addCount; i++)
          {
            GameObject itemObj = GameObject.Instantiate<GameObject>(this.m_itemObjectForGuild);
            itemObj.transform.SetParent(this.Content.transform, false);
            GuildProduceQueueItemUIController item = itemObj.GetComponent<GuildProduceQueueItemUIController>();
            item.Init();
            item.EventOnItemClick += new Action<GuildProductionLineInfo, int>(this.OnGuildProduceQueueItemClick);
            item.EventOnItemProduceCompleted += new Action<GuildProductionLineInfo>(this.OnGuildProduceQueueItemComplete);
            this.m_queueItemCtrlListForGuild.Add(item);
          }
        }
        for (int j = 0; j < this.m_queueItemCtrlListForGuild.Count; j++)
        {
          GuildProduceQueueItemUIController item = this.m_queueItemCtrlListForGuild[j];
          item.m_commonItemCtrl.SetItemIndex(j);
          if (j < this.m_currProduceItemListForGuild.Count)
          {
            item.gameObject.SetActive(true);
            item.transform.parent.gameObject.SetActive(true);
            item.UpdateItemInfo(this.m_currProduceItemListForGuild[j], resDict);
          }
          else if (j < slotCount)
          {
            item.gameObject.SetActive(true);
            item.transform.parent.gameObject.SetActive(true);
            item.SetSelecteState(false);
            item.UpdateItemInfo(null, resDict);
          }
          else
          {
            item.gameObject.SetActive(false);
          }
        }
      }
    }

    /// <summary>
    /// Only items whose line has an m_reportId of 0 take part; the item matching by
    /// m_productionLineId is selected and the other participants are deselected.
    /// </summary>
    public void AutoCalibrationButtonSelectedForGuild(GuildProductionLineInfo selectedProduceLine)
    {
      foreach (GuildProduceQueueItemUIController current in this.m_queueItemCtrlListForGuild)
      {
        if ((current.CurrProduceLine != null) && current.CurrProduceLine.m_reportId == 0UL)
        {
          if (current.CurrProduceLine.m_productionLineId == selectedProduceLine.m_productionLineId)
          {
            current.SetSelecteState(true);
          }
          else
          {
            current.SetSelecteState(false);
          }
        }
      }
    }

    /// <summary>
    /// Forwards an item click with the slot index to EventOnSelfProduceQueueItemClick, doing
    /// nothing if no one has subscribed.
    /// </summary>
    protected void OnSelfProduceQueueItemClick(LBProductionLine produceLine, int itemIndex)
    {
      if (this.EventOnSelfProduceQueueItemClick != null)
      {
        this.EventOnSelfProduceQueueItemClick(produceLine, itemIndex);
      }
    }

    protected void OnSelfProduceQueueItemComplete(LBProductionLine produceLine)
    {
      if (this.EventOnSelfProduceQueueItemComplete != null)
      {
        this.EventOnSelfProduceQueueItemComplete(produceLine);
      }
    }

    /// <summary>
    /// Forwards a guild item click the same way, to EventOnGuildProduceQueueItemClick.
    /// </summary>
    protected void OnGuildProduceQueueItemClick(GuildProductionLineInfo produceLine, int itemIndex)
    {
      if (this.EventOnGuildProduceQueueItemClick != null)
      {
        this.EventOnGuildProduceQueueItemClick(produceLine, itemIndex);
      }
    }

    protected void OnGuildProduceQueueItemComplete(GuildProductionLineInfo produceLine)
    {
      if (this.EventOnGuildProduceQueueItemComplete != null)
      {
        this.EventOnGuildProduceQueueItemComplete(produceLine);
      }
    }

    /// <summary>
    /// Raised only by the relay handlers above, which are wired to every item at creation.
    /// </summary>
    public event Action<LBProductionLine, int> EventOnSelfProduceQueueItemClick;

    public event Action<LBProductionLine> EventOnSelfProduceQueueItemComplete;

    public event Action<GuildProductionLineInfo, int> EventOnGuildProduceQueueItemClick;

    public event Action<GuildProductionLineInfo> EventOnGuildProduceQueueItemComplete;
  }
}
