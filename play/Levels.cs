namespace Play
{
	/// <summary>
	/// The game's level data (LevelDataLoader) as the scene builders need it.
	/// </summary>
	static class Levels
	{
		// The serial hunt has four episodes (MainMenu.OnSerialHuntPressed1..4).
		public const int Episodes = 4;

		/// <summary>
		/// A named list's levels as the mission window shows them: an episode ("1"), "Boss" or "DLC".
		/// </summary>
		public static Sniper3DLevelData[] List(string name)
		{
			return LevelDataLoader.Instance.getLevels(name);
		}

		/// <summary>
		/// The levels of a named list, with their data.
		/// </summary>
		public static LevelData[] Missions(string list)
		{
			Sniper3DLevelData[] shown = List(list);
			LevelData[] missions = new LevelData[shown.Length];
			for (int i = 0; i < missions.Length; i++)
				missions[i] = LevelDataLoader.Instance.getLevelData(list, i);
			return missions;
		}

		/// <summary>
		/// How many level positions the spawn manager needs: one past the highest SADLevelPosition
		/// or PABLevelPosition any level names (the episodes', the boss levels' and the DLC levels').
		/// </summary>
		public static int PositionSets()
		{
			int sets = 1;
			foreach (string list in new[] { "1", "2", "3", "4", "Boss", "DLC" })
			{
				foreach (LevelData level in Missions(list))
				{
					if (level.SADLevelPosition + 1 > sets)
						sets = level.SADLevelPosition + 1;
					if (level.PABLevelPosition + 1 > sets)
						sets = level.PABLevelPosition + 1;
				}
			}
			return sets;
		}
	}
}
