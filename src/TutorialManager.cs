/*
 * Drives the combat tutorial as a chain of steps, one per CombatActions value. StartTutorial
 * waits, shows the tutorial UI and an intro line, then begins with the light attack step. Gameplay
 * code reports actions through DoneAction, and a report matching the active step plays a success
 * message and moves on. The next step comes from doubling the enum's numeric value, so the steps'
 * values must double in tutorial order. PerformBlock ends the chain, clears the tutorial flag,
 * hides the UI and records completion.
 */
using UnityEngine;
using Privador;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : SingleTon<TutorialManager>
{
	public bool								IsTutorialStarted		{set;get;}
	
	public GameConsts.Enums.CombatActions	activeTutorial;
	
	/// <summary>
	/// Blocks repeat reports of the same action while the success message plays, since each extra
	/// coroutine would double the step again and skip ahead.
	/// </summary>
	private bool							_isGoingToNextTutorial;


	public void StartTutorial()
	{
		StartCoroutine( "StartCombatTutorial" );
	}

	IEnumerator StartCombatTutorial()
	{
		// The delay comes before IsTutorialStarted turns true, so code checking the flag sees
		// false during it.
		yield return new WaitForSeconds(1.2f);
		IsTutorialStarted	= true;
		HUD.Instance.EnableTutorialUI( true );
		
		SetUp("Now learn some combat moves");
		yield return new WaitForSeconds(2.0f);
		activeTutorial		= GameConsts.Enums.CombatActions.PerformLightAttack;
		
		SetUpTutorial();
	}
	
	/// <summary>
	/// Only changes the active step and does not call SetUpTutorial, so the prompt text is not
	/// refreshed.
	/// </summary>
	public void SetActiveTutorial( GameConsts.Enums.CombatActions to )
	{
		if( activeTutorial != to )
		{
			activeTutorial		= to;
		}
	}


	void Update()
	{
	}
	
	private void SetUpTutorial()
	{
		// A value without a case, such as Nothing, leaves the current prompt text in place.
		switch( activeTutorial )
		{
		case GameConsts.Enums.CombatActions.PerformLightAttack:
			
			SetUp("Tap anywhere on screen to perform a light attack.");
			
			break;
			
		case GameConsts.Enums.CombatActions.PerformHeavyAttack:
			
			SetUp ("Swipe your finger anywhere on the screen to perform a heavy attack.");
			
			break;
			
		case GameConsts.Enums.CombatActions.Perform2LightHits:
			
			SetUp("Tap on the screen twice to perform a 2 Hit light attack combo.");
			
			break;
			
		case GameConsts.Enums.CombatActions.Perform2HeavyHits:
			
			SetUp("Swipe your finger twice to perform a 2 Hit heavy attack combo");
			
			break;
			
		case GameConsts.Enums.CombatActions.Perform3LightHits:
			
			SetUp("Tap on the screen thrice to perform a 3 Hit light attack combo");
			
			break;
			
		case GameConsts.Enums.CombatActions.Perform3HeavyHits:
			
			SetUp("Swipe your finger thrice to perform a 3 Hit heavy attack combo");
			
			break;
			
		case GameConsts.Enums.CombatActions.PerformBlock:
			
			SetUp("Now that you have mastered the art of attacks, press and hold the screen for a second to defend yourself from the opposition.");
			
			break;
			
		case GameConsts.Enums.CombatActions.PerformSpecialAttack:
			
			SetUp("Tap on the Special Move icon to perform a Special.");
			
			break;
			
		case GameConsts.Enums.CombatActions.PerformFinisherMove:
			
			SetUp("Tap on the Finisher icon to perform a Finisher.");
			
			break;
		}
	}
	
	private void SetUp( string text )
	{
		TutorialUI.Instance.SetTutorialText( text, Color.white );
	}

	public void DoneAction( GameConsts.Enums.CombatActions action )
	{
		if( action == activeTutorial )
		{
			// The final step needs no guard, because SetToNextAction sets the step to Nothing
			// before its first yield, so later reports no longer match.
			if( activeTutorial == GameConsts.Enums.CombatActions.PerformBlock )
			{
				StartCoroutine( "SetToNextAction", true );
			}
			else
			{
				if( !_isGoingToNextTutorial )
				{
					StartCoroutine( "SetToNextAction", false );
					_isGoingToNextTutorial = true;
				}
			}
		}
	}

	IEnumerator SetToNextAction( bool isFinalTutorial )
	{
		if( isFinalTutorial )
		{
			activeTutorial = GameConsts.Enums.CombatActions.Nothing;
		}

		// Clears the prompt and marks a message as displayed while the success text plays.
		SetUp( string.Empty );
		
		GameManager.Instance.IsTutorialMessageBeingDisplayed	= true;
		
		yield return StartCoroutine( Privador.UI.Gratification.Instance.LevelUpText("SUCCESS!", 0.8f) );
		
		yield return new WaitForSeconds(0.2f);
	
		if( !isFinalTutorial )
		{
			// Doubling the value picks the next step, so a step numbered 4 leads to 8. The guard
			// is cleared only after the new prompt is set.
			activeTutorial = ( GameConsts.Enums.CombatActions )((int)activeTutorial * 2);
			SetUpTutorial();
			_isGoingToNextTutorial = false;
		}
		else
		{
			yield return StartCoroutine(  Privador.UI.Gratification.Instance.LevelUpText("WELCOME TO REAL FIGHTING!", 1f) );
			yield return new WaitForSeconds(2f);
			
			GameManager.Instance.IsTutorialActive	= false;
			HUD.Instance.EnableTutorialUI( false );
			EndTutorial();
			GameManager.Instance.IsTutorialMessageBeingDisplayed	= false;
		}
	}

	public void EndTutorial()
	{
		// Records completion under TutorialDone and reports the Certified achievement. The method
		// is public, so it can be called without the finishing sequence.
		SaveManager.SetBool( "TutorialDone", true );
		SingleTon<AchievementTracker>.Instance.TrackAchievement( "Certified", false );
	}
}
