// Stand-in for iTween (outside library): moves, rotates, scales and shakes transforms over time, fades the camera-fade object, and sends its callbacks.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each tween call adds an iTween component to the target, replacing a running one of the same
/// kind. Its Update waits out the delay, reads start and end values, then eases the transform (or
/// the shared fade alpha) each frame, and at the end loops or removes itself while sending the
/// named callbacks by SendMessage.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutCirc, easeOutExpo }
	public enum LoopType { none, pingPong }

	static GameObject cameraFade;
	static float cameraFadeAlpha;

	// Not iTween: no camera fade, as at process start (EngineHost.Reset).
	internal static void ResetStatics()
	{
		cameraFade = null;
		cameraFadeAlpha = 0f;
	}

	string type;
	Hashtable args;
	float time, delay, runTime;
	bool isLocal, started, reverse, stopped;
	EaseType easeType;
	LoopType loopType;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		// An odd count silently drops the last key here, whereas iTween logs an error and returns
		// null.
		Hashtable ht = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			ht[args[i]] = args[i + 1];
		return ht;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale"); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, Hash("rotation", rotation, "time", time), "rotate"); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, Hash("scale", scale, "time", time), "scale"); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, Hash("amount", amount, "time", time), "shake"); }

	// The *Update calls are made every frame and step part of the way (as SmoothDamp from rest).
	public static void ScaleUpdate(GameObject target, Vector3 scale, float time)
	{
		target.transform.localScale = Vector3.Lerp(target.transform.localScale, scale, UpdateStep(time));
	}

	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		args = Clean(args);
		float f = UpdateStep(args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f);
		Vector3 pos = (Vector3)args["position"];
		Transform t = target.transform;
		if (args.Contains("islocal") && (bool)args["islocal"])
			t.localPosition = Vector3.Lerp(t.localPosition, pos, f);
		else
			t.position = Vector3.Lerp(t.position, pos, f);
	}

	static float UpdateStep(float time)
	{
		float smooth = Mathf.Max(time * 0.05f, 0.0001f);
		float x = 2f / smooth * Time.deltaTime;
		return 1f - (1f + x) / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
	}

	public static Texture2D CameraTexture(Color color)
	{
		// The color is ignored in this stub, whereas iTween fills its one pixel with it.
		return new Texture2D(1, 1);
	}

	public static GameObject CameraFadeAdd()
	{
		if (cameraFade != null)
			return cameraFade;
		cameraFade = new GameObject("iTween Camera Fade");
		cameraFade.transform.position = new Vector3(0.5f, 0.5f, 999999f);
		cameraFadeAlpha = 0f;
		return cameraFade;
	}

	public static void CameraFadeTo(Hashtable args)
	{
		if (cameraFade != null)
			Launch(cameraFade, args, "fade");
	}

	// Nothing is drawn: the fade's texture is not kept.
	public static void CameraFadeSwap(Texture2D texture)
	{
	}

	public static void CameraFadeDepth(int depth)
	{
		if (cameraFade != null)
			cameraFade.transform.position = new Vector3(cameraFade.transform.position.x, cameraFade.transform.position.y, depth);
	}

	public static void CameraFadeDestroy()
	{
		if (cameraFade != null)
			Destroy(cameraFade);
		cameraFade = null;
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable ht = new Hashtable(args.Count);
		foreach (DictionaryEntry e in args)
			ht[e.Key.ToString().ToLower()] = e.Value;
		return ht;
	}

	static void Launch(GameObject target, Hashtable args, string type)
	{
		// A new tween of the same kind replaces the running one, as iTween's conflict check does.
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.type == type && !old.stopped)
			{
				old.stopped = true;
				Destroy(old);
			}
		}
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = Clean(args);
		tween.delay = tween.Num("delay", 0f);
		tween.isLocal = tween.args.Contains("islocal") && (bool)tween.args["islocal"];
		tween.easeType = tween.args.Contains("easetype") ? (EaseType)tween.args["easetype"] : EaseType.easeOutExpo;
		tween.loopType = tween.args.Contains("looptype") ? (LoopType)tween.args["looptype"] : LoopType.none;
	}

	float Num(string key, float def)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : def;
	}

	void Begin()
	{
		started = true;
		Transform t = transform;
		switch (type)
		{
			case "move":
				from = isLocal ? t.localPosition : t.position;
				to = (Vector3)args["position"];
				break;
			case "rotate":
				from = isLocal ? t.localEulerAngles : t.eulerAngles;
				to = (Vector3)args["rotation"];
				break;
			case "scale":
				from = t.localScale;
				to = (Vector3)args["scale"];
				break;
			case "shake":
				from = isLocal ? t.localPosition : t.position;
				to = (Vector3)args["amount"];
				break;
			case "fade":
				from = new Vector3(cameraFadeAlpha, 0f, 0f);
				to = new Vector3(Num("amount", 1f), 0f, 0f);
				break;
		}
		if (args.Contains("time"))
			time = Num("time", 1f);
		else if (args.Contains("speed") && type != "shake")
			time = Vector3.Distance(from, to) / Num("speed", 1f);
		else
			time = 1f;
		CallBack("onstart");
	}

	void Update()
	{
		if (stopped)
			return;
		if (!started)
		{
			delay -= Time.deltaTime;
			if (delay > 0f)
				return;
			Begin();
		}
		runTime += Time.deltaTime;
		float p = time > 0f ? Mathf.Clamp01(runTime / time) : 1f;
		Apply(reverse ? 1f - p : p, p >= 1f);
		CallBack("onupdate");
		if (p >= 1f)
			Complete();
	}

	void Apply(float p, bool exact)
	{
		Transform t = transform;
		if (type == "shake")
		{
			float left = 1f - p;
			Vector3 offset = new Vector3(UnityEngine.Random.Range(-to.x, to.x) * left, UnityEngine.Random.Range(-to.y, to.y) * left, UnityEngine.Random.Range(-to.z, to.z) * left);
			if (isLocal)
				t.localPosition = from + offset;
			else
				t.position = from + offset;
			return;
		}
		float e = exact ? p : Ease(p);
		Vector3 v = from + (to - from) * e;
		switch (type)
		{
			case "move":
				if (isLocal) t.localPosition = v; else t.position = v;
				break;
			case "rotate":
				// Euler angles are lerped straight in this stub, whereas iTween turns each axis
				// the shortest way round.
				if (isLocal) t.localEulerAngles = v; else t.eulerAngles = v;
				break;
			case "scale":
				t.localScale = v;
				break;
			case "fade":
				cameraFadeAlpha = v.x;
				break;
		}
	}

	float Ease(float p)
	{
		switch (easeType)
		{
			case EaseType.linear:
				return p;
			case EaseType.easeInBack:
				return p * p * (2.70158f * p - 1.70158f);
			case EaseType.easeOutCirc:
				return (float)Math.Sqrt(1f - (p - 1f) * (p - 1f));
			default:
				return 1f - Mathf.Pow(2f, -10f * p);
		}
	}

	void Complete()
	{
		if (loopType == LoopType.none)
		{
			stopped = true;
			Destroy(this);
		}
		else
		{
			runTime = 0f;
			reverse = !reverse;
		}
		CallBack("oncomplete");
	}

	void CallBack(string kind)
	{
		string method = args.Contains(kind) ? args[kind] as string : null;
		if (method == null)
			return;
		GameObject target = args.Contains(kind + "target") ? args[kind + "target"] as GameObject : gameObject;
		if (target == null)
			return;
		if (args.Contains(kind + "params"))
			target.SendMessage(method, args[kind + "params"], SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}
}
