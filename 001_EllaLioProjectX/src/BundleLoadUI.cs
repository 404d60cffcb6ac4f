/*
 * Builds the selection UI for the load test from the scene's ConfigDataForResourceLoad: each
 * option group becomes a Dropdown entry, and the chosen one fills a ScrollRect with one button per
 * asset. Each button's Text shows the asset name and carries the bundle name as its GameObject
 * name, and SetAssetAndBundleName copies both into BundleLoadTest for Load to use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BundleLoadUI : MonoBehaviour
{
    public BundleLoadTest  bundleLoadTest;
    public ScrollRect viewPrefab;
    public Dropdown sort;
    public GameObject templete; 
    private List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
    public Dictionary<string, List<ConfigDataForResourceLoad.AssetandBundleName>> options2ViewItem =
        new Dictionary<string, List<ConfigDataForResourceLoad.AssetandBundleName>>();
    private ConfigDataForResourceLoad m_configData;

    // Use this for initialization
    void Start()
    {
        sort.ClearOptions();
        options2ViewItem.Clear();
        m_configData = FindObjectOfType<ConfigDataForResourceLoad>();
        foreach (var a in m_configData.ViewItemListForOption)
        {
            Dropdown.OptionData data = new Dropdown.OptionData();
            data.text = a.optionName;
            options.Add(data);
            // Option text is the key, so a repeated option name keeps only the last group's list,
            // although both entries appear in the dropdown.
            options2ViewItem[data.text] = a.viewItemList;
        }
        sort.AddOptions(options);
        SetViewPort();
    }

    public void SetViewPort()
    {
        List<ConfigDataForResourceLoad.AssetandBundleName> list = null;
        // The caption text picks the list; a caption with no matching key leaves the buttons
        // unchanged.
        if (options2ViewItem.TryGetValue(sort.captionText.text, out list))
        {
            // Inactive buttons are included here, so buttons hidden by an earlier call are reused
            // before new clones are made.
            var buttons = viewPrefab.GetComponentsInChildren<Button>(true);
            int index = 0;
            foreach (var a in list)
            {
                if (index < buttons.Length)
                {
                    buttons[index].gameObject.SetActive(true);
                    buttons[index].GetComponentInChildren<Text>().text = a.assetName;
                    buttons[index].GetComponentInChildren<Text>().name = a.bundleName;
                }
                else
                {
                    // Clones are not added to buttons; the next call finds them through
                    // GetComponentsInChildren.
                    var clone = Instantiate(templete);
                    clone.transform.SetParent(viewPrefab.content);
                    clone.SetActive(true);
                    clone.GetComponentInChildren<Text>().text = a.assetName;
                    clone.GetComponentInChildren<Text>().name = a.bundleName;
                }
                index++;
            }
            // Leftover buttons are hidden rather than destroyed, so later calls can reuse them.
            while (index < buttons.Length)
            {
                buttons[index].gameObject.SetActive(false);
                index++;
            }
        }
    }

    /// <summary>
    /// Expects a button's Text, whose name holds the bundle name and whose text holds the asset
    /// name.
    /// </summary>
    public void SetAssetAndBundleName(Text text)
    {
        bundleLoadTest.bundleName = text.name;
        bundleLoadTest.assetName = text.text;
    }
}
