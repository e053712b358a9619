using System;
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

/// <summary>
/// The totalRunes and abilityLevel will be foreced from the server .....
/// The attackLevel and health Level will be decided from the property Manager once we have finished...picking from JSON Files...
/// </summary>
public class PlayerProperties : SingleTon<PlayerProperties>
{
	#region  constConstant
	public const string jsonFilePath = "JSONData/PlayerProps";
	#endregion

	#region privateVars
	TextAsset _textFile;
	JSONNode _parsedData;
	bool _isDataAvailable = false;
	#endregion
	public List<PlayerProps> allProps = new List<PlayerProps>();

	#region Unity Methods
	void Awake()
	{
		DoNotDestroyOnLoad = true;
	}
	#endregion

	#region privateMethods
	//call this method from the home screen bring up...cache in the player props..
	public void InitializeData()
	{
		_textFile = Resources.Load (jsonFilePath) as TextAsset;
		
		// If the text is empty, _parsedData stays null, and the Count check below then throws.
		if(string.IsNullOrEmpty (_textFile.text))
		{
			Debug.Log ("PlayerProperties file is empty.....");
		}
		else
		{
			_parsedData = JSON.Parse (_textFile.text);
		}
		
		if(_parsedData.Count == 0) 
			_isDataAvailable = false;
		else _isDataAvailable = true;
	}


	public PlayerProps GetPlayerProps(int healthLevel, int attackLevel, int specialLevel)
	{
		PlayerProps props = new PlayerProps();
		if(_isDataAvailable)
		{
			// Each level is an index into the top-level JSON array. Health, attack and special can
			// each use a different row.
			JSONNode data = _parsedData[healthLevel];
			
			// Each float value is scaled by 10 and converted to an int, so an HP of 12.5 becomes
			// 125.
			props.health = Convert.ToInt32(data["HP"].AsFloat * 10);

			data = _parsedData[attackLevel];
			
			props.l1Damage = Convert.ToInt32(data["LA1"].AsFloat *10);
			props.l2Damage = Convert.ToInt32(data["LA2"].AsFloat *10);
			props.l3Damage = Convert.ToInt32(data["LA3"].AsFloat *10);
			
			props.h1Damage = Convert.ToInt32(data["HA1"].AsFloat * 10);
			props.h2Damage = Convert.ToInt32(data["HA2"].AsFloat * 10);
			props.h3Damage = Convert.ToInt32(data["HA3"].AsFloat * 10);

			data = _parsedData[specialLevel];
			props.sp1Damage = Convert.ToInt32(data["SP1"].AsFloat * 10);
			props.sp2Damage = Convert.ToInt32(data["SP2"].AsFloat * 10);
		}
		// When no data is available, the struct is returned with every field set to 0.
		return props; 
	}


	#region Structure
	[System.Serializable]
	public struct PlayerProps 
	{
		public int l1Damage;
		public int l2Damage;
		public int l3Damage;
		
		public int h1Damage;
		public int h2Damage;
		public int h3Damage;

		public int sp1Damage;
		public int sp2Damage;

		public int health;
	}
	#endregion
	#endregion
}
