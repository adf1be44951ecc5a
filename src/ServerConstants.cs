/// <summary>
/// Codes the game's server answers with. Failed stands for any other error.
/// </summary>
public class ServerConstants
{
	public enum ResponceStatusCodes
	{
		Success,
		NotEnoughEnergy,
		Failed
	}
}
