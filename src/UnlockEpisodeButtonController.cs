/*
 * Swaps an episode's locked button object for its unlocked one.
 */
using UnityEngine;

public class UnlockEpisodeButtonController : MonoBehaviour {

    public GameObject LockedButton;
    public GameObject UnLockedButton;
    
    public void SetButtonUnlock()
    {
        LockedButton.SetActive(false);
        UnLockedButton.SetActive(true);
    }
}
