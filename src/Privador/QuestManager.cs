/*
 * Holds the player's current quest, built from JSON fetched over the web at start, and advances it
 * when matching game events are reported. Start restores the saved quest index, then
 * InitializeQuestData fetches the list and builds currentQuest from the entry at that index. Until
 * that succeeds, IsQuestDataAvailable stays false and DoneQuestEvent ignores every event. When a
 * matching event passes the optional arena and fighter checks, it reaches the Quest. A finished
 * quest pays its coins and saves the next index, then either loads the next entry or ends quests
 * when the list runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Privador;
using SimpleJSON;

namespace Privador
{
	public class QuestManager : SingleTon<QuestManager>
	{
		public const string		QUEST_DATA_URL	= "http://games.example/brothersGame/brothersQuests.json?";
		
		private JSONNode		_questData;
	
		public bool 			IsQuestDataAvailable{get;private set;}
		public int				currentQuestID		= -1;

		public Quest			currentQuest		= new Quest();
		

		private void Awake()
		{
			SingleTon<QuestManager>.DoNotDestroyOnLoad = true;
		}
	
		void Start()
		{
			// A fresh save starts at quest 0 and writes it so that later reads find the key. The
			// key must keep its exact spelling to match existing saves.
			if(!SaveManager.HasKey("CurrnetQuestID"))
			{
				currentQuestID	= 0;
				SaveManager.SetInt( "CurrnetQuestID", currentQuestID );
			}
			else
			{
				currentQuestID	= SaveManager.GetInt("CurrnetQuestID");
			}

			StartCoroutine( "InitializeQuestData" );
		}
	
		/// <summary>
		/// Builds quests the same way as InitializeQuestData, but reads the bundled resource
		/// synchronously.
		/// </summary>
		private void InitializeLocalQuestData()
		{
			TextAsset 		tA	= Resources.Load("JSONData/localQuests") as TextAsset;
			_questData 			= JSON.Parse( tA.text );

			_questData			= _questData["quests"];

			if( currentQuestID >= _questData.Count || _questData.Count == 0 )
			{
				IsQuestDataAvailable	= false;
				return;
			}

			IsQuestDataAvailable		= true;

			InitializeCurrentQuest();
		}

		IEnumerator InitializeQuestData()
		{
			WWW 		www = new WWW( QUEST_DATA_URL );
			yield return www;

			// A failed, unfinished or empty response leaves quests disabled.
			if( !www.isDone || !string.IsNullOrEmpty( www.error ) || string.IsNullOrEmpty( www.text ) )
			{
				Debug.Log("There is no quest data Available...");
				IsQuestDataAvailable	= false;
				yield break;
			}
			
			_questData	 			= JSON.Parse( www.text );

			_questData				= _questData["quests"];

			// Example: a saved index of 5 with 5 quests means all are done, so no quest is built
			// and events are ignored.
			if( currentQuestID >= _questData.Count || _questData.Count == 0 )
			{
				IsQuestDataAvailable	= false;
				yield break;
			}

			IsQuestDataAvailable		= true;

			InitializeCurrentQuest();
		}

		public void DoneQuestEvent( GameConsts.Enums.QuestEventType eventType )
		{
			// Events whose type differs from the current quest's are ignored, so only the current
			// quest can progress.
			if( !IsQuestDataAvailable || currentQuest.eventType != eventType )
				return;

			switch( eventType )
			{
	
			// Match and combat events also require the current arena and both fighters to fit the
			// quest, while a purchase counts anywhere.
			case GameConsts.Enums.QuestEventType.ArcadeWin:
			case GameConsts.Enums.QuestEventType.ArcadeParticipate:
			case GameConsts.Enums.QuestEventType.ArcadeLost:
			
			case GameConsts.Enums.QuestEventType.TournamentWin:
			case GameConsts.Enums.QuestEventType.TournamentParticipate:
			case GameConsts.Enums.QuestEventType.TournamentLost:
			
			case GameConsts.Enums.QuestEventType.LightAttackCombo:
			case GameConsts.Enums.QuestEventType.HeavyAttackCombo:
			case GameConsts.Enums.QuestEventType.PerformFinisherMove:
			case GameConsts.Enums.QuestEventType.PerformSpecialMove:
				
				QuestEventSuccess(true,true);
				break;
				
			case GameConsts.Enums.QuestEventType.PurchaseItem:
				QuestEventSuccess();
				break;	
				
			}
			
			if( currentQuest.IsQuestFinished() )
			{
				
					GameManager.Instance.AddCoins(currentQuest.rewardAmount);
					if( QuestCompleteUI.Instance )
					{
						// The description is read before the index moves, so the popup names the
						// quest just completed.
						QuestCompleteUI.Instance.ShowQuestComplete(5f, GetCurrentQuestDescription());
					}
					// Example: with 3 quests, finishing index 2 saves index 3. Since 3 >= 3
					// disables quests, currentQuest keeps the finished quest.
					currentQuestID++;
					SaveManager.SetInt( "CurrnetQuestID", currentQuestID );
					
					if( currentQuestID >= _questData.Count )
					{
						IsQuestDataAvailable	= false;
						return;
					}
					
					InitializeCurrentQuest();
					
			
				
				
			}
		}

		public string GetCurrentQuestDescription()
		{
			// Strips the quotes that ToString keeps from JSON strings and stores the result back,
			// so repeated calls return the same text.
			currentQuest.description = currentQuest.description.Replace("\"", string.Empty);
			return currentQuest.description;
		}
		
		private void InitializeCurrentQuest()
		{
			JSONNode quest 						= _questData[currentQuestID];
			currentQuest						= new Quest();

			currentQuest.questID				= quest["QuestID"].AsInt;
			currentQuest.SetLocationToLoad( quest["Arena"].AsInt );
			// String fields are read with ToString, so they arrive with their JSON quotes, while
			// numeric fields use AsInt.
			currentQuest.SetPlayers( quest["PlayerChar"].ToString(), quest["OpponentChar"].ToString() );
			currentQuest.SetEventType( quest["EventType"].ToString() );
			currentQuest.eventDetail 			= quest["EventDetail"].ToString();
			currentQuest.eventCount 			= quest["EventCount"].AsInt;
			currentQuest.description			= quest["Description"].ToString();
			currentQuest.rewardAmount 			= quest["rewardCoins"].AsInt;

		}

		private bool IsValidLocation()
		{
			// A quest location of NONE accepts any arena.
			if( currentQuest.questLocation != GameConsts.Enums.Scenes.NONE && currentQuest.questLocation != GameManager.Instance.GetCurrentScene() )
			{
				Debug.Log("Location In correct...");
				return false;
			}
			
			return true;
		}
		
		private bool IsValidPlayers()
		{
			// None on either side accepts any fighter for that slot.
			if( currentQuest.player != GameConsts.Enums.Players.None && currentQuest.player != GameManager.Instance.player1 )
			{
				Debug.Log("Player 1 is in correct....");
				return false;
			}
			
			if( currentQuest.opponent != GameConsts.Enums.Players.None && currentQuest.opponent != GameManager.Instance.player2 )
			{
				Debug.Log("Player 2 is in correct....");
				return false;
			}
			
			return true;
		}

		private void QuestEventSuccess( bool? checkLocation = null, bool? checkPlayers = null )
		{
			// With nullable flags, only an explicit true runs a check, so the parameterless call
			// used for purchases skips both checks.
			if( checkLocation == true && !IsValidLocation() )
				return;
			
			if( checkPlayers == true && !IsValidPlayers() )
				return;
				
			currentQuest.EventSuccess();
		}
	}
}
