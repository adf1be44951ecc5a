using UnityEngine;

/// <summary>
/// Holds the menu tutorial's hint objects.
/// </summary>
public class Sniper3DMenuTutorialManager : MonoBehaviour
{
	public GameObject[] tutorialObjects;

	public void DisableAll()
	{
		for (int i = 0; i < tutorialObjects.Length; i++)
		{
			tutorialObjects[i].SetActive(false);
		}
	}
}
