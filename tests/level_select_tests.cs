/*
 * Tests for the level picker, the ad shown after a completed level, and the rate-me scene. They
 * seed or set PlayerPrefs, drive the picker with keys, clicks, swipes and raw touches, and check
 * the chosen level, GUI draws, saved prefs, and the lines the engine records for loads, ads and
 * URLs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class level_select_tests
{
	static level_selecter_s selecter
	{
		// The script is looked up again on every use, because a scene load replaces every object.
		get { return play.script<level_selecter_s>("level_selecter"); }
	}

	[Fact]
	public void first_open_seeds_the_prefs_and_keys_and_swipes_change_the_level_within_0_to_20()
	{
		play.menu();
		play.run("click 400 250", "frames 5");
		for (int i = 0; i <= 20; i++)
			Assert.Equal("0", PlayerPrefs.GetString("star_level" + i));
		Assert.Equal("0", PlayerPrefs.GetString("level_clear"));
		Assert.Equal("0", PlayerPrefs.GetString("last_completed"));
		Assert.Equal("0", PlayerPrefs.GetString("easy"));
		Assert.Equal(0, PlayerPrefs.GetInt("lose_count"));
		Assert.Equal(0, selecter.current_mission);
		Assert.True(GameObject.Find("level_selecter").audio.isPlaying);
		// At level 0 the a key leaves the level where it is, and d then moves it to 1.
		play.run("key a", "key d");
		Assert.Equal(1, selecter.current_mission);
		Assert.NotNull(GameObject.Find("sound_selecter(Clone)"));
		play.run("swipe 600 240 400");
		Assert.Equal(2, selecter.current_mission);
		play.run("swipe 400 240 405", "swipe 400 460 100");
		// Neither of these two swipes changes the level.
		Assert.Equal(2, selecter.current_mission);
		play.run("swipe 400 240 600");
		Assert.Equal(1, selecter.current_mission);
		for (int i = 0; i < 25; i++)
			play.run("key d");
		// Twenty-five presses of d stop at level 20.
		Assert.Equal(20, selecter.current_mission);
		play.no_errors();
	}

	[Fact]
	public void picker_opens_on_the_last_completed_level_with_saved_stars_and_locks()
	{
		play.menu();
		PlayerPrefs.SetString("star_level0", "3");
		PlayerPrefs.SetString("star_level1", "2");
		PlayerPrefs.SetString("star_level2", "1");
		for (int i = 3; i <= 20; i++)
			PlayerPrefs.SetString("star_level" + i, "0");
		PlayerPrefs.SetString("level_clear", "2");
		PlayerPrefs.SetString("last_completed", "2");
		play.run("click 400 250", "frames 2");
		Assert.Equal(2, selecter.current_mission);
		Assert.True(play.drawn("star_3") && play.drawn("star_2") && play.drawn("star_1"));
		// With level_clear at 2, the 18 levels from 3 to 20 are drawn as locked.
		Assert.Equal(18, GUI.draws.Count(draw => draw.what == "blocked"));
	}

	[Fact]
	public void after_a_completed_level_an_ad_shows_about_half_the_time()
	{
		play.menu();
		// A fixed seed keeps the twenty coin flips repeatable, and 4 to 16 ads out of 20 counts as
		// about half.
		Random.seed = 7;
		int ads = 0;
		for (int i = 0; i < 20; i++)
		{
			PlayerPrefs.SetInt("was_completed", 1);
			engine.lines.Clear();
			Application.LoadLevel("level_select");
			play.run("frames 1");
			// Every load clears the was_completed flag, so each pass sets it again first.
			Assert.Equal(0, PlayerPrefs.GetInt("was_completed"));
			if (play.said("ad: show ad"))
				ads++;
		}
		Assert.InRange(ads, 4, 16);
		engine.lines.Clear();
		Application.LoadLevel("level_select");
		play.run("frames 1");
		// Without the flag, no ad is shown.
		Assert.False(play.said("ad: show ad"));
	}

	[Fact]
	public void play_loads_an_unlocked_level_and_draws_the_loading_screen()
	{
		play.level_select(1, 1);
		play.run("mouse 400 200");
		// While the press is held, the loading screen is drawn; releasing it loads the level.
		Input.mouse_held = true;
		play.run("frames 1");
		Assert.True(play.drawn("loading_back") && play.drawn("loading_text"));
		Input.mouse_held = false;
		play.run("frames 1");
		Assert.True(play.said("loaded scene1"));
	}

	[Fact]
	public void play_does_nothing_on_a_locked_level()
	{
		play.level_select(1, 1);
		play.run("key d", "click 400 200", "frames 2");
		Assert.False(play.said("loaded scene2"));
		Assert.False(play.drawn("loading_back"));
	}

	[Fact]
	public void a_short_tap_plays_but_a_long_press_or_a_drag_does_not()
	{
		play.level_select(0, 0);
		play.run("swipe 400 200 500", "frames 1");
		Touch finger = new Touch();
		finger.position = new Vector2(400, 280);
		finger.phase = TouchPhase.Began;
		Input.touches = new Touch[] { finger };
		play.run("frames 1");
		finger.phase = TouchPhase.Stationary;
		Input.touches = new Touch[] { finger };
		// The finger stays down for 21 frames before it is released, which makes a long press
		// rather than a tap.
		play.run("frames 20");
		finger.phase = TouchPhase.Ended;
		Input.touches = new Touch[] { finger };
		play.run("frames 1");
		Input.release();
		play.run("frames 1");
		Assert.False(play.said("loaded scene0"));
		play.run("tap 400 200", "frames 1");
		Assert.True(play.said("loaded scene0"));
	}

	[Fact]
	public void return_loads_the_menu()
	{
		play.level_select(0, 0);
		play.run("click 80 420", "frames 1");
		Assert.True(play.said("loaded menu_base"));
	}

	[Fact]
	public void rate_me_draws_its_prompt_opens_the_store_and_continues_to_level_select()
	{
		play.menu();
		PlayerPrefs.SetInt("was_completed", 1);
		Application.LoadLevel("scene_rateme");
		play.run("frames 6");
		Assert.Equal(0, PlayerPrefs.GetInt("was_completed"));
		// The prompt is drawn twice, once at x 2 and once at x 0.
		Assert.Contains(GUI.draws, draw => draw.what == "Please, rate the game on\n google market.\n Thank You!" && draw.place.x == 2);
		Assert.Contains(GUI.draws, draw => draw.what == "Please, rate the game on\n google market.\n Thank You!" && draw.place.x == 0);
		play.run("click 400 380");
		Assert.Contains(engine.lines, line => line.StartsWith("open url market://details?id="));
		play.run("click 700 440", "frames 1");
		Assert.True(play.said("loaded level_select"));
	}
}
