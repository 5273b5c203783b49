using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: starts scene GameScene1, runs frames, passes on typed input and
/// prints the screen.
/// </summary>
public static class Host
{
	public static void Start()
	{
		Engine.RegisterScene("GameScene1", GameScene1.Build);
		Engine.LoadScene("GameScene1");
		Engine.Frame();
	}

	public static void Wait(int frames)
	{
		for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Frame();
	}

	/// <summary>Clicks the active object of that name: its Button and its click handlers, the
	/// mouse button released in that frame.</summary>
	public static bool Press(string name)
	{
		GameObject go = Engine.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		if (go == null) return false;
		go.GetComponent<Button>()?.onClick.Invoke();
		foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
			h.OnPointerClick(new PointerEventData());
		int loads = Engine.sceneLoads;
		Input.mouseUp = true;
		Engine.Frame();
		Input.mouseUp = false;
		if (Engine.sceneLoads != loads) Engine.Frame();
		return true;
	}

	public static void Key(KeyCode key, int frames)
	{
		Input.keys.Add(key);
		Wait(frames);
		Input.keys.Remove(key);
	}

	/// <summary>Holds a touch at a screen point: it begins, then stays.</summary>
	public static void Touch(float x, float y, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Input.touches.Clear();
			Input.touches.Add(new Touch { position = new Vector2(x, y), phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary });
			Engine.Frame();
		}
		Input.touches.Clear();
	}

	/// <summary>Runs one command line; false for one it does not know.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		try
		{
			switch (w[0])
			{
				case "press": return Press(line.Trim().Substring(6));
				case "key": Key(Enum.Parse<KeyCode>(w[1]), w.Length > 2 ? int.Parse(w[2]) : 1); return true;
				case "touch": Touch(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), w.Length > 3 ? int.Parse(w[3]) : 1); return true;
				case "wait": Wait(w.Length > 1 ? int.Parse(w[1]) : 1); return true;
				case "quit": Application.Quit(); return true;
			}
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { }
		return false;
	}

	/// <summary>The active panels, each visible text and, in play, the players and each falling
	/// piece, switch and coin.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder();
		sb.AppendLine("[" + string.Join(", ", GameScene1.panels.Where(p => p.activeInHierarchy).Select(p => p.name)) + "]");
		foreach (GameObject go in Engine.Objects().Where(o => o.activeInHierarchy))
		{
			Text t = go.GetComponent<Text>();
			if (t != null && t.enabled && t.text != "") sb.AppendLine("  " + go.transform.parent?.name + "/" + go.name + ": " + t.text);
		}
		if (MenuScript.singletonInstance.displayInGameMenu.activeInHierarchy)
		{
			PlayerController pc = PlayerController.singletonInstance;
			sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  players: left x={0:F2} {1}, right x={2:F2} {3}",
				pc.playerLeft.position.x, pc.teamTypeLeft, pc.playerRight.position.x, pc.teamTypeRight));
			foreach (EnemyAi e in GameScene1.pieces.Where(e => e.gameObject.activeInHierarchy))
				sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} x={1:F2} y={2:F2} h={3:F2}{4}", e.name.ToLower(),
					e.transform.position.x, e.transform.position.y, e.transform.localScale.y, e.aiType == AiType.currency ? "" : " " + e.teamType));
		}
		return sb.ToString();
	}
}
