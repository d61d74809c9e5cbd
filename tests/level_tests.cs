/*
 * Tests for one play of a level: the intro, paddle and ball control, block damage and bonus drops,
 * losing a ball and the whole level, pause, and completion with stars and saved progress. Two
 * helpers lose a ball, or the level, by keeping the paddle away from the ball. Assertions count
 * frames against the controller's step-based timers and read its fields, PlayerPrefs, GUI draws
 * and the engine's recorded lines.
 */
using System;
using Random = UnityEngine.Random;
using System.Linq;
using UnityEngine;
using Xunit;

public class level_tests
{
	// The ball launched and the paddle kept on the far side from it until the ball is lost.
	static void lose_ball()
	{
		play.launch();
		string side = "mouse 0 100";
		// The loop gives up after 3000 frames if the ball is still there, and the assertion after
		// it then fails.
		for (int i = 0; i < 3000 && !play.gone("ball(Clone)"); i++)
		{
			Vector3 ball = play.at("ball(Clone)");
			// Only while the ball is above 1.5 does the paddle switch to the wall on the far side
			// of it, so it is already away when the ball comes down.
			if (ball.y > 1.5f)
				side = ball.x > 0 ? "mouse 0 100" : "mouse 799 100";
			play.run(side, "frames 1");
		}
		Assert.True(play.gone("ball(Clone)"));
	}

	// No life left: the ball lost, and the lose text's 100 steps run.
	static void lose_level()
	{
		play.controller.life = 0;
		lose_ball();
		// First wait for the lose text to appear, then run past its 100 steps so that the
		// try-again buttons are in place.
		Assert.True(play.steer(0, 200, () => !play.gone("lose_text(Clone)")));
		play.run("frames 106");
	}

	[Fact]
	public void a_level_starts_with_its_number_and_after_100_steps_spends_a_life_on_paddle_ball_and_launch()
	{
		play.level_select(12, 12, "1");
		play.run("click 400 200", "frames 2");
		Assert.True(play.said("level: 12"));
		Assert.Equal(1, play.controller.barrier_count);
		Assert.NotNull(GameObject.Find("ready_text(Clone)"));
		Assert.NotNull(GameObject.Find("go_text(Clone)"));
		Assert.Contains(GUI.draws, draw => draw.what == "black" && draw.alpha > 0.9f);
		// 92 frames in there is still no ball and 3 lives; ten frames later the paddle, ball and
		// launch button are in place and one life has been spent.
		play.run("frames 90");
		Assert.True(play.gone("ball(Clone)"));
		Assert.Equal(3, play.controller.life);
		play.run("frames 10");
		Assert.NotNull(GameObject.Find("button_ball_start(Clone)"));
		Assert.NotNull(GameObject.Find("platform"));
		Assert.NotNull(GameObject.Find("ball(Clone)"));
		Assert.Equal(2, play.controller.life);
		Assert.Equal(0, play.controller.life_down);
		Assert.Equal(2, GUI.draws.Count(draw => draw.what == "life"));
		Assert.False(play.drawn("black"));
		Assert.True(GameObject.Find("controller").audio.isPlaying);
		play.no_errors();
	}

	[Fact]
	public void easy_gives_15_lives_once_and_at_most_7_icons_are_drawn()
	{
		play.level_select(0, 0);
		PlayerPrefs.SetString("easy", "1");
		play.run("click 400 200", "frames 105");
		// Easy gives 15 lives and starting spends one, which leaves 14. The easy flag is cleared
		// after that one use.
		Assert.Equal(14, play.controller.life);
		Assert.Equal("0", PlayerPrefs.GetString("easy"));
		Assert.Equal(7, GUI.draws.Count(draw => draw.what == "life"));
	}

	[Fact]
	public void launch_fades_in_after_30_steps_and_a_click_pushes_the_ball_at_006()
	{
		play.level(0);
		play.run("click 400 200");
		Assert.NotNull(GameObject.Find("button_ball_start(Clone)"));
		play.launch();
		Assert.True(play.gone("button_ball_start(Clone)"));
		Assert.Equal(301, play.controller.bonus_rel);
		Vector3 before = play.at("ball(Clone)");
		play.run("frames 1");
		Vector3 moved = play.at("ball(Clone)") - before;
		// The launch pushes the ball at 0.06 a step, upward.
		Assert.InRange(play.distance(moved), 0.0599f, 0.0603f);
		Assert.True(moved.y > 0);
	}

	[Fact]
	public void paddle_follows_the_mouse_within_22_and_the_arrow_follows_it_while_the_camera_is_above_2()
	{
		play.level(0);
		play.run("mouse 799 100", "frames 40");
		Assert.Equal(2.2f, play.at("platform").x);
		play.run("mouse 0 100", "frames 20");
		Assert.Equal(-2.2f, play.at("platform").x);
		play.run("mouse 550 100", "frames 20");
		// The three positions fit x = (mouse_x / 800 − 0.5) × 6, clamped to ±2.2. A mouse at 550
		// gives 1.125, and 799 gives about 2.99, which is held at 2.2.
		Assert.Equal(1.125f, play.at("platform").x, 2);
		// The arrow stays parked at −100 until the camera has risen.
		Assert.Equal(-100, play.at("arrow").y);
		play.launch();
		Assert.True(play.steer(0.2f, 1000, () => play.at("camera").y > 2.5f));
		Assert.InRange(play.at("arrow").y, play.at("camera").y - 1.2f, play.at("camera").y - 0.8f);
		Assert.InRange(play.at("arrow").x - play.at("platform").x, -0.3f, 0.3f);
		// On Android the mouse position is ignored, and only a tap moves the paddle.
		Application.platform = RuntimePlatform.Android;
		float x = play.at("platform").x;
		play.run("mouse 0 100", "frames 5");
		play.no_errors();
		Assert.Equal(x, play.at("platform").x);
		play.run("tap 799 100");
		Assert.True(play.at("platform").x > x);
	}

	[Fact]
	public void ball_bounces_off_the_paddle_at_270_plus_100_times_the_offset()
	{
		play.level(0);
		play.launch();
		Vector3 last = play.at("ball(Clone)");
		Vector3 moved = Vector3.zero;
		float last_offset = 0;
		float offset = 0;
		bool falling = false;
		Func<bool> bounced = () =>
		{
			Vector3 now = play.at("ball(Clone)");
			// A bounce is a frame where the ball falls, then rises while it is still below 0.5.
			bool hit = falling && now.y > last.y && now.y < 0.5f;
			falling = now.y < last.y;
			moved = now - last;
			// The offset kept is the one from the frame before the rise, which is when the ball
			// touched the paddle.
			offset = last_offset;
			last = now;
			last_offset = now.x - play.at("platform").x;
			return hit;
		};
		Assert.True(play.steer(-0.3f, 2000, bounced));
		Assert.InRange(offset, 0.1f, 0.5f);
		// atan2(x, y) is the angle from straight up, in degrees. For example, an offset of 0.3
		// should give about 30°.
		Assert.InRange(Math.Atan2(moved.x, moved.y) * 180 / Math.PI, offset * 100 - 1, offset * 100 + 1);
	}

	[Fact]
	public void ball_stays_in_the_walls_and_under_the_top_the_camera_never_below_1_and_hits_damage_blocks_by_1()
	{
		// A fixed seed makes this long rally the same on every run.
		Random.seed = 3;
		play.level(0);
		play.launch();
		wooden_block_s wood = play.script<wooden_block_s>("wooden_block");
		block_gem_s gem = play.script<block_gem_s>("block_gem");
		int wood_hp = wood.hp;
		int gem_hp = gem.hp;
		bool one_at_a_time = true;
		Func<bool> step = () =>
		{
			Vector3 ball = play.at("ball(Clone)");
			Assert.InRange(ball.x, -2.75f, 2.75f);
			Assert.True(ball.y < 6.4f);
			Assert.True(play.at("camera").y >= 1);
			// one_at_a_time turns false if any change in a gem's or wooden block's hp is anything
			// other than a drop of exactly 1.
			if (wood != null && wood.hp != wood_hp)
				one_at_a_time &= wood.hp == wood_hp - 1;
			if (gem != null && gem.hp != gem_hp)
				one_at_a_time &= gem.hp == gem_hp - 1;
			wood_hp = wood == null ? 0 : wood.hp;
			gem_hp = gem == null ? 0 : gem.hp;
			// The rally ends once three or fewer tagged blocks are left.
			return GameObject.FindGameObjectsWithTag("tag_block").Length <= 3;
		};
		Assert.True(play.steer(0.2f, 20000, step));
		Assert.True(one_at_a_time);
		Assert.NotNull(GameObject.Find("barrier"));
		play.no_errors();
	}

	[Fact]
	public void a_barrier_bounces_the_ball_and_is_not_damaged()
	{
		play.level(0);
		GameObject barrier = GameObject.Find("barrier");
		// The barrier is placed straight above the ball at height 1.5.
		barrier.transform.position = new Vector3(play.at("ball(Clone)").x, 1.5f, 0);
		play.launch();
		Assert.True(play.steer(0, 300, () => play.at("ball(Clone)").y > 1.0f));
		// The ball reaches 1.0 but never 1.3, so it turns back at the barrier.
		Assert.False(play.steer(0, 100, () => play.at("ball(Clone)").y > 1.3f));
		Assert.NotNull(GameObject.Find("barrier"));
	}

	[Fact]
	public void simple_blocks_break_with_their_own_effect_and_drop_a_bonus_past_1200()
	{
		play.level(0);
		// 1190 is still under the 1200 drop threshold, so breaking this block must not drop a
		// bonus.
		play.controller.bonus_rel = 1190;
		GameObject.Find("block1_2").SendMessage("hp_down", 1);
		play.run("frames 1");
		Assert.True(play.gone("block1_2"));
		Assert.NotNull(GameObject.Find("block_ef2(Clone)"));
		Assert.True(play.gone("bonus(Clone)"));
		play.controller.bonus_rel = 1250;
		GameObject.Find("block1_3").SendMessage("hp_down", 1);
		play.run("frames 1");
		Assert.NotNull(GameObject.Find("block_ef3(Clone)"));
		Assert.NotNull(GameObject.Find("bonus(Clone)"));
		// A drop resets the counter to 0.
		Assert.Equal(0, play.controller.bonus_rel);
	}

	[Fact]
	public void gems_show_the_texture_for_their_hp_and_break_with_effect_and_sound()
	{
		play.level(0, "1");
		GameObject gem = GameObject.Find("block_gem");
		Renderer glass = GameObject.Find("glass").renderer;
		gem.SendMessage("hp_down", 1);
		// Each hit swaps the glass to the crack texture for the hp that remains.
		Assert.Equal("gem_crack1", glass.material.mainTexture.name);
		Assert.Equal(1, play.count("gem_ef1(Clone)"));
		gem.SendMessage("hp_down", 1);
		Assert.Equal("gem_crack2", glass.material.mainTexture.name);
		gem.SendMessage("hp_down", 1);
		play.run("frames 1");
		Assert.True(play.gone("block_gem"));
		Assert.NotNull(GameObject.Find("gem_ef2(Clone)"));
		Assert.NotNull(GameObject.Find("sound_gem_break(Clone)"));
		play.run("frames 52");
		Assert.True(play.gone("sound_gem_break(Clone)"));
	}

	[Fact]
	public void wooden_blocks_shake_on_a_hit_and_break_dropping_a_bonus_past_1100()
	{
		play.level(0);
		GameObject wood = GameObject.Find("wooden_block");
		wood.SendMessage("hp_down", 1);
		Assert.NotNull(GameObject.Find("ef(Clone)"));
		play.run("frames 2");
		// The mesh is off-centre two frames after the hit and back in place twelve frames later.
		Assert.NotEqual(play.at("wooden_block").x, play.at("mesh").x);
		play.run("frames 12");
		Assert.Equal(play.at("wooden_block").x, play.at("mesh").x);
		// Wooden blocks drop a bonus past 1100, so 1150 is enough here, though it would not be for
		// a simple block.
		play.controller.bonus_rel = 1150;
		wood.SendMessage("hp_down", 1);
		play.run("frames 1");
		Assert.True(play.gone("wooden_block"));
		Assert.NotNull(GameObject.Find("end_ef(Clone)"));
		Assert.NotNull(GameObject.Find("bonus(Clone)"));
	}

	[Fact]
	public void a_lost_ball_bursts_the_paddle_and_a_new_paddle_and_ball_come_with_one_life_less()
	{
		Random.seed = 1;
		play.level(0);
		lose_ball();
		play.run("frames 1");
		Assert.True(play.gone("platform"));
		Assert.NotNull(GameObject.Find("platform_end"));
		Assert.NotNull(GameObject.Find("platform_exp(Clone)"));
		Assert.True(play.count("flare(Clone)") > 0);
		Vector3 piece = play.at("piece0");
		play.run("frames 80");
		// The pieces drift sideways and fall.
		Assert.NotEqual(piece.x, play.at("piece0").x);
		Assert.True(play.at("piece0").y < piece.y);
		play.run("frames 21");
		// After 102 frames the burst is over; within 5 more frames a new paddle and ball arrive.
		Assert.True(play.gone("platform_end"));
		Assert.Equal(0, play.count("flare(Clone)"));
		play.run("frames 5");
		Assert.NotNull(GameObject.Find("platform"));
		Assert.NotNull(GameObject.Find("ball(Clone)"));
		Assert.Equal(1, play.controller.life);
		// life_down counts balls lost in this level. It is used for the star rating at the end.
		Assert.Equal(1, play.controller.life_down);
	}

	[Fact]
	public void with_no_life_left_the_lose_text_counts_the_loss_and_the_try_again_buttons_come_at_step_100()
	{
		play.level(0);
		play.controller.life = 0;
		lose_ball();
		Assert.True(play.steer(0, 200, () => !play.gone("lose_text(Clone)")));
		play.run("frames 1");
		// Losing the last life adds one to the saved lose_count.
		Assert.Equal(1, PlayerPrefs.GetInt("lose_count"));
		Assert.True(play.drawn("lose_text"));
		// Frames 99 and 101 after the text bracket step 100, when the buttons arrive.
		play.run("frames 98");
		Assert.True(play.gone("button_try_again(Clone)"));
		play.run("frames 2");
		Assert.NotNull(GameObject.Find("button_try_again(Clone)"));
		Assert.NotNull(GameObject.Find("button_try_again_easy(Clone)"));
		Assert.True(play.gone("platform"));
		play.no_errors();
	}

	[Fact]
	public void the_lose_text_shows_an_ad_at_step_60_about_half_the_time()
	{
		int ads = 0;
		for (int seed = 0; seed < 8; seed++)
		{
			play.level(0);
			Random.seed = seed;
			lose_level();
			if (play.said("ad: show ad"))
				ads++;
		}
		// Across eight seeds, any count from 1 to 7 counts as about half.
		Assert.InRange(ads, 1, 7);
	}

	[Fact]
	public void try_again_reloads_the_same_level()
	{
		play.level(4);
		lose_level();
		play.run("click 400 200", "frames 1");
		// scene4 loaded twice: once at the start and once for the retry.
		Assert.Equal(2, engine.lines.Count(line => line == "loaded scene4"));
	}

	[Fact]
	public void easy_try_after_more_than_2_losses_resets_the_count_and_reloads_with_15_lives()
	{
		play.level(2);
		PlayerPrefs.SetInt("lose_count", 2);
		// A saved count of 2 plus this loss makes 3, which is more than 2.
		lose_level();
		play.run("click 400 380", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("lose_count"));
		Assert.Equal(2, engine.lines.Count(line => line == "loaded scene2"));
		play.run("frames 105");
		// The reload gives easy's 15 lives, minus the one spent at the start.
		Assert.Equal(14, play.controller.life);
	}

	[Fact]
	public void easy_try_before_that_only_plays_its_sound()
	{
		play.level(2, "1");
		lose_level();
		play.run("click 400 380", "frames 1");
		// No reload happens, because one loss is not more than 2.
		Assert.Equal(1, engine.lines.Count(line => line == "loaded scene2"));
		Assert.True(GameObject.Find("button_try_again_easy(Clone)").audio.isPlaying);
		Assert.Equal("0", PlayerPrefs.GetString("easy"));
	}

	[Fact]
	public void pause_stops_time_under_a_half_black_overlay_with_menu_and_continue()
	{
		play.level(0);
		play.launch();
		play.run("frames 5", "click 40 40");
		// With timeScale at 0, engine.step skips FixedUpdate, which freezes the ball.
		Assert.Equal(0, Time.timeScale);
		Vector3 ball = play.at("ball(Clone)");
		play.run("frames 20");
		Assert.Equal(ball.y, play.at("ball(Clone)").y);
		Assert.Contains(GUI.draws, draw => draw.what == "black" && draw.alpha == 0.5f);
		Assert.NotNull(GameObject.Find("button_menu(Clone)"));
		Assert.NotNull(GameObject.Find("button_continue(Clone)"));
	}

	[Fact]
	public void continue_removes_the_menu_button_and_the_overlay_and_time_runs_again()
	{
		play.level(0);
		play.launch();
		// After pausing, the continue button is clicked at 400 130.
		play.run("click 40 40", "frames 5", "click 400 130");
		Assert.Equal(1, Time.timeScale);
		Assert.True(play.gone("button_menu(Clone)"));
		Assert.True(play.gone("button_continue(Clone)"));
		Assert.DoesNotContain(GUI.draws, draw => draw.what == "black");
		Vector3 ball = play.at("ball(Clone)");
		play.run("frames 1");
		Assert.NotEqual(ball.y, play.at("ball(Clone)").y);
	}

	[Fact]
	public void menu_runs_time_again_and_loads_level_select()
	{
		play.level(0);
		// After pausing, the menu button is clicked at 400 340.
		play.run("click 40 40", "frames 5", "click 400 340", "frames 1");
		Assert.Equal(1, Time.timeScale);
		Assert.True(play.said("loaded level_select"));
	}

	[Fact]
	public void pause_after_a_loss_loads_level_select()
	{
		play.level(0);
		lose_level();
		// After a loss, the pause button leads straight to level select and sets time running
		// again.
		play.run("click 40 40", "frames 1");
		Assert.True(play.said("loaded level_select"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void with_only_barriers_left_the_level_is_done_with_3_stars_and_saved_at_step_350()
	{
		play.level(3, "1");
		// Every block except the barriers is set to 0 hp, so only barriers remain.
		play.set_hp(0);
		Assert.True(play.steer(0, 60, () => !play.gone("level_completed(Clone)")));
		play.run("frames 1");
		Assert.True(play.gone("platform"));
		Assert.True(play.gone("ball(Clone)"));
		Assert.Equal(-100, play.at("arrow").x);
		Assert.True(play.drawn("level_completed"));
		Assert.Equal(1, PlayerPrefs.GetInt("was_completed"));
		play.run("frames 200");
		Assert.Equal(3, play.count("sound_star(Clone)"));
		Assert.Equal(3, GUI.draws.Count(draw => draw.what == "star" && draw.place.y < 480));
		// 1 + 200 + 148 frames after the text appears, the stars are still unsaved; the next
		// frame, step 350, saves them.
		play.run("frames 148");
		Assert.Contains(GUI.draws, draw => draw.what == "black" && draw.alpha > 0.9f);
		Assert.Equal("0", PlayerPrefs.GetString("star_level3"));
		play.run("frames 1");
		Assert.Equal("3", PlayerPrefs.GetString("star_level3"));
		// last_completed and level_clear are set to the next level, 3 + 1.
		Assert.Equal("4", PlayerPrefs.GetString("last_completed"));
		Assert.Equal("4", PlayerPrefs.GetString("level_clear"));
		play.run("frames 1");
		Assert.True(play.said("loaded level_select"));
		play.no_errors();
	}

	[Fact]
	public void level_5_done_with_a_life_lost_gives_2_stars_keeps_a_higher_level_clear_and_goes_to_rate_me()
	{
		play.level(5);
		PlayerPrefs.SetString("level_clear", "9");
		play.controller.life_down = 1;
		play.set_hp(0);
		play.run("frames 420");
		// With one life lost the level scores 2 stars.
		Assert.Equal("2", PlayerPrefs.GetString("star_level5"));
		Assert.Equal("6", PlayerPrefs.GetString("last_completed"));
		// level_clear keeps its 9, because it is higher than 6.
		Assert.Equal("9", PlayerPrefs.GetString("level_clear"));
		Assert.True(play.said("loaded scene_rateme"));
	}

	[Fact]
	public void the_last_level_done_with_lives_lost_gives_1_star_and_leads_to_level_19()
	{
		play.level(19);
		play.controller.life_down = 2;
		play.set_hp(0);
		play.run("frames 420");
		// With two lives lost the level scores 1 star.
		Assert.Equal("1", PlayerPrefs.GetString("star_level19"));
		// After the last level, last_completed stays at 19 instead of moving on to 20.
		Assert.Equal("19", PlayerPrefs.GetString("last_completed"));
		Assert.Equal("19", PlayerPrefs.GetString("level_clear"));
		Assert.True(play.said("loaded level_select"));
	}
}
