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
		/// Reads a record saved by ToString.
		/// </summary>
		public static PlayerXPData Parse(string saved)
		{
			string[] pairs = saved.Split('|');
			PlayerXPData data = new PlayerXPData(new int[pairs.Length]);
			for (int i = 0; i < pairs.Length; i++)
			{
				string[] vals = pairs[i].Split('_');
				data.levels[i] = int.Parse(vals[0]);
				data.xp[i] = int.Parse(vals[1]);
			}
			return data;
		}
	}
}
