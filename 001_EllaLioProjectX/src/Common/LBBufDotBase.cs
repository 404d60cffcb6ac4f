/*
 * Abstract tickable buff whose absolute-value and percent-value accessors both return the instance
 * parameter stored at attach time.
 */
namespace EllaLio.ProjectX.Common
{
  using EllaLio.ConfigData;
  using System;

  [Serializable]
  public abstract class LBBufDotBase : LBTickableBuf
  {
    public LBBufDotBase(ConfigDataBufInfo confInfo, uint instanceId)
      : base(confInfo, instanceId)
    {
    }

    public float GetAbsoluteValue()
    {
      return this.m_bufInstanceParam1;
    }

    public float GetPercentValue()
    {
      return this.m_bufInstanceParam1;
    }
  }
}
