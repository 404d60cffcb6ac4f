/*
 * Shows a panel of auction buy filter buttons in three groups (rank, sub-rank and size) and keeps
 * one combined flag value of the current choices. Each group has one button per flag plus an "All"
 * button keyed by the OR of that group's flags. A click toggles bits in the stored value, repaints
 * the affected buttons through their state controllers and raises EventOnFilterChange with the new
 * value. Callers seed the value and the visuals with SetAllFilterButtonState and get the
 * show/close animation from GetFilterUIProcess. OnBindFiledsCompleted must run first, because it
 * builds the lookup table that every repaint uses.
 */
using EllaLio.ZendaNex.Runtime.Prefab;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ConfigData;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class ItemFilterUIController : UIControllerBase
    {
        #region events

        /// <summary>
        /// Uses explicit add/remove over a private delegate field, so the class itself can
        /// null-check and invoke that field in OnBackGroundClick.
        /// </summary>
        public event Action EventOnBackGroundButtonClick
        {
            add
            {
                EventOnBackGroundButtonClickField += value;
            }
            remove
            {
                EventOnBackGroundButtonClickField -= value;
            }
        }
        /// <summary>
        /// Backing delegate for EventOnBackGroundButtonClick; it stays null until something
        /// subscribes.
        /// </summary>
        private Action EventOnBackGroundButtonClickField;

        /// <summary>
        /// Raised after a filter button click, with the whole updated flag set rather than just the
        /// flag that changed.
        /// </summary>
        public event Action<AuctionBuyItemFilterType> EventOnFilterChange
        {
            add
            {
                EventOnFilterChangeField += value;
            }
            remove
            {
                EventOnFilterChangeField -= value;
            }
        }
        /// <summary>
        /// Backing delegate for EventOnFilterChange. Every click handler checks it for null before
        /// doing anything, so with no subscriber a click changes neither the stored filter nor the
        /// buttons.
        /// </summary>
        private Action<AuctionBuyItemFilterType> EventOnFilterChangeField;

        #endregion


        /// <summary>
        /// Maps the int value of a single flag, or of a whole group's OR mask, to the state
        /// controller of the matching button. It is built once in OnBindFiledsCompleted, and a
        /// value with no entry gets no visual update.
        /// </summary>
        Dictionary<int, CommonUIStateController> m_buttonStateDic = null;


        /// <summary>
        /// Holds the isShow argument of the last GetFilterUIProcess call and is false before the
        /// first call. It is not tied to whether the returned process has actually played.
        /// </summary>
        bool m_isShow = false;

        /// <summary>
        /// Combined flags chosen across all three groups. SetAllFilterButtonState replaces it, and
        /// the click path changes only the bits of the clicked group.
        /// </summary>
        AuctionBuyItemFilterType m_currAuctionFilter;

        /// <summary>
        /// True when every bit of containFilterType is set in sourceFilterType. For example, source
        /// T1|T2 with contain T1 gives true, while contain T1|T3 gives false because T3 is missing.
        /// This is why a group's "All" button counts as selected only when every member of that
        /// group is set.
        /// </summary>
        static public bool HasItemFilterType(AuctionBuyItemFilterType sourceFilterType, AuctionBuyItemFilterType containFilterType)
        {
            return (sourceFilterType & containFilterType) == containFilterType;
        }


        /// <summary>
        /// State names for the SortPanel controller, passed as the panelState argument of
        /// GetFilterUIProcess. Normal is that argument's default.
        /// </summary>
        public const string SortPanelStateNormal = "Normal";
        public const string SortPanelStateOnlyTech = "Shade";
        public const string SortPanelStateWithOutSize = "Shade01";
        public const string SortPanelStateWithOutTech = "Shade01";


        /// <summary>
        /// Root controller of this view. It is switched between "Show" and "Close", and is put into
        /// "Close" at bind time.
        /// </summary>
        [AutoBind("./", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStateCtrl;



        /// <summary>
        /// Full-background button. Its click is only forwarded to EventOnBackGroundButtonClick, and
        /// nothing in this class closes the panel in response.
        /// </summary>
        [AutoBind("./BackGroundImge", AutoBindAttribute.InitState.NotInit, false)]
        public ButtonEx m_backGroundButton;



        /// <summary>
        /// Controller for the sort panel layout. It receives the panelState string when the
        /// show/close process is built.
        /// </summary>
        [AutoBind("./SortPanel", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_commonUIStatePanelMode;


        /// <summary>
        /// Rank group buttons. Each one shares its bind path with a state controller declared
        /// further down, so a single object both takes the click and shows the Select/Unselect
        /// state.
        /// </summary>
        [AutoBind("./SortPanel/RankGroup/All", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_allRankFilterButton;

        [AutoBind("./SortPanel/RankGroup/T1", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_rankT1FilterButton;

        [AutoBind("./SortPanel/RankGroup/T2", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_rankT2FilterButton;

        [AutoBind("./SortPanel/RankGroup/T3", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_rankT3FilterButton;



        [AutoBind("./SortPanel/SubRankGroup/All", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_allSubRankFilterButton;


        [AutoBind("./SortPanel/SubRankGroup/R1", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_subRankR1FilterButton;

        [AutoBind("./SortPanel/SubRankGroup/R2", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_subRankR2FilterButton;

        [AutoBind("./SortPanel/SubRankGroup/R3", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_subRankR3FilterButton;

        [AutoBind("./SortPanel/SubRankGroup/R4", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_subRankR4FilterButton;

        [AutoBind("./SortPanel/SubRankGroup/R5", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_subRankR5FilterButton;


        [AutoBind("./SortPanel/SizeGroup/All", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_allSizeFilterButton;

        [AutoBind("./SortPanel/SizeGroup/S", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_sizeSFilterButton;

        [AutoBind("./SortPanel/SizeGroup/M", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_sizeMFilterButton;

        [AutoBind("./SortPanel/SizeGroup/L", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_sizeLFilterButton;

        [AutoBind("./SortPanel/SizeGroup/N", AutoBindAttribute.InitState.NotInit, false)]
        public UnityEngine.UI.Button m_sizeNFilterButton;


        /// <summary>
        /// State controllers on the same objects as the buttons above. They are reached only
        /// through m_buttonStateDic, keyed by flag value.
        /// </summary>
        [AutoBind("./SortPanel/RankGroup/All", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allRankFilterStateCtrl;

        [AutoBind("./SortPanel/RankGroup/T1", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rankT1FilterStateCtrl;

        [AutoBind("./SortPanel/RankGroup/T2", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rankT2FilterStateCtrl;

        [AutoBind("./SortPanel/RankGroup/T3", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_rankT3FilterStateCtrl;



        [AutoBind("./SortPanel/SubRankGroup/All", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allSubRankFilterStateCtrl;


        [AutoBind("./SortPanel/SubRankGroup/R1", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankR1FilterStateCtrl;

        [AutoBind("./SortPanel/SubRankGroup/R2", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankR2FilterStateCtrl;

        [AutoBind("./SortPanel/SubRankGroup/R3", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankR3FilterStateCtrl;

        [AutoBind("./SortPanel/SubRankGroup/R4", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankR4FilterStateCtrl;

        [AutoBind("./SortPanel/SubRankGroup/R5", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_subRankR5FilterStateCtrl;


        [AutoBind("./SortPanel/SizeGroup", AutoBindAttribute.InitState.NotInit, false)]
        public GameObject SizeFilterStateGameObj;



        [AutoBind("./SortPanel/SizeGroup/All", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_allSizeFilterStateCtrl;

        [AutoBind("./SortPanel/SizeGroup/S", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sizeSFilterStateCtrl;

        [AutoBind("./SortPanel/SizeGroup/M", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sizeMFilterStateCtrl;

        [AutoBind("./SortPanel/SizeGroup/L", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sizeLFilterStateCtrl;

        [AutoBind("./SortPanel/SizeGroup/N", AutoBindAttribute.InitState.NotInit, false)]
        public CommonUIStateController m_sizeNFilterStateCtrl;




        /// <summary>
        /// Runs after the AutoBind fields are filled. It sets the starting state, hooks every
        /// button to its handler, and builds the flag-to-controller table that the repaint methods
        /// need.
        /// </summary>
        protected override void OnBindFiledsCompleted()
        {
            // Assigned before the base call, so the flag is already set when the base
            // implementation runs.
            AutoInitLocalizedString = true;
            base.OnBindFiledsCompleted();

            // The panel starts in "Close", which matches m_isShow starting as false.
            m_commonUIStateCtrl.SetToUIStateExtra("Close", true, true);

            // Each string passed here is exactly the name of one of the button fields declared
            // above, paired with the handler for that button.
            SetButtonClickListener("m_backGroundButton", OnBackGroundClick);



            // Rank group: the "All" button and T1 to T3, each sending its own flag or group mask
            // to SetNewFilterByChangingFilter.
            SetButtonClickListener("m_allRankFilterButton", OnAllRankFilterButtonClick);

            SetButtonClickListener("m_rankT1FilterButton", OnT1RankFilterButtonClick);

            SetButtonClickListener("m_rankT2FilterButton", OnT2RankFilterButtonClick);

            SetButtonClickListener("m_rankT3FilterButton", OnT3RankFilterButtonClick);



            // Sub-rank group: the "All" button and R1 to R5.
            SetButtonClickListener("m_allSubRankFilterButton", OnAllSubRankFilterButtonClick);


            SetButtonClickListener("m_subRankR1FilterButton", OnR1SubRankFilterButtonClick);

            SetButtonClickListener("m_subRankR2FilterButton", OnR2SubRankFilterButtonClick);

            SetButtonClickListener("m_subRankR3FilterButton", OnR3SubRankFilterButtonClick);

            SetButtonClickListener("m_subRankR4FilterButton", OnR4SubRankFilterButtonClick);

            SetButtonClickListener("m_subRankR5FilterButton", OnR5SubRankFilterButtonClick);


            // Size group: the "All" button and S, M, L and N. The listener order does not matter.
            SetButtonClickListener("m_allSizeFilterButton", OnAllSizeFilterButtonClick);

            SetButtonClickListener("m_sizeNFilterButton", OnNSizeFilterButtonClick);

            SetButtonClickListener("m_sizeSFilterButton", OnSSizeFilterButtonClick);

            SetButtonClickListener("m_sizeMFilterButton", OnMSizeFilterButtonClick);

            SetButtonClickListener("m_sizeLFilterButton", OnLSizeFilterButtonClick);


            // The null guard stops a second bind from calling Add again, since Dictionary.Add
            // throws on a key that already exists.
            if (m_buttonStateDic == null)
            {
                m_buttonStateDic = new Dictionary<int, CommonUIStateController>();


                // Single-flag keys. Each group's "All" controller is keyed by the int of that
                // group's OR mask, so a lookup with the full mask finds the "All" button.
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.T1, m_rankT1FilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.T2, m_rankT2FilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.T3, m_rankT3FilterStateCtrl);
                // The T1|T2|T3 key must not equal any single-flag key, or Add would throw. This
                // holds as long as the group has more than one distinct bit.
                m_buttonStateDic.Add((int)(AuctionBuyItemFilterType.T1 | AuctionBuyItemFilterType.T2 | AuctionBuyItemFilterType.T3), m_allRankFilterStateCtrl);

                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.R1, m_subRankR1FilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.R2, m_subRankR2FilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.R3, m_subRankR3FilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.R4, m_subRankR4FilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.R5, m_subRankR5FilterStateCtrl);
                m_buttonStateDic.Add((int)(AuctionBuyItemFilterType.R1 | AuctionBuyItemFilterType.R2 | AuctionBuyItemFilterType.R3 | AuctionBuyItemFilterType.R4 | AuctionBuyItemFilterType.R5), m_allSubRankFilterStateCtrl);


                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.S, m_sizeSFilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.M, m_sizeMFilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.L, m_sizeLFilterStateCtrl);
                m_buttonStateDic.Add((int)AuctionBuyItemFilterType.N, m_sizeNFilterStateCtrl);
                m_buttonStateDic.Add((int)(AuctionBuyItemFilterType.S | AuctionBuyItemFilterType.M | AuctionBuyItemFilterType.L | AuctionBuyItemFilterType.N), m_allSizeFilterStateCtrl);


            }
        }

        /// <summary>
        /// Builds, but does not run here, a process that plays two state changes in parallel: the
        /// SortPanel controller goes to panelState and the root goes to "Show" or "Close".
        /// isImmediate and allowToRefreshSameState are passed through unchanged to both effects.
        /// </summary>
        public CommonUIStateEffectProcess GetFilterUIProcess(bool isShow, bool isImmediate, bool allowToRefreshSameState, string panelState = SortPanelStateNormal)
        {
            // Recorded before the process exists, so IsFilterPanelShow reports the requested
            // visibility straight away, even while the effect is still playing or if it is never
            // run.
            this.m_isShow = isShow;

            UIPlayingEffectInfo processEffect01 = new UIPlayingEffectInfo(m_commonUIStatePanelMode, panelState, isImmediate, allowToRefreshSameState);
            UIPlayingEffectInfo processEffect02 = new UIPlayingEffectInfo(m_commonUIStateCtrl, isShow ? "Show" : "Close", isImmediate, allowToRefreshSameState);


            // Parallel mode starts both effects together instead of waiting for the layout change
            // to finish before showing or closing.
            var process = UIProcessFactory.CreateCommonUIStateEffectProcess(UIProcess.ProcessExecMode.Parallel,
                new UIPlayingEffectInfo[] {
                    processEffect01
                    , processEffect02});


            return process;
        }


        /// <summary>
        /// Replaces the whole stored filter and repaints every button to match it, without raising
        /// EventOnFilterChange. Use this when the filter is set from outside rather than by a
        /// click.
        /// </summary>
        public void SetAllFilterButtonState(AuctionBuyItemFilterType filterType)
        {
            // Stored first, so any click that follows toggles bits relative to this value.
            this.m_currAuctionFilter = filterType;


            // Walks every value declared in the enum. Values that have no entry in
            // m_buttonStateDic are ignored by SetFilterButtonState.
            var filterTypeArray = Enum.GetValues(typeof(AuctionBuyItemFilterType));

            foreach (AuctionBuyItemFilterType item in filterTypeArray)
            {
                // None is skipped so that it is never tested with HasItemFilterType or sent to
                // SetFilterButtonState.
                if (item == AuctionBuyItemFilterType.None)
                {
                    continue;
                }
                // Worked example: with filterType T1|T3|R2, T1 and T3 are selected, T2 is
                // unselected, R2 is selected and the other R flags are unselected.
                var isSelect = HasItemFilterType(filterType, item);
                SetFilterButtonState(item, isSelect);
            }

            // The "All" buttons are set explicitly from the full group masks. With T1|T3 the rank
            // "All" button is unselected; it is selected only when T1, T2 and T3 are all set.
            var lstFilterType = AuctionBuyItemFilterType.T1 | AuctionBuyItemFilterType.T2 | AuctionBuyItemFilterType.T3;
            SetFilterButtonState(lstFilterType, HasItemFilterType(filterType, lstFilterType));

            var subRankFilterType = AuctionBuyItemFilterType.R1 | AuctionBuyItemFilterType.R2 | AuctionBuyItemFilterType.R3 | AuctionBuyItemFilterType.R4 | AuctionBuyItemFilterType.R5;
            SetFilterButtonState(subRankFilterType, HasItemFilterType(filterType, subRankFilterType));

            // size
            var sizeFilterType = AuctionBuyItemFilterType.S | AuctionBuyItemFilterType.M | AuctionBuyItemFilterType.L | AuctionBuyItemFilterType.N;
            SetFilterButtonState(sizeFilterType, HasItemFilterType(filterType, sizeFilterType));
        }

        /// <summary>
        /// Returns the last requested visibility from GetFilterUIProcess, not the current state of
        /// the animation.
        /// </summary>
        public bool IsFilterPanelShow()
        {
            return this.m_isShow;
        }

        /// <summary>
        /// Converts an item's rank to its filter flag so that callers can test an item against the
        /// stored filter. Any rank other than the three mapped ones gives None.
        /// </summary>
        public static AuctionBuyItemFilterType GetItemRankFilter(RankType itemRank)
        {
            switch (itemRank)
            {
                case RankType.RankType_T1:
                    return AuctionBuyItemFilterType.T1;
                case RankType.RankType_T2:
                    return AuctionBuyItemFilterType.T2;
                case RankType.RankType_T3:
                    return AuctionBuyItemFilterType.T3;
                // None contains no group bit, so it selects none of the buttons.
                default:
                    return AuctionBuyItemFilterType.None;
            }
        }

        /// <summary>
        /// Maps the S1 to S5 sub-ranks to R1 to R5, in order. Anything else gives None.
        /// </summary>
        public static AuctionBuyItemFilterType GetItemSubRankFilter(SubRankType itemSubRank)
        {
            switch (itemSubRank)
            {
                case SubRankType.SubRankType_S1:
                    return AuctionBuyItemFilterType.R1;
                case SubRankType.SubRankType_S2:
                    return AuctionBuyItemFilterType.R2;
                case SubRankType.SubRankType_S3:
                    return AuctionBuyItemFilterType.R3;
                case SubRankType.SubRankType_S4:
                    return AuctionBuyItemFilterType.R4;
                case SubRankType.SubRankType_S5:
                    return AuctionBuyItemFilterType.R5;
                default:
                    return AuctionBuyItemFilterType.None;
            }
        }

        /// <summary>
        /// Maps the four ship sizes to the size flag with the same letter. Anything else gives
        /// None.
        /// </summary>
        public static AuctionBuyItemFilterType GetItemSizeFilter(ShipSizeType shipSizeType)
        {
            switch (shipSizeType)
            {
                case ShipSizeType.ShipSizeType_L:
                    return AuctionBuyItemFilterType.L;
                case ShipSizeType.ShipSizeType_M:
                    return AuctionBuyItemFilterType.M;
                case ShipSizeType.ShipSizeType_S:
                    return AuctionBuyItemFilterType.S;
                case ShipSizeType.ShipSizeType_N:
                    return AuctionBuyItemFilterType.N;
                default:
                    return AuctionBuyItemFilterType.None;
            }
        }

        /// <summary>
        /// Sets one button's controller to "Select" or "Unselect", looked up by the int value of
        /// filterType. An unregistered value, such as None or a partial combination like T1|T2,
        /// does nothing and does not throw.
        /// </summary>
        void SetFilterButtonState(AuctionBuyItemFilterType filterType, bool isOn)
        {
            var stateName = isOn ? "Select" : "Unselect";

            if (m_buttonStateDic.ContainsKey((int)filterType))
            {
                m_buttonStateDic[(int)filterType].SetToUIStateExtra(stateName, true, false);
            }
        }

        /// <summary>
        /// Applies the same selection state to every flag in the list. The toggle paths use it so
        /// that a member and its group's "All" button are repainted in one call.
        /// </summary>
        void SetFilterButtonState(List<AuctionBuyItemFilterType> filterTypeList, bool isSelect)
        {
            foreach (var filterType in filterTypeList)
            {
                this.SetFilterButtonState(filterType, isSelect);
            }
        }

        /// <summary>
        /// Toggles one flag in m_currAuctionFilter, then recomputes the "All" button of that flag's
        /// group. Bits of other groups are left as they were. It always returns true.
        /// </summary>
        bool ChangeSigleFilter(AuctionBuyItemFilterType auctionBuyItemFilter, AuctionBuyItemFilterType allCurrFilterType)
        {
            // If the bit is already set, this click clears it; otherwise the click sets it.
            if (HasItemFilterType(this.m_currAuctionFilter, auctionBuyItemFilter))
            {
                // ANDing with the complement clears only the clicked bit. For example, T1|T2|R3
                // with T1 clicked becomes T2|R3.
                m_currAuctionFilter = (AuctionBuyItemFilterType)((~(int)auctionBuyItemFilter) & (int)m_currAuctionFilter);
                this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { auctionBuyItemFilter }, false);
            }
            else
            {
                // ORing in the bit selects it without touching the rest. For example, T2 with T3
                // clicked becomes T2|T3.
                m_currAuctionFilter = auctionBuyItemFilter | m_currAuctionFilter;
                this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { auctionBuyItemFilter }, true);
            }

            // The "All" button turns on only when every member of the group is set. Going from
            // T1|T2 to T1|T2|T3 selects it, and clearing any one member afterwards unselects it
            // again.
            this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { allCurrFilterType }, HasItemFilterType(this.m_currAuctionFilter, allCurrFilterType)); ;

            return true;
        }

        /// <summary>
        /// Dispatches a clicked value. Single flags go to ChangeSigleFilter with their group mask,
        /// and a full group mask toggles the whole group. Any other value leaves the state
        /// unchanged. The method returns true on every path, so every click handler always raises
        /// the event.
        /// </summary>
        bool SetNewFilterByChangingFilter(AuctionBuyItemFilterType auctionBuyItemFilter)
        {
            switch (auctionBuyItemFilter)
            {
                // The three rank flags share one group mask, which is used only to repaint the
                // rank "All" button.
                case AuctionBuyItemFilterType.T1:
                case AuctionBuyItemFilterType.T2:
                case AuctionBuyItemFilterType.T3:
                    return ChangeSigleFilter(auctionBuyItemFilter, AuctionBuyItemFilterType.T1 | AuctionBuyItemFilterType.T2 | AuctionBuyItemFilterType.T3);

                case AuctionBuyItemFilterType.R1:
                case AuctionBuyItemFilterType.R2:
                case AuctionBuyItemFilterType.R3:
                case AuctionBuyItemFilterType.R4:
                case AuctionBuyItemFilterType.R5:
                    return ChangeSigleFilter(auctionBuyItemFilter, AuctionBuyItemFilterType.R1 | AuctionBuyItemFilterType.R2 | AuctionBuyItemFilterType.R3 | AuctionBuyItemFilterType.R4 | AuctionBuyItemFilterType.R5);


                case AuctionBuyItemFilterType.S:
                case AuctionBuyItemFilterType.M:
                case AuctionBuyItemFilterType.L:
                case AuctionBuyItemFilterType.N:
                    return ChangeSigleFilter(auctionBuyItemFilter, AuctionBuyItemFilterType.S | AuctionBuyItemFilterType.M | AuctionBuyItemFilterType.L | AuctionBuyItemFilterType.N);


                // "All" click: if every member of the group is set, the whole group is cleared;
                // otherwise the whole group is set. For example, with T2 alone the click gives
                // T1|T2|T3, and a second click removes all three rank bits.
                case AuctionBuyItemFilterType.T1 | AuctionBuyItemFilterType.T2 | AuctionBuyItemFilterType.T3:

                    // A partly selected group counts as "not all set", so the first click on "All"
                    // always fills the group rather than emptying it.
                    if (HasItemFilterType(this.m_currAuctionFilter, auctionBuyItemFilter))
                    {
                        // Clears the T1, T2 and T3 bits together, leaving the sub-rank and size
                        // bits in place. The list then unselects the three members and the "All"
                        // button itself.
                        m_currAuctionFilter = (AuctionBuyItemFilterType)((~(int)auctionBuyItemFilter) & (int)m_currAuctionFilter);
                        this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { AuctionBuyItemFilterType.T1, AuctionBuyItemFilterType.T2, AuctionBuyItemFilterType.T3, auctionBuyItemFilter }, false);
                    }
                    else
                    {
                        // ORing the full mask sets any missing members. Members that are already
                        // set stay set.
                        m_currAuctionFilter = m_currAuctionFilter | auctionBuyItemFilter;
                        this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { AuctionBuyItemFilterType.T1, AuctionBuyItemFilterType.T2, AuctionBuyItemFilterType.T3, auctionBuyItemFilter }, true);
                    }
                    break;
                // The sub-rank "All" button follows the same rule over R1 to R5. This case label
                // must differ from every single-flag label above, because C# rejects duplicate
                // case values.
                case AuctionBuyItemFilterType.R1 | AuctionBuyItemFilterType.R2 | AuctionBuyItemFilterType.R3 | AuctionBuyItemFilterType.R4 | AuctionBuyItemFilterType.R5:
                    if (HasItemFilterType(this.m_currAuctionFilter, auctionBuyItemFilter))
                    {
                        m_currAuctionFilter = (AuctionBuyItemFilterType)((~(int)auctionBuyItemFilter) & (int)m_currAuctionFilter);
                        this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { AuctionBuyItemFilterType.R1, AuctionBuyItemFilterType.R2, AuctionBuyItemFilterType.R3, AuctionBuyItemFilterType.R4, AuctionBuyItemFilterType.R5, auctionBuyItemFilter }, false);
                    }
                    else
                    {
                        m_currAuctionFilter = m_currAuctionFilter | auctionBuyItemFilter;
                        this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { AuctionBuyItemFilterType.R1, AuctionBuyItemFilterType.R2, AuctionBuyItemFilterType.R3, AuctionBuyItemFilterType.R4, AuctionBuyItemFilterType.R5, auctionBuyItemFilter }, true);
                    }
                    break;

                // The size "All" button follows the same rule over S, M, L and N.
                case AuctionBuyItemFilterType.S | AuctionBuyItemFilterType.M | AuctionBuyItemFilterType.L | AuctionBuyItemFilterType.N:
                    if (HasItemFilterType(this.m_currAuctionFilter, auctionBuyItemFilter))
                    {
                        m_currAuctionFilter = (AuctionBuyItemFilterType)((~(int)auctionBuyItemFilter) & (int)m_currAuctionFilter);
                        this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { AuctionBuyItemFilterType.S, AuctionBuyItemFilterType.M, AuctionBuyItemFilterType.L, AuctionBuyItemFilterType.N, auctionBuyItemFilter }, false);
                    }
                    else
                    {
                        m_currAuctionFilter = m_currAuctionFilter | auctionBuyItemFilter;
                        this.SetFilterButtonState(new List<AuctionBuyItemFilterType> { AuctionBuyItemFilterType.S, AuctionBuyItemFilterType.M, AuctionBuyItemFilterType.L, AuctionBuyItemFilterType.N, auctionBuyItemFilter }, true);
                    }
                    break;
            }
            // Returned for every input, including values that match no case and so leave the
            // filter as it was.
            return true;
        }


        /// <summary>
        /// Rank "All" button. Like every filter handler, it does nothing unless EventOnFilterChange
        /// has a subscriber, and it then sends the whole updated filter.
        /// </summary>
        void OnAllRankFilterButtonClick(UIControllerBase ctrl)
        {
            // The null check comes before the state change, so with no listener the stored filter
            // and the buttons both stay as they were.
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.T1 | AuctionBuyItemFilterType.T2 | AuctionBuyItemFilterType.T3))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }

        /// <summary>
        /// Toggles T1 and reports the new combined filter.
        /// </summary>
        void OnT1RankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.T1))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }

        /// <summary>
        /// Toggles T2 and reports the new combined filter.
        /// </summary>
        void OnT2RankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.T2))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles T3 and reports the new combined filter.
        /// </summary>
        void OnT3RankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.T3))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }



        /// <summary>
        /// Sub-rank "All" button. It fills the R1 to R5 bits, or clears them if all five are
        /// already set, and reports the result.
        /// </summary>
        void OnAllSubRankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.R1 | AuctionBuyItemFilterType.R2 | AuctionBuyItemFilterType.R3 | AuctionBuyItemFilterType.R4 | AuctionBuyItemFilterType.R5))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles R1 and reports the new combined filter.
        /// </summary>
        void OnR1SubRankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.R1))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles R2 and reports the new combined filter.
        /// </summary>
        void OnR2SubRankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.R2))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles R3 and reports the new combined filter.
        /// </summary>
        void OnR3SubRankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.R3))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles R4 and reports the new combined filter.
        /// </summary>
        void OnR4SubRankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.R4))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles R5 and reports the new combined filter.
        /// </summary>
        void OnR5SubRankFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.R5))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }

        /// <summary>
        /// Size "All" button. It fills the S, M, L and N bits, or clears them if all four are
        /// already set, and reports the result.
        /// </summary>
        void OnAllSizeFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.S | AuctionBuyItemFilterType.M | AuctionBuyItemFilterType.L | AuctionBuyItemFilterType.N))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles N and reports the new combined filter.
        /// </summary>
        void OnNSizeFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.N))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles S and reports the new combined filter.
        /// </summary>
        void OnSSizeFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.S))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles M and reports the new combined filter.
        /// </summary>
        void OnMSizeFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.M))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }
        /// <summary>
        /// Toggles L and reports the new combined filter.
        /// </summary>
        void OnLSizeFilterButtonClick(UIControllerBase ctrl)
        {
            if (this.EventOnFilterChangeField != null)
            {
                if (SetNewFilterByChangingFilter(AuctionBuyItemFilterType.L))
                {
                    this.EventOnFilterChangeField(this.m_currAuctionFilter);
                }
            }
        }



        /// <summary>
        /// Only forwards the background click to subscribers. It changes neither m_isShow nor the
        /// root state, so closing the panel is left to whoever handles the event.
        /// </summary>
        protected void OnBackGroundClick(UIControllerBase ctrl)
        {
            if (this.EventOnBackGroundButtonClickField != null)
            {
                this.EventOnBackGroundButtonClickField();
            }
        }

    }

}
