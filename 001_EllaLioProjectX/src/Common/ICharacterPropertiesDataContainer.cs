/*
 * Character properties: an int pool of free basic points and a float value per PropertiesId.
 */
using EllaLio.ConfigData;

namespace EllaLio.ProjectX.Common
{
    public interface ICharacterPropertiesDataContainer
    {
        int GetFreeBasicProperties();
        void UpdateFreeBasicProperties(int value);

        float GetBasicPropertiesById(PropertiesId propertiesId);
        void UpdateBasicPropertiesById(PropertiesId propertiesId, float value);
    }
}
