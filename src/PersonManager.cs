/*
 * Picks two different entries for the left and right slots at the start of each round, weighted by
 * spawnWeight and limited to those whose minimumPlaysToSee the persisted play count has reached.
 * Each PersonData entry holds the instance currently spawned from its prefab, and the previous
 * pair is destroyed before a new pair is made. At game over the person on the side the player fell
 * toward is told to react.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PersonData
{
	public string name;
	public GameObject prefab;
	[HideInInspector]
	public PersonController instance;
	
	public int minimumPlaysToSee;
	public int spawnWeight = 1;
}


public class PersonManager : MonoBehaviour
{
	public Transform leftCharacterPlaceHolder;
	public Transform rightCharacterPlaceHolder;
	public PersonData[] people;

	/// <summary>
	/// Index 0 is the left person and index 1 the right; the array stays null until the first
	/// SpawnRandomPeople call, so SpawnedPeopleNames needs a spawn first.
	/// </summary>
	private PersonData[] spawnedPeople;

	public List<string> SpawnedPeopleNames
	{
		get
		{
			List<string> current = new List<string>();
			foreach(PersonData person in spawnedPeople)
			{
				current.Add(person.name);
			}

			return current;
		}
	}

	public void SpawnRandomPeople()
	{
		if(spawnedPeople == null)
		{
			spawnedPeople = new PersonData[2];
		}
		else
		{
			// Destroys the previous round's instances before their slots are reused.
			foreach(PersonData person in spawnedPeople)
			{
				person.instance.DeSpawn();
			}
		}
		
		// Left person should always be designed to look Right
		spawnedPeople[0] = RandomPerson();
		PopulatePersonData(spawnedPeople[0], LookDirection.Right, leftCharacterPlaceHolder);
		
		// Right person should always be designed to look Left
		spawnedPeople[1] = RandomPerson(spawnedPeople[0]);
		PopulatePersonData(spawnedPeople[1], LookDirection.Left, rightCharacterPlaceHolder);
	}
	
	private void PopulatePersonData(PersonData data, LookDirection targetLookDirection, Transform placeHolder)
	{
		GameObject go = Instantiate(data.prefab) as GameObject;
		data.instance = go.GetComponent<PersonController>();
		data.instance.Spawn(placeHolder, targetLookDirection);
	}

	public void GameOverFired (float progress)
	{
		int index = progress < 0 ? 0 : 1;
		spawnedPeople[index].instance.ThingsJustGotAkward();
	}

	private PersonData RandomPerson()
	{
		return RandomPerson(null);
	}
	/// <summary>
	/// Builds a list with each eligible index repeated spawnWeight times and picks uniformly from
	/// it; for example, weights 1 and 3 give [0,1,1,1], so the second person comes up 3 times in 4.
	/// ignorePerson is excluded by reference.
	/// </summary>
	private PersonData RandomPerson(PersonData ignorePerson)
	{
		int currentPlayCount = Data.Instance.persistent.totalPlays;
		
		List<int> weightedIndices = new List<int>();
		for(int i = 0; i < people.Length; ++i)
		{
			if(people[i] != ignorePerson && currentPlayCount >= people[i].minimumPlaysToSee)
			{
				// Weighting
				for(int copy = 0; copy < people[i].spawnWeight; ++copy)
					weightedIndices.Add(i);
			}
		}

		// The integer Random.Range excludes its upper bound, and the list must not be empty, so at
		// least one eligible person other than ignorePerson needs a positive spawnWeight.
		int rand = Random.Range(0, weightedIndices.Count);

		return people[ weightedIndices[rand] ];
	}
}
