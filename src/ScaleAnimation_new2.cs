/// <summary>
/// The same pulse as ScaleAnimation, under the name the mission window's up-down button uses.
/// </summary>
public class ScaleAnimation_new2 : ScaleAnimation
{
}
