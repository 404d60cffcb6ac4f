/*
 * Converts quest rewards, store-item configuration, network protocol messages and simulation math
 * types into one another, and builds resource paths for art assets. Store-item helpers switch on
 * StoreItemType and read the matching table from ConfigDataHelper.ConfigDataLoader;
 * GetStoreItemSalePrice calls GetStoreItemConfigData first, so its typed lookups run only when an
 * entry exists. Vector and snapshot converters come in pairs (protocol to Vector3D and back), and
 * the snapshot converters are built from the vector converters. The collision helper copies a
 * CollisionInfo before transforming it, so the caller's instance is left untouched. The methods
 * use no fields and work only on their arguments and the configuration loader.
 */
namespace EllaLio.ProjectX.Common
{
    using EllaLio.ConfigData;
    using EllaLio.ProjectX.Protocol;
    using EllaLio.ProjectX.SimSolarSystemNs;
    using static EllaLio.ProjectX.SimSolarSystemNs.SimSpaceShip;

    using Dest.Math;

    using System;

    using System.Collections.Generic;



    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// Maps a quest reward onto a store item with a count; the meaning of P1..P3 depends on
        /// RewardType, so each case reads them differently. Any other reward type yields null, and
        /// callers must handle that.
        /// </summary>
        public static SimpleItemInfoWithCount Convert2SimpleItemInfoWithCount(QuestRewardInfo rewardInfo)
        {
            SimpleItemInfoWithCount itemWithCount = new SimpleItemInfoWithCount();
            switch (rewardInfo.RewardType)
            {
                // For item rewards P1 is the store item type, P2 the item id and P3 the count; the
                // bound and unbound cases differ only in m_isBind.
                case QuestRewardType.QuestRewardType_BindItem:
                    itemWithCount.m_isBind = true;
                    itemWithCount.m_itemType = (StoreItemType)rewardInfo.P1;
                    itemWithCount.m_id = rewardInfo.P2;
                    itemWithCount.m_count = rewardInfo.P3;
                    break;
                case QuestRewardType.QuestRewardType_Item:
                    itemWithCount.m_isBind = false;
                    itemWithCount.m_itemType = (StoreItemType)rewardInfo.P1;
                    itemWithCount.m_id = rewardInfo.P2;
                    itemWithCount.m_count = rewardInfo.P3;
                    break;
                // Currency rewards carry no type field, so P1 is the currency id and P2 the
                // amount; m_isBind is not set here and keeps the new object's default.
                case QuestRewardType.QuestRewardType_Currency:
                    itemWithCount.m_itemType = StoreItemType.StoreItemType_Currency;
                    itemWithCount.m_id = rewardInfo.P1;
                    itemWithCount.m_count = rewardInfo.P2;
                    break;
                default:
                    return null;
            }
            return itemWithCount;
        }

        /// <summary>
        /// Returns the configured unit SalePrice times count, or 0 when the item has no config
        /// entry or its type has no price branch. Example: an equip whose SalePrice is 120 with
        /// count 3 returns 360.
        /// </summary>
        public static float GetStoreItemSalePrice(StoreItemType itemType, int itemId, int count = 1)
        {
            // This existence check lets each case below dereference its typed lookup without its
            // own null test, since both calls use the same itemType and itemId.
            var conf = GetStoreItemConfigData(itemType, itemId);
            if (conf == null)
            {
                return 0;
            }
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Normal:
                    var item = ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
                    return item.SalePrice * count;
                case StoreItemType.StoreItemType_Weapon:
                    var weapon = ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                    return weapon.SalePrice * count;
                case StoreItemType.StoreItemType_Equip:
                    var equip = ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                    return equip.SalePrice * count;
                case StoreItemType.StoreItemType_Ship:
                    var ship = ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(itemId);
                    return ship.SalePrice * count;
                case StoreItemType.StoreItemType_NormalAmmo:
                    var ammo = ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(itemId);
                    return ammo.SalePrice * count;
                case StoreItemType.StoreItemType_MissileAmmo:
                    var missile = ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(itemId);
                    return missile.SalePrice * count;
                case StoreItemType.StoreItemType_DroneAmmo:
                    var drone = ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(itemId);
                    return drone.SalePrice * count;
                // Currency has a config entry but no sale price, so it falls through to the final
                // return of 0.
                case StoreItemType.StoreItemType_Currency:
                    break;
                case StoreItemType.StoreItemType_Mineral:
                    var mt = ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(itemId);
                    return mt.SalePrice * count;
                case StoreItemType.StoreItemType_Chip:
                    var chip = ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(itemId);
                    return chip.SalePrice * count;
                case StoreItemType.StoreItemType_FeatsBook:
                    var featsBook =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsBookInfo(itemId);
                    return featsBook.SalePrice * count;
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    var blueprint =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(itemId);
                    return blueprint.SalePrice * count;
                case StoreItemType.StoreItemType_CrackBox:
                    var box = ConfigDataHelper.ConfigDataLoader.GetConfigDataCrackBoxInfo(itemId);
                    return box.SalePrice * count;
                case StoreItemType.StoreItemType_QuestItem:
                    var quest = ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestItemInfo(itemId);
                    return quest.SalePrice * count;
                // StoreItemType_GuildProduceTemplete also lands here: GetStoreItemConfigData finds
                // it, yet it has no price branch and returns 0.
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Looks up the config entry for an item in the table matching its store type and returns
        /// it as object, so callers cast it to the concrete config class. Unhandled types return
        /// null, which GetStoreItemSalePrice treats as "no price".
        /// </summary>
        public static object GetStoreItemConfigData(StoreItemType itemType, int itemId)
        {
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Normal:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataNormalItemInfo(itemId);
                case StoreItemType.StoreItemType_Weapon:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                case StoreItemType.StoreItemType_Equip:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                case StoreItemType.StoreItemType_Ship:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(itemId);
                case StoreItemType.StoreItemType_NormalAmmo:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(itemId);
                case StoreItemType.StoreItemType_MissileAmmo:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(itemId);
                case StoreItemType.StoreItemType_DroneAmmo:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(itemId);
                case StoreItemType.StoreItemType_Currency:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataCurrencyInfo(itemId);
                case StoreItemType.StoreItemType_Mineral:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataMineralTypeInfo(itemId);
                case StoreItemType.StoreItemType_Chip:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataCharChipInfo(itemId);
                case StoreItemType.StoreItemType_FeatsBook:
                    return
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataNpcCaptainFeatsBookInfo(itemId);
                case StoreItemType.StoreItemType_ProduceBlueprint:
                    return
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataProduceBlueprintInfo(itemId);
                case StoreItemType.StoreItemType_CrackBox:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataCrackBoxInfo(itemId);
                case StoreItemType.StoreItemType_QuestItem:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataQuestItemInfo(itemId);
                case StoreItemType.StoreItemType_GuildProduceTemplete:
                    return ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildProduceTempleteInfo(
                        itemId);
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Reads rank and sub-rank from the item's config, for ships, equipment, weapons and the
        /// three ammo kinds only.
        /// </summary>
        public static void GetRankAndSubRank(StoreItemType itemType, int itemId,
                                                    out RankType rankType, out SubRankType subRankType)
        {
            // Out parameters must be assigned on every path, so both start as Invalid; they stay
            // Invalid for other item types or a missing config entry.
            rankType = RankType.RankType_Invalid;
            subRankType = SubRankType.SubRankType_Invalid;
            switch (itemType)
            {
                case StoreItemType.StoreItemType_Ship:
                    ConfigDataSpaceShipInfo shipConfig =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataSpaceShipInfo(itemId);
                    if (shipConfig != null)
                    {
                        rankType = shipConfig.Rank;
                        subRankType = shipConfig.SubRank;
                    }
                    break;
                case StoreItemType.StoreItemType_Equip:
                    ConfigDataShipEquipInfo equipConfig =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataShipEquipInfo(itemId);
                    if (equipConfig != null)
                    {
                        rankType = equipConfig.Rank;
                        subRankType = equipConfig.SubRank;
                    }
                    break;
                case StoreItemType.StoreItemType_Weapon:
                    ConfigDataWeaponInfo weaponConfig =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataWeaponInfo(itemId);
                    if (weaponConfig != null)
                    {
                        rankType = weaponConfig.Rank;
                        subRankType = weaponConfig.SubRank;
                    }
                    break;
                case StoreItemType.StoreItemType_DroneAmmo:
                    ConfigDataDroneInfo droneConfig =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataDroneInfo(itemId);
                    if (droneConfig != null)
                    {
                        rankType = droneConfig.Rank;
                        subRankType = droneConfig.SubRank;
                    }
                    break;
                case StoreItemType.StoreItemType_MissileAmmo:
                    ConfigDataMissileInfo missileConfig =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataMissileInfo(itemId);
                    if (missileConfig != null)
                    {
                        rankType = missileConfig.Rank;
                        subRankType = missileConfig.SubRank;
                    }
                    break;
                case StoreItemType.StoreItemType_NormalAmmo:
                    ConfigDataAmmoInfo normalAmmoConfig =
                        ConfigDataHelper.ConfigDataLoader.GetConfigDataAmmoInfo(itemId);
                    if (normalAmmoConfig != null)
                    {
                        rankType = normalAmmoConfig.Rank;
                        subRankType = normalAmmoConfig.SubRank;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Picks an Id at random with probability proportional to its Weight, or returns 0 for a
        /// null or empty list. Example: weights 3, 0, 5 give sum 8; a draw of 0-2 returns the first
        /// Id, 3-7 the third.
        /// </summary>
        public static int GetRandomItemInWeightPool(List<IntWeightListItem> weightList,
                                                           System.Random random)
        {
            if (weightList == null || weightList.Count == 0)
            {
                return 0;
            }
            int sum = 0;
            foreach (var item in weightList)
            {
                sum += item.Weight;
            }
            // Random.Next(sum) returns a value in [0, sum); when every weight is 0 it returns 0,
            // no entry then passes the check below, and the method returns 0.
            int randomNum = random.Next(sum);
            int rightEdge = 0;
            foreach (var item in weightList)
            {
                rightEdge += item.Weight;
                // Each entry owns the half-open range between the previous running total and
                // rightEdge, and the first entry whose range contains randomNum wins. The Weight >
                // 0 test skips entries that add nothing to the total.
                if (rightEdge > randomNum && item.Weight > 0)
                {
                    return item.Id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Same cumulative-weight draw as the IntWeightListItem overload, without the explicit
        /// Weight &gt; 0 test; with non-negative weights a zero-weight entry still cannot win,
        /// because rightEdge does not grow past a total that already failed the test.
        /// </summary>
        public static int GetRandomItemInWeightPool(List<IdWeightInfo> weightList, System.Random random)
        {
            if (weightList == null || weightList.Count == 0)
            {
                return 0;
            }
            int sum = 0;
            foreach (var item in weightList)
            {
                sum += item.Weight;
            }
            int randomNum = random.Next(sum);
            int rightEdge = 0;
            foreach (var item in weightList)
            {
                rightEdge += item.Weight;
                if (rightEdge > randomNum)
                {
                    return item.Id;
                }
            }
            return 0;
        }

        /// <summary>
        /// Extension method that copies a protocol double vector into a Vector3D; a null input
        /// yields a default-constructed Vector3D, so a missing field in a message does not throw
        /// here.
        /// </summary>
        public static Vector3D Convert2MathLibVector(this ProVectorDouble vector)
        {
            if (vector == null)
            {
                return new Vector3D();
            }
            return new Vector3D() {x = vector.X, y = vector.Y, z = vector.Z};
        }

        /// <summary>
        /// Decodes a rotation that was packed as integers, passing each component through
        /// GetRotationDouble; it is the inverse direction of Convert2ProVectorUInt32.
        /// </summary>
        public static Vector3D Convert2MathLibVector(ProVectorUInt32 vector)
        {
            if (vector == null)
            {
                return new Vector3D();
            }
            return new Vector3D()
                   {
                       x = GetRotationDouble(vector.X),
                       y = GetRotationDouble(vector.Y),
                       z = GetRotationDouble(vector.Z)
                   };
        }

        /// <summary>
        /// Copies components straight across, keeping double precision; unlike the reverse
        /// conversion it has no null handling.
        /// </summary>
        public static ProVectorDouble Convert2ProVectorDouble(Vector3D vector)
        {
            ProVectorDouble proVector = new ProVectorDouble()
                                        {
                                            X = vector.x,
                                            Y = vector.y,
                                            Z = vector.z
                                        };
            return proVector;
        }

        /// <summary>
        /// Narrows each double component to float, so precision beyond float range or digits is
        /// lost; the PVector3D overload of Convert2MathLibVector widens it back.
        /// </summary>
        public static PVector3D Convert2PVector3D(Vector3D vector)
        {
            PVector3D proVector = new PVector3D()
                                  {
                                      X = (float)vector.x,
                                      Y = (float)vector.y,
                                      Z = (float)vector.z
                                  };
            return proVector;
        }

        public static Vector3D Convert2MathLibVector(PVector3D vector)
        {
            Vector3D proVector = new Vector3D()
                                 {
                                     x = vector.X,
                                     y = vector.Y,
                                     z = vector.Z
                                 };
            return proVector;
        }

        /// <summary>
        /// Delegates to Quaternionex so that encoding of a rotation angle into 16 bits is defined
        /// in one place; GetRotationDouble below is its counterpart.
        /// </summary>
        public static ushort GetRotationUInt16(double rotationValue)
        {
            return Quaternionex.GetRotationUInt16(rotationValue);
        }

        public static double GetRotationDouble(uint rotationInt)
        {
            return Quaternionex.GetRotationDouble(rotationInt);
        }

        /// <summary>
        /// Packs each rotation component with GetRotationUInt16 into the UInt32 protocol vector;
        /// Convert2MathLibVector(ProVectorUInt32) decodes it.
        /// </summary>
        public static ProVectorUInt32 Convert2ProVectorUInt32(Vector3D vector)
        {
            ProVectorUInt32 proVector = new ProVectorUInt32()
                                        {
                                            X = GetRotationUInt16(vector.x),
                                            Y = GetRotationUInt16(vector.y),
                                            Z = GetRotationUInt16(vector.z)
                                        };
            return proVector;
        }

        /// <summary>
        /// Builds a position record from protocol location and rotation; both are dereferenced
        /// directly, so neither may be null.
        /// </summary>
        public static SpaceShipPositionInfo Convert2ShipPositionInfo(ProVectorDouble location,
                                                                            ProVectorDouble rotation,
                                                                            ShipPoseRequest poseReq)
        {
            var posInfo = new SpaceShipPositionInfo()
                          {
                              m_location = new Vector3D(location.X, location.Y, location.Z),
                              m_rotation = new Vector3D(rotation.X, rotation.Y, rotation.Z),
                              m_poseReq = poseReq
                          };
            return posInfo;
        }

        /// <summary>
        /// Converts the basic movement snapshot from a message; Location and Rotation go through
        /// the null-tolerant extension overload, so a missing vector becomes a default Vector3D.
        /// </summary>
        public static SimMoveableSpaceObjectStateSnapshot Convert2SimMoveableSpaceObjectStateSnapshot(
            ProBaseMoveStateSnapshot proBaseMoveStateSnapshot)
        {
            SimMoveableSpaceObjectStateSnapshot snapshot = new SimMoveableSpaceObjectStateSnapshot()
            {
                m_location = Convert2MathLibVector(proBaseMoveStateSnapshot.Location),
                m_rotation = Convert2MathLibVector(proBaseMoveStateSnapshot.Rotation),
                m_speedValue = proBaseMoveStateSnapshot.SpeedValue
            };
            return snapshot;
        }

        /// <summary>
        /// Rebuilds the full ship movement state from a message; Basic is dereferenced directly and
        /// must be present, while the move command, orbit and jump parts are optional.
        /// </summary>
        public static SimSpaceShipStateSnapshot Convert2SimSpaceShipStateSnapshot(
            ProShipMoveStateSnapshot proShipMoveStateSnapshot)
        {
            SimSpaceShipStateSnapshot snapshot = new SimSpaceShipStateSnapshot()
            {
                m_location = Convert2MathLibVector(proShipMoveStateSnapshot.Basic.Location),
                m_rotation = Convert2MathLibVector(proShipMoveStateSnapshot.Basic.Rotation),
                m_speedValue = proShipMoveStateSnapshot.Basic.SpeedValue,
                m_currMoveCmd = proShipMoveStateSnapshot.MoveCmd == null
                                    ? new MoveCmd()
                                    : new MoveCmd()
                                      {
                                          m_targetObjId =
                                              proShipMoveStateSnapshot.MoveCmd.TargetObjId,
                                          m_type = (MoveCmd.CmdType)proShipMoveStateSnapshot.MoveCmd.MoveCmdType,
                                          m_vectorParam = Convert2MathLibVector(proShipMoveStateSnapshot.MoveCmd.VectorParam),
                                          m_radiusParam = proShipMoveStateSnapshot.MoveCmd.RaduisParam
                                      },
                m_arroundTargetSyncData = proShipMoveStateSnapshot.ArroundSnapshot == null
                                              ? null
                                              : new SimMovementModuleArroundTargetSyncData()
                                                {
                                                    m_clockwise =
                                                        proShipMoveStateSnapshot.ArroundSnapshot.Isclockwise
                                                },
                m_jumpingSyncData = proShipMoveStateSnapshot.JumpSnapshot == null
                                        ? null
                                        : new SimMovementModuleJumpingSyncData()
                                          {
                                              m_jumpTimespan =
                                                  proShipMoveStateSnapshot.JumpSnapshot.JumpTimespan,
                                              m_jumpStartLocation =
                                                  Convert2MathLibVector(proShipMoveStateSnapshot.JumpSnapshot.JumpStartLocation),
                                              m_isEnterView = proShipMoveStateSnapshot.JumpSnapshot.IsEnterView
                                          }
            };
            return snapshot;
        }

        /// <summary>
        /// Inverse of Convert2SimMoveableSpaceObjectStateSnapshot: copies location, rotation and
        /// speed into a new protocol snapshot.
        /// </summary>
        public static ProBaseMoveStateSnapshot Convert2ProBaseMoveStateSnapshot(
            SimMoveableSpaceObjectStateSnapshot simMoveableSpaceObjectStateSnapshot)
        {
            var proBaseMoveState = new ProBaseMoveStateSnapshot()
            {
                Location = Convert2ProVectorDouble(simMoveableSpaceObjectStateSnapshot.m_location),
                Rotation = Convert2ProVectorDouble(simMoveableSpaceObjectStateSnapshot.m_rotation),
                SpeedValue = simMoveableSpaceObjectStateSnapshot.m_speedValue
            };
            return proBaseMoveState;
        }

        /// <summary>
        /// Inverse of Convert2SimSpaceShipStateSnapshot; m_currMoveCmd is dereferenced directly and
        /// must not be null, while the orbit and jump data may be.
        /// </summary>
        public static ProShipMoveStateSnapshot Convert2ProShipMoveStateSnapshot(
            SimSpaceShipStateSnapshot simSpaceShipStateSnapshot)
        {
            var proShipMoveState = new ProShipMoveStateSnapshot()
            {
                Basic = new ProBaseMoveStateSnapshot()
                {
                    Location = Convert2ProVectorDouble(simSpaceShipStateSnapshot.m_location),
                    Rotation = Convert2ProVectorDouble(simSpaceShipStateSnapshot.m_rotation),
                    SpeedValue = simSpaceShipStateSnapshot.m_speedValue
                },
                MoveCmd = simSpaceShipStateSnapshot.m_currMoveCmd.IsNoneCmdType()
                              ? null
                              : new ProShipMoveCmdInfo()
                                {
                                    TargetObjId =
                                        simSpaceShipStateSnapshot.m_currMoveCmd.m_targetObjId,
                                    MoveCmdType =
                                        (int)simSpaceShipStateSnapshot.m_currMoveCmd.m_type,
                                    VectorParam = Convert2ProVectorDouble(simSpaceShipStateSnapshot.m_currMoveCmd.m_vectorParam),
                                    RaduisParam = simSpaceShipStateSnapshot.m_currMoveCmd.m_radiusParam
                                },
                ArroundSnapshot = simSpaceShipStateSnapshot.m_arroundTargetSyncData == null
                                      ? null
                                      : new ProArroundTargetCtxSnapshot()
                                        {
                                            Isclockwise =
                                                simSpaceShipStateSnapshot.m_arroundTargetSyncData.m_clockwise
                                        },
                JumpSnapshot = simSpaceShipStateSnapshot.m_jumpingSyncData == null
                                   ? null
                                   : new ProJumpCtxSnapshot()
                                     {
                                         JumpStartLocation =
                                             Convert2ProVectorDouble(simSpaceShipStateSnapshot.m_jumpingSyncData.m_jumpStartLocation),
                                         JumpTimespan =
                                             simSpaceShipStateSnapshot.m_jumpingSyncData.m_jumpTimespan,
                                         IsEnterView = simSpaceShipStateSnapshot.m_jumpingSyncData.m_isEnterView
                                     }
            };
            return proShipMoveState;
        }

        /// <summary>
        /// Makes a deep copy, creating new shape objects and new PVector3D points, so the copy's
        /// points can be rewritten without altering the source. It adds into the new instance's
        /// lists, which therefore must already exist after construction.
        /// </summary>
        public static CollisionInfo Copy3DCollisionInfo(CollisionInfo collisionInfo)
        {
            var newCollisionInfo = new CollisionInfo();
            foreach (var sphereCollision in collisionInfo.SphereCollisions)
            {
                newCollisionInfo.SphereCollisions.Add(new SphereCollisionInfo()
                                                      {
                                                          Center = new PVector3D()
                                                                   {
                                                                       X = sphereCollision.Center.X,
                                                                       Y = sphereCollision.Center.Y,
                                                                       Z = sphereCollision.Center.Z
                                                                   },
                                                          Radius = sphereCollision.Radius
                                                      });
            }
            foreach (var capsuleCollision in collisionInfo.CapsuleCollisions)
            {
                newCollisionInfo.CapsuleCollisions.Add(new CapsuleCollisionInfo()
                                                       {
                                                           PointA = new PVector3D()
                                                                    {
                                                                        X = capsuleCollision.PointA.X,
                                                                        Y = capsuleCollision.PointA.Y,
                                                                        Z = capsuleCollision.PointA.Z
                                                                    },
                                                           PointB = new PVector3D()
                                                                    {
                                                                        X = capsuleCollision.PointB.X,
                                                                        Y = capsuleCollision.PointB.Y,
                                                                        Z = capsuleCollision.PointB.Z
                                                                    },
                                                           Radius = capsuleCollision.Radius
                                                       });
            }
            return newCollisionInfo;
        }

        /// <summary>
        /// Returns a copy of the collision shapes with every sphere center and capsule endpoint
        /// scaled and rotated about the origin; the input is not modified because the work is done
        /// on the Copy3DCollisionInfo result.
        /// </summary>
        public static CollisionInfo GetCollisionAfterRotation(CollisionInfo collisionInfo,
                                                                     Vector3D rotation, float scale)
        {
            var newCollisionInfo = Copy3DCollisionInfo(collisionInfo);

            // The matrix combines uniform scale and the Euler rotation with zero translation, so
            // points move only by rotation and scaling about the model origin.
            Matrix4X4ex.CreateSRT((double)scale, Quaternion.Euler(rotation), Vector3D.zero,
                                out Matrix4X4 mat);
            foreach (var sphereCollisionInfo in newCollisionInfo.SphereCollisions)
            {
                // Each point is widened to Vector3D, converted to Vector4D for the 4x4 multiply,
                // reduced back to three components and stored as a float PVector3D; radii keep
                // their copied values.
                sphereCollisionInfo.Center =
                    Convert2PVector3D((Vector3D)(mat * (Vector4D)Convert2MathLibVector(sphereCollisionInfo.Center)));
            }
            foreach (var capsuleCollisionInfo in newCollisionInfo.CapsuleCollisions)
            {
                capsuleCollisionInfo.PointA =
                    Convert2PVector3D((Vector3D)(mat * (Vector4D)Convert2MathLibVector(capsuleCollisionInfo.PointA)));
                capsuleCollisionInfo.PointB =
                    Convert2PVector3D((Vector3D)(mat * (Vector4D)Convert2MathLibVector(capsuleCollisionInfo.PointB)));
            }
            return newCollisionInfo;
        }

        /// <summary>
        /// Appends ".png@" and the last path segment as the sprite name. Example: prefix "P/" and
        /// path "a/b/c" give "P/a/b/c.png@c"; a path with no '/' uses the whole path as the name.
        /// </summary>
        public static string GetIconSpriteResFullPath(string resPrefix, string confResPath)
        {
            var lastSepIndex = confResPath.LastIndexOf('/');
            var spriteName = lastSepIndex == -1
                                 ? confResPath
                                 : confResPath.Substring(lastSepIndex + 1);
            return $"{resPrefix}{confResPath}.png@{spriteName}";
        }

        /// <summary>
        /// The sprite name is the enum value's name as produced by string interpolation, so the
        /// result ends in ".png@NpcEmotionType_Calm" whatever the path is.
        /// </summary>
        public static string GetSquareIconSpriteResFullPath(string resPrefix, string confResPath)
        {
            return $"{resPrefix}{confResPath}.png@{NpcEmotionType.NpcEmotionType_Calm}";
        }

        /// <summary>
        /// Takes the last '/'-separated segment as the sprite name and adds "_Head" to both the
        /// file and the sprite. Example: "a/b" becomes prefix + "a/b_Head.png@b_Head".
        /// </summary>
        public static string GetCircularIconSpriteResFullPath(string resPrefix, string confResPath)
        {
            var pathParts = confResPath.Split('/');
            var spriteName = pathParts[pathParts.Length - 1];
            return $"{resPrefix}{confResPath}_Head.png@{spriteName}_Head";
        }

        /// <summary>
        /// Uses the fixed sprite name "Body" inside the png at the configured path.
        /// </summary>
        public static string GetNpcBodySpriteResFullPath(string resPrefix, string confResPath)
        {
            return $"{resPrefix}{confResPath}.png@Body";
        }

        /// <summary>
        /// Ship, station, 3D background, star gate and simple-object art all resolve the same way:
        /// prefix, configured path, then ".prefab".
        /// </summary>
        public static string GetShipArtResFullPath(string resPrefix, string confResPath)
        {
            return $"{resPrefix}{confResPath}.prefab";
        }

        /// <summary>
        /// Drops the last four characters of the configured path and appends "LOD0_Pfb.prefab"; for
        /// example "abcdWXYZ" becomes prefix + "abcdLOD0_Pfb.prefab". Null or empty input returns
        /// null, and a path shorter than four characters makes Substring throw.
        /// </summary>
        public static string GetShipArtLOD0ResFullPath(string resPrefix, string confResPath)
        {
            if (string.IsNullOrEmpty(confResPath))
            {
                return null;
            }
            return $"{resPrefix}{confResPath.Substring(0, confResPath.Length - 4)}LOD0_Pfb.prefab";
        }

        /// <summary>
        /// Places the asset under a folder named from the grand faction plus "_ABS"; null or empty
        /// input returns string.Empty, unlike the LOD0 helper, which returns null.
        /// </summary>
        public static string GetWeaponArtResFullPath(string resPrefix, GrandFaction grandFaction,
                                                            string confResPath)
        {
            if (string.IsNullOrEmpty(confResPath))
            {
                return string.Empty;
            }
            var faction = GetGrandFactionNameForShipWeapon(grandFaction);
            string fullPath = $"{resPrefix}{faction}_ABS/{confResPath}.prefab";

            return fullPath;
        }

        /// <summary>
        /// Same prefix-plus-".prefab" rule as GetShipArtResFullPath, kept separate for space
        /// station art.
        /// </summary>
        public static string GetSpaceStationArtResFullPath(string resPrefix, string confResPath)
        {
            return $"{resPrefix}{confResPath}.prefab";
        }

        /// <summary>
        /// Same prefix-plus-".prefab" rule, used for the 3D background art.
        /// </summary>
        public static string GetPrdouce3DBgArtResFullPath(string resPrefix, string confResPath)
        {
            return $"{resPrefix}{confResPath}.prefab";
        }

        /// <summary>
        /// Same prefix-plus-".prefab" rule, used for star gate art.
        /// </summary>
        public static string GetStarGateArtResFullPath(string resPrefix, string confResPath)
        {
            return $"{resPrefix}{confResPath}.prefab";
        }

        /// <summary>
        /// Same prefix-plus-".prefab" rule, used for simple space object art.
        /// </summary>
        public static string GetSimpleObjectArtResFullPath(string resPrefix, string confResPath)
        {
            return $"{resPrefix}{confResPath}.prefab";
        }
    }
}
