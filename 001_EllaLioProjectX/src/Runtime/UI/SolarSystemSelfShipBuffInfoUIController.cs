/*
 * Shows or hides eight status icons for the player's ship: one buff and one debuff for each of the
 * attack, defense, electric and move fight categories. An icon is on when either of two sources
 * reports an effect for its category and polarity: the ship's logic-block buff container returns a
 * non-empty fight buff view list, or the equipment virtual buff container reports a matching
 * virtual buff for the given target. The caller passes the ship and the target on each refresh.
 * Nothing is cached between calls, so every call recomputes all eight flags from the two
 * containers.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.ClientSolarSystemNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.Common.Client;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SolarSystemSelfShipBuffInfoUIController : UIControllerBase
    {
        #region 对应UI子节点绑定的字段
        /// <summary>
        /// Each of the eight icon objects is driven only by its own flag in
        /// UpdateCurrentSelectedShipBuffUIInfo. The Buffs children use the true polarity and the
        /// Debuffs children use the false one.
        /// </summary>
        [AutoBind("./Buffs/AttackBuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject AttackBuffObj;

        [AutoBind("./Buffs/DefenseBuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject DefenseBuffObj;

        [AutoBind("./Buffs/ElectricBuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject ElectricBuffObj;

        [AutoBind("./Buffs/MoveBuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject MoveBuffObj;

        [AutoBind("./Debuffs/AttackDebuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject AttackDebuffObj;

        [AutoBind("./Debuffs/DefenseDebuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject DefenseDebuffObj;

        [AutoBind("./Debuffs/ElectricDebuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject ElectricDebuffObj;

        [AutoBind("./Debuffs/MoveDebuff", AutoBindAttribute.InitState.NotInit)]
        public GameObject MoveDebuffObj;

        [AutoBind("./BGImage", AutoBindAttribute.InitState.NotInit)]
        public Button BuffInfoButton;
        #endregion 对应UI子节点绑定的字段

        #region 数据处理、更新函数
        public void UpdateCurrentSelectedShipBuffUIInfo(ClientSpaceShip selfShip, ILBSpaceTarget target)
        {
            // A null ship returns at once and leaves every icon in the state the last call set.
            if (selfShip == null)
            {
                return;
            }

            // The buff container is cast to the client logic-block type because
            // GetFightBufViewList is called on it. Both containers are fetched once and reused for
            // all eight checks.
            var logicBlockShipBufContainerClient = selfShip.GetLBBufContainer() as LogicBlockShipCompBufContainerClient;
            var equipBufContainerClient = selfShip.GetLBEquipVirtualBufContainer();

            // The second argument selects polarity: true for the buff icon, false for the debuff
            // icon. The list check runs first. The virtual equipment check, the only one that uses
            // target, runs only when that list is empty.
            bool isExistAttackBuff = logicBlockShipBufContainerClient.GetFightBufViewList(ShipFightBufType.ShipFightBufType_Attack, true).Count != 0
                || equipBufContainerClient.IsExsitVirtualBufForType(ShipFightBufType.ShipFightBufType_Attack, true, target);
            // SetActive is called only when the flag differs from the current activeSelf, so a
            // refresh with no change touches no object.
            if (isExistAttackBuff != AttackBuffObj.activeSelf)
            {
                AttackBuffObj.gameObject.SetActive(isExistAttackBuff);
            }

            bool isExistAttackDebuff = logicBlockShipBufContainerClient.GetFightBufViewList(ShipFightBufType.ShipFightBufType_Attack, false).Count != 0
                || equipBufContainerClient.IsExsitVirtualBufForType(ShipFightBufType.ShipFightBufType_Attack, false, target);
            if (isExistAttackDebuff != AttackDebuffObj.activeSelf)
            {
                AttackDebuffObj.gameObject.SetActive(isExistAttackDebuff);
            }

            bool isExistDefenseBuff = logicBlockShipBufContainerClient.GetFightBufViewList(ShipFightBufType.ShipFightBufType_Defense, true).Count != 0
                || equipBufContainerClient.IsExsitVirtualBufForType(ShipFightBufType.ShipFightBufType_Defense, true, target);
            if (isExistDefenseBuff != DefenseBuffObj.activeSelf)
            {
                DefenseBuffObj.gameObject.SetActive(isExistDefenseBuff);
            }

            bool isExistDefenseDebuff = logicBlockShipBufContainerClient.GetFightBufViewList(ShipFightBufType.ShipFightBufType_Defense, false).Count != 0
                || equipBufContainerClient.IsExsitVirtualBufForType(ShipFightBufType.ShipFightBufType_Defense, false, target);
            if (isExistDefenseDebuff != DefenseDebuffObj.activeSelf)
            {
                DefenseDebuffObj.gameObject.SetActive(isExistDefenseDebuff);
            }

            // Despite the Defense in these variable names, this flag and the next one test the
            // Electric category and drive the electric icons.
            bool isExistDefenseElectricBuff = logicBlockShipBufContainerClient.GetFightBufViewList(ShipFightBufType.ShipFightBufType_Electric, true).Count != 0
                || equipBufContainerClient.IsExsitVirtualBufForType(ShipFightBufType.ShipFightBufType_Electric, true, target);
            if (isExistDefenseElectricBuff != ElectricBuffObj.activeSelf)
            {
                ElectricBuffObj.gameObject.SetActive(isExistDefenseElectricBuff);
            }

            bool isExistDefenseElectricDebuff = logicBlockShipBufContainerClient.GetFightBufViewList(ShipFightBufType.ShipFightBufType_Electric, false).Count != 0
                || equipBufContainerClient.IsExsitVirtualBufForType(ShipFightBufType.ShipFightBufType_Electric, false, target);
            if (isExistDefenseElectricDebuff != ElectricDebuffObj.activeSelf)
            {
                ElectricDebuffObj.gameObject.SetActive(isExistDefenseElectricDebuff);
            }

            bool isExistMoveBuff = logicBlockShipBufContainerClient.GetFightBufViewList(ShipFightBufType.ShipFightBufType_Move, true).Count != 0
                || equipBufContainerClient.IsExsitVirtualBufForType(ShipFightBufType.ShipFightBufType_Move, true, target);
            if (isExistMoveBuff != MoveBuffObj.activeSelf)
            {
                MoveBuffObj.gameObject.SetActive(isExistMoveBuff);
            }

            bool isExistMoveDebuff = logicBlockShipBufContainerClient.GetFightBufViewList(ShipFightBufType.ShipFightBufType_Move, false).Count != 0
                || equipBufContainerClient.IsExsitVirtualBufForType(ShipFightBufType.ShipFightBufType_Move, false, target);
            if (isExistMoveDebuff != MoveDebuffObj.activeSelf)
            {
                MoveDebuffObj.gameObject.SetActive(isExistMoveDebuff);
            }
        }
        #endregion 数据处理、更新函数
    }
}
