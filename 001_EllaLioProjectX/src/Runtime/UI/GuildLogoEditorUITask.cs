/*
 * Runs an editor where the player picks a logo background and a painting, and a colour for each,
 * sees a preview, and on submit writes the choice back into the LogoInfo carried by the task
 * intent. StartTask seeds four static selection ids and stores the LogoInfo, cost info and submit
 * callback as intent params. OnStart and OnResume read them back through the instance InitData.
 * CollectAllDynamicResForLoad loads sprites for every configured entry up front, so UpdateView can
 * page through the lists and redraw the preview from the cache. Clicks on items, colours and page
 * buttons change the page or selection state and then call StartUpdatePipeLine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EllaLio.ProjectX.Common;
using EllaLio.ConfigData;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Scene;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// The selection ids are static, so they outlive a single task instance and can be read by
    /// other code through the public getters.
    /// </summary>
    public class GuildLogoEditorUITask : UITaskBase
    {
        /// <summary>
        /// The only layer; its name must match m_attachLayerName in both controller descriptors
        /// below.
        /// </summary>
        private readonly LayerDesc[] m_layerDescArray = new LayerDesc[]
        {
            new LayerDesc
            {
                m_layerName = "GuildIconEditorUILayer",
                m_layerResPath = "Assets/GameProject/RuntimeAssets/UI/Prefabs/Guild_ABS/GuildFoundSignUIPrefab.prefab",
                m_isUILayer = true,
            },
        };

        /// <summary>
        /// Order matters: InitAllUIControllers casts entry 0 to GuildLogoEditorUIController and
        /// entry 1 to GuildLogoController, so reordering breaks the wiring. The second controller
        /// attaches under ./ContentGroup/SignGroup of the same prefab.
        /// </summary>
        private readonly UIControllerDesc[] m_uiCtrlDescArray = new UIControllerDesc[]
        {
            new UIControllerDesc
            {
                m_attachLayerName = "GuildIconEditorUILayer",
                m_attachPath = "./",
                m_ctrlTypeDNName = new TypeDNName(typeof(GuildLogoEditorUIController).FullName),
                m_ctrlName = typeof(GuildLogoEditorUIController).Name,
            },
            new UIControllerDesc
            {
                m_attachLayerName = "GuildIconEditorUILayer",
                m_attachPath = "./ContentGroup/SignGroup",
                m_ctrlTypeDNName = new TypeDNName(typeof(GuildLogoController).FullName),
                m_ctrlName = typeof(GuildLogoController).Name,
            }
        };

        /// <summary>
        /// Items per page. These values are used both to slice config indexes and to round up the
        /// page counts.
        /// </summary>
        private const int BGEveryPageCount = 10;
        private const int PaintingEveryPageCount = 10;

        /// <summary>
        /// Returns the selection in progress, not the last submitted one, because item clicks write
        /// the static field directly.
        /// </summary>
        public static int CurrSelectBgId
        {
            get
            {
                return m_curSelectBgId;
            }
        }

        public static int CurSelectPaintingId
        {
            get
            {
                return m_curSelectPaintingId;
            }
        }

        public static int CurSelectBgColorId
        {
            get
            {
                return m_curSelectBgColorId;
            }
        }

        public static int CurSelectPaintingColorId
        {
            get
            {
                return m_curSelectPaintingColorId;
            }
        }

        /// <summary>
        /// The defaults of 1 only hold until StartTask or an InitData overload overwrites them.
        /// </summary>
        private static int m_curSelectBgId = 1;
        private static int m_curSelectPaintingId = 1;
        private static int m_curSelectBgColorId = 1;
        private static int m_curSelectPaintingColorId = 1;

        /// <summary>
        /// These are 1-based page numbers. The +/- buttons can push them out of range, and
        /// UpdateBgPageData or UpdatePaintingData clamps them back on the next view update.
        /// </summary>
        private int m_curBgPage = 1;
        private int m_curPaintingPage = 1;

        /// <summary>
        /// These are sprite keys for the preview. InitData derives them from the selected ids, and
        /// item clicks replace them with the clicked item's key.
        /// </summary>
        private string m_bgResKey;
        private string m_paintingResKey;

        private GuildLogoEditorUIController m_mainCtrl;
        private GuildLogoController m_iconCtrl;

        /// <summary>
        /// The entry counts for the current usage type come from SetBgAndPaintingCount. They bound
        /// the paging and the page counts.
        /// </summary>
        private int m_bgCount;
        private int m_paintingCount;

        /// <summary>
        /// These are intent param keys shared by StartTask, resource collection, UpdateView, close
        /// and submit.
        /// </summary>
        private const string LogoInfo = "LogoInfo";
        private const string CostInfo = "CostInfo";
        private const string OnSubmit = "OnSubmit";

        public GuildLogoEditorUITask(string name)
            : base(name)
        { }

        public const string TaskName = "GuildLogoEditorUITask";

        /// <summary>
        /// logoInfo is dereferenced at once, so it must not be null. cost and onSubmit may be null.
        /// The statics are written before the task starts, so the getters show the incoming logo at
        /// once. The returnable intent keeps returnToIntent so CloseEditorPanel can go back to it.
        /// </summary>
        public static void StartTask(UIIntent returnToIntent, LogoHelper.LogoInfo logoInfo, LogoHelper.CostButtonInfo cost = null, Action onSubmit = null, Action<bool> onPipeLineEnd = null)
        {
            var taskIntent = new UIIntentReturnable(returnToIntent, TaskName);

            m_curSelectBgId = logoInfo.BgId;
            m_curSelectPaintingId = logoInfo.PaintingId;
            m_curSelectBgColorId = logoInfo.BgColorId;
            m_curSelectPaintingColorId = logoInfo.PaintingColorId;

            taskIntent.SetParam(LogoInfo, logoInfo);
            taskIntent.SetParam(CostInfo, cost);
            taskIntent.SetParam(OnSubmit, onSubmit);
            UIManager.Instance.StartUITask(taskIntent, true, false, null, onPipeLineEnd);
        }

        /// <summary>
        /// This static reset is separate from the instance InitData(UIIntentCustom) overload, which
        /// loads the ids from the intent instead.
        /// </summary>
        public static void InitData()
        {
            m_curSelectBgId = 1;
            m_curSelectPaintingId = 1;
            m_curSelectBgColorId = 1;
            m_curSelectPaintingColorId = 1;
        }

        /// <summary>
        /// Blur is turned on only when the base start succeeds. InitData then needs the intent cast
        /// to UIIntentCustom, carrying a LogoInfo param, or it throws.
        /// </summary>
        protected override bool OnStart(UIIntent intent, Action<bool> onPipelineEnd)
        {
            if (base.OnStart(intent, onPipelineEnd))
            {
                SceneManager.Instance.Enable3DLayerBlur(true);
                InitData(intent as UIIntentCustom);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Resume turns blur on again and pushes the main layer back if it left the stack while
        /// paused. InitData reloads the ids from the stored LogoInfo, which drops any picks that
        /// were not submitted.
        /// </summary>
        protected override bool OnResume(UIIntent intent, Action<bool> onPipelineEnd)
        {
            SceneManager.Instance.Enable3DLayerBlur(true);

            if(MainLayer.State != SceneLayerBase.LayerState.InStack)
            {
                SceneManager.Instance.PushLayer(m_layerArray[0]);
            }

            InitData(intent as UIIntentCustom);
            return base.OnResume(intent, onPipelineEnd);
        }

        /// <summary>
        /// The base stop runs first, then blur is turned off. This pairs with the blur turned on in
        /// OnStart and OnResume.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            SceneManager.Instance.Enable3DLayerBlur(false);
        }

        /// <summary>
        /// Blur is turned off before the base pause. CloseEditorPanel calls Pause, so closing also
        /// clears the blur.
        /// </summary>
        protected override void OnPause()
        {
            SceneManager.Instance.Enable3DLayerBlur(false);
            base.OnPause();
        }

        /// <summary>
        /// The colour items are built once here rather than on every UpdateView, since the colour
        /// palette does not page. Close, submit and confirm all route to the handlers below; submit
        /// and confirm share one handler.
        /// </summary>
        protected override void InitAllUIControllers()
        {
            base.InitAllUIControllers();

            if (m_uiCtrlArray == null)
                return;

            m_mainCtrl = m_uiCtrlArray[0] as GuildLogoEditorUIController;
            if (m_mainCtrl == null)
                throw new Exception("GuildLogoEditorUITask m_mainCtrl == null");

            m_iconCtrl = m_uiCtrlArray[1] as GuildLogoController;
            if (m_mainCtrl == null)
                throw new Exception("GuildLogoEditorUITask m_IconCtrl == null");

            m_mainCtrl.m_eventOnBgItemClick = OnBgItemClick;
            m_mainCtrl.m_eventOnPaintingItemClick = OnPaintingItemClick;
            m_mainCtrl.m_eventOnBgColorItemClick = OnBgColorItemClick;
            m_mainCtrl.m_eventOnPaintingColorItemClick = OnPaintingColorItemClick;

            m_mainCtrl.SetBgColorItems();
            m_mainCtrl.SetPaintingColorItems();

            m_mainCtrl.SetButtonClickListener("m_closeButton", OnCloseButtonClick);
            m_mainCtrl.SetButtonClickListener("m_bgSubtractionButton", OnBgSubtractionButtonClick);
            m_mainCtrl.SetButtonClickListener("m_bgAddButton", OnBgAddButtonClick);
            m_mainCtrl.SetButtonClickListener("m_paintingSubtractionButton", OnPaintingSubtractionButtonClick);
            m_mainCtrl.SetButtonClickListener("m_paintingAddButton", OnPaintingAddButtonClick);
            m_mainCtrl.SetButtonClickListener("m_submitButton", OnSubmitButtonClick);
            m_mainCtrl.SetButtonClickListener("m_confirmButton", OnSubmitButtonClick);
        }

        /// <summary>
        /// Resources load only on the init and resume pipelines. Page and selection changes reuse
        /// m_dynamicResCacheDict, which works because every entry was loaded up front.
        /// </summary>
        protected override bool IsNeedLoadDynamicRes()
        {
            return m_currPipeLineCtx.m_isInitPipeLine || m_currPipeLineCtx.m_isTaskResume;
        }

        /// <summary>
        /// Builds a list of unique paths: every background and painting sprite for the LogoInfo's
        /// usage type, plus the cost currency logo when the cost is not Free.
        /// </summary>
        protected override List<string> CollectAllDynamicResForLoad()
        {
            var resList = new List<string>();
            var taskIntent = m_currIntent as UIIntentReturnable;
            if (taskIntent != null)
            {
                // LogoInfo is dereferenced without a check, so the param must be present whenever
                // the intent is returnable.
                var logoInfo = taskIntent.GetClassParam<LogoHelper.LogoInfo>(LogoInfo);
                CollectGuildIconBGRes(resList, logoInfo.Type);
                CollectGuildIconPaintingRes(resList, logoInfo.Type);

                var cost = taskIntent.GetClassParam<LogoHelper.CostButtonInfo>(CostInfo);
                if (cost != null && cost.CurrencyType != CommonUIUtil.CostCurrencyType.Free)
                {
                    var logo = cost.GetLogo();
                    if (!resList.Contains(logo))
                    {
                        resList.Add(logo);
                    }
                }
            }

            return resList;
        }

        /// <summary>
        /// The button mode comes from the cost param, which may be null. The page lists are rebuilt
        /// from the clamped pages, and the preview uses the stored resource keys and colour ids.
        /// </summary>
        protected override void UpdateView()
        {
            var taskIntent = m_currIntent as UIIntentReturnable;
            if (taskIntent != null)
            {
                var cost = taskIntent.GetClassParam<LogoHelper.CostButtonInfo>(CostInfo);
                m_mainCtrl.SetButtonMode(cost, m_dynamicResCacheDict);
            }

            if (taskIntent != null)
            {
                var logoInfo = taskIntent.GetClassParam<LogoHelper.LogoInfo>(LogoInfo);

                // The page is passed by ref so the clamped value is stored back. For example,
                // pressing minus on page 1 gives 0, which is clamped to 1, so the next plus goes
                // to 2.
                var bgDataList = UpdateBgPageData(logoInfo.Type, ref m_curBgPage);
                m_mainCtrl.SetBgItems(m_curSelectBgId, m_curBgPage, BgPageCount, bgDataList, m_dynamicResCacheDict);

                var paintingDataList = UpdatePaintingData(logoInfo.Type, ref m_curPaintingPage);
                m_mainCtrl.SetPaintingItems(m_curSelectPaintingId, m_curPaintingPage, PaintingPageCount, paintingDataList, m_dynamicResCacheDict);
            }

            m_mainCtrl.SetSelectBgColor(m_curSelectBgColorId);
            m_mainCtrl.SetSelectPaintingColor(m_curSelectPaintingColorId);
 
            // The preview uses the keys from InitData or from the last item click. Colours are
            // applied through GuildUIHelper using the selected colour ids.
            m_iconCtrl.SetBgPreview(m_bgResKey, m_dynamicResCacheDict);
            m_iconCtrl.SetPaintingPreview(m_paintingResKey, m_dynamicResCacheDict, true);
            SetBgPreviewColor();
            SetPaintingPreviewColor();
        }

        private void SetBgPreviewColor()
        {
            m_iconCtrl.SetBgColor(GuildUIHelper.GetLogoColorById(m_curSelectBgColorId, LogoHelper.LogoPositionType.BG));
        }

        private void SetPaintingPreviewColor()
        {
            m_iconCtrl.SetPaintingColor(GuildUIHelper.GetLogoColorById(m_curSelectPaintingColorId, LogoHelper.LogoPositionType.Painting));
        }

        /// <summary>
        /// Pauses first, then clears the LogoInfo and CostInfo params, then returns to the previous
        /// intent. The OnSubmit param is not cleared here; OnSubmitButtonClick clears it itself.
        /// </summary>
        private void CloseEditorPanel()
        {
            Pause();
            var taskIntent = m_currIntent as UIIntentReturnable;
            if (taskIntent != null)
            {
                taskIntent.SetParam(LogoInfo, null);
                taskIntent.SetParam(CostInfo, null);
                UIManager.Instance.ReturnUITask(taskIntent.PrevTaskIntent);
            }
        }

        /// <summary>
        /// When all four ids still equal the LogoInfo values, it closes at once. Otherwise it shows
        /// a confirm box whose accept action closes without saving. A non-returnable intent always
        /// goes to the confirm box.
        /// </summary>
        private void OnCloseButtonClick(UIControllerBase ctrl)
        {
            var taskIntent = m_currIntent as UIIntentReturnable;
            if (taskIntent != null)
            {
                var logoInfo = taskIntent.GetClassParam<LogoHelper.LogoInfo>(LogoInfo);
                if (m_curSelectBgId == logoInfo.BgId && m_curSelectPaintingId == logoInfo.PaintingId &&
                    m_curSelectBgColorId == logoInfo.BgColorId && m_curSelectPaintingColorId == logoInfo.PaintingColorId)
                {
                    //退出 不用询问
                    CloseEditorPanel();
                    return;
                }
            }

            MsgBoxUITask.ShowMsgBox(StringFormatUtil.GetStringInStringTableWithId(StringTableId.StringTableId_GuildIconEditorContinueToExit, new object[0]), true, () =>
            {
                CloseEditorPanel();
            });
        }

        /// <summary>
        /// The page buttons do not check bounds; the next UpdateBgPageData or UpdatePaintingData
        /// clamps the page.
        /// </summary>
        private void OnBgSubtractionButtonClick(UIControllerBase ctrl)
        {
            --m_curBgPage;
            StartUpdatePipeLine();
        }

        private void OnBgAddButtonClick(UIControllerBase ctrl)
        {
            ++m_curBgPage;
            StartUpdatePipeLine();
        }
        private void OnPaintingSubtractionButtonClick(UIControllerBase ctrl)
        {
            --m_curPaintingPage;
            StartUpdatePipeLine();
        }

        private void OnPaintingAddButtonClick(UIControllerBase ctrl)
        {
            ++m_curPaintingPage;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Writes the four ids into the LogoInfo object read from the intent. It keeps the callback
        /// in a local and clears the param so a second click finds none, closes the panel, and only
        /// then invokes the callback.
        /// </summary>
        private void OnSubmitButtonClick(UIControllerBase ctrl)
        {
            Debug.Log(string.Format("<color=yellow>背景id = {0} 图案id = {1} bgColor={2} paintingColor={3}</color>", m_curSelectBgId, m_curSelectPaintingId, m_curSelectBgColorId, m_curSelectPaintingColorId));

            Action onOk = null;
            var taskIntent = m_currIntent as UIIntentReturnable;
            if (taskIntent != null)
            {
                var logoInfo = taskIntent.GetClassParam<LogoHelper.LogoInfo>(LogoInfo);
                logoInfo.BgId = m_curSelectBgId;
                logoInfo.PaintingId = m_curSelectPaintingId;
                logoInfo.BgColorId = m_curSelectBgColorId;
                logoInfo.PaintingColorId = m_curSelectPaintingColorId;

                onOk = taskIntent.GetClassParam<Action>(OnSubmit);
                taskIntent.SetParam(OnSubmit, null);
            }

            CloseEditorPanel();

            if (onOk != null)
                onOk();
        }

        /// <summary>
        /// The id and the resource key are set together so the preview and the highlighted item
        /// match.
        /// </summary>
        private void OnBgItemClick(int id,string resKey)
        {
            m_curSelectBgId = id;
            m_bgResKey = resKey;
            StartUpdatePipeLine();
        }

        private void OnPaintingItemClick(int id,string resKey)
        {
            m_curSelectPaintingId = id;
            m_paintingResKey = resKey;
            StartUpdatePipeLine();
        }

        private void OnBgColorItemClick(int id)
        {
            m_curSelectBgColorId = id;
            StartUpdatePipeLine();
        }

        private void OnPaintingColorItemClick(int id)
        {
            m_curSelectPaintingColorId = id;
            StartUpdatePipeLine();
        }

        /// <summary>
        /// Overwrites the static ids from the intent's LogoInfo, then sets the counts for its usage
        /// type before deriving the preview keys, because paging relies on those counts.
        /// </summary>
        private void InitData(UIIntentCustom intent)
        {
            var logoInfo = intent.GetClassParam<LogoHelper.LogoInfo>(LogoInfo);
            m_curSelectBgId = logoInfo.BgId;
            m_curSelectPaintingId = logoInfo.PaintingId;
            m_curSelectBgColorId = logoInfo.BgColorId;
            m_curSelectPaintingColorId = logoInfo.PaintingColorId;

            SetBgAndPaintingCount(logoInfo.Type);

            m_bgResKey = GuildUIHelper.GetLogoResPathById(m_curSelectBgId, LogoHelper.LogoPositionType.BG,logoInfo.Type);
            m_paintingResKey = GuildUIHelper.GetLogoResPathById(m_curSelectPaintingId, LogoHelper.LogoPositionType.Painting, logoInfo.Type);
        }

        /// <summary>
        /// Both branches use the same sprite folder; only the config list differs, Alliance or not.
        /// Paths already in the list are skipped.
        /// </summary>
        void CollectGuildIconBGRes(List<string> resList, LogoHelper.LogoUsageType type)
        {
            if (type == LogoHelper.LogoUsageType.Alliance)
            {
                foreach (var bg in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataAllianceIconBGList())
                {
                    var bgName = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", bg.Value.AssetPath);
                    if (!resList.Contains(bgName))
                    {
                        resList.Add(bgName);
                    }
                }
            }
            else
            {
                foreach (var bg in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconBGList())
                {
                    var bgName = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", bg.Value.AssetPath);
                    if (!resList.Contains(bgName))
                    {
                        resList.Add(bgName);
                    }
                }
            }
        }

        /// <summary>
        /// This mirrors CollectGuildIconBGRes for the painting config lists, adding every entry's
        /// sprite path once.
        /// </summary>
        void CollectGuildIconPaintingRes(List<string> resList, LogoHelper.LogoUsageType type)
        {
            if (type == LogoHelper.LogoUsageType.Alliance)
            {
                foreach (var icon in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataAllianceIconPaintingList())
                {
                    var iconName = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", icon.Value.AssetPath);
                    if (!resList.Contains(iconName))
                    {
                        resList.Add(iconName);
                    }
                }
            }
            else
            {
                foreach (var icon in ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconPaintingList())
                {
                    var iconName = CommonLogicUtil.GetIconSpriteResFullPath("Assets/GameProject/RuntimeAssets/UI/FunUIImages/ArmyGroup/Group_ABS/", icon.Value.AssetPath);
                    if (!resList.Contains(iconName))
                    {
                        resList.Add(iconName);
                    }
                }
            }
        }

        /// <summary>
        /// Clamps the page, then reads config ids beginIdx+1 through endIdx. For example, with 23
        /// backgrounds and page 3, beginIdx is 20 and endIdx is min(30, 23) = 23, giving ids 21 to
        /// 23. This relies on config ids running without gaps from 1 to m_bgCount.
        /// </summary>
        private List<GuildLogoEditorUIController.AssetWithId> UpdateBgPageData(LogoHelper.LogoUsageType type,ref int curPage)
        {
            curPage = Mathf.Clamp(curPage, 1, BgPageCount);
            var assets = new List<GuildLogoEditorUIController.AssetWithId>();
            int beginIdx = (curPage - 1) * BGEveryPageCount;
            int endIdx = Math.Min(beginIdx + BGEveryPageCount, m_bgCount);
            for (int i = beginIdx; i < endIdx; i++)
            {
                if (type == LogoHelper.LogoUsageType.Alliance)
                {
                    var cfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataAllianceIconBGList(i + 1);
                    assets.Add(new GuildLogoEditorUIController.AssetWithId { m_id = cfg.ID, m_assetPath = cfg.AssetPath });
                }
                else
                {
                    var cfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconBGList(i + 1);
                    assets.Add(new GuildLogoEditorUIController.AssetWithId { m_id = cfg.ID, m_assetPath = cfg.AssetPath });
                }
            }

            return assets;
        }

        /// <summary>
        /// This is the painting twin of UpdateBgPageData, with the same clamping, slicing and
        /// reliance on ids running without gaps from 1 to m_paintingCount.
        /// </summary>
        private List<GuildLogoEditorUIController.AssetWithId> UpdatePaintingData(LogoHelper.LogoUsageType type, ref int curPage)
        {
            curPage = Mathf.Clamp(curPage, 1, PaintingPageCount);
            var assets = new List<GuildLogoEditorUIController.AssetWithId>();

            int beginIdx = (curPage - 1) * PaintingEveryPageCount;
            int endIdx = Math.Min(beginIdx + PaintingEveryPageCount, m_paintingCount);
            for (int i = beginIdx; i < endIdx; i++)
            {
                if (type == LogoHelper.LogoUsageType.Alliance)
                {
                    var cfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataAllianceIconPaintingList(i + 1);
                    assets.Add(new GuildLogoEditorUIController.AssetWithId { m_id = cfg.ID, m_assetPath = cfg.AssetPath });
                }
                else
                {
                    var cfg = ConfigDataHelper.ConfigDataLoader.GetConfigDataGuildIconPaintingList(i + 1);
                    assets.Add(new GuildLogoEditorUIController.AssetWithId { m_id = cfg.ID, m_assetPath = cfg.AssetPath });
                }
            }

            return assets;
        }

        private int BgPageCount
        {
            get
            {
                // Rounds count/10 up, so an exact multiple gets no extra page.
                // Example: 20 backgrounds give 2 pages. 0 items give 1 page.
                return Math.Max(1, (m_bgCount + BGEveryPageCount - 1) / BGEveryPageCount);
            }
        }

        private int PaintingPageCount
        {
            get
            {
                // Uses the same rounding-up rule as BgPageCount. An exact multiple of 10 leaves no
                // trailing empty page.
                return Math.Max(1, (m_paintingCount + PaintingEveryPageCount - 1) / PaintingEveryPageCount);
            }
        }

        /// <summary>
        /// The counts come from the sizes of the full config lists for the usage type. Every type
        /// other than Alliance uses the guild lists.
        /// </summary>
        private void SetBgAndPaintingCount(LogoHelper.LogoUsageType type)
        {
            m_bgCount = type == LogoHelper.LogoUsageType.Alliance ? ConfigDataHelper.ConfigDataLoader.GetAllConfigDataAllianceIconBGList().Count
                    : ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconBGList().Count;
            m_paintingCount = type == LogoHelper.LogoUsageType.Alliance ? ConfigDataHelper.ConfigDataLoader.GetAllConfigDataAllianceIconPaintingList().Count
                    : ConfigDataHelper.ConfigDataLoader.GetAllConfigDataGuildIconPaintingList().Count;
        }

        /// <summary>
        /// The base class reads these descriptor arrays to create the layer and attach the
        /// controllers.
        /// </summary>
        protected override LayerDesc[] LayerDescArray
        {
            get
            {
                return m_layerDescArray;
            }
        }

        protected override UIControllerDesc[] UICtrlDescArray
        {
            get
            {
                return m_uiCtrlDescArray;
            }
        }
    }
}
