/*
 * Keeps the solar-system scene's missile and drone effect controllers registered by process id and
 * drives its two-layer camera, laser-hit effects and display budget. Missiles and drones are added
 * to dictionaries and remove themselves through their destroy events, so lookups return null once
 * an effect is gone. Each frame the ship-layer camera is ticked first, and its position, offset,
 * rotation and field of view are then copied into the celestial layer through solar-system
 * coordinates. Watch modes change input locks, tactical-view lines and a saved rotation and offset
 * that Normal mode restores. Every three seconds other ships and space objects are ranked by
 * distance and viewport priority, and only the top entries within an FPS-dependent limit stay
 * visible.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Dest.Math;
using Quaternion = UnityEngine.Quaternion;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.TaskNs;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.ClientSolarSystemNs;
using SpaceObjType = EllaLio.ConfigData.SpaceObjectType;

namespace EllaLio.ProjectX.Runtime.SolarSystem
{
	public partial class SolarSystemTask : MapSceneTaskBase, IClientSpaceShipEventListener, IClientSpaceObjectEventListener
	{
		#region 导弹特效

		/// <summary>
		/// Stores a missile in a per-process array so several missiles fired by one process share
		/// one dictionary entry. The array is sized from bulletCount only by the first missile of a
		/// process; later calls reuse it, so bulletIndex must fall inside that first size.
		/// </summary>
		protected void AddBulletMissileToSolarSystem(uint bulletProcessId, int bulletCount, int bulletIndex, BulletMissileController missileCtrl)
		{
			BulletMissileController[] bulletMissileCtrlArray;
			if (!m_missileCtrlDict.TryGetValue(bulletProcessId, out bulletMissileCtrlArray))
			{
				bulletMissileCtrlArray = new BulletMissileController[bulletCount];
				m_missileCtrlDict.Add(bulletProcessId, bulletMissileCtrlArray);
			}

			bulletMissileCtrlArray[bulletIndex] = missileCtrl;


			// The handler delegate is created once and cached, so AddAction here and RemoveAction
			// in OnMissileDestory receive the same instance.
			if (m_onMissileDestoryAction == null)
			{
				m_onMissileDestoryAction = OnMissileDestory;
			}

			missileCtrl.m_eventOnBulletDestory.AddAction(m_onMissileDestoryAction);
		}

		/// <summary>
		/// Clears one slot and drops the whole process entry once no slot holds a controller. An
		/// unknown process id is ignored.
		/// </summary>
		protected void RemoveBulletMissileFromSolarSystem(uint bulletProcessId, int bulletIndex)
		{
			BulletMissileController[] bulletMissileCtrlArray;
			if (!m_missileCtrlDict.TryGetValue(bulletProcessId, out bulletMissileCtrlArray))
			{
				return;
			}

			bulletMissileCtrlArray[bulletIndex] = null;
			// The flag becomes true as soon as any non-null controller remains. The dictionary
			// entry is removed only when the loop finds none.
			bool isBulletMissileCtrlListEmpty = false;
			foreach (BulletMissileController missileCtrl in bulletMissileCtrlArray)
			{
				if (missileCtrl != null)
				{
					isBulletMissileCtrlListEmpty = true;
					break;
				}
			}

			if (!isBulletMissileCtrlListEmpty)
			{
				m_missileCtrlDict.Remove(bulletProcessId);
			}
		}

		/// <summary>
		/// Returns null for an unknown process id or an index outside the stored array, so callers
		/// need not check bounds.
		/// </summary>
		protected BulletMissileController GetBulletMissileCtrlByProcessIdAndIndex(uint bulletProcessId, int index)
		{
			BulletMissileController[] bulletMissileCtrlArray;
			if (!m_missileCtrlDict.TryGetValue(bulletProcessId, out bulletMissileCtrlArray))
			{
				return null;
			}

			if (index >= 0 && index < bulletMissileCtrlArray.Length)
			{
				return bulletMissileCtrlArray[index];
			}

			return null;
		}

		/// <summary>
		/// Destroy callback for missiles. It unsubscribes first and then frees the slot using the
		/// controller's own process id and index, so it needs no extra bookkeeping.
		/// </summary>
		protected void OnMissileDestory(object obj)
		{
			BulletMissileController bulletMissileCtrl = obj as BulletMissileController;
			if (bulletMissileCtrl != null)
			{
				bulletMissileCtrl.m_eventOnBulletDestory.RemoveAction(m_onMissileDestoryAction);
				RemoveBulletMissileFromSolarSystem(bulletMissileCtrl.BulletProcessID, bulletMissileCtrl.BulletIndex);
			}
		}

		/// <summary>
		/// Drones keep one controller per process id. A second add with the same id replaces the
		/// stored controller.
		/// </summary>
		protected void AddBulletDroneToSolarSystem(uint processId, BulletDroneController droneCtrl)
		{
			m_droneCtrlDict[processId] = droneCtrl;
			droneCtrl.m_eventOnBulletDestory.AddAction(OnBulletDroneDestroy);
		}


		protected void RemoveBulletDroneFromSolarSystem(uint processId)
		{
			if (m_droneCtrlDict.ContainsKey(processId))
			{
				m_droneCtrlDict.Remove(processId);
			}
		}

		/// <summary>
		/// Mirrors OnMissileDestory: it unsubscribes and removes the drone by the process id it
		/// reports.
		/// </summary>
		protected void OnBulletDroneDestroy(object obj)
		{
			BulletDroneController bulletDroneCtrl = obj as BulletDroneController;
			if (bulletDroneCtrl != null)
			{
				bulletDroneCtrl.m_eventOnBulletDestory.RemoveAction(OnBulletDroneDestroy);
				RemoveBulletDroneFromSolarSystem(bulletDroneCtrl.BulletProcessID);
			}
		}

		public BulletDroneController GetBulletDroneCtrlByProcessId(uint processId)
		{
			if (m_droneCtrlDict.ContainsKey(processId))
			{
				return m_droneCtrlDict[processId];
			}

			return null;
		}

		#endregion

		#region 相机操作相关

		/// <summary>
		/// The ship-layer controllers are ticked before their values are read, so the celestial
		/// camera copies this frame's position, offset, rotation and FOV rather than last frame's.
		/// The watch point goes ship layer, then double-precision solar-system space, then
		/// celestial layer, because the two layers use different scales.
		/// </summary>
		protected void SyncCameraIn2Layer()
		{
			if (m_shipLayerCtrl == null || m_celestialLayerCtrl == null)
			{
				return;
			}

			m_shipLayerCtrl.m_cameraInputCtrl.Tick();
			m_shipLayerCtrl.m_shipCameraOperationCtrl.Tick();
			Vector3 cameraWatchUnityPos = m_shipLayerCtrl.m_shipCameraOperationCtrl.GetCameraWatchLocation();
			Vector3 cameraOpFollowDirForward = m_shipLayerCtrl.m_shipCameraOperationCtrl.GetCameraFollowTargetForward();
			m_shipLayerCtrl.UpdateTacticalViewLocation(cameraWatchUnityPos);
			m_shipLayerCtrl.m_shipCameraTransformCtrl.Tick(cameraOpFollowDirForward);

			Vector3D cameraWatchSolarSystemPos = TransformShipLayerLocation2SolarSystemLocation(cameraWatchUnityPos);
			Vector3 cameraWatchCelestialLayerPos = Transform2CelestialLayerLocation(cameraWatchSolarSystemPos);

			m_celestialLayerCtrl.m_celestialCameraSyncCtrl.SyncCameraRootPosition(new Vector3(
				cameraWatchCelestialLayerPos.x,
				cameraWatchCelestialLayerPos.y,
				cameraWatchCelestialLayerPos.z));
			
			// The local Z offset is rescaled by the ratio of meters per unit. For example, with 1
			// m per ship unit and 1000 m per celestial unit, an offset of -10 becomes -0.01.
			float cameraOffset = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCameraDummyLocalOffsetZ();
			float celestialCameraOffset = cameraOffset * MeterPerUnityUnitInShipLayer / MeterPerUnityUnitInCelestialLayer;
			m_celestialLayerCtrl.m_celestialCameraSyncCtrl.SyncCameraOffset(celestialCameraOffset);

			Quaternion cameraRotation = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCameraRotation();
			m_celestialLayerCtrl.m_celestialCameraSyncCtrl.SyncCameraRootRotation(cameraRotation);

			float cameraFov = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCameraFov();
			m_celestialLayerCtrl.m_celestialCameraSyncCtrl.SyncCameraFov(cameraFov);
		}

		/// <summary>
		/// Shadow distance is the camera-to-ship distance plus the ship radius, so the whole own
		/// ship stays inside the shadow range. For example, a camera 50 units away from a ship of
		/// radius 20 gives 70.
		/// </summary>
		protected void SyncShadowDistance()
		{
			if (m_shipLayerCtrl == null || m_selfShipCtrl == null)
			{
				return;
			}

			float distance = Vector3.Distance(m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCamera().transform.position, m_selfShipCtrl.transform.position);
			float halfShipLength = m_selfShipCtrl.GetShipRadius();
			GraphicSettingHelper.SetShadowDistance(distance + halfShipLength);
		}

		#endregion

		#region 视角相关

		/// <summary>
		/// Resets to free zoom and rotation, hides both tactical lines and returns the watch cycle
		/// to Normal before handing the own ship to the operation controller.
		/// </summary>
		protected void SetCameraWatchSelf(bool isImmediate, bool useDefaultRotation, EnterSolarSystemType enterType, bool keepZOffset, Action onEnd)
		{
			ShowTacticalViewLine(false, false);
			m_shipLayerCtrl.m_cameraInputCtrl.LockScale = false;
			m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
			m_currWatchState = SolarSystemShipCameraWatchState.Normal;
			m_isCameraWatchSelf = true;
			m_cameraWatchSpaceObject = null;
			
			m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraWatchSelf(m_selfShipCtrl, isImmediate, useDefaultRotation, enterType, false, onEnd);
		}

		/// <summary>
		/// Only targets that resolve to a SpaceShipController are watched. For any other id, the
		/// locks and watch state are still reset but the watched object is left as it was.
		/// </summary>
		protected void SetCameraWatchTarget(SpaceObjType objType, uint objId, bool isImmediate, bool useDefaultRotation, bool keepZOffset, Action onEnd)
		{
			ShowTacticalViewLine(false, false);
			m_shipLayerCtrl.m_cameraInputCtrl.LockScale = false;
			m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
			m_currWatchState = SolarSystemShipCameraWatchState.Normal;

			SpaceShipController spaceShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(objId) as SpaceShipController;
			if (spaceShipCtrl != null)
			{
				m_isCameraWatchSelf = false;
				m_cameraWatchSpaceObject = spaceShipCtrl.ClientSpaceObject;
				m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraWatchTarget(
					spaceShipCtrl, isImmediate, useDefaultRotation, false, onEnd);
			}
		}

		/// <summary>
		/// Unlike the other watch modes, this one locks both rotation and zoom while the camera
		/// frames the target from the lower left.
		/// </summary>
		public void SetCameraLowerLeftWatchToTarget(uint objId)
		{
			ShowTacticalViewLine(false, false);
			m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = true;
			m_shipLayerCtrl.m_cameraInputCtrl.LockScale = true;
			m_currWatchState = SolarSystemShipCameraWatchState.Normal;
			SpaceShipController spaceShipCtrl = m_shipLayerCtrl.GetSpaceObjectById(objId) as SpaceShipController;
			if (spaceShipCtrl != null)
			{
				m_isCameraWatchSelf = false;
				m_cameraWatchSpaceObject = spaceShipCtrl.ClientSpaceObject;
				m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraLowerLeftWatchToTarget(spaceShipCtrl);
			}
		}

		protected void SetCameraTraceDirAndMove(Vector3 destPosition, Vector3 lookDir, float lengthTime, bool isImmediate, bool useDefaultRotation, bool keepZOffset, Action onEnd)
		{
			ShowTacticalViewLine(false, false);
			m_shipLayerCtrl.m_cameraInputCtrl.LockScale = false;
			m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
			m_currWatchState = SolarSystemShipCameraWatchState.Normal;
			m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraTraceDirAndMove(
				destPosition, lookDir, lengthTime, isImmediate, useDefaultRotation, false, onEnd);	
		}

		protected void SetTwoPointAccMove(Vector3 beginPosition, Vector3 destPosition, float timeLength, Action onEnd)
		{
			ShowTacticalViewLine(false, false);
			m_shipLayerCtrl.m_cameraInputCtrl.LockScale = false;
			m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
			m_currWatchState = SolarSystemShipCameraWatchState.Normal;
			m_shipLayerCtrl.m_shipCameraOperationCtrl.SetTwoPointAccMove(beginPosition, destPosition, timeLength, onEnd);
		}

		/// <summary>
		/// While another object is being watched, the call only switches the camera back to the own
		/// ship and resets the UI watch button; tracing happens only while the camera already
		/// watches the own ship.
		/// </summary>
		protected void SetCameraTraceTarget(SpaceObjType objType, uint objId, bool forceTrace)
		{
			if (!m_isCameraWatchSelf)
			{
				SetCameraWatchSelf(false, false, EnterSolarSystemType.FromSpace, false, null);
				m_solarSystemUITask.SetWatchButtonState(false);
			}
			else
			{
				SetCameraTraceTargetImp(objType, objId, forceTrace);
			}
		}

		/// <summary>
		/// Unless forced, tracing happens only while IsCameraManualOperationCountDown returns true.
		/// Targets that resolve to a client space object are tracked as objects; otherwise the
		/// camera traces a fixed location looked up by type and id.
		/// </summary>
		protected void SetCameraTraceTargetImp(SpaceObjType objType, uint objId, bool forceTrace)
		{
			if (!forceTrace && !m_shipLayerCtrl.m_cameraInputCtrl.IsCameraManualOperationCountDown())
			{
				return;
			}

			ClientSpaceObject clientSpaceObj = GetClientSpaceObjectByUITargetId(objType, objId);
			if (clientSpaceObj != null)
			{
				m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraTrackObj(clientSpaceObj, forceTrace);
			}
			else
			{
				Vector3D targetLocation = GetTargetLocationByTargetTypeAndId(objType, objId);
				m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraTracePosition(targetLocation);
			}
		}

		/// <summary>
		/// Cycling is allowed only from the normal self, normal other or tactical-view camera
		/// states, so transitions and scripted moves are not interrupted.
		/// </summary>
		protected void SetCameraToNextWatchState()
		{
			if (m_shipLayerCtrl.m_shipCameraOperationCtrl.CurrCameraState != SolarSystemCameraOperationController.SolarSystemCameraState.NormalWatchSelf
				&& m_shipLayerCtrl.m_shipCameraOperationCtrl.CurrCameraState != SolarSystemCameraOperationController.SolarSystemCameraState.NormalWatchOther
				&& m_shipLayerCtrl.m_shipCameraOperationCtrl.CurrCameraState != SolarSystemCameraOperationController.SolarSystemCameraState.TacticalView)
			{
				return;
			}

			m_shipLayerCtrl.m_shipCameraOperationCtrl.ClearCameraTrackObj();
			// Advances to the next enum value and wraps to Normal on reaching Max, so the cycle
			// repeats indefinitely.
			m_currWatchState = m_currWatchState + 1;
			if (m_currWatchState == SolarSystemShipCameraWatchState.Max)
			{
				m_currWatchState = SolarSystemShipCameraWatchState.Normal;
			}
			
			switch (m_currWatchState)
			{
				case SolarSystemShipCameraWatchState.Normal:
					UpdateCameraToWatchStateNormal();
					break;
				case SolarSystemShipCameraWatchState.MiddleDistance:
					UpdateCameraToWatchStateMiddleDistance();
					break;
				case SolarSystemShipCameraWatchState.LongDistance:
					UpdateCameraToWatchStateLongDistance();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Restores the rotation and Z offset saved by UpdateCameraToWatchStateMiddleDistance. The
		/// else branch reads m_cameraWatchSpaceObject, which SetCameraWatchTarget sets whenever
		/// m_isCameraWatchSelf is false.
		/// </summary>
		protected void UpdateCameraToWatchStateNormal()
		{
			if (m_isCameraWatchSelf)
			{
				SetCameraWatchSelf(true, false, EnterSolarSystemType.FromSpace, false, null);
				m_shipLayerCtrl.m_shipCameraTransformCtrl.SetCameraRotation(m_lastCameraRotateAngleForAxisX, m_lastCameraRotateAngleForAxisY);
				m_shipLayerCtrl.m_shipCameraTransformCtrl.SetCameraOffset(m_lastCameraZOffset, 0);
			}
			else
			{
				SetCameraWatchTarget(m_cameraWatchSpaceObject.GetInstanceType(), m_cameraWatchSpaceObject.ObjId, true, false, false, null);
				m_shipLayerCtrl.m_shipCameraTransformCtrl.SetCameraRotation(m_lastCameraRotateAngleForAxisX, m_lastCameraRotateAngleForAxisY);
				m_shipLayerCtrl.m_shipCameraTransformCtrl.SetCameraOffset(m_lastCameraZOffset, 0);
			}
		}

		/// <summary>
		/// Saves the current offset and Euler X/Y angles before leaving the normal view, so Normal
		/// can restore them later.
		/// </summary>
		protected void UpdateCameraToWatchStateMiddleDistance()
		{
			m_lastCameraZOffset = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCameraLocalOffsetZ();
			Quaternion cameraWatchRotation = m_shipLayerCtrl.m_shipCameraTransformCtrl.GetCameraRotation();
			Vector3 eulerAngle = cameraWatchRotation.eulerAngles;
			m_lastCameraRotateAngleForAxisX = eulerAngle.x;
			m_lastCameraRotateAngleForAxisY = eulerAngle.y;

			// The middle-distance line is shown with a delay, zoom is locked and rotation stays
			// free while the camera moves into tactical view.
			ShowTacticalViewLine(true, false, 0.25f);
			m_shipLayerCtrl.m_cameraInputCtrl.LockScale = true;
			m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
			m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraToTacticalView(400, 0.5f);
		}

		/// <summary>
		/// Does not overwrite the saved rotation and offset, so returning to Normal restores
		/// whatever UpdateCameraToWatchStateMiddleDistance last stored.
		/// </summary>
		protected void UpdateCameraToWatchStateLongDistance()
		{
			ShowTacticalViewLine(false, true);
			m_shipLayerCtrl.m_cameraInputCtrl.LockScale = true;
			m_shipLayerCtrl.m_cameraInputCtrl.LockRotation = false;
			m_shipLayerCtrl.m_shipCameraOperationCtrl.SetCameraToTacticalView(2000, 0.5f);
		}

		/// <summary>
		/// Sets both lines on every call, so any line passed as false is hidden.
		/// </summary>
		protected void ShowTacticalViewLine(bool showMiddle, bool showLong, float middleDelayTime = 0, float longDelayTime = 0)
		{
			m_shipLayerCtrl.ShowMiddleDistanceTacticalViewLine(showMiddle, middleDelayTime);
			m_shipLayerCtrl.ShowLongDistanceTacticalViewLine(showLong, longDelayTime);
		}

		#endregion

		#region 星球攻击特效

		/// <summary>
		/// The int is cast to CelestialEffectType. Only OnHitByLaser triggers anything; every other
		/// value is ignored.
		/// </summary>
		public void StartPlanetEffect(PlanetController planetCtrl, SpaceShipController shipCtrl, int effctType)
		{
			CelestialEffectType type = (CelestialEffectType)effctType;
			switch (type)
			{
				case CelestialEffectType.OnHitByLaser:
					StartLaserAttackCelestialEffect(planetCtrl, shipCtrl);
					break;
				default:
					break;
			}
		}

		protected void StartPlanetLikeBuildingEffect(PlanetLikeBuildingController buildCtrl, SpaceShipController shipCtrl, int effctType)
		{
			CelestialEffectType type = (CelestialEffectType)effctType;
			switch (type)
			{
				case CelestialEffectType.OnHitByLaser:
					StartLaserAttackCelestialEffect(buildCtrl, shipCtrl);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// If either the planet's on-hit description or the ship's weapon description is missing,
		/// neither the beam line nor the planet effect plays.
		/// </summary>
		protected void StartLaserAttackCelestialEffect(PlanetController planetCtrl, SpaceShipController shipCtrl)
		{
			PrefabCelestialOnHitEffectDesc celestialOnHitDesc = planetCtrl.GetPrefabCelestialOnHitEffectDesc();
			if (celestialOnHitDesc == null)
			{
				return;
			}

			PrefabShipCelestialWeaponDesc shipCelestialWeaponDesc = shipCtrl.GetPrefabShipCelestialWeaponDesc();
			if (shipCelestialWeaponDesc == null)
			{
				return;
			}

			StartLaserAttackCelestialEffctImp(celestialOnHitDesc, shipCelestialWeaponDesc);
			planetCtrl.PlayPlanetEffect(CelestialEffectType.OnHitByLaser);
		}

		/// <summary>
		/// Same flow as the planet overload, but it ends by playing the building's own effect.
		/// </summary>
		protected void StartLaserAttackCelestialEffect(PlanetLikeBuildingController buildCtrl, SpaceShipController shipCtrl)
		{
			PrefabCelestialOnHitEffectDesc celestialOnHitDesc = buildCtrl.GetPrefabCelestialOnHitEffectDesc();
			if (celestialOnHitDesc == null)
			{
				return;
			}

			PrefabShipCelestialWeaponDesc shipCelestialWeaponDesc = shipCtrl.GetPrefabShipCelestialWeaponDesc();
			if (shipCelestialWeaponDesc == null)
			{
				return;
			}

			StartLaserAttackCelestialEffctImp(celestialOnHitDesc, shipCelestialWeaponDesc);
			buildCtrl.PlayPlanetLikeBuildingEffect(CelestialEffectType.OnHitByLaser);
		}

		/// <summary>
		/// Needs the line renderer and both anchor transforms; if any is null, nothing is drawn.
		/// </summary>
		protected void StartLaserAttackCelestialEffctImp(PrefabCelestialOnHitEffectDesc celestialOnHitDesc, PrefabShipCelestialWeaponDesc shipCelestialWeaponDesc)
		{
			if (celestialOnHitDesc.m_onHitEffectLine == null || celestialOnHitDesc.m_onHitEffctStartPoint == null
				|| shipCelestialWeaponDesc.m_weaponEffctStartPoint == null)
			{
				return;
			}

			// The hit point lives in the celestial layer and the weapon point in the ship layer.
			// Both are moved into solar-system coordinates so direction and distance are measured
			// in one space.
			Vector3D star = TransformCelestialLayerLocation2SolarSystemLocation(celestialOnHitDesc.m_onHitEffctStartPoint.position);
			Vector3D end = TransformShipLayerLocation2SolarSystemLocation(shipCelestialWeaponDesc.m_weaponEffctStartPoint.position);
			Vector3D fromDir = end - star;
			Vector3D fromDirNormal = fromDir.normalized;
			double distance = Vector3D.Distance(star, end);
			// The solar-system distance is divided by SpaceGideSize to give the line length used
			// in the celestial layer.
			double range = distance / SpaceGideSize;

			// The beam runs from the hit point toward the ship for that length. Only its direction
			// and length come from the ship; the start stays at the celestial-layer hit point.
			Vector3 delPointPos = celestialOnHitDesc.m_onHitEffctStartPoint.position + new Vector3((float)fromDirNormal.x, (float)fromDirNormal.y, (float)fromDirNormal.z) * (float)range;
			// Converts the configured width from meters to celestial-layer units. For example, a
			// width of 5000 with 1000 m per unit gives 5 units.
			float lineWidth = celestialOnHitDesc.m_onHitEffectWidth / MeterPerUnityUnitInCelestialLayer;
			SpaceObjectUtil.FillLineRender(celestialOnHitDesc.m_onHitEffectLine, celestialOnHitDesc.m_onHitEffctStartPoint.position, delPointPos, celestialOnHitDesc.m_lineSegmentCount, lineWidth, lineWidth);
		}

		#endregion

		#region 飞船自动显示优先级控制

		/// <summary>
		/// The caller owns the running count through ref. A forced hide does not use up a slot.
		/// </summary>
		protected void SetSpaceObjectDisplayState(SpaceObjectControllerBase spaceObject, int limitCount, ref int currCount, bool forceNotDisplayShip = false)
		{
			if (forceNotDisplayShip)
			{
				spaceObject.SetDisplayActive(false);
				return;
			}

			// At most limitCount objects are shown by this method; with a limit of 0 or less
			// nothing is shown.
			if (currCount < limitCount)
			{
				spaceObject.SetDisplayActive(true);
				currCount++;
			}
			else
			{
				spaceObject.SetDisplayActive(false);
			}
		}

		/// <summary>
		/// Recalculates at most once every three seconds. Limits are regenerated before the update
		/// because UpdateSpaceDisplayState reads them.
		/// </summary>
		protected void Tick4SpaceObjectDisplayPriority()
		{
			if (m_displayStateCalcOutTime > Timer.m_currTime)
			{
				return;
			}

			m_displayStateCalcOutTime = Timer.m_currTime.AddSeconds(3);

			GenerateSpaceObjectDisplayLimit();
			UpdateSpaceDisplayState();
		}

		/// <summary>
		/// Each limit array is indexed by the performance level's integer value, so every array
		/// needs an entry for each level.
		/// </summary>
		protected void GenerateSpaceObjectDisplayLimit()
		{
			DisplayPerformance performaceLevel = GetDisplayPerformanceLevel();
			m_spaceShipDisplayLimit = m_spaceShipDisplayLimitDefine[(int)performaceLevel];
			m_spaceObjectDisplayLimit = m_spaceObjectDisplayLimitDefine[(int)performaceLevel];
			m_bulletDisplayLimit = m_bulletDisplayLimitDefine[(int)performaceLevel];
			m_spaceEffectDisplayLimit = m_spaceEffectDisplayLimitDefine[(int)performaceLevel];
		}

		/// <summary>
		/// Thresholds are checked from lowest upward. For example, with thresholds 20 and 40, an
		/// average of 30 FPS falls to Medium and 45 FPS to High.
		/// </summary>
		protected DisplayPerformance GetDisplayPerformanceLevel()
		{
			float averageFps = FpsHelper.GetAverageFps();
			if (averageFps < LowDisplayPerformanceFpsValue)
			{
				return DisplayPerformance.Low;
			}
			else if (averageFps < MediumDisplayPerformanceFpsValue)
			{
				return DisplayPerformance.Medium;
			}

			return DisplayPerformance.High;
		}

		/// <summary>
		/// Other ships obey their own limit and are all hidden when the user setting turns ship
		/// display off. Other space objects use a separate limit and are never force-hidden.
		/// </summary>
		protected void UpdateSpaceDisplayState()
		{
			bool forceNoShipDisplay = !this.PlayerContext.GetLBUserSetting().GetShipDisplayState();
			List<SpaceObjectControllerBase> spaceShipList = m_shipLayerCtrl.GetSpaceObjectsByFilter(IsOtherSpaceShip);
			UpdateSpaceObjectsDisplayState(spaceShipList, m_spaceShipDisplayLimit, out m_currDisplaySpaceShipCount, forceNoShipDisplay);

			List<SpaceObjectControllerBase> spaceObjectList = m_shipLayerCtrl.GetSpaceObjectsByFilter(IsSpaceObject);
			UpdateSpaceObjectsDisplayState(spaceObjectList, m_spaceObjectDisplayLimit, out m_currDisplaySpaceObjectCount);
		}

		/// <summary>
		/// Distances are computed first because the distance comparer reads DistanceToSelf. The
		/// list is sorted nearest first, and each object gets a rank-based priority plus a viewport
		/// priority. It is then sorted by total priority, and only the first limitCount stay
		/// visible. For example, with five objects and a limit of 2, the two highest-priority
		/// objects are shown and currCount ends at 2.
		/// </summary>
		protected void UpdateSpaceObjectsDisplayState(List<SpaceObjectControllerBase> spaceObjectList, int limitCount, out int currCount, bool forceNoDisplay = false)
		{
			currCount = 0;

			foreach (SpaceObjectControllerBase spaceObject in spaceObjectList)
			{
				spaceObject.CalcDistanceToSelf();
			}

			spaceObjectList.Sort(m_comparationForSpaceObjectSortByDistance);

			int index = 0;
			foreach (SpaceObjectControllerBase spaceObject in spaceObjectList)
			{
				float priByDistance = GetDisplayPriorityByDistance(index);
				float priByViewPort = GetDispalyPriorityByViewPort(spaceObject);
				spaceObject.AddDisplayPriority(priByDistance + priByViewPort);
				index++;
            }

			spaceObjectList.Sort(m_comparationForSpaceObjectSortByDisplayPriority);

			
			index = 0;
			foreach (SpaceObjectControllerBase spaceObject in spaceObjectList)
			{
				if (!forceNoDisplay && index < limitCount)
				{
					spaceObject.SetDisplayActive(true);
					currCount++;
				}
				else
				{
					spaceObject.SetDisplayActive(false);
				}

				// Priorities are added, not set, so they are cleared after each pass to keep one
				// pass from carrying into the next.
				spaceObject.ClearDisplayPriority();
				index++;
			}
		}

		/// <summary>
		/// Nearer objects sort first. The same reference compares as equal.
		/// </summary>
		protected static int ComparationForSpaceObjectSortByDistance(SpaceObjectControllerBase sceneObjectA, SpaceObjectControllerBase sceneObjectB)
		{
			if (sceneObjectA == sceneObjectB)
			{
				return 0;
			}

			return sceneObjectA.DistanceToSelf < sceneObjectB.DistanceToSelf ? -1 : 1;
		}

        /// <summary>
        /// Higher display priority sorts first, so the visible entries are at the front of the
        /// list.
        /// </summary>
        protected static int ComparationForSpaceObjectSortByDisplayPriority(SpaceObjectControllerBase sceneObjectA, SpaceObjectControllerBase sceneObjectB)
		{
			if (sceneObjectA == sceneObjectB)
			{
				return 0;
			}

			return sceneObjectA.DisplayPriority > sceneObjectB.DisplayPriority ? -1 : 1;
        }


        /// <summary>
        /// Rank 0 in distance order gets 1000, and each later rank loses
        /// SceneAnimationWaitForPlayDelayTime, clamped at 0. For example, with a step of 50, rank 4
        /// gets 800 and rank 20 or later gets 0.
        /// </summary>
        protected float GetDisplayPriorityByDistance(int index)
		{
			float pri = 1000 - SceneAnimationWaitForPlayDelayTime * index;
			return pri > 0 ? pri : 0;
		}

		#endregion
	}
}
