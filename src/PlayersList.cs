using UnityEngine;
using System.Collections.Generic;
using Privador.GameConsts.Enums;
using Privador.GameConsts;
using Privador;

/// <summary>
/// this is the single place where we build a list of Non-Repeative Players
/// in the hash and keep
/// </summary>
public class PlayersList : SingleTon<PlayersList>
{
	public List<Players> totalPlayers = new List<Players>(){Players.David, 
															 Players.Rana,
		                                                     Players.Ronnie, 
															 Players.Gama,
		                                                     Players.Khaleed, 
															 Players.TheHammer,
		                                                     Players.Luca,
		                                                     Players.Monty};

	/// <summary>
	/// Gets the players except the one mentioned in the param
	/// </summary>
	/// <returns>The players except.</returns>
	/// <param name="player">Player.</param>
	public List<Players> GetPlayersExcept(Players player)
	{
		List<Players> allPlayers = new List<Players>();

		foreach(Players p in totalPlayers)
		{
			if(p != player)
				allPlayers.Add (p);
		}
		return allPlayers;
	}

	/// <summary>
	/// Gets the players except the one mentioned in the param and shuffle it...
	/// </summary>
	/// <returns>The random players except.</returns>
	/// <param name="count">Count.</param>
	/// <param name="playerToExclude"> Player to exclude.</param>
	public List<Players> GetRandomPlayersExcept(int count, Players playerToExclude)
	{
		List<Players> allPlayers = GetPlayersExcept(playerToExclude);
		// The shuffle happens before the count check, which only guards against asking for more
		// players than remain after the exclusion.
		allPlayers.Shuffle ();

		if(count > allPlayers.Count)
		{
			Debug.LogError("Cannot find so many items in the list try another number");
			return null;
		}

		List<Players> players = new List<Players>();
		for(int i = 0; i < count; i++)
		{
			players.Add (allPlayers[i]);
		}
		return players;
	}

	/// <summary>
	/// Gets the random players depending on the count..
	/// if must inlude is passed it creates a list around it.....
	/// </summary>
	/// <returns>The random players.</returns>
	/// <param name="count">Count.</param>
	/// <param name="mustIncludePlayer">Must include player.</param>
	public List<Players> GetRandomPlayers(int count, Players mustIncludePlayer = Players.None)
	{
		if(count > totalPlayers.Count)
		{
			Debug.LogError("The number you have mentioned is greater then the total number of players hence cannot get list...");
			return null;
		}

		List<Players> players = new List<Players>();
		if(mustIncludePlayer == Players.None)
		{
			//if player is not explicitly mentioned...
			List<Players> allPlayers = new List<Players>(totalPlayers);
			allPlayers.Shuffle ();
			for(int i = 0; i < count; i++)
			{
				players.Add (allPlayers[i]);
			}
		}
		else
		{
			// The required player always comes first, and the remaining count - 1 players are
			// drawn at random from the others.
			players.Add (mustIncludePlayer);
			List<Players> newPlayersList = GetPlayersExcept(mustIncludePlayer);
			newPlayersList.Shuffle ();
			for(int i = 0; i < count -1 ; i++)
			{
				players.Add (newPlayersList[i]);
			}
		}
		return players;
	}

	
	/// <summary>
	/// Loads the player ......and return the ref of it(Player)
	/// </summary>
	/// <returns>The player.</returns>
	/// <param name="player">Player.</param>
	/// <param name="playerType">Player type.</param>
	public Player LoadPlayer(Players player, PlayerType playerType)
	{
		// Player1 and Player2 each get their own base position and rotation from Consts.
		Vector3 pos = playerType == PlayerType.Player1 ? Consts.player1BaseLocalPos :
			Consts.player2BaseLocalPos;
		
		Quaternion rot = playerType == PlayerType.Player1 ? Consts.player1BaseLocalRotation :
			Consts.player2BaseLocalRotation;

		GameObject go = null;
		switch(player)
		{
		case Players.David:
			go = Instantiate (Resources.Load ("Players/David"), pos, rot) as GameObject;
			break;
		case Players.Monty:
			go = Instantiate (Resources.Load ("Players/Monty"), pos, rot) as GameObject;
			break;
		case Players.Rana:
			go = Instantiate (Resources.Load ("Players/Rana"), pos, rot) as GameObject;
			break;
		case Players.Ronnie:
			go = Instantiate (Resources.Load ("Players/Ronnie"), pos, rot) as GameObject;
			break;
		case Players.Gama:
			go = Instantiate (Resources.Load ("Players/Gama"), pos, rot) as GameObject;
			break;
		case Players.Khaleed:
			go = Instantiate (Resources.Load ("Players/Khaleed"), pos, rot) as GameObject;
			break;
		case Players.TheHammer:
			// The resource path "Hammer" differs from the enum name TheHammer.
			go = Instantiate (Resources.Load ("Players/Hammer"), pos, rot) as GameObject;
			break;
		case Players.Luca:
			go = Instantiate (Resources.Load ("Players/Luca"), pos, rot) as GameObject;
			break;
		}

		if(go !=  null)
		{
			Player p = go.GetComponent<Player>();
			p.playerType = playerType;
			p.SetUpPlayer();
			return p;
		}
		// Returns null when the enum value has no prefab case, such as None.
		return null;
	}
}
