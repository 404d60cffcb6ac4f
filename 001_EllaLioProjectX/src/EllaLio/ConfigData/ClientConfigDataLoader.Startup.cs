/*
 * Client-side config data loader that logs its construction and its asset start-up call, passes
 * the start-up request straight to the base loader, and reports the base result unchanged.
 */
namespace EllaLio.ConfigData
{
    using EllaLio.ZendaNex.Runtime;
    using EllaLio.ZendaNex.Runtime.ConfigData;
    using EllaLio.ConfigData;
    using System;
    using UnityEngine;

    public partial class ClientConfigDataLoader : ClientConfigDataLoaderBase, IConfigDataLoader
    {
        /// <summary>
        /// The base loader is given an empty string.
        /// </summary>
        public ClientConfigDataLoader() : base(string.Empty)
        {
            UnityEngine.Debug.Log("ClientConfigDataLoader constructor");
        }

        public override bool StartInitializeFromAsset(Action<bool> onEnd, out int initLoadDataCount)
        {
            Debug.Log("ClientConfigDataLoader.StartInitializeFromAsset");
            // The callback and the out count come only from the base call, so initLoadDataCount is
            // set before either return.
            if(!base.StartInitializeFromAsset(onEnd, out initLoadDataCount))
            {
                return false;
            }

            return true;
        }
    }
}
