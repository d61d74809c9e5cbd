/*
 * Tests for the frame-rate counter and the on-screen layout helper, run with the play helper's
 * scripted input.
 */
using UnityEngine;
using Xunit;

public class helper_tests
{
	[Fact]
	public void frame_rate_check_rises_01_a_frame_at_the_steady_50_fps_until_disabled()
	{
		play.level_select(0, 0);
		play.run("click 400 200", "frames 1");
		fps_s fps = play.script<fps_s>("fps");
		float before = fps.fps_verefy;
		play.run("frames 10");
		// Ten frames raise fps_verefy by 1, which is 0.1 a frame.
		Assert.Equal(before + 1, fps.fps_verefy, 3);
		fps.verefy_enabled = 0;
		play.run("frames 10");
		Assert.Equal(before + 1, fps.fps_verefy, 3);
	}

	[Fact]
	public void layout_helper_moves_and_sizes_its_rectangle_with_the_arrow_keys_and_prints_it_on_space()
	{
		play.menu();
		play.run("add base_button", "frames 5", "key right 10", "key left shift+right 50", "key down 5", "key left shift+down 25");
		float x = 0, y = 0, width = 0, height = 0;
		// The expected values are built by repeated float addition of 0.002, matching the per-key
		// steps, so the exact == comparisons and printed text see the same rounding.
		for (int i = 0; i < 10; i++)
			x += 0.002f;
		for (int i = 0; i < 50; i++)
			width += 0.002f;
		for (int i = 0; i < 5; i++)
			y += 0.002f;
		for (int i = 0; i < 25; i++)
			height += 0.002f;
		Assert.Contains(GUI.draws, draw => draw.what == "(no texture)" && draw.place.x == 800 * x && draw.place.y == 480 * y && draw.place.width == 800 * width && draw.place.height == 480 * height);
		play.run("key space");
		// The printed text scales x and width by Screen.width, and y and height by Screen.height.
		Assert.True(play.said("x=Screen.width*" + x + ";\ny=Screen.height*" + y + ";\nwidth=Screen.width*" + width + ";\nheight=Screen.height*" + height + ";\n"));
		play.run("click 450 260");
		Assert.True(play.said("!!!!!!!!!!!!!!!!!!"));
	}
}
