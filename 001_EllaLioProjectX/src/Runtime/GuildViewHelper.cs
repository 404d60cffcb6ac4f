/*
 * Builds the guild and alliance territory map as 128 by 128 pixel blocks at four zoom levels and
 * caches each block as a file, keyed per block by a summed starfield data version kept in
 * PlayerPrefs. InitData clears the cache when SlnVersion changes and sets the padded map bounds.
 * RefreshStarFieldData then records which starfields have data and loads occupation into
 * StarMapCommonData.Forces. A generator loop calls TryGetUncalculatedBlock to pick a stale block,
 * Calculate to fill its pixel bytes, then SaveImageData and SaveVersion. Views read blocks back
 * with TryGetImageData and place them with SetMapScale and SetLocalTransform. All state is static,
 * so the map bounds, color palette and received-starfield mask must be set before any block math
 * or coloring.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ProjectX.Common;
using EllaLio.ProjectX.PlayerContext;
using EllaLio.ProjectX.Runtime.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// 支持缩放的纹理数据管理
    /// </summary>
    public class GuildViewHelper
    {
        /// <summary>
        /// Chooses which id GetColorBySolarSystemId colors by: the guild id alone, or the alliance
        /// id with guild-only systems shown white.
        /// </summary>
        public enum MapType
        {
            Guild,
            Alliance,
        }

        /// <summary>
        /// Folder for the cached block files, each named "{scaleLevel}-{x}-{y}" by MapDataPath.
        /// </summary>
        private static readonly string m_dataPath = Application.persistentDataPath + "/GuildMapData";

        /// <summary>
        /// Latest occupation data version per starfield id, filled only for versions above zero by
        /// RefreshStarFieldData.
        /// </summary>
        public static readonly Dictionary<int, ushort> m_versionDict = new Dictionary<int, ushort>();

        private const int MaxScaleLevel = 3;
        /// <summary>
        /// PlayerPrefs key for one block's saved version; for example level 1, block (5, 12) gives
        /// "MapBlockVersion_1_05_12".
        /// </summary>
        private const string StrMapBlockVersion = "MapBlockVersion_{0}_{1:00}_{2:00}";
        /// <summary>
        /// Palette read from the texture given to SetColorMap; ColorFromIndex reads only its first
        /// 16 entries.
        /// </summary>
        private static Color[] m_colors;

        /// <summary>
        /// 从屏幕分辨率(长宽为2的整数次幂的屏幕)考虑的舍入
        /// </summary>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static int GetScaleLevel(float scale)
        {
            // Level n means 2^n pixels per world unit. For example scale 3 gives a ≈ 1.585: with
            // ScaleLevel already 1 the gap is 0.585 < 0.6, so 1 is kept; from level 0 the value
            // rounds to 2.
            var a = Mathf.Log(scale, 2);
            //已选择的ScaleLevel存在一定的误差范围
            if (Mathf.Abs(ScaleLevel - a) < 0.6f)
                return ScaleLevel;
            //采用Mathf.Floor向下取整会有缝隙，故采用四舍五入
            var level = Mathf.RoundToInt(a);
            // Scales below 1 round to negative levels, such as 0.3 giving -2, and are clamped to
            // 0. Scales above about 11.3 clamp to 3.
            if (level < 0)
                level = 0;
            if (level > MaxScaleLevel)
                level = MaxScaleLevel;
            return level;
        }

        /// <summary>
        /// Scans levels 0 to 3, then x, then y, and reports the first block whose starfield data
        /// has all arrived but whose file is missing or out of date. It returns false when no such
        /// block is left. For an out-of-date block the old file is deleted before it is returned.
        /// </summary>
        public static bool TryGetUncalculatedBlock(ref int scaleLevel, ref int x, ref int y, ref int version)
        {
            if (!Directory.Exists(m_dataPath))
            {
                Directory.CreateDirectory(m_dataPath);
                //需与根据版本号判断是否重新计算相一致，即没有数据文件时，版本状态仍需重新计算
                scaleLevel = MaxScaleLevel;
                x = 0;
                y = 0;
                return true;
            }
            for (var s = 0; s <= MaxScaleLevel; s++)
            {
                // Each block covers 128 / 2^s world units. For example Width 1000 at s = 2 gives
                // 1000*4/128 = 31.25, so 32 columns.
                var xCount = Mathf.CeilToInt(Width * (1 << s) / 128f);
                var yCount = Mathf.CeilToInt(Height * (1 << s) / 128f);
                for (var x0 = 0; x0 < xCount; x0++)
                    for (var y0 = 0; y0 < yCount; y0++)
                        if (NeedStarFieldIdMask(x0, y0, s) == 0)
                        {
                            // The block's version is the sum of the occupation versions of every
                            // starfield touching its padded rect, so a change in any one of them
                            // changes the sum.
                            int ver = 0;
                            var starId = StarFieldIdsInRect(x0, y0, s);
                            foreach (var starInfo in ConfigDataHelper.GDBDataLoader.GetGDBGalaxyInfo().Starfields)
                                if ((starId & (1ul << starInfo.Id)) != 0)
                                    ver += (((ProjectXPlayerContext)GameManager.Instance.PlayerContext).GetLBStarMapGuildOccupy().GetStarFieldGuildOccupyStaticInfoVersion(starInfo.Id));
                            if (!File.Exists(MapDataPath(s, x0, y0)))
                            {
                                scaleLevel = s;
                                x = x0;
                                y = y0;
                                version = ver;

                                return true;
                            }
                            if (VersionChanged(ver, s, x0, y0))
                            {
                                CleanVersionData(s, x0, y0);
                                scaleLevel = s;
                                x = x0;
                                y = y0;
                                version = ver;
                                return true;
                            }
                        }
            }
            return false;
        }

        /// <summary>
        /// A block with no saved key reads as 0, so a block whose summed version is 0 counts as
        /// unchanged once its file exists.
        /// </summary>
        public static bool VersionChanged(int version, int scaleLevel, int x, int y)
        {
            return PlayerPrefs.GetInt(GetMapBlockVersion(scaleLevel, x, y), 0) != version;
        }

        public static void SaveVersion(int version, int scaleLevel, int x, int y)
        {
            PlayerPrefs.SetInt(GetMapBlockVersion(scaleLevel, x, y), version);
            // Saving at once keeps the stored version in step with the file just written.
            PlayerPrefs.Save();
        }

        public static void CleanVersionData(int scaleLevel, int x, int y)
        {
            if (!Directory.Exists(m_dataPath))
                Directory.CreateDirectory(m_dataPath);
            var path = MapDataPath(scaleLevel, x, y);
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// 获取数据，尝试采用缓存，否则给出回调，调用异步读取
        /// </summary>
        /// <param name="scaleLevel"></param>
        /// <param name="xIndex"></param>
        /// <param name="yIndex"></param>
        /// <param name="data"></param>
        /// <param name="callBack">为空直接读取，否则异步读取，由回调方法保证数组数据异步读取完之后再使用</param>
        /// <returns>数据是否存在</returns>
        public static bool TryGetImageData(int scaleLevel, int xIndex, int yIndex, ref byte[] data, Action<byte[]> callBack = null)
        {
            if (!Directory.Exists(m_dataPath))
            {
                Directory.CreateDirectory(m_dataPath);
                return false;
            }
            if (!File.Exists(MapDataPath(scaleLevel, xIndex, yIndex)))
                return false;
            using (var stream = new FileStream(MapDataPath(scaleLevel, xIndex, yIndex), FileMode.Open))
            {
                if (stream.Length == 0)
                    return false;
                if (callBack != null)
                    stream.EndRead(stream.BeginRead(data, 0, data.Length,
                        async =>
                        {
                            callBack((byte[])async.AsyncState);
                        },
                        data));
                else
                    stream.Read(data, 0, data.Length);
            }
            return true;
        }

        /// <summary>
        /// 保存图片数据，只进行异步写入
        /// </summary>
        /// <param name="context"></param>
        /// <param name="mapType"></param>
        public static void SaveImageData(ColorByteArrayContext context, MapType mapType)
        {
            if (!Directory.Exists(m_dataPath))
                Directory.CreateDirectory(m_dataPath);
            using (var stream = new FileStream(MapDataPath(context.m_scaleLevel, context.m_x, context.m_y), FileMode.OpenOrCreate))
            {
                // The stream is disposed once the write has completed. The context is released
                // only in the completion callback.
                stream.EndWrite(stream.BeginWrite(context.m_byteArray, 0, context.m_byteArray.Length,
                    async =>
                    {
                        ((ColorByteArrayContext)async.AsyncState).Release();
                    },
                    context));
            }
        }

        /// <summary>
        /// For example level 2, block (3, 7) maps to
        /// "&lt;persistentDataPath&gt;/GuildMapData/2-3-7".
        /// </summary>
        private static string MapDataPath(int scaleLevel, int xIndex, int yIndex)
        {
            return string.Format("{0}/{1}-{2}-{3}", m_dataPath, scaleLevel, xIndex, yIndex);
        }

        /// <summary>
        /// Pads the map by 32 units on every side, matching the 32-unit effect radius used in
        /// Calculate. For example a rect 999.2 wide starting at x = 10 gives Width 1064 and
        /// LeftBottom.x -22.
        /// </summary>
        public static void SetMapBasicInfo(Rect rect)
        {
            LeftBottom = new Vector2(rect.xMin - 32, rect.yMin - 32);
            Width = Mathf.CeilToInt(rect.width) + 64;
            Height = Mathf.CeilToInt(rect.height) + 64;
        }

        public static void SetColorMap(Texture2D tex)
        {
            m_colors = tex.GetPixels();
        }

        /// <summary>
        /// 刷星域数据,并根据玩家工会变化
        /// </summary>
        /// <param name="solarSystemGuildMappingDict"></param>
        public static void RefreshStarFieldData(Dictionary<int, GuildAllianceId> solarSystemGuildMappingDict)
        {
            // If the player context is not the expected type, no starfield is marked as received,
            // but the occupation data is still applied below.
            var pc = GameManager.Instance.PlayerContext as ProjectXPlayerContext;
            if (pc != null)
            {
                foreach (var gDbStarfieldsSimpleInfo in ConfigDataHelper.GDBDataLoader.GetGDBGalaxyInfo().Starfields)
                {
                    var v = pc.GetLBStarMapGuildOccupy().GetStarFieldGuildOccupyStaticInfoVersion(gDbStarfieldsSimpleInfo.Id);
                    // Only a starfield with a version above 0 is treated as having data. Its bit
                    // lets blocks that touch it pass the NeedStarFieldIdMask check.
                    if (v > 0)
                    {
                        m_versionDict[gDbStarfieldsSimpleInfo.Id] = v;
                        SetStarfieldReqMask(gDbStarfieldsSimpleInfo.Id);
                    }
                }
            }
            SetOccupyInfo(solarSystemGuildMappingDict);
        }

        public static Color GetColorBySolarSystemId(int solarSystemId, MapType mapType)
        {
            // Force ids are stored one higher than palette indexes, and 0 means no owner. On the
            // alliance map an owned system with no alliance is white, and an unowned one is gray
            // (80/255) on both maps.
            if (mapType == MapType.Guild)
                return StarMapCommonData.Forces[solarSystemId].m_guildForce == 0 ? new Color(80f / 255, 80f / 255, 80f / 255, 1f) : ColorFromIndex(StarMapCommonData.Forces[solarSystemId].m_guildForce - 1);
            else
                return StarMapCommonData.Forces[solarSystemId].m_allianceForce == 0 ?
                StarMapCommonData.Forces[solarSystemId].m_guildForce == 0 ? new Color(80f / 255, 80f / 255, 80f / 255, 1f) : Color.white :
                ColorFromIndex(StarMapCommonData.Forces[solarSystemId].m_allianceForce - 1);
        }

        /// <summary>
        /// 设置缩放比例，返回是否是新的缩放等级
        /// </summary>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static bool SetMapScale(float scale)
        {
            // Width and Height must already be set by SetMapBasicInfo, because the block counts
            // are derived from them at the new level.
            var oldLevel = ScaleLevel;
            ScaleLevel = GetScaleLevel(scale);
            XBlockCount = Mathf.CeilToInt(Width * (1 << ScaleLevel) / 128f);
            YBlockCount = Mathf.CeilToInt(Height * (1 << ScaleLevel) / 128f);
            return oldLevel != ScaleLevel;
        }

        public static void SetLocalTransform(Transform transform, int xIndex, int yIndex)
        {
            // Shrinks each 128-pixel block by 2^level so it spans 128 / 2^level world units, then
            // centres it on its cell.
            transform.localScale = Vector3.one / (1 << ScaleLevel);
            transform.localPosition = BlockCenterPosition(xIndex, yIndex);
        }

        /// <summary>
        /// 得出方格中心点位于环宇的位置
        /// </summary>
        /// <param name="xIndex"></param>
        /// <param name="yIndex"></param>
        /// <returns></returns>
        public static Vector2 BlockCenterPosition(int xIndex, int yIndex)
        {
            // For example block x = 3 at level 1 is centred at LeftBottom.x + 3.5*128/2 =
            // LeftBottom.x + 224.
            return LeftBottom + new Vector2((xIndex + 0.5f) * 128 / (1 << ScaleLevel), (yIndex + 0.5f) * 128 / (1 << ScaleLevel));
        }

        public static ulong NeedStarFieldIdMask(int x, int y, int scaleLevel)
        {
            var rectStarIds = StarFieldIdsInRect(x, y, scaleLevel);
            // Non-zero means some starfield touching this block has not delivered data yet, so the
            // block is skipped for now.
            return rectStarIds & (~m_gotStarfieldMask);
        }

        public static Rect RequireDataRect(int x, int y, int scaleLevel)
        {
            // The block's world square grown by 32 units on each side, so stars just outside the
            // block still shade its edge. At level 0, block 0 gives x from LeftBottom.x - 32 with
            // width 192.
            return new Rect(LeftBottom.x + x * 128f / (1 << scaleLevel) - 32, LeftBottom.y + y * 128f / (1 << scaleLevel) - 32, 128f / (1 << scaleLevel) + 64, 128f / (1 << scaleLevel) + 64);
        }

        /// <summary>
        /// 根据方格中心坐标以及当前ScaleLevel级别，返回能填满方格的星域的Id掩码
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="scaleLevel"></param>
        /// <returns></returns>
        public static ulong StarFieldIdsInRect(int x, int y, int scaleLevel)
        {
            // Packs level, x and y into one cache key, which stays unique while x and y stay below
            // 2^14.
            var solarKey = (scaleLevel << 28) | (x << 14) | y;
            if (StarMapCommonData.CoveredDict.ContainsKey(solarKey))
                return StarMapCommonData.CoveredDict[solarKey];
            var rect = RequireDataRect(x, y, scaleLevel);
            // Solar systems are sorted by Z, so two searches bound the rows inside the rect, and
            // only X is tested in the loop. A -1 from either search means no system qualifies.
            var minIndex = StarMapCommonData.SearchFirstSolarSystemIndexForLocationZNotLessThan(rect.yMin, true);
            var maxIndex = StarMapCommonData.SearchLastSolarSystemIndexForLocationZNotMoreThan(rect.yMax, true);
            if (minIndex == -1 || maxIndex == -1)
            {
                StarMapCommonData.CoveredDict[solarKey] = 0;
                return 0;
            }
            ulong res = 0;

            for (var i = minIndex; i <= maxIndex; i++)
            {
                var info = StarMapCommonData.SolarSystemInfoListForPosZIncreasing[i];
                if (info.GLocationX >= rect.xMin && info.GLocationX <= rect.xMax)
                    res |= ((ulong)1) << info.OwnerStarfieldId;
            }
            // The result, including an empty mask of 0, is cached for good, so later calls for the
            // same block skip the search.
            StarMapCommonData.CoveredDict[solarKey] = res;
            return StarMapCommonData.CoveredDict[solarKey];
        }

        /// <summary>
        /// 公会下辖恒星均作用范围渐变
        /// </summary>
        public static void Calculate(ColorByteArrayContext context)
        {
            //采用三次方进行渐变
            const float effectWidth = 32f;
            const float sqrEffectWidth = effectWidth * effectWidth;
            const byte leastPower = 100;
            // Only systems inside the padded rect can reach the block's pixels, since the effect
            // radius equals the padding.
            var rect = RequireDataRect(context.m_x, context.m_y, context.m_scaleLevel);
            var selected = StarMapCommonData.Forces.Where(fp => rect.Contains(fp.Value.m_pos)).ToArray();
            var guildForceArray =
                selected.Select(fp => fp.Value.m_guildForce).Distinct().ToArray();
            // Systems with a guild but no alliance join the alliance pass under guild id + 2048,
            // so they shade by guild and stay apart from real alliance ids.
            var allianceForceArray = selected.Select(fp => fp.Value.m_allianceForce).Distinct().Union(selected.Where(fp => fp.Value.m_guildForce > 0 && fp.Value.m_allianceForce == 0).Select(fp => (ushort)(fp.Value.m_guildForce + 2048))).ToArray();
            var array = new ForceArray2D()
            {
                m_array = new uint[128, 128]
            };
            //每像素位置
            for (var x = 0; x < 128; x++)
                for (var y = 0; y < 128; y++)
                {
                    var tx256 = x;
                    var ty256 = y;
                    array.m_array[tx256, ty256] = 0;
                    ushort f = 0;
                    ushort force = 0;
                    byte totalValue = 0;
                    //公会
                    foreach (var item in guildForceArray)
                    {
                        if (item == 0) continue;
                        byte value = 0;
                        foreach (var fp in selected)
                        {
                            if (fp.Value.m_guildForce == item)
                            {
                                // The rect starts 32 units before the block, so adding effectWidth
                                // maps pixel (0, 0) to the block's own corner; each pixel spans
                                // 1/2^level units.
                                var pos = new Vector2(rect.xMin + effectWidth + (float)x / (1 << context.m_scaleLevel), rect.yMin + effectWidth + (float)y / (1 << context.m_scaleLevel));
                                var sqrDist = Vector2.SqrMagnitude(pos - fp.Value.m_pos);
                                if (sqrDist < sqrEffectWidth)
                                {
                                    var dist = Mathf.Sqrt(sqrDist);
                                    // Every system of the same force inside the radius adds to one
                                    // strength, and Merge makes nearby systems reinforce each
                                    // other.
                                    value = Merge(value, Grad(dist, effectWidth));
                                }
                            }
                        }
                        // The strongest force wins the pixel. Because the test is strict, an equal
                        // strength keeps the one met first in the array.
                        if (value > totalValue)
                        {
                            totalValue = value;
                            f = item;
                        }
                    }
                    // A strength below 100 leaves the pixel unowned. One system alone reaches 100
                    // only within about 8.6 units, since 255*(1 - d/32)^3 = 100 at d ≈ 8.58; at d
                    // = 10 it gives 82, and two such systems merge to 137.
                    if (totalValue < leastPower)
                        f = 0;
                    totalValue = 0;
                    //联盟
                    foreach (var item in allianceForceArray)
                    {
                        if (item == 0) continue;
                        byte value = 0;
                        foreach (var fp in selected)
                        {
                            if (item > 2048 ? fp.Value.m_guildForce + 2048 == item : fp.Value.m_allianceForce == item)
                            {
                                var pos = new Vector2(rect.xMin + effectWidth + (float)x / (1 << context.m_scaleLevel), rect.yMin + effectWidth + (float)y / (1 << context.m_scaleLevel));
                                var sqrDist = Vector2.SqrMagnitude(pos - fp.Value.m_pos);
                                if (sqrDist < sqrEffectWidth)
                                {
                                    var dist = Mathf.Sqrt(sqrDist);
                                    value = Merge(value, Grad(dist, effectWidth));
                                }
                            }
                        }
                        if (value > totalValue)
                        {
                            totalValue = value;
                            force = item;
                        }
                    }
                    if (totalValue < leastPower)
                        force = 0;
                    // Each pixel packs an alliance id from bit 13 and a guild id in the low 13
                    // bits (MaxAllianceCount and MaxGuildCount), which fill the 24 bits the bytes
                    // below keep. Alliance ids of 2048 or more are the guild-only markers and are
                    // left out, so only f is stored.
                    array.m_array[tx256, ty256] = (uint)((force < 2048) ? ((force << 13) | f) : f);
                }
            // Writes rows bottom-up with y in the outer loop, three bytes per pixel from high to
            // low, which matches the RGB24 format of the block texture.
            var i = 0;
            for (var y = 0; y < 128; y++)
                for (var x = 0; x < 128; x++)
                {
                    context.m_byteArray[i++] = (byte)((array.m_array[x, y] >> 16) & 0xff);
                    context.m_byteArray[i++] = (byte)((array.m_array[x, y] >> 8) & 0xff);
                    context.m_byteArray[i++] = (byte)(array.m_array[x, y] & 0xff);
                }
            // Marks the context ready for saving only after every byte has been written.
            context.m_isComplete = true;
        }

        public static Color ColorFromIndex(int index)
        {
            // The low 4 bits pick the palette entry and bits 4 to 7 fade it toward white in
            // sixteenths. For example index 0x23 gives colors[3]*14/16 + white*2/16.
            var color = m_colors[index & 0xf];
            return color * (16 - ((index >> 4) & 0xf)) / 16f + Color.white * ((index >> 4) & 0xf) / 16f;
        }

        /// <summary>
        /// 两个小于255的数重叠计算，层层渐变重叠的结果较大，均为1的计算结果，最大为255
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <returns></returns>
        private static byte Merge(byte b1, byte b2)
        {
            // Works like screen blending: each value acts as an opacity, so the result never falls
            // below either input and stays at most 255. For example 82 and 82 give 137.
            return (byte)((1 - (1 - b1 / 255f) * (1 - b2 / 255f)) * 255);
        }

        /// <summary>
        /// 渐变区间[0,1]
        /// </summary>
        /// <param name="distance"></param>
        /// <param name="reference"></param>
        /// <returns></returns>
        private static byte Grad(float distance, float reference)
        {
            // Cubic falloff from 255 at the star to 0 at the reference distance. For example d =
            // 16 of 32 gives 0.125*255 = 31.
            return (byte)(Mathf.Max(0, Mathf.Pow(1 - distance / reference, CalculatePower)) * 255);
        }

        public class StarArea
        {
            /// <summary>
            /// Mean position of the systems in one connected group.
            /// </summary>
            public Vector2 m_centerPosition;
            public int m_starCount;
        }

        /// <summary>
        /// 获取哪些已经被占领的势力是可以连在一起的，相当于算法中的连通图
        /// </summary>
        /// <param name="solarSystemIds"></param>
        /// <returns></returns>
        public static List<StarArea> CalculateAreas(List<int> solarSystemIds)
        {
            // Empties the list it is given: each loop takes the first remaining id, pulls in every
            // id reachable through a chain of close neighbours, and stores that group's mean
            // position and size.
            const float effectWidth = 32f;
            // A lone star's gradient falls to the gray level 80/255 at 32*ex ≈ 10.3 units, since
            // ex ≈ 0.32. Two stars therefore join when they are at most twice that apart, about
            // 20.5 units, so limSqr ≈ 421.
            var ex = 1f - Mathf.Pow(80f / 255, 1 / 3f);
            const float lim = effectWidth * 2; //区域大小为染色影响大小的两倍
            var limSqr = (lim * ex) * (lim * ex);
            var areas = new List<StarArea>();
            var pos = new List<Vector2>();
            while (solarSystemIds.Count > 0)
            {
                pos.Clear();
                var first = solarSystemIds[0];
                pos.Add(StarMapCommonData.Forces[first].m_pos);
                solarSystemIds.RemoveAt(0);
                FindNear(first, solarSystemIds, pos, limSqr);
                var total = Vector2.zero;
                foreach (var i in pos)
                {
                    total += i;
                }
                areas.Add(new StarArea()
                {
                    m_centerPosition = total / pos.Count,
                    m_starCount = pos.Count
                });
            }
            return areas;
        }

        /// <summary>
        /// 连通图中查询一段Id内的恒星关系
        /// </summary>
        /// <param name="index"></param>
        /// <param name="fromList"></param>
        /// <param name="toList"></param>
        /// <param name="sqrMaxDist"></param>
        private static void FindNear(int index, List<int> fromList, List<Vector2> toList, float sqrMaxDist)
        {
            // FindAll takes a snapshot of the neighbours; deeper calls may already have removed
            // some of them, which is why each one is checked with Contains first.
            var found = fromList.FindAll(i => Vector2.SqrMagnitude((StarMapCommonData.Forces[i].m_pos - StarMapCommonData.Forces[index].m_pos)) <= sqrMaxDist);
            foreach (var i in found)
            {
                if (!fromList.Contains(i))
                    continue;
                toList.Add(StarMapCommonData.Forces[i].m_pos);
                fromList.Remove(i);
                // Depth-first search: the neighbour's own neighbours are added next, so the group
                // grows by chains of short steps.
                FindNear(i, fromList, toList, sqrMaxDist);
            }
        }

        /// <summary>
        /// 设置恒星系的公会与联盟占领信息，并标记图片需要重新计算
        /// </summary>
        /// <param name="solarSystemGuildMappingDict"></param>
        public static void SetOccupyInfo(Dictionary<int, GuildAllianceId> solarSystemGuildMappingDict)
        {
            foreach (var item in solarSystemGuildMappingDict)
            {
                // Only systems listed in the dictionary are updated; all others keep their
                // previous guild and alliance ids.
                StarMapCommonData.Forces[item.Key].m_guildForce = solarSystemGuildMappingDict[item.Key].m_guildShortId;
                StarMapCommonData.Forces[item.Key].m_allianceForce = solarSystemGuildMappingDict[item.Key].m_allianceShortId;
            }
            // Any change in occupation marks the cached images as needing generation again.
            m_imagesAllCalculated = false;
        }

        /// <summary>
        /// Set false by SetOccupyInfo and true only by SetPictureGenCompleted.
        /// </summary>
        public static bool m_imagesAllCalculated;

        public static void SetPictureGenCompleted()
        {
            m_imagesAllCalculated = true;
        }

        #region 数据保存设置

        public static int XBlockCount { get; set; }
        public static int YBlockCount { get; set; }

        public static int Width { get; set; }
        public static int Height { get; set; }

        public static Vector2 LeftBottom { get; set; }

        public static int ScaleLevel { get; set; }

        public const int BlockWidth = 128;

        public const int BlockHeight = 128;

        public static TextureFormat TextureFormat
        {
            // Three bytes per pixel, matching the 24 bits Calculate writes for each pixel.
            get { return TextureFormat.RGB24; }
        }
        /// <summary>
        /// One bit per starfield id whose occupation data has arrived; it is cleared by InitData
        /// and set by RefreshStarFieldData.
        /// </summary>
        public static ulong m_gotStarfieldMask = 0;

        public const ushort MaxAllianceCount = 2048;  //11位
        public const ushort MaxGuildCount = 8192;  //13位

        private const int SqrEffectWidth = 32 * 32;

        private const int EffectWidth = 32;

        private const byte LeastPower = 100;

        /// <summary>
        /// Exponent of the falloff in Grad; 3 makes the strength drop steeply near the star.
        /// </summary>
        private const float CalculatePower = 3f;

        #endregion

        /// <summary>
        /// 初始化存储数据，数据版本变化时清除已保存的图片数据
        /// </summary>
        public static void InitData()
        {
            // When the stored data version differs from SlnVersion, every cached block file is
            // deleted, so TryGetUncalculatedBlock finds them all missing and rebuilds them.
            if (PlayerPrefs.GetInt(StrSlnVersion, 0) != SlnVersion)
            {
                if (!Directory.Exists(m_dataPath))
                    Directory.CreateDirectory(m_dataPath);
                var files = Directory.GetFiles(m_dataPath);
                foreach (var path in files)
                {
                    File.Delete(path);
                }
                PlayerPrefs.SetInt(StrSlnVersion, SlnVersion);
            }
            // Clearing the mask means no block counts as ready until RefreshStarFieldData marks
            // its starfields again.
            RestoreStarfieldReqMask();
            SetMapBasicInfo(StarMapCommonData.AllFieldInMap);
        }

        private static string GetMapBlockVersion(int scaleLevel, int x, int y)
        {
            return string.Format(StrMapBlockVersion, scaleLevel, x, y);
        }

        public static void RestoreStarfieldReqMask()
        {
            m_gotStarfieldMask = 0;
        }

        public static void SetStarfieldReqMask(int starFieldId)
        {
            m_gotStarfieldMask |= 1ul << starFieldId;
        }

        private const string StrSlnVersion = "SLN_VERSION";

        /// <summary>
        /// Changing this value discards every player's cached block files on the next InitData.
        /// </summary>
        public const int SlnVersion = 2; //数据版本
    }
}
