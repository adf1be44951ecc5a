/// <summary>
/// A weapon named by its id, as used for the discounted-weapon promo.
/// </summary>
public class WeaponInfo
{
	public long id;
}
