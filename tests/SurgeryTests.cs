// Jobs J57 to J70: bone, screw, drill, cutting and suction tools.
using UnityEngine;
using Xunit;

public class SurgeryTests : Scene
{

	/// <summary>Presses on the tool, waits for the tray to come in, then drags onto each target in turn.</summary>
	static void Carry(Component tool, params GameObject[] targets)
	{
		// The 0.75 s hold with the pointer pressed gives the tray time to come in before the
		// pointer moves onto any target.
		Host.Press(tool.transform.position);
		Run(0.75f);
		foreach (GameObject target in targets)
		{
			Over(target);
		}
	}

	[Fact]
	public void J57_BoneDrag_thirteen_bones_fill_the_tray()
	{
		// SkinCuttingmainScript is built after BoneCount is set to 5, and it resets the count to
		// 0, so the 13 bones below count up from zero.
		GameManager.Instance.BoneCount = 5;
		Tool<SkinCuttingmainScript>(30, 30);
		// kids 13 with depth 1 gives the Tray thirteen childless slots. Xpos and Ypos are set to
		// the rest point where Tool placed the bone, and the tray is moved to (-5, 1), far from
		// it.
		BoneDrag first = Tool<BoneDrag>(kids: 13, depth: 1, hide: "NextButton", setup: b =>
		{
			(b.Xpos, b.Ypos) = (0, -4);
			b.Tray.transform.position = new Vector3(-5, 1, 0);
			HideKids(b.Tray);
		});
		Missed(first);
		BoneDrag[] bones = new BoneDrag[13];
		for (int i = 0; i < 13; i++)
		{
			// Clones are made after Missed, so each starts from the first bone's rest state. child
			// picks the tray slot that should show when that bone is dropped.
			bones[i] = i == 0 ? first : Object.Instantiate(first.gameObject).GetComponent<BoneDrag>();
			bones[i].child = i;
		}
		for (int i = 0; i < 13; i++)
		{
			Carry(bones[i], first.Tray);
			Release();
			// NextButton starts hidden and should appear only when the thirteenth bone (i == 12)
			// lands; each dropped bone hides itself.
			Assert.True(Shown(first.Tray, i) && !bones[i].gameObject.activeSelf && first.NextButton.activeSelf == (i == 12));
		}
		Assert.True(first.BaloonPart.activeSelf && Logged("AllBonesPicked"));
		Run(0.7f);
		// After 0.7 s the tray is expected back at x -5, where setup placed it.
		Assert.Equal(-5, X(first.Tray));
	}

	[Fact]
	public void J58_PickerDrag_carries_the_bone_stuff_to_the_tray()
	{
		// The hide word "Bone" hides both BonePieces and BoneTexture. Child 0's collider is turned
		// off so it does not catch the press. The tray sits at (-5, 1).
		PickerDrag t = Tool<PickerDrag>(0.05f, -3.95f, kids: 13, depth: 1, hide: "Bone", setup: p =>
		{
			p.transform.GetChild(0).GetComponent<BoxCollider>().enabled = false;
			p.Tray.transform.position = new Vector3(-5, 1, 0);
			HideKids(p.Tray);
		});
		Missed(t);
		Carry(t, t.PickerStuff1);
		Assert.True(t.BonePieces.activeSelf && t.BoneTexture.activeSelf && !t.PickerStuff1.activeSelf && !t.SkinAfter.activeSelf);
		// While the picker still holds the pieces, the collider on BonePieces child 12 is off; it
		// should come back on only after the drop on the tray.
		Assert.False(Kid(t.BonePieces, 12).GetComponent<BoxCollider>().enabled);
		Over(t.Tray);
		Release();
		Assert.True(Shown(t.Tray, 0) && Kid(t.BonePieces, 12).GetComponent<BoxCollider>().enabled && !Shown(t.gameObject, 0));
		Run(0.75f);
		// 0.75 s after the drop, the star particles show and both tray and picker should have
		// moved to x -7.
		Assert.True(t.StarParticles.activeSelf && X(t.Tray) == -7 && X(t.gameObject) == -7);
	}


	[Fact]
	public void J59_Picker2Drag_lays_the_skin_back()
	{
		// The three hide words leave PickerStuff1, skinLayer and needle hidden until the picker
		// brings them.
		Picker2Drag t = Tool<Picker2Drag>(0.05f, -3.95f, hide: "PickerStuff1 skinLayer needle", setup: p => p.Tray.transform.position = new Vector3(-5, 1, 0));
		Missed(t);
		Carry(t, t.Tray);
		// Reaching the tray moves the piece: tray child 0 is hidden, the picker's child 0 is
		// shown, and PickerStuff1 appears as the next target.
		Assert.True(t.PickerStuff1.activeSelf && !Shown(t.Tray, 0) && Shown(t.gameObject, 0));
		Over(t.PickerStuff1);
		Release();
		Assert.True(t.skinLayer.activeSelf && !t.Screws.activeSelf && !t.SkinAfter.activeSelf && !t.PickerStuff1.activeSelf);
		Run(0.75f);
		Assert.True(t.StarParticles.activeSelf && t.needle.activeSelf && X(t.needle) == -0.2f);
	}

	[Fact]
	public void J60_SteelPlateDrag_places_the_plate()
	{
		SteelPlateDrag t = Tool<SteelPlateDrag>(-0.318f, -3.894f, hide: "Screw");
		Missed(t);
		DragTo(t, t.Tray);
		Release();
		// The plate should snap to (-0.32, 2.16), and its BoxCollider should be removed so it
		// cannot be dragged again.
		Assert.Equal(new Vector3(-0.32f, 2.16f, 0), t.transform.position);
		Assert.True(t.StarParticles.activeSelf && t.Screw.activeSelf && t.GetComponent<BoxCollider>() == null);
		Run(0.5f);
		Assert.Equal(-0.12f, X(t.Screw));
	}

	[Fact]
	public void J61_DragDrill_drills_ten_holes_in_order()
	{
		// Flat scales every hole to zero. Each drop followed by 2.1 s should open exactly the next
		// hole, leaving the following one at 0.
		DragDrill t = Tool<DragDrill>(y: -4.13f, kids: 10, depth: 1, setup: d => Flat(d.Holes));
		Missed(t);
		for (int i = 0; i < 10; i++)
		{
			DragTo(t, t.Pointer);
			Release();
			Run(2.1f);
			Assert.True(ScaleX(t.Holes, i) == 1 && (i == 9 || ScaleX(t.Holes, i + 1) == 0));
		}
		Run(0.5f);
		// After the tenth hole, the rod comes to x 0 and the drill object is destroyed, which
		// makes the Unity == null check true.
		Assert.True(t.StarParticle.activeSelf && X(t.Rod) == 0 && t.gameObject == null);
	}

	[Fact]
	public void J62_DragRod_places_the_rod()
	{
		DragRod t = Tool<DragRod>(y: -4.13f, hide: "Screw");
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		Assert.Equal(new Vector3(0, -1.18f, 0), t.transform.position);
		// After the drop the rod should snap to (0, -1.18), with sorting order 7 to draw it above
		// its neighbours.
		Assert.True(t.GetComponent<tk2dSprite>().SortingOrder == 7 && t.StarParticles.activeSelf && t.Screw.activeSelf);
		Run(0.5f);
		Assert.Equal(0, X(t.Screw));
	}

	[Fact]
	public void J63_DragScrew_places_six_screws()
	{
		// Setup hides all six screws, and each drop with its 0.75 s wait shows the next one, in
		// child order.
		DragScrew t = Tool<DragScrew>(y: -4.13f, kids: 6, depth: 1, setup: d => HideKids(d.Screw));
		Missed(t);
		for (int i = 0; i < 6; i++)
		{
			DragTo(t, t.Pointer);
			Release();
			Run(0.75f);
			Assert.True(Shown(t.Screw, i) && (i == 5 || !Shown(t.Screw, i + 1)));
		}
		Assert.Equal(0, X(t.ScrewDriver));
	}

	[Fact]
	public void J64_DragScrew1_places_three_ports()
	{
		DragScrew1 t = Tool<DragScrew1>(y: -4.13f, setup: d => HideKids(d.Ports));
		Missed(t);
		for (int i = 0; i < 3; i++)
		{
			DragTo(t, t.Pointer);
			Release();
			Run(0.75f);
			Assert.True(Shown(t.Ports, i));
		}
		Assert.True(t.StarParticle.activeSelf && X(t.ThoraScop) == 0 && t.gameObject == null);
	}

	[Fact]
	public void J65_DragScrewDriver_tightens_six_screws()
	{
		// Each drop shows ScrewDriverAnim while screw i is still visible; after 3.25 s that screw
		// is swapped for its tightened version.
		DragScrewDriver t = Tool<DragScrewDriver>(y: -3.89f, kids: 6, depth: 1, hide: "ScrewDriverAnim Next", setup: d => HideKids(d.ScrewAfterTigt));
		Missed(t);
		for (int i = 0; i < 6; i++)
		{
			DragTo(t, t.Pointer);
			Release();
			Assert.True(t.ScrewDriverAnim.activeSelf && Shown(t.Screw, i));
			Run(3.25f);
			Assert.True(!Shown(t.Screw, i) && Shown(t.ScrewAfterTigt, i));
		}
		Run(0.5f);
		// Both the tool and ScrewDriverAnim are expected to be destroyed once the sixth screw is
		// done, and Next is brought to x 0.
		Assert.True(t.StarParticle.activeSelf && t.Next.activeSelf && X(t.Next) == 0 && t.gameObject == null && t.ScrewDriverAnim == null);
	}

	[Fact]
	public void J66_DragHook_holds_the_skin()
	{
		// SkinToHold starts flat (y scale 0), and the Pointer is moved to (0.5, -0.7) before the
		// drag so the hook has a fixed target.
		DragHook t = Tool<DragHook>(y: -3.89f, setup: d => d.SkinToHold.transform.localScale = new Vector3(1, 0, 1));
		t.Pointer.transform.position = new Vector3(0.5f, -0.7f, 0);
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		Run(1);
		Assert.True(t.SkinToHold.transform.localScale.y == 1 && t.StarParticles.activeSelf);
		Run(0.5f);
		Assert.Equal(0, X(t.Scalpel));
	}

	[Fact]
	public void J67_DragSkinCutter_cuts_for_seven_seconds()
	{
		// The Animator is turned off in setup, so finding it on after the drop shows the cut
		// started.
		DragSkinCutter t = Tool<DragSkinCutter>(y: -4.28f, setup: d => d.GetComponent<Animator>().enabled = false);
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		Assert.True(t.GetComponent<Animator>().enabled);
		Run(4);
		// Sorting order 14 is checked at 4 s; the particles appear and the Animator stops by 7 s.
		Assert.Equal(14, t.GetComponent<tk2dSprite>().SortingOrder);
		Run(3);
		Assert.True(t.StarParticles.activeSelf && !t.GetComponent<Animator>().enabled);
		Run(1);
		// One second later, the skin layer, hook and held skin should move to x 9, and the suction
		// tool to x 0.
		Assert.Equal(new[] { 9f, 9f, 9f, 0f }, new[] { X(t.SkinLayer), X(t.Hook), X(t.SkinToHold), X(t.Suction) });
	}

	[Fact]
	public void J68_DragSuctionGun_drains_the_water()
	{
		DragSuctionGun t = Tool<DragSuctionGun>(y: -4.17f);
		Missed(t);
		DragTo(t, t.Pointer);
		// The gun snaps to (0.76, -0.46) as soon as it is over the pointer, before it is released.
		Assert.Equal(new Vector3(0.76f, -0.46f, 0), t.transform.position);
		Release();
		Run(0.9f);
		// The water is still full 0.9 s after release and should be drained (y scale 0) 4.35 s
		// later.
		Assert.Equal(1, t.Water.transform.localScale.y);
		Run(4.35f);
		Assert.Equal(0, t.Water.transform.localScale.y);
		Run(2);
		Assert.True(t.StarParticles.activeSelf && t.Baloons.activeSelf);
		Run(1);
		Assert.Equal(2.52f, X(t.Next));
	}

	[Fact]
	public void J69_DragScalpel_cuts_then_leaves()
	{
		DragScalpel t = Tool<DragScalpel>(y: -3.95f, setup: d => d.GetComponent<Animator>().enabled = false);
		t.Pointer.transform.position = new Vector3(0.5f, 1, 0);
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		Assert.True(t.GetComponent<Animator>().enabled);
		Run(6.75f);
		// 6.75 s after release the scalpel has stopped, returned to its rest point (0, -3.95) and
		// faded LineEffect below 0.3 alpha; 0.6 s later it is destroyed.
		Assert.True(!t.GetComponent<Animator>().enabled && t.transform.position == new Vector3(0, -3.95f, 0) && Alpha(t.LineEffect) < 0.3f);
		Run(0.6f);
		Assert.True(t.gameObject == null);
	}

	[Fact]
	public void J70_DragScalpel1_makes_three_cuts()
	{
		// Flat scales all three cuts to zero, so each pass must grow exactly cut i to full width
		// within 1.25 s.
		DragScalpel1 t = Tool<DragScalpel1>(y: -4.24f, setup: d => Flat(d.Cut));
		Missed(t);
		for (int i = 0; i < 3; i++)
		{
			DragTo(t, t.Pointer);
			Release();
			Run(1.25f);
			Assert.Equal(1, ScaleX(t.Cut, i));
		}
		Assert.True(t.StarParticle.activeSelf);
		Run(0.5f);
		Assert.Equal(0, X(t.Port));
	}
}
