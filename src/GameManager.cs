using System;
using System.Collections.Generic;
using UnityEngine;
using Privador;
using Privador.UI;
using Privador.GameConsts.Enums;

/// <summary>
/// Game-wide state that lives across level loads: the game state and type, the chosen fighters and
/// location, coins and power-ups, the tutorial flags and the tournament in progress.
/// </summary>
public class GameManager : SingleTon<GameManager>
{
	public enum GameState
	{
		Menu,
		InGame,
		Paused,
		EndGame,
	}

	public GameState gameState = GameState.Menu;
	public GameType gameType = GameType.Arcade;

	public Players player1 = Players.David;
	public Players player2 = Players.Monty;

	public Scenes SceneToLoad = Scenes.Warehouse;
	public UIEnums.UIScreenID screenToStart = UIEnums.UIScreenID.NONE;

	/// <summary>
	/// The bracket of the tournament in progress, keyed by TournamentManager.RoundID.
	/// </summary>
	public Dictionary<int, List<Players>> tournamentFixure = new Dictionary<int, List<Players>>();

	public bool IsFirstFight { get; set; }
	public bool IsTutorialActive { get; set; }
	public bool IsTutorialMessageBeingDisplayed { get; set; }

	// In the order of the PowerUpCount counts.
	static readonly PowerupFlags[] _powerUpOrder = { PowerupFlags.HPBooster, PowerupFlags.DamageBooster, PowerupFlags.SpecialAttack, PowerupFlags.DoubleXP };

	PowerupFlags _enabledPowerUps;
	List<Scenes> _tournamentLocations = new List<Scenes>();

	void Awake()
	{
		DoNotDestroyOnLoad = true;
	}

	#region GameState
	public void SetGameState(GameState state)
	{
		gameState = state;
	}

	public void Pause(bool val)
	{
		gameState = val ? GameState.Paused : GameState.InGame;
		Time.timeScale = val ? 0f : 1f;
	}
	#endregion

	#region Coins
	public int GetAvailableCoins()
	{
		return SaveManager.GetInt("TotalCoins");
	}

	public bool HasEnoughCoins(int amount)
	{
		return GetAvailableCoins() >= amount;
	}

	/// <summary>
	/// A negative amount takes coins. The visible coin text ticks to the new total before it is saved,
	/// since the tickers start from the saved total.
	/// </summary>
	public void AddCoins(int amount)
	{
		int total = GetAvailableCoins() + amount;
		if (GameOverScreen.Instance != null && GameOverScreen.Instance.gameObject.activeInHierarchy)
		{
			GameOverScreen.Instance.SetCoinsText(total);
		}
		else if (MainMenu.Instance != null && MainMenu.Instance.gameObject.activeInHierarchy)
		{
			MainMenu.Instance.SetCoinsText(total);
		}
		SaveManager.SetInt("TotalCoins", total);
	}
	#endregion

	#region PowerUps
	string[] GetPowerUpCounts()
	{
		return SaveManager.GetString("PowerUpCount").Split('_');
	}

	public int GetPowerUpCount(PowerupFlags powerUp)
	{
		return int.Parse(GetPowerUpCounts()[Array.IndexOf(_powerUpOrder, powerUp)]);
	}

	public void SetPowerUpCount(PowerupFlags powerUp, int amountToAdd)
	{
		string[] counts = GetPowerUpCounts();
		int i = Array.IndexOf(_powerUpOrder, powerUp);
		counts[i] = (int.Parse(counts[i]) + amountToAdd).ToString();
		SaveManager.SetString("PowerUpCount", string.Join("_", counts));
	}

	/// <summary>
	/// Enables an owned power-up for this fight and uses one of it. Returns false when none is owned
	/// or it is already enabled.
	/// </summary>
	public bool EnablePowerUp(PowerupFlags powerUp)
	{
		if (IsPowerUpEnabled(powerUp) || GetPowerUpCount(powerUp) <= 0)
			return false;
		SetPowerUpCount(powerUp, -1);
		_enabledPowerUps |= powerUp;
		return true;
	}

	public bool IsPowerUpEnabled(PowerupFlags powerUp)
	{
		return (_enabledPowerUps & powerUp) != 0;
	}

	public void DisablePowerUp(PowerupFlags powerUp)
	{
		_enabledPowerUps &= ~powerUp;
	}

	public void DisableAllPowerups()
	{
		_enabledPowerUps = 0;
	}
	#endregion

	#region SpecialMoveInfo
	public bool IsSpecialMoveInfoDisplayed(string key)
	{
		return SaveManager.GetBool("SpecialMoveInfo" + key);
	}

	public void SetSpecialMoveInfo(string key, bool val)
	{
		SaveManager.SetBool("SpecialMoveInfo" + key, val);
	}
	#endregion

	#region Levels
	/// <summary>
	/// Scenes.NONE loads SceneToLoad. A level always starts unpaused.
	/// </summary>
	public void LoadLevel(Scenes scene = Scenes.NONE)
	{
		if (scene == Scenes.NONE)
			scene = SceneToLoad;
		Time.timeScale = 1f;
		Application.LoadLevel(scene.ToString());
	}

	public void RestartLevel()
	{
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevelName);
	}

	public Scenes GetCurrentScene()
	{
		Scenes scene;
		return Enum.TryParse(Application.loadedLevelName, out scene) ? scene : Scenes.NONE;
	}
	#endregion

	#region Players
	/// <summary>
	/// The newest live fighter of that type, so a respawned fighter wins over the one being removed.
	/// </summary>
	public Player GetPlayer(PlayerType playerType)
	{
		Player found = null;
		foreach (Player player in FindObjectsOfType<Player>())
		{
			if (player.playerType == playerType)
				found = player;
		}
		return found;
	}

	public GameObject GetPlayerGO(PlayerType playerType)
	{
		Player player = GetPlayer(playerType);
		return player != null ? player.gameObject : null;
	}
	#endregion

	#region Tournament
	public void InitializeTournamentLocations()
	{
		_tournamentLocations = SingleTon<LocationManager>.Instance.GetTournamentLocations();
	}

	/// <summary>
	/// Loads the location of the round the bracket has reached: the first before any round is
	/// drawn, the Ring for the final.
	/// </summary>
	public void StartTournamentMatch()
	{
		gameType = GameType.Tournament;
		int round = Mathf.Clamp(tournamentFixure.Count - 1, 0, _tournamentLocations.Count - 1);
		LoadLevel(_tournamentLocations[round]);
	}

	public void FinishedTournament()
	{
		tournamentFixure.Clear();
		_tournamentLocations.Clear();
		gameType = GameType.Arcade;
	}
	#endregion
}
