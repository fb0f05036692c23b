// The engine's part for the scripts, since Unity is not here: builds the scene in code, runs the
// stand-in's frames and takes typed commands as the player's input, one a line, printing a status
// line after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Game
{
	/// <summary>
	/// Printed at start and for any unknown command word. "key" takes KeyCode names, which
	/// Enum.Parse reads without regard to case.
	/// </summary>
	const string Help = "commands: wait S | key f, e or escape | axis H V | touch NAME | leave | hit | enemy D | click LABEL | render";
	/// <summary>
	/// Object names taken right after the level was built. Status compares the current scene with
	/// them, so removed objects show with "-" and new ones with "+".
	/// </summary>
	static List<string> loaded;
	/// <summary>
	/// The object the player's trigger is on, or null. Step sends OnTriggerStay for it each physics
	/// step until "leave", a new touch, a restart or its removal from the scene.
	/// </summary>
	static GameObject touching;

	public static void Main()
	{
		Start();
		Console.WriteLine(Help);
		for (string line; (line = Console.ReadLine()) != null; )
		{
			try
			{
				Console.WriteLine(Run(line.Trim()));
			}
			catch (Exception e)
			{
				// A bad command, such as an unparsable number or an unknown name, prints its
				// exception message, and the loop goes on to the next line.
				Console.WriteLine(e.Message);
			}
		}
	}

	/// <summary>Starts the engine afresh on the first level, "game".</summary>
	public static void Start()
	{
		// float.Parse reads "0.5" with a dot, and the status prints dots, whatever the machine's
		// culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Both hooks are set before the level loads, so Build makes the scene and every frame runs
		// Step.
		Host.Loader = Build;
		Host.Physics = Step;
		Host.Reset();
		touching = null;
		Host.Load("game");
	}

	/// <summary>Scenes are not written: every level gets this one.</summary>
	static void Build(string level)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 3, -6);
		camera.AddComponent<Camera>();
		// Each effect gets its own Shader, so Render can check that a blit went through a material
		// made from that effect's shader.
		camera.AddComponent<SepiaToneEffect>().shader = new Shader();
		camera.AddComponent<TwirlEffect>().shader = new Shader();
		camera.AddComponent<VortexEffect>().shader = new Shader();
		GameObject waterObject = Trigger("Water");
		waterObject.transform.position = new Vector3(0, -5, 0);
		Water_Danger water = waterObject.AddComponent<Water_Danger>();
		Player player = new GameObject("Player").AddComponent<Player>();
		player.animator = player.gameObject.AddComponent<Animator>();
		player.water = water;
		player.waterSave = waterObject;
		// Sets lockDoor, lockDoor2 and so on up to lockDoor8 by name: i = 1 gives "lockDoor" with
		// Door1, and i = 3 gives "lockDoor3" with Door3.
		for (int i = 1; i <= 8; i++)
			typeof(Player).GetField(i == 1 ? "lockDoor" : "lockDoor" + i).SetValue(player, new GameObject("Door" + i));
		player.lightOP_CL1 = new GameObject("LightClosed");
		player.LightModel1 = new GameObject("LightModel");
		// The light model starts hidden, so Status shows "light off" until something activates it.
		player.LightModel1.SetActive(false);
		GameObject enemy = new GameObject("Enemy");
		enemy.transform.position = new Vector3(0, 0, 20);
		enemy.AddComponent<Animator>();
		AIEnemy ai = enemy.AddComponent<AIEnemy>();
		ai.Target = player.transform;
		ai.Effects = new GameObject("DeathEffect").AddComponent<ParticleEmitter>();
		Pause pause = new GameObject("Pause").AddComponent<Pause>();
		pause.water = water;
		pause.levelToLoad = "MainMenu";
		foreach (string name in "Food Item Key1 Key2 Key3 Key4 Key5 Key6 Key7 Key8 lightOP FinishRadio doorgotoroom gotoscene doorgotochallenge EnemySword Sword".Split(' '))
			Trigger(name);
		// Build runs on every load, so a restart or a door takes a fresh snapshot of the new
		// scene.
		loaded = Names();
	}

	static GameObject Trigger(string name)
	{
		GameObject trigger = new GameObject(name);
		trigger.AddComponent<Collider>();
		return trigger;
	}

	/// <summary>The physics step: the player's trigger stays on what it touches while that is in the scene.</summary>
	static void Step()
	{
		// Contains(null) is false, so with no touch nothing is sent. An object that was destroyed,
		// or that belonged to the scene before a load, drops the touch.
		if (!Host.Objects.Contains(touching))
			touching = null;
		else
			Find("Player").SendMessage("OnTriggerStay", touching.GetComponent<Collider>());
	}

	public static GameObject Find(string name) => Host.Objects.FirstOrDefault(o => o.name == name);

	static List<string> Names() => Host.Objects.Select(o => o.name).ToList();

	/// <summary>Runs one command and returns what it shows.</summary>
	public static string Run(string line)
	{
		// Only the first space splits, so "click MAIN MENU" keeps "MAIN MENU" whole as the
		// argument.
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		Transform player = Find("Player").transform;
		switch (words[0])
		{
			case "wait":
				// Seconds become whole frames of Host.Step: "wait 1" runs 50 frames, "wait 74.1"
				// runs 3705 and "wait 0.02" runs one. Zero or a negative value runs none.
				for (int i = (int)Math.Round(float.Parse(arg) / Host.Step); i > 0; i--)
					Host.Frame();
				break;
			case "key":
				// The key counts as down for this one frame only, because Frame clears Input.down
				// at its end.
				Input.down.Add(Enum.Parse<KeyCode>(arg, true));
				Host.Frame();
				break;
			// No frame runs here. The axes keep these values for every later frame until they are
			// changed.
			case "axis":
				string[] values = arg.Split(' ');
				Input.axes["Horizontal"] = float.Parse(values[0]);
				Input.axes["Vertical"] = float.Parse(values[1]);
				break;
			case "touch":
				touching = Find(arg) ?? throw new ArgumentException("nothing is named " + arg);
				// The enter message reaches the player at once. The frame that follows then sends
				// the first OnTriggerStay through Step.
				player.gameObject.SendMessage("OnTriggerEnter", touching.GetComponent<Collider>());
				Host.Frame();
				break;
			case "leave":
				// No exit message is sent; the player just stops getting stays.
				touching = null;
				break;
			case "hit":
				// Delivers one sword hit without running a frame. Once the enemy is gone, Find
				// gives null and the command prints the exception's message.
				Find("Enemy").SendMessage("OnTriggerEnter", Find("Sword").GetComponent<Collider>());
				break;
			case "enemy":
				// Puts the enemy D units straight ahead of the player. With the player at the
				// origin facing +z, "enemy 7" places it at (0, 0, 7).
				Find("Enemy").transform.position = player.position + player.rotation * Vector3.forward * float.Parse(arg);
				break;
			case "click":
				// For one frame, GUI.Button returns true for the button with exactly this label.
				GUI.clicked = arg;
				Host.Frame();
				break;
			case "render":
				return Render() + Status();
			default:
				return Help;
		}
		return Status();
	}

	/// <summary>One camera frame through each image effect in turn.</summary>
	static string Render()
	{
		string shown = "";
		RenderTexture source = new RenderTexture();
		foreach (ImageEffectBase effect in Camera.main.gameObject.GetComponents<ImageEffectBase>())
		{
			RenderTexture destination = new RenderTexture();
			Host.Call(effect, "OnRenderImage", source, destination);
			Material material = destination.blitMaterial;
			// Lists the values the effect set on its material. "blitted" appears only when the
			// destination got exactly the previous texture and a material on this effect's own
			// shader.
			shown += effect.GetType().Name + string.Concat(material?.values.Select(v => $" {v.Key}={v.Value}") ?? new string[0])
				+ (destination.blitSource == source && material?.shader == effect.shader ? " blitted\n" : " not blitted\n");
			// The next effect reads this one's output.
			source = destination;
		}
		return shown;
	}

	static string Status()
	{
		Player player = Find("Player").GetComponent<Player>();
		GameObject enemy = Find("Enemy");
		Vector3 facing = player.transform.rotation * Vector3.forward;
		// The health bar is the first button with an empty label. It shows as "-" on frames where
		// no such button was drawn.
		string bar = GUI.drawn.Where(d => d.kind == "Button" && d.text == "").Select(d => d.rect.width.ToString("0.0")).FirstOrDefault() ?? "-";
		List<string> names = Names();
		// WaterLevel shows "-" until something stores it, and isGameOver reads 0 while unset.
		return $"[{Application.loadedLevelName}] time {Time.time:0.00} scale {Time.timeScale} | health {player.healthBar:0.0} over {player.isGameOver} bar {bar}"
			+ $" | water {Find("Water").transform.position.y:0.000} WaterLevel {(PlayerPrefs.HasKey("WaterLevel") ? PlayerPrefs.GetFloat("WaterLevel").ToString("0.000") : "-")} isGameOver {PlayerPrefs.GetInt("isGameOver")}"
			+ $" | player {Parameters(player.animator)} yaw {Math.Atan2(facing.x, facing.z) * 180 / Math.PI:0}"
			+ (enemy == null ? " | enemy gone" : $" | enemy health {enemy.GetComponent<AIEnemy>().Health} distance {Vector3.Distance(enemy.transform.position, player.transform.position):0.00} {Parameters(enemy.GetComponent<Animator>())}")
			+ " | scene " + string.Join(" ", loaded.Except(names).Select(n => "-" + n).Concat(names.Except(loaded).Select(n => "+" + n)))
			+ $" | light {(Find("LightModel").activeSelf ? "on" : "off")}"
			+ " | gui " + string.Join(", ", GUI.drawn.Where(d => d.text != "").Select(d => d.text));
	}

	static string Parameters(Animator animator) => string.Join(" ", animator.parameters.Select(p => $"{p.Key}={p.Value}"));
}
