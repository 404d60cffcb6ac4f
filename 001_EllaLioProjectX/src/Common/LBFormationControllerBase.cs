/*
 * Keeps a formation's members in join order and each member's local position keyed by member
 * object id. Membership is decided by that position dictionary, not by the list. Join and leave
 * update the list, call a virtual hook that subclasses use to assign or free a position, and then
 * tell the other members to reset. Dismissal notifies every member and empties all state.
 * Initialize must run before members join so that the leader is set.
 */
namespace EllaLio.ProjectX.Common
{
    using Dest.Math;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class LBFormationControllerBase
    {
        /// <summary>
        /// Members in join order; each joiner is appended at the end.
        /// </summary>
        protected LinkedList<IFormationMember> m_formationMemberList;
        /// <summary>
        /// An id counts as a member only once a hook has stored its position here; the base class
        /// itself never adds to it.
        /// </summary>
        protected Dictionary<uint, Vector3D> m_formationMemberId2LocalPosDict;
        protected ILBInSpaceShip m_formationLeader;

        public LBFormationControllerBase()
        {
            this.m_formationMemberList = new LinkedList<IFormationMember>();
            this.m_formationMemberId2LocalPosDict = new Dictionary<uint, Vector3D>();
        }

        public virtual void Initialize(ILBInSpaceShip leader, FormationCreatingInfo formationInfo)
        {
            this.m_formationLeader = leader;
        }

        /// <summary>
        /// Rejects ids that hold no position. The member leaves the list before the hook runs, and
        /// every remaining member gets OnFormationReset afterwards.
        /// </summary>
        public bool OnMemberLeaveFormation(IFormationMember member)
        {
            if (!this.m_formationMemberId2LocalPosDict.ContainsKey(member.GetMemberObjId()))
            {
                return false;
            }
            this.m_formationMemberList.Remove(member);
            this.OnFormationPosChangedByLeaveMember(member);
            LinkedListNode<IFormationMember> first = this.m_formationMemberList.First;
            while (first != null)
            {
                first.Value.OnFormationReset();
                first = first.Next;
            }
            return true;
        }

        /// <summary>
        /// The joiner is appended before the hook runs, so a subclass can find it at the end of the
        /// list. Every other member is then reset, and the joiner itself is skipped.
        /// </summary>
        public bool OnMemberJoinFormation(IFormationMember member)
        {
            if (this.m_formationMemberId2LocalPosDict.ContainsKey(member.GetMemberObjId()))
            {
                return false;
            }
            this.m_formationMemberList.AddLast(member);
            this.OnFormationPosChangedByJoinMember(member);
            LinkedListNode<IFormationMember> first = this.m_formationMemberList.First;
            while (first != null)
            {
                if (!ReferenceEquals(member, first.Value))
                {
                    first.Value.OnFormationReset();
                }
                first = first.Next;
            }
            return true;
        }

        public void OnFormationDismiss()
        {
            List<IFormationMember> list;
            List<IFormationMember>.Enumerator enumerator;
            // Loops over a copy, so changes to the member list during the callbacks do not disturb
            // the enumeration.
            list = new List<IFormationMember>(this.m_formationMemberList);
            enumerator = list.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.OnFormationDismiss();
                }
            }
            finally
            {
                enumerator.Dispose();
            }
            this.m_formationMemberList.Clear();
            this.m_formationMemberId2LocalPosDict.Clear();
            this.m_formationLeader = null;
        }

        protected virtual void OnFormationPosChangedByJoinMember(IFormationMember member)
        {
        }

        protected virtual void OnFormationPosChangedByLeaveMember(IFormationMember member)
        {
        }

        /// <summary>
        /// Returns false with a zero vector for any id without a stored position.
        /// </summary>
        public bool GetFormationPosForMember(uint memberObjId, out Vector3D pos)
        {
            if (!this.m_formationMemberId2LocalPosDict.TryGetValue(memberObjId, out pos))
            {
                pos = Vector3D.zero;
                return false;
            }
            return true;
        }
    }
}
