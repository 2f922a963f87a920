// The start: a console that does Unity's part. It fills the engine stand-in's build list with the
// game's scenes, built in code as the Inspector would have wired them, opens Splash, and turns the
// commands typed on standard input into what a player does, running one frame after each.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using RPGCharacterAnims;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Prints where PlayerPrefs are kept, builds the first scene and then hands each input line to
    /// Run; the loop ends only when ReadLine gives null at the end of input.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine("PlayerPrefs: " + PlayerPrefs.path);
        Open();
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    /// <summary>
    /// Reset clears the build list and the objects and sets time back to 0, so calling Open again
    /// starts a fresh game. The order of Add fixes each build index, from Splash at 0 to Game at 5,
    /// and scenes loaded by name are looked up in this list.
    /// </summary>
    public static void Open()
    {
        Engine.Reset();
        Engine.scenes.Add(("Splash", Splash));
        Engine.scenes.Add(("startMenu", StartMenu));
        Engine.scenes.Add(("shop", Shop));
        Engine.scenes.Add(("Loading", Loading));
        Engine.scenes.Add(("LoadingLevel", LoadingLevel));
        Engine.scenes.Add(("Game", Game));
        Engine.Load(0);
    }

    /// <summary>
    /// Searches every loaded object, active or not, in creation order; with duplicate names the
    /// earliest wins, and no match gives null.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);

    public static void Run(string line)
    {
        // Runs of spaces count as one separator, so text given to type loses any extra spaces.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Converts seconds into frames at Engine.frameTime: wait 1 at 0.02 runs 50
                    // frames, wait 0.1 runs 5, and zero or a negative value runs none. The frames
                    // use the current time scale, so while it is 0 they pass without Time.time
                    // moving.
                    for (int i = (int)Math.Round(float.Parse(words[1]) / Engine.frameTime); i > 0; i--) Engine.Frame();
                    return;
                // Show only prints and returns before the frame at the end, so it never advances
                // the game.
                case "show":
                    if (words.Length == 1) Engine.objects.ForEach(Show);
                    else if (Named(words[1])) Engine.objects.Where(o => o.name == words[1]).ToList().ForEach(Show);
                    return;
                case "swing":
                    // Nothing is called directly; the frame below lets the scripts that read this
                    // static see the swing.
                    RPGCharacterController.cuttingTree = true;
                    break;
                case "type":
                    // A missing object, or one without an InputField, leaves the text alone, but
                    // the frame below still runs.
                    var field = Named(words[1])?.GetComponent<InputField>();
                    if (field) field.text = string.Join(" ", words.Skip(2));
                    break;
                case "touch":
                case "leave":
                    GameObject a = Named(words[1]), b = Named(words[2]);
                    // Named has already reported a missing name; this message covers two found
                    // objects that are inactive or lack an enabled collider.
                    if (a && b && !Engine.Trigger(a, b, words[0] == "touch")) Console.WriteLine($"{a.name} and {b.name} cannot touch");
                    break;
                case "press":
                    var target = Named(words[1]);
                    // Everything after the method name is joined into one argument, so press X M a
                    // b passes "a b".
                    if (target) Press(target, words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    return;
            }
            // One frame follows every acting command, even when its object was not found.
            Engine.Frame();
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            // Reached when a required word is missing or a number does not parse, including the
            // int parsed inside Press; no frame runs then.
            Console.WriteLine("usage: wait SECONDS | press OBJECT METHOD [ARG] | type OBJECT TEXT | touch OBJECT OTHER | leave OBJECT OTHER | swing | show [OBJECT]");
        }
    }

    static GameObject Named(string name)
    {
        var found = Find(name);
        if (!found) Console.WriteLine("no object named " + name);
        return found;
    }

    static void Press(GameObject target, string method, string arg)
    {
        // Components are tried in the order they were added. The first with a public method of
        // that name taking no parameter, or one when ARG is given, handles the press, and the
        // search stops there even if the call throws.
        foreach (var script in target.GetComponents<Component>())
        {
            var found = script.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (found == null) continue;
            // An int parameter gets ARG parsed as a number, as in press Menu gotoLevel 2; any
            // other parameter gets ARG as a string.
            var args = arg == null ? null : new[] { found.GetParameters()[0].ParameterType == typeof(int) ? int.Parse(arg) : (object)arg };
            try
            {
                // A return value is printed; an exception thrown inside the method arrives wrapped
                // and is reported by its inner type and message.
                var result = found.Invoke(script, args);
                if (found.ReturnType != typeof(void)) Console.WriteLine(result);
            }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
            return;
        }
        Console.WriteLine($"no method {method} on {target.name}");
    }

    static void Show(GameObject o)
    {
        // DeclaredOnly limits each script to the members its own class declares, so inherited ones
        // such as gameObject, transform or enabled are not listed.
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        var scripts = o.GetComponents<Component>().Select(c => c.GetType().Name + "{" + string.Join(", ",
            c.GetType().GetFields(flags).Select(f => f.Name + "=" + Format(f.GetValue(c)))
                .Concat(c.GetType().GetProperties(flags).Select(p => p.Name + "=" + Format(p.GetValue(c))))) + "}");
        // The state shown is activeInHierarchy, so a child of an inactive parent reads inactive;
        // the position is the world position.
        Console.WriteLine($"{o.name} {(o.activeInHierarchy ? "active" : "inactive")} {o.transform.position} {string.Join(" ", scripts)}");
    }

    /// <summary>
    /// Case order matters: a material shows its texture's name, and a component shows its object's
    /// name. A destroyed object tests false and shows null. String comes before IEnumerable so that
    /// text is not split into characters.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        Material m => Format(m.mainTexture),
        Component c => c ? c.gameObject.name : "null",
        UnityEngine.Object o => o ? o.name : "null",
        string s => "\"" + s + "\"",
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]",
        _ => value.ToString()
    };

    /// <summary>
    /// Without a tag the object is Untagged; a given tag also adds a Collider, so touch and leave
    /// can reach it. While a scene is being built, Engine.loading holds back Awake and OnEnable
    /// until the build is done.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        var made = new GameObject(name) { tag = tag ?? "Untagged" };
        made.transform.parent = parent ? parent.transform : null;
        made.SetActive(active);
        if (tag != null) made.AddComponent<Collider>();
        return made;
    }

    /// <summary>
    /// The position is relative to the parent: SpawnPoint at (0, 1, 1) under the turret at (0, 0,
    /// -20) ends up at (0, 1, -19).
    /// </summary>
    static GameObject Place(GameObject o, float x, float y, float z)
    {
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Slider Bar(string name, GameObject parent, float max)
    {
        // The bar starts inactive and full. maxValue comes before value because Slider clamps to
        // its range: with the default maximum of 1, setting 5 first would leave 1.
        var bar = Make(name, parent, active: false).AddComponent<Slider>();
        bar.maxValue = max;
        bar.value = max;
        return bar;
    }

    /// <summary>
    /// Each scene builder runs inside Engine.Load, so Awake, OnEnable and Start wait until every
    /// field below is wired.
    /// </summary>
    static void Splash()
    {
        Make("Splash").AddComponent<SplashManager>();
        Make("Music").AddComponent<MusicManager>();
    }

    static void StartMenu()
    {
        Make("Menu").AddComponent<MainMenuManager>().userNameField = Make("NameField").AddComponent<InputField>();
        Make("Music").AddComponent<MusicManager>();
    }

    static void Shop()
    {
        var shop = Make("Shop");
        shop.AddComponent<MainMenuManager>();
        var locks = shop.AddComponent<ObjectLockManager>();
        locks.plyerCash = Label("Cash");
        locks.outOfCash = Make("OutOfCash", active: false);
        locks.ObjectHolder = Make("Objects");
        // ObjectOnePrice keeps the class's own value; the other three are set before the array
        // reads them, so the labels show 1500, 3000 and 5000.
        locks.ObjectTwoPrice = 1500;
        locks.ObjectThirdPrice = 3000;
        locks.ObjectFourPrice = 5000;
        int[] prices = { locks.ObjectOnePrice, locks.ObjectTwoPrice, locks.ObjectThirdPrice, locks.ObjectFourPrice };
        // The fields buyBTN1 to playBTN4 are found by name. Each item gets its Buy, Price and Play
        // children in that order, as children 0, 1 and 2.
        for (int n = 1; n <= 4; n++)
        {
            var item = Make("Item" + n, locks.ObjectHolder);
            typeof(ObjectLockManager).GetField("buyBTN" + n).SetValue(locks, Make("Buy" + n, item));
            typeof(ObjectLockManager).GetField("priceBTN" + n).SetValue(locks, Label("Price" + n, item, prices[n - 1].ToString()).gameObject);
            typeof(ObjectLockManager).GetField("playBTN" + n).SetValue(locks, Make("Play" + n, item));
        }
        locks.fuzi = Make("fuzi");
        locks.changmao = Make("changmao");
        Make("Ad").AddComponent<UIData>().shop = shop;
    }

    static void Loading()
    {
        var loader = Make("LevelLoader").AddComponent<LevelLoader>();
        loader.sceneName = "Game";
        loader.loadingScreen = Make("LoadingScreen");
        loader.loadingSlider = Make("LoadingBar", loader.loadingScreen).AddComponent<Slider>();
        loader.progressText = Label("Progress", loader.loadingScreen);
        loader.Music = MusicManager.instance?.gameObject;
    }

    static void LoadingLevel()
    {
        var loader = Make("LoadingManager").AddComponent<LoadingManager>();
        loader.LevelName = "Game";
        loader.loadingText = Label("LoadingText", text: "Loading...");
        loader.loadingSlider = Make("LoadingBar").AddComponent<Slider>();
        loader.Music = MusicManager.instance?.gameObject;
    }

    static void Game()
    {
        // The counters come first; their target arrays exist from field initialisation, before
        // Awake, so the level loops below can read them.
        var counters = Make("CounterManager").AddComponent<CounterManager>();
        var gameManager = Make("GameManager");
        // The level-complete panel's buttons call the menu's gotoLevel.
        gameManager.AddComponent<MainMenuManager>();
        var game = gameManager.AddComponent<GameManager>();
        game.levelCompletePanel = Make("LevelCompletePanel", active: false);

        var holder = Make("PlayerHolder");
        // The Player tag also gives the player a Collider. The sword has no tag, so its collider
        // is added explicitly.
        var player = Make("Player", holder, "Player");
        var controller = player.AddComponent<PlayerController>();
        player.AddComponent<RPGCharacterController>();
        player.AddComponent<WeaponManager>();
        var sword = Make("Sword", player);
        sword.AddComponent<Collider>();
        sword.AddComponent<SwordAttack>();
        holder.AddComponent<PlayerInstanceManager>().palyer = player;

        controller.TreeCounterPanel = Make("TreeCounterPanel", active: false);
        counters.treeText = Label("TreeCount", controller.TreeCounterPanel);
        controller.StoneCounterPanel = Make("StoneCounterPanel", active: false);
        counters.stoneText = Label("StoneCount", controller.StoneCounterPanel);
        controller.enemyCounterPanel = Make("EnemyCounterPanel", active: false);
        counters.enemyText = Label("EnemyCount", controller.enemyCounterPanel);
        controller.camp = Make("Camp", active: false);
        controller.missionText = Label("MissionText");
        controller.pickupTransmission = Make("PickupTransmission", active: false).AddComponent<Image>();
        controller.pickupKnife = Make("PickupKnife", active: false).AddComponent<Image>();
        controller.Panel = Make("ObjectivePanel");
        var objective = controller.Panel.AddComponent<showObjective>();
        objective.objectiveText = Label("ObjectiveText", controller.Panel);
        objective.objective = "Complete your task and reach the destination";
        controller.ClimbingObject = Climber("ClimbingObject", 0, 10, 0);
        controller.ClimbingDownObject = Climber("ClimbingDownObject", 0, -10, 0);

        var destinations = Make("DestinationManager").AddComponent<DestinationManager>();
        // Markers 1 to 5 fill indices 0 to 4 and start inactive.
        destinations.dest = Enumerable.Range(1, 5).Select(i => Make("Marker" + i, active: false)).ToArray();
        destinations.startindex = 1;
        // Each spot's name equals its tag, and the tag adds a Collider, so a command such as touch
        // Player Finish can reach it.
        foreach (var spot in new[] { "pickupKnife", "Destination", "Finish", "Found", "ClimbUp", "ClimbDown", "NewDest" }) Make(spot, tag: spot);

        // The prefabs sit under an inactive parent, so their scripts never run. Copy keeps each
        // object's own active flag but gives it no parent, so an instantiated piece or projectile
        // comes out active.
        var prefabs = Make("Prefabs", active: false);
        var pieces = Make("StonePieces", prefabs);
        var projectile = Make("Projectile", prefabs);
        projectile.AddComponent<Rigidbody>();
        var positions = Make("PlayerPositionManager").AddComponent<PlayerPositionManager>();
        positions.mGameManager = game;
        positions.playerHolder = holder;
        positions.blockOut = Make("Cover");
        positions.playerPositions = new GameObject[9];
        positions.levelItems = new GameObject[9];
        // There are nine levels, one per entry in the counters' target arrays. Level n starts at x
        // = n * 100, so level 3's start and items share the origin (300, 0, 0).
        for (int level = 0; level < 9; level++)
        {
            positions.playerPositions[level] = Place(Make("Start" + level), level * 100, 0, 0);
            var items = positions.levelItems[level] = Place(Make("Level" + level, active: false), level * 100, 0, 0);
            // Level 0 gets two trees, level 1 two trees and two stones, and level 2 one enemy.
            for (int i = 1; i <= counters.treeTargets[level]; i++)
            {
                var tree = Target(items, "Tree", i, 3);
                tree.AddComponent<TreeManager>().healthVal = Bar("TreeHealth" + i, tree, 5);
            }
            for (int i = 1; i <= counters.stoneTargets[level]; i++)
            {
                var stone = Target(items, "Stone", i, 5);
                stone.AddComponent<Renderer>().material.mainTexture = new Texture { name = "stone" };
                var manager = stone.AddComponent<StoneManager>();
                manager.healthVal = Bar("StoneHealth" + i, stone, 5);
                manager.brokenStone = new Texture { name = "brokenStone" };
                manager.InstentiateStones = pieces;
            }
            for (int i = 1; i <= counters.enemyTargets[level]; i++) Enemy(items, i);
        }

        var turret = Place(Make("Turret"), 0, 0, -20);
        var gun = turret.AddComponent<shoot>();
        gun.Fire = projectile.transform;
        gun.spawnPoint = Place(Make("SpawnPoint", turret), 0, 1, 1).transform;
        gun.animation = turret.AddComponent<Animator>();
        gun.getPlayer = player.transform;

        var car = Make("Car", tag: "Collide");
        var wheel = Place(Make("Wheel", car), 0, 0.5f, 0);
        Make("Body", car).AddComponent<GameSimeSuspension>().wheel = wheel;
        var end = Make("LevelEnd");
        end.AddComponent<Collider>();
        end.AddComponent<levelComplete>();
        var stat = Make("Stat").AddComponent<Stat>();
        // baseValue is not public, so reflection sets it to 10.
        typeof(Stat).GetField("baseValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(stat, 10);
    }

    static GameObject Climber(string name, float x, float y, float z)
    {
        var climber = Make(name, active: false);
        // Each climber points its PlayerInstanceManager at itself rather than at the player.
        climber.AddComponent<PlayerInstanceManager>().palyer = climber;
        climber.AddComponent<SetPosition>().pos = Place(Make(name + "Position"), x, y, z);
        return climber;
    }

    /// <summary>
    /// A tree or stone: child 0 is where a hit shows (and a stone's pieces appear).
    /// </summary>
    static GameObject Target(GameObject items, string tag, int i, float x)
    {
        // Target i sits at (x, 0, 3i) in its level, so tree 2 of level 1 stands at world (103, 0,
        // 6). Its hit-marker child starts inactive.
        var target = Place(Make(tag + i, items, tag), x, 0, 3 * i);
        Make(tag + "Hit" + i, target, active: false);
        return target;
    }

    static void Enemy(GameObject items, int i)
    {
        // Enemy i sits at (7, 0, 2i). stoppingDistance 2 sets both where the agent halts and the
        // range at which EnemyAiController attacks.
        var enemy = Place(Make("Enemy" + i, items, "Enemy"), 7, 0, 2 * i);
        var animator = enemy.AddComponent<Animator>();
        enemy.AddComponent<NavMeshAgent>().stoppingDistance = 2;
        enemy.AddComponent<EnemyAiController>().animation = animator;
        enemy.AddComponent<CharacterStats>().healthBar = Make("EnemyHealth" + i, enemy).AddComponent<Image>();
        var spear = Make("Spear" + i, enemy);
        spear.AddComponent<Collider>();
        spear.AddComponent<WeaponSpear>().damagePlayer = 10;
    }
}
