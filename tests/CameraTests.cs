/*
 * Builds a fresh scene for each test, switches GameContainer on, and checks the camera rig, the
 * police effects and the siren as simulated time passes. Time moves only through Frames, in steps
 * of 1/60 s, so every check falls at a known elapsed time, and positions are compared through Near
 * within a distance tolerance.
 */
using System;
using UnityEngine;
using Xunit;
using static TestScene;

public class CameraTests
{
	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.05f)
	{
		Assert.True(Vector3.Distance(expected, actual) < tolerance, expected + " != " + actual);
	}

	[Fact]
	public void CameraTypeBlendsForOneSecond()
	{
		Start();
		Find("GameContainer").SetActive(true);
		var cameras = CameraManagerCustom.Instance;
		cameras.type = CameraManagerCustom.GameCameraType.free;
		Assert.True(Shown("FreeCamera") && !Shown("LockCamera") && !Shown("AnimCamera"));

		foreach (var (to, from) in new[] { (cameras.lockCamera, cameras.freeCamera), (cameras.freeCamera, cameras.lockCamera) })
		{
			cameras.type = to == cameras.lockCamera ? CameraManagerCustom.GameCameraType.locked : CameraManagerCustom.GameCameraType.free;
			Frames(0.5f);
			// FixedUpdate may have last run a frame (1/60 of the way) earlier.
			Near((from.position + to.position) / 2, cameras.animCamera.position, 0.3f);
			Assert.False(from.gameObject.activeSelf || to.gameObject.activeSelf);
			// 0.5 + 0.55 = 1.05 s, just past the one-second blend, so the blend must have ended on
			// the target camera.
			Frames(0.55f);
			Assert.True(to.gameObject.activeSelf && !from.gameObject.activeSelf && !Shown("AnimCamera"));
			Near(to.position, cameras.animCamera.position);
		}
	}

	[Fact]
	public void OrbitStopsAtTheLimitOnBothSides()
	{
		Start();
		Find("GameContainer").SetActive(true);
		Transform orbit = Find("OrbitCamera").transform;
		Frames(1 / 60f);
		foreach (var (key, x) in new[] { (KeyCode.LeftArrow, -7.5f), (KeyCode.RightArrow, 7.5f) })
		{
			Input.SetKey(key, true);
			Frames(1);
			// After one second held, the camera is still inside ±7; four seconds in all bring it
			// to the ±7.5 limit and no further.
			Assert.True(Math.Abs(orbit.position.x) < 7);
			Frames(3);
			Input.SetKey(key, false);
			Near(new Vector3(x, 5, -12.99f), orbit.position);
		}
	}

	[Fact]
	public void DragCameraTurnsThePivotAndHoldsTheHeight()
	{
		Start();
		Find("GameContainer").SetActive(true);
		var pivot = Find("Pivot").GetComponent<RotateCamera>();
		// A turn of 90 points the pivot's forward along +x, after which the camera's local height
		// is 7.
		pivot.move(90, -2);
		Near(new Vector3(1, 0, 0), pivot.transform.forward);
		Assert.Equal(7, pivot.cam.localPosition.y);
		Near((pivot.transform.position - pivot.cam.position).normalized, pivot.cam.forward);
		// Large moves clamp the height to the range 1 to 10: +100 ends at 1 and -100 at 10.
		pivot.move(0, 100);
		Assert.Equal(1, pivot.cam.localPosition.y);
		pivot.move(0, -100);
		Assert.Equal(10, pivot.cam.localPosition.y);
	}

	[Fact]
	public void PoliceContainerListsItsCarsAndShowsThemAgain()
	{
		Start();
		Find("GameContainer").SetActive(true);
		GameObject police = Find("Police");
		Assert.Equal(2, police.GetComponent<PoliceCarContainer>().policeCars.Count);
		Find("Traffic").SetActive(false);
		police.SetActive(false);
		// Switching Police off and on brings the separately hidden Traffic back into view.
		police.SetActive(true);
		Assert.True(Shown("Traffic"));
	}

	[Fact]
	public void PoliceCircleAndLightsFollowTheirCurves()
	{
		Start();
		Find("GameContainer").SetActive(true);
		Transform circle = Find("PoliceCar1").transform;
		var red = Find("RedFlare").GetComponent<LensFlare>();
		var blue = Find("BlueFlare").GetComponent<LensFlare>();
		for (int i = 0; i < 6; i++)
		{
			Frames(0.15f);
			float alpha = circle.GetComponent<Renderer>().material.color.a;
			Assert.InRange(circle.localScale.x, 0, 4);
			// The x scale equals 4(1 - alpha): opaque gives 0 and fully faded gives 4, so the
			// circle grows as it fades.
			Assert.Equal(4 * (1 - alpha), circle.localScale.x, 3);
			// At each sample the two flares add up to brightness 1, so one dims as the other
			// brightens.
			Assert.Equal(1, red.brightness + blue.brightness, 3);
		}
	}

	[Fact]
	public void SirenClickTogglesSoundAndLights()
	{
		Start();
		Find("GameContainer").SetActive(true);
		GameObject siren = Find("Siren");
		var sound = siren.GetComponent<AudioSource>();
		// One click starts the looping sound and shows the lights; a second click undoes all
		// three.
		siren.SendMessage("OnClick");
		Assert.True(sound.isPlaying && sound.loop && Shown("SirenLights"));
		siren.SendMessage("OnClick");
		Assert.False(sound.isPlaying || sound.loop || Shown("SirenLights"));
	}
}
