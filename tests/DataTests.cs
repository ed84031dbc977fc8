/*
 * Checks the helpers for word filtering, layer masks, JSON and saved prefs, then the game's
 * managers: saving on pause, ad counting, analytics logging, camera and eye progress, sweat
 * particles and random seating. Several tests load the player's scene with Load to reach managers
 * through ReferenceManager and Data.Instance. Persistence is checked by writing the prefs file,
 * resetting the engine, and loading again.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Data, storage, services and the game's managers.</summary>
public class DataTests : EngineTest
{
	[Theory]
	[InlineData("well darn it", true)]
	[InlineData("what the heckity", true)]
	[InlineData("frack", true)]
	[InlineData("darning socks is fine", false)]
	public void ProfanityMatchesListedWordsAndWildcards(string text, bool profane)
	{
		// A listed word inside a longer word, as "darn" in "darning", is not a match.
		Assert.Equal(profane, text.ContainsProfanity());
	}

	[Fact]
	public void LayerMaskHelperBuildsAndReadsMasks()
	{
		Assert.Equal(0b1010, LayerMaskHelper.OnlyIncluding(1, 3));
		// C# shifts an int by the count mod 32, so layer 33 acts as bit 1, giving ~0b10.
		Assert.Equal(~0b10, LayerMaskHelper.EverythingBut(33));
		Assert.True(LayerMaskHelper.ContainsLayer(0b1000, 3));
		Assert.False(LayerMaskHelper.ContainsLayer(0b1000, 2));
	}

	[Fact]
	public void JsonRoundTripsAndFindsNestedValues()
	{
		string json = JSONDeserializer.Set(new PersistentData { highScore = 12, muted = true });
		PersistentData back = JSONDeserializer.Get<PersistentData>(json);
		Assert.Equal(12, back.highScore);
		Assert.True(back.muted);
		Assert.Equal(json, JSONDeserializer.GenerateJSON(back));

		const string nested = "{\"a\":{\"b\":{\"c\":5}},\"list\":[{\"x\":1},{\"y\":\"two\"}]}";
		// Whole numbers come back as long. The search walks nested objects and arrays until it
		// finds the key.
		Assert.Equal(5L, JSONDeserializer.FindInJSON(nested, "c"));
		Assert.Equal("two", JSONDeserializer.FindInJSON(nested, "y"));
		Assert.Null(JSONDeserializer.FindInJSON(nested, "z"));
		// With no key, the whole parsed object comes back as a dictionary, keys in document order.
		var whole = (Dictionary<string, object>)JSONDeserializer.FindInJSON(nested);
		Assert.Equal(new[] { "a", "list" }, whole.Keys);
	}

	[Fact]
	public void StateStorageSavesLoadsAndClearsAKey()
	{
		// A key never saved loads as a new PersistentData, whose showFTUE is true.
		Assert.True(StateStorage.LoadData<PersistentData>("key").showFTUE);
		StateStorage.SaveData("key", new PersistentData { totalPlays = 3, showFTUE = false });
		Assert.Contains("totalPlays", File.ReadAllText(prefs));
		PlayerPrefs.path = null;
		// Clearing the path before the reset means the value below can only come from the file
		// written above.
		Engine.Reset();
		PlayerPrefs.path = prefs;
		Assert.Equal(3, StateStorage.LoadData<PersistentData>("key").totalPlays);
		StateStorage.ClearData("key");
		Assert.True(StateStorage.LoadData<PersistentData>("key").showFTUE);
	}

	[Fact]
	public void DataLoadsOnEnableSavesOnPauseAndStartsOverAfterClear()
	{
		var data = Make<Data>();
		data.persistent.totalPlays = 4;
		data.SendMessage("OnApplicationPause", false);
		// Being un-paused saves nothing. Only pausing writes the prefs file, with the JSON's
		// quotes escaped inside it.
		Assert.False(File.Exists(prefs));
		data.SendMessage("OnApplicationPause", true);
		Assert.Contains("totalPlays\\\":4", File.ReadAllText(prefs));

		Player p = Load();
		Assert.Equal(4, Data.Instance.persistent.totalPlays);
		Data.Instance.Clear();
		p.Do("quit");
		// Clear, quit and reload start the counters over at 0.
		Load();
		Assert.Equal(0, Data.Instance.persistent.totalPlays);
	}

	[Fact]
	public void AdsRequestABannerAndShowItAfterTheFreeOnes()
	{
		Make<Data>();
		var ads = Make<AdManager>();
		Assert.True(Logged("AdMob: banner requested"));
		Frames(1);
		Assert.True(Logged("HandleReceivedAd event received"));
		ads.ShowAd();
		// The first ShowAd is free and shows nothing. The second shows the banner, and both count
		// toward adsShown.
		Assert.False(Logged("AdMob: banner shown"));
		ads.ShowAd();
		Assert.True(Logged("AdMob: banner shown"));
		Assert.Equal(2, Data.Instance.persistent.adsShown);
		Engine.log.Clear();
		ads.HideAds();
		Assert.Equal(new[] { "AdMob: banner hidden" }, Engine.log);
	}

	[Fact]
	public void FlurryStartsASessionAndSendsEventsAndUsers()
	{
		Make<Flurry>();
		Flurry.LogEvent(FlurryEvents.PLAYER_DIED);
		Flurry.SetUserID("player1");
		// Creating the component starts a session. Events and the user ID are then logged in call
		// order.
		Assert.Equal(new[] { "Flurry: start session YOUR_FLURRY_API_KEY", "Flurry: event Player Died", "Flurry: user player1" }, Engine.log);
	}

	[Fact]
	public void ReferencesAreReadyBeforeAnyStart()
	{
		var references = Make<ReferenceManager>();
		references._adManager = Make<AdManager>();
		// The serialized field is readable through the static property straight after creation,
		// before any frame runs Start.
		Assert.Same(references._adManager, ReferenceManager.adManager);
	}

	[Fact]
	public void TheCameraFollowsProgressOnlyWhileRunning()
	{
		Player p = Load();
		CameraController camera = ReferenceManager.cameraController;
		camera.UpdateProgress(-1);
		Frames(1);
		// Progress −1 moves the camera to (−2, 1, −8). After Stop new progress is ignored, and
		// Reset returns it to (0, 1, −10).
		Assert.Equal(new Vector3(-2, 1, -8), p.mainCamera.position);
		camera.Stop();
		camera.UpdateProgress(0.5f);
		Frames(1);
		Assert.Equal(new Vector3(-2, 1, -8), p.mainCamera.position);
		camera.Reset();
		Assert.Equal(new Vector3(0, 1, -10), p.mainCamera.position);
	}

	[Fact]
	public void TheEyesIdleInTheMiddleAndScrubALookToEitherSide()
	{
		Load();
		EyeController eyes = ReferenceManager.eyeController;
		eyes.UpdateProgress(-0.25f);
		AnimatorStateInfo state = eyes.animator.GetCurrentAnimatorStateInfo(0);
		Assert.Equal(Animator.StringToHash("Base.LookLeft"), state.nameHash);
		// Negative progress picks LookLeft and scrubs it: −0.25 becomes normalized time 0.25 with
		// the animator's speed at 0.
		Assert.Equal(0.25f, state.normalizedTime);
		Assert.Equal(0, eyes.animator.speed);
		eyes.Reset();
		Assert.Equal(Animator.StringToHash("Base.Idle"), eyes.animator.GetCurrentAnimatorStateInfo(0).nameHash);
		Assert.Equal(1, eyes.animator.speed);
	}

	[Fact]
	public void SweatCoolsDownRisesAndStaysOffWhenDisabled()
	{
		var go = new GameObject("Sweat");
		go.SetActive(false);
		var sweat = go.AddComponent<SweatManager>();
		ParticleSystem drops = go.AddComponent<ParticleSystem>();
		sweat.sweatParticles = new[] { drops };
		sweat.startEmissionRate = 2;
		go.SetActive(true);
		sweat.CoolThatShitDown();
		sweat.IncreaseTheHeat();
		// Cooling and then one rise leave the emission at 2.25. While particles are disabled,
		// neither call changes it.
		Assert.Equal(2.25f, drops.emissionRate);
		sweat.particlesEnabled = false;
		sweat.IncreaseTheHeat();
		sweat.CoolThatShitDown();
		Assert.Equal(2.25f, drops.emissionRate);
	}

	[Fact]
	public void PeopleAreGatedByPlaysWeightedAndNeverTheSameTwice()
	{
		Player p = Load();
		PersonManager people = p.personManager;
		var seen = new Dictionary<string, int>();
		for (int i = 0; i < 300; i++)
		{
			people.SpawnRandomPeople();
			List<string> names = people.SpawnedPeopleNames;
			// Each spawn seats two different people.
			Assert.NotEqual(names[0], names[1]);
			foreach (string name in names) seen[name] = seen.TryGetValue(name, out int n) ? n + 1 : 1;
		}
		Frames(1);
		// Spawning many times still leaves only one person on each seat once a frame has passed.
		Assert.Single(people.leftCharacterPlaceHolder.GetComponentsInChildren<PersonController>());
		// Drummer stays out until totalPlays reaches 3, and Commuter comes up well over 1.5 times
		// as often as Knitter.
		Assert.DoesNotContain("Drummer", seen.Keys);
		Assert.True(seen["Commuter"] > seen["Knitter"] * 1.5);

		Data.Instance.persistent.totalPlays = 3;
		bool drummer = false;
		for (int i = 0; i < 50; i++)
		{
			people.SpawnRandomPeople();
			drummer |= people.SpawnedPeopleNames.Contains("Drummer");
		}
		Assert.True(drummer);
		Frames(1);
		PersonController right = people.rightCharacterPlaceHolder.GetComponentsInChildren<PersonController>().Single();
		// The right-hand person is mirrored on x when they were made to look left.
		Assert.Equal(new Vector3(right.DesignedLookDirection == LookDirection.Left ? 1 : -1, 1, 1), right.transform.localScale);
		people.GameOverFired(0.5f);
		Assert.True(Logged("Things Just Got Akward with " + right.name));
	}
}
