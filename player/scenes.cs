/*
 * Builds each scene's objects in code so the engine can load a scene by name: names gives the
 * build order, and build, called with a scene name, dispatches to one builder per scene. Builders
 * create scene objects through add and templates through prefab, plain and sound_prefab, which
 * pass the new object to engine.to_prefab; part hangs child objects under either kind. Templates
 * are filled in before they are handed to a script field, and a template whose children come from
 * part gets to_prefab again once they exist. Textures and clips carry only their name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// What the engine would load from the scene files: each scene's objects and the prefabs they hand
// on, with the names, tags and fields the scripts look up. Art and sound are blank placeholders.
public static class scenes
{
	// The build order.
	public static List<string> names()
	{
		// The position in this list is the index Application.LoadLevel(int) uses: menu_base is 0,
		// level_select 1, scene0 to scene19 are 2 to 21 and scene_rateme 22, 23 names in all.
		List<string> all = new List<string>();
		all.Add("menu_base");
		all.Add("level_select");
		for (int i = 0; i < 20; i++)
			all.Add("scene" + i);
		all.Add("scene_rateme");
		return all;
	}

	public static void build(string name)
	{
		// Every name other than the three menu scenes falls through to level, so scene0 to scene19
		// are built alike.
		if (name == "menu_base")
			menu_base();
		else if (name == "level_select")
			level_select();
		else if (name == "scene_rateme")
			scene_rateme();
		else
			level();
	}

	static void menu_base()
	{
		add<back_drawer_s>("back_drawer", 0, 0).back_image = image("menu_back");
		add<button_start_s>("button_start", 0, 0).button_image = image("button_start");
		button_music_s music = add<button_music_s>("button_music", 0, 0);
		music.mus1 = sound("mus1");
		// The button's own AudioSource gets the same clip object as mus1, so both fields name one
		// clip.
		music.gameObject.AddComponent<AudioSource>().clip = music.mus1;
		music.image_on = image("music_on");
		music.image_off = image("music_off");
		add<button_exit_s>("button_exit", 0, 0).button_image = image("button_exit");
		add<cubes_ad_s>("cubes_ad", 0, 0).button_image = image("cubes_ad");
		add<music_by_s>("music_by", 0, 0).font = new GUIStyle();
	}

	static void level_select()
	{
		add<level_select_back_s>("level_select_back", 0, 0).image = image("level_select_back");
		level_selecter_s selecter = add<level_selecter_s>("level_selecter", 0, 0);
		selecter.gameObject.AddComponent<AudioSource>().clip = sound("level_select_music");
		// The array is not allocated here, so its size comes from level_selecter_s; each slot i
		// gets the image named mission plus i.
		for (int i = 0; i < selecter.all_mission_image.Length; i++)
			selecter.all_mission_image[i] = image("mission" + i);
		selecter.blocked = image("blocked");
		selecter.back = image("back");
		selecter.star_0 = image("star_0");
		selecter.star_1 = image("star_1");
		selecter.star_2 = image("star_2");
		selecter.star_3 = image("star_3");
		selecter.font = new GUIStyle();
		selecter.sound_mission_select = sound_prefab("sound_mission_select");
		selecter.sound_selecter = sound_prefab("sound_selecter");
		button_play_s play = add<button_play_s>("button_play", 0, 0);
		play.button_image = image("button_play");
		play.back_image = image("loading_back");
		play.loading_text = image("loading_text");
		add<button_return_s>("button_return", 0, 0).button_image = image("button_return");
	}

	static void scene_rateme()
	{
		rateme_back_drawer_s back = add<rateme_back_drawer_s>("rateme_back", 0, 0);
		back.image = image("rateme_back");
		back.font = new GUIStyle();
		back.font2 = new GUIStyle();
		add<rateme_s>("rateme", 0, 0).button_image = image("button_rateme");
		add<rateme_continue_s>("rateme_continue", 0, 0).button_image = image("button_continue");
	}

	// One placeholder layout for all twenty levels: every kind of block and a barrier.
	static void level()
	{
		// With the 800x480 screen (aspect 5/3), a size of 1.8 shows 3.6 units high and 6 wide;
		// from the camera at (0, 1) that is x from -3 to 3 and y from -0.8 to 2.8.
		new GameObject("camera").AddComponent<Camera>().orthographicSize = 1.8f;
		// The position is set through a name lookup because the line above keeps no reference to
		// the object, only the Camera.
		GameObject.Find("camera").transform.position = new Vector3(0, 1, -10);
		// The three corners are empty markers holding only a position: the sides at x -2.6 and
		// 2.6, inside the 3-unit half-width the camera shows, and the top at y 6.
		new GameObject("corner_left").transform.position = new Vector3(-2.6f, 0, 0);
		new GameObject("corner_right").transform.position = new Vector3(2.6f, 0, 0);
		new GameObject("corner_top").transform.position = new Vector3(0, 6, 0);
		// Starts far outside the view: through the camera above, x -100 maps to viewport x about
		// -16.2.
		add<arrow_s>("arrow", -100, -100);
		add<fps_s>("fps", 0, 0).current_font = new GUIStyle();

		// Built once and given to the three simple blocks and the wooden block, so all four hold
		// the same template.
		GameObject bonus = bonus_prefab();
		controller_s controller = add<controller_s>("controller", 0, 0);
		controller.gameObject.AddComponent<AudioSource>();
		controller.life = 3;
		controller.mus = new AudioClip[5];
		for (int i = 0; i < 5; i++)
			controller.mus[i] = sound("level_music" + i);
		controller.black = image("black");
		controller.ball_image = image("life");
		controller.ball = ball_prefab();
		controller.button_ball_start = prefab<ball_start_s>("button_ball_start").gameObject;
		controller.button_ball_start.GetComponent<ball_start_s>().button_image = image("button_ball_start");
		controller.button_ball_start.GetComponent<ball_start_s>().light_texture = image("light");
		// Made before the platform because platform_prefab stores it in the platform's
		// platform_end field.
		controller.platform_end = platform_end_prefab();
		controller.platform = platform_prefab(controller.platform_end);
		controller.level_completed = level_completed_prefab();
		controller.lose_text = lose_text_prefab();
		controller.ready_text = plain("ready_text");
		controller.go_text = plain("go_text");

		button_pause_s pause = add<button_pause_s>("button_pause", 0, 0);
		pause.button_image = image("button_pause");
		pause.black = image("black");
		pause.button_continue = prefab<button_continue_s>("button_continue").gameObject;
		pause.button_continue.GetComponent<button_continue_s>().button_image = image("button_continue");
		pause.button_menu = prefab<button_menu_s>("button_menu").gameObject;
		pause.button_menu.GetComponent<button_menu_s>().button_image = image("button_menu");

		string[] simple = { "block1", "block1_2", "block1_3" };
		for (int i = 0; i < 3; i++)
		{
			// Three simple blocks in a row: x = -1.5 + 1.5i gives -1.5, 0 and 1.5; at y 2.2 they
			// sit at viewport y 0.5 + 1.2/3.6, about 0.83.
			block_simple_s block = add<block_simple_s>(simple[i], -1.5f + 1.5f * i, 2.2f);
			// With the gem, the wooden block and the barrier, six objects in the level carry
			// tag_block.
			block.gameObject.tag = "tag_block";
			block.hp = 1;
			block.block_ef1 = plain("block_ef1");
			block.block_ef2 = plain("block_ef2");
			block.block_ef3 = plain("block_ef3");
			block.bonus = bonus;
		}
		block_gem_s gem = add<block_gem_s>("block_gem", -1, 3.5f);
		gem.gameObject.tag = "tag_block";
		gem.hp = 3;
		gem.ef = part(gem.gameObject, "ef");
		// The glass child gets a Renderer; the ef child from the line above has only its
		// Transform.
		gem.glass = part(gem.gameObject, "glass", typeof(Renderer));
		gem.texture = new Texture[] { image("gem_crack2"), image("gem_crack1"), image("gem_whole") };
		gem.gem_ef1 = plain("gem_ef1");
		gem.gem_ef2 = plain("gem_ef2");
		gem.sound_gem_break = sound_prefab("sound_gem_break");
		wooden_block_s wood = add<wooden_block_s>("wooden_block", 1, 3.5f);
		wood.gameObject.tag = "tag_block";
		wood.hp = 2;
		wood.mesh = part(wood.gameObject, "mesh", typeof(Renderer));
		wood.end_ef = plain("end_ef");
		wood.ef = plain("ef");
		wood.bonus = bonus;
		GameObject barrier = new GameObject("barrier");
		barrier.tag = "tag_block";
		barrier.transform.position = new Vector3(0, 4.8f, 0);
	}

	static GameObject ball_prefab()
	{
		ball_s ball = prefab<ball_s>("ball");
		ball.gameObject.tag = "tag_ball";
		ball.gameObject.AddComponent<Renderer>();
		ball.mesh2 = part(ball.gameObject, "mesh2", typeof(Renderer));
		ball.ef1 = part(ball.gameObject, "ef1", typeof(ParticleEmitter));
		// Each type listed after the name becomes a component of the child, in that order; ef2
		// gets a ParticleEmitter and a ball_ef_s.
		ball.ef2 = part(ball.gameObject, "ef2", typeof(ParticleEmitter), typeof(ball_ef_s));
		ball.bonus2_ef1 = part(ball.gameObject, "bonus2_ef1", typeof(ParticleEmitter));
		ball.bonus2_ef2 = part(ball.gameObject, "bonus2_ef2", typeof(ParticleEmitter));
		ball.bonus2_ef3 = part(ball.gameObject, "bonus2_ef3", typeof(Renderer));
		ball.bonus2_ef4 = part(ball.gameObject, "bonus2_ef4", typeof(Renderer));
		ball.bonus_bomb = part(ball.gameObject, "bonus_bomb", typeof(Renderer));
		ball.bonus5_ef = part(ball.gameObject, "bonus5_ef", typeof(Renderer));
		ball.bonus5_text = part(ball.gameObject, "bonus5_text", typeof(Renderer), typeof(TextMesh));
		ball.bonus_bomb_exp = plain("bonus_bomb_exp");
		ball.sound_block_exp = sound_prefab("sound_block_exp");
		ball.sound_gem = sound_prefab("sound_gem");
		ball.sound_wood = sound_prefab("sound_wood");
		ball.sound_wood2 = sound_prefab("sound_wood2");
		ball.sound_bonus_exp = sound_prefab("sound_bonus_exp");
		ball.sound_wooden = sound_prefab("sound_wooden");
		return engine.to_prefab(ball.gameObject);
	}

	static GameObject platform_prefab(GameObject platform_end)
	{
		platform_s platform = prefab<platform_s>("platform");
		platform.hammer_left = part(platform.gameObject, "hammer_left", typeof(Renderer));
		platform.hammer_right = part(platform.gameObject, "hammer_right", typeof(Renderer));
		platform.mini_platform_left = part(platform.gameObject, "mini_platform_left", typeof(Renderer));
		platform.mini_platform_right = part(platform.gameObject, "mini_platform_right", typeof(Renderer));
		platform.stick1 = part(platform.gameObject, "stick1", typeof(Renderer));
		platform.stick2 = part(platform.gameObject, "stick2", typeof(Renderer));
		platform.shot_ef1 = part(platform.gameObject, "shot_ef1", typeof(Renderer));
		platform.shot_ef2 = part(platform.gameObject, "shot_ef2", typeof(Renderer));
		platform.shot_ef3 = part(platform.gameObject, "shot_ef3", typeof(Renderer));
		platform.platform_end = platform_end;
		platform.shot = prefab<shot_s>("shot").gameObject;
		platform.sound_exp = sound_prefab("sound_exp");
		platform.sound_platform_start = sound_prefab("sound_platform_start");
		platform.sound_crusher = sound_prefab("sound_crusher");
		platform.sound_shot = sound_prefab("sound_shot");
		return engine.to_prefab(platform.gameObject);
	}

	static GameObject platform_end_prefab()
	{
		platform_end_s end = prefab<platform_end_s>("platform_end");
		for (int i = 0; i < 4; i++)
			part(end.gameObject, "piece" + i).transform.localPosition = new Vector3(-0.45f + 0.3f * i, 0, 0);
		end.flare = prefab<flare_s>("flare").gameObject;
		end.exp = plain("exp");
		end.platform_exp = plain("platform_exp");
		return engine.to_prefab(end.gameObject);
	}

	static GameObject bonus_prefab()
	{
		bonus_s bonus = prefab<bonus_s>("bonus");
		bonus.plane1 = part(bonus.gameObject, "plane1");
		bonus.plane2 = part(bonus.gameObject, "plane2");
		bonus.bonus1_ball = prefab<bonus1_ball_s>("bonus1_ball").gameObject;
		bonus.bonus1_ball.GetComponent<bonus1_ball_s>().mesh2 = part(bonus.bonus1_ball, "mesh2");
		bonus.bonus7_barrier = prefab<bonus7_barrier_s>("bonus7_barrier").gameObject;
		// The barrier child inside bonus7_barrier carries the same block tag as the level's
		// blocks.
		part(bonus.bonus7_barrier, "barrier").tag = "tag_block";
		bonus.bonus_create_ef = prefab<bonus_create_ef_s>("bonus_create_ef").gameObject;
		bonus.bonus_create_ef.AddComponent<Renderer>();
		bonus_text_s text = prefab<bonus_text_s>("bonus_text");
		text.gameObject.AddComponent<Renderer>();
		text.bonus_text_image = new Texture2D[10];
		for (int i = 0; i < 10; i++)
			text.bonus_text_image[i] = image("bonus_text" + i);
		bonus.bonus_text = text.gameObject;
		bonus.sound_bonus = sound_prefab("sound_bonus");
		// bonus1_ball and bonus7_barrier got part children after prefab created them, so each
		// needs its own call as well as the one for bonus.
		engine.to_prefab(bonus.bonus1_ball);
		engine.to_prefab(bonus.bonus7_barrier);
		return engine.to_prefab(bonus.gameObject);
	}

	static GameObject level_completed_prefab()
	{
		level_completed_s completed = prefab<level_completed_s>("level_completed");
		completed.button_image = image("level_completed");
		completed.black = image("black");
		completed.final_exp = plain("final_exp");
		completed_star_s star = prefab<completed_star_s>("completed_star");
		star.star_image = image("star");
		star.sound_star = sound_prefab("sound_star");
		completed.completed_star = star.gameObject;
		completed.sound_complete = sound_prefab("sound_complete");
		// Returned without another to_prefab call, as no part child was added to it.
		return completed.gameObject;
	}

	static GameObject lose_text_prefab()
	{
		lose_text_s lose = prefab<lose_text_s>("lose_text");
		lose.button_image = image("lose_text");
		lose.black = image("black");
		lose.button_try_again = prefab<button_try_again_s>("button_try_again").gameObject;
		lose.button_try_again.GetComponent<button_try_again_s>().button_image = image("button_try_again");
		button_try_again_easy_s easy = prefab<button_try_again_easy_s>("button_try_again_easy");
		easy.gameObject.AddComponent<AudioSource>().clip = sound("locked");
		easy.button_image = image("button_try_again_easy");
		easy.ef = image("light");
		lose.button_try_again_easy = easy.gameObject;
		return lose.gameObject;
	}

	// A scene object with one script.
	static T add<T>(string name, float x, float y) where T : Component
	{
		GameObject go = new GameObject(name);
		// The position is world space, since a new object has no parent; z is 0 for every scene
		// object built through add.
		go.transform.position = new Vector3(x, y, 0);
		return go.AddComponent<T>();
	}

	// A prefab with one script; its children are marked with engine.to_prefab once they are added.
	static T prefab<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		engine.to_prefab(go);
		return go.AddComponent<T>();
	}

	// A prefab with no script (effects, texts).
	static GameObject plain(string name)
	{
		return engine.to_prefab(new GameObject(name));
	}

	static GameObject sound_prefab(string name)
	{
		GameObject go = new GameObject(name);
		// The clip takes the prefab's name, so one name identifies both the template and its
		// sound.
		go.AddComponent<AudioSource>().clip = sound(name);
		return engine.to_prefab(go);
	}

	// A child at its parent's place, with the given components.
	static GameObject part(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// Setting the parent keeps the world position, which for a new object is the origin, so
		// local becomes minus the parent's place; the next line undoes that. A parent at (1, 3.5,
		// 0) first gives local (-1, -3.5, 0), then zero, which is world (1, 3.5, 0).
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		foreach (Type component in components)
			go.AddComponent(component);
		return go;
	}

	static Texture2D image(string name)
	{
		// A 1x1 blank texture; only its name tells textures apart.
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}

	static AudioClip sound(string name)
	{
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}
}
