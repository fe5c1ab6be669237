// Stand-in support shared by the SDK stand-ins: native plugins answer through UnitySendMessage,
// which reaches the named GameObject on a later frame. Posted messages are delivered by a kept
// object ("SdkStandIn") in its next Update, after every Start of the frame has run.
using System;
using System.Collections.Generic;
using UnityEngine;

internal static class SdkMessages
{
	static readonly Queue<Action> pending = new Queue<Action>();
	static SdkMessageRunner runner;

	// Sends method(arg) to the object named objectName when the runner next updates.
	public static void Send(string objectName, string method, string arg)
	{
		Post(() => SendNow(objectName, method, arg));
	}

	public static void SendNow(string objectName, string method, string arg)
	{
		GameObject target = objectName == null ? null : GameObject.Find(objectName);
		if (target == null) {
			Debug.Log("SDK message " + method + "(" + arg + ") dropped: no object \"" + objectName + "\"");
			return;
		}
		// An observer need not handle every callback.
		target.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	public static void Post(Action action)
	{
		if (runner == null) {
			// A new runner means a new session (the old one was destroyed): old messages go.
			pending.Clear();
			GameObject go = new GameObject("SdkStandIn");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<SdkMessageRunner>();
		}
		pending.Enqueue(action);
	}

	internal static void Deliver()
	{
		int count = pending.Count;
		while (count-- > 0 && pending.Count > 0) {
			pending.Dequeue()();
		}
	}
}

internal class SdkMessageRunner : MonoBehaviour
{
	void Update()
	{
		SdkMessages.Deliver();
	}
}
