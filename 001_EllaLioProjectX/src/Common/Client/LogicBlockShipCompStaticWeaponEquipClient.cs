/*
 * Serializable concrete weapon-equipment component for static ships, adding no behavior to its
 * base.
 */
using System;
using UnityEngine;

namespace EllaLio.ProjectX.Common.Client
{
    // 静态静态舰船武备模块
    [Serializable]
    public class LogicBlockShipCompStaticWeaponEquipClient : LogicBlockShipCompStaticWeaponEquipBase
    {
        public LogicBlockShipCompStaticWeaponEquipClient()
        {
        }
    }
}
