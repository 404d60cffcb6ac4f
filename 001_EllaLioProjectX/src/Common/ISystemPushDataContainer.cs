/*
 * Declares one call that stores a player's client OS type, push token and language together.
 */
namespace EllaLio.ProjectX.Common
{
    public interface ISystemPushDataContainer
    {
        void UpdatePlayerSystemPushInfo
        (
            ClientOSType osType,
            string pushToken,
            EllaLio.ConfigData.LanguageType languageType
        );
    }
}
