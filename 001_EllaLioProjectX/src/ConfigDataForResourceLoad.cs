/*
 * Holds inspector-edited groups of asset and bundle name pairs, each titled by an option name,
 * which BundleLoadUI turns into dropdown options and buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class ConfigDataForResourceLoad : MonoBehaviour
{
    [Serializable]
    public class AssetandBundleName
    {
        public string assetName;
        public string bundleName;
    }
    [Serializable]
    public class ViewItemInfoForOption
    {
        public string optionName;
        public List<AssetandBundleName> viewItemList;
    }
    public List<ViewItemInfoForOption>  ViewItemListForOption;
}
