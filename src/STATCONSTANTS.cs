/// <summary>
/// Per-gun balance tables, indexed by gun. There are 28 guns; the tables hold one spare entry
/// because some callers index them 1-based. Every maximum is above its minimum.
/// </summary>
public static class STATCONSTANTS
{
	/// <summary>
	/// Magazine rounds.
	/// </summary>
	public static readonly int[] GunMinCapacity = new int[]
	{
		5, 5, 5, 6, 6, 6, 7, 7, 7, 8,
		8, 8, 9, 9, 9, 10, 10, 10, 11, 11,
		11, 12, 12, 12, 13, 13, 13, 14, 14
	};

	public static readonly int[] GunMaxCapacity = new int[]
	{
		10, 10, 10, 11, 11, 11, 12, 12, 12, 13,
		13, 13, 14, 14, 14, 15, 15, 15, 16, 16,
		16, 17, 17, 17, 18, 18, 18, 19, 19
	};

	/// <summary>
	/// Zoom factor, above 0: the narrowest field of view is 40 divided by it.
	/// </summary>
	public static readonly float[] GunMinZoom = new float[]
	{
		2f, 2.25f, 2.5f, 2.75f, 3f, 3.25f, 3.5f, 3.75f, 4f, 4.25f,
		4.5f, 4.75f, 5f, 5.25f, 5.5f, 5.75f, 6f, 6.25f, 6.5f, 6.75f,
		7f, 7.25f, 7.5f, 7.75f, 8f, 8.25f, 8.5f, 8.75f, 9f
	};

	public static readonly float[] GunMaxZoom = new float[]
	{
		4f, 4.25f, 4.5f, 4.75f, 5f, 5.25f, 5.5f, 5.75f, 6f, 6.25f,
		6.5f, 6.75f, 7f, 7.25f, 7.5f, 7.75f, 8f, 8.25f, 8.5f, 8.75f,
		9f, 9.25f, 9.5f, 9.75f, 10f, 10.25f, 10.5f, 10.75f, 11f
	};

	/// <summary>
	/// Seconds between shots.
	/// </summary>
	public static readonly float[] GunRateOfFire = new float[]
	{
		1.5f, 1.47f, 1.44f, 1.41f, 1.38f, 1.35f, 1.32f, 1.29f, 1.26f, 1.23f,
		1.2f, 1.17f, 1.14f, 1.11f, 1.08f, 1.05f, 1.02f, 0.99f, 0.96f, 0.93f,
		0.9f, 0.87f, 0.84f, 0.81f, 0.78f, 0.75f, 0.72f, 0.69f, 0.66f
	};

	/// <summary>
	/// Stability in percent.
	/// </summary>
	public static readonly float[] GunMinStability = new float[]
	{
		40f, 41f, 42f, 43f, 44f, 45f, 46f, 47f, 48f, 49f,
		50f, 51f, 52f, 53f, 54f, 55f, 56f, 57f, 58f, 59f,
		60f, 61f, 62f, 63f, 64f, 65f, 66f, 67f, 68f
	};

	public static readonly float[] GunMaxStability = new float[]
	{
		70f, 71f, 72f, 73f, 74f, 75f, 76f, 77f, 78f, 79f,
		80f, 81f, 82f, 83f, 84f, 85f, 86f, 87f, 88f, 89f,
		90f, 91f, 92f, 93f, 94f, 95f, 96f, 97f, 98f
	};

	/// <summary>
	/// Damage per hit.
	/// </summary>
	public static readonly float[] GunMinDamage = new float[]
	{
		20f, 25f, 30f, 35f, 40f, 45f, 50f, 55f, 60f, 65f,
		70f, 75f, 80f, 85f, 90f, 95f, 100f, 105f, 110f, 115f,
		120f, 125f, 130f, 135f, 140f, 145f, 150f, 155f, 160f
	};

	public static readonly float[] GunMaxDamage = new float[]
	{
		60f, 65f, 70f, 75f, 80f, 85f, 90f, 95f, 100f, 105f,
		110f, 115f, 120f, 125f, 130f, 135f, 140f, 145f, 150f, 155f,
		160f, 165f, 170f, 175f, 180f, 185f, 190f, 195f, 200f
	};
}
