// Plays the Unity player's part for the bandage job (J52): builds the DragBandage scene from code,
// lays the three strips with the pointer as a player would, and prints the host log, which the
// host writes to the console as it goes.
using System;
using UnityEngine;

static class Program
{
	static GameObject Make(string name, float x, float y, Transform parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider>();
		g.SetActive(active);
		return g;
	}

	static void Main()
	{
		Host.Reset();
		Make("Main Camera", 0, 0).AddComponent<Camera>().gameObject.tag = "MainCamera";
		DragBandage bandage = Make("Bandage", 0, -4.09f).AddComponent<DragBandage>();
		bandage.gameObject.AddComponent<ScaleTo>();
		bandage.Pointer = Make("Pointer", 20, 20, active: false);
		bandage.BanApply = Make("BanApply", 0, 1);
		bandage.FinalPosition = Make("FinalPosition", 0, 1);
		for (int i = 0; i < 3; i++)
		{
			Make("Strip" + i, -1.5f + 1.5f * i, 1, bandage.BanApply.transform).transform.localScale = new Vector3(1, 0, 1);
			Make("Spot" + i, -1.5f + 1.5f * i, 0.5f, bandage.FinalPosition.transform);
		}
		bandage.Backbutton = Make("Backbutton", 30, 30, active: false);
		bandage.NextButton = Make("NextButton", 6, 30, active: false);
		bandage.Baloons = Make("Baloons", 30, 30, active: false);
		bandage.StarParticle = Make("StarParticle", 30, 30, active: false);
		Host.Frame();

		for (int strip = 0; strip < 3; strip++)
		{
			Host.Press(bandage.transform.position);
			Host.Frame();
			Host.Move(bandage.Pointer.transform.position);
			Host.Frame();
			Host.Release();
			Host.Run(2.5f);
			Host.Print($"strip {strip} laid: scale y {bandage.BanApply.transform.GetChild(strip).localScale.y}");
		}
		Host.Run(1.1f);
		Host.Print($"NextButton shown: {bandage.NextButton.activeSelf} at x {bandage.NextButton.transform.position.x}; " +
			$"Backbutton shown: {bandage.Backbutton.activeSelf}; Baloons shown: {bandage.Baloons.activeSelf}; StarParticle shown: {bandage.StarParticle.activeSelf}");
		Console.WriteLine($"({Host.Log.Count} lines in the host log)");
	}
}
