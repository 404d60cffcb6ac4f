/*
 * Static helpers that turn a hired captain's state flags, wingman slot and birthday into display
 * strings taken from the string table.
 */
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class HireCaptainUIHelper
    {
        public static string GetNpcCaptainStateString(NpcCaptainState stateType, int wingmanIdx)
        {
            // Any wingman index other than -1 wins over the state flags and yields the intervene
            // text.
            if (wingmanIdx != -1)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcCaptainState_Intervene, new object[0]);
            }
            // Either the OnDuty or the WingManState flag gives the on-duty text; otherwise the
            // captain is shown as standby.
            if ((stateType & NpcCaptainState.OnDuty) != 0 || (stateType & NpcCaptainState.WingManState) != 0)
            {
                return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcCaptainState_OnDuty, new object[0]);
            }
            return StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_NpcCaptainState_Standby, new object[0]);
        }

        public static string GetCaptainBirthDayString(LBStaticHiredCaptain captain)
        {
            // The result is the string table prefix followed directly by the birthday in yyy/MM/dd
            // form.
            return $"{StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GalaxyAnnoPrefix, new object[0])}{captain.GetBirthDay():yyy/MM/dd}";
        }
    }
}
