/*
 * Checks the world scripts that act over time in mission scenes: the tutorial steps, the truck,
 * the helicopter and the minimap. Inputs are set directly on the player's components or sent with
 * Commands.Run, and Wait or Engine.Frame lets their updates run before positions and shown objects
 * are read.
 */
using System;
using UnityEngine;
using Xunit;

public class WorldTests : GameTest {

	[Fact]
	public void TutorialShowsEachControlInTurnThenTheClosingTexts () {
		Load (1);
		// The first step appears by 20.5 s; each control input below ends its step within 3.5 s,
		// hiding step i and showing texts, controls and pointer i + 1.
		Wait (20.5f);
		Assert.True (Shown ("texts0"));
		Assert.True (Shown ("Pointers0"));
		Assert.False (Shown ("Cf2Controls1"));
		Wait (3f);
		Assert.False (Shown ("AmmoText(Clone)"));

		InputControl input = Get<InputControl> ("FPS");
		Action[] controls = {
			() => Get<VisibleBody> ("FPS").smoothedTurn = 0.5f,
			() => Get<FPSRigidBodyWalker> ("FPS").inputY = 1f,
			() => input.zoomPress = true,
			() => input.firePress = true,
			() => input.selectNextPress = true,
			() => input.crouchHold = true
		};
		for (int i = 0; i < controls.Length; i++) {
			controls [i] ();
			Wait (3.5f);
			Assert.False (Shown ("Pointers" + i));
			Assert.False (Shown ("texts" + i));
			Assert.True (Shown ("texts" + (i + 1)));
			Assert.True (Shown ("Cf2Controls" + (i + 1)));
			Assert.True (Shown ("Pointers" + (i + 1)));
		}
		// Sprinting ends the last control step; texts7 and texts8 then each stay about five
		// seconds.
		input.sprintHold = true;
		Wait (2.5f);
		Assert.False (Shown ("Pointers6"));
		Assert.True (Shown ("texts7"));
		Wait (5f);
		Assert.False (Shown ("texts7"));
		Assert.True (Shown ("texts8"));
		Wait (5f);
		Assert.False (Shown ("texts8"));
	}

	[Fact]
	public void TruckDrivesToItsWaypointAndStopsInTheTrigger () {
		LoadMission (2);
		Transform truck = Obj ("Truck").transform;
		// The truck is non-kinematic while driving, then stops exactly at (0, 0, 50) and turns
		// kinematic.
		Wait (2f);
		Assert.InRange (truck.position.z, 9f, 11f);
		Assert.False (Get<Rigidbody> ("Truck").isKinematic);
		Wait (9f);
		Assert.Equal (new Vector3 (0, 0, 50), truck.position);
		Assert.True (Get<Rigidbody> ("Truck").isKinematic);

		Load (1);
		truck = Obj ("Truck").transform;
		Wait (1f);
		// A trigger entered by the truck stops it where it is; one entered by the player, given a
		// collider first, does not move it again.
		Commands.Run ("Destination.OnTriggerEnter Truck");
		float z = truck.position.z;
		Wait (1f);
		Assert.Equal (z, truck.position.z);
		Assert.True (Get<Rigidbody> ("Truck").isKinematic);
		Obj ("FPS").AddComponent<Collider> ();
		Commands.Run ("Destination.OnTriggerEnter FPS");
		Wait (1f);
		Assert.Equal (z, truck.position.z);
	}

	[Fact]
	public void HelicopterDriftsAndSwingsByItsSpeeds () {
		LoadMission (2);
		helicopter heli = Get<helicopter> ("Helicopter");
		float x = heli.transform.position.x, low = 0, high = 0;
		// Each frame adds HorizontalSpeed to x, and y is the sine of real time times VerticalSpeed
		// scaled by Amplitude; 400 frames come within 0.1 of both peaks.
		for (int frame = 1; frame <= 400; frame++) {
			Engine.Frame ();
			Assert.Equal (x + frame * heli.HorizontalSpeed, heli.transform.position.x, 3);
			Assert.Equal (Mathf.Sin (Time.realtimeSinceStartup * heli.VerticalSpeed) * heli.Amplitude, heli.transform.position.y, 4);
			low = Math.Min (low, heli.transform.position.y);
			high = Math.Max (high, heli.transform.position.y);
		}
		Assert.InRange (low, -heli.Amplitude, -heli.Amplitude + 0.1f);
		Assert.InRange (high, heli.Amplitude - 0.1f, heli.Amplitude);
	}

	[Fact]
	public void MiniMapPartsMeasureAndTurn () {
		LoadMission (2);
		// The inner map's radius is 75, the arrow takes the given rotation (90 degrees about z) as
		// is, and the marker group's rect is its own RectTransform.
		Assert.Equal (75f, Get<InnerMap> ("InnerMap").getMapRadius ());
		Quaternion facing = new Quaternion (0, 0, 0.7071f, 0.7071f);
		Get<MapArrow> ("MapArrow").rotate (facing);
		Assert.Equal (facing, Get<RectTransform> ("MapArrow").rotation);
		Assert.Same (Get<RectTransform> ("MarkerGroup"), Get<MarkerGroup> ("MarkerGroup").MarkerGroupRect);
	}
}
