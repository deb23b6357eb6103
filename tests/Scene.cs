// The host's caller for the tests: builds each script's scene from code as its scene file would
// hold it, and plays the pointer as a player would.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
	protected Scene() => Fresh();

	/// <summary>An empty world with its main camera and a new GameManager.</summary>
	protected static void Fresh()
	{
		Host.Reset();
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 0, -10);
	}

	/// <summary>No script may have thrown while the test ran.</summary>
	public void Dispose() => Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));

	/// <summary>A plain object with the components scripts look up, and kids children spaced along x, each with kids children of its own while depth lasts.</summary>
	public static GameObject Prop(string name, float x = 0, float y = 0, int kids = 0, Transform parent = null, int depth = 2)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		foreach (Type t in new[] { typeof(BoxCollider), typeof(MeshRenderer), typeof(AudioSource), typeof(Animator), typeof(tk2dSprite), typeof(tk2dButton),
			typeof(ScaleTo), typeof(Image), typeof(Button), typeof(Text), typeof(RectTransform), typeof(CanvasScaler) })
			g.AddComponent(t);
		for (int i = 0; depth > 0 && i < kids; i++) Prop(name + i, 2 * i * (depth > 1 ? 1 : 0), 0, kids, g.transform, depth - 1);
		return g;
	}

	/// <summary>The script on a prop at (x, y) with kids parts, each public GameObject field filled with a prop of its own far from the others
	/// (a field named ...Collider is a part of the tool); fields named with a word of hide start hidden, as effects, balloons and pointers do.</summary>
	public static T Tool<T>(float x = 0, float y = -4, int kids = 3, string hide = "", int depth = 2, Action<T> setup = null) where T : MonoBehaviour, new()
	{
		GameObject tool = Prop(typeof(T).Name, x, y, kids, null, 1);
		T script = tool.AddComponent<T>();
		int n = 0;
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.GetValue(script) == null))
		{
			bool part = f.Name.Contains("Collider");
			GameObject g = Prop(f.Name, part ? 0 : 10 + 3 * n++, part ? 0 : 10, kids, part ? tool.transform : null, depth);
			g.SetActive(!("Particle Star Baloon Pointer " + hide).Split(' ', StringSplitOptions.RemoveEmptyEntries).Any(f.Name.Contains));
			f.SetValue(script, g);
		}
		setup?.Invoke(script);
		Host.Frame();
		return script;
	}

	/// <summary>The ads objects the game keeps across scenes: RALNELOR with its unit ids, and RemoteAds with its canvas, prefabs, holders
	/// and loading bars, whose content server is tests/data; custom ads are on when the remote setting EnableCustomCp is.</summary>
	protected static RemoteAds Ads(bool custom = true, Action<RALNELOR> setup = null)
	{
		Host.UrlMap["https://content.example/"] = "file://" + AppContext.BaseDirectory + "data/";
		Host.Remote["EnableCustomCp"] = custom ? 1 : 0;
		RALNELOR r = new GameObject("RALNELOR").AddComponent<RALNELOR>();
		r.gPBannerID = "banner";
		r.gPInterstitialID = "inter";
		r.gPCrossPromoID = "cp";
		r.gPRewardedID = "video";
		r.bundleIdentifier = Application.identifier;
		r.gameAccount = GameAccount.NORBEVIO;
		setup?.Invoke(r);
		RemoteAds ads = Tool<RemoteAds>(50, 50, 2, "Loading Bg", 3, a =>
		{
			a.Descrip = a.GetComponent<Text>();
			foreach (GameObject holder in new[] { a.MyIcon, a.MyBanTop, a.MyBanBottom, a.MyCPImage })
				for (int i = 0; i < holder.transform.childCount; i++) UnityEngine.Object.Destroy(holder.transform.GetChild(i).gameObject);
		});
		ads.MyIcon.transform.parent = Prop("MoreGames", 60, 60).transform;
		return ads;
	}

	/// <summary>Presses on the tool, drags it to (x, y) and runs a frame, still held.</summary>
	protected static void Drag(Component tool, float x, float y)
	{
		Host.Press(tool.transform.position);
		Host.Move(new Vector3(x, y, 0));
		Host.Frame();
	}

	/// <summary>Presses on the tool and drags it onto the target where the press leaves it.</summary>
	protected static void DragTo(Component tool, GameObject target)
	{
		Host.Press(tool.transform.position);
		Over(target);
	}

	/// <summary>Moves the held pointer onto the target and runs a frame.</summary>
	protected static void Over(GameObject target)
	{
		Host.Move(target.transform.position);
		Host.Frame();
	}

	protected static void Release()
	{
		Host.Release();
		Host.Frame();
	}

	/// <summary>Drags the tool away from every target and releases it: it goes back to where it rests.</summary>
	protected static void Missed(Component tool)
	{
		Vector3 rest = tool.transform.position;
		Drag(tool, 5, 0);
		Assert.NotEqual(rest, tool.transform.position);
		Release();
		Run(0.4f);
		Assert.Equal(rest, tool.transform.position);
	}

	protected static void Run(float seconds) => Host.Run(seconds);
	protected static float X(GameObject g) => g.transform.position.x;
	protected static float Y(GameObject g) => g.transform.position.y;
	protected static GameObject Kid(GameObject g, int child) => g.transform.GetChild(child).gameObject;
	protected static bool Shown(GameObject g, int child) => Kid(g, child).activeSelf;
	protected static float ScaleX(GameObject g, int child) => g.transform.GetChild(child).localScale.x;
	protected static float Alpha(GameObject g) => g.GetComponent<tk2dSprite>().color.a;
	protected static void Fade(GameObject g, float alpha) => g.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, alpha);

	/// <summary>Scales the children of the object to nothing, as holes, cuts and lines start.</summary>
	protected static void Flat(GameObject parent)
	{
		for (int i = 0; i < parent.transform.childCount; i++) Kid(parent, i).transform.localScale = Vector3.zero;
	}
	protected static bool Logged(string line) => Host.Log.Contains(line);

	/// <summary>Hides the children of each object, as faces and characters start.</summary>
	protected static void HideKids(params GameObject[] parents)
	{
		foreach (GameObject p in parents)
			for (int i = 0; i < p.transform.childCount; i++) p.transform.GetChild(i).gameObject.SetActive(false);
	}
}
