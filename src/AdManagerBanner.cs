using UnityEngine;
using System;

public partial class AdManager
{
    /// <summary>
    /// The mirror of hideAdmob. Nothing is shown while ads are removed.
    /// </summary>
    public static void showAdmob()
    {
        if (PreferenceManager.AdsRemoved)
        {
            return;
        }
        try
        {
            Debug.Log("Banner is now Show");
        }
        catch (Exception)
        {

        }
    }
}
