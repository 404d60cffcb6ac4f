/*
 * Extension methods unpack two packed int fields shared by three logo info types. LayerId holds
 * the background and painting ids, and LayerColor holds their color ids; in both, the background
 * value sits above bit 16 and the painting value in the low 16 bits. LogoHelper itself only
 * declares enums and small data holders for logo usage, layer position, and a cost paired with its
 * currency.
 */
using EllaLio.ProjectX.Common;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public static class LogoInfoExt
    {

        /// <summary>
        /// Example: a LayerId of 0x00030005 gives a background id of 3 here, and a painting id of 5
        /// from GetPaintingId.
        /// </summary>
        public static int GetBgId(this Protocol.ProGuildLogoInfo logoInfo)
        {
            return logoInfo.LayerId >> 16;
        }

        public static int GetPaintingId(this Protocol.ProGuildLogoInfo logoInfo)
        {
            return logoInfo.LayerId & 0xFFFF;
        }

        /// <summary>
        /// Uses the same split as the ids: LayerColor &gt;&gt; 16 is the background color id, and
        /// LayerColor &amp; 0xFFFF is the painting color id.
        /// </summary>
        public static int GetBgColor(this Protocol.ProGuildLogoInfo logoInfo)
        {
            return logoInfo.LayerColor >> 16;
        }

        public static int GetPaintingColor(this Protocol.ProGuildLogoInfo logoInfo)
        {
            return logoInfo.LayerColor & 0xFFFF;
        }

        /// <summary>
        /// The AllianceLogoInfo and GuildLogoInfo overloads repeat the same bit layout, so all
        /// three types decode identically.
        /// </summary>
        public static int GetBgId(this AllianceLogoInfo logoInfo)
        {
            return logoInfo.LayerId >> 16;
        }

        public static int GetPaintingId(this AllianceLogoInfo logoInfo)
        {
            return logoInfo.LayerId & 0xFFFF;
        }

        public static int GetBgColor(this AllianceLogoInfo logoInfo)
        {
            return logoInfo.LayerColor >> 16;
        }

        public static int GetPaintingColor(this AllianceLogoInfo logoInfo)
        {
            return logoInfo.LayerColor & 0xFFFF;
        }

        public static int GetBgId(this GuildLogoInfo logoInfo)
        {
            return logoInfo.LayerId >> 16;
        }

        public static int GetPaintingId(this GuildLogoInfo logoInfo)
        {
            return logoInfo.LayerId & 0xFFFF;
        }

        public static int GetBgColor(this GuildLogoInfo logoInfo)
        {
            return logoInfo.LayerColor >> 16;
        }

        public static int GetPaintingColor(this GuildLogoInfo logoInfo)
        {
            return logoInfo.LayerColor & 0xFFFF;
        }
    }

    public class LogoHelper
    {
        public enum LogoUsageType
        {
            Guild,
            Alliance
        }

        public enum LogoPositionType
        {
            BG,
            Painting
        }

        public class LogoInfo
        {
            public LogoUsageType Type { get; set; }

            public int BgId { get; set; }

            public int PaintingId { get; set; }

            public int BgColorId { get; set; }

            public int PaintingColorId { get; set; }
        }

        public class CostButtonInfo
        {
            public CommonUIUtil.CostCurrencyType CurrencyType { get; set; }

            public int Cost { get; set; }

            /// <summary>
            /// Looks up the currency icon from CurrencyType each time it is called.
            /// </summary>
            public string GetLogo()
            {
                return CommonUIUtil.GetCurrencyLogo(CurrencyType);
            }
        }
    }
}
