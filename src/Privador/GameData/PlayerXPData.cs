namespace Privador.GameData
{
	/// <summary>
	/// The saved XP record of one fighter: for each ability (index (int)PlayerAbilities - 1) its
	/// level and the XP gathered toward the next level. Saved as "level_xp" pairs joined by '|',
	/// e.g. "3_40|2_0|4_90".
	/// </summary>
	[System.Serializable]
	public class PlayerXPData
	{
		public int[] levels;
		public int[] xp;

		public PlayerXPData(int[] startLevels)
		{
			levels = (int[])startLevels.Clone();
			xp = new int[startLevels.Length];
		}

		public override string ToString()
		{
			string[] pairs = new string[levels.Length];
			for (int i = 0; i < levels.Length; i++)
				pairs[i] = levels[i] + "_" + xp[i];
			return string.Join("|", pairs);
		}

		/// <summary>
		/// Reads a saved record over the start levels; pairs missing or unreadable keep them.
		/// </summary>
		public static PlayerXPData Parse(string saved, int[] startLevels)
		{
			PlayerXPData data = new PlayerXPData(startLevels);
			string[] pairs = saved.Split('|');
			for (int i = 0; i < pairs.Length && i < data.levels.Length; i++)
			{
				string[] vals = pairs[i].Split('_');
				int level, points;
				if (vals.Length == 2 && int.TryParse(vals[0], out level) && int.TryParse(vals[1], out points))
				{
					data.levels[i] = level;
					data.xp[i] = points;
				}
			}
			return data;
		}
	}
}
