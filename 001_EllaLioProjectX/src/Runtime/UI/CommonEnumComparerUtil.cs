namespace EllaLio.ProjectX.Runtime.UI
{
    using System;
    using System.Collections.Generic;
    using EllaLio.ConfigData;

    /// <summary>
    /// Equality comparers for config enums, used as dictionary keys so lookups compare the enum
    /// values directly instead of going through the default comparer.
    /// </summary>
    public class CommonEnumComparerUtil
    {
        /// <summary>
        /// Each comparer is a struct with no fields, so every instance behaves the same and any
        /// default instance can be passed to a dictionary.
        /// </summary>
        public struct ShipNamedEffectTypeComparer : IEqualityComparer<ShipNamedEffectType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(ShipNamedEffectType obj)
            {
                // Casting to int gives each distinct enum value its own hash when the underlying
                // type is int, so there are no collisions between defined members.
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(ShipNamedEffectType x, ShipNamedEffectType y)
            {
                // Plain value equality matches the hash rule above: equal values always give equal
                // hashes.
                return x == y;
            }
        }

        /// <summary>
        /// Same pattern as the other comparers here, for ShipType keys.
        /// </summary>
        public struct ShipTypeComparer : IEqualityComparer<ShipType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(ShipType obj)
            {
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(ShipType x, ShipType y)
            {
                return x == y;
            }
        }

        /// <summary>
        /// The name says player language, but the compared type is GuildAllianceLanguageType;
        /// callers must supply values of that enum.
        /// </summary>
        public struct PlayerLanguageTypeComparer : IEqualityComparer<GuildAllianceLanguageType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(GuildAllianceLanguageType obj)
            {
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(GuildAllianceLanguageType x, GuildAllianceLanguageType y)
            {
                return x == y;
            }
        }
        
        /// <summary>
        /// Same pattern, for SceneScreenEffectType keys.
        /// </summary>
        public struct SceneScreenEffectTypeComparer : IEqualityComparer<SceneScreenEffectType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(SceneScreenEffectType obj)
            {
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(SceneScreenEffectType x, SceneScreenEffectType y)
            {
                return x == y;
            }
        }
                
        /// <summary>
        /// Same pattern, for NpcShopItemCategory keys.
        /// </summary>
        public struct NpcShopItemCategoryComparer : IEqualityComparer<NpcShopItemCategory>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(NpcShopItemCategory obj)
            {
                        return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(NpcShopItemCategory x, NpcShopItemCategory y)
            {
                        return x == y;
            }
        }
        
        /// <summary>
        /// Same pattern, for BlueprintCategory keys.
        /// </summary>
        public struct BlueprintCategoryComparer : IEqualityComparer<BlueprintCategory>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(BlueprintCategory obj)
            {
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(BlueprintCategory x, BlueprintCategory y)
            {
                return x == y;
            }
        }

        /// <summary>
        /// Same pattern, for BlueprintType keys.
        /// </summary>
        public struct BlueprintTypeComparer : IEqualityComparer<BlueprintType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(BlueprintType obj)
            {
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(BlueprintType x, BlueprintType y)
            {
                return x == y;
            }
        }

        /// <summary>
        /// Same pattern, for TechType keys.
        /// </summary>
        public struct TechTypeComparer : IEqualityComparer<TechType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(TechType obj)
            {
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(TechType x, TechType y)
            {
                return x == y;
            }
        }

        /// <summary>
        /// Same pattern, for CurrencyType keys; two currencies are equal only when their underlying
        /// values match.
        /// </summary>
        public struct CurrencyTypeComparer : IEqualityComparer<CurrencyType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(CurrencyType obj)
            {
                // A value outside the declared members still hashes to its own integer, so
                // undefined values work as keys without special handling.
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(CurrencyType x, CurrencyType y)
            {
                return x == y;
            }
        }

        /// <summary>
        /// Marked Serializable so a dictionary that holds this comparer can be serialized along
        /// with it.
        /// </summary>
        [Serializable]
        public struct StoreItemTypeComparer : IEqualityComparer<StoreItemType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(StoreItemType obj)
            {
                // Negative enum values give negative hashes, which dictionaries accept, so no
                // masking is needed.
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(StoreItemType x, StoreItemType y)
            {
                return x == y;
            }
        }

        /// <summary>
        /// Serializable for the same reason as StoreItemTypeComparer.
        /// </summary>
        [Serializable]
        public struct ActivityTypeComparer : IEqualityComparer<ActivityType>
        {
            /// <summary>
            /// 取得指定对象的哈希代码。
            /// </summary>
            /// <returns>
            /// 指定对象的哈希代码。
            /// </returns>
            /// <param name="obj">要为其返回哈希代码的对象。</param>
            public int GetHashCode(ActivityType obj)
            {
                return (int)obj;
            }

            /// <summary>
            /// 确定指定的对象是否相等。
            /// </summary>
            /// <returns>
            /// 为指定的对象返回 true (True)，否则为false。
            /// </returns>
            /// <param name="x">要键入比较的第一个对象。</param>
            /// <param name="y">要键入比较的第二个对象。</param>
            public bool Equals(ActivityType x, ActivityType y)
            {
                return x == y;
            }
        }
    }
}
