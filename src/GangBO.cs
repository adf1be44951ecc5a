using System;

/// <summary>
/// The player's kill points and experience as the server would hold them. A class, so callers can
/// assign its members through Constants.CachedServerData_GangBO.
/// </summary>
[Serializable]
public class GangBO
{
	public int killPoints;

	public int experiencePoints;
}
