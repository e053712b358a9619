using UnityEngine;
using Privador.GameConsts.Enums;
using Privador.GameData;

/// <summary>
/// Ability levels (0-10) and XP of each fighter, saved per fighter under "PlayerXP_<fighter>".
/// Going from level n to n + 1 takes n * xpPerLevel XP.
/// </summary>
public class PlayerXPSaveSystem : SingleTon<PlayerXPSaveSystem>
{
	public const int maxLevel = 10;
	public int xpPerLevel = 100;

	#region startLevels
	/// <summary>
	/// Starting Health, Attack and Special levels, indexed by (int)Players; the locked fighters
	/// start stronger.
	/// </summary>
	private static readonly int[][] _startLevels = {
		new int[]{ 1, 1, 1 },	// None
		new int[]{ 3, 3, 2 },	// David
		new int[]{ 3, 2, 3 },	// Monty
		new int[]{ 4, 3, 2 },	// Rana
		new int[]{ 2, 4, 3 },	// Khaleed
		new int[]{ 5, 4, 3 },	// TheHammer
		new int[]{ 4, 5, 4 },	// Gama
		new int[]{ 5, 4, 5 },	// Ronnie
		new int[]{ 5, 5, 5 },	// Luca
	};
	#endregion

	/// <summary>
	/// [0] the level (0-10), [1] the XP gathered toward the next level, [2] the XP that level needs.
	/// </summary>
	public string[] GetAbilityVals(Players player, PlayerAbilities ability)
	{
		PlayerXPData data = Load(player);
		int i = (int)ability - 1;
		return new string[]{ data.levels[i].ToString(), data.xp[i].ToString(), GetXPForNextLevel(data.levels[i]).ToString() };
	}

	/// <summary>
	/// Adds XP to one ability of the fighter, raising its level while the XP covers it, and saves.
	/// Returns true when the level rose. XP stops counting at the top level.
	/// </summary>
	public bool AddXP(Players player, PlayerAbilities ability, int xp)
	{
		PlayerXPData data = Load(player);
		int i = (int)ability - 1;
		int oldLevel = data.levels[i];
		data.xp[i] += xp;
		while (data.levels[i] < maxLevel && data.xp[i] >= GetXPForNextLevel(data.levels[i]))
		{
			data.xp[i] -= GetXPForNextLevel(data.levels[i]);
			data.levels[i]++;
		}
		if (data.levels[i] >= maxLevel)
			data.xp[i] = 0;
		SaveManager.SetString(GetKey(player), data.ToString());
		return data.levels[i] > oldLevel;
	}

	private int GetXPForNextLevel(int level)
	{
		return Mathf.Max(level, 1) * xpPerLevel;
	}

	private PlayerXPData Load(Players player)
	{
		string key = GetKey(player);
		if (SaveManager.HasKey(key))
			return PlayerXPData.Parse(SaveManager.GetString(key));
		return new PlayerXPData(_startLevels[(int)player]);
	}

	private string GetKey(Players player)
	{
		return "PlayerXP_" + player;
	}
}
