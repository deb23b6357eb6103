// Jobs J41 to J56: wound, foam, stitch and bandage tools.
using UnityEngine;
using Xunit;

public class WoundTests : Scene
{
	[Fact]
	public void J52_DragBandage_lays_three_strips_then_shows_the_buttons()
	{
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
		Assert.Null(t.GetComponent<DragBandage>());
	}
}
