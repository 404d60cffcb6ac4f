/*
 * Holds a ship's active formation and forwards member requests to its controller. SetFormationType
 * dismisses any running formation, creates the controller for the new type and initializes it with
 * the owner ship recorded by Initialize, so Initialize must come first. JoinFormation,
 * LeaveFormation and GetFormationPosForMember delegate to that controller and log an error when
 * there is none. DismissFormation notifies the controller and clears both the type and the
 * controller.
 */
using System;
using Dest.Math;

namespace EllaLio.ProjectX.Common
{
	[Serializable]
	public class LogicBlockShipCompFormationMaker : IAIMovementFormatMaker
	{
		protected ILBInSpaceShip m_ownerShip;
		protected FormationType m_formationType;
		protected LBFormationControllerBase m_formationController;

		public bool Initialize(ILBInSpaceShip ownerShip)
		{
			m_ownerShip = ownerShip;
			return true;
		}

		public bool PostInitialize()
		{
			return true;
		}

		public void SetFormationType(FormationType formationType, FormationCreatingInfo info)
		{
			// A running formation is dismissed before its controller is replaced.
			if (this.m_formationType != FormationType.None)
			{
				DismissFormation();
			}

			m_formationType = formationType;
			switch (m_formationType)
			{
				case FormationType.Default:
					m_formationController = new LBFormationControllerDefault();
					break;
				case FormationType.Ellipsoid:
					m_formationController = new LBFormationControllerEllipsoid();
					break;
				case FormationType.WildGoose:
					m_formationController = new LBFormationControllerWildGoose();
					break;
				case FormationType.SquareMatrix:
					m_formationController = new LBFormationControllerSquareMatrix();
					break;
				// Other types create no controller, so whatever controller was left before stays;
				// it is null after a dismissal.
				default:
					break;
			}
			
			if (m_formationController != null)
			{
				m_formationController.Initialize(m_ownerShip, info);
			}
		}

		public void DismissFormation()
		{
			// Does nothing when no formation is set. Otherwise the controller gets
			// OnFormationDismiss before both fields are cleared.
			if (this.m_formationType == FormationType.None)
			{
				return;
			}

			m_formationController.OnFormationDismiss();
			m_formationType = FormationType.None;
			m_formationController = null;
		}

		public FormationType GetFormationType()
		{
			return m_formationType;
		}

		/// <summary>
		/// Joins the member and returns its formation position. It returns Vector3D.zero when there
		/// is no controller, when the controller rejects the join, or when it has no position for
		/// the member.
		/// </summary>
		public Vector3D JoinFormation(IFormationMember member)
		{
			if (m_formationController == null)
			{
				CommonLogHelper.LogImp.ErrorLog(true, "LogicBlockShipCompFormationMaker.JoinFormation formationController is NULL! m_ownerShip = {0}, memberObjId = {1}, Stack = {2}", 
					m_ownerShip.GetObjectId(), member.GetMemberObjId(), 
					CommonLogHelper.GetStackTraceInfoForDebugging());
				return Vector3D.zero;
			}

			if (!m_formationController.OnMemberJoinFormation(member))
			{
				return Vector3D.zero;
			}

			bool result = m_formationController.GetFormationPosForMember(member.GetMemberObjId(),
				out var formationPos);
			if (!result)
			{
				return Vector3D.zero;
			}

			return formationPos;
		}

		public bool LeaveFormation(IFormationMember member)
		{
			if (m_formationController != null)
			{
				return m_formationController.OnMemberLeaveFormation(member);
			}
			else
			{
				CommonLogHelper.LogImp.ErrorLog(true,
					"LogicBlockShipCompFormationMaker.LeaveFormation formationController is NULL! m_ownerShip = {0}, memberObjId = {1}, Stack = {2}",
					m_ownerShip.GetObjectId(), member.GetMemberObjId(),
					CommonLogHelper.GetStackTraceInfoForDebugging());
				// Without a controller, the leave is logged and then reported as successful.
				return true;
			}
		}

		/// <summary>
		/// Same lookup as JoinFormation but without joining; any failure yields Vector3D.zero.
		/// </summary>
		public Vector3D GetFormationPosForMember(IFormationMember member)
		{
			if (m_formationController == null)
			{
				CommonLogHelper.LogImp.ErrorLog(true, "LogicBlockShipCompFormationMaker.GetFormationPosForMember formationController is NULL! m_ownerShip = {0}, memberObjId = {1}, Stack = {2}", 
					m_ownerShip.GetObjectId(), member.GetMemberObjId(), 
					CommonLogHelper.GetStackTraceInfoForDebugging());
				return Vector3D.zero;
			}

			bool result = m_formationController.GetFormationPosForMember(member.GetMemberObjId(),
				out var formationPos);
			if (!result)
			{
				return Vector3D.zero;
			}

			return formationPos;
		}

		public uint GetFormationMakerLeaderObjId()
		{
			// Returns 0 until Initialize has set an owner ship.
			if (m_ownerShip == null)
			{
				return 0;
			}

			return m_ownerShip.GetObjectId();
		}
	}
}
