/*
 * Guild battle reinforcement end time as hour and minute, plus whether it has been set.
 */
using UnityEngine;
using EllaLio.ConfigData;
using EllaLio.ToolUtil;

namespace EllaLio.ProjectX.Common
{
    public interface IGuildBattleBase
    {
        int GetReinforcementEndHour();
        int GetReinforcementEndMinuts();
        bool HasReinforcementEndTimeSetted();
    }
}
