/*
 * Drives a character skill screen on top of UIControllerBase. After field binding it hides the
 * category template, looks up the overview and description controllers, and wires the close and
 * back buttons to the public events. CreateAllToggles then clones one category toggle per
 * PropertyCategory, each holding its skill type toggles. The lookup, selection and red point
 * methods walk the list it fills, so they need it to have run first. UpdateSkillTree shows one
 * skill tree at a time and parks the trees it replaces in a hidden pool, reusing them by skill
 * type ID instead of instantiating again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class CharacterSkillUIController : UIControllerBase
    {
        public event Action EventOnCloseButtonClick;
        public event Action EventOnBackButtonClick;

        /// <summary>
        /// State controller on the panel root; CreateMainWindowProcess plays its "Show" or "Close"
        /// state.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_panelStateCtrl;

        [AutoBind("./SkillPoint/FreeSkillPointCountText", AutoBindAttribute.InitState.NotInit, false)]
        public Text m_freeSkillPointCountText;

        [AutoBind("./CloseButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_closeButton;

        [AutoBind("./BackButton", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backButton;

        [AutoBind("./SkillTypeListPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_skillTypeListRoot;
        
        [AutoBind("./SkillTreeRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_skillTreeRoot;
        
        /// <summary>
        /// Template for category toggles: each category in CreateAllToggles is a clone of it,
        /// parented beside it, and the template stays inactive.
        /// </summary>
        [AutoBind("./ToggleScrollView/Viewport/SkillCategoryToggleGroup/CategoryPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_skillCategoryToggleTempObj;
        
        /// <summary>
        /// Skill type item inside the category template, cloned for the second and later skill
        /// types of a category.
        /// </summary>
        [AutoBind("./ToggleScrollView/Viewport/SkillCategoryToggleGroup/CategoryPrefab/SkillTypeToggleRoot/SkillItemPrefab", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_skillTypeToggle;
        
        /// <summary>
        /// Hidden parent for skill trees taken off screen, kept with m_unusedSkillTreeList so they
        /// can be shown again.
        /// </summary>
        [AutoBind("./UnusedSkillTreeRoot", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_unusedSkillTreeRoot;

        [AutoBind("./SkillOverViewPanel", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject m_skillOverViewRoot;
        
        /// <summary>
        /// One controller per non-None PropertyCategory, in enum order, filled only by
        /// CreateAllToggles and searched by category in the methods below.
        /// </summary>
        private List<CharacterSkillCategoryToggleUIController> m_skillCategoryToggleList = new List<CharacterSkillCategoryToggleUIController>();

        /// <summary>
        /// Tree currently under m_skillTreeRoot; null until the first UpdateSkillTree, then always
        /// the last tree shown.
        /// </summary>
        private CharacterSkillTreeUIController m_currSkillTree;

        /// <summary>
        /// Pool of trees replaced by UpdateSkillTree; an entry is removed when its skill type ID is
        /// requested again.
        /// </summary>
        private List<CharacterSkillTreeUIController> m_unusedSkillTreeList = new List<CharacterSkillTreeUIController>();

        private CharacterSkillOverViewUIController m_SkillOverViewCtrl;

        private SystemDescriptionController m_descriptionCtrl;

        /// <summary>
        /// Binding must finish before the base call so localized strings are set up; the later
        /// steps rely on the bound fields being assigned.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // Controllers under the overview panel are created before GetComponent reads one of
            // them, otherwise the lookup could find nothing.
            PrefabControllerCreater.CreateAllControllers(m_skillOverViewRoot);
            m_SkillOverViewCtrl =
                m_skillOverViewRoot.GetComponent<CharacterSkillOverViewUIController>();

            SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            SetButtonClickListener("m_backButton", OnBackButtonClick);

            // Null if no description controller exists below this object;
            // ShowOrHideSystemDescriptionButton checks for that.
            m_descriptionCtrl = GetComponentInChildren<SystemDescriptionController>();

            // 为防止重复实例化，将模板隐藏
            m_skillCategoryToggleTempObj.SetActive(false);
        }

        /// <summary>
        /// Every non-None category must be a key of the dictionary, otherwise the indexer throws; a
        /// null or empty list gives a category with no skill type toggles. Calling it twice adds a
        /// second set of toggles to the list and scene.
        /// </summary>
        public void CreateAllToggles(Dictionary<int, List<ConfigDataPassiveSkillTypeInfo>> m_skillCategoryToSkillTypeListInfoDict, Action<CharacterSkillCategoryToggleUIController> onCategoryToggleSelected, Action<int> onSkillTypeToggleSeleced)
        {
            foreach (PropertyCategory categoryType in Enum.GetValues(typeof(PropertyCategory)))
            {
                if (categoryType == PropertyCategory.PropertyCategory_None)
                {
                    continue;
                }
                // The clone is inactive like the template, so it is switched on after its
                // controllers exist and then parented with its local layout kept.
                var go = UnityEngine.Object.Instantiate(m_skillCategoryToggleTempObj);
                go.GetComponent<PrefabControllerCreater>().CreateAllControllers(true);
                go.SetActive(true);
                go.transform.SetParent(m_skillCategoryToggleTempObj.transform.parent, false);

                //CategoryToggle
                var skillCategoryToggle = go.GetComponent<CharacterSkillCategoryToggleUIController>();
                m_skillCategoryToggleList.Add(skillCategoryToggle);
                skillCategoryToggle.SetSkillCategory(categoryType);
                skillCategoryToggle.SetToggleName(StringFormatUtil.GetNameForPropertyCategory(categoryType));
                skillCategoryToggle.RegEventOnToggleSelected(onCategoryToggleSelected);

                //CategoryToggle下可能有多个SkillType
                var skillTypeListInfo = m_skillCategoryToSkillTypeListInfoDict[(int)categoryType];
                if (skillTypeListInfo != null && skillTypeListInfo.Count > 0)
                {
                    //CategoryItem预设体下还没有子节点，所以要先实例化SkillType预设体
                    foreach (var skillItemInfo in skillTypeListInfo)
                    {
                        GameObject skillItem;
                        // The first list entry, compared by reference, reuses the SkillItemPrefab
                        // already inside the new category clone; each later entry gets its own
                        // copy of m_skillTypeToggle under SkillTypeItemRoot. For three types, one
                        // existing item is reused and two are instantiated.
                        if (skillItemInfo == skillTypeListInfo[0])
                        {
                            skillItem = skillCategoryToggle.SkillItemPrefab;
                        }
                        else
                        {
                            skillItem = UnityEngine.Object.Instantiate(m_skillTypeToggle);
                            skillItem.SetActive(true);
                            skillItem.transform.SetParent(skillCategoryToggle.SkillTypeItemRoot.transform, false);
                        }
                        skillItem.GetComponent<PrefabControllerCreater>().CreateAllControllers(true);
                        //SkillTypeToggle
                        var skillTypeToggle = skillItem.GetComponent<CharacterSkillTypeToggleUIController>();
                        // Kept on the category controller so ClearToggleSelectedState and
                        // ClearSkillTypeToggleSelectedState can reset every type toggle.
                        skillCategoryToggle.m_skillTypeToggleList.Add(skillTypeToggle);
                        skillTypeToggle.SetSkillType(skillItemInfo.ID);
                        // The display name is looked up by NameStrKey in the default string table
                        // rather than used as given.
                        skillTypeToggle.SetSkillTypeNameText(GameManager.Instance.StringTableManager.GetStringInDefaultStringTable(skillItemInfo.NameStrKey));
                        skillTypeToggle.RegSkillTypeToggleEvent(onSkillTypeToggleSeleced);
                    }
                    //要手动关掉没有隐藏成功的item，避免点击关闭按钮时，又将其关掉了，导致第二次点击打开时位置又变了。
                    skillCategoryToggle.SkillTypeItemRoot.SetActive(false);
                }
            }
            //隐藏模板
            m_skillCategoryToggleTempObj.SetActive(false);
        }

        /// <summary>
        /// skillTreeObj must be a GameObject with a CharacterSkillTreeUIController, because the
        /// cast with as gives null for anything else and the new tree's GetComponent would fail.
        /// The type list panel is hidden and the tree root shown first.
        /// </summary>
        public void UpdateSkillTree(UnityEngine.Object skillTreeObj, Sprite skillTypeIcon, SkillTreeUIInfo skillTreeUIInfo,
            Action<ConfigDataPassiveSkillInfo> onSkillTreeNodeClick, Dictionary<int, List<ConfigDataPassiveSkillInfo>> skillType2SkillDic)
        {
            m_skillTypeListRoot.SetActive(false);
            m_skillTreeRoot.SetActive(true);

            //隐藏当前的技能树显示
            CharacterSkillTreeUIController targetSkillTree = null;
            // Same skill type as the tree already shown: that tree is reused and only switched on
            // again.
            if (m_currSkillTree != null && m_currSkillTree.SkillTreeTypeInfo.ID == skillTreeUIInfo.m_skillTypeInfo.ID)
            {
                targetSkillTree = m_currSkillTree;
                targetSkillTree.gameObject.SetActive(true);
            }
            else
            {
                if (m_currSkillTree != null)
                {
                    // The old tree moves under the hidden root before the search, so it joins the
                    // pool and can be found later by ID.
                    m_currSkillTree.transform.SetParent(m_unusedSkillTreeRoot.transform, false);
                    m_currSkillTree.gameObject.SetActive(false);
                    m_unusedSkillTreeList.Add(m_currSkillTree);
                }

                //从隐藏列表中找到需要显示的技能树示例，如果没有找到就实例化一个新的
                targetSkillTree = m_unusedSkillTreeList.Find(elem =>
                {
                    return elem.SkillTreeTypeInfo.ID == skillTreeUIInfo.m_skillTypeInfo.ID;
                });
                if (targetSkillTree != null)
                {
                    m_unusedSkillTreeList.Remove(targetSkillTree);
                    targetSkillTree.transform.SetParent(m_skillTreeRoot.transform, false);
                    targetSkillTree.gameObject.SetActive(true);
                }
                else
                {
                    // No pooled tree has this ID, so a new one is made; its controllers are
                    // created before GetComponent reads the tree controller.
                    var newSkillTreeObj = UnityEngine.Object.Instantiate(skillTreeObj) as GameObject;
                    PrefabControllerCreater.CreateAllControllers(newSkillTreeObj);
                    newSkillTreeObj.transform.SetParent(m_skillTreeRoot.transform, false);
                    newSkillTreeObj.SetActive(true);

                    targetSkillTree = newSkillTreeObj.GetComponent<CharacterSkillTreeUIController>();
                }
            }
            m_currSkillTree = targetSkillTree;

            //获取该技能树的所有技能信息
            skillType2SkillDic.TryGetValue(skillTreeUIInfo.m_skillTypeInfo.ID, out var skillInfoList);

            // The type info is set again even on a reused tree, so the ID check above keeps seeing
            // the current type.
            m_currSkillTree.SetSkillTreeTypeInfo(skillTreeUIInfo.m_skillTypeInfo);
            m_currSkillTree.SetSkillTreeIcon(skillTypeIcon);
            m_currSkillTree.SetSkillTreeName(skillTreeUIInfo.m_skillTreeName);
            m_currSkillTree.SetSkillLevelCountInfo(skillTreeUIInfo.m_currSkillLevelCount, skillTreeUIInfo.m_maxSkillLevelCount);
            m_currSkillTree.SetSkillLearningInfo(skillTreeUIInfo.m_skillTreeLearningInfoList, skillInfoList);
            m_currSkillTree.SetSkillGenericName(skillTreeUIInfo.m_skillTreeLearningInfoList);
            m_currSkillTree.RegEventOnSkillTreeNodeClick(onSkillTreeNodeClick);
        }

        public void SetFreeSkillPointCount(int count)
        {
            m_freeSkillPointCountText.text = count.ToString();
        }

        /// <summary>
        /// Linear search over the category list; returns null before CreateAllToggles or for a
        /// category with no toggle, such as PropertyCategory_None.
        /// </summary>
        public CharacterSkillCategoryToggleUIController GetCategoryToggleCtrl(PropertyCategory category)
        {
            foreach (var toggleCtrl in SkillCategoryToggleList)
            {
                if (toggleCtrl.SkillCategory == category)
                {
                    return toggleCtrl;
                }
            }
            return null;
        }

        /// <summary>
        /// Flips isOn of the matching toggle rather than setting it, so two calls for the same
        /// category restore the first state.
        /// </summary>
        public void SetSelectedToggle(PropertyCategory category)
        {
            foreach (var toggleCtrl in SkillCategoryToggleList)
            {
                if (toggleCtrl.SkillCategory == category)
                {
                    toggleCtrl.m_toggle.isOn = !toggleCtrl.m_toggle.isOn;
                }
            }
        }

        /// <summary>
        /// Requires CreateAllToggles to have run for each non-None key, because the toggle returned
        /// by GetCategoryToggleCtrl is used without a null check. A category gets true plus the IDs
        /// of its skill types that have at least one skill listed in skillType2SkillDic; types
        /// missing from that dictionary or with empty lists are left out.
        /// </summary>
        public void SetToggleRedPoint(Dictionary<int, List<ConfigDataPassiveSkillTypeInfo>> category2TypeDic,
            Dictionary<int, List<ConfigDataPassiveSkillInfo>> skillType2SkillDic)
        {
            foreach (var kvPair in category2TypeDic)
            {
                var category = kvPair.Key;
                if (category == (int)PropertyCategory.PropertyCategory_None)
                {
                    continue;
                }
                var toggleCtrl = GetCategoryToggleCtrl((PropertyCategory)category);

                var isHide = false;
                var typeIds = new List<int>();
                foreach (var typeInfo in kvPair.Value)
                {
                    if (skillType2SkillDic.TryGetValue(typeInfo.ID, out var skillInfoList) && skillInfoList.Count > 0)
                    {
                        isHide = true;
                        typeIds.Add(typeInfo.ID);
                    }
                }
                toggleCtrl.ShowRedPoint(isHide, typeIds);
            }
        }

        public void ShowOrHideSystemDescriptionButton(bool isShow)
        {
            if (m_descriptionCtrl != null)
            {
                m_descriptionCtrl.ShowOrHideButton(isShow);
            }
        }

        /// <summary>
        /// Resets every category toggle, collapses its skill type items, and turns off every skill
        /// type toggle under it.
        /// </summary>
        public void ClearToggleSelectedState()
        {
            foreach (var toggleCtrl in m_skillCategoryToggleList)
            {
                //CategoryItem
                toggleCtrl.gameObject.GetComponent<ToggleEx>().isOn = false;
                //把SkillType折叠起来
                toggleCtrl.SkillTypeItemRoot.SetActive(false);
                //SkillTypeItem
                foreach (var skillTypeToggleCtrl in toggleCtrl.m_skillTypeToggleList)
                {
                    skillTypeToggleCtrl.gameObject.GetComponent<ToggleEx>().isOn = false;
                }
            }
        }

        /// <summary>
        /// Only the given category is turned on. SwitchToggleState gets true only when that
        /// category's root is not open yet; an open one and all others get false. Example: category
        /// A closed → A gets true, B gets false; A already open → both get false.
        /// </summary>
        public void UpdateCategoryToggleSelectState(PropertyCategory category)
        {
            foreach (var toggleCtrl in SkillCategoryToggleList)
            {
                toggleCtrl.m_toggle.isOn = (toggleCtrl.SkillCategory == category);
                toggleCtrl.SwitchToggleState(toggleCtrl.SkillCategory == category && !toggleCtrl.IsCategoryRootOpen());
            }
        }

        /// <summary>
        /// Like ClearToggleSelectedState but leaves category toggles and their expanded state as
        /// they are.
        /// </summary>
        public void ClearSkillTypeToggleSelectState()
        {
            foreach (var toggleCtrl in m_skillCategoryToggleList)
            {
                //SkillTypeItem
                foreach (var skillTypeToggleCtrl in toggleCtrl.m_skillTypeToggleList)
                {
                    skillTypeToggleCtrl.gameObject.GetComponent<ToggleEx>().isOn = false;
                }
            }
        }

        /// <summary>
        /// Releases the close event subscribers, clears each category toggle, the shown tree and
        /// each pooled tree, then the base controller.
        /// </summary>
        public override void Clear()
        {
            EventOnCloseButtonClick = null;

            foreach (var toggleCtrl in m_skillCategoryToggleList)
            {
                toggleCtrl.Clear();
            }
            if (m_currSkillTree != null)
            {
                m_currSkillTree.Clear();
            }
            foreach (var skillTreeCtrl in m_unusedSkillTreeList)
            {
                skillTreeCtrl.Clear();
            }

            base.Clear();
        }

        /// <summary>
        /// Button callback set in OnBindFiledsCompleted; raises EventOnCloseButtonClick only if
        /// something is subscribed.
        /// </summary>
        void OnCloseButtonClick(UIControllerBase ctrl)
        {
            if (EventOnCloseButtonClick != null)
            {
                EventOnCloseButtonClick();
            }
        }

        protected void OnBackButtonClick(UIControllerBase uCtrl)
        {
            if (this.EventOnBackButtonClick != null)
            {
                this.EventOnBackButtonClick();
            }
        }

        // Generated UIProcess

        public UIProcess CreateMainWindowProcess(
            bool isShow,
            bool immediateComplete = false,
            bool allowToRefreshSameState = true,
            UIProcess.ProcessExecMode mode = UIProcess.ProcessExecMode.Parallel)
        {
            var effectToPlay = new UIPlayingEffectInfo(
                m_panelStateCtrl,
                isShow ? "Show" : "Close",
                immediateComplete,
                allowToRefreshSameState);

            return UIProcessFactory.CreateCommonUIStateEffectProcess(mode, effectToPlay);
        }

        #region class SkillTreeUIInfo

        public class SkillCategoryToggleUIInfo
        {
            public PropertyCategory m_skillCategory;
            public string m_toggleName;
            public int m_currSkillLevelCount;
            public int m_maxSkillLevelCount;
        }

        public class SkillTypeItemUIInfo
        {
            public int m_skillType;

            public string m_skillTypeItemName;

            public Sprite m_skillTypeIcon;

            public int m_currSkillLevelCount;

            public int m_maxSkillLevelCount;
        }

        /// <summary>
        /// Input to UpdateSkillTree: m_skillTypeInfo.ID selects the tree to reuse and keys
        /// skillType2SkillDic, and the level counts and learning list are passed to the tree.
        /// </summary>
        public class SkillTreeUIInfo
        {
            public ConfigDataPassiveSkillTypeInfo m_skillTypeInfo;

            public string m_skillTreeName;

            public int m_currSkillLevelCount;
            public int m_maxSkillLevelCount;

            public List<CharacterSkillTreeUIController.SkillLearningInfoForSkillTree> m_skillTreeLearningInfoList;
        }
        #endregion //SkillTreeUIInfo

        #region Controller Properties

        public List<CharacterSkillCategoryToggleUIController> SkillCategoryToggleList
        {
            get
            {
                return m_skillCategoryToggleList;
            }
        }

        /// <summary>
        /// The tree last shown by UpdateSkillTree, or null before the first call.
        /// </summary>
        public CharacterSkillTreeUIController SkillTreeCtrl
        {
            get
            {
                return m_currSkillTree;
            }
        }

        public CharacterSkillOverViewUIController SkillOverViewCtrl
        {
            get
            {
                return m_SkillOverViewCtrl;
            }
        }

        #endregion Controller Properties
    }
}
