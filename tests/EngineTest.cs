using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// A fresh engine, ad service and example scenes for each test.
/// </summary>
public abstract class EngineTest : IDisposable
{
	ScoreServer server;

	protected EngineTest ()
	{
		Host.Reset ();
		ADCAdManager.Reset ();
		Scenes.Register ();
		PointScoreServer (false);
	}

	public void Dispose ()
	{
		server?.Stop ();
		Host.Reset ();
	}

	// The score server stand-in on a loopback port, with the proxy setting pointed at it as the
	// README does with http_proxy; without a server, the setting points at a port where nothing
	// listens.
	protected void PointScoreServer (bool running)
	{
		server?.Stop ();
		server = new ScoreServer (0);
		server.Start ();
		int port = server.Port;
		if (!running)
			server.Stop ();
		HttpClient.DefaultProxy = new WebProxy ("http://127.0.0.1:" + port);
	}

	// A scene built in code, loaded as the engine loads one: Awake once every field is set.
	protected static void Build (Action build)
	{
		Host.Register ("Test", build);
		Host.Load ("Test");
	}

	protected static GameObject Make (string name, Transform parent = null)
	{
		GameObject g = new GameObject (name);
		g.transform.SetParent (parent);
		return g;
	}

	protected static Text Label (string name, Transform parent = null)
	{
		return Make (name, parent).AddComponent<Text> ();
	}

	// A contact as the engine delivers it: OnTriggerEnter on the receiver with the other's collider.
	protected static void Contact (GameObject receiver, GameObject other)
	{
		receiver.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> () ?? other.AddComponent<SphereCollider> ());
	}

	protected static string TextOf (string name)
	{
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	protected static void Until (Func<bool> done, int frames = 2000)
	{
		for (int i = 0; i < frames && !done (); i++)
			Host.Frame ();
		Assert.True (done ());
	}

	// Frames in real time, for scripts that read the wall clock.
	protected static void UntilWallClock (Func<bool> done)
	{
		for (int i = 0; i < 300 && !done (); i++) {
			Host.Frame ();
			Thread.Sleep (10);
		}
		Assert.True (done ());
	}

	protected static string Log (Action act)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		try {
			act ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}
}
