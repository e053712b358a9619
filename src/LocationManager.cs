using System;
using System.Collections.Generic;
using UnityEngine;
using Privador.GameConsts.Enums;

public class LocationManager: SingleTon<LocationManager>
{
	/// <summary>
	/// The locations we have in our game.....
	/// </summary>
	public List<Scenes> playableLocations = new List<Scenes>(){Scenes.Warehouse, Scenes.Ring};

	/// <summary>
	/// Gets a list of random locations......
	/// </summary>
	/// <returns>The random locations except.</returns>
	/// <param name="count">Count.</param>
	/// <param name="sceneToExclude">Scene to exclude.</param>
	public List<Scenes> GetRandomLocationsExcept(int count, Scenes sceneToExclude = Scenes.NONE)
	{
		if(count == 0)
			return new List<Scenes>();

		List<Scenes> scenes = new List<Scenes>();
		List<Scenes> availableLocations = new List<Scenes>();

		foreach(Scenes scene in playableLocations)
		{
			if(scene != sceneToExclude)
				availableLocations.Add(scene);
		}

		availableLocations.Shuffle<Scenes>();

		for(int i = 0; i <  count; i++)
		{
			// If count exceeds the number of available scenes, the last one repeats. With 2
			// available and count 4, the indices used are 0, 1, 1, 1. A count of 0 returns an
			// empty list.
			int num = i;
			if(num > availableLocations.Count - 1)
				num = availableLocations.Count - 1;
			scenes.Add(availableLocations[num]);
		}
		
		return scenes;
	}

	public List<Scenes> GetTournamentLocations(int noOfRounds = 3)
	{
		// The Ring is excluded from the random picks and appended last, so a tournament always
		// ends in the Ring. For example, 3 rounds gives 2 random locations plus the Ring.
		List<Scenes> locations = GetRandomLocationsExcept(noOfRounds - 1, Scenes.Ring);
		locations.Add(Scenes.Ring);

		return locations;
	}

	public void AddLocation(Scenes sceneToAdd)
	{
		if(!playableLocations.Contains(sceneToAdd))
			playableLocations.Add(sceneToAdd);
	}
}
