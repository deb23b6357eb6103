// Plays the Unity player's part for the bandage job: builds the DragBandage scene from code, lays
// the three strips with the pointer as a player would, and prints the host log.
using System;
using UnityEngine;

static class Program
{
	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>();
		return g;
	}

	static void Main()
	{
		Host.Reset();
		Make("Main Camera", 0, 0).AddComponent<Camera>().gameObject.tag = "MainCamera";
		DragBandage bandage = Make("Bandage", 0, -4.09f).AddComponent<DragBandage>();
		bandage.gameObject.AddComponent<ScaleTo>();
		bandage.Pointer = Make("Pointer", 20, 20);
		bandage.Pointer.SetActive(false);
		bandage.BanApply = Make("BanApply", 0, 1);
		bandage.FinalPosition = Make("FinalPosition", 0, 1);
		for (int i = 0; i < 3; i++)
		{
			Make("Strip" + i, -1.5f + 1.5f * i, 1, bandage.BanApply.transform).transform.localScale = new Vector3(1, 0, 1);
			Make("Spot" + i, -1.5f + 1.5f * i, 0.5f, bandage.FinalPosition.transform);
		}
		foreach (string part in new[] { "Backbutton", "NextButton", "Baloons", "StarParticle" })
		{
			GameObject g = Make(part, part == "NextButton" ? 6 : 30, 30);
			g.SetActive(false);
			typeof(DragBandage).GetField(part).SetValue(bandage, g);
		}
		Host.Frame();

		for (int strip = 0; strip < 3; strip++)
		{
			Host.Press(bandage.transform.position);
			Host.Frame();
			Host.Move(bandage.Pointer.transform.position);
			Host.Frame();
			Host.Release();
			Host.Run(2.5f);
			Console.WriteLine($"strip {strip} laid: scale y {bandage.BanApply.transform.GetChild(strip).localScale.y}");
		}
		Host.Run(1.1f);
		Console.WriteLine($"NextButton shown: {bandage.NextButton.activeSelf} at x {bandage.NextButton.transform.position.x}; Backbutton shown: {bandage.Backbutton.activeSelf}; Baloons shown: {bandage.Baloons.activeSelf}");
		Console.WriteLine("--- host log ---");
		Console.WriteLine(string.Join(Environment.NewLine, Host.Log));
	}
}
