/*
 * Builds the game scene's object tree in code: a camera, the hero with its scripts, the spawner
 * and tile generator, the controller with enemy, taunt and overlay prefabs, three skill buttons,
 * the revive object, the exit handler and the bridge object. Each script gets its explicit fields
 * set first, then Inspector fills whatever public fields are still empty with placeholder
 * children. Later steps read objects that earlier Fill calls created, so the order of the blocks
 * matters.
 */
using Pixelnest.BulletML;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Scene 1, the game: the controller with its overlays, the hero, spawner and rooms, the three skill buttons,
/// the revive panel, the exit handler and the Android bridge object.</summary>
public static class GameScene
{
    public static void Build()
    {
        // Must come first: it creates the inactive Prefabs root that every Inspector.Prefab call
        // below parents its objects to.
        Inspector.BeginScene();
        Inspector.Add<Camera>("Main Camera").tag = "MainCamera";

        var heroGO = new GameObject("Hero");
        heroGO.transform.position = new Vector3(0f, -1.5f, 0f); // at the bottom, below the food the props lay out
        heroGO.AddComponent<Animator>();
        Inspector.Script<HeroController>(heroGO);
        // The "gloriole" placeholder starts inactive.
        Inspector.Script<HeroHealth>(heroGO, "gloriole");
        Inspector.Script<HeroAnimator>(heroGO);
        Inspector.Script<HeroShoot>(heroGO);

        Inspector.Script<MinionSpawner>(new GameObject("MinionSpawner"));
        Inspector.Script<TileGenerator>(new GameObject("TileGenerator"));

        var controllerGO = new GameObject("GameController");
        controllerGO.AddComponent<BulletManagerScript>();
        var gc = controllerGO.AddComponent<GameController>();
        // Assigned before Fill, which skips any field that is already non-null and not an empty
        // array, so these two prefabs are kept.
        gc.enemyPrefabs = new[] { Enemy("Minion"), Enemy("Boss") };
        var taunt = Inspector.Prefab("TauntScene");
        Inspector.Script<TauntScene>(taunt);
        gc.tauntScenePrefab = taunt;
        gc.lightbeamOverlayPrefab = Inspector.Prefab("LightbeamOverlay");
        gc.lightbeamOverlayPrefab.AddComponent<Animator>();
        // The fields named in the set start inactive. The lines below depend on this call having
        // created rampageContainer, unicornBubble, unicornBubbleContainer and unicornBubbleTxt.
        Inspector.Fill(gc, new System.Collections.Generic.HashSet<string> { "nextLevelOverlay", "pauseOverlay", "unicornBubbleContainer",
            "onceTips", "guide", "_shop", "staticBackground" });
        Inspector.Add<Text>("rampageText", gc.rampageContainer.transform);
        gc.rampageContainer.SetActive(false);
        // Placeholders start as direct children of the controller; these two lines nest the text
        // inside the bubble, and the bubble inside its container.
        gc.unicornBubble.transform.SetParent(gc.unicornBubbleContainer.transform, false);
        gc.unicornBubbleTxt.transform.SetParent(gc.unicornBubble.transform, false);
        Inspector.Script<GoldActive>(controllerGO);

        // The panels the skills open and close, shared by the three buttons; their CloseShop closes the CZLB panel.
        var czlb = new GameObject("CZLB"); czlb.SetActive(false);
        var pauseUI = new GameObject("PauseUI");
        var info = new GameObject("Info_1"); info.SetActive(false);

        // The two name strings become the button's Image and Text children.
        var chain = SkillButton<SkillControl_1>("Skill_1", "Image_1", "Text_1");
        chain.CZLB = czlb; chain.PauseUI = pauseUI; chain.shop = czlb; chain.Info_1 = info; chain.hero = heroGO;
        chain.chainLength = 3; chain.lightnings = 1;
        // One pickup window prefab is made here; the laser and shield skills reuse it through
        // chain.windows.
        chain.windows = PickupWindow();
        chain.lineRendererPrefab = Inspector.Prefab("LightningLine"); chain.lineRendererPrefab.AddComponent<LineRenderer>();
        // Runs after the manual assignments, so only fields left empty get placeholders.
        Inspector.Fill(chain);

        var laser = SkillButton<SkillControl_2>("Skill_2", "skiilshady", "textnum");
        laser.CZLB = czlb; laser.PauseUI = pauseUI; laser.shop = czlb; laser.hero = heroGO;
        laser.shootRate = 0.2f;
        laser.windows = chain.windows;
        laser.overlayPrefab = Inspector.Prefab("LaserOverlay");
        laser.overlayPrefab.AddComponent<SpriteRenderer>();
        Inspector.Script<RainbowLazerOverlay>(laser.overlayPrefab);
        Inspector.Fill(laser);

        var shield = SkillButton<ShieldShadySet>("Shield", "shady", "number");
        // This script's field is CJLB, and it takes the same czlb panel.
        shield.CJLB = czlb; shield.PauseUI = pauseUI; shield.shop = czlb; shield.hero = heroGO;
        shield.windows = chain.windows;
        Inspector.Fill(shield);

        var rebornGO = new GameObject("Reborn");
        var reborn = rebornGO.AddComponent<HeroReborn>();
        reborn.lightBeamPrefab = Inspector.Prefab("LightBeam");
        var beamSprite = Inspector.Add<SpriteRenderer>("mainSprite", reborn.lightBeamPrefab.transform);
        // The beam sprite's bounds are 0.5 wide and 3 tall, centred on the origin.
        beamSprite.bounds = new Bounds(Vector3.zero, new Vector3(0.5f, 3f, 0f));
        reborn.lightBeamPrefab.AddComponent<LightBeamController>().mainSprite = beamSprite;
        Inspector.Fill(reborn, new System.Collections.Generic.HashSet<string> { "rebron" });

        Inspector.Script<UIexit>(new GameObject("UIexit"), "CZLB_jiemian");

        var android = new GameObject("AndroidManager").AddComponent<AndroidManager>();
        android.FuHuo = reborn.rebron;
        android.vipTiShi = Inspector.Add<Text>("vipTiShi", android.transform).gameObject;
        android.vipJiaGeTiShi = Inspector.Add<Text>("vipJiaGeTiShi", android.transform).gameObject;
        Inspector.Fill(android);
    }

    static GameObject Enemy(string name)
    {
        GameObject prefab = Inspector.Prefab(name);
        prefab.AddComponent<Animator>();
        new GameObject("shadow").transform.SetParent(prefab.transform, false);
        // IsBoss is true only for the prefab named exactly "Boss".
        Inspector.Script<MinionSpriteChanger>(prefab).IsBoss = name == "Boss";
        Inspector.Script<EnemyAnimator>(prefab);
        Inspector.Script<EnemyController>(prefab);
        return prefab;
    }

    static T SkillButton<T>(string name, string overlay, string count) where T : Component
    {
        var go = new GameObject(name);
        go.AddComponent<Button>();
        Inspector.Add<Image>(overlay, go.transform);
        Inspector.Add<Text>(count, go.transform);
        // The component is added after the Button and both children exist.
        return go.AddComponent<T>();
    }

    static GameObject PickupWindow()
    {
        GameObject window = Inspector.Prefab("ItemPickupWindow");
        Inspector.Script<ItemPickup>(window);
        return window;
    }
}
