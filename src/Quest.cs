/*
 * Holds one quest's settings and progress, serializable so Unity can show and store its public
 * fields. Setup methods turn raw data, an integer location id, fighter name strings and an event
 * string, into enums, mostly by substring match. EventSuccess counts completed events and
 * IsQuestFinished compares that count with eventCount.
 */
using UnityEngine;
using Privador.GameConsts.Enums;
using SimpleJSON;

[System.Serializable]
public class Quest
{
	public string eventDetail = string.Empty;
	public Players player;
	public Players opponent;

	public Scenes questLocation = Scenes.NONE;

	public int eventCount = -1;
	public int questID = -1;

	public string description = string.Empty;
	
	public int rewardAmount = -1;
	
	public QuestEventType eventType;

	/// <summary>
	/// Private, so Unity does not serialize it; progress starts at zero for each new instance.
	/// </summary>
	private int _eventSuccessCount;
	
	/// <summary>
	/// Ids -1 to 4 map to scenes; any other id leaves questLocation unchanged.
	/// </summary>
	public void SetLocationToLoad(int id)
	{
		switch(id)
		{
		case -1:
			questLocation = Scenes.NONE;
			break;
		case 0:
			questLocation = Scenes.Warehouse;
			break;

		case 1:
			questLocation = Scenes.BoxingZone;
			break;

		case 2:
			questLocation = Scenes.Street;
			break;

		case 3:
			questLocation = Scenes.Dockyard;
			break;

		case 4:
			questLocation = Scenes.Ring;
			break;
		}
	}

	public void SetPlayers(string playerName, string opponentName)
	{
		SetUpPlayer(playerName);
		SetUpPlayer(opponentName, true);
	}

	public void EventSuccess()
	{
		_eventSuccessCount++;
	}

	/// <summary>
	/// A negative eventCount means a single success finishes the quest; otherwise the count must
	/// reach eventCount. With eventCount 3 the quest finishes on the third EventSuccess, while an
	/// eventCount of 0 counts as finished before any success.
	/// </summary>
	public bool IsQuestFinished()
	{
		if(eventCount < 0 && _eventSuccessCount > 0) return true;
		if(eventCount >= 0 && _eventSuccessCount >= eventCount) return true;

		return false;
	}

	/// <summary>
	/// Tests run in order and the first match wins, so "arcadeStart" gives ArcadeParticipate and
	/// "rageMove" gives PerformSpecialMove. A null or empty string returns at once, and an
	/// unrecognized one logs an error; in both cases eventType keeps its previous value.
	/// </summary>
	public void SetEventType(string eventStr)
	{
		if(string.IsNullOrEmpty(eventStr)) return;

		if(eventStr.Contains("arcadeWin"))
		{
			eventType = QuestEventType.ArcadeWin;
		}
		
		else if(eventStr.Contains("arcadeStart"))
		{
			eventType = QuestEventType.ArcadeParticipate;
		}
		
		else if(eventStr.Contains("arcadeLost"))
		{
			eventType = QuestEventType.ArcadeLost;
		}
		
		else if(eventStr.Contains("tournamentWin"))
		{
			eventType = QuestEventType.TournamentWin;
		}
		
		else if(eventStr.Contains("tournamentStart"))
		{
			eventType = QuestEventType.TournamentParticipate;
		}
		
		else if(eventStr.Contains("tournamentLost"))
		{
			eventType = QuestEventType.TournamentLost;
		}
		
		else if(eventStr.Contains("lightAttackCombo"))
		{
			eventType = QuestEventType.LightAttackCombo;
		}

		else if(eventStr.Contains("heavyAttackCombo"))
		{
			eventType = QuestEventType.HeavyAttackCombo;
		}

		else if(eventStr.Contains("purchaseItem"))
		{
			eventType = QuestEventType.PurchaseItem;
		}
		
		else if(eventStr.Contains("finisherMove"))
		{
			eventType = QuestEventType.PerformFinisherMove;
		}

		else if(eventStr.Contains("rageMove"))
		{
			eventType = QuestEventType.PerformSpecialMove;
		}
		
		else
		{
			Debug.LogError("Event type is not recognized....");
		}
	}

	/// <summary>
	/// Matching is by substring in this order, so "The Hammer" matches "Hammer". An empty or
	/// unmatched name yields Players.None, which is written to opponent or player depending on
	/// isOpponent.
	/// </summary>
	private void SetUpPlayer(string playerName, bool isOpponent = false)
	{
		Players selectedPlayer = Players.None;

		if(string.IsNullOrEmpty (playerName))
		{
			selectedPlayer = Players.None;
		}
		else if(playerName.Contains ("David"))
		{
			selectedPlayer = Players.David;
		}
		
		else if(playerName.Contains ("Gama"))
		{
			selectedPlayer = Players.Gama;
		}
		
		else if(playerName.Contains ("Khaleed"))
		{
			selectedPlayer = Players.Khaleed;
		}
		
		else if(playerName.Contains("Luca"))
		{
			selectedPlayer = Players.Luca;
		}
		
		else if(playerName.Contains ("Monty"))
		{
			selectedPlayer = Players.Monty;
		}
		
		else if(playerName.Contains ("Rana"))
		{
			selectedPlayer = Players.Rana;
		}
		
		else if(playerName.Contains ("Ronnie"))
		{
			selectedPlayer = Players.Ronnie;
		}
		
		else if(playerName.Contains("Hammer"))
		{
			selectedPlayer = Players.TheHammer;
		}

		if(isOpponent)
		{
			opponent = selectedPlayer;
		}
		else
		{
			player = selectedPlayer;
		}
	}

}
