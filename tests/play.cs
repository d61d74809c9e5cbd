using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time, each from a fresh start.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class play
{
	// A fresh start on the menu, as the player starts, past the buttons' first 5 frames.
	public static void menu()
	{
		game.start();
		game.command("frames 5");
	}

	// Into the level select with this much saved progress; music on unless said.
	public static void level_select(int level_clear, int last_completed, string music = "1")
	{
		menu();
		PlayerPrefs.SetString("music", music);
		PlayerPrefs.SetString("level_clear", level_clear.ToString());
		PlayerPrefs.SetString("last_completed", last_completed.ToString());
		game.command("click 400 250");
		game.command("frames 5");
	}

	// Level N from the level select, its paddle and ball in place after 105 fixed steps.
	public static void level(int n, string music = "0")
	{
		level_select(n, n, music);
		game.command("click 400 200");
		game.command("frames 105");
	}

	// The launch button is active 30 steps after it appears.
	public static void launch()
	{
		game.command("frames 30");
		game.command("click 400 200");
	}

	// Frames with the mouse where it brings the paddle to the ball's x plus offset, until done
	// holds or the limit runs out; says whether it held.
	public static bool steer(float offset, int limit, System.Func<bool> done)
	{
		for (int i = 0; i < limit; i++)
		{
			if (done())
				return true;
			GameObject ball = GameObject.Find("ball(Clone)");
			if (ball != null)
			{
				Vector3 view = GameObject.Find("camera").camera.WorldToViewportPoint(ball.transform.position + new Vector3(offset, 0, 0));
				Input.mousePosition = new Vector3(view.x * Screen.width, 100, 0);
			}
			game.frames(1);
		}
		return false;
	}

	// Frames with the input as it is until done holds or the limit runs out.
	public static bool until(int limit, System.Func<bool> done)
	{
		for (int i = 0; i < limit; i++)
		{
			if (done())
				return true;
			game.frames(1);
		}
		return false;
	}

	public static void run(params string[] commands)
	{
		foreach (string command in commands)
			game.command(command);
	}

	public static bool said(string line)
	{
		return engine.lines.Contains(line);
	}

	public static bool drawn(string what)
	{
		return GUI.draws.Any(draw => draw.what == what);
	}

	public static bool gone(string name)
	{
		return GameObject.Find(name) == null;
	}

	public static int count(string name)
	{
		return engine.live().Count(go => go.name == name);
	}

	// How far something moved in the plane.
	public static float distance(Vector3 moved)
	{
		return (float)System.Math.Sqrt(moved.x * moved.x + moved.y * moved.y);
	}

	// Every block's hp, whatever its kind; the barrier has none.
	public static void set_hp(int hp)
	{
		foreach (GameObject block in GameObject.FindGameObjectsWithTag("tag_block"))
		{
			if (block.GetComponent<block_simple_s>() != null)
				block.GetComponent<block_simple_s>().hp = hp;
			if (block.GetComponent<block_gem_s>() != null)
				block.GetComponent<block_gem_s>().hp = hp;
			if (block.GetComponent<wooden_block_s>() != null)
				block.GetComponent<wooden_block_s>().hp = hp;
		}
	}

	public static T script<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static controller_s controller
	{
		get { return script<controller_s>("controller"); }
	}

	public static Vector3 at(string name)
	{
		return GameObject.Find(name).transform.position;
	}

	// No script failed along the way.
	public static void no_errors()
	{
		Assert.DoesNotContain(engine.lines, line => line.StartsWith("error"));
	}
}
