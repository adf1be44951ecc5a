/*
 * Initializes every child mission button with the player's XP. When a button is pressed, it copies
 * that button's message, reward and xp into Constants, selects the level in Sniper3DLevelManager,
 * and tells MainMenu to start play.
 */
using UnityEngine;

public class LevelButtonsInitializer : MonoBehaviour 
{
	public TextMesh message;
	public TextMesh reward;
	int selectedLevel;
	public tk2dUIScrollableArea scroll;
	public Transform content;
	ScaleAnimation anim;
	// Use this for initialization
	void Start () 
	{
		selectedLevel = PreferenceManager.getLevelNumber();
		int currentXP = Constants.getPlayerXp();
		for (int i = 0; i <  transform.childCount; ++i) 
		{
			// Every direct child must carry a LevelButtonController, because the GetComponent
			// result is used without a check.
			transform.GetChild(i).GetComponent<LevelButtonController>().init(currentXP , this);		
		}
	}
	
	
	
	public void LevelSelected(LevelButtonController info)
	{
		selectedLevel = int.Parse(info.gameObject.name );
		message.text = info.message;
		reward.text= info.reward.ToString();
		Constants.CashReward = info.reward ;
		Constants.Level_Message = info.message ;
		Constants.Level_XP= info.xp;
		// The zero-based index goes to the level manager, and the level data below is read from
		// Constants.Selected_Level after that call has run.
		FindObjectOfType<Sniper3DLevelManager>().LevelSelected(selectedLevel - 1);
		Constants.CurrentLevelRequiresSniper = info.isSniperLevel;
		LMC.currentLevelData = LevelDataLoader.Instance.getLevelData(Constants.CURRENT_EPISODE , Constants.Selected_Level -1);
		// Each selection appends another mission suffix to EventFlowString2 before it is logged.
		Constants.EventFlowString2 = Constants.EventFlowString2 +":Mission"+selectedLevel ;
		SingeltonBase<GAManager>.Instance.LogDesignEvent (Constants.EventFlowString2);
		FindObjectOfType<MainMenu> ().SendMessage ("OnPlayButtonPressed");
	}
	
	public void setScrollPos(LevelButtonController info)
	{
		Vector3 contentPosition = content.position;
		Vector3 buttonPosition = info.transform.position;
		
		// Zeroing y and z leaves only the horizontal gap. With the content at x 0, the button at x
		// 3 and ContentLength 12, the scroll value is 0.25, whichever side the button is on.
		contentPosition.y = 0;
		contentPosition.z = 0;
		
		buttonPosition.y = 0;
		buttonPosition.z =0;
		
		float distanceBetweenObjects = Vector3.Distance(contentPosition,buttonPosition);
		scroll.Value = distanceBetweenObjects/scroll.ContentLength;
	}
}
