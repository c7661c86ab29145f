/*
 * Builds a scene in code on each level load: Build adds a camera and a new click clip, then calls
 * Menu, FullVersionScreen or Level. The helpers create positioned objects and get or add sprites,
 * boxes and buttons, so a second call on the same object reuses the component already there.
 * Items, enemies, bullets, effects, credits and death animations are passed to Host.MakePrefab,
 * and the scene's components hold them as prefabs. Level lays out the same course for every level
 * number. It wires the player, GUI, items, enemies, light and save points to their managers, and
 * level 4 also gets the final boss and ending.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds each scene in code, as its scene file would hold it: objects, components and inspector
/// values. Missing art is a blank placeholder: a sprite name and a size. 0 is the menu, 1 to 4 the
/// levels (4 the final one), 5 the full-version screen.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Blocks go on layer 10, which the player's hold mask selects as 1 &lt;&lt; 10 = 1024; the
	/// player is on 14.
	/// </summary>
	public const int BLOCKS_LAYER = 10, PLAYER_LAYER = 14;
	static AudioClip click;

	public static void Build(int scene)
	{
		GameObject camera = Obj("camera", 2.4f, 0.6f, -10);
		camera.AddComponent<Camera>().fieldOfView = 18.18f; // 4.8 x 3.2 units at z = 0
		// Made anew on each Build, before any Button call, and Button gives it to every button.
		click = new AudioClip("click");
		if (scene == 0) Menu();
		else if (scene == 5) FullVersionScreen();
		else Level(scene);
	}

	/// <summary>
	/// The position is set after parenting, so with a parent, x, y and z are relative to it.
	/// </summary>
	static GameObject Obj(string name, float x, float y, float z = 0, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Sprite<T>(GameObject go, string sprite, float width, float height) where T : tk2dSprite
	{
		// An existing sprite of the type is reused, so a second call only changes its sprite name
		// and size. The size is width by height, 0.2 deep.
		T component = go.GetComponent<T>() ?? go.AddComponent<T>();
		component.spriteName = sprite;
		go.renderer.size = new Vector3(width, height, 0.2f);
		return component;
	}

	static T Box<T>(GameObject go, float width, float height, bool trigger) where T : Collider
	{
		// Also used for CharacterController, which gets the same get-or-add, size and trigger
		// flag.
		T box = go.GetComponent<T>() ?? go.AddComponent<T>();
		box.size = new Vector3(width, height, 0.2f);
		box.isTrigger = trigger;
		return box;
	}

	static T Button<T>(string name, ScreenPosition anchor, float left, float top, float width = 1.2f, float height = 0.4f) where T : tk2dButton
	{
		// Buttons sit at z -1, in front of the scene at z 0. Their place comes from the anchor and
		// padding, so x and y stay 0.
		GameObject go = Obj(name, 0, 0, -1);
		T button = go.AddComponent<T>();
		button.screenPosition = anchor;
		button.paddingLeft = left;
		button.paddingTop = top;
		button.paddingZ = -1;
		button.clickAudio = click;
		// The sprite is named after the object, and the trigger box has the sprite's size, so
		// touches anywhere on the sprite land on the box.
		Sprite<tk2dSprite>(go, name, width, height);
		Box<BoxCollider>(go, width, height, true);
		return button;
	}

	static tk2dToggleButton Toggle(string name, float left, tk2dToggleButton.ButtonState initialState)
	{
		// A 0.4 square 0.3 from the top right corner, offset by left: pause at -0.3 and audio at
		// -0.8 are 0.5 apart.
		tk2dToggleButton toggle = Button<tk2dToggleButton>(name, ScreenPosition.TopRight, left, 0.3f, 0.4f, 0.4f);
		// The state sprites are the name plus a suffix, such as pause_on and pause_off.
		toggle.onSpriteName = name + "_on";
		toggle.offSpriteName = name + "_off";
		toggle.initialState = initialState;
		return toggle;
	}

	static void Menu()
	{
		// The background at z 1 lies behind the splash at z 0.5. Both fill the 4.8 x 3.2 view
		// around the camera's x and y.
		tk2dSprite background = Sprite<tk2dSprite>(Obj("background", 2.4f, 0.6f, 1), "background", 4.8f, 3.2f);
		tk2dAnimatedSprite splash = Sprite<tk2dAnimatedSprite>(Obj("splash", 2.4f, 0.6f, 0.5f), "splash", 4.8f, 3.2f);
		splash.AddClip("splash", 2, false);
		tk2dTextMeshGUI title = Obj("title", 0, 0, -1).AddComponent<tk2dTextMeshGUI>();
		title.screenPosition = ScreenPosition.TopCenter;
		title.paddingTop = 0.3f;
		title.GetComponent<tk2dTextMesh>().text = "Title";
		title.renderer.size = new Vector3(2, 0.3f, 0.1f);

		InitialMenu menu = new GameObject("menu").AddComponent<InitialMenu>();
		menu.splashAnimation = splash;
		menu.menuBackground = background;
		menu.playButton = Button<tk2dButton>("play", ScreenPosition.MiddleCenter, 0, 0);
		// Play, stages and credits share the centre anchor, with top paddings of 0, 0.5 and 1.
		menu.stagesButton = Button<tk2dButton>("stages", ScreenPosition.MiddleCenter, 0, 0.5f);
		menu.creditsButton = Button<tk2dButton>("credits", ScreenPosition.MiddleCenter, 0, 1);
		menu.backButton = Button<tk2dButton>("back", ScreenPosition.BottomLeft, 0.6f, -0.3f);
		tk2dLevelButton[] stages = new tk2dLevelButton[4];
		for (int i = 0; i < 4; i++) {
			// Stage buttons have no anchor and are held by the list. buttonLevel counts from 1,
			// matching the level scenes 1 to 4.
			stages[i] = Button<tk2dLevelButton>("stage" + (i + 1), ScreenPosition.None, 0, 0, 1, 1);
			stages[i].buttonLevel = i + 1;
			stages[i].fires = new tk2dSprite[3];
			for (int f = 0; f < 3; f++)
				stages[i].fires[f] = Sprite<tk2dSprite>(Obj("stage" + (i + 1) + " fire" + (f + 1), f * 0.3f - 0.3f, -0.35f, 0, stages[i].gameObject), "fire", 0.2f, 0.2f);
		}
		menu.firstLevel = stages[0];
		menu.secondLevel = stages[1];
		menu.thirdLevel = stages[2];
		menu.fourthLevel = stages[3];
		menu.comingSoon = Sprite<tk2dSprite>(Obj("comingSoon", 0, 0, -1), "coming_soon", 1, 1);

		GameObject list = Obj("list", 0, 0, -1);
		menu.list = list.AddComponent<tk2dList>();
		menu.list.gap = 0.1f;
		// The list holds the four stages in order, with the coming-soon sprite added last.
		foreach (tk2dButton stage in stages) menu.list.children.Add(stage.transform);
		menu.list.children.Add(menu.comingSoon.transform);

		// The credits panel is a button with a 3 x 5 trigger over its whole sprite.
		GameObject credits = Obj("credits", 0, 0);
		credits.AddComponent<tk2dButton>();
		Sprite<tk2dSprite>(credits, "credits", 3, 5);
		Box<BoxCollider>(credits, 3, 5, true);
		menu.credits = Host.MakePrefab(credits);
		// The loading sprite at z -2 lies in front of the buttons at z -1 and covers the whole
		// view.
		menu.loading = Host.MakePrefab(Sprite<tk2dSprite>(Obj("loading", 2.4f, 0.6f, -2), "loading", 4.8f, 3.2f).gameObject);
	}

	static void FullVersionScreen()
	{
		Sprite<tk2dSprite>(Obj("fullVersion", 2.4f, 0.6f, 1), "full_version", 4.8f, 3.2f);
		FullVersion screen = new GameObject("screen").AddComponent<FullVersion>();
		screen.stagesButton = Button<tk2dButton>("stages", ScreenPosition.MiddleCenter, 0, 0.8f);
	}

	static void Block(string name, float left, float right, float bottom, float top)
	{
		// Edges become a centre and a size: the ground, from -2 to 45 and from -1 to 0, is centred
		// at (21.5, -0.5) with size 47 x 1.
		GameObject block = Obj(name, (left + right) / 2, (bottom + top) / 2);
		block.layer = BLOCKS_LAYER;
		// Solid, not a trigger, and the 0.2 depth grows to 1.0 by the added 0.8.
		Box<BoxCollider>(block, right - left, top - bottom, false).size += Vector3.forward * 0.8f;
	}

	static T Item<T>(string name, float lifeTime) where T : ItemBase
	{
		GameObject go = new GameObject(name);
		T item = go.AddComponent<T>();
		item.lifeTime = lifeTime;
		Host.MakePrefab(go);
		return item;
	}

	static void ItemBox(string name, float x, ItensProvider.Itens item, ItemBase prefab)
	{
		// Boxes float at y 0.13, the player's centre height, so the 0.15 trigger spans 0.055 to
		// 0.205.
		GameObject go = Obj(name, x, 0.13f);
		Sprite<tk2dSprite>(go, "item_box", 0.15f, 0.15f);
		Box<BoxCollider>(go, 0.15f, 0.15f, true);
		ItemBox box = go.AddComponent<ItemBox>();
		box.item = item;
		// The box keeps the prefab's GameObject, not the item component.
		box.itemPrefab = prefab.gameObject;
	}

	/// <summary>An enemy prefab: its sprite, its kind and the child that reports touching the player.</summary>
	static T Enemy<T>(string name, int layer, float height) where T : EnemyBase
	{
		GameObject go = new GameObject(name);
		go.layer = layer;
		// Enemy prefabs made here are all 0.15 wide; only the height varies, 0.2 for walkers and
		// 0.25 for the shooter.
		tk2dAnimatedSprite sprite = Sprite<tk2dAnimatedSprite>(go, name, 0.15f, height);
		sprite.playAutomatically = true;
		sprite.AddClip("walk", 0.4f);
		sprite.AddClip("jump", 0.4f);
		sprite.AddClip("attack", 0.3f, false);
		// This child, on the same layer, carries the trigger that EnemyCollideTarget watches. At
		// 0.12 wide it is narrower than the 0.15 sprite. It reports to the EnemyBase on its
		// parent, so it must stay a direct child.
		GameObject target = Obj(name + " target", 0, 0, 0, go);
		target.layer = layer;
		target.AddComponent<EnemyCollideTarget>();
		Box<BoxCollider>(target, 0.12f, height, true);
		T enemy = go.AddComponent<T>();
		Host.MakePrefab(go);
		return enemy;
	}

	static PlataformEnemy Walker(string name, bool seeker, float speed, int layer)
	{
		PlataformEnemy walker = Enemy<PlataformEnemy>(name, layer, 0.2f);
		// The controller is as big as the sprite, 0.15 x 0.2, and solid.
		Box<CharacterController>(walker.gameObject, 0.15f, 0.2f, false);
		walker.targetSeeker = seeker;
		walker.speed = speed;
		PlataformEnemyAnimation animation = walker.gameObject.AddComponent<PlataformEnemyAnimation>();
		animation.walkAnimation = "walk";
		// Only seekers get a jump clip; the others get an empty name.
		animation.jumpAnimation = seeker ? "jump" : "";
		animation.walkOnlyOnGround = true;
		return walker;
	}

	static ParticleSystem Effect(string name, bool destroysEnemies)
	{
		GameObject root = new GameObject(name);
		ParticleSystem particle = root.AddComponent<ParticleSystem>();
		GameObject square = Obj(name + " square", 0, 0, 0, root);
		square.AddComponent<LightChangeEffect>();
		square.AddComponent<Animation>().AddClip("animacao_quadrado", 1, "destroyEffect");
		square.AddComponent<AudioSource>().clip = new AudioClip("light_change");
		// Only an effect that destroys enemies gets the 5 x 4 trigger: the light effect has one,
		// and the final effect does not.
		if (destroysEnemies) Box<BoxCollider>(square, 5, 4, true);
		Host.MakePrefab(root);
		return particle;
	}

	static void Level(int level)
	{
		// Every level gets this course: the ground's top at y 0, a 0.125 step at x 6 to 7 and a
		// 0.6 ledge at x 21 to 23.
		Block("ground", -2, 45, -1, 0);
		Block("step", 6, 7, 0, 0.125f);
		Block("ledge", 21, 23, 0, 0.6f);

		// The player
		GameObject playerObject = Obj("player", 0.5f, 0.13f);
		// The player starts at y 0.13, half its 0.26 height, so its controller rests on the
		// ground's top at y 0.
		playerObject.layer = PLAYER_LAYER;
		Box<CharacterController>(playerObject, 0.12f, 0.26f, false);
		tk2dAnimatedSprite sprite = Sprite<tk2dAnimatedSprite>(playerObject, "player", 0.12f, 0.26f);
		sprite.AddClip("run", 0.5f);
		foreach (string clip in new[] { "light", "death_enemy", "death_fall", "hold_short", "hold_normal", "hold_long", "start_fly", "shield", "wall", "look" })
			sprite.AddClip(clip, 0.5f, false);
		sprite.AddClip("walk_in", 0.5f, false, 0.2f);
		sprite.AddClip("fly", 0.3f);
		sprite.AddClip("stop_fly", 0.3f);
		PlataformMove move = playerObject.AddComponent<PlataformMove>();
		PlayerAnimation playerAnimation = playerObject.AddComponent<PlayerAnimation>();
		playerAnimation.runAnimation = "run";
		playerAnimation.lightChangeAnimation = "light";
		PlayerDeath death = playerObject.AddComponent<PlayerDeath>();
		death.enemyDeathAnimation = "death_enemy";
		death.fallDeathAnimation = "death_fall";
		PlayerItem playerItem = playerObject.AddComponent<PlayerItem>();
		playerItem.lostPointsWhenDied = 2;
		PlataformaHold hold = playerObject.AddComponent<PlataformaHold>();
		hold.shortHoldAnimation = "hold_short";
		hold.normalHoldAnimation = "hold_normal";
		hold.longHoldAnimation = "hold_long";
		hold.plataformLayers = 1 << BLOCKS_LAYER;
		Transform player = playerObject.transform;

		// The GUI
		playerItem.itemButton = Button<tk2dButton>("itemButton", ScreenPosition.BottomRight, -0.4f, -0.3f, 0.4f, 0.4f);
		Pause pause = new GameObject("pauseMenu").AddComponent<Pause>();
		pause.pauseButton = Toggle("pause", -0.3f, tk2dToggleButton.ButtonState.OFF);
		pause.audioButton = Toggle("audio", -0.8f, tk2dToggleButton.ButtonState.ON);

		// A scripted start, with the level's music
		AudioSource music = new GameObject("music").AddComponent<AudioSource>();
		// The clip name carries the level number, as in level3_music for level 3.
		music.clip = new AudioClip("level" + level + "_music");
		GameObject intro = Obj("intro", 1.5f, 0.3f);
		PlaySpecialAnimation introAnimation = intro.AddComponent<PlaySpecialAnimation>();
		// A tall, thin trigger 1 unit to the right of the player's start at x 0.5.
		Box<BoxCollider>(intro, 0.1f, 0.6f, true);
		introAnimation.animations = new[] { new SpecialAnimation { animationName = "look" }, new SpecialAnimation { animationName = "walk_in" } };
		introAnimation.waitOnGround = introAnimation.playMusicOnEnd = true;
		// This same source is handed to FinalLevel on level 4 as its background audio.
		introAnimation.audioSource = music;

		// Points and items
		for (int i = 0; i < 3; i++) {
			// Three points at x 3, 3.3 and 3.6, at the player's centre height.
			GameObject point = Obj("point" + (i + 1), 3 + i * 0.3f, 0.13f);
			point.AddComponent<PointItem>();
			Box<BoxCollider>(point, 0.1f, 0.1f, true);
		}
		JetPackItem jetPack = Item<JetPackItem>("jetpack", 4);
		jetPack.velocity = 1.5f;
		jetPack.startFlyAnimation = "start_fly";
		jetPack.flyAnimation = "fly";
		jetPack.stopFlyAnimation = "stop_fly";
		jetPack.jetPackParticle = jetPack.gameObject.AddComponent<ParticleSystem>();
		ItemBox("jetpackBox", 4.5f, ItensProvider.Itens.JET_PATK, jetPack);
		PlayerChangeItem invincible = Item<PlayerChangeItem>("invincible", 5);
		invincible.allowDie = false;
		invincible.allowGravity = true;
		invincible.modifyMaxSpeed = 0.3f;
		ItemBox("invincibleBox", 9, ItensProvider.Itens.INVENCIBLE, invincible);
		ShieldItem shield = Item<ShieldItem>("shield", 5);
		shield.shieldAnimation = "shield";
		// The shield and wall prefabs also get their own triggers, sized 0.3 x 0.35 and 0.1 x 0.5.
		Box<BoxCollider>(shield.gameObject, 0.3f, 0.35f, true);
		ItemBox("shieldBox", 19.5f, ItensProvider.Itens.BOMB, shield);
		SuperJumpItem superJump = Item<SuperJumpItem>("superJump", 6);
		superJump.addMaxJumpHeight = 0.3f;
		superJump.particle = superJump.gameObject.AddComponent<ParticleSystem>();
		ItemBox("superJumpBox", 25.5f, ItensProvider.Itens.JET_PATK, superJump);
		WallItem wall = Item<WallItem>("wall", 4);
		wall.wallAnimation = "wall";
		wall.initialPosition = new Vector2(-0.4f, 0.15f);
		Box<BoxCollider>(wall.gameObject, 0.1f, 0.5f, true);
		ItemBox("wallBox", 27, ItensProvider.Itens.WALL, wall);

		// Enemies
		EnemyManager enemyManager = new GameObject("enemyManager").AddComponent<EnemyManager>();
		enemyManager.target = player;
		enemyManager.startRightPoints = 1;
		ShootherEnemy shooter = Enemy<ShootherEnemy>("shooter", EnemyBase.NORMAL_ENEMY_LAYER, 0.25f);
		shooter.bulletSpeed = 1.5f;
		shooter.shotFrequency = 2;
		shooter.GetComponent<EnemyAnimation>().walkAnimation = "walk";
		shooter.GetComponent<EnemyAnimation>().attackAnimation = "attack";
		GameObject bullet = new GameObject("bullet");
		bullet.AddComponent<Bullet>();
		Box<BoxCollider>(bullet, 0.05f, 0.05f, true);
		// The bullet is made a prefab for the shooter; Bullet despawns itself into the enemy
		// bullet pool.
		shooter.bulletPrefab = Host.MakePrefab(bullet);
		PlataformEnemy waiter = Walker("waiter", false, 0, EnemyBase.COLLIDER_ENEMY_LAYER);
		waiter.startWhenCollide = true;
		waiter.startBeforeCollide = 1.5f;
		GameObject deathAnimation = new GameObject("enemyDeath");
		Sprite<tk2dAnimatedSprite>(deathAnimation, "enemy_death", 0.2f, 0.2f).AddClip("explode", 0.5f, false);
		deathAnimation.AddComponent<DeathEnemyAnimation>();
		Host.MakePrefab(deathAnimation);
		// Rows are the three points, and columns the light and the dark enemy. Point 2 has no dark
		// enemy, so it spawns nothing in the dark, and point 3 uses the waiter in both.
		GameObject[,] pointEnemies = {
			{ Walker("walker", true, 0.5f, EnemyBase.NORMAL_ENEMY_LAYER).gameObject, Walker("darkWalker", false, -0.3f, EnemyBase.NORMAL_ENEMY_LAYER).gameObject },
			{ shooter.gameObject, null },
			{ waiter.gameObject, waiter.gameObject } };
		// The points at x 11, 13.5 and 16 share one death animation prefab, which is spawned from
		// the death pool when their enemy is killed.
		float[] pointX = { 11, 13.5f, 16 };
		for (int i = 0; i < 3; i++) {
			EnemyPoint enemyPoint = Obj("enemyPoint" + (i + 1), pointX[i], 0.3f).AddComponent<EnemyPoint>();
			enemyPoint.lightEnemy = pointEnemies[i, 0];
			enemyPoint.darkEnemy = pointEnemies[i, 1];
			enemyPoint.deathAnimation = deathAnimation;
			enemyManager.enemyPoints.Add(enemyPoint);
		}

		// The light
		LightManager lightManager = new GameObject("lightManager").AddComponent<LightManager>();
		lightManager.enemyManager = enemyManager;
		lightManager.lightChangeEffect = Effect("lightEffect", true);
		GameObject lightPoint = Obj("lightPoint", 18.5f, 0.3f);
		lightPoint.AddComponent<LightPoint>();
		Box<BoxCollider>(lightPoint, 0.2f, 0.6f, true);
		lightManager.lightPoints.Add(lightPoint.transform);
		for (int i = 0; i < 2; i++) {
			// Trees at x 2 and 14 sit behind the course at z 0.5. ChangeLightObjects picks one of
			// the two sprite names by light type.
			ChangeLightObjects tree = Obj("tree" + (i + 1), 2 + i * 12, 0.5f, 0.5f).AddComponent<ChangeLightObjects>();
			tree.lightSpriteName = "tree_light";
			tree.darkSpriteName = "tree_dark";
			lightManager.changeLightObjects.Add(tree);
		}

		// Save points and the end
		LevelManager levelManager = new GameObject("levelManager").AddComponent<LevelManager>();
		levelManager.player = player;
		float[] saveX = { 8, 24.5f };
		for (int i = 0; i < 2; i++) {
			GameObject savePoint = Obj("savePoint" + (i + 1), saveX[i], 0.13f);
			Box<BoxCollider>(savePoint, 0.1f, 0.6f, true);
			savePoint.AddComponent<SavePoint>().saveNumber = i + 1;
			// Save points are listed in order: saveNumber 1 at x 8 and 2 at x 24.5.
			levelManager.savePoints.Add(savePoint.GetComponent<SavePoint>());
		}
		GameObject levelEnd = Obj("levelEnd", 33, 0.5f);
		Box<BoxCollider>(levelEnd, 0.2f, 1, true);
		// The end is a plain MonoBehaviourExtends with a trigger 1 unit tall at x 33.
		levelManager.levelEnd = levelEnd.AddComponent<MonoBehaviourExtends>();
		levelManager.starPoints = new[] { 1, 3, 5 };
		// Level 4's next level is 5, the full-version screen.
		levelManager.nextLevel = level + 1;
		// Only level 4 builds the final; other levels leave finalLevelEnd unset.
		if (level == 4) levelManager.finalLevelEnd = FinalLevel(player, music, lightManager);
	}

	static FinalLevelEnd FinalLevel(Transform player, AudioSource music, LightManager lightManager)
	{
		FinalLevelEnd final = new GameObject("finalLevelEnd").AddComponent<FinalLevelEnd>();
		// The boss stays hidden at first, because BigGhostEnemy disables its renderer in Awake
		// until StartFinal.
		GameObject boss = Obj("boss", 26, 1);
		boss.layer = EnemyBase.BOSS_LAYER;
		Sprite<tk2dSprite>(boss, "big_ghost", 0.6f, 0.8f);
		final.finalBoss = boss.AddComponent<BigGhostEnemy>();
		final.finalBoss._target = player;
		// The portal at x 35 and the flower at x 36 lie beyond the levelEnd trigger at x 33.
		GameObject portal = Obj("portal", 35, 0.3f);
		Box<BoxCollider>(portal, 0.2f, 0.6f, true);
		final.finalLightPoint = portal.AddComponent<MonoBehaviourExtends>();
		final.flower = Sprite<tk2dAnimatedSprite>(Obj("flower", 36, 0.2f), "flower", 0.3f, 0.4f);
		final.flower.AddClip("bloom", 1, false);
		// Unlike the menu's credits, these have no button and no collider.
		GameObject credits = new GameObject("credits");
		Sprite<tk2dSprite>(credits, "credits", 3, 2);
		final.credits = Host.MakePrefab(credits);
		GameObject deathAnimation = new GameObject("playerDeath");
		Sprite<tk2dAnimatedSprite>(deathAnimation, "player_death", 0.3f, 0.3f).AddClip("explode", 0.5f, false);
		// The player's death reuses DeathEnemyAnimation, which destroys its object after the clip
		// unless it was spawned from a pool.
		deathAnimation.AddComponent<DeathEnemyAnimation>();
		final.deathAnimation = Host.MakePrefab(deathAnimation);
		final.finalLightEffect = Effect("finalEffect", false);
		final.backgoundAudio = music;
		final.finalAudioClip = new AudioClip("final_music");
		final.lightManager = lightManager;
		return final;
	}
}
