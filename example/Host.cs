// The engine's part at run time: frames, the player's input and the animation that no clip plays
// here. Each command is one line; output is every change of a UI text as "name: text" and the
// game's log lines.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	public readonly Scene scene;
	readonly Action<string> output;
	bool pressed;

	Host(Scene scene, Action<string> output)
	{
		this.scene = scene;
		this.output = output;
	}

	// Builds the scene, calls loadPrefs (saved PlayerPrefs) and activates it.
	public static Host Start(Action<string> output, Action loadPrefs)
	{
		Engine.Log = output;
		Scene scene = Scene.Build();
		Engine.TextChanged = t => output(t.name + ": " + t.text);
		if (loadPrefs != null) loadPrefs();
		scene.root.SetActive(true);
		return new Host(scene, output);
	}

	static GameObject Player { get { return eventListener.myPlayer; } }

	static bool Clickable(GameObject button)
	{
		return button.activeInHierarchy && button.GetComponent<Image>().raycastTarget;
	}

	public void Run(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0])
		{
		case "wait": Engine.Run(Number(w[1])); break;
		case "show":
			foreach (GameObject g in Engine.Objects())
			{
				Text t = g.GetComponent<Text>();
				if (t != null && g.activeInHierarchy) output(g.name + ": " + t.text);
			}
			break;
		case "tap":
			if (Clickable(scene.runOne)) scene.eventCreator.myControls(true);
			else output("(the run button takes no tap)");
			break;
		case "press":
			pressed = Clickable(scene.actionOne);
			if (pressed) scene.eventCreator.actionState(true);
			else output("(the action button takes no press)");
			break;
		case "release":
			if (pressed) scene.eventCreator.actionState(false);
			pressed = false;
			break;
		case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); break;
		case "click": Send(GameObject.Find(w[1]), w[2], w.Length > 3 ? w[3] : null, w[1]); break;
		case "anim": Send(Player, w[1], w.Length > 2 ? w[2] : null, "Player"); break;
		case "state": Player.GetComponent<Animator>().Play(w[1], -1, 0f); break;
		case "float": Player.GetComponent<Animator>().SetFloat(w[1], Number(w[2])); break;
		case "hand":
			Player.transform.Find("Root_jnt/Hips_jnt/Body_jnt/Spine_jnt/UpperArm_Right_jnt/LowerArm_Right_jnt/Hand_Right_jnt").localEulerAngles = new Vector3(Number(w[1]), Number(w[2]), Number(w[3]));
			break;
		case "move": Move(new Vector3(Number(w[1]), Number(w[2]), Number(w[3])), Number(w[4])); break;
		default: output("unknown command: " + w[0]); break;
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Root motion: the animation moves the athlete through its Rigidbody, frame by frame.
	void Move(Vector3 by, float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
		for (int i = 0; i < frames; i++)
		{
			GameObject player = Player;
			if (player != null && player.GetComponent<Animator>().applyRootMotion)
			{
				Rigidbody body = player.GetComponent<Rigidbody>();
				Vector3 to = player.transform.position + by / frames;
				if (body.isKinematic) player.transform.position = to;
				else body.MovePosition(to);
			}
			Engine.Frame();
		}
	}

	// What a UI button, input field or animation event does: a method by name, its argument parsed
	// to the method's parameter type.
	void Send(GameObject target, string method, string argument, string name)
	{
		if (target == null)
		{
			output("no active object " + name);
			return;
		}
		object value = null;
		if (argument != null)
		{
			Type type = typeof(string);
			foreach (MonoBehaviour m in target.GetComponents<MonoBehaviour>())
			{
				MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (info != null && info.GetParameters().Length == 1) type = info.GetParameters()[0].ParameterType;
			}
			value = Convert.ChangeType(argument, type, CultureInfo.InvariantCulture);
		}
		target.SendMessage(method, value);
	}
}
