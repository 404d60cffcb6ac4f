/*
 * Holds references to a row object and its title and value texts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class PropItem
    {
        public GameObject m_gameObject;
        public Text m_title;
        public Text m_value;
    }
}
