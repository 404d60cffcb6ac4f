/*
 * Holds one buff instance built from a config record. The constructor precomputes a bitmask of
 * property groups and the lowest group id from the record's property list. OnAttach then binds the
 * buff to an owner and container with an absolute end time, and OnDetach notifies listeners and
 * the owner before dropping the owner. Property queries scan the config's property list, combine
 * matching values by sum, min, max or product, and report whether any entry matched.
 * AllocInstanceId hands out nonzero ids from one counter shared by all instances.
 */
namespace EllaLio.ProjectX.Common
{
  using EllaLio.ConfigData;
  using EllaLio.PropertiesCalculater;
  using EllaLio.ProjectX.Protocol;
  using System;
  using System.Collections.Generic;
  using System.Threading;

  [Serializable]
  public class LBBufBase : IPropertiesProvider
  {
    protected uint m_instanceId;
    protected ConfigDataBufInfo m_confInfo;
    protected ILBBufOwner m_owner;
    protected ILBInSpaceShip m_ownerShip;
    protected LBBuffContainer m_container;
    protected uint m_attachTime;
    /// <summary>
    /// Absolute end time on the same clock as the currTime arguments; 0 means the buff never
    /// expires, which is how IsLifeEnd and GetLeftTime treat it.
    /// </summary>
    protected uint m_lifeEndTimeAbs;
    protected float m_bufInstanceParam1;
    /// <summary>
    /// Bit n is set when any configured property belongs to group n; it is built once in the
    /// constructor and read by HasPropertiesGroup.
    /// </summary>
    protected uint m_propertiesGroupMask;
    protected int m_propertiesGroupIdMin;
    /// <summary>
    /// Shared by every instance and advanced only atomically in AllocInstanceId.
    /// </summary>
    private static int m_instanceIdSeed;

    public LBBufBase(ConfigDataBufInfo confInfo, uint instanceId)
    {
      this.m_confInfo = confInfo;
      this.m_instanceId = instanceId;
      // Both precomputations read m_confInfo, so it must be assigned first.
      this.InitBufPropertiesGroupMask();
      this.InitBufPropertiesGroupIdMin();
    }

    private void InitBufPropertiesGroupMask()
    {
      using (List<CommonPropertyInfo>.Enumerator enumerator = this.m_confInfo.PropertiesList.GetEnumerator())
      {
        // OR-ing the masks means an empty property list leaves the mask at 0, and several
        // properties in one group set its bit once.
        while (enumerator.MoveNext())
          this.m_propertiesGroupMask |= PropertiesCalculater<ConfigDataPropertiesInfo>.GetPropertiesGroupMaskById(enumerator.Current.Id);
      }
    }

    private void InitBufPropertiesGroupIdMin()
    {
      // Starts at int.MaxValue so the first group id found replaces it; with an empty property
      // list, this value is what GetPropertiesGroupMin returns.
      this.m_propertiesGroupIdMin = 2147483647;
      using (List<CommonPropertyInfo>.Enumerator enumerator = this.m_confInfo.PropertiesList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          int propertiesGroupIdById = PropertiesCalculater<ConfigDataPropertiesInfo>.GetPropertiesGroupIdById(enumerator.Current.Id);
          if (propertiesGroupIdById < this.m_propertiesGroupIdMin)
            this.m_propertiesGroupIdMin = propertiesGroupIdById;
        }
      }
    }

    public virtual void OnAttach(ILBBufSource source, ILBBufOwner owner, uint currTime, uint lifeEndTime, LBBuffContainer container, object param = null, float bufInstanceParam1 = 0.0f, EquipType sourceEquipType = EquipType.EquipType_Max)
    {
      this.m_owner = owner;
      this.m_container = container;
      this.m_attachTime = currTime;
      this.m_lifeEndTimeAbs = lifeEndTime;
      this.m_bufInstanceParam1 = bufInstanceParam1;
      // Fields are stored before the owner callback, so OnAttachBuf already sees the attach time,
      // end time and container; with no owner, the buff only records them.
      if (this.m_owner == null)
        return;
      this.m_owner.OnAttachBuf(this, source, param);
    }

    public virtual void OnDetach(bool isLifeEnd, object param = null)
    {
      // Detach listeners run before the owner is told, and the owner reference is cleared last so
      // it is still set during both notifications.
      if (this.EventOnDetach != null)
        this.EventOnDetach(this);
      if (this.m_owner != null)
        this.m_owner.OnDetachBuf(this, isLifeEnd, param);
      this.m_owner = null;
    }

    public virtual bool IsLifeEnd(uint currTime)
    {
      // For example, with an end time of 5000, currTime 4999 is still alive and 5000 ends the
      // buff.
      if (this.m_lifeEndTimeAbs == 0U)
        return false;
      return currTime >= this.m_lifeEndTimeAbs;
    }

    public ConfigDataBufInfo GetConfInfo()
    {
      return this.m_confInfo;
    }

    public BufType GetBufType()
    {
      return this.m_confInfo.Type;
    }

    public uint GetBufPower()
    {
      return this.m_confInfo.BufPower;
    }

    public int GetBufGroupId()
    {
      return this.m_confInfo.GroupId;
    }

    public uint GetAttachTime()
    {
      return this.m_attachTime;
    }

    public uint GetLifeEndTimeAbs()
    {
      return this.m_lifeEndTimeAbs;
    }

    public uint GetLeftTime(uint currTime)
    {
      // For example, an end time of 5000 at currTime 3200 gives 1800; a time at or past 5000 gives
      // 0 instead of wrapping around, and an endless buff reports uint.MaxValue.
      if (this.m_lifeEndTimeAbs == 0U)
        return uint.MaxValue;
      if (currTime >= this.m_lifeEndTimeAbs)
        return 0;
      return this.m_lifeEndTimeAbs - currTime;
    }

    public bool IsStatic()
    {
      // Each flag test checks a single bit of the config's Flag field: 4 here, then 1, 2 and 16
      // below.
      return (this.m_confInfo.Flag & 4U) != 0U;
    }

    public bool IsEnhance()
    {
      return (this.m_confInfo.Flag & 1U) != 0U;
    }

    public bool IsDebuf()
    {
      return LBBufBase.IsDebuf(this.m_confInfo);
    }

    public static bool IsDebuf(ConfigDataBufInfo confInfo)
    {
      return (confInfo.Flag & 2U) != 0U;
    }

    public static bool IsNeedReplaceSameId(ConfigDataBufInfo confInfo)
    {
      return (confInfo.Flag & 16U) != 0U;
    }

    public bool IsNeedSyncInSpace()
    {
      // Fight buffs and pure display effects always report true; other buffs depend on bit 8 of
      // Flag.
      if (!this.IsShipFightBuf() && this.m_confInfo.Type != BufType.BufType_PureDisplayEffect)
        return (this.m_confInfo.Flag & 8U) != 0U;
      return true;
    }

    public bool IsShipFightBuf()
    {
      // Both bounds are exclusive, so the None and End values themselves don't count.
      return this.m_confInfo.FightBufType > ShipFightBufType.ShipFightBufType_None && this.m_confInfo.FightBufType < ShipFightBufType.ShipFightBufType_End;
    }

    public bool TestBufGamePlayFlag(BufGamePlayFlag flag)
    {
      return CommonLogicUtil.TestBufGamePlayFlag(this.m_confInfo, flag);
    }

    public int GetPropertiesGroupMin()
    {
      return this.m_propertiesGroupIdMin;
    }

    public int GetContinueBuf()
    {
      return this.m_confInfo.ContinueBuf;
    }

    protected ILBInSpaceShip GetOwnerShip()
    {
      // Resolved lazily and cached; if the owner isn't a LogicBlockShipCompBufContainerBase, the
      // result stays null and the lookup repeats on the next call.
      if (this.m_ownerShip != null)
        return this.m_ownerShip;
      LogicBlockShipCompBufContainerBase owner = this.m_owner as LogicBlockShipCompBufContainerBase;
      if (owner != null)
        this.m_ownerShip = owner.GetOwnerShip();
      return this.m_ownerShip;
    }

    protected LogicBlockShipCompInSpaceBasicCtxBase GetOwnerShipLBBasicCtx()
    {
      return this.GetOwnerShip().GetLBBasicCtx();
    }

    public virtual ProBufInfo GetProBufInfo(uint currTime)
    {
      // SrcTargetId is always 0 at this level, and LeftTime is computed for the given currTime.
      return new ProBufInfo()
      {
        ConfigId = this.ConfId,
        InstanceId = this.InstanceId,
        LifeEndTime = this.GetLifeEndTimeAbs(),
        SrcTargetId = 0U,
        LeftTime = this.GetLeftTime(currTime),
        InstanceParam = this.InstanceParam1
      };
    }

    public bool HasPropertiesGroup(int cacheGroup)
    {
      // For example, cacheGroup 3 tests the bit of value 8 in the mask precomputed at
      // construction.
      return ((int) this.GetPropertiesGroupMask() & 1 << cacheGroup) != 0;
    }

    public bool HasProperty(int propertiesId)
    {
      using (List<CommonPropertyInfo>.Enumerator enumerator = this.m_confInfo.PropertiesList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          if (enumerator.Current.Id == propertiesId)
            return true;
        }
      }
      return false;
    }

    public uint GetPropertiesGroupMask()
    {
      return this.m_propertiesGroupMask;
    }

    public bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx)
    {
      // Sums every entry with this id, so duplicates add up; with no match, the result stays 0 and
      // false is returned.
      result = 0.0f;
      bool isFound = false;
      using (List<CommonPropertyInfo>.Enumerator enumerator = this.m_confInfo.PropertiesList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          CommonPropertyInfo current = enumerator.Current;
          if (current.Id == propertiesId)
          {
            result += current.Value;
            isFound = true;
          }
        }
      }
      return isFound;
    }

    public bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx)
    {
      // Starts from float.MaxValue so any match lowers it; it is reset to 0 below when nothing
      // matched, so callers never see the sentinel.
      result = float.MaxValue;
      bool isFound = false;
      using (List<CommonPropertyInfo>.Enumerator enumerator = this.m_confInfo.PropertiesList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          CommonPropertyInfo current = enumerator.Current;
          if (current.Id == propertiesId)
          {
            result = Math.Min(current.Value, result);
            isFound = true;
          }
        }
      }
      result = !isFound ? 0.0f : result;
      return isFound;
    }

    public bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx)
    {
      // Starts from float.MinValue so any match raises it; it is reset to 0 when nothing matched.
      result = float.MinValue;
      bool isFound = false;
      using (List<CommonPropertyInfo>.Enumerator enumerator = this.m_confInfo.PropertiesList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          CommonPropertyInfo current = enumerator.Current;
          if (current.Id == propertiesId)
          {
            result = Math.Max(current.Value, result);
            isFound = true;
          }
        }
      }
      result = !isFound ? 0.0f : result;
      return isFound;
    }

    public bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx)
    {
      // Multiplies (1 + value) across matches: 0.2 and 0.1 give 1.2 × 1.1 = 1.32; no match leaves
      // the neutral 1.
      result = 1f;
      bool isFound = false;
      using (List<CommonPropertyInfo>.Enumerator enumerator = this.m_confInfo.PropertiesList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          CommonPropertyInfo current = enumerator.Current;
          if (current.Id == propertiesId)
          {
            result *= 1f + current.Value;
            isFound = true;
          }
        }
      }
      return isFound;
    }

    public bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx)
    {
      // Multiplies (1 − value) across matches: 0.2 and 0.5 give 0.8 × 0.5 = 0.4; a value of 1
      // drives the product to 0, and no match leaves 1.
      result = 1f;
      bool isFound = false;
      using (List<CommonPropertyInfo>.Enumerator enumerator = this.m_confInfo.PropertiesList.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          CommonPropertyInfo current = enumerator.Current;
          if (current.Id == propertiesId)
          {
            result *= 1f - current.Value;
            isFound = true;
          }
        }
      }
      return isFound;
    }

    public void RegEventOnPropertiesGroupDirty(Action<int> action)
    {
    }

    public void UnregEventOnPropertiesGroupDirty(Action<int> action)
    {
    }

    public static uint AllocInstanceId()
    {
      // Interlocked keeps ids distinct across threads; 0 is skipped if the counter wraps all the
      // way around, so a returned id is never 0, and negative counter values come out as large
      // uint ids.
      int instanceId = Interlocked.Increment(ref LBBufBase.m_instanceIdSeed);
      if (instanceId == 0)
        instanceId = Interlocked.Increment(ref LBBufBase.m_instanceIdSeed);
      return (uint) instanceId;
    }

    public uint InstanceId
    {
      get
      {
        return this.m_instanceId;
      }
    }

    public int ConfId
    {
      get
      {
        return this.m_confInfo.ID;
      }
    }

    public int GroupID
    {
      get
      {
        return this.m_confInfo.GroupId;
      }
    }

    public int GroupLevel
    {
      get
      {
        return this.m_confInfo.LevelInGroup;
      }
    }

    public float InstanceParam1
    {
      get
      {
        return this.m_bufInstanceParam1;
      }
    }

    /// <summary>
    /// Raised first in OnDetach, with the detaching buff as its argument.
    /// </summary>
    public event Action<LBBufBase> EventOnDetach;
  }
}
