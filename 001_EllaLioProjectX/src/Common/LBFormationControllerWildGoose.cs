/*
 * Places the members of a V formation along two arms that spread from the origin, backward, or
 * forward when flipped. Initialize derives the member spacing and one unit direction per arm from
 * the configured angle. Joins alternate members between the left and right lists, and each
 * member's position is its arm direction times the spacing times its 1-based place in that list. A
 * leave removes the member and moves one member across if the arms now differ by two or more. It
 * then recomputes every position so the arms close up without gaps.
 */
using System;
using System.Collections.Generic;
using Dest.Math;
using UnityEngine;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class LBFormationControllerWildGoose : LBFormationControllerBase
	{
		/// <summary>
		/// Gap between consecutive members on an arm: the leader's largest collision radius times
		/// the ratio, plus a fixed offset.
		/// </summary>
		protected double m_formationMemberDistance;
		protected Vector3D m_formationLeftDirVec;
		protected Vector3D m_formationRightDirVec;
		protected LinkedList<IFormationMember> m_formationLeftMemberList;
		protected LinkedList<IFormationMember> m_formationRightMemberList;
		protected double m_ratioFromMemberSpaceToLeaderShipSize;
		protected double m_formationAngle;

		public LBFormationControllerWildGoose()
		{
			m_formationLeftMemberList = new LinkedList<IFormationMember>();
			m_formationRightMemberList = new LinkedList<IFormationMember>();
		}

		public override void Initialize(ILBInSpaceShip leader, FormationCreatingInfo formationInfo)
		{
			base.Initialize(leader, formationInfo);
			m_ratioFromMemberSpaceToLeaderShipSize = formationInfo.m_ratioFromMemberSpaceSizeToLeaderShipSize;
			m_formationAngle = formationInfo.m_formationAngle;
			var shipConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShip3DInfo(leader.GetShipConfInfo().ID);
			m_formationMemberDistance = shipConfigInfo.Collision.RadiusMax * m_ratioFromMemberSpaceToLeaderShipSize +
											 formationInfo.m_distanceFixOffset;
			// Converts degrees to radians. Each arm leans a/2 off the forward axis, so together
			// they enclose the full angle; for example, 90° gives tan 45° = 1 and a left arm of
			// (-1, 0, -1)/√2.
			var angle = m_formationAngle * (Math.PI / 180);
			if (!formationInfo.m_isFormationFlipped)
			{
				m_formationLeftDirVec = (new Vector3D(-Math.Tan(angle / 2), 0, 0) - Vector3D.forward).normalized;
				m_formationRightDirVec = (new Vector3D(Math.Tan(angle / 2), 0, 0) - Vector3D.forward).normalized;
			}
			else
			{
				// Flipped arms point forward instead, and the left arm still has negative x.
				m_formationLeftDirVec = (Vector3D.forward - new Vector3D(Math.Tan(angle / 2), 0, 0)).normalized;
				m_formationRightDirVec = (Vector3D.forward - new Vector3D(-Math.Tan(angle / 2), 0, 0)).normalized;
			}
		}

		protected override void OnFormationPosChangedByJoinMember(IFormationMember member)
		{
			// Ties go left, so from empty arms members alternate left, right, left, and so on.
			bool isLeft = (m_formationLeftMemberList.Count <= m_formationRightMemberList.Count);
			var memberList = isLeft ? m_formationLeftMemberList : m_formationRightMemberList;
			memberList.AddLast(member);
			Vector3D formationDirVec = isLeft ? m_formationLeftDirVec : m_formationRightDirVec;
			var seq = memberList.Count - 1;
			// Uses the 1-based place on the arm. For example, the third member is second on the
			// left arm and sits 2 × spacing along it.
			var pos = formationDirVec * (m_formationMemberDistance * (seq + 1));
			// Dictionary.Add throws if this member id already has a position.
			m_formationMemberId2LocalPosDict.Add(member.GetMemberObjId(), pos);
		}

		protected override void OnFormationPosChangedByLeaveMember(IFormationMember member)
		{
			m_formationMemberId2LocalPosDict.Remove(member.GetMemberObjId());
			if (!m_formationLeftMemberList.Remove(member))
			{
				m_formationRightMemberList.Remove(member);
			}

			// One removal can leave the arms two apart. When that happens, the last member of the
			// longer arm moves to the end of the shorter one.
			if (m_formationLeftMemberList.Count - m_formationRightMemberList.Count <= -2)
			{
				var firstRightMember = this.m_formationRightMemberList.Last;
				this.m_formationRightMemberList.RemoveLast();
				this.m_formationLeftMemberList.AddLast(firstRightMember);
			}
			else if (m_formationLeftMemberList.Count - m_formationRightMemberList.Count >= 2)
			{
				var lastLeftMember = this.m_formationLeftMemberList.Last;
				this.m_formationLeftMemberList.RemoveLast();
				this.m_formationRightMemberList.AddLast(lastLeftMember);
			}

			// All positions are rewritten from list order, so every member behind the removed one
			// moves one spacing closer to the origin.
			var node = m_formationLeftMemberList.First;
			int i = 0;
			for (; node != null; node = node.Next)
			{
				var pos = m_formationLeftDirVec * (m_formationMemberDistance * (i + 1));
				m_formationMemberId2LocalPosDict[node.Value.GetMemberObjId()] = pos;
				i++;
			}

			node = m_formationRightMemberList.First;
			i = 0;
			for (; node != null; node = node.Next)
			{
				var pos = m_formationRightDirVec * (m_formationMemberDistance * (i + 1));
				m_formationMemberId2LocalPosDict[node.Value.GetMemberObjId()] = pos;
				i++;
			}
		}
	}
}
