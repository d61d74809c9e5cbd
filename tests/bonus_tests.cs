/*
 * Tests for the falling bonus and the nine bonus effects, run frame by frame through the play
 * helper and the engine loop. The helpers below start a level with the ball in flight and then
 * turn a bonus on in one of two ways. One writes bonus_index and a large bonus_time straight onto
 * the controller. The other pushes bonus_rel past the drop threshold, breaks a block, and fixes
 * which bonus the catch picks by seeding Random every frame. Each test checks positions,
 * renderers, GUI draws and block hp, and some end a bonus early by setting bonus_time to 1 and
 * running a frame or two.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Random = UnityEngine.Random;

public class bonus_tests
{
	// How far the ball goes in the next fixed step.
	static float ball_speed()
	{
		// One frame is one fixed step, because engine.step calls FixedUpdate once a frame whenever
		// timeScale is above 0.
		Vector3 before = play.at("ball(Clone)");
		play.run("frames 1");
		return play.distance(play.at("ball(Clone)") - before);
	}

	// A level with the ball launched and on its way up.
	static void launched()
	{
		play.level(0);
		play.launch();
		// Ten frames carry the ball clear of the paddle, so later measurements are taken on a ball
		// in flight.
		play.run("frames 10");
	}

	// Keeps the ball on the paddle for this many frames.
	static void keep_ball(int frames)
	{
		play.steer(0.2f, frames, () => false);
	}

	// The ball flies through the blocks, so that what breaks them is the bonus.
	static void ball_misses_blocks()
	{
		play.script<ball_s>("ball(Clone)").all_blocks = new GameObject[0];
	}

	// A bonus that stays on for as long as the test goes on.
	static void set_bonus(int index)
	{
		play.controller.bonus_index = index;
		// 100000 is far more steps than any test runs, so the bonus never times out by itself.
		play.controller.bonus_time = 100000;
	}

	// A block broken past the drop threshold, with the paddle held under the middle.
	static void drop_bonus(string block)
	{
		// Past the threshold a broken block drops a bonus: level_tests shows 1190 dropping nothing
		// for a simple block and 1250 dropping one.
		play.controller.bonus_rel = 1500;
		// One point of damage breaks these simple blocks, as level_tests shows for block1_2 and
		// block1_3.
		GameObject.Find(block).SendMessage("hp_down", 1);
		// The paddle goes to mid-screen, and the frame lets the broken block's destruction and the
		// bonus spawn take effect.
		play.run("mouse 400 100", "frames 1");
		Assert.NotNull(GameObject.Find("bonus(Clone)"));
	}

	// The paddle catches the bonus; the stand-in's Random is seeded each frame with a seed whose
	// first value (System.Random's NextDouble) makes the pick, Ceil(value * 9), this index.
	static void catch_bonus(int index)
	{
		// Searches for the smallest seed whose first System.Random draw gives Ceil(value * 9)
		// equal to index, so each index from 1 to 9 gets its own seed.
		int seed = 0;
		while ((int)Math.Ceiling(new System.Random(seed).NextDouble() * 9) != index)
			seed++;
		Assert.True(play.until(60, () =>
		{
			// Reseeding on every frame means that whichever frame the catch lands on, the pick
			// draws the first value of this seed.
			Random.seed = seed;
			return play.gone("bonus(Clone)");
		}));
		Assert.Equal(index, play.controller.bonus_index);
		// Expected durations: 800 steps for bonus 3, 300 for bonus 8, and 500 for every other
		// index.
		Assert.Equal(index == 3 ? 800 : index == 8 ? 300 : 500, play.controller.bonus_time);
	}

	[Fact]
	public void a_bonus_falls_to_the_paddle_and_when_caught_slows_the_ball_flashes_and_labels_the_bonus()
	{
		launched();
		ball_misses_blocks();
		// One frame of bonus 8 brings the ball to its fast speed (0.2 in the bonus 8 test). Both
		// fields are then set straight to 0, and the check below confirms the speed stays above
		// 0.19.
		set_bonus(8);
		play.run("frames 1");
		play.controller.bonus_index = 0;
		play.controller.bonus_time = 0;
		Assert.True(ball_speed() > 0.19f);
		drop_bonus("block1");
		Vector3 start = play.at("bonus(Clone)");
		play.run("frames 1");
		Vector3 moved = play.at("bonus(Clone)") - start;
		// Each step the bonus falls 0.08 and closes a tenth of its horizontal gap to the paddle.
		// For example, with the bonus at x 0 and the paddle at 0.5, x moves by 0.05.
		Assert.Equal(-0.08f, moved.y, 3);
		Assert.Equal((play.at("platform").x - start.x) / 10, moved.x, 2);
		catch_bonus(9);
		// Catching the bonus takes the ball from above 0.19 down to at most 0.1 a step.
		Assert.True(ball_speed() <= 0.1001f);
		GameObject flash = GameObject.Find("bonus_create_ef(Clone)");
		Assert.Equal(GameObject.Find("platform").transform, flash.transform.parent);
		GameObject label = GameObject.Find("bonus_text(Clone)");
		// The label's texture is named bonus_text followed by the caught index.
		Assert.Equal("bonus_text9", label.renderer.material.mainTexture.name);
		float label_y = label.transform.position.y;
		play.run("frames 10");
		// Over the ten frames the label rises and its alpha drops, so it drifts up while fading.
		Assert.True(label.transform.position.y > label_y);
		Assert.True(label.renderer.material.color.a < 1);
		play.run("frames 100");
		// After 110 frames both the label and the flash have been removed.
		Assert.True(play.gone("bonus_text(Clone)"));
		Assert.True(play.gone("bonus_create_ef(Clone)"));
		play.no_errors();
	}

	[Fact]
	public void the_pick_is_random_from_1_to_9()
	{
		// A fixed seed keeps the twelve picks the same on every run.
		Random.seed = 2;
		int[] seen = new int[10];
		for (int i = 0; i < 12; i++)
		{
			launched();
			drop_bonus("block1_2");
			Assert.True(play.until(60, () => play.gone("bonus(Clone)")));
			// seen is indexed by bonus_index from 0 to 9. The checks require that 0 never comes up
			// and that at least four different bonuses do.
			seen[play.controller.bonus_index]++;
		}
		Assert.Equal(0, seen[0]);
		Assert.True(seen.Count(n => n > 0) >= 4);
	}

	[Fact]
	public void without_a_paddle_a_bonus_falls_away()
	{
		play.level_select(0, 0, "0");
		// Only 5 frames into the level, so the paddle has not appeared yet (level_tests shows it
		// arriving after 100 steps) and nothing can catch the bonus.
		play.run("click 400 200", "frames 5");
		play.controller.bonus_rel = 1500;
		GameObject.Find("block1").SendMessage("hp_down", 1);
		play.run("frames 82");
		// 82 steps at 0.08 a step is a fall of about 6.56.
		Assert.InRange(play.at("bonus(Clone)").y, -6.05f, -5.85f);
		play.run("frames 15");
		Assert.True(play.gone("bonus(Clone)"));
		// The bonus left the field without being caught, so no bonus was ever applied.
		Assert.Equal(0, play.controller.bonus_index);
	}

	[Fact]
	public void bonus_1_gives_three_extra_balls_that_bounce_and_damage_blocks_until_it_ends()
	{
		launched();
		drop_bonus("block1_2");
		catch_bonus(1);
		// Catching bonus 1 adds exactly three extra balls.
		GameObject[] balls = engine.live().Where(go => go.name == "bonus1_ball(Clone)").ToArray();
		Assert.Equal(3, balls.Length);
		ball_misses_blocks();
		// The main ball now misses every block, so any hp below 10 can only come from the extra
		// balls.
		play.set_hp(10);
		play.controller.bonus_time = 100000;
		Assert.True(play.steer(0.2f, 3000, () =>
		{
			foreach (GameObject ball in balls)
				Assert.InRange(ball.transform.position.x, -2.8f, 2.8f);
			return GameObject.FindGameObjectsWithTag("tag_block").Any(block => block.GetComponent<block_simple_s>() != null && block.GetComponent<block_simple_s>().hp < 10);
		}));
		play.controller.bonus_time = 1;
		play.run("frames 2");
		// Once the bonus runs out, the extra balls are removed within two frames.
		Assert.Equal(0, play.count("bonus1_ball(Clone)"));
	}

	[Fact]
	public void bonus_2_shows_the_power_effects_and_a_hit_takes_3()
	{
		launched();
		set_bonus(2);
		play.run("frames 1");
		// The power effects are switched on during the first frame of the bonus.
		Assert.True(GameObject.Find("bonus2_ef1").particleEmitter.emit);
		Assert.True(GameObject.Find("bonus2_ef3").renderer.enabled);
		play.set_hp(10);
		wooden_block_s wood = play.script<wooden_block_s>("wooden_block");
		block_gem_s gem = play.script<block_gem_s>("block_gem");
		Assert.True(play.steer(0.2f, 5000, () => wood.hp < 10 || gem.hp < 10));
		// The first block to be hit drops from 10 to 7, which shows one hit takes 3.
		Assert.Equal(7, Math.Min(wood.hp, gem.hp));
		play.controller.bonus_time = 1;
		play.run("frames 2");
		Assert.False(GameObject.Find("bonus2_ef1").particleEmitter.emit);
	}

	[Fact]
	public void bonus_3_runs_800_steps_and_widens_the_paddle_to_catch_within_12_held_within_18()
	{
		launched();
		drop_bonus("block1_2");
		catch_bonus(3);
		play.controller.bonus_time = 100000;
		// Even with the mouse at the right edge, the paddle stops at 1.8, while level_tests shows
		// the normal limit is 2.2.
		play.run("mouse 799 100", "frames 5");
		Assert.Equal(1.8f, play.at("platform").x);
		Assert.True(GameObject.Find("mini_platform_left").renderer.enabled);
		Assert.True(GameObject.Find("stick2").renderer.enabled);
		// Three trips of the ball down to the paddle and back up must all succeed.
		for (int bounce = 0; bounce < 3; bounce++)
		{
			Assert.True(play.steer(-0.9f, 2000, () => play.at("ball(Clone)").y < 0.4f));
			Assert.True(play.steer(-0.9f, 2000, () => play.at("ball(Clone)").y > 1));
		}
		// A life count still at 2 means no ball was lost across the three catches.
		Assert.Equal(2, play.controller.life);
	}

	[Fact]
	public void bonus_4_shows_the_hammers_and_a_wall_hit_shakes_the_camera_and_hits_the_first_3_blocks()
	{
		Random.seed = 5;
		launched();
		ball_misses_blocks();
		set_bonus(4);
		play.set_hp(10);
		play.run("frames 1");
		Assert.True(GameObject.Find("hammer_left").renderer.enabled);
		for (int i = 0; i < 4; i++)
		{
			// The paddle is driven into each wall in turn, and the camera must be shaking after
			// every hit.
			play.run("mouse 0 100", "frames 10");
			Assert.True(play.controller.quake > 0);
			play.run("mouse 799 100", "frames 10");
			Assert.True(play.controller.quake > 0);
		}
		float lost = 0;
		foreach (string name in new[] { "block1", "block1_2", "block1_3" })
			lost += 10 - play.script<block_simple_s>(name).hp;
		// The three simple blocks lose between 4 and 20 hp in total, while the gem and wooden
		// blocks are never touched.
		Assert.InRange(lost, 4, 20);
		Assert.Equal(10, play.script<block_gem_s>("block_gem").hp);
		Assert.Equal(10, play.script<wooden_block_s>("wooden_block").hp);
	}

	[Fact]
	public void bonus_5_counts_down_on_the_ball_then_blasts_the_blocks_in_reach_and_sends_the_ball_up_at_004()
	{
		launched();
		set_bonus(5);
		TextMesh text = GameObject.Find("bonus5_text").GetComponent<TextMesh>();
		play.run("frames 1");
		Assert.Equal("5", text.text);
		Assert.True(GameObject.Find("bonus_bomb").renderer.enabled);
		Assert.False(GameObject.Find("ball(Clone)").renderer.enabled);
		// With the one frame above, "5" shows for 49 frames and turns to "4" on the 50th, so each
		// count lasts 50 steps.
		keep_ball(48);
		Assert.Equal("5", text.text);
		keep_ball(1);
		Assert.Equal("4", text.text);
		// Four more counts of 50 steps bring the countdown to "0".
		keep_ball(200);
		Assert.Equal("0", text.text);
		play.set_hp(10);
		ball_misses_blocks();
		keep_ball(49);
		GameObject.Find("ball(Clone)").SendMessage("refresh_array");
		play.run("frames 1");
		Assert.Equal(0, play.controller.bonus_index);
		// The blast sets the camera shake to 0.2.
		Assert.Equal(0.2f, play.controller.quake, 3);
		Assert.NotNull(GameObject.Find("bonus_bomb_exp(Clone)"));
		Vector3 ball = play.at("ball(Clone)");
		// The blast's reach depends on the block type. Simple blocks within 2.5 by 1.7 of the ball
		// lose 3, gems within 3 by 3 lose 5, and wooden blocks within 3 by 2 lose 3; anything
		// outside keeps its 10.
		foreach (GameObject block in GameObject.FindGameObjectsWithTag("tag_block"))
		{
			float x = Math.Abs(block.transform.position.x - ball.x);
			float y = Math.Abs(block.transform.position.y - ball.y);
			if (block.GetComponent<block_simple_s>() != null)
				Assert.Equal(x < 2.5f && y < 1.7f ? 7 : 10, block.GetComponent<block_simple_s>().hp, 1);
			if (block.GetComponent<block_gem_s>() != null)
				Assert.Equal(x < 3 && y < 3 ? 5 : 10, block.GetComponent<block_gem_s>().hp);
			if (block.GetComponent<wooden_block_s>() != null)
				Assert.Equal(x < 3 && y < 2 ? 7 : 10, block.GetComponent<wooden_block_s>().hp);
		}
		Vector3 before = play.at("ball(Clone)");
		play.run("frames 1");
		Vector3 moved = play.at("ball(Clone)") - before;
		// After the blast the ball moves 0.04 a step, and upward.
		Assert.InRange(play.distance(moved), 0.0399f, 0.0402f);
		Assert.True(moved.y > 0);
	}

	[Fact]
	public void bonus_6_fires_a_rising_shot_every_9_steps_that_damages_the_first_block_and_goes_at_the_top()
	{
		launched();
		ball_misses_blocks();
		set_bonus(6);
		play.run("mouse 400 100", "frames 9");
		Assert.True(GameObject.Find("shot_ef1").renderer.enabled);
		// Exactly one shot exists after 9 steps.
		Assert.Equal(1, play.count("shot(Clone)"));
		float y = play.at("shot(Clone)").y;
		play.run("frames 1");
		// A shot rises 0.1 each step.
		Assert.Equal(y + 0.1f, play.at("shot(Clone)").y, 3);
		play.run("frames 8");
		Assert.Equal(2, play.count("shot(Clone)"));
		block_simple_s block = play.script<block_simple_s>("block1_2");
		Assert.True(play.until(100, () => block.hp < 1));
		// The hit that first brings the block below 1 leaves it at exactly 0.5.
		Assert.Equal(0.5f, block.hp);
		play.run("mouse 799 100");
		keep_ball(100);
		foreach (GameObject shot in engine.live().Where(go => go.name == "shot(Clone)"))
			Assert.True(shot.transform.position.y <= 6.1f);
		Assert.InRange(play.count("shot(Clone)"), 1, 8);
		play.controller.bonus_time = 1;
		play.run("frames 2");
		Assert.False(GameObject.Find("shot_ef1").renderer.enabled);
	}

	[Fact]
	public void bonus_7_slows_the_ball_to_005()
	{
		launched();
		set_bonus(7);
		play.run("frames 1");
		Assert.Equal(0.05f, ball_speed(), 3);
	}

	[Fact]
	public void bonus_8_puts_a_barrier_under_the_field_and_a_fast_ball_then_slows_it_once_and_sinks_the_barrier()
	{
		launched();
		drop_bonus("block1_2");
		catch_bonus(8);
		GameObject barrier = GameObject.Find("bonus7_barrier(Clone)");
		// Bonus 8 adds two blocks named barrier carrying the block tag.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("tag_block").Count(block => block.name == "barrier"));
		Assert.Equal(0.2f, ball_speed(), 2);
		play.controller.bonus_time = 1;
		play.run("frames 1");
		// When the bonus ends, the ball drops from 0.2 to 0.05 a step.
		Assert.InRange(ball_speed(), 0.0499f, 0.0502f);
		// The barrier is still level at the first frame after the end, sinks over the next 20
		// frames, and is removed within 40.
		Assert.Equal(0, barrier.transform.position.y);
		play.run("frames 20");
		Assert.True(barrier.transform.position.y < 0);
		play.run("frames 20");
		Assert.True(play.gone("bonus7_barrier(Clone)"));
	}

	[Fact]
	public void bonus_9_gives_one_more_life()
	{
		launched();
		drop_bonus("block1_2");
		catch_bonus(9);
		// The launch left 2 lives, so the catch adds one.
		Assert.Equal(3, play.controller.life);
	}
}
