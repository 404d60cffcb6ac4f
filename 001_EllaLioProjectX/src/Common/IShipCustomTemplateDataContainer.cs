/*
 * Declares an index-addressed list of custom ship templates. AddTemplate returns a template info,
 * while renaming and removing address a template by index.
 */
using System.Collections.Generic;

namespace EllaLio.ProjectX.Common
{
    public interface IShipCustomTemplateDataContainer
    {
        List<ShipCustomTemplateInfo> GetTemplateList();
        ShipCustomTemplateInfo GetTemplateByIndex(int index);
        void UpdateTemplateName(int index, string name);
        void RemoveTemplate(int index);
        ShipCustomTemplateInfo AddTemplate(ShipCustomTemplateInfo info);
    }
}
