using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using System.Linq;

/// <summary>
/// Persists across scene loads. Initializes AssetBundleManager against URL_PATH, downloads entries
/// of AssetbundleDownloadData, and reports progress through infoText and percentProgress and each
/// finished request through OnDataDownload.
/// </summary>
public class BundleLoaderManager : MonoBehaviour
{
    /// <summary>
    /// Events start with an empty delegate, so raising them with no subscribers does not throw.
    /// </summary>
    public static event System.Action<GameObject> OnGameObjectInt = delegate { };
    public bool clearCache;

    public string URL_PATH;

    public string infoText;
    public List<mAssetbundleNames> AssetbundleDownloadData;
    public bool isInitialized;
    float barSegments;
    private List<AssetBundleLoadAssetOperation> operations;
    static float totalProgress;
    public float percentProgress;

    string errorString;

    // Use this for initialization
    void Start()
    {
        if (clearCache)
        {
            // This empties the whole bundle cache, so isAssetInCache reports false for everything
            // until it is downloaded again.
            Caching.CleanCache();
        }

        Debug.Log("AB: Start");
        StartCoroutine(InitializeAssetBundleManager());
    }

    public IEnumerator InitializeAssetBundleManager()
    {
        yield return StartCoroutine(Initialize());
        Debug.Log("AB: Initialize Complete");
        // Download coroutines poll this flag every 0.1 s, so requests made before initialization
        // wait instead of failing.
        isInitialized = true;
        barSegments = AssetbundleDownloadData.Count;
        // operations exists only from here on, which is why StartDownloadAsset null-checks it.
        operations = new List<AssetBundleLoadAssetOperation>();
    }

    protected IEnumerator Initialize()
    {
        DontDestroyOnLoad(this.gameObject);
        // Don't destroy this gameObject as we depend on it to run the loading script.

        AssetBundleManager.SetDevelopmentAssetBundleServer();
        // The source URL has to be set before Initialize, which loads from it.
        AssetBundleManager.SetSourceAssetBundleURL(URL_PATH);
        Debug.Log("AB: " + URL_PATH);
        var request = AssetBundleManager.Initialize();
        // A null request leaves nothing to wait for, and initialization counts as complete.
        if (request != null)
        {
            yield return StartCoroutine(request);
        }
    }






    /// <summary>
    /// Acts only on bundles AssetBundleManager already holds loaded; otherwise does nothing. Names
    /// match the lowercased enum form, and scenes open by assetName[0].
    /// </summary>
    public void showAsset(string assetBundleName)
    {
        string path = string.Empty;
        foreach (mAssetbundleNames item in AssetbundleDownloadData)
        {
            if (item.GetAssetBundleName().Equals(assetBundleName))
            {
                if (item.assetType == mAssetbundleNames.AssetType.GameObject)
                {
                    LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out path);
                    if (bundle != null)
                    {
                        // The asset is looked up under the bundle's own name, not under assetName.
                        GameObject template = (GameObject)bundle.m_AssetBundle.LoadAssetAsync(assetBundleName, typeof(GameObject)).asset;
                        if (template != null)
                        {
                            // Subscribers receive the instance just created.
                            OnGameObjectInt((GameObject)Instantiate(template));
                        }
                    }
                }
                else if (item.assetType == mAssetbundleNames.AssetType.Scene)
                {
                    LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(assetBundleName, out path);
                    if (bundle != null)
                    {
                        if (item.isAdditive)
                        {
                            Application.LoadLevelAdditiveAsync(item.assetName[0]);
                        }
                        else
                        {
                            Application.LoadLevelAsync(item.assetName[0]);
                        }

                    }
                }
            }
        }

    }

    /// <summary>
    /// Raised by ProgressBar once per finished request of any kind, so subscribers cannot tell
    /// which bundle finished.
    /// </summary>
    public static event System.Action OnDataDownload = delegate { };

    public void AssetDownloadAction(string assetBundleName)
    {
        foreach (mAssetbundleNames item in AssetbundleDownloadData)
        {
            if (item.GetAssetBundleName().Equals(assetBundleName))
            {
                // Requires at least one entry in assetName; an empty list throws here.
                StartDownloadAsset(item.GetAssetBundleName(), item.assetName[0], item.assetType, item.isAdditive);
            }
        }
    }


    public void StartDownloadAsset(string assetBundleName, string assetName, mAssetbundleNames.AssetType aType, bool isAdditive = false)
    {
        Debug.Log("AB: Download Button Clicked");
        if (aType == mAssetbundleNames.AssetType.GameObject)
        {
            if (operations != null)
            {
                // Clearing drops earlier results, so LoadAssets sees only requests that complete
                // after this call.
                operations.Clear();
            }
            StartCoroutine(DownloadAsset(assetBundleName, assetName));
        }
        else if (aType == mAssetbundleNames.AssetType.Scene)
        {
            if (operations != null)
            {
                operations.Clear();
            }

            StartCoroutine(DownloadSceneAsset(assetBundleName, assetName, isAdditive));
        }
    }

    public void StartDownloadingAssets()
    {
        Debug.Log("AB: Download Button Clicked");

        foreach (mAssetbundleNames item in AssetbundleDownloadData)
        {
            // All downloads start at once; each one waits for initialization by itself.
            StartCoroutine(DownloadAsset(item.GetAssetBundleName(), item.assetName[0]));
        }
    }

    private IEnumerator DownloadAsset(string assetBundleName, string assetName)
    {
        while (!isInitialized)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return StartCoroutine(LoadAssetbundles(assetBundleName, assetName));
    }

    private IEnumerator DownloadSceneAsset(string assetBundleName, string assetName, bool isAdditive)
    {
        while (!isInitialized)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return StartCoroutine(InitializeLevelAsync(assetBundleName, assetName, isAdditive));
    }


    protected IEnumerator LoadAssetbundles(string assetBundleName, string assetName)
    {
        float startTime = Time.realtimeSinceStartup;

        Debug.Log("AB: Ready to send request");
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(GameObject));

        if (request == null)
        {
            yield break;
        }
        Debug.Log("AB: Show Progress Bar");
        StartCoroutine(ProgressBar(request));

        yield return StartCoroutine(request);
        // A request is added only after it completes.
        operations.Add(request);

    }


    /// <summary>
    /// Counts as cached only when PlayerPrefs holds a hash string under the bundle name and Unity's
    /// cache has that hash at version 0. This class only reads that key.
    /// </summary>
    public bool isAssetInCache(string assetBundleName)
    {
        if (!PlayerPrefs.HasKey(assetBundleName))
        {
            return false;
        }
        string hash = PlayerPrefs.GetString(assetBundleName);
        if (!Caching.IsVersionCached(hash, 0))
        {
            return false;
        }
        else
        {
            return true;
        }

    }



    protected IEnumerator InitializeLevelAsync(string AssetBundleName, string levelName, bool isAdditive)
    {
        float startTime = Time.realtimeSinceStartup;

        Debug.Log("AB: Ready to send request");
        AssetBundleLoadOperation request = AssetBundleManager.LoadLevelAsync(AssetBundleName, levelName, isAdditive);
        if (request == null)
        {
            yield break;
        }
        Debug.Log("AB: Show Progress Bar");
        StartCoroutine(ProgressBar(request));

        yield return StartCoroutine(request);

        float elapsedTime = Time.realtimeSinceStartup - startTime;
        Debug.Log("Finished loading scene " + levelName + " in " + elapsedTime + " seconds");


    }

    /// <summary>
    /// Polls every 0.1 s. percentProgress is the shared download's progress scaled to 0–100, e.g.
    /// 0.42 gives 42.
    /// </summary>
    IEnumerator ProgressBar(AssetBundleLoadOperation request)
    {

        while (!request.IsDone())
        {
            // An exception is shown in infoText rather than ending the coroutine, so polling
            // continues.
            try
            {
                Debug.Log("Loading...");
                infoText = "Loading...";
                if (AssetBundleManager.download.error == null)
                {
                    infoText = "Loading... : " + AssetBundleManager.download.progress * 100;
                    percentProgress = AssetBundleManager.download.progress * 100;
                }
                else
                {
                    infoText = "Loading... : " + 0;
                    percentProgress = 0;
                }
            }
            catch (Exception e)
            {
                infoText = e.ToString();
            }
            yield return new WaitForSeconds(0.1f);
            percentProgress = 0.01f;
        }
        // Fires for scene loads as well as object loads, once per request.
        OnDataDownload();
    }

    /// <summary>
    /// Instantiates every completed prefab in operations; nulls are skipped.
    /// </summary>
    private void LoadAssets()
    {
        Debug.Log("AB: Load Assets: " + operations.Count);

        for (int i = 0; i < operations.Count; i++)
        {
            GameObject prefab = operations[i].GetAsset<GameObject>();
            if (prefab != null)
            {
                Instantiate(prefab);
            }
        }
    }

    /// <summary>
    /// Loads and instantiates directly, with no progress bar and no OnDataDownload event.
    /// </summary>
    public IEnumerator InstantiateGameObjectAsync(string assetBundleName, string assetName)
    {

        // This is simply to get the elapsed time for this phase of AssetLoading.
        float startTime = Time.realtimeSinceStartup;

        // Load asset from assetBundle.
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(GameObject));
        if (request == null)
        {
            Debug.LogError("Failed AssetBundleLoadAssetOperation on " + assetName + " from the AssetBundle " + assetBundleName + ".");
            yield break;
        }
        yield return StartCoroutine(request);

        // Get the asset.
        GameObject prefab = request.GetAsset<GameObject>();

        if (prefab != null)
            GameObject.Instantiate(prefab);
        else
            Debug.LogError("Failed to GetAsset from request");

        // Calculate and display the elapsed time.
        float elapsedTime = Time.realtimeSinceStartup - startTime;
        Debug.Log(assetName + (prefab == null ? " was not" : " was") + " loaded successfully in " + elapsedTime + " seconds");
    }


}
