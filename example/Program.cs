// The start: builds the two scenes in code, runs input lines as frames and prints the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resets the frame count and the cursor as well as loading, so each call starts again at t=0 on
/// the splash scene. Build index 0 runs Splash and index 1 runs Game.
/// </summary>
public static class Program {
	public static void Main() {
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
	}

	public static void Start() {
		Engine.Frames = 0;
		Cursor.texture = null;
		Engine.Scenes = new Action[] { Splash, Game };
		Engine.Load(0);
	}

	/// <summary>
	/// Objects made here join Engine.Objects, so they are ticked, moved and collided. The tomato in
	/// Game is built without this helper.
	/// </summary>
	static GameObject Obj(string tag, float x, float y) {
		var o = new GameObject { tag = tag };
		o.transform.position = new Vector2(x, y);
		Engine.Objects.Add(o);
		return o;
	}

	static void Circle(GameObject o, float radius, bool trigger) {
		var c = o.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = trigger;
	}

	static Text Label(GameObject o, string text) {
		var t = o.AddComponent<Text>();
		t.text = text;
		return t;
	}

	static void Splash() {
		var o = Obj("Untagged", 0, 0);
		o.AddComponent<SplashScreenController>();
		o.AddComponent<SetCursor>().texture = new Texture2D { name = "cursor" };
	}

	static void Game() {
		Obj("MainCamera", 0, 0).AddComponent<Camera>();
		var gc = Obj("GameController", 0, 0).AddComponent<GameControllerScript>();
		gc.storyText = Label(gc.gameObject, "Story");
		gc.pressStartText = Label(gc.gameObject, "Press Jump");
		gc.textSouls = Label(gc.gameObject, "Souls: 0");
		gc.gameOverText = Label(gc.gameObject, "Game over");
		// This tomato stays out of Engine.Objects, so it gets no ticks, physics or collisions
		// itself. It is a template handed to each ThrowTomato as tomatoObject, with a 0.05 trigger
		// circle.
		var tomato = new GameObject { tag = "Tomato" };
		tomato.AddComponent<Tomato>();
		tomato.AddComponent<Rigidbody2D>();
		tomato.AddComponent<Renderer>();
		tomato.AddComponent<AudioSource>();
		Circle(tomato, 0.05f, true);
		var player = Obj("Player", -5, 0);
		player.AddComponent<PlayerControl>();
		player.AddComponent<ThrowTomato>().tomatoObject = tomato;
		player.AddComponent<Rigidbody2D>().drag = 1;
		player.AddComponent<Animator>();
		Circle(player, 0.1f, false);
		foreach (var y in new[] { 2, -2 }) {
			// Each enemy gets two circles: a 0.1 body and a radius-3 trigger around it.
			var enemy = Obj("Enemy", 3, y);
			enemy.AddComponent<EnemyScript>();
			enemy.AddComponent<ThrowTomato>().tomatoObject = tomato;
			enemy.AddComponent<Renderer>();
			Circle(enemy, 0.1f, false);
			Circle(enemy, 3, true);
		}
		foreach (var x in new[] { -8, 8 }) Circle(Obj("Background", x, 0), 1, false);
	}

	// SECONDS [BUTTON...] [AXIS=VALUE...] [mouse=X,Y]
	public static string Run(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		// Axes last only for this line, and a missing axis reads 0. The mouse position carries
		// over to later lines.
		Input.axes.Clear();
		foreach (var w in words.Skip(1)) {
			var kv = w.Split('=');
			if (kv.Length == 1) {
				// A bare word is a button. It is held only for the first frame of the line,
				// because down is cleared after each Step.
				Input.down.Add(w);
			} else if (kv[0] == "mouse") {
				var xy = kv[1].Split(',');
				Input.mousePosition = new Vector3(P(xy[0]), P(xy[1]), 0);
			} else {
				Input.axes[kv[0]] = P(kv[1]);
			}
		}
		// Seconds become whole frames of 0.02 s, so "0.5" gives 25 Steps. Rounding rather than
		// truncating keeps float error from dropping a frame.
		for (int n = (int)Math.Round(P(words[0]) / Engine.dt); n > 0; n--) {
			Engine.Step();
			Input.down.Clear();
		}
		var s = new StringBuilder($"t={F(Engine.Time)} cursor={Cursor.texture?.name}\n");
		foreach (var o in Engine.Objects) {
			// Only enabled Text components are printed, so a hidden label drops out of the screen.
			foreach (var t in o.components.OfType<Text>().Where(t => t.enabled)) s.Append($"  text: {t.text}\n");
			string at = $"  {o.tag.ToLower()} ({F(o.transform.position.x)},{F(o.transform.position.y)})";
			if (o.tag == "Player") s.Append($"{at} facing {o.GetComponent<Animator>().GetInteger("AnimDirection")}\n");
			// Red is printed as 1 minus the material's green, so white gives 0.00 and a green of
			// 0.8 gives 0.20.
			if (o.tag == "Enemy") s.Append($"{at} life {F(o.GetComponent<EnemyScript>().life)} red {F(1 - o.GetComponent<Renderer>().material.color.g)}\n");
			// A tomato whose renderer is off while its sound plays is printed as smashed.
			if (o.tag == "Tomato") s.Append(at + (!o.GetComponent<Renderer>().enabled && o.GetComponent<AudioSource>().isPlaying ? " smashed\n" : "\n"));
		}
		return s.ToString();
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any locale.
	/// </summary>
	static float P(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Adding 0 turns negative zero into positive zero, so a value such as -0.001 prints as 0.00
	/// rather than -0.00.
	/// </summary>
	static string F(float v) => (Math.Round(v, 2) + 0).ToString("0.00", CultureInfo.InvariantCulture);
}
