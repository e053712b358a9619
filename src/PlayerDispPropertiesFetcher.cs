/*
 * Loads a JSON text asset from Resources when the component awakes, parses it once and serves
 * display strings for a fighter. Awake runs InitializeData, which sets _isDataAvailable;
 * GetPlayerProps maps the enum to its JSON key through GetPlayerJSONName and reads seven fields
 * under "Fighters".
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using Privador.GameConsts.Enums;

public class PlayerDispPropertiesFetcher : SingleTon<PlayerDispPropertiesFetcher>
{
	#region  constConstant
	public const string jsonFilePath = "JSONData/FighterDispProperties";
	#endregion

	#region privateVars
	TextAsset _textFile;
	JSONNode _parsedData;
	bool _isDataAvailable = false;
	#endregion

	#region Unity Methods
	void Awake ()
	{
		InitializeData ();
	}
	#endregion
	#region publicMethod
	public List<string> GetPlayerProps(Players player)
	{
		List<string> playerDispProp = null;
		string playerName = GetPlayerJSONName(player);
		// When no parsed data is available the method returns null rather than an empty list, so
		// callers must check for null.
		if(_isDataAvailable)
		{
			JSONNode data = _parsedData["Fighters"][playerName];
			// Callers read the fields by position: name, country, height, weight, chest, biceps,
			// fighting style.
			playerDispProp = new List<string>(){(string)data["Name"], (string)data["Country"], (string)data["Height"],
												(string)data["Weight"], (string)data["Chest"], (string)data["Biceps"],
												(string)data["Fighting Style"]}; 
		}
		return playerDispProp;
	}
	#endregion

	#region privateMethods
	private void InitializeData()
	{
		_textFile = Resources.Load (jsonFilePath) as TextAsset;
		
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

	/// <summary>
	/// Returned keys must match the JSON entries exactly, and some differ from the enum names, e.g.
	/// Players.Rana reads "Rana Singh". Any unlisted value returns null.
	/// </summary>
	private string GetPlayerJSONName(Players player)
	{
		switch(player)
		{
		case Players.David:
			return "David";
		case Players.Monty:
			return "Monty";
		case Players.Rana:
			return "Rana Singh";
		case Players.Khaleed:
			return "Khaleed";
		case Players.TheHammer:
			return "The Hammer";
		case Players.Gama:
			return "Gama";
		case Players.Ronnie:
			return "Ronnie Cross";
		case Players.Luca:
			return "Luca";
		default:
			return null;
		}
	}
	#endregion
}
