/*
 * Lays out the slots of a square-matrix formation and hands them out to members as they join.
 * Initialize builds slots once for each panel, which is a layer offset along the right axis by
 * panelId spacings. Each panel holds concentric diamond rings |y|+|z| = d in the up–forward plane.
 * Each slot's position goes into m_memberNode2PosArr, and a MemberNode for the slot goes into the
 * free lists of m_freeMemberNodeList. A join takes the first free node, scanning panels, then
 * rings outward, then axis vertices before other ring points, lowest seqId first; it records the
 * node in m_member2UsedNodeInfoDict. A leave puts the node back into its sorted free list, so
 * Initialize must run before any join.
 */
using System;
using System.Collections.Generic;
using Dest.Math;
using UnityEngine;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class LBFormationControllerSquareMatrix : LBFormationControllerBase
	{
		/// <summary>
		/// Spacing between neighbouring slots, in the units of the ship's collision radius;
		/// CalcMemberPos multiplies every ring and panel step by it.
		/// </summary>
		protected double m_distanceBetweenMember;
		/// <summary>
		/// Free slots indexed [panelId, diamondId]. A slot leaves its list when a member takes it
		/// and returns when that member leaves.
		/// </summary>
		protected DiamondList[,] m_freeMemberNodeList;
		protected double m_ratioFromMemberSpaceToLeaderShipSize;
		protected double m_formationAngle;

		protected MemberNode m_lastUseNode;
		/// <summary>
		/// Maps a member object id to the slot it holds, so a leave returns exactly that slot. Join
		/// uses Add, so the same id joining twice throws.
		/// </summary>
		protected Dictionary<uint, MemberNode> m_member2UsedNodeInfoDict;
		/// <summary>
		/// Slot positions indexed [panelId, seqId], where seqId counts slots in creation order
		/// within one panel.
		/// </summary>
		protected Vector3D[,] m_memberNode2PosArr;

		public LBFormationControllerSquareMatrix()
		{
			m_member2UsedNodeInfoDict = new Dictionary<uint, MemberNode>();
		}

		public override void Initialize(ILBInSpaceShip leader, FormationCreatingInfo formationInfo)
		{
			base.Initialize(leader, formationInfo);

			var shipConfigInfo = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShip3DInfo(leader.GetShipConfInfo().ID);
			// Spacing is the largest collision radius of the leader's ship times the configured
			// ratio, plus a fixed offset. For example, radius 10, ratio 2 and offset 5 give 25
			// between adjacent slots.
			m_distanceBetweenMember =
				shipConfigInfo.Collision.RadiusMax * formationInfo.m_ratioFromMemberSpaceSizeToLeaderShipSize +
				formationInfo.m_distanceFixOffset;
			int panelCount = formationInfo.m_squareMatrixPanelCount;
			int memberCountPerPanelSide = formationInfo.m_memberCountPerPanelSide;
			// Slots per panel are one centre plus 4d slots on each ring d = 1..n-1, which is 1 +
			// 2n(n-1). For example, n = 3 gives 1 + 4 + 8 = 13.
			int maxRowUnitCount = 2 * memberCountPerPanelSide * memberCountPerPanelSide -
			                      2 * memberCountPerPanelSide + 1;
			m_freeMemberNodeList = new DiamondList[panelCount, memberCountPerPanelSide];
			for (int panelId = 0; panelId < panelCount; panelId++)
			{
				for (int memberCount = 0; memberCount < memberCountPerPanelSide; memberCount++)
				{
					m_freeMemberNodeList[panelId, memberCount] = new DiamondList();
					m_freeMemberNodeList[panelId, memberCount].m_vertexList =
						new LinkedList<MemberNode>();
					m_freeMemberNodeList[panelId, memberCount].m_randomList =
						new LinkedList<MemberNode>();
				}
			}

			m_memberNode2PosArr = new Vector3D[panelCount, maxRowUnitCount];
			List<Vector3D> posList = new List<Vector3D>();
			for (int panelId = 0; panelId < panelCount; panelId++)
			{
				// seqId restarts at 0 for every panel, so it is unique only within a panel; that
				// is why positions are indexed by panel as well.
				int index = 0;
				for (int diamondId = 0; diamondId < memberCountPerPanelSide; diamondId++)
				{
					// Panel 0's centre, the origin, gets no slot, so panel 0 fills indices
					// 0..maxRowUnitCount-2 and no member is placed at zero.
					if (panelId == 0 && diamondId == 0)
					{
						continue;
					}

					posList.Clear();
					var diamondList = m_freeMemberNodeList[panelId, diamondId];
					// Ring 0 is just the panel centre. Every other ring d first gets its four axis
					// points (forward ±d and up ±d spacings) in the vertex list, so joins take
					// them before the rest of the ring.
					if (diamondId == 0)
					{
						var pos0 = CalcMemberPos(panelId, 0, 0);
						m_memberNode2PosArr[panelId, index] = pos0;
						AddNode2LinkList(diamondList.m_vertexList, CreateMemberNode(panelId, diamondId, index, true));
						index++;
					}
					else
					{
						// pos0
						var pos0 = CalcMemberPos(panelId, 0, diamondId);
						m_memberNode2PosArr[panelId, index] = pos0;
						AddNode2LinkList(diamondList.m_vertexList, CreateMemberNode(panelId, diamondId, index, true));
						index++;

						// pos1
						var pos1 = CalcMemberPos(panelId, 0, -diamondId);
						m_memberNode2PosArr[panelId, index] = pos1;
						AddNode2LinkList(diamondList.m_vertexList, CreateMemberNode(panelId, diamondId, index, true));
						index++;

						// pos2
						var pos2 = CalcMemberPos(panelId, diamondId, 0);
						m_memberNode2PosArr[panelId, index] = pos2;
						AddNode2LinkList(diamondList.m_vertexList, CreateMemberNode(panelId, diamondId, index, true));
						index++;

						// pos3
						var pos3 = CalcMemberPos(panelId, -diamondId, 0);
						m_memberNode2PosArr[panelId, index] = pos3;
						AddNode2LinkList(diamondList.m_vertexList, CreateMemberNode(panelId, diamondId, index, true));
						index++;

						// The rest of ring d comes from (d-i, i) in (up, forward) spacings for i =
						// 1..d-1, plus three mirror images, giving 4(d-1) random-list points. For
						// example, ring 2 adds (1,1), (-1,-1), (-1,1) and (1,-1); ring 1 adds
						// none.
						for (int i = 1; i < diamondId; i++)
						{
							Vector3D posi = CalcMemberPos(panelId, diamondId - i, i);
							posList.Add(posi);
							m_memberNode2PosArr[panelId, index] = posi;
							AddNode2LinkList(diamondList.m_randomList,
								CreateMemberNode(panelId, diamondId, index, false));
							index++;

							// The mirrors keep x, the panel offset, and flip only the up and
							// forward components.
							m_memberNode2PosArr[panelId, index] = new Vector3D(posi.x, -posi.y, -posi.z);
							AddNode2LinkList(diamondList.m_randomList,
								CreateMemberNode(panelId, diamondId, index, false));
							index++;

							m_memberNode2PosArr[panelId, index] = new Vector3D(posi.x, -posi.y, posi.z);
							AddNode2LinkList(diamondList.m_randomList,
								CreateMemberNode(panelId, diamondId, index, false));
							index++;

							m_memberNode2PosArr[panelId, index] = new Vector3D(posi.x, posi.y, -posi.z);
							AddNode2LinkList(diamondList.m_randomList,
								CreateMemberNode(panelId, diamondId, index, false));
							index++;
						}
					}
				}
			}
		}

		protected override void OnFormationPosChangedByJoinMember(IFormationMember member)
		{
			MemberNode node = null;
			// The scan order fixes the fill order: panel by panel, ring by ring outward, and
			// within a ring the vertex list before the random list. The first non-empty list wins,
			// and its head, the lowest free seqId, is taken.
			for (int panelId = 0; panelId < m_freeMemberNodeList.GetLength(0); panelId++)
			{
				for (int diamondId = 0; diamondId < m_freeMemberNodeList.GetLength(1); diamondId++)
				{
					var diamondList = m_freeMemberNodeList[panelId, diamondId];
					if (diamondList.m_vertexList.Count > 0)
					{
						node = diamondList.m_vertexList.First.Value;
						diamondList.m_vertexList.RemoveFirst();
						// This break leaves only the ring loop; the null check below ends the
						// panel loop.
						break;
					}

					if (diamondList.m_randomList.Count > 0)
					{
						node = diamondList.m_randomList.First.Value;
						diamondList.m_randomList.RemoveFirst();
						break;
					}
				}

				if (node != null)
				{
					break;
				}
			}

			// With no free slot the member gets no entry in either dictionary, only an error log.
			if (node != null)
			{
				m_member2UsedNodeInfoDict.Add(member.GetMemberObjId(), node);
				var posf = m_memberNode2PosArr[node.m_panelId, node.m_seqId];
				m_formationMemberId2LocalPosDict.Add(member.GetMemberObjId(), posf);
			}
			else
			{
				CommonLogHelper.LogImp.ErrorLog(false,
					"LBFormationControllerSquareMatrix.OnFormationPosChangedByJoinMember failed, not enough formation position!");
			}
		}

		protected override void OnFormationPosChangedByLeaveMember(IFormationMember member)
		{
			this.m_formationMemberId2LocalPosDict.Remove(member.GetMemberObjId());

			// A member that joined while every slot was taken has no recorded node and frees nothing.
			MemberNode node;
			if (!m_member2UsedNodeInfoDict.TryGetValue(member.GetMemberObjId(), out node))
			{
				return;
			}
			m_member2UsedNodeInfoDict.Remove(member.GetMemberObjId());

			// The node goes back into the list it came from, in seqId order, so it becomes the
			// next candidate for its ring.
			var diamondList = m_freeMemberNodeList[node.m_panelId, node.m_diamondId];
			if (node.m_isVertex)
			{
				AddNode2LinkList(diamondList.m_vertexList, node);
			}
			else
			{
				AddNode2LinkList(diamondList.m_randomList, node);
			}
		}

		/// <summary>
		/// Maps a seqId to the one half a ring (2d) away, shifting forward or back by how many ids
		/// remain below 2d²-2d+1. For example, with d = 2 and seqId 0, 5 - 1 = 4 ≥ 4, so the result
		/// is 4.
		/// </summary>
		protected int CalcSymmetryPointSeqId(int diamondId, int originalSeqId)
		{
			var maxSeqId = 2 * diamondId * diamondId - 2 * diamondId + 1;
			int unitCount = 4 * diamondId;
			int counterClockWiseSeqId = maxSeqId - (originalSeqId + 1);
			if (counterClockWiseSeqId >= unitCount/2)
			{
				return originalSeqId + unitCount / 2;
			}
			else
			{
				return originalSeqId - unitCount / 2;
			}
		}

		/// <summary>
		/// Scales integer steps along right, up and forward by the member spacing; for example, (1,
		/// 0, -2) with spacing 25 gives (25, 0, -50). Each result is also written to the error log.
		/// </summary>
		protected Vector3D CalcMemberPos(int xRatio, int yRatio, int zRatio)
		{
			var dirx = Vector3D.right * xRatio * m_distanceBetweenMember;
			var diry = Vector3D.up * yRatio * m_distanceBetweenMember;
			var dirz = Vector3D.forward * zRatio * m_distanceBetweenMember;
			var pos = new Vector3D(dirx.x, diry.y, dirz.z);
			CommonLogHelper.LogImp.ErrorLog(false, "LBFormationControllerSquareMatrix postion: {0}", pos);
			return pos;
		}

		protected MemberNode CreateMemberNode(int panelId, int diamondId, int seqId, bool isVertex = false)
		{
			return new MemberNode
			{
				m_panelId = panelId,
				m_diamondId = diamondId,
				m_seqId = seqId,
				m_isVertex = isVertex,
			};
		}

		/// <summary>
		/// Inserts so the list stays in ascending seqId and the head is the lowest free id. The
		/// head and tail checks handle the end cases directly; otherwise the loop inserts before
		/// the first larger id.
		/// </summary>
		protected void AddNode2LinkList(LinkedList<MemberNode> memberList, MemberNode node)
		{
			if (memberList.Count == 0)
			{
				memberList.AddLast(node);
			}
			else if (memberList.First.Value.m_seqId > node.m_seqId)
			{
				memberList.AddFirst(node);
			}
			else if (memberList.Last.Value.m_seqId < node.m_seqId)
			{
				memberList.AddLast(node);
			}
			else
			{
				var iterator = memberList.First;
				for (; iterator != null; iterator = iterator.Next)
				{
					if (iterator.Value.m_seqId > node.m_seqId)
					{
						memberList.AddBefore(iterator, node);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Free slots of one ring: m_vertexList holds its axis points (or the lone centre of ring
		/// 0), and m_randomList holds the rest.
		/// </summary>
		protected class DiamondList
		{
			public LinkedList<MemberNode> m_vertexList;
			public LinkedList<MemberNode> m_randomList;
		}

		/// <summary>
		/// One slot. m_panelId and m_seqId index m_memberNode2PosArr, while m_diamondId and
		/// m_isVertex choose the free list it returns to.
		/// </summary>
		protected class MemberNode
		{
			public int m_panelId;
			public int m_diamondId;
			public int m_seqId;
			public bool m_isVertex;
		}
	}
}
