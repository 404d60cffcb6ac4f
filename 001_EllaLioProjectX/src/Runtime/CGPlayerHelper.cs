using UnityEngine;

namespace EllaLio.ProjectX.Runtime
{
    /// <summary>
    /// Makes CG (video) players through the creator the game registers at start.
    /// </summary>
    public static class CGPlayerHelper
    {
        private static IVideoPlayerCreator m_creator;

        public static void RegistIVideoPlayerCreator(IVideoPlayerCreator creator)
        {
            m_creator = creator;
        }

        /// <summary>
        /// A video player on the object, or null when no creator is registered.
        /// </summary>
        public static IVideoPlayer CreateVideoPlayerFromGameObj(GameObject go)
        {
            if (m_creator == null)
            {
                Debug.LogError("CGPlayerHelper.CreateVideoPlayerFromGameObj no creator registered");
                return null;
            }
            return m_creator.CreateVideoPlayer(go);
        }
    }
}
