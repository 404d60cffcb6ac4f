/*
 * On Awake, uses each option's current text of the required Dropdown as a key into the default
 * string table and replaces the text with the result. Options whose lookup is null or empty keep
 * their text.
 */
using UnityEngine;
using UnityEngine.UI;
using EllaLio.ZendaNex.Runtime;

namespace EllaLio.ProjectX.Runtime.UI
{
    [RequireComponent(typeof(Dropdown))]
    public class UIDropDownLocalizationHelper : MonoBehaviour
    {
        private void Awake()
        {
            var dropDown = this.gameObject.GetComponent<Dropdown>();

            foreach (Dropdown.OptionData option in dropDown.options)
            {
                string localizedText = ZendaNex.Runtime.GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(option.text);
                if (!string.IsNullOrEmpty(localizedText))
                {
                    option.text = localizedText;
                }
            }
        }
    }
}
