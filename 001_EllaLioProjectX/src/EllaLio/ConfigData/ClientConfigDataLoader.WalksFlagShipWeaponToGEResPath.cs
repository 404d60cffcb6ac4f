/*
 * Exposes each of fifteen config tables held by the loader as a lazily produced sequence of its
 * row objects, with the int keys dropped. Every method is an iterator over one m_...Dic field, so
 * nothing runs until the caller enumerates. The rows are typed as object so all tables share one
 * return type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.ConfigData;

namespace EllaLio.ConfigData
{
    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// Because this is an iterator, a null m_FlagShipWeaponRelativeInfoDic does not fail at the
        /// call. The field is read, and a NullReferenceException raised, only on the first
        /// MoveNext. So if the field is reassigned between the call and enumeration, the new
        /// collection is walked.
        /// </summary>
        IEnumerable<object> _DataDic_FlagShipWeaponRelativeInfo()
        {
            // Only the value of each pair is kept. The int key is discarded, so the sequence alone
            // cannot say which id a row was stored under.
            foreach (KeyValuePair<int, ConfigDataFlagShipWeaponRelativeInfo> kvPair in m_FlagShipWeaponRelativeInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        /// <summary>
        /// Same pattern for the fleet formation table. Each enumeration of the returned sequence
        /// starts a fresh walk over the current contents of the field.
        /// </summary>
        IEnumerable<object> _DataDic_FleetFormationInfo()
        {
            foreach (KeyValuePair<int, ConfigDataFleetFormationInfo> kvPair in m_FleetFormationInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_FleetPositionInfo()
        {
            foreach (KeyValuePair<int, ConfigDataFleetPositionInfo> kvPair in m_FleetPositionInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_FreeSignalLevelLimit()
        {
            foreach (KeyValuePair<int, ConfigDataFreeSignalLevelLimit> kvPair in m_FreeSignalLevelLimitDic)
            {
                yield return kvPair.Value;
            }
        }

        /// <summary>
        /// An empty brush table yields an empty sequence, not null, so callers can loop without a
        /// check.
        /// </summary>
        IEnumerable<object> _DataDic_GEBrushInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEBrushInfo> kvPair in m_GEBrushInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_GEConfigableConst()
        {
            foreach (KeyValuePair<int, ConfigDataGEConfigableConst> kvPair in m_GEConfigableConstDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_GEFaction_StarGateTemplateMapInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEFaction_StarGateTemplateMapInfo> kvPair in m_GEFaction_StarGateTemplateMapInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_GEFaction_StationTemplateMapInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEFaction_StationTemplateMapInfo> kvPair in m_GEFaction_StationTemplateMapInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_GEGrayColorToSolarSystemTemplateMapInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEGrayColorToSolarSystemTemplateMapInfo> kvPair in m_GEGrayColorToSolarSystemTemplateMapInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_GEMoonCountDataInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEMoonCountDataInfo> kvPair in m_GEMoonCountDataInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        /// <summary>
        /// The moon resource rows come back one per MoveNext, one for each stored pair.
        /// </summary>
        IEnumerable<object> _DataDic_GEMoonResInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEMoonResInfo> kvPair in m_GEMoonResInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_GenderFeatsPoolInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGenderFeatsPoolInfo> kvPair in m_GenderFeatsPoolInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_GEOtherResPathDataInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEOtherResPathDataInfo> kvPair in m_GEOtherResPathDataInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        IEnumerable<object> _DataDic_GEPlanetDataInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEPlanetDataInfo> kvPair in m_GEPlanetDataInfoDic)
            {
                yield return kvPair.Value;
            }
        }

        /// <summary>
        /// Rows come out in the collection's own enumeration order; this method does no sorting or
        /// filtering.
        /// </summary>
        IEnumerable<object> _DataDic_GEResPathDataInfo()
        {
            foreach (KeyValuePair<int, ConfigDataGEResPathDataInfo> kvPair in m_GEResPathDataInfoDic)
            {
                yield return kvPair.Value;
            }
        }
    }
}
