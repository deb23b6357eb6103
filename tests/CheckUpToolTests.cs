// Jobs J26 to J40: check-up and treatment tools.
using System.Linq;
using UnityEngine;
using Xunit;

public class CheckUpToolTests : Scene
{

	[Fact]
	public void J26_DragThermometer_takes_the_temperature()
	{
		DragThermometer t = Tool<DragThermometer>(y: -4.35f, hide: "Anim", setup: d => HideKids(d.SadFace));
		t.Pointer.transform.position = new Vector3(0.9f, 1.7f, 0);
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		// On the drop, the thermometer animation and the sad face show and the pointer goes. 3 s
		// later the happy face replaces the sad one and stars show; one more second moves the tool
		// to x -8 and brings the stethoscope to x 0.
		Assert.True(t.ThermoAnim.activeSelf && Shown(t.SadFace, 0) && !Shown(t.HappyFace, 0) && !t.Pointer.activeSelf);
		Run(3);
		Assert.True(!t.ThermoAnim.activeSelf && !Shown(t.SadFace, 0) && Shown(t.HappyFace, 0) && t.StarParticle.activeSelf);
		Run(1);
		Assert.Equal(-8, X(t.gameObject));
		Assert.Equal(0, X(t.StethoScop));
	}

	[Fact]
	public void J27_StethoScript_listens_to_the_heart()
	{
		StethoScript t = Tool<StethoScript>(y: -4.39f, hide: "Point");
		Missed(t);
		DragTo(t, t.StethoPoint);
		Release();
		// The machine reaches x 2.26 by 0.85 s. At 1.1 s the heart child plays its sound while
		// scaled below 0.95. By 5.9 s the sound stops and stars show, and a second later the BP
		// machine is at x 0 and this tool is inactive.
		Run(0.85f);
		Assert.Equal(2.26f, X(t.StethoMachine));
		Run(0.25f);
		GameObject heart = Kid(t.StethoMachine, 0);
		Assert.True(heart.GetComponent<AudioSource>().enabled && heart.transform.localScale.x < 0.95f);
		Run(4.8f);
		Assert.True(t.StarParticle.activeSelf && !heart.GetComponent<AudioSource>().enabled);
		Run(1);
		Assert.Equal(0, X(t.BPMachine));
		Assert.False(t.gameObject.activeSelf);
	}

	[Fact]
	public void J28_DragBpMachine_measures_the_pressure()
	{
		// Character 1 puts the machine at (2.01, 0.19), one of the three spots listed in the
		// pointer test below.
		GameManager.Instance.characterID = 1;
		DragBpMachine t = Tool<DragBpMachine>(y: -4.14f, hide: "BpMachine");
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		Assert.True(t.BpMachine.activeSelf && !t.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(new Vector3(2.01f, 0.19f, 0), t.BpMachine.transform.position);
		// Eight ShowBpAnim calls half a second apart, then one more second, finish the reading.
		// Stars show, the machine hides, the tool's mesh returns and the cotton comes to x 0.
		for (int i = 0; i < 8; i++)
		{
			t.ShowBpAnim();
			Run(0.5f);
		}
		Run(1);
		Assert.True(t.StarParticle.activeSelf && !t.BpMachine.activeSelf && t.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(0, X(t.Cotton));
	}

	[Fact]
	public void J28_J33_J35_J37_pointer_spots_follow_the_character()
	{
		// Machine spots indexed by characterID 0, 1 and 2.
		Vector3[] machine = { new Vector3(1.84f, 0.765f, 0), new Vector3(2.01f, 0.19f, 0), new Vector3(2.13f, 0.765f, 0) };
		for (int id = 0; id < 3; id++)
		{
			Fresh();
			GameManager.Instance.characterID = id;
			// The four tools stand 3 units apart on x at y -4, so each press below lands on a
			// different tool's position.
			DragBpMachine bp = Tool<DragBpMachine>(-6, -4);
			DragTo(bp, bp.Pointer);
			Release();
			Assert.Equal(machine[id], bp.BpMachine.transform.position);
			DragDetol detol = Tool<DragDetol>(-3, -4);
			DragInjection injection = Tool<DragInjection>(0, -4);
			DragPicker picker = Tool<DragPicker>(3, -4);
			// Pressing and releasing each of the other three tools places its pointer for the
			// current character.
			foreach (Component tool in new Component[] { detol, injection, picker })
			{
				Host.Press(tool.transform.position);
				Release();
			}
			// Per character: detol's pointer x is -1.11 for 0 and -1.53 otherwise. The injection
			// pointer is (-1.09, -0.45) for 0 and otherwise sits on the injection effect. The
			// picker pointer is (-1.36, -1.5) for 1 and otherwise at the cotton effect's x with y
			// 10.
			Assert.Equal(new Vector3(id == 0 ? -1.11f : -1.53f, -0.56f, 0), detol.Pointer.transform.position);
			Assert.Equal(id == 0 ? new Vector3(-1.09f, -0.45f, 0) : injection.DetEffect.transform.position, injection.Pointer.transform.position);
			Assert.Equal(id == 1 ? new Vector3(-1.36f, -1.5f, 0) : new Vector3(X(picker.CottonEffect), 10, 0), picker.Pointer.transform.position);
		}
	}

	[Fact]
	public void J29_ElectrodeScript_shows_the_current()
	{
		ElectrodeScript t = Tool<ElectrodeScript>(y: -3.84f, setup: e => HideKids(e.StethoMachine));
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		// By 0.85 s the machine sits at x -2.33 with its first child shown. 5 s later that child
		// is off and stars show. One second after that, the oxygen mask comes to x 0, and both the
		// mask and the tool are inactive.
		Run(0.85f);
		Assert.Equal(-2.33f, X(t.StethoMachine));
		Assert.True(Shown(t.StethoMachine, 0));
		Run(5);
		Assert.True(!Shown(t.StethoMachine, 0) && t.StarParticle.activeSelf);
		Run(1);
		Assert.Equal(0, X(t.OxiMask));
		Assert.False(t.Mask.activeSelf || t.gameObject.activeSelf);
	}

	[Fact]
	public void J30_OxiScript_reads_the_oxygen_then_celebrates()
	{
		OxiScript t = Tool<OxiScript>(hide: "OffButton", setup: o => HideKids(o.OxiScreen, o.HappyFace));
		// A press and release with no drag turns the oximeter on: the off button shows, the tool
		// hides and the screen's third child shows. 3 s later come the happy face, balloons and
		// stars with the steam off, and half a second after that the next button reaches x 2.55.
		Host.Press(t.transform.position);
		Release();
		Assert.True(t.OffButton.activeSelf && !t.gameObject.activeSelf && Shown(t.OxiScreen, 2));
		Run(3);
		Assert.True(Shown(t.HappyFace, 0) && !Shown(t.SadFace, 0) && t.Baloons.activeSelf && t.StarParticles.activeSelf && !t.Steam.activeSelf);
		Run(0.5f);
		Assert.Equal(2.55f, X(t.NextButton));
	}

	[Fact]
	public void J31_DragMask_puts_the_mask_on()
	{
		DragMask t = Tool<DragMask>(-0.1751425f, -4.9f, hide: "Steam", setup: m => HideKids(m.SadFace));
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		// The mask takes effect on the drop itself, steam and stars included, and the oxygen
		// machine is at x -1.76 a second later.
		Assert.True(Shown(t.SadFace, 0) && !Shown(t.HappyFace, 0) && t.Steam.activeSelf && t.StarParticle.activeSelf);
		Run(1);
		Assert.Equal(-1.76f, X(t.OxyMachine));
	}

	[Fact]
	public void J32_DragMask1_steams_for_four_seconds()
	{
		DragMask1 t = Tool<DragMask1>(-0.1751425f, -4.16f, hide: "Steam", setup: m => HideKids(m.SadFace));
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		// This mask keeps the sad face through the 4 s of steam before the happy face and stars
		// appear; the next tool then arrives at y 3.29.
		Assert.True(Shown(t.SadFace, 0) && !Shown(t.HappyFace, 0) && t.Steam.activeSelf);
		Run(4);
		Assert.True(!Shown(t.SadFace, 0) && Shown(t.HappyFace, 0) && t.StarParticle.activeSelf);
		Run(1);
		Assert.Equal(3.29f, Y(t.Detole));
	}

	[Fact]
	public void J33_DragInjection_injects_then_brings_the_mask()
	{
		DragInjection t = Tool<DragInjection>(y: -4.14f, setup: d => HideKids(d.SadFace));
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		// After 1.1 s the syringe sits at x -0.09, checked to four decimals, and the effect has
		// started to fade. The happy face follows 1.7 s later. By 2 s more the filler's y scale is
		// 0 and the effect has faded fully; the tool is at x -8 and the mask at x 0.
		Run(1.1f);
		Assert.Equal(-0.09f, X(t.gameObject), 4);
		Assert.True(Shown(t.SadFace, 0) && !Shown(t.HappyFace, 0) && Alpha(t.DetEffect) < 1);
		Run(1.7f);
		Assert.True(!Shown(t.SadFace, 0) && Shown(t.HappyFace, 0));
		Run(2);
		Assert.True(t.Filler.transform.localScale.y == 0 && Alpha(t.DetEffect) <= 0 && t.StarParticle.activeSelf);
		Assert.Equal(-8, X(t.gameObject));
		Assert.Equal(0, X(t.Mask));
	}

	[Fact]
	public void J34_DragInjection1_injects_then_turns_the_machine_light_on()
	{
		DragInjection1 t = Tool<DragInjection1>(y: -4.14f, setup: d => HideKids(d.SadFace, d.MachineLight));
		t.Pointer.transform.position = new Vector3(-1, -0.5f, 0);
		Missed(t);
		DragTo(t, t.Pointer);
		Release();
		Run(1.1f);
		Assert.True(Shown(t.SadFace, 0) && !Shown(t.HappyFace, 0));
		Run(2);
		Assert.True(!Shown(t.SadFace, 0) && Shown(t.HappyFace, 0));
		// The machine light slides to x 3.55 and its first child shows with balloons and stars;
		// the next button reaches x 2.55 a second later.
		Run(1);
		Assert.Equal(3.55f, X(t.MachineLight));
		Assert.True(Shown(t.MachineLight, 0) && t.Baloons.activeSelf && t.StarParticle.activeSelf);
		Run(1);
		Assert.Equal(2.55f, X(t.Next));
	}

	[Fact]
	public void J35_DragDetol_rubs_the_cotton_mark_in()
	{
		DragDetol t = Tool<DragDetol>(y: -4.1026f, setup: d => Fade(d.CottonEffect, 0));
		Missed(t);
		DragTo(t, t.Pointer);
		// The mark darkens only while held: 2 s of rubbing leaves its alpha between 0.5 and 0.99.
		// Full opacity comes after 3.5 s and the release, when the DragDetol component is removed
		// and the injection comes to x 0.
		Run(2);
		Assert.InRange(Alpha(t.CottonEffect), 0.5f, 0.99f);
		Run(1.5f);
		Release();
		Run(0.5f);
		Assert.True(Alpha(t.CottonEffect) >= 1 && t.StarParticle.activeSelf && t.GetComponent<DragDetol>() == null);
		Assert.Equal(0, X(t.Injection));
	}

	[Fact]
	public void J36_Dragforspan_wipes_the_mark_off_then_leaves()
	{
		Dragforspan t = Tool<Dragforspan>(y: -4.1026f);
		Missed(t);
		DragTo(t, t.CottonEffect);
		// Wiping for 3.5 s clears the mark to alpha 0. 0.6 s after release the tool's object is
		// destroyed, so the reference compares equal to null.
		Run(3.5f);
		Release();
		Assert.True(Alpha(t.CottonEffect) <= 0);
		Run(0.6f);
		Assert.True(t.gameObject == null);
	}

	[Fact]
	public void J37_DragPicker_takes_cotton_dips_it_and_cleans()
	{
		DragPicker t = Tool<DragPicker>(1.8f, -4.197214f, hide: "PickerWith", setup: d => Fade(d.CottonEffect, 0));
		Missed(t);
		// Touching the cotton swaps the bare picker for the one with cotton. Released over the
		// bottle, after 4.2 s it holds medicine and the bottle sits at y -9. Then 1.8 s of rubbing
		// plus 0.4 s after release fill the mark and show the particles, and the scalpel arrives
		// at x 0 a second later.
		DragTo(t, t.Cotton);
		Assert.True(t.PickerWithCotton.activeSelf && !t.Cotton.activeSelf);
		Over(t.Bottle);
		Release();
		Run(4.2f);
		Assert.True(t.PickerWithMedic.activeSelf && !t.PickerWithCotton.activeSelf && Y(t.Bottle) == -9);
		DragTo(t, t.CottonEffect);
		Run(1.8f);
		Release();
		Run(0.4f);
		Assert.True(Alpha(t.CottonEffect) >= 1 && t.ToolParticle.activeSelf);
		Run(1);
		Assert.Equal(0, X(t.Scalpel));
	}

	[Fact]
	public void J38_BottleCap_opens_the_picker()
	{
		// The picker's collider and ScaleTo start disabled, so the test can show that the press on
		// the cap turns both on while the cap itself hides.
		BottleCap t = Tool<BottleCap>(setup: b =>
		{
			b.Picker.GetComponent<BoxCollider>().enabled = false;
			b.Picker.GetComponent<ScaleTo>().enabled = false;
		});
		Host.Press(t.transform.position);
		Assert.False(t.gameObject.activeSelf);
		Assert.True(t.Picker.GetComponent<BoxCollider>().enabled && t.Picker.GetComponent<ScaleTo>().enabled);
	}

	[Fact]
	public void J39_DragElectrode1_and_2_bring_the_xray_in_either_order()
	{
		foreach (bool firstOne in new[] { true, false })
		{
			Fresh();
			DragElectrode1 one = Tool<DragElectrode1>(-0.9f, -3.67f, setup: e => Fade(e.Background, 0));
			// The second electrode shares the first one's scene objects, and each names the other
			// as ElectrodeAfterPick2, so either may be dropped first.
			DragElectrode2 two = Tool<DragElectrode2>(0.32f, -3.67f, setup: e =>
			{
				(e.ElectrodeAfterPick2, one.ElectrodeAfterPick2) = (one.gameObject, e.gameObject);
				(e.Background, e.Machine, e.Xray, e.XrayPointer, e.Bottle, e.Picker, e.Cotton) = (one.Background, one.Machine, one.Xray, one.XrayPointer, one.Bottle, one.Picker, one.Cotton);
			});
			one.Xray.SetActive(false);
			Missed(firstOne ? one : two);
			DragTo(firstOne ? one : two, firstOne ? one.Pointer : two.Pointer);
			Release();
			Run(1);
			// One electrode alone does not bring the machine to x -0.3.
			Assert.NotEqual(-0.3f, X(one.Machine));
			DragTo(firstOne ? two : one, firstOne ? two.Pointer : one.Pointer);
			Release();
			Run(1.05f);
			// With both electrodes placed, the machine reaches x -0.3 within 1.05 s, the X-ray
			// shows and the background is over 0.6 alpha. A second later the background is opaque
			// and the X-ray pointer shows. 3.5 s after that, the machine and both electrodes are
			// at x -8, the bottle, picker and cotton are at their next spots, and the background
			// is hidden.
			Assert.True(X(one.Machine) == -0.3f && one.Xray.activeSelf && Alpha(one.Background) > 0.6f);
			Run(1);
			Assert.True(one.XrayPointer.activeSelf && Alpha(one.Background) >= 1);
			Run(3.5f);
			Assert.Equal(new[] { -8, -8, -8, -2.09f, 1.66f, -0.33f }, new[] { one.Machine, one.gameObject, two.gameObject, one.Bottle, one.Picker, one.Cotton }.Select(X));
			Assert.False(one.Background.activeSelf);
		}
	}

	[Fact]
	public void J40_DragEyeDroper_drops_two_wounds_clear()
	{
		DragEyeDroper t = Tool<DragEyeDroper>(hide: "Next");
		for (int w = 0; w < 2; w++)
		{
			if (w == 0) Missed(t);
			DragTo(t, Kid(t.Wounds, w));
			Release();
			// While a wound is treated, the dropper's third child shows and that wound's pointer
			// hides.
			Assert.True(Shown(t.gameObject, 2) && !Shown(t.Pointers, w));
			for (int drop = 0; drop < 4; drop++)
			{
				// Each drop takes a quarter off: alpha reads 1, 0.75, 0.5 and 0.25 before drops 1
				// to 4, and 0 after the fourth, when the third child hides again.
				Assert.Equal(1 - 0.25f * drop, Alpha(Kid(t.Wounds, w)));
				t.onDroperClick();
				Run(0.35f);
			}
			Assert.True(Alpha(Kid(t.Wounds, w)) <= 0 && !Shown(t.gameObject, 2));
			Run(0.6f);
		}
		// After both wounds, stars, balloons and the next button show and the dropper goes to x
		// -8.
		Assert.True(t.StarParticles.activeSelf && t.Next.activeSelf && t.Baloons.activeSelf);
		Assert.Equal(-8, X(t.gameObject));
	}
}
