/*
 * Wraps one quest environment. The constructor stores the runtime environment info it is given and
 * loads the matching instance config using that info's m_envInstanceId. The lookup methods then
 * scan the config's lists for an entry whose index matches. If no entry matches, they return 0,
 * null or an empty string.
 */
using EllaLio.ProjectX.Common;

using UnityEngine;

namespace EllaLio.ProjectX.Common {
  public class LBQuestEnv {

    protected ConfigData.ConfigDataQuestEnvirmentInstanceInfo m_confInfo;
    protected QuestEnvirmentInfo m_readOnlyEnvInfo;

    public LBQuestEnv(QuestEnvirmentInfo info) {
      m_readOnlyEnvInfo = info;
      m_confInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestEnvirmentInstanceInfo(info.m_envInstanceId);
    }

    public int GetEnvInstanceId() {
      return m_confInfo.ID;
    }

    public QuestEnvirmentInfo GetEnvirmentInfo() {
      return m_readOnlyEnvInfo;
    }

    public int GetTypeId() {
      return m_readOnlyEnvInfo.m_envTypeId;
    }

    public int GetSolarSystemByIndex(int index) {
      // Returns the first entry whose index matches. With entries indexed 1, 3, 3, asking for 3
      // gives the first of the two.
      foreach (var solarSystem in m_confInfo.SolarSystemIdList) {
        if (solarSystem.index == index) {
          return solarSystem.id;
        }
      }

      return 0;
    }

    public NpcDNId GetNpcByIndex(int index) {
      foreach (var n in m_confInfo.NpcList) {
        if (n.index == index) {
          NpcDNId id = new NpcDNId(n.SolarSystemId, n.SpaceStationId, n.NpcId, false);
          return id;
        }
      }

      return null;
    }

    public string GetCustomStringByIndex(int index) {
      foreach (var c in m_confInfo.CustomStringList) {
        if (c.index == index) {
          var cdm = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestEnvirmentCustomString(c.id);
          if (cdm != null) {
            // If a matching index has no custom string config, the loop keeps scanning, so a later
            // entry with the same index can still supply the text.
            return ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(cdm.ContentStrKey);
          }
        }
      }

      return string.Empty;
    }
  }
}
