using System;
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ZendaNex.Runtime.Prefab;
using UnityEngine.UI;
using UnityEngine;

namespace EllaLio.ProjectX.Static
{
    /// <summary>
    /// The asset update panel of the entry UI: asks before a download on mobile data and shows
    /// the download's progress.
    /// </summary>
    public class ProjectXGameUpdateAssetUIController : UIControllerBase
    {
        [AutoBind("./TitleText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TitleText;
        [AutoBind("./UpdateText", AutoBindAttribute.InitState.NotInit, false)]
        public Text UpdateText;
        [AutoBind("./QuitHintText", AutoBindAttribute.InitState.NotInit, false)]
        public Text QuitHintText;
        [AutoBind("./TipText", AutoBindAttribute.InitState.NotInit, false)]
        public Text TipText;
        [AutoBind("./ProgressBar", AutoBindAttribute.InitState.NotInit, false)]
        public Slider ProgressBar;
        [AutoBind("./ProgressBar/ProgressText", AutoBindAttribute.InitState.NotInit, false)]
        public Text ProgressText;
        [AutoBind("./ConfirmButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button ConfirmButton;
        [AutoBind("./ConfirmButton/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text ConfirmButtonText;
        [AutoBind("./CancelButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CancelButton;
        [AutoBind("./CancelButton/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text CancelButtonText;
        [AutoBind("./CancelUpdateButton", AutoBindAttribute.InitState.NotInit, false)]
        public Button CancelUpdateButton;
        [AutoBind("./CancelUpdateButton/Text", AutoBindAttribute.InitState.NotInit, false)]
        public Text CancelUpdateButtonText;

        /// <summary>
        /// percent runs from 0 to 1; the text shows the downloaded and total sizes in MB.
        /// </summary>
        public void UpdateProgressBar(float percent, long downloadedBytes, long totalBytes)
        {
            if (ProgressBar != null)
            {
                ProgressBar.value = Mathf.Clamp01(percent);
            }

            if (ProgressText != null)
            {
                ProgressText.text = string.Format("{0:F2}MB/{1:F2}MB", BytesToMB(downloadedBytes),
                    BytesToMB(totalBytes));
            }
        }

        /// <summary>
        /// Before the download (isDownloading false) the tip asks to confirm its size with the
        /// confirm and cancel buttons; once it runs, the progress bar and the cancel-update button
        /// take their place. tipFormat gets the size in MB as {0}.
        /// </summary>
        public void UpdateDoladAssetGroupTipView(long totalBytes, bool isDownloading, string tipFormat)
        {
            if (TipText != null)
            {
                TipText.text = string.Format(tipFormat ?? string.Empty, BytesToMB(totalBytes).ToString("F2"));
            }

            SetActive(ConfirmButton, !isDownloading);
            SetActive(CancelButton, !isDownloading);
            SetActive(CancelUpdateButton, isDownloading);
            SetActive(ProgressBar, isDownloading);
            if (isDownloading)
            {
                UpdateProgressBar(0f, 0, totalBytes);
            }
        }

        private static void SetActive(Component component, bool active)
        {
            if (component != null)
            {
                component.gameObject.SetActive(active);
            }
        }

        private static double BytesToMB(long bytes)
        {
            return bytes / (1024.0 * 1024.0);
        }
    }
}
