using UnityEngine;

public class DLC_UIController : MonoBehaviour
{
	public AnimateTweenUsingPositionArray RegularMissionScreen;
	public AnimateTweenUsingPositionArray DLC_MissionsScreen;

	/// <summary>
	/// The two screens always take opposite positions, so only one of them sits at index 0.
	/// </summary>
	public void ON_DLC_Missions()
	{
		RegularMissionScreen.MoveToPostion(1);
		DLC_MissionsScreen.MoveToPostion(0);
	}
	public void ON_Regular_Missions()
	{
		RegularMissionScreen.MoveToPostion(0);
		DLC_MissionsScreen.MoveToPostion(1);
	}


}
