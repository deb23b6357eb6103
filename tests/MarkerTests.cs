// Jobs J71 to J83: marker, tattoo, retractor, pin, thoracoscope and vein tools, and the effects.
using System;
using UnityEngine;
using Xunit;

public class MarkerTests : Scene
{
	/// <summary>
	/// Compares angles modulo 360 within 4 degrees by wrapping the difference into -180..180. For a
	/// -8 target and an eulerAngles.z of 352, (360 % 360 + 540) % 360 - 180 gives 0.
	/// </summary>
	static void Turned(GameObject g, float z) => Assert.InRange(Math.Abs(((g.transform.rotation.eulerAngles.z - z) % 360 + 540) % 360 - 180), 0, 4);

	/// <summary>
	/// Builds a bare object at (x, y) holding only the component under test, and makes one
	/// Host.Frame call before returning it.
	/// </summary>
	static T Effect<T>(float x = 0, float y = 0) where T : MonoBehaviour, new()
	{
		GameObject g = new GameObject(typeof(T).Name);
		g.transform.position = new Vector3(x, y, 0);
		T effect = g.AddComponent<T>();
		Host.Frame();
		return effect;
	}

	[Fact]
	public void J71_DragMarker_marks_then_hands_over_to_marker2_and_draws_lines()
	{
		// The Animator starts disabled so the test can show that the drop enables it. 3.5 s later
		// this marker hides, marker2 shows and the line effect is under 0.6 alpha.
		DragMarker t = Tool<DragMarker>(y: -3.95f, hide: "marker2", setup: m => m.GetComponent<Animator>().enabled = false);
		t.Pointer.transform.position = new Vector3(0.5f, 1, 0);
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		Assert.True(t.GetComponent<Animator>().enabled && !t.Pointer.activeSelf);
		Run(3.5f);
		Assert.True(!t.gameObject.activeSelf && t.marker2.activeSelf && Alpha(t.LineEffect) < 0.6f);
		Fresh();
		DragMarker lines = Tool<DragMarker>(kids: 4, setup: m => Flat(m.MarkerLines));
		lines.MoveRight();
		Run(2);
		Assert.True(X(lines.gameObject) == 1.65f && Kid(lines.MarkerLines, 1).transform.localScale.x == 1);
		Run(2);
		Assert.True(Y(lines.gameObject) == 1.13f && Kid(lines.MarkerLines, 2).transform.localScale.y == 1);
		Run(2);
		Assert.True(X(lines.gameObject) == -0.21f && Kid(lines.MarkerLines, 3).transform.localScale.x == 1);
		Run(0.35f);
		Assert.True(lines.gameObject == null);
	}

	[Fact]
	public void J72_Marker2Script_hands_over_to_marker3()
	{
		Marker2Script t = Tool<Marker2Script>(hide: "Marker3", setup: m => m.GetComponent<Animator>().enabled = false);
		Host.Press(t.transform.position);
		Release();
		// A press alone starts marker2: its first child hides, the Animator runs and the collider
		// turns off. After 4 s, marker3 takes over.
		Assert.True(!Shown(t.gameObject, 0) && t.GetComponent<Animator>().enabled && !t.GetComponent<BoxCollider>().enabled);
		Run(4);
		Assert.True(!t.gameObject.activeSelf && t.Marker3.activeSelf && Alpha(t.LineEffect) < 0.6f);
	}

	[Fact]
	public void J73_marker3Script_finishes_the_line_then_brings_the_scalpel()
	{
		marker3Script t = Tool<marker3Script>(hide: "Scalpel", setup: m => m.Markerline.SetActive(false));
		Host.Press(t.transform.position);
		Release();
		Assert.True(!Shown(t.gameObject, 0) && t.GetComponent<Animator>().enabled);
		// After 5 s the marker has moved to (-0.007, -3.9124), the finished line replaces the line
		// object and the effect's tk2d colour is under 0.5 alpha. 1.35 s later the scalpel is at x
		// 0 and the marker at x -8.
		Run(5);
		Assert.Equal(new Vector3(-0.007f, -3.9124f, 0), t.transform.position);
		Assert.True(t.Starparticles.activeSelf && t.Markerline.activeSelf && !t.MarkerlineObj.activeSelf && t.LineEffect.GetComponent<tk2dSprite>().color.a < 0.5f);
		Run(1.35f);
		Assert.True(t.Scalpel.activeSelf && X(t.Scalpel) == 0 && X(t.gameObject) == -8);
	}

	[Fact]
	public void J74_TattooMachine_clears_the_mask_and_fills_the_bar()
	{
		// Builds a tagged object with a 1 by 1 by 2 box collider at the given spot.
		GameObject Piece(string tag, float x, float y)
		{
			GameObject g = new GameObject(tag) { tag = tag };
			g.transform.position = new Vector3(x, y, 0);
			g.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
			return g;
		}
		GameObject[] masks = { Piece("Mask", 0, -10), Piece("Mask", 2, -10), Piece("Mask", 4, -10) };
		GameObject[] ends = new GameObject[13];
		// Thirteen Collider pieces 2 units apart at y -12, away from the masks at y -10.
		for (int i = 0; i < 13; i++) ends[i] = Piece("Collider", 2 * i, -12);
		TattooMachine t = Tool<TattooMachine>(0, -3.91f, hide: "PBar SkinParts Forcep");
		t.transform.position = new Vector3(0, -3.91f, -0.85f);
		Missed(t);
		Host.Press(t.transform.position);
		Assert.True(t.PBar.activeSelf);
		// Passing over each mask piece deactivates it.
		foreach (GameObject piece in masks)
		{
			Over(piece);
			Assert.False(piece.activeSelf);
		}
		// Each end piece adds 0.2 to the bar's y scale, capped at 1. After end 0 it is 0.2, after
		// end 4 it is 1.0, and after end 7 min(1.6, 1) keeps it at 1; the last end is not checked.
		for (int i = 0; i < 13; i++)
		{
			Over(ends[i]);
			Assert.True(i == 12 || Math.Abs(Kid(t.PBar, 0).transform.localScale.y - Math.Min(0.2f * (i + 1), 1)) < 1e-4);
		}
		// Release hides the bar and the mask and shows the skin parts. 1.35 s later the forceps
		// are at x 0 and the tool at x -8.
		Release();
		Assert.True(!t.PBar.activeSelf && !t.maskOBJ.activeSelf && t.SkinParts.activeSelf);
		Run(1.35f);
		Assert.True(t.Forcep.activeSelf && X(t.Forcep) == 0 && X(t.gameObject) == -8);
	}

	[Fact]
	public void J75_DragLRetractor_places_two_retractors_and_opens_the_skin()
	{
		DragLRetractor t = Tool<DragLRetractor>(y: -4.28f, hide: "Retracter SkinOpening");
		// Start heights of both retractors, against which the 0.7 moves are checked.
		float top = Y(t.Retracter1), bottom = Y(t.Retracter2);
		Missed(t);
		DragTo(t, t.Pointer);
		// The first drop places only the upper retractor. A second drop 1.05 s later places the
		// lower one, opens the skin and hides the tool's mesh, and 0.8 s later the two retractors
		// have moved 0.7 down and 0.7 up.
		Release();
		Assert.True(t.Retracter1.activeSelf && !t.Retracter2.activeSelf);
		Run(1.05f);
		DragTo(t, t.Pointer);
		Release();
		Run(0.05f);
		Assert.True(t.Retracter2.activeSelf && t.SkinOpening.activeSelf && !t.GetComponent<MeshRenderer>().enabled);
		Run(0.8f);
		Assert.True(Math.Abs(Y(t.Retracter1) - (top - 0.7f)) < 1e-4 && Math.Abs(Y(t.Retracter2) - (bottom + 0.7f)) < 1e-4);
		Assert.True(t.Baloons.activeSelf && t.StarParticle.activeSelf && !t.Cut.activeSelf && t.GetComponent<DragLRetractor>() == null);
		Run(0.5f);
		Assert.Equal(2.55f, X(t.Next));
	}

	[Fact]
	public void J76_DragPinPicker_drops_every_pin_on_the_tray()
	{
		DragPinPicker t = Tool<DragPinPicker>(y: -4.11f, hide: "PickerAfterPick NextTool", setup: p =>
		{
			// The tray is moved to (-5, 1) with its children hidden, so each child can be checked
			// as the matching pin lands.
			p.Tray.transform.position = new Vector3(-5, 1, 0);
			HideKids(p.Tray);
		});
		Missed(t);
		// For each of the three pins: press the tool, touch the pin after 0.55 s to pick it, then
		// drop it over the tray, where the matching tray child shows. After all three, the tool,
		// the tray and the pins are destroyed.
		for (int i = 0; i < 3; i++)
		{
			Host.Press(t.transform.position);
			Run(0.55f);
			Over(Kid(t.Pins, i));
			Assert.True(t.PickerAfterPick.activeSelf && !Kid(t.Pins, i).activeSelf && !Shown(t.Pointers, i));
			Over(t.Tray);
			Release();
			Assert.True(Shown(t.Tray, i) && !t.PickerAfterPick.activeSelf);
			Run(0.6f);
		}
		Assert.True(t.StarParticles.activeSelf && t.NextTool.activeSelf && X(t.NextTool) == 0);
		Assert.True(t.gameObject == null && t.Tray == null && t.Pins == null);
	}

	[Fact]
	public void J77_DragThorascope_goes_back_to_the_operation()
	{
		DragThorascope t = Tool<DragThorascope>(y: -4.17f);
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		// The drop snaps the thoracoscope to (-0.78, 0.49), and a second later the Operation scene
		// is loaded.
		Assert.True(t.StarParticles.activeSelf && t.transform.position == new Vector3(-0.78f, 0.49f, 0));
		Run(1);
		Assert.Equal("LoadScene Operation", Host.Log[^1]);
	}

	[Fact]
	public void J78_VeinRotate_fixes_veins_2_and_4()
	{
		VeinRotate two = Tool<VeinRotate>(kids: 4, setup: v => { v.Id = 2; HideKids(v.Veins); });
		// The assertions after pressing the copy read two's clips and veins, so both tools work on
		// the same ones; the copy gets Id 4 and sits at (3, -4).
		VeinRotate four = UnityEngine.Object.Instantiate(two.gameObject).GetComponent<VeinRotate>();
		(four.Id, four.transform.position) = (4, new Vector3(3, -4, 0));
		Host.Press(two.transform.position);
		Release();
		Run(0.7f);
		// Vein 2 hides clips 0 and 1 and shows vein 0 with stars, leaving clip 2. Balloons wait
		// until vein 4 also hides clips 2 and 3 and shows vein 1, and the next button then reaches
		// x 2.55.
		Assert.True(!Shown(Kid(two.Clips, 0), 0) && !Shown(Kid(two.Clips, 1), 0) && Shown(two.Veins, 0) && two.StarParticles.activeSelf);
		Assert.True(Shown(Kid(two.Clips, 2), 0) && !two.Baloons.activeSelf && !two.GetComponent<BoxCollider>().enabled);
		Host.Press(four.transform.position);
		Release();
		Run(0.7f);
		Assert.True(!Shown(Kid(two.Clips, 2), 0) && !Shown(Kid(two.Clips, 3), 0) && Shown(two.Veins, 1) && two.Baloons.activeSelf);
		Run(0.5f);
		Assert.Equal(2.55f, X(two.Next));
	}

	[Fact]
	public void J79_ScaleTo_pulses_between_its_bounds_while_enabled()
	{
		ScaleTo s = Effect<ScaleTo>();
		(s.ScaleDown, s.ScaleUp, s.Speed) = (0.8f, 1, 0.01f);
		float low = 1, high = 0;
		for (int frame = 0; frame < 100; frame++)
		{
			Host.Frame();
			(low, high) = (Math.Min(low, s.transform.localScale.x), Math.Max(high, s.transform.localScale.x));
		}
		Assert.InRange(low, 0.79f, 0.801f);
		Assert.InRange(high, 1f, 1.015f);
		// Once disabled, the component leaves the scale unchanged for half a second.
		s.enabled = false;
		Vector3 still = s.transform.localScale;
		Run(0.5f);
		Assert.Equal(still, s.transform.localScale);
	}

	[Fact]
	public void J80_RotationItween_turns_to_180_and_back()
	{
		// Turns to 180 and back once a second: 180 at 1 s, 0 at 2 s and 180 at 3 s.
		RotationItween r = Effect<RotationItween>();
		Run(1);
		Turned(r.gameObject, 180);
		Run(1);
		Turned(r.gameObject, 0);
		Run(1);
		Turned(r.gameObject, 180);
	}

	[Fact]
	public void J81_ItweenEffect_wobbles_between_minus_8_and_8()
	{
		// Wobbles every half second: -8, then 8, then -8.
		ItweenEffect w = Effect<ItweenEffect>();
		Run(0.5f);
		Turned(w.gameObject, -8);
		Run(0.5f);
		Turned(w.gameObject, 8);
		Run(0.5f);
		Turned(w.gameObject, -8);
	}

	[Fact]
	public void J82_DropDownThenAnnimate_drops_in_then_pulses()
	{
		DropDownThenAnnimate d = Effect<DropDownThenAnnimate>(2, 1);
		// Starts between 6.5 and 7 units up and lands on its set spot (2, 1) within 0.7 s. The x
		// scale is then 0.9 a second later and 1 after another second, to two decimals.
		Assert.InRange(Y(d.gameObject), 6.5f, 7);
		Run(0.7f);
		Assert.Equal(new Vector3(2, 1, 0), d.transform.position);
		Run(1);
		Assert.Equal(0.9f, d.transform.localScale.x, 2);
		Run(1);
		Assert.Equal(1, d.transform.localScale.x, 2);
	}

	[Fact]
	public void J83_BaloonParticle_rises()
	{
		BaloonParticle b = Effect<BaloonParticle>(1, -5);
		// Rises at a steady rate: from -5 to 5.9 at 0.75 s (checked to one decimal) and to 16.8 at
		// 1.5 s. That is 10.9 units per 0.75 s, about 14.5 per second.
		Run(0.75f);
		Assert.Equal(5.9f, Y(b.gameObject), 1);
		Run(0.75f);
		Assert.Equal(16.8f, Y(b.gameObject));
	}
}
