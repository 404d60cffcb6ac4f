/*
 * Shows a quest's completion text as a row of text pieces, where given phrases found in the text
 * are drawn with a separate highlighted template. SetQuestCompleteCondInfo cuts the text into
 * ordered plain and highlighted segments. It then fills one pooled object per segment, taking
 * plain segments from one pool and highlighted ones from the other. Both pools grow by cloning a
 * hidden template under the same parent, and they are reused on later calls, with unused entries
 * deactivated rather than destroyed.
 */
using System;
using System.Collections.Generic;
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI {
	public class QuestCompleteCondUIController : UIControllerBase {
		[AutoBind("")] public Transform m_ctrlTrans;
		[AutoBind("./CompleteCondRoot")]
		public GameObject m_completeCondTemp;
		[AutoBind("./CriticalCondRoot")]
		public GameObject m_criticalCompleteCondTemp;
		[AutoBind("./CompleteInfoRoot")] public Transform m_completeInfoTrans;

		private List<GameObject> m_completeCondUIObjList =
			new List<GameObject>();

		private List<GameObject> m_criticalCompleteCondUIObjList =
			new List<GameObject>();

		/// <summary>
		/// The two templates are only cloned, never shown; hiding them keeps them out of the
		/// laid-out row, and each clone is activated when it is taken from a pool.
		/// </summary>
		protected override void OnBindFiledsCompleted() {
			m_completeCondTemp.SetActive(false);
			m_criticalCompleteCondTemp.SetActive(false);
			base.OnBindFiledsCompleted();
		}

		/// <summary>
		/// The caller's phrase list is edited in place: phrases that are empty or absent from the
		/// text are removed, and the rest are reordered.
		/// </summary>
		public void SetQuestCompleteCondInfo(string completeStr,
				List<string> criticalStrList) {
			
			if (string.IsNullOrEmpty(completeStr)) {
				this.DisableAllUIObj();
				return;
			}
			
			for (int i = criticalStrList.Count - 1; i >= 0; i--) {
				if ((string.IsNullOrEmpty(criticalStrList[i])) ||
					(!completeStr.Contains(criticalStrList[i]))
				) {
					criticalStrList.RemoveAt(i);
				}
			}
			
			// Orders phrases by their first position in the full text, so the cutting loop below
			// walks the text left to right.
			criticalStrList.Sort((string a, string b) => {
				return completeStr.IndexOf(a) - completeStr.IndexOf(b);
			});
			
			List< KeyValuePair<string, bool>> splitCompleteStrList =
				new List<KeyValuePair<string, bool>>();
			
			// Each step emits any plain text before the phrase, then the phrase itself, and drops
			// both from completeStr. For "Kill 5 wolves near the river" with ["river", "wolves"],
			// the segments are "Kill 5 " plain, "wolves" highlighted, " near the " plain and
			// "river" highlighted, leaving an empty remainder.
			for (int i = 0; i < criticalStrList.Count; i++) {
				string criticalStr = criticalStrList[i];
				int index = completeStr.IndexOf(criticalStr);
				// An index of 0 means the phrase starts the remaining text, so no plain segment
				// comes before it.
				if (index > 0) {
					splitCompleteStrList.Add(
						new KeyValuePair<string, bool>(
							completeStr.Substring(0, index), false));
					splitCompleteStrList.Add(
						new KeyValuePair<string, bool>(criticalStr, true));
				} else {
					splitCompleteStrList.Add(
						new KeyValuePair<string, bool>(criticalStr, true));
				}
				completeStr = completeStr.Substring(index + criticalStr.Length);
			}

			// With no highlighted phrase, the whole text is shown as one plain entry; otherwise
			// any text left after the last highlighted phrase is shown as a plain entry.
			if (splitCompleteStrList.Count == 0 || !string.IsNullOrEmpty(completeStr)) {
				splitCompleteStrList.Add(
					new KeyValuePair<string,bool>(completeStr, false));
			}

			// Separate counters pick the next pooled object in each pool; after the loop they
			// equal the number of entries used.
			int completeCondUIObjIndex = 0;
			int criticalCompleteCondUIObjIndex = 0;
			
			foreach (KeyValuePair<string, bool> splitPair
				in splitCompleteStrList) {
				
				if (!splitPair.Value) {
					GameObject uiObj =
						GetOrCreateCompleteCondUIObj(
							completeCondUIObjIndex++ );
					Text txtComp =
						uiObj.transform.GetChild(0).GetComponent<Text>();
					txtComp.text = splitPair.Key;
				} else {
					GameObject uiObj =
						this.GetOrCreateCriticalCompleteCondUIObj(
							criticalCompleteCondUIObjIndex++ );
					Text txtComp =
						uiObj.transform.GetChild(0).GetComponent<Text>();
					txtComp.text = splitPair.Key;
				}
				
			}

			// Pooled objects beyond this call's count stay alive but hidden, ready for reuse.
			for (int i = completeCondUIObjIndex; 
				i < m_completeCondUIObjList.Count;
				i++) {
				
				m_completeCondUIObjList[i].SetActive(false);
			}
			
			for (int i = criticalCompleteCondUIObjIndex; 
				i < m_criticalCompleteCondUIObjList.Count;
				i++) {
				
				m_criticalCompleteCondUIObjList[i].SetActive(false);
			}
			
		}

		/// <summary>
		/// Moving the object to the last sibling on every fetch, in both pools, makes the display
		/// order under the shared parent follow the segment order as plain and highlighted objects
		/// interleave.
		/// </summary>
		private GameObject GetOrCreateCompleteCondUIObj(int index) {

			if (index < m_completeCondUIObjList.Count) {
				GameObject rsltObj = m_completeCondUIObjList[index];
				rsltObj.transform.SetAsLastSibling();
				rsltObj.SetActive(true);
				return rsltObj;
			} else {
				// The clone keeps its local layout because SetParent is called with false for
				// worldPositionStays.
				GameObject rsltObj = GameObject.Instantiate(m_completeCondTemp);
				rsltObj.transform.SetParent(m_completeInfoTrans, false);
				rsltObj.transform.SetAsLastSibling();
				rsltObj.SetActive(true);
				this.m_completeCondUIObjList.Add(rsltObj);
				return rsltObj;
			}
		}
		
		private GameObject GetOrCreateCriticalCompleteCondUIObj(int index) {

			if (index < m_criticalCompleteCondUIObjList.Count) {
				GameObject rsltObj = m_criticalCompleteCondUIObjList[index];
				rsltObj.transform.SetAsLastSibling();
				rsltObj.SetActive(true);
				return rsltObj;
			} else {
				GameObject rsltObj = GameObject.Instantiate(
					m_criticalCompleteCondTemp);
				rsltObj.transform.SetParent(m_completeInfoTrans, false);
				rsltObj.transform.SetAsLastSibling();
				rsltObj.SetActive(true);
				this.m_criticalCompleteCondUIObjList.Add(rsltObj);
				return rsltObj;
			}
		}

		/// <summary>
		/// Hides every pooled object without clearing the pools; used when there is no text to
		/// show.
		/// </summary>
		private void DisableAllUIObj() {
			foreach (GameObject uiObj in m_completeCondUIObjList) {
				uiObj.SetActive(false);
			}
			
			foreach (GameObject uiObj in m_criticalCompleteCondUIObjList) {
				uiObj.SetActive(false);
			}
		}
		
	}
}
