/*
 * Base for looping camera shakes. Subclasses set CalcLoopShakeFunc in Init and may override
 * GetAmbitude, which otherwise returns a scale of 1.
 */
using EllaLio.ConfigData;
using static EllaLio.ProjectX.Common.ConfigDataHelper;
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.SolarSystem {
  public class CameraLoopShakeBase {

    public virtual void Init() { }

    public Func<float, float> CalcLoopShakeFunc {
      get;
      set;
    }

    public virtual float GetAmbitude() {
      return 1f;
    }

    public static int GetConfigValue(ConfigableConstId id) {
      return ConfigDataLoader.GetConfigDataConfigableConst((int)id).Value;
    }


  }
}
