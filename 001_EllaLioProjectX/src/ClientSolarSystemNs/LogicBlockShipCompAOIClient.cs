/*
 * Tracks which space objects a client ship has in view and answers view queries from that record.
 * Each object that enters is added to one master set. It is also added to a target set, a drop-box
 * set or both, depending on which interfaces it implements, and the matching base-class event is
 * raised. Leaving reverses these steps. When the owner is the local player's ship, each
 * notification is also passed to that ship's AOI hacker component.
 */
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.ClientSolarSystemNs
{
    public class LogicBlockShipCompAOIClient : LogicBlockShipCompAOIBase, IClientSpaceAOIWatcher
    {
        /// <summary>
        /// Master set of objects in view, keyed by object reference. The target and drop-box sets
        /// are only changed inside this set's successful Add or Remove branches, so they never hold
        /// anything this set lacks.
        /// </summary>
        protected HashSet<ClientSpaceObject> m_interestList;
        protected HashSet<ILBSpaceTarget> m_currInterestTargetList;
        protected HashSet<ILBSpaceDropBox> m_currInterestDropBoxList;
        /// <summary>
        /// Assigned only when the owner is a ClientSelfPlayerSpaceShip and stays null for any other
        /// ship. Null switches off forwarding to the hacker.
        /// </summary>
        protected ClientSelfPlayerSpaceShip m_selfOwnerShip;

        public LogicBlockShipCompAOIClient()
        {
            m_interestList = new HashSet<ClientSpaceObject>();
            m_currInterestTargetList = new HashSet<ILBSpaceTarget>();
            m_currInterestDropBoxList = new HashSet<ILBSpaceDropBox>();
        }

        public override bool Initialize(ILBInSpaceShip ownerShip)
        {
            if (base.Initialize(ownerShip))
            {
                var selfShip = ownerShip as ClientSelfPlayerSpaceShip;
                if (selfShip != null)
                {
                    m_selfOwnerShip = selfShip;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Scans the set comparing ObjId, because the set is keyed by reference, not by id. The
        /// cost grows with the number of objects in view.
        /// </summary>
        public override bool IsObjectInView(uint objId)
        {
            foreach(var item in m_interestList)
            {
                if(item.ObjId == objId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first player ship in view whose captain's game user id matches. A null or
        /// empty id returns null without scanning.
        /// </summary>
        public override ILBInSpacePlayerShip GetPlayerShipInView(string gameUserId)
        {
            if(string.IsNullOrEmpty(gameUserId))
            {
                return null;
            }

            foreach (var item in m_interestList)
            {
                if(item.GetInstanceType() != SpaceObjectType.SpaceObjectType_PlayerShip)
                {
                    continue;
                }

                var playerShip = item as ClientPlayerSpaceShip;
                if (playerShip.GetLBCaptain().GetPlayerGameUserId() == gameUserId)
                {
                    return playerShip;
                }
            }

            return null;
        }

        /// <summary>
        /// Hands out the live set rather than a copy, so callers see later enters and leaves.
        /// </summary>
        public override HashSet<ILBSpaceTarget> GetCurrInterestTargetList()
        {
            return m_currInterestTargetList;
        }

        public override HashSet<ILBSpaceDropBox> GetCurrInterestDropBoxList()
        {
            return m_currInterestDropBoxList;
        }

        public override void EnableAccurateAOI(bool enable)
        {
        }

        /// <summary>
        /// Re-adding an object already in view changes nothing and raises no events. An object that
        /// is both a target and a drop box lands in both sets and fires both enter events, target
        /// first.
        /// </summary>
        public void OnObjectEnterView(ClientSpaceObject obj)
        {
            bool added = m_interestList.Add(obj);
            if (added)
            {
                var target = obj as ILBSpaceTarget;
                if (target != null)
                {
                    m_currInterestTargetList.Add(target);
                    FireEventOnTargetEnterView(target);
                }

                var dropBox = obj as ILBSpaceDropBox;
                if (dropBox != null)
                {
                    m_currInterestDropBoxList.Add(dropBox);
                    FireEventOnDropBoxEnterView(dropBox);
                }
                
            }

            // The hacker is told only on the first add, so it registers the handlers once.
            if (added && m_selfOwnerShip != null)
            {
                m_selfOwnerShip.GetLBAOIHacker().OnObjEnterView(obj);
            }
        }

        /// <summary>
        /// Unlike entering, the hacker is called here even when the object was not in the master
        /// set.
        /// </summary>
        public void OnObjLeaveView(ClientSpaceObject obj)
        {
            if (m_interestList.Remove(obj))
            {
                var target = obj as ILBSpaceTarget;
                if(target != null)
                {
                    m_currInterestTargetList.Remove(target);
                    FireEventOnTargetLeaveView(target);
                }
                
                var dropBox = obj as ILBSpaceDropBox;
                if (dropBox != null)
                {
                    m_currInterestDropBoxList.Remove(dropBox);
                    FireEventOnDropBoxLeaveView(dropBox);
                }
            }
            
            if (m_selfOwnerShip != null)
            {
                m_selfOwnerShip.GetLBAOIHacker().OnObjLeaveView(obj);
            }
        }

        public void OnTickOver()
        {
            
        }
    }
}
