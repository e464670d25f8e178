using System;
using System.IO;
using System.Linq;
using BeeAdsSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class BusStopTests
{
	ForestLevel f;
	StopHandlerScript handler;
	GameObject bus;
	CheckInScript checkIn;
	destinationScript[] stops;

	/// <summary>A forest level with a bus, its seats, and stops whose people walk to the bus.</summary>
	void Build(int stopCount, int people, StopHandlerScript.SceneType weather = StopHandlerScript.SceneType.Day)
	{
		f = new ForestLevel();
		Add<AdsSDKManager>("Ads");
		bus = Make("Bus");
		bus.tag = "Bus";
		bus.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 4f);
		bus.AddComponent<Rigidbody>();
		bus.transform.position = new Vector3(100f, 0f, -100f);
		checkIn = Add<CheckInScript>("CheckIn", bus.transform);
		checkIn.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		checkIn.policemen = Enumerable.Range(1, people).Select(i => Make("Seat" + i, bus.transform)).ToArray();

		handler = Make("Stops", null, false).AddComponent<StopHandlerScript>();
		handler.sceneType = weather;
		handler.Car = bus;
		handler.LevelComplete = f.levelComplete;
		handler.mainCamera = Make("MainCamera");
		handler.mainCamera.AddComponent<AudioListener>();
		handler.Controls = f.controls;
		handler.objectiveDialogue = f.objective;
		handler.objectiveText = Add<Text>("ObjectiveText");
		handler.ObjectiveString = Enumerable.Range(1, stopCount).Select(i => "Stop " + i).ToArray();
		handler.dLight = Add<Light>("Light").gameObject;
		handler.rain = Make("Rain", null, false);
		handler.Snow = Make("Snow", null, false);
		handler.DayskyBox = new Material();
		handler.NightskyBox = new Material();
		handler.RainskyBox = new Material();
		GameObject policeman = Make("Policeman", Make("Prefabs", null, false).transform);
		policeman.tag = "Policeman";
		policeman.AddComponent<MoveTowardsTarget>().enabled = false;
		policeman.AddComponent<Animation>();
		handler.PoliceManPrefab = policeman;
		handler.SpawnPositions = new[] { Make("Spawn").transform };
		handler.SpawnPositions[0].position = new Vector3(150f, 0f, 0f);
		handler.newTargetToLookAt = new[] { Make("Target").transform };
		handler.newTargetToLookAt[0].position = new Vector3(150f, 0f, 30f);
		stops = new destinationScript[stopCount];
		for (int s = 0; s < stopCount; s++)
		{
			GameObject stop = Make("Stop" + s, handler.transform, false);
			stop.transform.position = new Vector3(100f, 0f, 50f * s);
			stop.AddComponent<BoxCollider>().isTrigger = true;
			destinationScript d = stops[s] = stop.AddComponent<destinationScript>();
			d.parking = Add<Image>("Parking" + s);
			d.cameraObject = Make("StopCamera" + s);
			d.ParentObject = handler.gameObject;
			d.Trucks = new[] { bus };
			d.gamePlayScript = f.gamePlay;
			d.RobotButton = Make("RobotButton");
			d.people = Enumerable.Range(1, people).Select(i => Make("Policeman", stop.transform)).ToArray();
			foreach (GameObject person in d.people)
			{
				person.tag = "Policeman";
				person.transform.position = stop.transform.position + new Vector3(10f, 0f, 0f);
				person.AddComponent<BoxCollider>();
				person.AddComponent<Animation>();
				MoveTowardsTarget walk = person.AddComponent<MoveTowardsTarget>();
				walk.enabled = false;
				walk.target = checkIn.transform;
				walk.speed = 10f;
			}
		}
		handler.SequenceViseStops = stops.Select(s => s.gameObject).ToArray();
		handler.gameObject.SetActive(true);
		Host.Frame();
		f.gamePlay.okButtonClicked();
	}

	void Park(int stop, float seconds)
	{
		bus.transform.position = stops[stop].transform.position;
		Host.Run(seconds);
	}

	[Fact]
	public void AFullStopHoldsTheBusSeatsItsPeopleAndActivatesTheNextStop()
	{
		Game.Start("GamePlayForest");
		Build(2, 2);
		Assert.Equal(new[] { true, false }, stops.Select(s => s.gameObject.activeSelf));
		Assert.Equal("Stop 1", handler.objectiveText.text);
		Park(0, 2f);
		bus.transform.position = new Vector3(100f, 0f, -100f);
		Host.Frame();
		Assert.Equal(0f, stops[0].parking.fillAmount);
		Park(0, 3.5f);
		Assert.False(stops[0].cameraObject.activeSelf);
		Host.Run(0.7f);
		Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
		Assert.False(f.controls.activeSelf);
		Assert.True(stops[0].cameraObject.activeSelf);
		Host.Run(0.5f);
		Assert.Equal(new[] { true, false }, stops[0].people.Select(p => p.GetComponent<MoveTowardsTarget>().enabled));

		TextWriter stderr = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		Host.Run(2f);
		Assert.Equal(new[] { true, true }, checkIn.policemen.Select(p => p.activeSelf));
		Assert.True(stops[0].people.All(p => p == null));
		Assert.Equal(2, GameConstant.totalPoliceMen);
		Assert.False(stops[0].cameraObject.activeSelf);
		Assert.True(f.controls.activeSelf);
		Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(new[] { false, true }, stops.Select(s => s.gameObject.activeSelf));
		Assert.Equal("Stop 2", handler.objectiveText.text);
		Assert.Equal(0f, stops[1].parking.fillAmount);
		string timer = f.timer.text;
		Host.Run(2f);
		Console.SetError(stderr);
		Assert.Equal(timer, f.timer.text);
		Assert.Contains("interstitial", log.ToString());
	}

	[Fact]
	public void AfterTheLastStopThePolicemenGetOffAndTheLevelCompletes()
	{
		Game.Start("GamePlayForest");
		PlayerPrefs.SetInt("Cash", 100);
		PlayerPrefs.SetInt("RateCountGP", 2);
		GameObject rateUs = Make("RateUs", null, false);
		Add<RateUsScript>("RateUsScript").rateUsDailogue = rateUs;
		Build(1, 2);
		Park(0, 6.5f);
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("Policeman");
		Assert.Equal(2, spawned.Length);
		Assert.All(spawned, p => Assert.True(p.GetComponent<Animation>().IsPlaying("walk") && p.transform.position.x == 150f && p.transform.position.z > 0f));
		Assert.DoesNotContain(true, checkIn.policemen.Select(p => p.activeSelf));
		Assert.False(f.levelComplete.activeSelf);

		Host.Run(2f);
		Assert.True(f.levelComplete.activeSelf);
		Assert.Equal(600, PlayerPrefs.GetInt("Cash"));
		Assert.False(f.controls.activeSelf);
		Assert.False(handler.mainCamera.GetComponent<AudioListener>().enabled);
		Assert.Equal(2, PlayerPrefs.GetInt("ForestLevelUnlocked"));
		Assert.Equal(2, PlayerPrefs.GetInt("forestLevelNumber"));
		Assert.True(rateUs.activeSelf);
	}

	[Fact]
	public void InFreeModeTheFirstStopComesBackAndTheLevelNeverCompletes()
	{
		Game.Start("GamePlayForest");
		GameConstant.IsFreeMode = true;
		Build(1, 0);
		f.objective.SetActive(false);
		Park(0, 4.2f);
		Host.Run(5f);
		Assert.Equal(0f, stops[0].parking.fillAmount);
		Assert.True(stops[0].gameObject.activeSelf);
		Assert.True(f.objective.activeSelf);
		Assert.True(f.controls.activeSelf);
		Assert.False(f.levelComplete.activeSelf);
	}

	[Theory]
	[InlineData(StopHandlerScript.SceneType.Day, 214f, 0, false, false)]
	[InlineData(StopHandlerScript.SceneType.Night, 10f, 1, false, false)]
	[InlineData(StopHandlerScript.SceneType.Rainy, 91f, 2, true, false)]
	[InlineData(StopHandlerScript.SceneType.RainyNight, 10f, 1, true, false)]
	[InlineData(StopHandlerScript.SceneType.Snow, 91f, 2, false, true)]
	public void WeatherSetsTheLightSkyAndRainOrSnow(StopHandlerScript.SceneType weather, float red, int sky, bool rain, bool snow)
	{
		Game.Start("GamePlayForest");
		Build(1, 0, weather);
		Assert.Equal(red / 255f, handler.dLight.GetComponent<Light>().color.r);
		Assert.Same(new[] { handler.DayskyBox, handler.NightskyBox, handler.RainskyBox }[sky], RenderSettings.skybox);
		Assert.Equal(sky == 1 ? 56f / 255f : 0f, RenderSettings.ambientLight.r);
		Assert.Equal(rain, handler.rain.activeSelf);
		Assert.Equal(snow, handler.Snow.activeSelf);
	}
}
