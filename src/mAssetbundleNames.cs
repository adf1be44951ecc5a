using UnityEngine;
using System.Collections.Generic;
[System.Serializable]
public class mAssetbundleNames
{
    public enum AssetType { GameObject, Scene }
    public enum AssetBundleName
    {
        testobj, Env_Craft,
        Level0_dlc_craft, Level1_dlc_craft, Level2_dlc_craft,
        Level0_craft, Level1_craft, Level2_craft, Level3_craft, Level4_craft, Level5_craft, Level6_craft, Level7_craft, Level8_craft, Level9_craft, Level10_craft

    }
    /// <summary>
    /// Bundle names are the enum member names lowercased, e.g. Level0_dlc_craft becomes
    /// "level0_dlc_craft". Every comparison and PlayerPrefs key uses this form.
    /// </summary>
    public string GetAssetBundleName()
    {
        return this.asset_Bundle_Name.ToString().ToLower();
    }
    public static string GetAssetBundleNameS(AssetBundleName asset)
    {
        return asset.ToString().ToLower();
    }
    public AssetBundleName asset_Bundle_Name;
    public List<string> assetName;
    public AssetType assetType;
    public bool isAdditive;
    /// <summary>
    /// Used only to weight overall progress, so any unit works if all entries use the same one.
    /// </summary>
    public float dataSize;
}
