/*
 * Turns property ids and values from game config into display strings for UI text. Numeric values
 * pass through CalcPreviewPropertiesWithAlgorithm, lose their sign, and are then formatted by the
 * property's configured view type. The description builders for equipment, tactical equipment and
 * buffs each look up a localized template, collect one formatted value per listed property into
 * the shared m_propertyValueStrList, and fill the template's placeholders with string.Format.
 * Equipment descriptions join a target-effect part and a self-effect part. Every builder clears
 * and refills the same static list, so each must finish its string.Format before another builder
 * starts.
 */
using System;
using System.Collections.Generic;
using EllaLio.ConfigData;
using EllaLio.PropertiesCalculater;
using EllaLio.ProjectX.Common;
using static EllaLio.ProjectX.Common.ConfigDataHelper;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// Holds only static members, so it is used without an instance. The protected helpers and the
    /// shared list can also be reached from derived classes.
    /// </summary>
    public class CommonPropertyUtil
    {
        /// <summary>
        /// Reports whether a property's config marks it as negative. A pid with no config entry
        /// counts as negative: the null-conditional yields null, and ?? then returns true.
        /// </summary>
        public static bool IsNegativeProperty(int pid)
        {
            var propertyInfo = ConfigDataLoader.GetConfigDataPropertiesInfo(pid);
            return propertyInfo?.IsNegative ?? true;
        }

        /// <summary>
        /// Resolves the property's NameStrKey through the default string table and returns an empty
        /// string when that key is null or empty. The config entry itself is read without a null
        /// check, so the pid must exist in the config.
        /// </summary>
        public static string GetPropertyNameById(int pid)
        {
            var propInfo = ConfigDataLoader.GetConfigDataPropertiesInfo(pid);
            if (!string.IsNullOrEmpty(propInfo.NameStrKey))
            {
                return StringTableProvider.GetStringInDefaultStringTable(propInfo.NameStrKey);
            }
            return string.Empty;
        }

        /// <summary>
        /// Formats a value given in config base units. CalcPropertiesWithBaseValue first turns
        /// baseValue into the internal value, with 0 as its second argument, and the result then
        /// goes through the normal id-based formatting.
        /// </summary>
        public static string GetPropertyValueFormatStrByIdAndBaseValue(int pid, float baseValue)
        {
            // GetPropertyValueFromBuffConfig uses the same base-to-internal conversion, so list
            // entries and buff config values are shown on the same scale.
            var internalValue = WeaponEquipConfigPropertiesHelper.CalcPropertiesWithBaseValue((PropertiesId)pid, 0, baseValue);
            return GetPropertyValueFormatStrById(pid, internalValue);

        }

        /// <summary>
        /// Shared formatter for the description builders below. The value is first converted for
        /// preview by the property's algorithm, then made non-negative, then rendered according to
        /// the property's ViewType. A ViewType not listed returns an empty string. As in
        /// GetPropertyNameById, the pid must have a config entry.
        /// </summary>
        public static string GetPropertyValueFormatStrById(int pid, float internalValue)
        {
            var propInfo = ConfigDataLoader.GetConfigDataPropertiesInfo(pid);
            // Preview conversion happens before the sign is dropped. For example, a OneSubMulti
            // value of 0.75 becomes 0.25 here and is then formatted as a positive number.
            internalValue = CalcPreviewPropertiesWithAlgorithm((PropertiesId)pid, internalValue);
            // Only the magnitude reaches the formatters, so -30 is shown as 30; the sign has to be
            // conveyed outside this string.
            if ((internalValue) < 0.0f)
            {
                internalValue = -1.0f * internalValue;
            }

            switch (propInfo.ViewType)
            {
                case PropertyViewType.PropertyViewType_Base:
                    // float.ToString without a format provider follows the current culture's
                    // number formatting.
                    return internalValue.ToString();
                case PropertyViewType.PropertyViewType_CeilToInt:
                    return StringFormatUtil.ConvertFloatToCeilIntString(internalValue);
                case PropertyViewType.PropertyViewType_FloorToInt:
                    return StringFormatUtil.ConvertFloatToFloorIntString(internalValue);
                case PropertyViewType.PropertyViewType_Percentage:
                    return StringFormatUtil.ConvertFloatToPercentageString(internalValue);
                case PropertyViewType.PropertyViewType_Percentage2BehindPoint:
                    return StringFormatUtil.ConvertFloatToPercentage2BehindPointString(internalValue);
                case PropertyViewType.PropertyViewType_Remain2BehindPoint:
                    return StringFormatUtil.ConvertFloatToRemain1BehindPointString(internalValue);
                case PropertyViewType.PropertyViewType_RoundToInt:
                    return StringFormatUtil.ConvertFloatToRoundedIntString(internalValue, 0);
                case PropertyViewType.PropertyViewType_SpeedFloat:
                    return StringFormatUtil.ConvertSpeedFloatWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_SpeedRound:
                    return StringFormatUtil.ConvertSpeedRoundWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_DistanceFloat:
                    return StringFormatUtil.ConvertDistanceFloatWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_DistanceRound:
                    return StringFormatUtil.ConvertDistanceRoundWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_VolumeFloat:
                    return StringFormatUtil.ConvertVolumeFloatWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_VolumeRound:
                    return StringFormatUtil.ConvertVolumeRoundWithUnitToString(internalValue);
                // The three time view types divide by 1000 before formatting, so an internal 2500
                // reaches the time formatter as 2.5.
                case PropertyViewType.PropertyViewType_TimeFloat:
                    return StringFormatUtil.ConvertTimeFloatWithUnitToString(internalValue / 1000.0f);
                case PropertyViewType.PropertyViewType_TimeRound:
                    return StringFormatUtil.ConvertTimeRoundWithUnitToString(internalValue / 1000.0f);
                case PropertyViewType.PropertyViewType_TimeFormat:
                    return StringFormatUtil.ConvertTimeFomartWithUnitToString(internalValue / 1000.0f);
                default:
                    return string.Empty;   
            }
        }

        /// <summary>
        /// Builds name/value display pairs for a list of properties, keeping input order. A null
        /// list returns null rather than an empty list. An entry is left out when its pid has no
        /// config or its config is not Visiable, so the result can be shorter than the input.
        /// </summary>
        public static List<PropertyValueStringPair> GetPropertyStrListByProperyInfoList(List<CommonPropertyInfo> propetyInfoList, int factor = 1)
        {
            if (propetyInfoList == null)
            {
                return null;
            }

            var result = new List<PropertyValueStringPair>();

            foreach (var item in propetyInfoList)
            {
                var properyInfo = ConfigDataLoader.GetConfigDataPropertiesInfo(item.Id);
                // The config is fetched here only for the visibility check; GetPropertyNameById
                // and the formatter each fetch it again.
                if (properyInfo != null && properyInfo.Visiable)
                {
                    var propertyName = GetPropertyNameById(item.Id);
                    // factor scales the raw base value before conversion, so a Value of 5 with
                    // factor 3 is converted as 15.
                    var value = GetPropertyValueFormatStrByIdAndBaseValue(item.Id, item.Value* factor);
                    result.Add(new PropertyValueStringPair()
                    {
                        PropertyName = propertyName,
                        Value = value
                    });
                }
            }
            return result;
        }

        public static void GetPropertyValueFormatStrById(int pid, float pvalue, out string valueStr, out string unitStr)
        {
            valueStr = string.Empty;
            unitStr = string.Empty;
        }

        /// <summary>
        /// Joins the target-effect and self-effect descriptions of an equipment group. If both are
        /// non-empty they are separated by a newline; if only one is non-empty it is returned
        /// alone; if neither is, the result is an empty string. Each part finishes its
        /// string.Format before the next one clears the shared list.
        /// </summary>
        public static string GetEquipDescDynamicPropertyString(LBEquipGroupBase group)
        {
            var result = GetDestEffectEquipDescDynamicPropertyString(group);
            var selfEffect = GetSelfEffectEquipDescDynamicPropertyString(group);
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(selfEffect))
            {
                return $"{result}\n{selfEffect}";
            }
            else if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            else if (!string.IsNullOrEmpty(selfEffect))
            {
                return selfEffect;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Joins the two parts the same way as the LBEquipGroupBase overload. For this group type
        /// it first requires IsEquip(); if that fails, it logs an error and returns an empty string
        /// without building either part.
        /// </summary>
        public static string GetEquipDescDynamicPropertyString(LBFakeInspaceWeaponEquipGroup group)
        {
            if (!group.IsEquip())
            {
                UnityEngine.Debug.LogError("GetEquipDescDynamicPropertyString error: group is not a equip");
                return string.Empty;
            }

            var result = GetDestEffectEquipDescDynamicPropertyString(group);
            var selfEffect = GetSelfEffectEquipDescDynamicPropertyString(group);
            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(selfEffect))
            {
                return $"{result}\n{selfEffect}";
            }
            else if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            else if (!string.IsNullOrEmpty(selfEffect))
            {
                return selfEffect;
            }
            else
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Fills the equipment's target-effect template with live values from the group. Entries in
        /// DestEffectBufDescPropertiesList map to the template's placeholders in order. Any
        /// exception, including a template/argument mismatch in string.Format, is logged and gives
        /// an empty string.
        /// </summary>
        protected static string GetDestEffectEquipDescDynamicPropertyString(LBEquipGroupBase group)
        {
            try
            {
                var result = string.Empty;
                if (group == null)
                {
                    UnityEngine.Debug.LogError("CalcDestEffectEquipDescDynamicPropertyString error: group == null");
                    return result;
                }

                var equipConfig = group.GetConfInfo();
                if (equipConfig == null)
                {
                    UnityEngine.Debug.LogError("CalcDestEffectEquipDescDynamicPropertyString error: equipConfig == null");
                    return result;
                }

                var destEffectBufDescStr = StringTableProvider.GetStringInDefaultStringTable(equipConfig.DestEffectBufDescStrKey);
                // When no properties are listed, the localized template is returned as is without
                // string.Format, so any braces in it are left untouched.
                if (equipConfig.DestEffectBufDescPropertiesList.Count > 0)
                {
                    m_propertyValueStrList.Clear();
                    int index = 0;
                    // AttrDesc entries are numbered by their own counter, not by list position.
                    // For a list [AttrDesc, P, AttrDesc], the first entry asks the group for buff
                    // parameter 0, P is calculated directly, and the second AttrDesc asks for
                    // parameter 1. The group reports the real pid through the out argument, and
                    // that pid decides the view type.
                    foreach (var pidInt in equipConfig.DestEffectBufDescPropertiesList)
                    {
                        float pvalue = 0.0f;
                        PropertiesId pid = (PropertiesId)pidInt;
                        if (pid == PropertiesId.PropertiesId_AttrDesc)
                        {
                            pvalue = group.CalcDestEffectPreviewBufParamByIndex(index, out pid);
                            // The counter advances even when the parameter turns out to be
                            // unresolved, so a skipped AttrDesc still uses up its buff index.
                            index++;
                            // A buff parameter that resolves to PropertiesId_Max adds no entry, so
                            // later values move down one placeholder. If the template then refers
                            // to an index past the end of the list, string.Format throws and the
                            // catch below returns an empty string.
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            pvalue = group.CalcDestEffectPreviewPropertiesById(pid);
                        }
                        m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                    }
                    // ToArray passes the collected strings as separate format arguments {0}, {1}
                    // and so on, rather than as one object.
                    result = string.Format(destEffectBufDescStr, m_propertyValueStrList.ToArray());
                }
                else
                {
                    result = destEffectBufDescStr;
                }

                return result;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(string.Format("GetDestEffectEquipDescDynamicPropertyString Exception = {0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Same target-effect build as the LBEquipGroupBase overload, except that the config is
        /// read as ConfigDataShipEquipInfo through the generic GetConfInfo; the group supplies the
        /// same preview calculations.
        /// </summary>
        protected static string GetDestEffectEquipDescDynamicPropertyString(LBFakeInspaceWeaponEquipGroup group)
        {
            try
            {
                var result = string.Empty;
                if (group == null)
                {
                    UnityEngine.Debug.LogError("CalcDestEffectEquipDescDynamicPropertyString error: group == null");
                    return result;
                }

                var equipConfig = group.GetConfInfo<ConfigDataShipEquipInfo>();
                if (equipConfig == null)
                {
                    UnityEngine.Debug.LogError("CalcDestEffectEquipDescDynamicPropertyString error: equipConfig == null");
                    return result;
                }

                var destEffectBufDescStr = StringTableProvider.GetStringInDefaultStringTable(equipConfig.DestEffectBufDescStrKey);
                if (equipConfig.DestEffectBufDescPropertiesList.Count > 0)
                {
                    m_propertyValueStrList.Clear();
                    int index = 0;
                    foreach (var pidInt in equipConfig.DestEffectBufDescPropertiesList)
                    {
                        float pvalue = 0.0f;
                        PropertiesId pid = (PropertiesId)pidInt;
                        if (pid == PropertiesId.PropertiesId_AttrDesc)
                        {
                            pvalue = group.CalcDestEffectPreviewBufParamByIndex(index, out pid);
                            index++;
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            pvalue = group.CalcDestEffectPreviewPropertiesById(pid);
                        }
                        m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                    }
                    result = string.Format(destEffectBufDescStr, m_propertyValueStrList.ToArray());
                }
                else
                {
                    result = destEffectBufDescStr;
                }

                return result;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(string.Format("GetDestEffectEquipDescDynamicPropertyString Exception = {0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Self-effect counterpart of the target-effect builder. The template comes from
        /// SelfEffectBufDescStrKey and the values from SelfEffectBufDescPropertiesList and the
        /// group's self-effect preview methods. AttrDesc numbering, skipping and exception handling
        /// work the same way.
        /// </summary>
        protected static string GetSelfEffectEquipDescDynamicPropertyString(LBEquipGroupBase group)
        {
            try
            {
                var result = string.Empty;
                if (group == null)
                {
                    UnityEngine.Debug.LogError("CalcSelfEffectEquipDescDynamicPropertyString error: group == null");
                    return result;
                }

                var equipConfig = group.GetConfInfo();
                if (equipConfig == null)
                {
                    UnityEngine.Debug.LogError("CalcSelfEffectEquipDescDynamicPropertyString error: equipConfig == null");
                    return result;
                }

                var selfEffectBufDescStr = StringTableProvider.GetStringInDefaultStringTable(equipConfig.SelfEffectBufDescStrKey);
                if (equipConfig.SelfEffectBufDescPropertiesList.Count > 0)
                {
                    m_propertyValueStrList.Clear();
                    int index = 0;
                    foreach (var pidInt in equipConfig.SelfEffectBufDescPropertiesList)
                    {
                        float pvalue = 0.0f;
                        PropertiesId pid = (PropertiesId)pidInt;
                        if (pid == PropertiesId.PropertiesId_AttrDesc)
                        {
                            pvalue = group.CalcSelfEffectPreviewBufParamByIndex(index, out pid);
                            index++;
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            pvalue = group.CalcSelfEffectPreviewPropertiesById(pid);
                        }
                        m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                    }
                    result = string.Format(selfEffectBufDescStr, m_propertyValueStrList.ToArray());
                }
                else
                {
                    result = selfEffectBufDescStr;
                }

                return result;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(string.Format("GetSelfEffectEquipDescDynamicPropertyString Exception = {0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Self-effect build for this group type, reading the config as ConfigDataShipEquipInfo;
        /// otherwise identical to the LBEquipGroupBase self-effect overload.
        /// </summary>
        protected static string GetSelfEffectEquipDescDynamicPropertyString(LBFakeInspaceWeaponEquipGroup group)
        {
            try
            {
                var result = string.Empty;
                if (group == null)
                {
                    UnityEngine.Debug.LogError("CalcSelfEffectEquipDescDynamicPropertyString error: group == null");
                    return result;
                }

                var equipConfig = group.GetConfInfo<ConfigDataShipEquipInfo>();
                if (equipConfig == null)
                {
                    UnityEngine.Debug.LogError("CalcSelfEffectEquipDescDynamicPropertyString error: equipConfig == null");
                    return result;
                }

                var selfEffectBufDescStr = StringTableProvider.GetStringInDefaultStringTable(equipConfig.SelfEffectBufDescStrKey);
                if (equipConfig.SelfEffectBufDescPropertiesList.Count > 0)
                {
                    m_propertyValueStrList.Clear();
                    int index = 0;
                    foreach (var pidInt in equipConfig.SelfEffectBufDescPropertiesList)
                    {
                        float pvalue = 0.0f;
                        PropertiesId pid = (PropertiesId)pidInt;
                        if (pid == PropertiesId.PropertiesId_AttrDesc)
                        {
                            pvalue = group.CalcSelfEffectPreviewBufParamByIndex(index, out pid);
                            index++;
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            pvalue = group.CalcSelfEffectPreviewPropertiesById(pid);
                        }
                        m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                    }
                    result = string.Format(selfEffectBufDescStr, m_propertyValueStrList.ToArray());
                }
                else
                {
                    result = selfEffectBufDescStr;
                }

                return result;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(string.Format("GetSelfEffectEquipDescDynamicPropertyString Exception = {0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Describes a ship equipment from config alone, with no group instance. The target-effect
        /// and self-effect parts are joined the same way as in GetEquipDescDynamicPropertyString.
        /// </summary>
        public static string GetEquipDecsBasePropretyString(ConfigDataShipEquipInfo confInfo)
        {
            var result = CalcDestEffectEquipDescBasePropertyString(confInfo);
            var selfEffect = CalcSelfEffectEquipDescBasePropertyString(confInfo);

            if (!string.IsNullOrEmpty(result) && !string.IsNullOrEmpty(selfEffect))
            {
                return $"{result}\n{selfEffect}";
            }
            else if (!string.IsNullOrEmpty(result))
            {
                return result;
            }
            else if (!string.IsNullOrEmpty(selfEffect))
            {
                return selfEffect;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the target-effect text from config alone, using LBEquipGroupBase's static preview
        /// calculations that take confInfo in place of a group instance.
        /// </summary>
        protected static string CalcDestEffectEquipDescBasePropertyString(ConfigDataShipEquipInfo confInfo)
        {
            try
            {
                var result = string.Empty;
                if (confInfo == null)
                {
                    UnityEngine.Debug.LogError("CalcDestEffectEquipDescBasePropertyString error: confInfo == null");
                    return result;
                }

                var destEffectBufDescStr = StringTableProvider.GetStringInDefaultStringTable(confInfo.DestEffectBufDescStrKey);
                if (confInfo.DestEffectBufDescPropertiesList.Count > 0)
                {
                    m_propertyValueStrList.Clear();
                    int index = 0;
                    foreach (var pidInt in confInfo.DestEffectBufDescPropertiesList)
                    {
                        float pvalue = 0.0f;
                        PropertiesId pid = (PropertiesId)pidInt;
                        if (pid == PropertiesId.PropertiesId_AttrDesc)
                        {
                            // AttrDesc numbering matches the dynamic builders, but the parameter
                            // is computed from confInfo alone.
                            pvalue = LBEquipGroupBase.CalcDestEffectPreviewBufParamByIndex(confInfo, index, out pid);
                            index++;
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            pvalue = LBEquipGroupBase.CalcDestEffectPreviewPropertiesById(confInfo, pid);
                        }
                        m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                    }
                    // Unlike in the dynamic builders, a string.Format failure is caught right
                    // here. The unfilled template is returned and the equipment id is logged,
                    // instead of an empty string.
                    try
                    {
                        result = string.Format(destEffectBufDescStr, m_propertyValueStrList.ToArray());
                    }
                    catch 
                    {
                        result = destEffectBufDescStr;
                        UnityEngine.Debug.LogError(string.Format("ShipEquipInfo(id:{0}) DestEffectBufDescPropertiesList Not Right", confInfo.ID));
                    }
                }
                else
                {
                    result = destEffectBufDescStr;
                }

                return result;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(string.Format("CalcDestEffectEquipDescBasePropertyString Exception = {0}", ex.Message));
                return string.Empty;
            }
        }

        /// <summary>
        /// Self-effect version of the config-only builder, with the same local fallback to the
        /// unfilled template when string.Format fails.
        /// </summary>
        protected static string CalcSelfEffectEquipDescBasePropertyString(ConfigDataShipEquipInfo confInfo)
        {
            try
            {
                var result = string.Empty;
                if (confInfo == null)
                {
                    UnityEngine.Debug.LogError("CalcSelfEffectEquipDescBasePropertyString error: confInfo == null");
                    return result;
                }

                var selfEffectBufDescStr = StringTableProvider.GetStringInDefaultStringTable(confInfo.SelfEffectBufDescStrKey);
                if (confInfo.SelfEffectBufDescPropertiesList.Count > 0)
                {
                    m_propertyValueStrList.Clear();
                    int index = 0;
                    foreach (var pidInt in confInfo.SelfEffectBufDescPropertiesList)
                    {
                        float pvalue = 0.0f;
                        PropertiesId pid = (PropertiesId)pidInt;
                        if (pid == PropertiesId.PropertiesId_AttrDesc)
                        {
                            pvalue = LBEquipGroupBase.CalcSelfEffectPreviewBufParamByIndex(confInfo, index, out pid);
                            index++;
                            // Unlike the target-effect builders, this one also logs an error when
                            // it skips an unresolved buff parameter.
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                UnityEngine.Debug.LogError("CalcSelfEffectEquipDescBasePropertyString error: pid == PropertiesId.PropertiesId_Max ");
                                continue;
                            }
                        }
                        else
                        {
                            pvalue = LBEquipGroupBase.CalcSelfEffectPreviewPropertiesById(confInfo, pid);
                        }
                        m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                    }
                    try
                    {
                        result = string.Format(selfEffectBufDescStr, m_propertyValueStrList.ToArray());
                    }
                    catch 
                    {
                        result = selfEffectBufDescStr;
                        UnityEngine.Debug.LogError(string.Format("ShipEquipInfo(id:{0}) SelfEffectBufDescPropertiesList Not Right", confInfo.ID));
                    }
                }
                else
                {
                    result = selfEffectBufDescStr;
                }

                return result;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(string.Format("CalcSelfEffectEquipDescBasePropertyString Exception = {0}", ex.Message));
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Converts a stored property value into the amount shown in previews, based on the
        /// property's Algorithm. A pid without properties info logs an error and yields 0. Any
        /// algorithm not handled here also yields 0.
        /// </summary>
        public static float CalcPreviewPropertiesWithAlgorithm(PropertiesId propertiesId, float currValue)
        {
            var propertyInfo = PropertiesCalculater<ConfigDataPropertiesInfo>.
                GetPropertiesInfoById((int)propertiesId);
            if (propertyInfo == null)
            {
                CommonLogHelper.LogImp.ErrorLog(
                    false, "WeaponEquipConfigPropertiesHelper.CalcPreviewPropertiesWithAlgorithm CalcPropertiesById failed!");
                return 0;
            }

            switch ((PropertiesALG)propertyInfo.Algorithm)
            {
                // Additive, min, max and custom properties are shown unchanged.
                case PropertiesALG.PropertiesALG_Add:
                case PropertiesALG.PropertiesALG_Min:
                case PropertiesALG.PropertiesALG_Max:
                case PropertiesALG.PropertiesALG_Custom:
                    return currValue;
                // Values of at least 1 lose 1, so 1.25 is shown as 0.25. Values below 1 are
                // returned unchanged, so 0.8 stays 0.8.
                case PropertiesALG.PropertiesALG_OneAddMulti:
                    return currValue >= 1.0f ? currValue - 1.0f : currValue;
                // Values of at most 1 are subtracted from 1, so 0.75 is shown as 0.25. Values
                // above 1 are returned unchanged, so 1.3 stays 1.3.
                case PropertiesALG.PropertiesALG_OneSubMulti:
                    return currValue <= 1.0f ? 1.0f - currValue : currValue;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Fills a fight buff's property description template. Entries of
        /// PropertiesDescPropertyList become the template's arguments in order. There is no null
        /// check on buff or its config and no exception handling, so a template/argument mismatch
        /// reaches the caller.
        /// </summary>
        public static string GetBuffPropertyDescByBuffInfo(LBShipFightBuf buff)
        {
            var result = string.Empty;
            var desc = StringTableProvider.GetStringInDefaultStringTable(buff.GetConfInfo().PropertiesDescStrKey);
            if (buff.GetConfInfo().PropertiesDescPropertyList.Count > 0)
            {
                m_propertyValueStrList.Clear();
                foreach (var pidInt in buff.GetConfInfo().PropertiesDescPropertyList)
                {
                    float pvalue = 0.0f;
                    PropertiesId pid = (PropertiesId)pidInt;
                    var valueProcessedStr = string.Empty;
                    // For AttrDesc, CalcBufInstanceParam is used only to learn, through the out
                    // pid, which property the buff parameter stands for. Its out value is then
                    // replaced by the buff's InstanceParam1, so the number shown is the live
                    // instance value. Every AttrDesc entry therefore shows InstanceParam1.
                    if (pid == PropertiesId.PropertiesId_AttrDesc)
                    {
                        LBBufHelper.CalcBufInstanceParam(
                            buff.GetConfInfo().ID,
                            EquipType.EquipType_Max,
                            null,
                            out pvalue,
                            out pid,
                            buff.GetConfInfo());
                        // An unresolved property adds no argument, which moves later placeholders
                        // down by one.
                        if (pid == PropertiesId.PropertiesId_Max)
                        {
                            continue;
                        }
                        pvalue = buff.InstanceParam1;
                        // Instance parameters are formatted by buff type rather than by the
                        // property's ViewType.
                        valueProcessedStr = GetBuffInstanceParamEffectValueFormatStrByBufType(buff.GetBufType(), pid, pvalue);
                    }
                    else
                    {
                        // Other properties are read from the buff config's PropertiesList; a pid
                        // missing from that list is shown as 0.
                        pvalue = GetPropertyValueFromBuffConfig(buff.GetConfInfo(), pid);
                        valueProcessedStr = GetPropertyValueFormatStrById((int)pid, pvalue);
                    }
                    m_propertyValueStrList.Add(valueProcessedStr);
                }
                result = string.Format(desc, m_propertyValueStrList.ToArray());
            }
            else
            {
                result = desc;
            }
            return result;
        }

        /// <summary>
        /// Formats a buff's instance parameter after the same preview conversion and sign removal
        /// as GetPropertyValueFormatStrById. Flat over-time and extra-amount buff types are rounded
        /// to an integer, percentage buff types use the two-decimal percentage format, and any
        /// other type falls back to float ToString.
        /// </summary>
        protected static string GetBuffInstanceParamEffectValueFormatStrByBufType(BufType bufType, PropertiesId pid, float value)
        {
            var pvalue = CalcPreviewPropertiesWithAlgorithm(pid, value);
            if ((pvalue) < 0.0f)
            {
                pvalue = -1.0f * pvalue;
            }
            switch (bufType)
            {
                case BufType.BufType_DOTShield:
                case BufType.BufType_DOTArmor:
                case BufType.BufType_DOTSuperWeaponEnergy:
                case BufType.BufType_HOTShield:
                case BufType.BufType_HOTArmor:
                case BufType.BufType_HOTEnergy:
                case BufType.BufType_HOTSuperWeaponEnergy:
                case BufType.BufType_ShieldEx:
                case BufType.BufType_ArmorEx:
                case BufType.BufType_DOTShieldAndArmor:
                    return StringFormatUtil.ConvertFloatToRoundedIntString(pvalue, 0);
                case BufType.BufType_DOTEnergyPercent:
                case BufType.BufType_DOTShieldPercent:
                case BufType.BufType_DOTArmorPercent:
                case BufType.BufType_HOTShieldPercent:
                case BufType.BufType_HOTArmorPercent:
                case BufType.BufType_HOTEnergyPercent:
                case BufType.BufType_DOTShieldAndArmorPercent:
                    return StringFormatUtil.ConvertFloatToPercentage2BehindPointString(pvalue);
                default:
                    return pvalue.ToString();
            }
        }

        /// <summary>
        /// Returns the first PropertiesList entry whose Id equals pid, converted from base value to
        /// internal value, or 0 when none matches. Later duplicates are ignored.
        /// </summary>
        protected static float GetPropertyValueFromBuffConfig(ConfigDataBufInfo bufConf, PropertiesId pid)
        {
            foreach(var property in bufConf.PropertiesList)
            {
                if (property.Id == (int)pid)
                {
                    return WeaponEquipConfigPropertiesHelper.CalcPropertiesWithBaseValue(pid, 0, property.Value);
                }
            }
            return 0.0f;
        }

        /// <summary>
        /// Public entry for a tactical equipment group's live effect description; param is passed
        /// through to the group's property preview.
        /// </summary>
        public static string GetTacticalEquipDescDynamicPropertyString(LBTacticalEquipGroupBase group,object param = null)
        {
            return GetTacticalEquipEffectDescDynamicPropertyString(group, param);
        }
        
        /// <summary>
        /// Public entry for a tactical equipment's config-only effect description.
        /// </summary>
        public static string GetTacticalEquipDecsStaticPropretyString(ConfigDataShipTacticalEquipInfo confInfo)
        {
            return CalcTacticalEquipEffectDescStaticPropertyString(confInfo);
        }

        /// <summary>
        /// Fills the tactical equipment's EffectDesc template from EffectDescParamList. Each
        /// entry's Name decides whether its Value is read as a buff index or as a property id.
        /// There is no try/catch here, so a string.Format mismatch reaches the caller.
        /// </summary>
        protected static string GetTacticalEquipEffectDescDynamicPropertyString(LBTacticalEquipGroupBase group, object param = null)
        {
            var result = string.Empty;
            if (group == null)
            {
                UnityEngine.Debug.LogError("GetTacticalEquipEffectDescDynamicPropertyString error: group == null");
                return result;
            }

            var equipConfig = group.GetConfInfo();
            if (equipConfig == null)
            {
                UnityEngine.Debug.LogError("GetTacticalEquipEffectDescDynamicPropertyString error: equipConfig == null");
                return result;
            }

            var bufDescStr = StringTableProvider.GetStringInDefaultStringTable(equipConfig.EffectDescStrKey);
            if (equipConfig.EffectDescParamList.Count > 0)
            {
                m_propertyValueStrList.Clear();
                foreach (var param2 in equipConfig.EffectDescParamList)
                {
                    float pvalue = 0.0f;
                    PropertiesId pid = PropertiesId.PropertiesId_Max;
                    // Inside this switch, continue moves on to the next list entry, while break
                    // only leaves the switch. A Name other than the two handled leaves pid at
                    // PropertiesId_Max and pvalue at 0, and an entry is still added for it.
                    switch (param2.Name)
                    {
                        case "BufIdIndex":
                        {
                            // Value is cast to int, so 2.0 selects buff index 2. A result of
                            // PropertiesId_Max adds no argument.
                            pvalue = group.CalcEffectPreviewBufParamByIndex((int)param2.Value, out pid);
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                continue;
                            }
                            break;
                        }
                        case "PropertyId":
                        {
                            // Value is cast to int and then to PropertiesId, so it must hold a
                            // whole-number id.
                            pid = (PropertiesId)(int)param2.Value;
                            pvalue = group.CalcEffectPreviewPropertiesById(pid, param);
                            break;
                        }
                    }
                    m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                }
                result = string.Format(bufDescStr, m_propertyValueStrList.ToArray());
            }
            else
            {
                result = bufDescStr;
            }

            return result;
        }

        /// <summary>
        /// Fills a template supplied by the caller instead of one from config, using the same
        /// BufIdIndex and PropertyId rules as the config-driven builder. desc is returned unchanged
        /// when group is null, when paramInfo is null, or when the list is empty.
        /// </summary>
        public static string GetTacticalEquipDescDynamicPropertyStrForExtraParam(LBTacticalEquipGroupBase group, string desc, List<ParamInfo> paramInfo, object param = null)
        {
            var result = desc;
            if (group == null)
            {
                UnityEngine.Debug.LogError("GetTacticalEquipDescDynamicPropertyStrForExtraParam error: group == null");
                return result;
            }

            if (paramInfo == null)
            {
                UnityEngine.Debug.LogError("GetTacticalEquipDescDynamicPropertyStrForExtraParam error: paramInfo == null");
                return result;
            }

            if (paramInfo.Count > 0)
            {
                m_propertyValueStrList.Clear();
                foreach (var param2 in paramInfo)
                {
                    float pvalue = 0.0f;
                    PropertiesId pid = PropertiesId.PropertiesId_Max;
                    switch (param2.Name)
                    {
                        case "BufIdIndex":
                        {
                            // ParamInfo.Value is used here without a cast, both as a buff index
                            // and as a property id.
                            pvalue = group.CalcEffectPreviewBufParamByIndex(param2.Value, out pid);
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                continue;
                            }
                            break;
                        }
                        case "PropertyId":
                        {
                            pid = (PropertiesId)param2.Value;
                            pvalue = group.CalcEffectPreviewPropertiesById(pid, param);
                            break;
                        }
                    }
                    m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                }
                result = string.Format(desc, m_propertyValueStrList.ToArray());
            }

            return result;
        }

        /// <summary>
        /// Config-only variant of the tactical effect description. Preview values come from
        /// LBTacticalEquipGroupBase's static methods, which receive confInfo and, for properties,
        /// null as the first argument.
        /// </summary>
        protected static string CalcTacticalEquipEffectDescStaticPropertyString(ConfigDataShipTacticalEquipInfo confInfo)
        {
            var result = string.Empty;

            if (confInfo == null)
            {
                UnityEngine.Debug.LogError("CalcTacticalEquipEffectDescBasePropertyString error: confInfo == null");
                return result;
            }

            var bufDescStr = StringTableProvider.GetStringInDefaultStringTable(confInfo.EffectDescStrKey);
            if (confInfo.EffectDescParamList.Count > 0)
            {
                m_propertyValueStrList.Clear();
                foreach (var param in confInfo.EffectDescParamList)
                {
                    float pvalue = 0.0f;
                    PropertiesId pid = PropertiesId.PropertiesId_Max;
                    switch (param.Name)
                    {
                        case "BufIdIndex":
                        {
                            pvalue = LBTacticalEquipGroupBase.CalcEffectPreviewBufParamByIndex(confInfo, (int)param.Value, out pid);
                            if (pid == PropertiesId.PropertiesId_Max)
                            {
                                // Unlike the dynamic tactical builders, this one logs an
                                // unresolved buff index before skipping it.
                                UnityEngine.Debug.LogError("CalcTacticalEquipEffectDescBasePropertyString error: pid == PropertiesId.PropertiesId_Max ");
                                continue;
                            }
                            break;
                        }
                        case "PropertyId":
                        {
                            pid = (PropertiesId)(int)param.Value;
                            pvalue =
                                LBTacticalEquipGroupBase.
                                    CalcEffectPreviewPropertiesById(null, confInfo, pid);
                            break;
                        }
                    }
                    m_propertyValueStrList.Add(GetPropertyValueFormatStrById((int)pid, pvalue));
                }
                result = string.Format(bufDescStr, m_propertyValueStrList.ToArray());
            }
            else
            {
                result = bufDescStr;
            }

            return result;
        }

        /// <summary>
        /// Formats a guild property value using the ViewType from the guild properties config.
        /// Unlike GetPropertyValueFormatStrById, it applies no algorithm conversion: the value is
        /// only made non-negative. Time types are again divided by 1000, and the guild pid must
        /// have a config entry.
        /// </summary>
        public static string GetGuildPropertyValueFormatStrById(int guildPid, float internalValue)
        {
            var propInfo = ConfigDataLoader.GetConfigDataGuildPropertiesInfo(guildPid);
            if ((internalValue) < 0.0f)
            {
                internalValue = -1.0f * internalValue;
            }

            switch (propInfo.ViewType)
            {
                case PropertyViewType.PropertyViewType_Base:
                    return internalValue.ToString();
                case PropertyViewType.PropertyViewType_CeilToInt:
                    return StringFormatUtil.ConvertFloatToCeilIntString(internalValue);
                case PropertyViewType.PropertyViewType_FloorToInt:
                    return StringFormatUtil.ConvertFloatToFloorIntString(internalValue);
                case PropertyViewType.PropertyViewType_Percentage:
                    return StringFormatUtil.ConvertFloatToPercentageString(internalValue);
                case PropertyViewType.PropertyViewType_Percentage2BehindPoint:
                    return StringFormatUtil.ConvertFloatToPercentage2BehindPointString(internalValue);
                case PropertyViewType.PropertyViewType_Remain2BehindPoint:
                    return StringFormatUtil.ConvertFloatToRemain1BehindPointString(internalValue);
                case PropertyViewType.PropertyViewType_RoundToInt:
                    return StringFormatUtil.ConvertFloatToRoundedIntString(internalValue, 0);
                case PropertyViewType.PropertyViewType_SpeedFloat:
                    return StringFormatUtil.ConvertSpeedFloatWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_SpeedRound:
                    return StringFormatUtil.ConvertSpeedRoundWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_DistanceFloat:
                    return StringFormatUtil.ConvertDistanceFloatWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_DistanceRound:
                    return StringFormatUtil.ConvertDistanceRoundWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_VolumeFloat:
                    return StringFormatUtil.ConvertVolumeFloatWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_VolumeRound:
                    return StringFormatUtil.ConvertVolumeRoundWithUnitToString(internalValue);
                case PropertyViewType.PropertyViewType_TimeFloat:
                    return StringFormatUtil.ConvertTimeFloatWithUnitToString(internalValue / 1000.0f);
                case PropertyViewType.PropertyViewType_TimeRound:
                    return StringFormatUtil.ConvertTimeRoundWithUnitToString(internalValue / 1000.0f);
                case PropertyViewType.PropertyViewType_TimeFormat:
                    return StringFormatUtil.ConvertTimeFomartWithUnitToString(internalValue / 1000.0f);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps a character property category to a UI image asset path, in which the text after '@'
        /// repeats the image name. Categories not listed return an empty string.
        /// </summary>
        public static string GetCharacterBasePropertyIconPathByPropCategory(PropertyCategory categoty)
        {
            switch (categoty)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/WeaponControlIconImage.png@WeaponControlIconImage";
                case PropertyCategory.PropertyCategory_Defence:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/DefenseIconImage.png@DefenseIconImage";
                case PropertyCategory.PropertyCategory_Drive:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/DrivingIconImage.png@DrivingIconImage";
                case PropertyCategory.PropertyCategory_Electron:
                    return "Assets/GameProject/RuntimeAssets/UI/FunUIImages/Common/Group02_ABS/ElectronicIconImage.png@ElectronicIconImage";
                default:
                    return String.Empty;
            }
        }
        
        /// <summary>
        /// Looks up the short localized description of a property category by its string table id;
        /// any other category gives an empty string.
        /// </summary>
        public static string GetPropertyCategorySimpleDescStr(PropertyCategory category)
        {
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterWeaponControlSkillSimpleDesc);
                case PropertyCategory.PropertyCategory_Defence:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterDefenseOperateSkillSimpleDesc);
                case PropertyCategory.PropertyCategory_Electron:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterElectronicWarSkillSimpleDesc);
                case PropertyCategory.PropertyCategory_Drive:
                    return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_CharacterShipDriveSkillSimpleDesc);
            }
			
            return string.Empty;
        }

        /// <summary>
        /// Scratch list shared by every description builder. Each builder clears it before
        /// collecting the formatted arguments for one template, and string.Format receives a copy
        /// made by ToArray. It holds the arguments of only the one template being filled at a time.
        /// </summary>
        protected static List<string> m_propertyValueStrList = new List<string>();
    }
}
