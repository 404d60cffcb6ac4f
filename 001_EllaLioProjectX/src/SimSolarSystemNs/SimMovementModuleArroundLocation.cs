/*
 * Steers the owning ship around a circle of fixed radius centred on a world point, in a plane
 * whose normal is stored both as a vector and as a packed integer. ResetWithMoveTarget picks or
 * decodes that normal and the turning direction. Each Tick then projects the ship into the
 * circle's plane, picks a point on the circle to head for, and hands the world-space direction to
 * UpdateShipKinematicState in the base class. The base class turns and accelerates the ship.
 */
using System;
using EllaLio.ProjectX.Common;
using Dest.Math;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
	[Serializable]
	public class SimMovementModuleArroundLocation : SimMovementModuleCruiseBase
	{
		private Vector3D m_targetPos;
		private double m_radius;
		public bool m_clockwise;
		private Vector3D m_planeNormal;
		/// <summary>
		/// Packed form of m_planeNormal: the yaw in whole degrees sits in the high 16 bits and the
		/// tilt in the low 16 bits, so the plane can travel as a single uint.
		/// </summary>
		private uint m_planetNormalParams;
		private double m_arroundTargetDistanceParam;
		private bool m_needMoveToTargetDirectly;

		public SimMovementModuleArroundLocation(SimSpaceObject owner, ISimMovemnetParamProvider paramProvider,
				ISimMovementModuleEventListener eventListener = null) :
			base(owner, paramProvider, eventListener)
		{
			this.m_arroundTargetDistanceParam = Math.Sqrt(2.0);
		}

		public override MovementModuleType GetMovementModuleType()
		{
			return MovementModuleType.ArroundLocation;
		}
	
		/// <summary>
		/// Builds a unit vector tilted from world up by a random whole-degree amount below angle,
		/// about a horizontal axis at a random whole-degree yaw. Both integers are packed into
		/// serializeParams so the same vector can be rebuilt later.
		/// </summary>
		private Vector3D GetRandomVecAroundAxisY(double angle, ref uint serializeParams)
		{
			uint x1 = (uint)(this.m_owner.SpaceHelper.NextDouble() * 360.0);
			Vector3D targetAxis = Quaternion.AngleAxis(x1, Vector3D.up) * Vector3D.right;
			uint x2 = (uint)(this.m_owner.SpaceHelper.NextDouble() * angle);
			Vector3D rt = Quaternion.AngleAxis(x2, targetAxis) * Vector3D.up;
			// For example, yaw 200 and tilt 7 pack to 200 * 65536 + 7 = 13107207.
			serializeParams = (x1 << 16) + x2;
			return rt;
		}

		/// <summary>
		/// Reverses the packing done in GetRandomVecAroundAxisY, so a stored or received value
		/// gives the same normal the sender computed.
		/// </summary>
		private Vector3D TransformFromSerializeDataToNormalVec()
		{
			uint x1 = this.m_planetNormalParams >> 16;
			Vector3D targetAxis = Quaternion.AngleAxis(x1, Vector3D.up) * Vector3D.right;
			uint x2 = this.m_planetNormalParams & 65535U;
			Vector3D rt = Quaternion.AngleAxis(x2, targetAxis) * Vector3D.up;
			return rt;
		}

		public SimMovementModuleArroundTargetSyncData CollectArroundTargetSyncData()
		{
			return new SimMovementModuleArroundTargetSyncData { m_clockwise = this.m_clockwise };
		}

		public override bool CheckMoveCmd(SimSpaceShip.MoveCmd cmd)
		{
			return this.m_owner is SimSpaceShip;
		}

		public override void ResetWithMoveTarget(SimMovementModule preCtxModule, Vector3D vectorParam, uint targetObjId, uint radiusParam, object syncData)
		{
			base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, syncData);
			// targetObjId does not name an object here; it carries the packed plane normal, and
			// zero asks for a fresh random one.
			if (targetObjId == 0u)
			{
				do
				{
					// Zero is reserved to mean "no normal given", so a draw that packs to zero
					// (yaw 0 and tilt 0) is repeated.
					this.m_planeNormal = this.GetRandomVecAroundAxisY(10.0, ref this.m_planetNormalParams);
				}
				while (this.m_planetNormalParams == 0u);
			}
			else
			{
				this.m_planetNormalParams = targetObjId;
				this.m_planeNormal = this.TransformFromSerializeDataToNormalVec();
			}
			this.m_targetPos = vectorParam;
			this.m_radius = radiusParam;
			SimMovementModuleArroundTargetSyncData arroundTargetSyncData = (SimMovementModuleArroundTargetSyncData)syncData;
			// Synced data from another instance decides the turn direction. Without it, the
			// direction comes from which side of the ship's heading the centre lies on, using the
			// sign of the y component of the cross product.
			if ((!UnityEngine.Object.ReferenceEquals(arroundTargetSyncData, null)))
			{
				this.m_clockwise = arroundTargetSyncData.m_clockwise;
			}
			else
			{
				this.m_clockwise = (Vector3D.Cross(this.m_targetPos - this.m_owner.Location, this.m_owner.Rotation * Vector3D.forward).y <= 0.0);
			}
		}

		public override void Tick(uint deltaMillisecond)
		{
			// Builds an orthonormal frame with y along the plane normal and its origin at the
			// centre. The fixed x seed cannot be parallel to the normal for the random normals,
			// which tilt less than 10 degrees from up.
			Vector3D xAxisLocal = new Vector3D(1.0, 0.0, 0.0);
			Vector3D yAxisLocal = this.m_planeNormal;
			Vector3D zAxisLocal = Vector3D.Cross(xAxisLocal, yAxisLocal);
			Vector3D zAxisLocalNormal = zAxisLocal.normalized;
			xAxisLocal = Vector3D.Cross(yAxisLocal, zAxisLocalNormal);
			Matrix4X4 localMatrix = Matrix4X4.identity;
			localMatrix.SetColumn(0, (Vector4D)xAxisLocal);
			localMatrix.SetColumn(1, (Vector4D)yAxisLocal);
			localMatrix.SetColumn(2, (Vector4D)zAxisLocalNormal);
			localMatrix.SetColumn(3, new Vector4D(this.m_targetPos.x, this.m_targetPos.y, this.m_targetPos.z, 1.0));
			Matrix4X4 worldToLocalMatrix = localMatrix.inverse;
			Vector3D shipPos = worldToLocalMatrix.MultiplyPoint(this.m_owner.Location);
			Vector3D shipDir = worldToLocalMatrix.MultiplyVector((Vector3D)this.m_velocity);
			Vector2D center = Vector2D.zero;
			Vector2D from = new Vector2D(shipPos.x, shipPos.z);
			Vector2D dir = new Vector2D(shipDir.x, shipDir.z).normalized;
			// Looks ahead along the current heading by half the current speed (velocity w), so the
			// ship aims for the tangent from where it is about to be.
			Vector2D ctxPos = from + dir * (this.m_velocity.w * 0.5);
			this.m_needMoveToTargetDirectly = false;
			Vector2D targetPoint;
			// If no tangent point is found from the look-ahead point, the ship aims where its
			// current heading ray meets the circle. If that also fails, the tick logs an error and
			// the ship does not move.
			if ((!Circle.FindCircleNearestTangentPoint(center, this.m_radius, ctxPos, this.m_clockwise, out targetPoint)))
			{
				Ray2 ray = new Ray2(from, dir);
				Circle2 circle = new Circle2(ref center, this.m_radius);
				Ray2Circle2Intr inter;
				if ((!Intersection.FindRay2Circle2(ref ray, ref circle, out inter)))
				{
					CommonLogHelper.LogImp.ErrorLog(true, "SimMovementModuleArroundLocation.TickForArroundBehaviour failed!", new object[0]);
					return;
				}
				targetPoint = inter.Point0;
				this.m_needMoveToTargetDirectly = false;
			}
		
			if ((!this.m_needMoveToTargetDirectly))
			{
				Vector3D targetLocalDir = localMatrix.MultiplyPoint(new Vector3D(targetPoint.x, 0.0, targetPoint.y)) - this.m_owner.Location;
				double absY = Math.Abs(targetLocalDir.y);
				double flatDis = Math.Sqrt(targetLocalDir.x * targetLocalDir.x + targetLocalDir.z * targetLocalDir.z);
				// Limits the climb or dive toward the target point to 45 degrees, because |y| may
				// not exceed the horizontal distance.
				if (absY > flatDis)
				{
					targetLocalDir.y = flatDis * Math.Sign(targetLocalDir.y);
				}
				this.UpdateShipKinematicState(targetLocalDir, deltaMillisecond);
				// Completion fires once the ship is within a tenth of the radius of the target
				// point in the plane, for example within 10 units when the radius is 100.
				if (Vector2D.DistancePow(from, targetPoint) < 0.01 * this.m_radius * this.m_radius)
				{
					this.FireMovementCompleteEvent();
				}
			}
			else
			{
				Vector3D targetLocalDir = this.m_targetPos - this.m_owner.Location;
				this.UpdateShipKinematicState(targetLocalDir, deltaMillisecond);
			}
		}

		/// <summary>
		/// Returns the packed normal rather than a vector; passing it back as targetObjId to
		/// ResetWithMoveTarget rebuilds the same plane.
		/// </summary>
		public uint GetArroundNormalVector()
		{
			return this.m_planetNormalParams;
		}
	}
}
