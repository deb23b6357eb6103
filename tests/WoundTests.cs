// Jobs J41 to J56: wound, foam, stitch and bandage tools.
using UnityEngine;
using Xunit;

public class WoundTests : Scene
{

	/// <summary>Holds the tool on each child of parent in turn for the seconds given, then lets go.</summary>
	static void Rub(Component tool, GameObject parent, float seconds)
	{
		// The press stays down the whole time, so the tool moves from child to child without
		// letting go, spending the given seconds on each.
		Host.Press(tool.transform.position);
		for (int i = 0; i < parent.transform.childCount; i++)
		{
			Host.Move(Kid(parent, i).transform.position);
			Run(seconds);
		}
		Release();
	}

	[Fact]
	public void J41_DragCreame_heals_three_wounds_then_covers_with_the_blanket()
	{
		// Blanket starts hidden. Each of the three wounds must fade to alpha 0 within 2.8 s of a
		// drop.
		DragCreame t = Tool<DragCreame>(y: -4.04f, hide: "Blanket");
		Missed(t);
		for (int i = 0; i < 3; i++)
		{
			tk2dSprite wound = Kid(t.Wound, i).GetComponent<tk2dSprite>();
			DragTo(t, wound.gameObject);
			Release();
			Run(2.8f);
			Assert.True(wound.color.a <= 0);
		}
		// After the third wound the Wound parent is destroyed and the blanket shown; the tool is
		// gone one second later.
		Assert.True(t.StarParticles.activeSelf && t.Blanket.activeSelf && t.Wound == null);
		Run(1);
		Assert.Equal(0, X(t.Blanket));
		Assert.True(t.gameObject == null);
	}

	[Fact]
	public void J42_DragIceBag_shrinks_three_bumps()
	{
		DragIceBag t = Tool<DragIceBag>(y: -4.14f);
		Missed(t);
		// Holding over bump 0 for 0.6 s should shrink it to about 0.712. The bag is then released
		// for 0.4 s before Rub gives each bump 1.4 s.
		Host.Press(t.transform.position);
		Host.Move(Kid(t.bumps, 0).transform.position);
		Run(0.6f);
		Assert.Equal(0.712f, ScaleX(t.bumps, 0), 3);
		Release();
		Run(0.4f);
		Rub(t, t.bumps, 1.4f);
		Run(1);
		Assert.Equal(0, X(t.NextTool));
		Assert.True(t.StarParticles.activeSelf && t.bumps == null && t.gameObject == null);
	}

	[Fact]
	public void J43_DragInjSuck_drains_four_wounds()
	{
		// kids: 4 gives Wounds four children. Filler starts empty (y scale 0), and Droper stays
		// hidden until the last wound is drained.
		DragInjSuck t = Tool<DragInjSuck>(kids: 4, hide: "Droper", setup: d => d.Filler.transform.localScale = new Vector3(1, 0, 1));
		Missed(t);
		for (int i = 0; i < 4; i++)
		{
			DragTo(t, Kid(t.Wounds, i));
			Release();
			Run(1);
			// One second into each wound the filler is checked to be near half full, a range
			// rather than an exact value.
			Assert.InRange(t.Filler.transform.localScale.y, 0.4f, 0.6f);
			Run(1.4f);
			Assert.Equal(0, ScaleX(t.Wounds, i));
		}
		Assert.True(t.Droper.activeSelf && t.StarParticles.activeSelf);
		Run(0.1f);
		Assert.Equal(0, X(t.Droper));
		Assert.True(t.gameObject == null);
	}

	[Fact]
	public void J44_DragMachine_shrinks_every_wound()
	{
		DragMachine t = Tool<DragMachine>(y: -4.08f);
		Missed(t);
		// Rub holds 1.5 s on each wound child; once they are all shrunk, the Wound parent and the
		// pointers are destroyed.
		Rub(t, t.Wound, 1.5f);
		Assert.True(t.StarParticles.activeSelf && t.Wound == null);
		Run(1);
		Assert.Equal(0, X(t.NextTool));
		Assert.True(t.gameObject == null && t.Pointers == null);
	}

	[Fact]
	public void J45_DragTube_treats_three_germs()
	{
		// Each germ's child 0 starts scaled to zero. It should grow to 1 by 1.85 s after a drop,
		// and the germ itself shrinks to 0 about a second later.
		DragTube t = Tool<DragTube>(setup: d => { for (int i = 0; i < 3; i++) Kid(Kid(d.Germs, i), 0).transform.localScale = Vector3.zero; });
		Missed(t);
		for (int i = 0; i < 3; i++)
		{
			DragTo(t, Kid(t.Germs, i));
			Release();
			Run(1.85f);
			Assert.Equal(1, Kid(t.Germs, i).transform.GetChild(0).localScale.x);
			Run(1.05f);
			Assert.Equal(0, ScaleX(t.Germs, i));
		}
		Assert.True(t.StarParticles.activeSelf && X(t.NextTool) == 0);
		Assert.True(t.gameObject == null && t.Germs == null && t.Pointers == null);
	}

	[Fact]
	public void J46_GermSmashing_the_eighth_germ_brings_the_hook()
	{
		// The first germ plus seven clones are put under Germs at x = 2i - 7, for example -7 for i
		// = 0 and 7 for i = 7, so no two taps hit the same germ.
		GermSmashing first = Tool<GermSmashing>(kids: 0);
		for (int i = 0; i < 8; i++)
		{
			GameObject germ = i == 0 ? first.gameObject : Object.Instantiate(first.gameObject);
			germ.transform.parent = first.Germs.transform;
			germ.transform.position = new Vector3(2 * i - 7, 0, 0);
		}
		for (int i = 0; i < 8; i++)
		{
			Assert.False(first.StarParticle.activeSelf);
			GameObject germ = Kid(first.Germs, i);
			// A press and release on one spot counts as a tap. The germ should be about half size
			// after 0.25 s and inactive 0.3 s later.
			Host.Press(germ.transform.position);
			Release();
			Run(0.25f);
			Assert.InRange(germ.transform.localScale.x, 0.4f, 0.6f);
			Run(0.3f);
			Assert.False(germ.activeSelf);
		}
		// Only after the eighth germ should the star particles show and the GermSound source be
		// disabled.
		Assert.True(first.StarParticle.activeSelf && !first.GermSound.GetComponent<AudioSource>().enabled);
		Run(0.5f);
		Assert.Equal(0, X(first.Hook));
	}

	[Fact]
	public void J47_Germ_turns_back_at_the_edge_markers()
	{
		// Four named marker props are placed 2 units from the origin on each side. The germ starts
		// just inside the top-right corner with no children.
		Prop("xMax", 2);
		Prop("xMin", -2);
		Prop("yMax", 0, 2);
		Prop("yMin", 0, -2);
		Germ germ = Tool<Germ>(1.99f, 1.99f, 0);
		for (int frame = 0; frame < 600; frame++)
		{
			Host.Frame();
			// Over 600 frames the germ must stay within 0.1 of the markers on both axes, and it
			// must have moved from where it started.
			Assert.InRange(X(germ.gameObject), -2.1f, 2.1f);
			Assert.InRange(Y(germ.gameObject), -2.1f, 2.1f);
		}
		Assert.NotEqual(1.99f, X(germ.gameObject));
	}

	[Fact]
	public void J48_DragTissue_wipes_every_ear_foam_piece()
	{
		DragTissue t = Tool<DragTissue>(-0.09f, 0.74f);
		Missed(t);
		Rub(t, t.EarFoam, 2.3f);
		// After 2.3 s on each piece, piece 2 should be inactive and piece 0 faded to alpha 0.2 or
		// less.
		Assert.True(!Kid(t.EarFoam, 2).activeSelf && Alpha(Kid(t.EarFoam, 0)) <= 0.2f);
		Assert.True(t.Baloons.activeSelf && t.StarParticles.activeSelf);
		Run(0.6f);
		Assert.Equal(2.55f, X(t.Next));
		Assert.True(t.TissueBox == null);
	}

	[Fact]
	public void J49_DragTissue1_wipes_the_blood()
	{
		DragTissue1 t = Tool<DragTissue1>(-0.09f, 0.74f, hide: "NextTool");
		Missed(t);
		// The tissue stays held over the blood for 2.3 s before release, so the wipe happens
		// during the hold.
		DragTo(t, t.Blood);
		Run(2.3f);
		Release();
		Assert.True(!t.Blood.activeSelf && Alpha(t.Blood) <= 0.2f && t.StarParticles.activeSelf && t.NextTool.activeSelf);
		Run(0.6f);
		Assert.Equal(0, X(t.NextTool));
		Assert.True(t.TissueBox == null && t.DustPointer == null);
	}

	[Fact]
	public void J50_J51_DragSpray_foams_then_DragRazor_shaves()
	{
		// The razor is built and checked first, then parked at x 8 and deactivated so the spray
		// can bring it in. The spray's foam and Razor fields are pointed at the razor's own
		// objects.
		DragRazor razor = Tool<DragRazor>(0, -4.07f, hide: "Tissue");
		Missed(razor);
		razor.transform.position = new Vector3(8, -4.07f, 0);
		razor.gameObject.SetActive(false);
		DragSpray spray = Tool<DragSpray>(0, -3.21f, setup: s =>
		{
			(s.foam, s.Razor) = (razor.foam, razor.gameObject);
			// The three foam renderers are turned off so spraying, not setup, is what shows them.
			for (int i = 0; i < 3; i++) Kid(s.foam, i).GetComponent<MeshRenderer>().enabled = false;
		});
		Missed(spray);
		Rub(spray, spray.foam, 0.1f);
		Assert.True(spray.StarParticles.activeSelf && razor.gameObject.activeSelf && Kid(spray.Hairs, 0).activeSelf);
		// Right after spraying, foam piece 2 is visible but its collider is off, and Earfoam is
		// still partway through growing.
		Assert.True(Kid(spray.foam, 2).GetComponent<MeshRenderer>().enabled && !Kid(spray.foam, 2).GetComponent<BoxCollider>().enabled);
		Assert.InRange(Kid(spray.Earfoam, 0).transform.localScale.x, 0.1f, 0.9f);
		Run(0.6f);
		// After 0.6 s, the foam and Earfoam should be at full scale and the razor should have
		// arrived at x 0; the hairs are hidden and the spray destroyed.
		Assert.True(ScaleX(spray.foam, 2) == 1 && Kid(spray.Earfoam, 0).transform.localScale.x == 1 && X(razor.gameObject) == 0);
		Assert.True(!Kid(spray.Hairs, 0).activeSelf && spray.gameObject == null);
		// The razor then shaves the same foam objects the spray filled.
		Rub(razor, razor.foam, 0.1f);
		Assert.True(razor.StarParticles.activeSelf && razor.Tissue.activeSelf);
		Run(0.6f);
		Assert.Equal(0, X(razor.Tissue));
		Assert.True(razor.foam == null && razor.gameObject == null);
	}
	[Fact]
	public void J52_DragBandage_lays_three_strips_then_shows_the_buttons()
	{
		// The hide words hide Backbutton ("button") and NextButton ("Button"). The strips are
		// flattened after Tool, so start-up has already run.
		DragBandage t = Tool<DragBandage>(y: -4.09f, hide: "button Button");
		for (int i = 0; i < 3; i++) t.BanApply.transform.GetChild(i).localScale = new Vector3(1, 0, 1);
		Drag(t, 5, 0);
		Release();
		Run(0.3f);
		Assert.Equal(new Vector3(0, -4.09f, 0), t.transform.position);
		for (int i = 0; i < 3; i++)
		{
			DragTo(t, t.Pointer);
			Release();
			Run(2.3f);
			Assert.Equal(1, t.BanApply.transform.GetChild(i).localScale.y);
		}
		Assert.True(t.Backbutton.activeSelf && t.NextButton.activeSelf && t.Baloons.activeSelf && t.StarParticle.activeSelf);
		Run(1);
		Assert.Equal(2.52f, X(t.NextButton));
		// Only the DragBandage component is removed; the bandage object itself stays.
		Assert.Null(t.GetComponent<DragBandage>());
	}

	[Fact]
	public void J53_DragBandage1_lays_three_strips_at_their_spots()
	{
		DragBandage1 t = Tool<DragBandage1>(y: -4.09f, setup: d => { for (int i = 0; i < 3; i++) Kid(d.BanApply, i).transform.localScale = new Vector3(1, 0, 1); });
		Missed(t);
		// Each drop snaps the bandage to its own spot, in this order, while it is still held.
		Vector3[] spots = { new Vector3(1.11f, 2.23f, 0), new Vector3(-0.71f, 0.97f, 0), new Vector3(1.57f, 0.4f, 0) };
		for (int i = 0; i < 3; i++)
		{
			DragTo(t, t.Pointer);
			Assert.Equal(spots[i], t.transform.position);
			Release();
			Run(1.3f);
			Assert.Equal(1, Kid(t.BanApply, i).transform.localScale.y);
		}
		Run(1);
		Assert.True(t.Baloons.activeSelf && t.StarParticle.activeSelf && X(t.NextButton) == 2.52f);
	}

	[Fact]
	public void J54_WoundBandage_covers_the_wound()
	{
		WoundBandage t = Tool<WoundBandage>(y: -3.99f, hide: "BandageApply Next");
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		Assert.True(t.BandageApply.activeSelf && !t.GetComponent<MeshRenderer>().enabled);
		Run(1);
		Assert.True(t.Baloons.activeSelf && t.Next.activeSelf && !t.Skin.activeSelf && !t.Wound.activeSelf && !t.Stitches.activeSelf && t.gameObject == null);
	}

	[Fact]
	public void J55_NeedelScript_stitches_three_wounds()
	{
		// kids 4 gives each wound four children. Stitch k should show child k % 3 + 1 of wound k /
		// 3 and hide child k % 3; stitch 4, for example, shows wound 1's child 2 and hides its
		// child 1.
		NeedelScript t = Tool<NeedelScript>(y: -4.35f, kids: 4, hide: "Bandage", setup: n => HideKids(Kid(n.WoundS, 0), Kid(n.WoundS, 1), Kid(n.WoundS, 2)));
		t.NeedelPoint.transform.position = new Vector3(1.5f, 2.3f, 0);
		Missed(t);
		for (int stitch = 0; stitch < 9; stitch++)
		{
			DragTo(t, t.NeedelPoint);
			Release();
			Run(1.05f);
			Assert.Equal(stitch + 1, t.count);
			Assert.True(Shown(Kid(t.WoundS, stitch / 3), stitch % 3 + 1) && !Shown(Kid(t.WoundS, stitch / 3), stitch % 3));
		}
		// After nine stitches the needle object is inactive rather than destroyed, and Bandage
		// appears.
		Assert.True(t.StarParticles.activeSelf && !t.gameObject.activeSelf && t.Bandage.activeSelf);
		Run(0.7f);
		Assert.Equal(0, X(t.Bandage));
	}

	[Fact]
	public void J56_NeedleScript_makes_eight_stitches()
	{
		NeedleScript t = Tool<NeedleScript>(y: -4.07f, kids: 8, hide: "Bandage", setup: n => HideKids(n.Stitches));
		Missed(t);
		for (int stitch = 0; stitch < 8; stitch++)
		{
			DragTo(t, t.Pointer);
			Release();
			// The animator should enter RotateNeedle as soon as the needle is released, before any
			// wait.
			Assert.Equal("RotateNeedle", t.GetComponent<Animator>().state);
			Run(1);
			Assert.True(Shown(t.Stitches, stitch));
			// The extra 0.3 s lets each stitch finish before the next drag starts.
			Run(0.3f);
		}
		Assert.True(!t.backbutton.activeSelf && t.Bandage.activeSelf);
		Run(1);
		Assert.Equal(0, X(t.Bandage));
	}
}
