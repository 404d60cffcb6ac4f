/*
 * Names the ways a property value can be combined and the contracts for describing and supplying
 * properties. Each IPropertiesInfo picks one PropertiesALG. IPropertiesProvider has one lookup for
 * each algorithm except Custom; each returns whether a value exists and passes it out as a float.
 */
using System;

namespace EllaLio.PropertiesCalculater
{
    public enum PropertiesALG 
    {
        PropertiesALG_Add = 1,          // +a
        PropertiesALG_Min = 2,
        PropertiesALG_Max = 3,
        /// <summary>
        /// With a1 = 0.2 and a2 = 0.5 the factor is 1.2 × 1.5 = 1.8.
        /// </summary>
        PropertiesALG_OneAddMulti = 4,  // ×（1+a1）×（1+a2）×（1+a3）
        /// <summary>
        /// With a1 = 0.2 and a2 = 0.5 the factor is 0.8 × 0.5 = 0.4.
        /// </summary>
        PropertiesALG_OneSubMulti = 5,  // ×（1-a1）×（1-a2）
        PropertiesALG_Custom = 6,       // 属性的计算为自定义算法
    }

    public interface IPropertiesInfo
    {
        int PropertyId { get; }
        int PropertyGroup { get; }
        PropertiesALG CalcAlgorithm { get; }
        bool IsPropertyActive { get; }
    };

    public interface IPropertiesProvider
    {
        bool HasProperty(int propertiesId);
        bool HasPropertiesGroup(int cacheGroup);
        uint GetPropertiesGroupMask();
        void RegEventOnPropertiesGroupDirty(Action<int> action);
        void UnregEventOnPropertiesGroupDirty(Action<int> action);
        /// <summary>
        /// Only this lookup gives ctx a default of null; the other four need it passed.
        /// </summary>
        bool GetPropertiesByIdAdd(int propertiesId, out float result, object ctx = null);
        bool GetPropertiesByIdMin(int propertiesId, out float result, object ctx);
        bool GetPropertiesByIdMax(int propertiesId, out float result, object ctx);
        bool GetPropertiesByIdOneAddMulti(int propertiesId, out float result, object ctx);
        bool GetPropertiesByIdOneSubMulti(int propertiesId, out float result, object ctx);
    };
}
