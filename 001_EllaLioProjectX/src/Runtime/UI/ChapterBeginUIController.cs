/*
 * Keeps two text lines hidden from the moment field binding completes, and shows them only when
 * ShowLine supplies their text, so no placeholder text appears first.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ChapterBeginUIController : UIControllerBase
    {
        [AutoBind("./Group/TextLine1", AutoBindAttribute.InitState.NotInit, false)]
        private Text TextLine1;

        [AutoBind("./Group/TextLine2", AutoBindAttribute.InitState.NotInit, false)]
        private Text TextLine2;

        protected override void OnBindFiledsCompleted()
        {
            base.OnBindFiledsCompleted();
            TextLine1.gameObject.SetActive(false);
            TextLine2.gameObject.SetActive(false);
        }

        /// <summary>
        /// The text is set before activation, so each line first shows the new string. Both lines
        /// always appear together, even when one string is empty.
        /// </summary>
        public void ShowLine(string line1, string line2)
        {
            TextLine1.text = line1;
            TextLine2.text = line2;

            TextLine1.gameObject.SetActive(true);
            TextLine2.gameObject.SetActive(true);
        }
    }
}
