/*
 * Shows one selectable language entry: UpdateItemData stores the language config and writes its
 * localized name to the label, and selecting the toggle raises EventOnLanguageItemClick with that
 * language type.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ProjectX.Common;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class UserSettingSwitchLanguageItemUIController : UIControllerBase
    {
        public event Action<LanguageType> EventOnLanguageItemClick;

        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public ToggleEx m_languageToggle;

        [AutoBind("./LanguageText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_languageText;

        private ConfigDataLanguageInfo m_languageTypeInfo;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            SetToggleValueChangedListener("m_languageToggle", OnLanguageToggleSelected);
        }

        private void OnLanguageToggleSelected(UIControllerBase obj, bool b)
        {
            // Only a switch to on is reported, so a toggle turning off when another language is
            // picked stays silent; m_languageTypeInfo must already be set by UpdateItemData.
            if (b && this.EventOnLanguageItemClick != null)
            {
                // upper callback
                this.EventOnLanguageItemClick(m_languageTypeInfo.LanguageType);
            }
        }

        public void UpdateItemData(ConfigDataLanguageInfo data)
        {
            m_languageTypeInfo = data;
            UpdateLanguageNameField();
        }

        private void UpdateLanguageNameField()
        {
            m_languageText.text = ConfigDataHelper.StringTableProvider.GetStringInDefaultStringTable(m_languageTypeInfo.NameStrKey);
        }

        public void Force2Select()
        {
            // Selection is made through the toggle itself, which leaves any event raising to the
            // toggle's value-changed handling.
            m_languageToggle.isOn = true;
        }
    }
}
