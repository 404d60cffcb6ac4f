/*
 * Computes property values with no caching: each request for an active property is merged afresh
 * through MergePropertyValue, and both dirty checks are sealed to always report true.
 */
using System;

namespace EllaLio.PropertiesCalculater
{
    [Serializable]
    public abstract class PropertiesCalculaterNoCache<T> : PropertiesCalculaterTiny<T>
        where T : class, IPropertiesInfo
    {
        protected PropertiesCalculaterNoCache()
        {
        }

        /// <summary>
        /// Left empty so no per-group cache dictionaries are created; the CalcPropertiesById
        /// override below never reads them.
        /// </summary>
        protected override void Initialize()
        {
        }

        public override float CalcPropertiesById(int propertiesId, object ctx)
        {
            var propertiesValue = 0.0f;
            var propertyInfo = s_propertiesConfInfoList[propertiesId];
            if (propertyInfo == null)
            {
                return 0.0f;
            }

            // An inactive property yields its algorithm's neutral value: 0 for Add, Min and Max,
            // and 1 for OneAddMulti and OneSubMulti. Any other algorithm still goes on to the
            // merge.
            if (!propertyInfo.IsPropertyActive)
            {
                switch (propertyInfo.CalcAlgorithm)
                {
                    case PropertiesALG.PropertiesALG_Add:
                    case PropertiesALG.PropertiesALG_Min:
                    case PropertiesALG.PropertiesALG_Max:
                        return 0.0f;

                    case PropertiesALG.PropertiesALG_OneAddMulti:
                    case PropertiesALG.PropertiesALG_OneSubMulti:
                        return 1.0f;
                }
            }

            propertiesValue = MergePropertyValue(propertyInfo, ctx);
            return propertiesValue;
        }

        protected sealed override bool CheckDirty(int group)
        {
            return true;
        }

        protected sealed override bool CheckAnyGroupDirty()
        {
            return true;
        }
    }
}
