/*
 * Loads a JSON text resource of attack animation sets once on Awake and turns the entry for a set
 * index and an attack type into an AttackAnimData value. Numeric fields are read directly. The
 * trigger, hit area and hit direction fields are passed as raw JSON text to helpers that match
 * keywords with Contains. When the file was empty or parsed to nothing, every lookup returns a
 * default struct with zero distances, a null trigger list and zeroed enum fields.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using Privador;

public class CombatAnimDataFetcher : SingleTon<CombatAnimDataFetcher>
{
	private TextAsset 		_textFile;
	public JSONNode 		_parsedData;
	/// <summary>
	/// Set once in Initialize and read by every GetAttackAnimData call.
	/// </summary>
	private bool			_isDataAvailable;
	
	public struct	AttackAnimData
	{
		public	float										dist;
		public	float										colliderCheckAt;
		
		public	List<GameConsts.Enums.PlayerAttackParts>	attackTriggers;
		
		public	GameConsts.Enums.HitArea					targetHitArea;
		public	GameConsts.Enums.HitDirection				hitDirection;
	};

	public string jsonFilePath	= "JSONData/CombatAnimSetsInfo";
	
	private void Awake()
	{
		Initialize();	
	}
	
	private void Initialize()
	{
		_textFile			= Resources.Load(jsonFilePath) as TextAsset;
		
		if( string.IsNullOrEmpty( _textFile.text ) )
		{
			Debug.Log("Text file is empty");
		}
		else
		{
			_parsedData		= JSON.Parse( _textFile.text );
		}
		
		// A node with a Count of zero also counts as no data, so an empty JSON array or object
		// disables every lookup.
		_isDataAvailable	= !( _parsedData == null || _parsedData.Count == 0 );
	}

	public AttackAnimData GetAttackAnimData( int setID, GameConsts.Enums.AttackType attackType )
	{
		AttackAnimData 		newData	= new AttackAnimData();
		
		if( _isDataAvailable )
		{
			// setID selects the top-level node by position, and the enum name of attackType is the
			// key inside that set.
			JSONNode char_anim_set	= _parsedData[setID];
			JSONNode	attacks		= char_anim_set[attackType.ToString()];
			
			newData.dist			= attacks["dist"].AsFloat;
			newData.colliderCheckAt	= attacks["colliderCheckAt"].AsFloat;
			// ToString gives the node's JSON text with its quotes, which is why the helpers search
			// with Contains rather than comparing whole strings.
			newData.attackTriggers	= GetAttackParts( attacks["attackTriggers"].ToString() );
			
			newData.targetHitArea	= GetHitArea( attacks["targetHitArea"].ToString() );
			newData.hitDirection	= GetHitDirection( attacks["hitFrom"].ToString() );

		}		

		return newData;
	}
	
	private List<GameConsts.Enums.PlayerAttackParts> GetAttackParts( string partNames )
	{
		List<GameConsts.Enums.PlayerAttackParts>	parts	= new List<GameConsts.Enums.PlayerAttackParts>();
		
		// A value such as "Right Wrist, Left Foot" splits into two entries, each keeping its
		// spaces and quotes, which Contains tolerates.
		string[]	partsSplit	= partNames.Split( new char[] {','} );
		
		for( int i = 0; i < partsSplit.Length;i ++)
		{
			parts.Add( GetAttackPart( partsSplit[i] ) );
		}
		
		return parts;
	}
	
	private GameConsts.Enums.PlayerAttackParts GetAttackPart( string partName )
	{
		// Unmatched names map to None rather than being dropped, so the list always holds one
		// entry per comma-separated piece.
		GameConsts.Enums.PlayerAttackParts part	= GameConsts.Enums.PlayerAttackParts.None;

		if( partName.Contains( "Right Wrist" ) )
		{
			part	= GameConsts.Enums.PlayerAttackParts.RightWrist;
		}
		else if( partName.Contains( "Left Wrist" ) )
		{
			part	= GameConsts.Enums.PlayerAttackParts.LeftWrist;
		}
		else if( partName.Contains( "Right Elbow" ) )
		{
			part	= GameConsts.Enums.PlayerAttackParts.RightElbow;
		}
		else if( partName.Contains( "Left Elbow" ) )
		{
			part	= GameConsts.Enums.PlayerAttackParts.LeftElbow;
		}
		else if( partName.Contains( "Right Knee" ) )
		{
			part	= GameConsts.Enums.PlayerAttackParts.RightKnee;
		}
		else if( partName.Contains( "Left Knee" ) )
		{
			part	= GameConsts.Enums.PlayerAttackParts.LeftKnee;
		}
		else if( partName.Contains( "Right Foot" ) )
		{
			part	= GameConsts.Enums.PlayerAttackParts.RightFoot;
		}
		else if( partName.Contains( "Left Foot" ) )
		{
			part	= GameConsts.Enums.PlayerAttackParts.LeftFoot;
		}
		
		return part;
	}
	
	private GameConsts.Enums.HitArea GetHitArea( string hitArea )
	{
		// Max doubles as the value returned when no keyword matches.
		GameConsts.Enums.HitArea	area	= GameConsts.Enums.HitArea.Max;
		
		if( hitArea.Contains( "Upper" ) )
		{
			area	= GameConsts.Enums.HitArea.Upper;
		}
		else if( hitArea.Contains( "Middle" ) )
		{
			area	= GameConsts.Enums.HitArea.Middle;
		}
		else if( hitArea.Contains( "Lower" ) )
		{
			area	= GameConsts.Enums.HitArea.Lower;
		}
		
		return area;
	}
	
	private GameConsts.Enums.HitDirection GetHitDirection( string hitDir )
	{
		GameConsts.Enums.HitDirection	direction	= GameConsts.Enums.HitDirection.Max;
		
		// Right is tested before Left, so text holding both words maps to FromRight, and Straight
		// is reached only when neither appears.
		if( hitDir.Contains( "Right" ) )
		{
			direction	= GameConsts.Enums.HitDirection.FromRight;
		}
		else if( hitDir.Contains( "Left" ) )
		{
			direction	= GameConsts.Enums.HitDirection.FromLeft;
		}
		else if( hitDir.Contains( "Straight" ) )
		{
			direction	= GameConsts.Enums.HitDirection.Center;
		}
		
		return direction;
	}
}
