// Stand-in for Unity's Time, coroutine yield instructions and the frame entry the host and tests drive (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		static float m_timeScale = 1f;
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
		public static float timeScale { get { return m_timeScale; } set { m_timeScale = Math.Max(0f, value); } }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, waitEndOfFrame;
		internal int yieldFrame, eofFrame;
		internal float until;
		internal Coroutine inner;
		internal object waitObject;
		internal Coroutine() { }

		internal void Wait(object current)
		{
			yieldFrame = Time.frameCount;
			waitEndOfFrame = false;
			inner = null;
			waitObject = null;
			until = 0f;
			if (current is WaitForSeconds) until = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is WaitForEndOfFrame) { waitEndOfFrame = true; eofFrame = EngineCore.endOfFrame ? Time.frameCount + 1 : Time.frameCount; }
			else if (current is Coroutine) inner = (Coroutine)current;
			else if (current is IEnumerator) inner = EngineCore.StartCoroutine(owner, (IEnumerator)current);
			else if (current != null && current.GetType().GetProperty("isDone") != null) waitObject = current;
		}

		internal bool Ready()
		{
			if (waitEndOfFrame) return eofFrame <= Time.frameCount;
			if (Time.frameCount <= yieldFrame) return false;
			if (inner != null) return inner.done;
			if (waitObject != null)
			{
				PropertyInfo p = waitObject.GetType().GetProperty("isDone");
				return !(p.GetValue(waitObject) is bool) || (bool)p.GetValue(waitObject);
			}
			return Time.time >= until;
		}
	}


	// Not Unity: the player loop's entry for the host and the tests.
	public static class EngineHost
	{
		// Called after a scene load cleared the objects not kept by DontDestroyOnLoad, with the scene's name.
		public static Action<string> SceneLoadHandler;

		// Runs one frame: Start, FixedUpdate, Update, invokes, coroutines, LateUpdate, end-of-frame coroutines,
		// destroys, then a pending scene load.
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			EngineCore.Frame();
			PlayerPrefs.Flush();
		}

		// Destroys every object (DontDestroyOnLoad ones too), clears timers and coroutines, resets Time, Input and the
		// stand-in libraries' statics: the engine as at process start.
		public static void Reset()
		{
			EngineCore.ResetAll();
			Resources.Clear();
			Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Input.Clear();
			Application.Reset();
			Random.Seed(1);	// each test starts from the same random sequence
			// The stand-in libraries as at process start too.
			BehaviorDesigner.Runtime.GlobalVariables.ResetStatics();
			global::DCAgent.ResetStatics();
			global::TestAdmobAds.ResetStatics();
			global::iTween.ResetStatics();
			global::EasyTouch.ResetStatics();
			global::UICamera.ResetStatics();
		}

		// Makes Input.GetKeyDown/GetKey(key) true during the next frame (and GetKeyUp the frame after).
		// KeyCode.Mouse0.. stand for the mouse buttons (Input.GetMouseButtonDown/Up).
		public static void PressKey(KeyCode key) { Input.Press(key); }
	}
}
