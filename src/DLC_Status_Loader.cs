using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Tracks download and cache state for ListOfDownLoadAbleAssets through the BundleLoaderManager and
/// survives scene loads.
/// </summary>
public class DLC_Status_Loader : SingeltonBase<DLC_Status_Loader>
{
    public mAssetbundleNames.AssetBundleName[] ListOfDownLoadAbleAssets;
    public BundleLoaderManager BL;
    public float percent;
    public bool isDownloading;
    int count;
    int counter;
    public static event System.Action AssetDownloaded = delegate { };
    public static event System.Action OnDemandAssetDownloaded = delegate { };

    private void LevelLoaded()
    {
        isLoaded = true;
    }

    /// <summary>
    /// Waits for LevelLoaded, set by OnDataDownload, then shows the bundle and unsubscribes.
    /// </summary>
    IEnumerator LoadAsset(string assetBundleName)
    {

        while (!isLoaded)
        {
            yield return new WaitForSeconds(0.1f);
        }
        isLoaded = false;
        if (BL == null)
        {
            BL = FindObjectOfType<BundleLoaderManager>();
        }

        BL.showAsset(assetBundleName);
        BundleLoaderManager.OnDataDownload -= LevelLoaded;
    }

    void Start()
    {
        BL = FindObjectOfType<BundleLoaderManager>();
        DontDestroyOnLoad(this.gameObject);

    }

    /// <summary>
    /// True for an empty list; stops at the first bundle not in cache.
    /// </summary>
    public bool isAllAssetsLoaded()
    {
        count = ListOfDownLoadAbleAssets.Length;
        int index = 0;
        if (BL == null)
        {
            BL = FindObjectOfType<BundleLoaderManager>();
        }
        while (index < count)
        {
            if (!BL.isAssetInCache(mAssetbundleNames.GetAssetBundleNameS(ListOfDownLoadAbleAssets[index])))
                return false;
            index++;
        }
        return true;
    }
    public bool isAssetDownloaded(string assetBundleName)
    {
        if (BL == null)
        {
            BL = FindObjectOfType<BundleLoaderManager>();
        }

        if (!BL.isAssetInCache(assetBundleName))
            return false;
        else
        {
            return true;
        }
    }
    public void DownloadAssetOnDemand(string assetBundleName)
    {

        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:LevelDownloadStart");
        // The handler unsubscribes itself, so each call gets one notification. Calls that overlap
        // stack extra subscriptions.
        BundleLoaderManager.OnDataDownload += OnDemandDownloadFinished;
        if (BL == null)
        {
            BL = FindObjectOfType<BundleLoaderManager>();
        }
        BL.AssetDownloadAction(assetBundleName);
    }
    private void OnDemandDownloadFinished()
    {
        BundleLoaderManager.OnDataDownload -= OnDemandDownloadFinished;
        OnDemandAssetDownloaded();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:LevelDownloadComplete");
    }
    public void LoadAssetData()
    {
        Debug.Log("AB: showAB before downloading");
        if (!isDownloading)
        {
            isDownloading = true;
            StartCoroutine(DownloadAssets());
        }


    }
    public void showDownloadedAsset(string assetBundleName)
    {
        Debug.Log("AB: showAB before check");
        if (BL == null)
        {
            BL = FindObjectOfType<BundleLoaderManager>();
        }
        // Only cached bundles go on; the download action then loads from cache and LoadAsset shows
        // the result once OnDataDownload fires.
        if (BL.isAssetInCache(assetBundleName))
        {
            Debug.Log("AB: showAB after check");
            isLoaded = false;
            BundleLoaderManager.OnDataDownload += LevelLoaded;
            BL.AssetDownloadAction(assetBundleName);
            StartCoroutine(LoadAsset(assetBundleName));
        }
    }
    void AssetDownLoaded()
    {
        // Any OnDataDownload advances the counter, whichever request finished.
        counter++;
        goToNext = true;
    }

    float totalPercentage;
    float totalSize;
    public float getPercentage()
    {
        return totalPercentage;
    }

    /// <summary>
    /// Builds cumulative sizes, e.g. sizes 10, 20, 30 give [10, 30, 60].
    /// </summary>
    IEnumerator percentageCalculator()
    {
        
        yield return new WaitForSeconds(0.1f);
        float[] cumulativeSizes = new float[count];
        if (count > 0)
        {
            cumulativeSizes[0] = getAssetSize(mAssetbundleNames.GetAssetBundleNameS(ListOfDownLoadAbleAssets[0]));
        
            for (int i = 1; i < count; i++)
            {
                cumulativeSizes[i] = cumulativeSizes[i - 1] + getAssetSize(mAssetbundleNames.GetAssetBundleNameS(ListOfDownLoadAbleAssets[i]));
            }
        }
        if (BL == null)
        {
            BL = FindObjectOfType<BundleLoaderManager>();
        }
        while (counter < count)
        {
            yield return new WaitForSeconds(1);
            percentageOfDownload(cumulativeSizes);

        }


    }
    void percentageOfDownload(float[] cumulativeSizes)
    {
        
        // Needs count > 0. Example: counter 1, percentProgress 50 gives 0.5 × 20 + 10 = 20 of 60,
        // about 33.3%.
        float totalDownloadSize = cumulativeSizes[count - 1];
        
        float sizedDownloaded = 0f;
        
        if (counter < count)
        {
            sizedDownloaded = cumulativeSizes[counter] - (counter > 0 ? cumulativeSizes[counter - 1] : 0); // size of the file which is downloading
            
        }
        sizedDownloaded = (BL.percentProgress / 100) * sizedDownloaded;
        float finishedSize = 0;
        if (counter > 0)
        {
            finishedSize = cumulativeSizes[counter - 1];
           
        }
        float percentage = (sizedDownloaded + finishedSize) / totalDownloadSize * 100;
        // Values above 100 are ignored, so the last valid percentage stays.
        if (percentage <= 100f)
        {
            totalPercentage = percentage;
        }
    }

    float getAssetSize(string assetBundleName)
    {
        if (BL == null)
        {
            BL = FindObjectOfType<BundleLoaderManager>();
        }
        foreach (mAssetbundleNames item in BL.AssetbundleDownloadData)
        {
            if (item.GetAssetBundleName().Equals(assetBundleName))
            {
                return item.dataSize;
            }
        }
        // Unknown bundle names count as size 0 in the progress total.
        return 0;
    }
    bool goToNext = false;
    bool isLoaded = false;
    bool assetDownloaded = false;
    /// <summary>
    /// Downloads one bundle at a time. The next starts only after OnDataDownload sets goToNext,
    /// plus a one-second pause.
    /// </summary>
    IEnumerator DownloadAssets()
    {
        assetDownloaded = false;
        Debug.Log("AB: showAB into download loop: " + count);

        BundleLoaderManager.OnDataDownload += AssetDownLoaded;

        count = ListOfDownLoadAbleAssets.Length;
        counter = 0;
        StartCoroutine(percentageCalculator());
        if (BL == null)
        {
            BL = FindObjectOfType<BundleLoaderManager>();
        }
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:EpisodeDownloadStart");
        while (counter < count)
        {
            goToNext = false;
            BL.AssetDownloadAction(mAssetbundleNames.GetAssetBundleNameS(ListOfDownLoadAbleAssets[counter]));
            while (!goToNext)
            {
                yield return new WaitForSeconds(1f);

            }
            yield return new WaitForSeconds(1f);
        }
        BundleLoaderManager.OnDataDownload -= AssetDownLoaded;
        isDownloading = false;
        Debug.Log("AB: download complete");
        AssetDownloaded();

        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Region2:EpisodeDownloadComplete");
        assetDownloaded = true;
    }
}
