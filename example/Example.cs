// Does the engine's part: builds the scene and runs its frames.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only objects in Engine.scene get frames and are printed; GameObjects made with new below stay
/// outside it and serve as prefabs or references.
/// </summary>
public static class Example {
	public static void Main(string[] args) {
		Engine.scene = new() { new GameObject("GameManager"), new GameObject("Tower") };
		// Static time and level are reset so that each call to Main, as the tests make, starts
		// from zero.
		Time.time = Application.loadedLevel = 0;
		(Screen.width, Screen.height) = (800, 600);
		Camera.main = new GameObject("Camera").AddComponent<Camera>();
		(Engine.scene[0].AddComponent<GameManager>().shamanLimit = new GameObject("Ground")).transform.position = new Vector3(0, -4);
		var tower = Engine.scene[1].AddComponent<Tower>();
		tower.transform.position = new Vector3(-5, -3);
		tower.slider = Bar();
		tower.healthSlider = Bar();
		var shell = tower.projectilePrefab = new GameObject("Shell");
		shell.AddComponent<Rigidbody2D>();
		new GameObject("Trail").AddComponent<TrailRenderer>().transform.parent = shell.transform;
		typeof(TowerProjectile).GetField("firePrefab", BindingFlags.Instance | BindingFlags.NonPublic)
			.SetValue(shell.AddComponent<TowerProjectile>(), new GameObject("Fire").AddComponent<Animator>().gameObject);
		var spell = new GameObject("Smite").AddComponent<Smite>();
		spell.s_prefab = new GameObject("Bolt");
		spell.soundPre = new GameObject("Sound");
		// This first frame runs Awake and Start for GameManager and Tower before any command is
		// read.
		Engine.Frame(0.02f);
		for (int i = 0; i < args.Length; i++) {
			// Each command is followed by a number; click and smite take a second one as screen y,
			// e.g. click 475 360.
			var (command, number) = (args[i], float.Parse(args[++i]));
			if (command is "click" or "smite") Input.mousePosition = new Vector3(number, float.Parse(args[++i]));
			// Frame clears this flag at its end, so a click holds only for the first frame after
			// it.
			Input.leftButtonDown = command == "click";
			if (command == "smite") MonoBehaviour.Instantiate(spell.gameObject, Camera.main.ScreenToWorldPoint(Input.mousePosition));
			if (command == "damage") Tower.instance.Damage(number);
			// wait runs round(number / 0.02) frames, e.g. 0.5 gives 25; any other command runs one
			// frame.
			for (int n = command == "wait" ? (int)MathF.Round(number / 0.02f) : 1; n > 0; n--) Engine.Frame(0.02f);
			Console.WriteLine($"time {Time.time:0.00} scene {Application.loadedLevel} cooldown {Bar(tower.slider)} health {Bar(tower.healthSlider)}");
			foreach (var g in Engine.scene)
				Console.WriteLine($"  {g.name} ({g.transform.position.x:0.00}, {g.transform.position.y:0.00}) {g.GetComponent<Animator>()?.state}{g.GetComponent<TrailRenderer>()?.time}");
		}
	}

	static Slider Bar() {
		var bar = new GameObject("Bar");
		bar.AddComponent<CanvasGroup>().alpha = 0;
		return bar.AddComponent<Slider>();
	}

	static string Bar(Slider bar) => $"{bar.value:0.##} alpha {bar.GetComponent<CanvasGroup>().alpha:0.##}";
}
