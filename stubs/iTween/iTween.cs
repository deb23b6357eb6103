/*
 * Small working replacement for the iTween plug-in: MoveTo, ScaleTo and RotateTo as a component
 * that steps once a frame and lands exactly on the target after its time (every ease runs
 * linear), with x/y/z, time, islocal, looptype pingPong, oncomplete and oncompletetarget. A new
 * tween of a kind the object already runs is dropped when its arguments are the same and replaces
 * the running one otherwise.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	/// <summary>
	/// Real iTween's LoopType also has none and loop, where a loop tween restarts from its start
	/// each time. This stub has only pingPong, and Update ping-pongs whenever a looptype key is
	/// present, whatever its value.
	/// </summary>
	public enum LoopType { pingPong }

	string kind;
	Hashtable args;
	bool begun, done;
	Vector3 from, to;
	double elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void MoveTo(GameObject target, Vector3 position, float time) => Launch(target, "move", Hash("x", position.x, "y", position.y, "z", position.z, "time", time));
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, "scale", Hash("x", scale.x, "y", scale.y, "z", scale.z, "time", time));
	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
	public static void RotateTo(GameObject target, Vector3 rotation, float time) => Launch(target, "rotate", Hash("x", rotation.x, "y", rotation.y, "z", rotation.z, "time", time));

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween running = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind && !t.done && !t.destroyed);
		if (running != null)
		{
			if (running.args.Count == args.Count && args.Keys.Cast<object>().All(k => running.args.ContainsKey(k) && Equals(running.args[k], args[k]))) return;
			running.done = true;
			Destroy(running);
		}
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.args = args;
	}

	bool Local => args.ContainsKey("islocal") && (bool)args["islocal"];

	Vector3 Current => kind == "move" ? (Local ? transform.localPosition : transform.position) : kind == "scale" ? transform.localScale : (Local ? transform.localRotation : transform.rotation).eulerAngles;

	void Apply(Vector3 v)
	{
		if (kind == "move") { if (Local) transform.localPosition = v; else transform.position = v; }
		else if (kind == "scale") transform.localScale = v;
		else if (Local) transform.localRotation = Quaternion.Euler(v.x, v.y, v.z);
		else transform.rotation = Quaternion.Euler(v.x, v.y, v.z);
	}

	void Update()
	{
		if (done) return;
		if (!begun)
		{
			begun = true;
			from = to = Current;
			string[] axes = { "x", "y", "z" };
			for (int i = 0; i < 3; i++)
				if (args.ContainsKey(axes[i])) to[i] = Convert.ToSingle(args[axes[i]]);
			if (kind == "rotate")
				for (int i = 0; i < 3; i++) to[i] = from[i] + ((to[i] - from[i]) % 360 + 540) % 360 - 180;
		}
		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		elapsed += Time.deltaTime;
		if (elapsed < time - 1e-4)
		{
			Apply(Vector3.Lerp(from, to, (float)(elapsed / time)));
			return;
		}
		Apply(to);
		if (args.ContainsKey("looptype"))
		{
			(from, to) = (to, from);
			elapsed = 0;
		}
		else
		{
			done = true;
			Destroy(this);
		}
		if (args.ContainsKey("oncomplete"))
			Host.Send(args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject, (string)args["oncomplete"]);
	}
}
