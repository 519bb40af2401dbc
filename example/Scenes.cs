/*
 * Builds the game's content in code. Register makes the prefabs once through Engine.Prefab, so
 * they stay out of the scene, keeps them in static fields and in two name-keyed dictionaries, and
 * registers one builder per scene name in Engine.Scenes. When a scene loads, its builder creates
 * fresh objects and wires their components' fields to those prefabs, to one another and to UI
 * listeners. World and Plays are shared steps: Sandbox uses both, Domino extends Sandbox, and
 * StartMenu uses World alone. Every builder reads the prefab fields, so Register has to have run
 * first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The prefabs and scenes as the editor's files would hold them. Art is missing: every sprite is a
/// blank placeholder that carries only its name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Null until Register runs; after that, read by every scene builder.
    /// </summary>
    static GameObject smoke, boom, particle, explosion, noObject, achievement, glitter, notification, levelDone, bonus;
    static GameObject sky, star, tree, cloud, grass, marker, letter, titleStar, slot;
    /// <summary>
    /// Filled by Material and Weapon under the prefab's name. Plays and Menu look names up
    /// directly, so a name that was never made throws KeyNotFoundException when the scene builds.
    /// </summary>
    static readonly Dictionary<string, GameObject> materials = new Dictionary<string, GameObject>();
    static readonly Dictionary<string, GameObject> weapons = new Dictionary<string, GameObject>();

    /// <summary>
    /// The order is the order of the BuildMenu options, so dropdown value i means Buildings[i];
    /// Menu also lays out one button per entry in this order.
    /// </summary>
    public static readonly string[] Buildings = { "Stack", "Pyramid", "Wall", "House", "Tower", "Castle", "Charthouse" };
    /// <summary>
    /// The order of the WeaponMenu options; Weapons[0] is also the caption shown at the start.
    /// </summary>
    public static readonly string[] Weapons = { "Basketball", "Bomb", "Dynamit", "ProximityBomb", "Rock", "Nuke", "Weight", "RemoteBomb", "Meteor" };

    /// <summary>Makes the prefabs once and names a builder for each scene.</summary>
    public static void Register()
    {
        // smoke serves as the made-once flag, so a second call neither duplicates prefabs nor
        // re-registers scenes. It is made first because every material and weapon copies it into
        // Object_Script.smoke.
        if (smoke != null) return;
        smoke = Art(Engine.Prefab("Smoke"));
        smoke.AddComponent<Smoke_Script>();
        boom = Art(Engine.Prefab("Boom"));
        boom.AddComponent<Boom_Script>();
        particle = Art(Engine.Prefab("Particle"));
        particle.AddComponent<Particle_Script>();
        // Made before the bombs, which keep a reference to it: a trigger circle of radius 4 with a
        // point effector.
        explosion = Art(Engine.Prefab("Explosion"));
        Add<CircleCollider2D>(explosion, c => { c.radius = 4f; c.isTrigger = true; });
        explosion.AddComponent<PointEffector2D>();
        explosion.AddComponent<Explosion_Script>();

        // Arguments are collider width, height and mass: a Plank is 5 by 0.2 with mass 20.
        Material("Crate", 1f, 1f, 30f);
        Material("Brick", 2f, 1f, 50f).AddComponent<Brick_Script>();
        Material("Plank", 5f, 0.2f, 20f);
        Material("Log", 4f, 0.5f, 30f);
        Material("Rock", 2f, 2f, 100f);
        Material("Bus", 6f, 2.5f, 600f);
        Material("Dynamit", 0.5f, 1f, 16f);

        // Three arguments pick the four-parameter Weapon with width 0, so no box is added and a
        // circle of radius 0.5 is added instead.
        Weapon("Basketball", 2f, 0f).AddComponent<CircleCollider2D>().radius = 0.5f;
        // The two-argument Weapon gives a 0.8 by 0.8 box.
        Add<Bomb_Script>(Weapon("Bomb", 10f), b => { b.explosion = explosion; b.smoke = smoke; });
        Add<Dynamit_Script>(Weapon("Dynamit", 5f, 0.5f, 1f), d => d.explosion = explosion);
        Add<ProximityBomb_Script>(Weapon("ProximityBomb", 10f), b => { b.explosion = explosion; b.smoke = smoke; });
        // The anvil's prefab is named as Weapon_Script prices it.
        Weapon("Rock", 100f, 1.5f, 1f);
        Weapon("Nuke", 200f, 1f, 2f).AddComponent<Nuke_Script>().explosion = explosion;
        Weapon("Weight", 500f, 2f, 2f).AddComponent<Weight_Script>();
        Add<RemoteBomb_Script>(Weapon("RemoteBomb", 10f), b => { b.explosion = explosion; b.smoke = smoke; });
        Weapon("Meteor", 1000f, 3f, 3f).AddComponent<Meteor_Script>();
        noObject = Art(Engine.Prefab("noObject"));

        achievement = Art(Engine.Prefab("Achievement"));
        glitter = Art(Engine.Prefab("Glitter"));
        glitter.AddComponent<Glitter_Script>();
        // Notifications are placed at (0, 2.5) and carry a Text child at the same point.
        notification = Notification("Notification");
        levelDone = Notification("LevelDone");
        // Like and Share are children of levelDone at offsets (-2, 1) and (2, 1), which puts them
        // at (-2, 3.5) and (2, 3.5).
        Add<LevelDone_Script>(levelDone, l => { l.like = Button(Engine.Prefab("Like", levelDone), -2f, 1f); l.share = Button(Engine.Prefab("Share", levelDone), 2f, 1f); });
        // No sprite here, only a Text.
        bonus = Engine.Prefab("BonusWord");
        bonus.AddComponent<Text>();
        bonus.AddComponent<Bonus_Script>();

        sky = Art(Engine.Prefab("Sky"));
        star = Art(Engine.Prefab("Star"));
        tree = Art(Engine.Prefab("Tree"));
        cloud = Art(Engine.Prefab("Cloud"));
        cloud.AddComponent<Cloud_Script>();
        grass = Art(Engine.Prefab("Grass"));
        marker = Art(Engine.Prefab("Marker"));
        // A letter has a Text, a body and a box, but no sprite.
        letter = Engine.Prefab("Letter");
        letter.AddComponent<Text>();
        letter.AddComponent<Letter_Script>();
        letter.AddComponent<Title_Script>();
        letter.AddComponent<AudioSource>();
        letter.AddComponent<Rigidbody2D>();
        letter.AddComponent<BoxCollider2D>();
        titleStar = Art(Engine.Prefab("TitleStar"));
        titleStar.AddComponent<FadeEffect>();
        slot = Engine.Prefab("Slot");
        slot.AddComponent<RectTransform>();
        slot.AddComponent<Image>();
        slot.AddComponent<PrefabSlot_Script>();

        // These names are what the scene command types and what Program passes at start. Sandbox
        // Mode is the sandbox at size 60 with no level-done notification.
        Engine.Scenes["Sandbox Mode"] = () => Sandbox(60f, null);
        Engine.Scenes["Domino"] = Domino;
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["StartMenu"] = StartMenu;
        Engine.Scenes["Food"] = Food;
    }

    /// <summary>
    /// Adds and configures a component in one expression and returns it, so the result can be kept.
    /// </summary>
    static T Add<T>(GameObject go, System.Action<T> set) where T : Component
    {
        T added = go.AddComponent<T>();
        set(added);
        return added;
    }

    /// <summary>
    /// The placeholder sprite carries the object's name, which is what Look prints as the sprite.
    /// </summary>
    static GameObject Art(GameObject go)
    {
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(go.name);
        return go;
    }

    /// <summary>
    /// The tag "Material" is what Effect_Script's height sums search for.
    /// </summary>
    static GameObject Body(GameObject go, string tag, float mass)
    {
        Art(go).tag = tag;
        go.AddComponent<Rigidbody2D>().mass = mass;
        return go;
    }

    /// <summary>
    /// A later call with the same name replaces the dictionary entry.
    /// </summary>
    static GameObject Material(string name, float width, float height, float mass)
    {
        GameObject go = Body(Engine.Prefab(name), "Material", mass);
        go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        go.AddComponent<Object_Script>().smoke = smoke;
        return materials[name] = go;
    }

    /// <summary>A weapon: a box collider where a size is given, else its own collider is added by the caller.</summary>
    static GameObject Weapon(string name, float mass, float width = 0f, float height = 0f)
    {
        // A width of 0 or less leaves the collider to the caller.
        GameObject go = Body(Engine.Prefab(name), "Weapon", mass);
        if (width > 0f) go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        go.AddComponent<Weapon_Script>().boom = boom;
        go.AddComponent<Object_Script>().smoke = smoke;
        return weapons[name] = go;
    }

    static GameObject Weapon(string name, float mass) { return Weapon(name, mass, 0.8f, 0.8f); }

    static GameObject Notification(string name)
    {
        GameObject go = Engine.Prefab(name);
        go.transform.position = new Vector3(0f, 2.5f, 0f);
        go.AddComponent<AudioSource>();
        // The text object is a prefab child, so it is copied along with the notification.
        Text text = Engine.Prefab(name + "Text", go).AddComponent<Text>();
        text.transform.position = go.transform.position;
        go.AddComponent<Notification_Script>().text = text;
        return go;
    }

    static GameObject Button(GameObject go, float x, float y)
    {
        // go must already have a parent, because its place is the parent's position plus (x, y).
        // The 3 by 1.5 box is what mouse clicks hit.
        go.transform.position = go.transform.parent.position + new Vector3(x, y, 0f);
        go.AddComponent<BoxCollider2D>().size = new Vector2(3f, 1.5f);
        return go;
    }

    static GameObject Obj(string name, float x = 0f, float y = 0f, GameObject parent = null)
    {
        var go = new GameObject(name);
        // x and y are set before the parent is attached.
        go.transform.position = new Vector3(x, y, 0f);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text t = Obj(name, 0f, 0f, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Button(string name, GameObject parent, UnityAction click, float x = 0f, float y = 0f)
    {
        // These buttons get no collider; the RectTransform is what lets Host's press command
        // invoke them directly. A null click leaves onClick empty for the caller to fill.
        GameObject go = Obj(name, x, y, parent);
        go.AddComponent<RectTransform>();
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    static Slider Slider(string name, GameObject parent, float min, float max, float value)
    {
        GameObject go = Obj(name, 0f, 0f, parent);
        go.AddComponent<Image>();
        Slider s = go.AddComponent<Slider>();
        // The range is set before the value, because a Slider clamps its value to the range: with
        // the default maximum of 1 still in place, a size of 100 would become 1.
        s.minValue = min;
        s.maxValue = max;
        s.value = value;
        return s;
    }

    static Dropdown Dropdown(string name, GameObject parent, string[] options)
    {
        GameObject go = Obj(name, 0f, 0f, parent);
        go.AddComponent<Image>();
        Dropdown d = go.AddComponent<Dropdown>();
        // Options are added in array order, so the dropdown's value is the array index.
        d.AddOptions(options.ToList());
        return d;
    }

    static GameObject MainCamera()
    {
        GameObject camera = Obj("Main Camera");
        // The MainCamera tag is what lets Camera.main find it. At z -100 with orthographic size
        // 10, it shows 20 units of height.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -100f);
        camera.AddComponent<Camera>().orthographicSize = 10f;
        return camera;
    }

    static GameObject Sky()
    {
        GameObject system = Obj("System");
        Add<Sky_Script>(system, s => { s.star = star; s.sky = sky; });
        return system;
    }

    /// <summary>What every game scene holds: camera, system, globe, effects, bonus words and sounds.</summary>
    static GameObject World(GameObject levelDoneNotification = null)
    {
        // The globe's circle has radius 246 around (0, -250), so its top is at y = -4. The System
        // object is returned for the caller to extend.
        MainCamera().AddComponent<Camera_Script>();
        GameObject system = Sky();
        GameObject globe = Obj("Globe", 0f, -250f);
        globe.AddComponent<CircleCollider2D>().radius = 246f;
        globe.AddComponent<PointEffector2D>();
        Add<Effect_Script>(Obj("Effects"), e => { e.particle = particle; e.notification = notification; e.levelDoneNotification = levelDoneNotification; });
        Obj("Bonus").AddComponent<BonusControl_Script>().bonus = bonus;
        // Each sound gets its own object named after it, with an AudioSource and a Sound_Script.
        foreach (string sound in new[] { "Bomb_Sound", "BombFalling_Sound", "Throw_Sound", "Click_Sound", "Rock_Sound", "Crack_Sound" })
        {
            GameObject go = Obj(sound);
            go.AddComponent<AudioSource>();
            go.AddComponent<Sound_Script>();
        }
        return system;
    }

    /// <summary>What the System holds where the scene plays.</summary>
    static void Plays(GameObject system)
    {
        // Build_Script gets each material prefab and Weaponary_Script each weapon. The anvil is
        // the weapon prefab named Rock, not the Rock material. System_Script is added after both.
        Add<Build_Script>(system, b =>
        {
            b._explosion = explosion;
            b._brick = materials["Brick"];
            b._plank = materials["Plank"];
            b._dynamit = materials["Dynamit"];
            b._bus = materials["Bus"];
            b._rock = materials["Rock"];
            b._crate = materials["Crate"];
            b._log = materials["Log"];
        });
        Add<Weaponary_Script>(system, w =>
        {
            w.noObject = noObject;
            w.bomb = weapons["Bomb"];
            w.proximityBomb = weapons["ProximityBomb"];
            w.dynamit = weapons["Dynamit"];
            w.basketball = weapons["Basketball"];
            w.anvil = weapons["Rock"];
            w.nuke = weapons["Nuke"];
            w.weight = weapons["Weight"];
            w.remoteBomb = weapons["RemoteBomb"];
            w.meteor = weapons["Meteor"];
        });
        system.AddComponent<System_Script>();
    }

    /// <summary>
    /// size is the size slider's starting value. A non-null notification makes this a level rather
    /// than free play.
    /// </summary>
    static void Sandbox(float size, GameObject levelDoneNotification)
    {
        GameObject system = World(levelDoneNotification);
        Plays(system);
        GameObject hud = Obj("HUD");
        hud.AddComponent<Canvas>();
        Text counter = Label("DestructionCounter", hud);
        Add<DestructionMeter_Script>(counter.gameObject, d => { d.destructionMeter_text = counter; d.achievement = achievement; d.glitter = glitter; });
        // Fetched only now, because Plays is what added these components.
        var build = system.GetComponent<Build_Script>();
        var weaponary = system.GetComponent<Weaponary_Script>();
        var systemScript = system.GetComponent<System_Script>();

        GameObject menuCanvas = Obj("MenuCanvas");
        menuCanvas.AddComponent<Canvas>();
        build.buildMenu = Dropdown("BuildMenu", menuCanvas, Buildings);
        // Size ranges from 1 to 300.
        build.sizeSlider = Slider("SizeSlider", menuCanvas, 1f, 300f, size);
        build.sizeText = Label("SizeText", menuCanvas);
        Dropdown weaponMenu = Dropdown("WeaponMenu", menuCanvas, Weapons);
        // The caption is a child label that starts on the first weapon.
        weaponMenu.captionText = Label("Label", weaponMenu.gameObject, Weapons[0]);
        // Gravity ranges from 1 to 25 and starts at 5. Time speed ranges from 0.1 to 2 and starts
        // at 1, which matches its label "1 x".
        Slider gravity = Slider("GravitySlider", menuCanvas, 1f, 25f, 5f);
        Control_Script control = gravity.gameObject.AddComponent<Control_Script>();
        control.mainSlider = gravity;
        control.gravity_text = Label("GravityText", menuCanvas);
        Slider time = Slider("TimeControl", menuCanvas, 0.1f, 2f, 1f);
        systemScript.timeSpeed_text = Label("TimeSpeedText", menuCanvas, "Time Speed: 1 x");
        // Five controls each get a UI_Script; HideUI and ShowUI loop over this array.
        var controls = new[] { build.buildMenu.gameObject, build.sizeSlider.gameObject, weaponMenu.gameObject, gravity.gameObject, time.gameObject }
            .Select(c => c.AddComponent<UI_Script>()).ToArray();

        // In a level the building is the target: Build_Script reads its dropdown and slider, which the player does not see.
        if (levelDoneNotification != null)
        {
            build.buildMenu.gameObject.SetActive(false);
            build.sizeSlider.gameObject.SetActive(false);
        }
        else
        {
            // In free play, choosing a building rebuilds at once. Moving the size slider updates
            // its text first, then rebuilds.
            build.buildMenu.onValueChanged.AddListener(v => build.Operator());
            build.sizeSlider.onValueChanged.AddListener(v => { build.SetText(); build.Operator(); });
        }
        weaponMenu.onValueChanged.AddListener(v => weaponary.SelectWeapon());
        gravity.onValueChanged.AddListener(v => { control.SetText(); systemScript.SetGravity(); });
        time.onValueChanged.AddListener(v => systemScript.SetTimeScale());

        systemScript.cost_text = Label("CostText", hud);
        systemScript.fps_text = Label("FpsText", hud);
        // Created with no listener, because Menu_Script only exists once the button does; its
        // ToggleMenu is attached afterwards.
        Button toggle = Button("ToggleMenu", hud, null);
        var menu = toggle.gameObject.AddComponent<Menu_Script>();
        menu.menu_canvas = menuCanvas.GetComponent<Canvas>();
        toggle.onClick.AddListener(menu.ToggleMenu);
        Button remote = Button("RemoteBombButton", hud, weaponary.ExplodeRemoteBombs);
        // Two sprites, one for the button with remote bombs and one without.
        Add<RemoteBombsButton_Script>(Art(remote.gameObject), r => { r.sprite = new Sprite("RemoteBombButton"); r.sprite_null = new Sprite("RemoteBombButtonEmpty"); });
        systemScript.remoteBombButton = remote.gameObject;
        // Rebuild calls Operator in both modes, levels included.
        Button("RebuildButton", hud, build.Operator).gameObject.AddComponent<RebuildButton_Script>();
        GameObject selected = Obj("SelectedWeapon", 0f, 0f, hud);
        selected.AddComponent<Image>();
        selected.AddComponent<SelectedWeapon_Script>();
        Button("MenuButton", hud, systemScript.ChangeScene);
        Button("StartMenuButton", hud, systemScript.MenuScene);
        Button("ReloadButton", hud, systemScript.ReloadScene);
        Button("SoundButton", hud, systemScript.ToggleSound);
        Button("HideUI", hud, () => { foreach (UI_Script c in controls) c.Hide(); });
        Button("ShowUI", hud, () => { foreach (UI_Script c in controls) c.Show(); });

        Add<Landscape_Script>(Obj("Landscape"), l => { l.tree = tree; l.cloud = cloud; l.bus = materials["Bus"]; l.grass = grass; });
        Art(Obj("Sun", 30f, 40f)).AddComponent<Sun_Script>();
        // The sea stands at (-125, -35.8) and is turned by Useful.GetAngle from the globe's centre
        // to that point.
        GameObject sea = Art(Obj("Sea", -125f, -35.8f));
        sea.transform.Rotate(new Vector3(0f, 0f, Useful.GetAngle(new Vector2(0f, -250f), sea.transform.position)));
        sea.AddComponent<BoxCollider2D>().size = new Vector2(20f, 4f);
        sea.AddComponent<Sea_Script>();
    }

    /// <summary>The level: all the sandbox holds, its building made once at size 100, above the finish line, with the level's rules.</summary>
    static void Domino()
    {
        // Size 100 with levelDone, so the build dropdown and size slider are hidden and changing
        // them wires no rebuild.
        Sandbox(100f, levelDone);
        GameObject controller = Obj("GameController");
        controller.AddComponent<GameController_Script>().destruction_text = Label("DestructionText", controller);
        // Points draws with the marker prefab.
        Obj("Points").AddComponent<Points_Script>().line = marker;
        Obj("Domino").AddComponent<Domino_Script>().rock = materials["Rock"];
        Art(Obj("Pointer", 0f, 8f)).AddComponent<Pointer_Script>();
    }

    static void Menu()
    {
        // Only camera and sky: no globe, effects, sounds or build and weapon systems.
        MainCamera();
        Sky();
        GameObject transport = Art(Obj("MaterialTransport"));
        var carrier = transport.AddComponent<MaterialTransport_Script>();
        string[] names = { "Crate", "Brick", "Plank", "Log", "Rock", "Bus", "Dynamit" };
        for (int i = 0; i < names.Length; i++)
        {
            GameObject prefab = materials[names[i]];
            // prefab is a fresh local on each pass, so each listener keeps its own material;
            // capturing i would read the loop's final value. Buttons run from y 8 down by 2.5 at x
            // -15: Crate at 8, Dynamit at -7.
            Button b = Button(names[i], null, () => { carrier.SetMaterial(prefab); transport.GetComponent<SpriteRenderer>().sprite = prefab.GetComponent<SpriteRenderer>().sprite; }, -15f, 8f - 2.5f * i);
            b.image.sprite = prefab.GetComponent<SpriteRenderer>().sprite;
            b.gameObject.AddComponent<Material_Scrpt>();
        }
        for (int i = 0; i < Buildings.Length; i++)
        {
            // Building buttons run from y 2 down by 2.5 at x 14, Stack at 2 and Charthouse at -13,
            // each tagged Building.
            Button b = Button(Buildings[i], null, null, 14f, 2f - 2.5f * i);
            b.tag = "Building";
            Add<PrefabBuilding_Script>(b.gameObject, p =>
            {
                p.material = slot;
                p.stack_texture = new Sprite("Stack");
                p.pyramid_texture = new Sprite("Pyramid");
                p.wall_texture = new Sprite("Wall");
                p.house_texture = new Sprite("House");
                p.tower_texture = new Sprite("Tower");
                p.castle_texture = new Sprite("Castle");
                p.charthouse_texture = new Sprite("Charthouse");
            });
        }
        Obj("Scroll").AddComponent<Scroll_Script>();
        Button toMain = Button("ToMainButton", null, null);
        // ToMain_Script is added here and its ToMain becomes the listener.
        toMain.onClick.AddListener(toMain.gameObject.AddComponent<ToMain_Script>().ToMain);
    }

    static void StartMenu()
    {
        // World without Plays: camera, sky, globe, effects, bonus words and sounds, but no build
        // or weapon systems and no level-done notification.
        World();
        GameObject title = Obj("Title_Animation", 0f, 10f);
        Add<TitleAnimation_Script>(title, t => { t.letter = letter; t.star = titleStar; });
        // A 28 by 2 trigger over the title, centred at (0, 10).
        Add<BoxCollider2D>(title, c => { c.size = new Vector2(28f, 2f); c.isTrigger = true; });
        var change = title.AddComponent<ChangeScene_Script>();
        change.explosion = explosion;
        var ads = title.AddComponent<Tappx_Script>();
        // The listeners run in the order they were added: the scene change is prepared first, then
        // the ad.
        Button press = title.AddComponent<Button>();
        press.onClick.AddListener(change.PrepareChangeScene);
        press.onClick.AddListener(ads.ShowAd);
        Obj("LevelControl").AddComponent<LevelControl_Script>();
        float x = 0f;
        // Tiles are named exactly as two registered scenes and placed at x 0 and 8, y 3.
        foreach (string level in new[] { "Sandbox Mode", "Domino" })
        {
            GameObject tile = Art(Obj(level, x, 3f));
            tile.AddComponent<BoxCollider2D>().size = new Vector2(4f, 4f);
            tile.AddComponent<AudioSource>();
            tile.AddComponent<LevelPrefab_Script>();
            x += 8f;
        }
        GameObject rate = Art(Obj("Rate", -14f, -1f));
        rate.AddComponent<BoxCollider2D>().size = new Vector2(3f, 2f);
        rate.AddComponent<Rate_Script>();
        Label("UpdateAnnouncement", null).gameObject.AddComponent<UpdateAnnoucement_Script>();
        GameObject gift = Art(Obj("Gift", 14f, -1f));
        gift.AddComponent<BoxCollider2D>().size = new Vector2(2f, 2f);
        gift.AddComponent<Gift_Script>();
        Art(Obj("I paid real money, that you play this game. So please take a look :)", 0f, -2f));
    }

    static void Food()
    {
        GameObject app = Obj("FoodApp");
        // Food.csv is read from the executable's folder on every load; File.ReadAllText throws if
        // it is missing, and nothing here catches it.
        app.AddComponent<CSVReader>().csvFile = new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Food.csv")));
        app.AddComponent<Database>();
        app.AddComponent<Load_Script>();
        GameObject canvas = Obj("FoodCanvas");
        canvas.AddComponent<Canvas>();
        InputField field = Obj("SearchField", 0f, 0f, canvas).AddComponent<InputField>();
        Dropdown dropdown = Dropdown("FoodDropdown", canvas, new string[0]);
        // The search button is added after the script exists because its click is the script's
        // googleIt; it starts hidden.
        var search = Add<SearchFood_Script>(Obj("Search", 0f, 0f, canvas), s =>
        {
            s.inputField = field.gameObject;
            s.dropdown = dropdown.gameObject;
            s.searchNumber = Label("SearchNumber", canvas);
        });
        search.googleButton = Button("GoogleButton", canvas, search.googleIt).gameObject;
        search.googleButton.SetActive(false);
        // The food texts live on the canvas's own script and share the dropdown with the search.
        var shown = Add<FoodCanvas_Script>(canvas, f =>
        {
            f.ls = Label("LS", canvas);
            f.als = Label("ALS", canvas);
            f.ards = Label("ARDS", canvas);
            f.v = Label("V", canvas);
            f.food_name = Label("FoodName", canvas);
            f.calc = Label("Calc", canvas);
            f.dropdown = dropdown;
        });
        Art(Obj("Background"));
        // Each edit of the field calls CheckNews, and each dropdown choice calls UpdateText.
        field.onValueChanged.AddListener(t => search.CheckNews());
        dropdown.onValueChanged.AddListener(v => shown.UpdateText());
    }
}
