/*
 * Character chip schemes: lists schemes, reads the current index, writes one slot, unlocks a
 * scheme and switches the active one by index.
 */
using EllaLio.ConfigData;
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface ICharacterChipDataContainer
    {
        List<CharChipSchemeInfo> GetChipSchemeList();
        CharChipSchemeInfo GetChipSchemeByIndex(int index);

        int GetCurrSchemeIndex();

        void UpdateChipSlotInfo(CharChipSlotInfo info);

        void SchemeUnlock();

        void SwitchScheme(int index);
    }
}
