/*
 * Turns and moves a ship toward a requested world direction each tick. It shapes speed with an
 * exponential inertia model and turns with a rate-limited angular velocity. Subclasses call
 * UpdateShipKinematicState with a direction. That method computes the new speed with
 * GetShipMovingSpeed, adds a banking roll, updates the angular velocity that persists between
 * ticks, rotates the owner, and then moves it along its new forward at that speed. Forced
 * acceleration state and a forced target speed, set by subclasses, override the default rule for
 * whether to speed up. ResetWithMoveTarget clears the forced acceleration state but keeps the
 * forced speed.
 */
using System;
using Dest.Math;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.SimSolarSystemNs
{
	[Serializable]
	public abstract class SimMovementModuleCruiseBase : SimMovementModule
	{
		/// <summary>
		/// Angular velocity kept across ticks so that turning speeds up and slows down gradually;
		/// its magnitude is in radians per second.
		/// </summary>
		private Vector3D m_angularVelocity;
		/// <summary>
		/// 0 means no override, 1 forces acceleration and -1 forces deceleration; only
		/// CleanAccelerateState sets it back to 0.
		/// </summary>
		private int m_forceAccelerationState;
		private double? m_forceSpeedValue;

		public SimMovementModuleCruiseBase(SimSpaceObject owner, ISimMovemnetParamProvider paramProvider, ISimMovementModuleEventListener eventListener = null) : base(owner, paramProvider, eventListener)
		{
			this.m_angularVelocity = Vector3D.zero;
		}

		public bool CurrNeedAccelerate { get; protected set; }

		public override void ResetWithMoveTarget(SimMovementModule preCtxModule, Vector3D vectorParam, uint targetObjId, uint radiusParam, object extraData)
		{
			base.ResetWithMoveTarget(preCtxModule, vectorParam, targetObjId, radiusParam, extraData);
			this.CleanAccelerateState();
		}

		protected void SetAccelerationState(int state)
		{
			if (state == -1 || state == 1)
			{
				this.m_forceAccelerationState = state;
			}
		}

		protected void SetForceSpeedValue(double speedValue)
		{
			this.m_forceSpeedValue = speedValue;
		}

		protected void UnsetForceSpeedValue()
		{
			this.m_forceSpeedValue = null;
		}

		protected void CleanAccelerateState()
		{
			this.m_forceAccelerationState = 0;
		}

		protected void UpdateShipKinematicState(Vector3D globalDirVec, uint deltaMilliseconds)
		{
			// A zero direction leaves the ship's rotation, speed and position unchanged for this
			// tick.
			if (!(globalDirVec == Vector3D.zero))
			{
				// A zero velocity is first given the ship's forward direction at speed 0, so later
				// steps that read the velocity's direction have a direction to use.
				if (this.m_velocity == Vector4D.zero)
				{
					Vector3D vel = this.m_owner.Rotation * Vector3D.forward;
					this.SetVelocity(vel, 0.0);
				}
				Vector3D globalDir = this.m_owner.Rotation * Vector3D.forward;
				Vector3D globalDirUnitVec = globalDirVec.normalized;
				double targetSpeed = this.GetShipMovingSpeed(globalDirUnitVec, deltaMilliseconds);
				Quaternion targetQuaternion = (!this.m_paramProvider.IsShipMoveDisabled()) ? Quaternion.LookRotation(globalDirUnitVec) : Quaternion.LookRotation((Vector3D)this.m_velocity.normalized);
				Quaternion deltaQuaternion = Quaternion.Normalize(Quaternion.Inverse(this.m_owner.Rotation) * targetQuaternion);
				// A quaternion and its negation give the same rotation; keeping w non-negative
				// keeps the angle from ToAngleAxis at 180 degrees or less, so the ship turns the
				// short way.
				if (deltaQuaternion.w < 0.0)
				{
					deltaQuaternion.x = -deltaQuaternion.x;
					deltaQuaternion.y = -deltaQuaternion.y;
					deltaQuaternion.z = -deltaQuaternion.z;
					deltaQuaternion.w = -deltaQuaternion.w;
				}
				float movingTime = deltaMilliseconds * 0.001f;
				double riRotY = this.GetShipRotAngleValue(deltaQuaternion);
				// Adds a roll about the ship's forward axis so that the ship banks while it yaws.
				deltaQuaternion *= Quaternion.AngleAxis(riRotY, Vector3D.forward);
				double remainingAngle = Vector3D.AngleForRad(globalDir, globalDirUnitVec);
				this.CalcAngularVelocity(remainingAngle, deltaQuaternion, deltaMilliseconds);
				double angularVelocityValue = this.m_angularVelocity.magnitude;
				if (angularVelocityValue > 1E-05)
				{
					// The angular velocity is in radians per second while AngleAxis takes degrees,
					// so the angle is scaled by 180/π and by the tick length in seconds.
					Quaternion deltaRotation = Quaternion.AngleAxis(angularVelocityValue * 57.295780181884766 * (double)movingTime, this.m_angularVelocity / angularVelocityValue);
					this.m_owner.SetRotation(this.m_owner.Rotation * deltaRotation);
				}
				this.SetVelocity(this.m_owner.Rotation * Vector3D.forward, targetSpeed);
				// The move uses the speed just set along the new heading, so a turn and its move
				// happen in the same tick.
				this.m_owner.SetLocation(this.m_owner.Location + (Vector3D)this.m_velocity * (this.m_velocity.w * (double)movingTime));
			}
		}

		/// <summary>
		/// Returns the bank angle in degrees: the yaw share (axis.y) of the remaining turn, clamped
		/// to ±90 degrees and scaled by -0.7. A 30 degree turn about +y gives -21 degrees, and the
		/// largest bank is 63 degrees.
		/// </summary>
		private double GetShipRotAngleValue(Quaternion deltaRotation)
		{
			if (this.m_paramProvider.IsShipMoveDisabled())
			{
				return 0.0;
			}
			double angle;
			Vector3D axis;
			deltaRotation.ToAngleAxis(out angle, out axis);
			if (angle > 180.0)
			{
				angle = 360.0 - angle;
				axis = -axis;
			}
			if (angle < -90.0)
			{
				angle = -90.0;
			}
			else if (angle > 90.0)
			{
				angle = 90.0;
			}
			return axis.y * angle * -0.7;
		}

		private double GetShipMovingSpeed(Vector3D globalDirUnitVec, uint deltaMilliseconds)
		{
			if (this.m_paramProvider.IsShipMoveDisabled())
			{
				return 0.0;
			}
			// The speed model is v(t) = max × (1 − e^(−t/τ)) when speeding up and v(t) = max ×
			// e^(−t/τ) when slowing down, where τ is the inertia parameter. Each branch finds the
			// time on its curve that matches the current speed and then moves forward by one tick.
			double currVelocity = this.m_velocity.w;
			double maxCruiseSpeed = this.m_paramProvider.GetMaxCruiseSpeed();
			double inertiaParam = this.m_paramProvider.GetInertiaParam();
			double periodInSecond = deltaMilliseconds * 0.001;
			this.CurrNeedAccelerate = false;
			double resultVelocityW;
			// When there is no override, the ship speeds up only while the target lies within 90
			// degrees of its current heading.
			if (currVelocity <= maxCruiseSpeed)
			{
				if (this.m_forceAccelerationState != 0)
				{
					this.CurrNeedAccelerate = (this.m_forceAccelerationState == 1);
				}
				else if (this.m_forceSpeedValue != null)
				{
					this.CurrNeedAccelerate = (currVelocity < this.m_forceSpeedValue);
				}
				else
				{
					double angle = Vector3D.AngleForRad(globalDirUnitVec, (Vector3D)this.m_velocity);
					this.CurrNeedAccelerate = (angle < 1.5707963267948966);
				}
				if (this.CurrNeedAccelerate)
				{
					if (currVelocity < 0.01)
					{
						resultVelocityW = maxCruiseSpeed * (1.0 - Math.Pow(2.718281828459045, -periodInSecond / inertiaParam));
					}
					else if (Math.Abs(currVelocity - maxCruiseSpeed) < 0.01)
					{
						resultVelocityW = maxCruiseSpeed;
					}
					else
					{
						// Example with max 100, τ 2 and speed 50: the matching time is 2 ln 2 ≈
						// 1.386 s, and a 0.1 s tick gives 100 × (1 − e^(−0.743)) ≈ 52.4.
						double num = Math.Log(maxCruiseSpeed / (maxCruiseSpeed - currVelocity)) * inertiaParam;
						resultVelocityW = Math.Min(maxCruiseSpeed * (1.0 - Math.Pow(2.718281828459045, -(periodInSecond + num) / inertiaParam)), maxCruiseSpeed);
					}
				}
				else if (Math.Abs(currVelocity - maxCruiseSpeed) < 0.01)
				{
					resultVelocityW = maxCruiseSpeed * Math.Pow(2.718281828459045, -periodInSecond / inertiaParam);
				}
				else if (currVelocity < 0.01)
				{
					resultVelocityW = 0.0;
				}
				else
				{
					// On the decay curve, the same example of speed 50 with max 100 and τ 2 gives
					// a matching time of 1.386 s. After 0.1 s the speed is 100 × e^(−0.743) ≈
					// 47.6.
					double timeCostFromMaxCruiseSpeedToCurrVelocity = Math.Log(maxCruiseSpeed / currVelocity) * inertiaParam;
					resultVelocityW = Math.Max(maxCruiseSpeed * Math.Pow(2.718281828459045, -(timeCostFromMaxCruiseSpeedToCurrVelocity + periodInSecond) / inertiaParam), 0.0);
				}
				// A forced speed acts as a boundary that one tick cannot step across; the speed
				// lands exactly on it.
				if (this.m_forceSpeedValue != null)
				{
					double forceSpeedValue = this.m_forceSpeedValue.Value;
					if (currVelocity < forceSpeedValue && resultVelocityW > forceSpeedValue)
					{
						resultVelocityW = forceSpeedValue;
					}
					else if (currVelocity > forceSpeedValue && resultVelocityW < forceSpeedValue)
					{
						resultVelocityW = forceSpeedValue;
					}
				}
			}
			else
			{
				// Above the cruise cap, the speed drops linearly by defaultMax / τ per second
				// until it reaches the cap. From there the exponential curves take over on later
				// ticks.
				double defaultMaxCruiseSpeed = this.m_paramProvider.GetDefaultMaxCruiseSpeed();
				resultVelocityW = Math.Max(0.0, currVelocity - defaultMaxCruiseSpeed / inertiaParam * periodInSecond);
			}
			return resultVelocityW;
		}

		/// <summary>
		/// Predicts how far the ship travels and how long it takes while slowing from highSpeed to
		/// lowSpeed, using the same two phases as GetShipMovingSpeed. A constant-deceleration phase
		/// above the cap uses v² kinematics, and an exponential phase below the cap covers τ ×
		/// (speed drop) in distance and τ ln(high/low) in time.
		/// </summary>
		protected void CalcDistanceAndTimeDecreaseToLowerSpeed(out double distance, out double time, double highSpeed, double lowSpeed)
		{
			double maxCruiseSpeed = this.m_paramProvider.GetMaxCruiseSpeed();
			double inertiaParam = this.m_paramProvider.GetInertiaParam();
			double accSpeed = this.m_paramProvider.GetDefaultMaxCruiseSpeed();
			double dist1 = 0.0;
			double dist2 = 0.0;
			double time1 = 0.0;
			double time2 = 0.0;
			if (highSpeed > maxCruiseSpeed)
			{
				double acc = -accSpeed / inertiaParam;
				if (lowSpeed > maxCruiseSpeed)
				{
					dist1 = (lowSpeed * lowSpeed - highSpeed * highSpeed) / (2.0 * acc);
					time1 = (lowSpeed - highSpeed) / acc;
				}
				else
				{
					dist1 = (maxCruiseSpeed * maxCruiseSpeed - highSpeed * highSpeed) / (2.0 * acc);
					time1 = (maxCruiseSpeed - highSpeed) / acc;
					dist2 = inertiaParam * (maxCruiseSpeed - lowSpeed);
					// The floor of 0.01 keeps the logarithm finite when the target speed is 0. For
					// example, with τ 2 and a drop from 50 to 10, the distance is 80 and the time
					// is 2 ln 5 ≈ 3.22 s.
					if (lowSpeed < 0.01)
					{
						lowSpeed = 0.01;
					}
					time2 = inertiaParam * Math.Log(maxCruiseSpeed / lowSpeed);
				}
			}
			else
			{
				dist2 = inertiaParam * (highSpeed - lowSpeed);
				if (lowSpeed < 0.01)
				{
					lowSpeed = 0.01;
				}
				time2 = inertiaParam * Math.Log(highSpeed / lowSpeed);
			}
			distance = dist1 + dist2;
			time = time1 + time2;
		}

		private void CalcAngularVelocity(double remainingAngle, Quaternion deltaRotation, uint deltaMilliseconds)
		{
			float movingTime = deltaMilliseconds * 0.001f;
			double angle;
			Vector3D axis;
			deltaRotation.ToAngleAxis(out angle, out axis);
			// The factor converts degrees to radians.
			angle *= 0.017453299835324287;
			// The braking limit sqrt(2aθ) is the highest turn rate that a deceleration a can still
			// stop within the remaining angle θ. The cap angle / dt stops a single tick from
			// turning past the target.
			double maxAngleSpeed = this.GetMaxRotatingAngleSpeed(Math.Max(remainingAngle, angle * 0.5));
			maxAngleSpeed = Math.Min(maxAngleSpeed, angle / (double)movingTime);
			double acceleratingAngleSpeedValue = this.GetRotatingAcceleratingAngleSpeedValue();
			// The change in angular velocity per tick is limited by the angular acceleration
			// multiplied by the tick length; the magnitude is then clamped to the limit.
			this.m_angularVelocity = Vector3D.MoveTowards(this.m_angularVelocity, axis * maxAngleSpeed, acceleratingAngleSpeedValue * (double)movingTime);
			double tempAngularVelocityValue = this.m_angularVelocity.magnitude;
			if (tempAngularVelocityValue > maxAngleSpeed)
			{
				this.m_angularVelocity *= maxAngleSpeed / tempAngularVelocityValue;
			}
		}

		/// <summary>
		/// Splits a local direction into its pitch and yaw angles from forward and gives each its
		/// braking speed limit, never less than the minimum turn rate.
		/// </summary>
		private void CalcMaxRotatingAngleSpeedValueByRemainingAngle(Vector3D localDirUnitVec, out double maxAngleSpeedForXAxis, out double maxAngleSpeedForYAxis)
		{
			double angleForXAxis = Vector3D.AngleForRad(Vector3D.forward, new Vector3D(0.0, localDirUnitVec.y, localDirUnitVec.z));
			double angleForYAxis = Vector3D.AngleForRad(Vector3D.forward, new Vector3D(localDirUnitVec.x, 0.0, localDirUnitVec.z));
			maxAngleSpeedForXAxis = Math.Max(this.GetMinRotatingAngleSpeed(), this.GetMaxRotatingAngleSpeed(angleForXAxis));
			maxAngleSpeedForYAxis = Math.Max(this.GetMinRotatingAngleSpeed(), this.GetMaxRotatingAngleSpeed(angleForYAxis));
		}

		private double GetRotatingAcceleratingAngleSpeedValue()
		{
			// The angular acceleration in radians per second squared is 1/τ, so a ship with more
			// inertia also turns more slowly.
			return 1.0 / this.m_paramProvider.GetInertiaParam();
		}

		private double GetMinRotatingAngleSpeed()
		{
			// The result is 0.01 degrees per second for each unit of cruise speed, in radians; a
			// cap of 100 gives about 0.0175 rad/s.
			return this.m_paramProvider.GetMaxCruiseSpeed() * 0.01 * 3.141592653589793 / 180.0;
		}

		private double GetMaxRotatingAngleSpeed(double remainingAngle)
		{
			// Angles of 90 degrees or more share one ceiling; with τ 2 that ceiling is sqrt(2 ×
			// 0.5 × π/2) ≈ 1.25 rad/s.
			if (remainingAngle >= 1.5707963267948966)
			{
				return Math.Sqrt(2.0 * this.GetRotatingAcceleratingAngleSpeedValue() * 1.5707963267948966);
			}
			return Math.Sqrt(2.0 * this.GetRotatingAcceleratingAngleSpeedValue() * remainingAngle);
		}
	}
}
