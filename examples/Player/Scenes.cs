using System;
using System.Collections.Generic;
using Kender.uGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// The scenes of both games in their plainest form: for each scene name the code loads, "Main
/// Camera" with that scene's script and the named objects its scripts look up at start; before the
/// first scene, the objects that live across scenes. What is not made here is absent, and the
/// game's own handling applies. No art; prefabs only where a script cannot run without one.
/// </summary>
public static partial class Scenes
{
	/// <summary>The first scene of each game.</summary>
	public static string FirstScene(string game) => game == "fishing" ? "TITLE" : "logo";

	/// <summary>
	/// Registers the scene loader of "fishing" or "escape", makes the objects that live across
	/// scenes and asks for the first scene, or the one named (built at the end of the next frame).
	/// </summary>
	public static void Install(string game, string first = null)
	{
		Dictionary<string, Action<SceneBuild>> scenes;
		var keep = new SceneBuild();
		switch (game)
		{
		case "fishing": scenes = Fishing(); FishingCommon(keep); break;
		case "escape": scenes = Escape(); EscapeCommon(keep); break;
		default: throw new ArgumentException("unknown game: " + game);
		}
		keep.Done(true);
		Host.SceneLoader = name =>
		{
			var b = new SceneBuild();
			if (scenes.TryGetValue(name, out var build)) build(b);
			else Debug.LogError("Scene '" + name + "' couldn't be loaded");
			b.Done();
		};
		SceneManager.LoadScene(first ?? FirstScene(game));
	}

	// ---------------------------------------------------------------- shared

	/// <summary>
	/// The ball-chain "Game" scene: the engine's objects, their Inspector references wired to plain
	/// objects; the escape build adds its systemManager, menu, result windows and popups.
	/// </summary>
	static void GameScene(SceneBuild b, bool escape)
	{
		// The fishing build's SceneChangeManager sends StartScene/EndScene to "Main Camera".
		if (escape) b.Camera(); else b.Camera(typeof(BaseScene));
		// The escape build has no "Common" set: the engine's blackboard and audio live in its scene.
		if (escape)
		{
			b.Obj("Common", typeof(InitCommon));
			BlackBoardAndAudio(b, "Common/");
		}
		var maker = b.Obj("BallMakerContainer/BallMakerOrigin", typeof(BallMakerScript));
		SceneBuild.Set(b.Add<BallMakerManager>("BallMakerContainer"), "trBallMakerOrigin", maker.transform);
		var master = b.Obj("GameMaster", typeof(GameMaster), typeof(GameStreamMaster), typeof(GameRodRush), typeof(GameGutsShot), typeof(RodRushAnimation));
		// The templates GameMaster instantiates for a chain and each link line (out of the scene).
		var chain = new SceneBuild();
		var animation = chain.Add<ChainAnimationScript>("ChainAnimation");
		chain.Wire(animation, "ChainAnimation");
		SceneBuild.Set(master.GetComponent<GameMaster>(), "trChainAnimation", animation.transform);
		chain.Prefab("GameMaster/trChainAnimation");
		var line = new SceneBuild();
		var effect = line.Obj("LineEffect", typeof(LineRenderer)).AddComponent<LineEffectScript>();
		line.Wire(effect, "LineEffect");
		SceneBuild.Set(master.GetComponent<GameMaster>(), "trLineEffect", effect.transform);
		line.Prefab("GameMaster/trLineEffect");
		foreach (var c in master.GetComponents<MonoBehaviour>()) b.Wire(c, "Canvas/GameMaster");
		b.Obj("Canvas/GameMaster/gmSpecialButton/ButtonChara", typeof(Image));
		b.Obj("Canvas/GameMaster/trCountDown/Icon", typeof(Text));
		b.Wire(b.Add<AnimationStocker>("AnimationStocker"), "Canvas/AnimationStocker");
		b.Obj("GameBlackoutCurtain", typeof(Image), typeof(GameBlackoutCurtain));
		b.Each(typeof(RectTransform), "BallContainer", "ParticleContainer", "floorB");
		b.Obj("SkillBlackout", typeof(SpriteRenderer));
		for (int i = 1; i <= 4; i++) b.Obj("background" + i + "_blackout", typeof(SpriteRenderer));
		// The ball and its fish sprite, as BallMakerManager loads them.
		var ball = new SceneBuild();
		var g = ball.Obj("BallBase", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D));
		g.tag = "Ball";
		ball.Wire(ball.Add<BallScript>("BallBase"), "BallBase");
		ball.Prefab("Scenes/Game/Ball/BallBase");
		var child = new SceneBuild();
		child.Obj("BallChildBase", typeof(SpriteRenderer));
		child.Prefab("Scenes/Game/Ball/BallChildBase");
		b.Each(typeof(Text), "Canvas/targetScoreText", "Canvas/Chain/ChainText", "Canvas/Chain/ChainHedder");
		b.Off("Canvas/TimeUpPanel");
		b.Obj("Canvas/TimeUpPanel/target/targetScoreText", typeof(Text));
		b.Obj("Canvas/TimeUpPanel/cat");
		var face = b.Add<hanakoFaceSystem>("Canvas/face");
		face.face = new GameObject[5];
		for (int i = 0; i < 5; i++) face.face[i] = b.Obj("Canvas/face/face" + i, typeof(Image));
		// GameMaster and GameStreamMaster look these up in the fishing build too; with no systemManager, TimeUp offers the extension.
		if (!escape) { FadeAndSound(b); b.Obj("SystemManager"); return; }
		PlayScene(b);
		b.Obj("SystemManager", typeof(systemManager));
		b.Obj("Canvas/MenuWindow/moveHint", typeof(Button));
		b.Obj("Canvas/MenuWindow/stageTitle", typeof(Text));
		b.Obj("Canvas/stageClear/clear/NEXT", typeof(Button));
		b.Off("Canvas/TimeUpPanel/catOver");
		b.Off("Canvas/TimeUpPanel/catClear");
		b.Obj("Canvas/popUp/StartWait", typeof(startWait));
		b.Obj("Canvas/popUp/StartWait/back/SecondText", typeof(Text));
		b.Off("Canvas/popUp/StartWait/back/StartText");
		b.Obj("Canvas/popUp/StartWait/back/start", typeof(Button)).GetComponent<Button>().interactable = false;
	}
}
