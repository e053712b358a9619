// The scripts name the enums as GameConsts.Enums.X beside `using Privador;` and as Enums.X beside
// `using Privador.GameConsts;`; these aliases resolve both.
global using GameConsts = Privador.GameConsts;
global using Enums = Privador.GameConsts.Enums;

namespace Privador.GameConsts.Enums
{
	/// <summary>
	/// Fighters. ArcadeScreen indexes the UnlockedCharacters flags with (int)player - 1.
	/// </summary>
	public enum Players
	{
		None = 0,
		David = 1,
		Monty = 2,
		Rana = 3,
		Khaleed = 4,
		TheHammer = 5,
		Gama = 6,
		Ronnie = 7,
		Luca = 8,
	}

	/// <summary>
	/// Locations, in the order of the UnlockedLevels flags, then the menu.
	/// </summary>
	public enum Scenes
	{
		Warehouse = 0,
		BoxingZone = 1,
		Street = 2,
		Dockyard = 3,
		Ring = 4,
		MainMenu = 5,
		NONE = 6,
	}

	public enum PlayerType
	{
		None,
		Player1,
		Player2,
	}

	public enum GameType
	{
		Arcade,
		Tournament,
	}

	public enum GameOverState
	{
		None,
		ArcadeWon,
		ArcadeMatchLost,
		ArcadeDraw,
		TournamentMatchWon,
		TournamentLost,
		TournamentWon,
	}

	public enum Winner
	{
		NoOne,
		Player1,
		Player2,
		Draw,
	}

	public enum QuestEventType
	{
		None,
		ArcadeWin,
		ArcadeParticipate,
		ArcadeLost,
		TournamentWin,
		TournamentParticipate,
		TournamentLost,
		LightAttackCombo,
		HeavyAttackCombo,
		PerformFinisherMove,
		PerformSpecialMove,
		PurchaseItem,
	}

	/// <summary>
	/// Tutorial steps; each is twice the one before, so TutorialManager moves on by doubling.
	/// </summary>
	public enum CombatActions
	{
		Nothing = 0,
		PerformLightAttack = 1,
		PerformHeavyAttack = 2,
		Perform2LightHits = 4,
		Perform2HeavyHits = 8,
		Perform3LightHits = 16,
		Perform3HeavyHits = 32,
		PerformBlock = 64,
		PerformSpecialAttack = 128,
		PerformFinisherMove = 256,
	}

	/// <summary>
	/// Power-ups, in the order of the PowerUpCount counts.
	/// </summary>
	public enum PowerupFlags
	{
		HPBooster = 1,
		DamageBooster = 2,
		SpecialAttack = 4,
		DoubleXP = 8,
	}

	public enum PlayerStates
	{
		None,
		Idle,
		LightAttack,
		HeavyAttack,
		Block,
		Hit,
		KnockOut,
		Victory,
		SpecialMoveWait,
		SpecialMove,
		SpecialMoveReceive,
	}

	public enum CameraStates
	{
		None,
		LocationIntro,
		Player1Intro,
		Player2Intro,
		VsIntro,
		Fighting,
		PlayerWon,
	}

	/// <summary>
	/// The names are the keys of each set in JSONData/CombatAnimSetsInfo.
	/// </summary>
	public enum AttackType
	{
		LightAttack1,
		LightAttack2,
		LightAttack3,
		HeavyAttack1,
		HeavyAttack2,
		HeavyAttack3,
	}

	public enum PlayerAttackParts
	{
		None,
		RightWrist,
		LeftWrist,
		RightElbow,
		LeftElbow,
		RightKnee,
		LeftKnee,
		RightFoot,
		LeftFoot,
	}

	public enum HitArea
	{
		Upper,
		Middle,
		Lower,
		Max,
	}

	public enum HitDirection
	{
		FromLeft,
		FromRight,
		Center,
		Max,
	}

	/// <summary>
	/// Numbered from 1: stat bar i shows ability i + 1.
	/// </summary>
	public enum PlayerAbilities
	{
		Health = 1,
		Attack = 2,
		Special = 3,
	}
}
