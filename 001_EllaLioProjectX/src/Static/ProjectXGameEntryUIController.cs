/*
 * Drives an entry screen whose widgets are bound by path to children of the entry prefab. It shows
 * or hides a progress bar and fills one randomly chosen group of text lines into the children of
 * TextRoot and AuthorText.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Static
{
    public class ProjectXGameEntryUIController : UIControllerBase
    {
        [AutoBind("EntryUIPrefab/Msg", AutoBindAttribute.InitState.NotInit, false)]
        public Text Msg;
        [AutoBind("EntryUIPrefab/ProcessBar", AutoBindAttribute.InitState.NotInit, false)]
        public Slider ProcessBar;
        [AutoBind("EntryUIPrefab/TextRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject TextRoot;
        [AutoBind("EntryUIPrefab/TextRoot/AuthorText", AutoBindAttribute.InitState.NotInit, false)]
        public Text AuthorText;
        [AutoBind("EntryUIPrefab/UpdateUIPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController UpdateUIStateCtr;
        public void SetMsg(string msg) { }
        /// <summary>
        /// The value is written whether or not the bar is shown, so a hidden bar keeps the latest
        /// value.
        /// </summary>
        public void SetProcessBar(bool enable, float value)
        {
            ProcessBar.gameObject.SetActive(enable);
            ProcessBar.value = value;
        }
        public void UpdateEntryUIText(string[][] entryUIText)
        {
            // The integer Range excludes its upper bound, so the index falls in 0 to Length - 1.
            int groupIndex = Random.Range(0, entryUIText.Length);
            string[] lines = entryUIText[groupIndex];
            int childCount = TextRoot.transform.childCount;
            // A group with more lines than TextRoot has children changes nothing on screen.
            if (lines.Length > childCount)
            {
                return;
            }
            int index = 0;
            while (index < lines.Length - 1)
            {
                Text lineText = TextRoot.transform.GetChild(index).GetComponent<Text>();
                lineText.text = lines[index];
                lineText.gameObject.SetActive(true);
                index++;
            }
            // The index carries on from where the first loop stopped.
            while (index < childCount - 1)
            {
                TextRoot.transform.GetChild(index).gameObject.SetActive(false);
                index++;
            }
            // The last line of the group is the author line, not one of TextRoot's children.
            AuthorText.text = lines[lines.Length - 1];
        }
    }
}
