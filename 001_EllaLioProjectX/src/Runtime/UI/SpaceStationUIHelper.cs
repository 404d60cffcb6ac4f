/*
 * Static UI helpers for the space station: two methods hand art resource path building to
 * CommonLogicUtil, and one toggles the battle pass effect on the running space station UI task.
 */
using EllaLio.ZendaNex.Runtime.UI;
using EllaLio.ProjectX.Common;

namespace EllaLio.ProjectX.Runtime.UI
{
    public class SpaceStationUIHelper
    {

        #region Helper Method
        /// <summary>
        /// 获取太空站相关的图片的AssetBundle的完整路径
        /// </summary>
        /// <param name="resPrefix"></param>
        /// <param name="confResPath"></param>
        /// <returns></returns>
        public static string GetSpaceStationArtResFullPath(string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetSpaceStationArtResFullPath(resPrefix, confResPath);
        }

        public static string GetPrdouce3DBgArtResFullPath(string resPrefix, string confResPath)
        {
            return CommonLogicUtil.GetPrdouce3DBgArtResFullPath(resPrefix, confResPath);
        }

        /// <summary>
        /// 开启新赛季通知特效，特效为添加在大厅主界面ui顶层
        /// </summary>
        public static void EnableBattlePassEffect(bool enable)
        {
            // The task is looked up by its name string; a task of another type under that name
            // gives null from the as cast.
            var spaceStationTask = UIManager.Instance.FindUITaskWithName("SpaceStationUITask", false) as SpaceStationUITask;

            // Only a found task in the Running state gets the call; otherwise the request is
            // silently dropped.
            if (spaceStationTask != null
                 && spaceStationTask.State == ZendaNex.Runtime.TaskNs.Task.TaskState.Running)
            {
                spaceStationTask.EnableBattlePassEffect(enable);
            }
        }
        #endregion
    }
}
