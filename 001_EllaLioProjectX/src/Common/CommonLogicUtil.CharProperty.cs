using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public static partial class CommonLogicUtil
    {
        /// <summary>
        /// The character's base property of one category (attack, defence, electron, drive), the
        /// same ids LogicBlockCharacterBasicPropertiesBase reads; PropertyCategory_None and unknown
        /// categories give the enum's default id.
        /// </summary>
        public static PropertiesId GetCharBasePropertyIdByPropertyCategory(PropertyCategory category)
        {
            switch (category)
            {
                case PropertyCategory.PropertyCategory_Attack:
                    return PropertiesId.PropertiesId_CharactorAttack_Base;
                case PropertyCategory.PropertyCategory_Defence:
                    return PropertiesId.PropertiesId_CharactorDefence_Base;
                case PropertyCategory.PropertyCategory_Electron:
                    return PropertiesId.PropertiesId_CharactorElectron_Base;
                case PropertyCategory.PropertyCategory_Drive:
                    return PropertiesId.PropertiesId_CharactorDrive_Base;
                default:
                    return default(PropertiesId);
            }
        }

        /// <summary>
        /// For configs that keep the category as its number.
        /// </summary>
        public static PropertiesId GetCharBasePropertyIdByPropertyCategory(int category)
        {
            return GetCharBasePropertyIdByPropertyCategory((PropertyCategory)category);
        }
    }
}
