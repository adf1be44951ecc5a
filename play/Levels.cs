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
		/// The missions of an episode.
		/// </summary>
		public static LevelData[] Missions(int episode)
		{
			Sniper3DLevelData[] shown = List(episode.ToString());
			LevelData[] missions = new LevelData[shown.Length];
			for (int i = 0; i < missions.Length; i++)
				missions[i] = LevelDataLoader.Instance.getLevelData(episode, i);
			return missions;
		}

		/// <summary>
		/// How many level positions the spawn manager needs: one past the highest SADLevelPosition
		/// or PABLevelPosition any mission names.
		/// </summary>
		public static int PositionSets()
		{
			int sets = 1;
			for (int episode = 1; episode <= Episodes; episode++)
			{
				foreach (LevelData level in Missions(episode))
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
