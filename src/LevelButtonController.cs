/*
 * Sets up one mission button from its GameObject name, which must parse as the one-based mission
 * number. It loads that mission's data, shows the unlocked or locked state based on the player's
 * XP, and forwards presses to the LevelButtonsInitializer passed to init.
 */
using UnityEngine;

public class LevelButtonController : MonoBehaviour 
{
	public int episode = 1;
	public int unlockXP = 1;
    public int xp , kp;
	public enum MissionType
	{
				StandAndDeliever,
				AtoB
	}
	public MissionType type;
	public string message = "Kill 2 Dragons.";
	public int reward = 10;
	public bool isSniperLevel=true;
	public GameObject currentState;
	public GameObject lockedState;
	LevelButtonsInitializer initHandler;
	public TextMesh[] missionNoTxt;
	public TextMesh[] KPCount;
	public Transform bar;
	// Use this for initialization
	public void init (int currentXP , LevelButtonsInitializer initializer) 
	{
		initHandler = initializer;
		// The one-based name becomes a zero-based index, and xp and kp both take the value
		// LMC.calculateKp returns.
		LevelData data =  LevelDataLoader.Instance.getLevelData(episode , System.Convert.ToInt32( name) -1 );
		xp = kp = LMC. calculateKp(data);
		if (unlockXP <= currentXP) 
		{
			currentState.SetActive(true);
			lockedState.SetActive(false);
			if(type == MissionType.StandAndDeliever)
			currentState.GetComponent<tk2dSprite>().SetSprite("level-type_01");
			else
			currentState.GetComponent<tk2dSprite>().SetSprite("level-type_02");
			
		// Mastery is reached at three times the mission xp above unlockXP. With unlockXP 100, xp
		// 50 and currentXP 175, the target is 250, giving 75/150 = 50% and a bar scale of 0.5.
		// When xp is 0 the target equals unlockXP, so the branch is skipped and never divides by
		// zero.
		int xpMastery = unlockXP + xp * 3;
		if (currentXP < xpMastery){
			float masteryPercentage = (float)(currentXP - unlockXP)/(xpMastery - unlockXP);
			currentState.transform.FindChild("MasteryPercecntage").GetComponent<TextMesh>().text = (int)(masteryPercentage*100) + "%"+ " Mastered";
			bar.localScale= new Vector3(masteryPercentage,1.0f,1.0f);
		}
		}
		else 
		{
			currentState.SetActive(false);
			lockedState.SetActive(true);
			lockedState.transform.FindChild("UnlockConditionText").GetComponent<TextMesh>().text = "Master Mission " + (int.Parse(name )- 1) + "\n     To Unlock";
		}
		// KPCount is indexed up to missionNoTxt's length, so it needs at least as many entries.
		for(int i = 0 ; i < missionNoTxt.Length ;++i)
		{
			missionNoTxt[i].text = "Mission " + name;
			KPCount[i].text= kp.ToString();
		}

	}

	void OnSerialHuntPressed () 
	{

		initHandler.LevelSelected(this);
		
		
	}
	
}
