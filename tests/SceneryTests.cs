/*
 * Tests scenery behaviours by moving simulated time and checking positions, tween state, active
 * flags and GUI text. Mover builds a splineMove on waypoints laid along the z axis, which the
 * camera and traffic tests share. The camera test holds a mover at its path start until Up is
 * pressed. Traffic pauses near a truck. A bus trigger toggles a button and the far-side collider
 * on timers. The last test checks several small scripts against positions and the saved forest
 * level.
 */
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Game;

public class SceneryTests
{
	static splineMove Mover(string name, params float[] path)
	{
		splineMove move = Add<splineMove>(name);
		// Each value z becomes a waypoint at (0, 0, z), so the path runs along z from the first
		// value.
		move.waypoints = path.Select(z => { Transform t = Make("Waypoint").transform; t.position = new Vector3(0f, 0f, z); return t; }).ToArray();
		return move;
	}

	[Fact]
	public void TheCameraWaitsAtItsPathStartForUpAndShowsItsInfoOnlyWhileStopped()
	{
		Game.Start();
		splineMove move = Mover("Camera", 10f, 100f);
		// With onStart off, the demo is expected to hold the mover at the first waypoint, z = 10,
		// until Up is pressed.
		move.onStart = false;
		CameraInputDemo demo = move.gameObject.AddComponent<CameraInputDemo>();
		Host.Run(0.5f);
		Assert.Equal(10f, move.transform.position.z);
		demo.ShowInformation("Press Up");
		Host.Frame();
		Assert.Contains("Press Up", Host.GuiTexts);

		// Once Up starts the tween, the info text is no longer drawn.
		Host.PressKey(KeyCode.UpArrow);
		Host.Run(0.5f);
		Assert.True(move.tween.IsPlaying());
		Assert.True(move.transform.position.z > 10f);
		Assert.DoesNotContain("Press Up", Host.GuiTexts);
	}

	[Fact]
	public void TrafficPausesWhileTheTruckIsNearAndResumesWhenItLeaves()
	{
		Game.Start();
		GameObject truck = Make("Truck");
		// At z = -100 the truck is far enough away that the car moves freely for the first half
		// second.
		truck.transform.position = new Vector3(0f, 0f, -100f);
		splineMove car = Mover("Car", 0f, 1000f);
		car.gameObject.AddComponent<trafficHandler>().trucks = new[] { truck };
		Host.Run(0.5f);
		// Placing the truck 15 units ahead counts as near; one frame lets the handler pause before
		// z is recorded.
		truck.transform.position = car.transform.position + new Vector3(0f, 0f, 15f);
		Host.Frame();
		float z = car.transform.position.z;
		Host.Run(0.5f);
		// Exact equality holds because a paused tween must not move at all.
		Assert.Equal(z, car.transform.position.z);
		Assert.False(car.tween.IsPlaying());

		truck.transform.position = new Vector3(0f, 0f, -100f);
		Host.Run(0.5f);
		Assert.True(car.transform.position.z > z);
	}

	[Fact]
	public void TheBusShowsTheCameraButtonForFiveSecondsAndTurnsTheOtherSideOffForTwentyFive()
	{
		Game.Start();
		switchCamera side = Add<switchCamera>("Switch");
		// The switch needs a trigger collider, and the bus needs its own collider and the Bus tag,
		// for the entry to register.
		side.gameObject.AddComponent<BoxCollider>().isTrigger = true;
		side.changeCameraButton = Make("CameraButton", null, false);
		side.changeCameraButton.AddComponent<Animator>().enabled = false;
		side.otherSideCollider = Make("OtherSide");
		GameObject bus = Make("Bus");
		bus.tag = "Bus";
		bus.AddComponent<BoxCollider>();
		Host.Frame();
		Assert.True(side.changeCameraButton.activeSelf);
		Assert.True(side.changeCameraButton.GetComponent<Animator>().enabled);
		Assert.False(side.otherSideCollider.activeSelf);
		// At 5.1 s the button is hidden but the other side stays off; only after about 25 s in
		// total does it come back.
		Host.Run(5.1f);
		Assert.False(side.changeCameraButton.activeSelf);
		Assert.False(side.otherSideCollider.activeSelf);
		Host.Run(20f);
		Assert.True(side.otherSideCollider.activeSelf);
	}

	[Fact]
	public void SceneryScriptsLookDisableRouteRemoveAndShowByLevel()
	{
		Game.Start("GamePlayForest");
		RearLookAt rear = Add<RearLookAt>("Rear");
		rear.target = Make("Target").transform;
		rear.transform.localPosition = new Vector3(0f, 0f, -5f);
		rear.position = new Vector3(5f, 0f, 5f);
		GameObject vehicle = Add<DisableVehicles>("Vehicle").gameObject;
		// At z = 1609 the vehicle stays active, but at 1610 it is disabled, so the cut-off lies
		// between them.
		vehicle.transform.position = new Vector3(0f, 0f, 1609f);
		DestinationForNavmesh route = Add<DestinationForNavmesh>("Agent");
		route.gameObject.AddComponent<NavMeshAgent>();
		route.destinationPoint = Make("Destination");
		route.destinationPoint.transform.position = new Vector3(1f, 2f, 3f);
		GameObject gone = Add<destroy>("Smoke").gameObject;
		// At saved level 5 the FromLevelSix object is hidden; at 6 a new one stays shown.
		PlayerPrefs.SetInt("forestLevelNumber", 5);
		GameObject early = Add<FromLevelSix>("Early").gameObject;
		Host.Run(0.4f);
		Assert.Equal(90f, rear.transform.eulerAngles.y, 3);
		Assert.True(vehicle.activeSelf);
		Assert.Equal(2f, route.GetComponent<NavMeshAgent>().destination.y);
		// Unity's overloaded equality makes a destroyed object compare equal to null, so the smoke
		// survives 0.4 s but is gone 0.2 s later.
		Assert.True(gone != null);
		Assert.False(early.activeSelf);

		vehicle.transform.position = new Vector3(0f, 0f, 1610f);
		PlayerPrefs.SetInt("forestLevelNumber", 6);
		GameObject late = Add<FromLevelSix>("Late").gameObject;
		Host.Run(0.2f);
		Assert.False(vehicle.activeSelf);
		Assert.True(gone == null);
		Assert.True(late.activeSelf);
	}
}
