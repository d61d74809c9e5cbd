/*
 * Drives the menu scene through the play helpers and checks what it leaves behind: ad calls and
 * loads logged by the engine, stored preferences, and GUI draws with their rect, alpha and depth.
 * Each test starts with play.menu(), which starts the game fresh and runs 5 frames, so the frame
 * counts below add to those 5.
 */
using UnityEngine;
using Xunit;

public class menu_tests
{
	[Fact]
	public void menu_draws_its_backdrop_caches_ads_and_f12_deletes_every_pref()
	{
		play.menu();
		Assert.True(play.said("ad: publisher key YOUR_ADBUDDIZ_PUBLISHER_KEY"));
		Assert.True(play.said("ad: cache ads"));
		Assert.Equal(0, PlayerPrefs.GetInt("was_completed"));
		Assert.Contains(GUI.draws, draw => draw.what == "menu_back" && draw.place.width == 800 && draw.place.height == 480 && draw.depth == 10);
		play.run("key f12");
		// F12 clears every key, including the easy and music values the menu wrote at start.
		Assert.Empty(PlayerPrefs.all);
		play.no_errors();
	}

	[Fact]
	public void start_sets_easy_fades_in_after_30_steps_and_a_click_loads_level_select()
	{
		play.menu();
		Assert.Equal("1", PlayerPrefs.GetString("easy"));
		// With menu's 5 frames, 24 more makes 29, so the button is still transparent; 2 more makes
		// 31, past the 30-step delay.
		play.run("frames 24");
		Assert.Contains(GUI.draws, draw => draw.what == "button_start" && draw.alpha == 0);
		play.run("frames 2");
		Assert.Contains(GUI.draws, draw => draw.what == "button_start" && draw.alpha > 0);
		play.run("click 400 250");
		Assert.True(play.said("loaded level_select"));
		play.no_errors();
	}

	[Fact]
	public void start_answers_a_tap_as_well()
	{
		play.menu();
		// The tap needs one frame to be handled before the load shows.
		play.run("tap 400 250", "frames 1");
		Assert.True(play.said("loaded level_select"));
	}

	[Fact]
	public void music_is_stored_on_at_first_start_and_a_tap_toggles_it()
	{
		play.menu();
		AudioSource audio = GameObject.Find("button_music").audio;
		Assert.Equal("1", PlayerPrefs.GetString("music"));
		Assert.True(audio.isPlaying);
		// Menu's 5 frames plus 5 more reach the 10-frame guard, so this tap counts.
		play.run("frames 5", "tap 50 50");
		Assert.Equal("0", PlayerPrefs.GetString("music"));
		Assert.False(audio.isPlaying);
		Assert.True(play.drawn("music_off"));
		play.run("tap 50 50");
		Assert.Equal("1", PlayerPrefs.GetString("music"));
		Assert.True(audio.isPlaying);
		Assert.True(play.drawn("music_on"));
	}

	[Fact]
	public void music_ignores_taps_in_its_first_10_frames_and_clicks()
	{
		play.menu();
		// Only 5 frames have run, so this tap falls inside the guard; the later click is ignored
		// because the button reacts only to taps.
		play.run("tap 50 50");
		Assert.Equal("1", PlayerPrefs.GetString("music"));
		play.run("frames 5", "click 50 50");
		Assert.Equal("1", PlayerPrefs.GetString("music"));
	}

	[Fact]
	public void music_stays_off_on_the_next_start_and_a_tap_turns_it_on()
	{
		play.menu();
		PlayerPrefs.SetString("music", "0");
		// The reload keeps the stored 0, and 12 frames clear the guard before the tap.
		Application.LoadLevel("menu_base");
		play.run("frames 12");
		Assert.False(GameObject.Find("button_music").audio.isPlaying);
		Assert.True(play.drawn("music_off"));
		play.run("tap 50 50");
		Assert.True(GameObject.Find("button_music").audio.isPlaying);
	}

	[Fact]
	public void exit_shows_an_ad_and_quits_80_fixed_steps_later()
	{
		play.menu();
		play.run("click 750 50");
		Assert.True(play.said("ad: show ad"));
		// 77 frames after the click the game still runs; the next frame quits.
		play.run("frames 77");
		Assert.False(engine.quit);
		play.run("frames 1");
		Assert.True(engine.quit);
		Assert.True(play.said("quit"));
	}

	[Fact]
	public void other_game_opens_the_store_url()
	{
		play.menu();
		play.run("click 50 400");
		Assert.Contains(engine.lines, line => line.StartsWith("open url market://details?id="));
	}

	[Fact]
	public void credit_label_is_drawn_over_the_screen()
	{
		play.menu();
		Assert.Contains(GUI.draws, draw => draw.what == "Music By: Alex Sample" && draw.place.width == 800);
	}
}
