/*
 * Builds each scene in code and registers it with Engine by name: "Root" holds GameRoot, "Menu"
 * the menu panels, and "Play0", "Play1"… one level per SceneID the maps use. Make creates an
 * object named after a type, then Fill gives each null public field a child named after the field.
 * Fill recurses through component types declared outside any namespace. Menu and Level then wire
 * what Fill can't and move some children under others. The enemy, explosion, map item and toast
 * are made as engine templates rather than children.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ParagonAI;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Makes each scene's objects in code, as Unity would load them from the scene files: every scene
/// object is named after its main component, and a component's empty public fields get a child of
/// that name.
/// </summary>
public static class Scenes
{
    // How many children the arrays get: as many as their users index.
    static readonly Dictionary<string, int> counts = new Dictionary<string, int> { { "txtDamages", 3 }, { "stars", 3 }, { "Geteds", 7 } };

    public static void Register()
    {
        Engine.RegisterScene("Root", delegate { new GameObject("GameRoot").AddComponent<GameRoot>(); });
        Engine.RegisterScene("Menu", Menu);
        // Map SceneIDs 0 and 1 give scenes = 2, registering "Play0" and "Play1". A fresh
        // MapManager is read because Register runs before GameRoot sets MapManager.Instance.
        int scenes = 0;
        foreach (Map map in new MapManager().mapList)
        {
            scenes = Math.Max(scenes, map.SceneID + 1);
        }
        for (int i = 0; i < scenes; i++)
        {
            Engine.RegisterScene("Play" + i, Level);
        }
    }

    static void Menu()
    {
        Transform canvas = Canvas();
        Make<MapPanel>(canvas);
        StartPanel start = Make<StartPanel>(canvas);
        Make<MenuPanel>(canvas);
        Make<SetPanel>(canvas);
        Make<ShopPanel>(canvas);
        // Uses Add, not Make: the model holder, item container and both lists are set by hand
        // first, so the later Fill(weapons, ui) finds them set and leaves them.
        WeaponPanel weapons = Add<WeaponPanel>(canvas);
        Transform ui = weapons.UIGameObject.transform;
        weapons.selectedWeapon = (SelectedWeapon)Part(typeof(SelectedWeapon), "selectedWeapon", ui);
        weapons.weaponItemContiner = (RectTransform)Child("weaponItemContiner", ui).transform;
        weapons.weaponObjs = new List<GameObject>();
        weapons.itemTransformList = new List<WeaponInfoItem>();
        // One item and one model, named after it, for each weapon.
        List<Weapon> list = WeaponManager.Instance.weaponList;
        for (int i = 0; i < list.Count; i++)
        {
            // Each weapon's model is a hidden Marker named after it, under the selected-weapon
            // holder.
            GameObject model = Marker(list[i].WeaponName, weapons.selectedWeapon.transform);
            model.SetActive(false);
            weapons.weaponObjs.Add(model);
            WeaponInfoItem item = Child("WeaponInfoItem" + i, weapons.weaponItemContiner).AddComponent<WeaponInfoItem>();
            item.obj = model;
            // Spreads the items evenly from 0 to 1: four weapons get 0, 1/3, 2/3 and 1.
            item.thevalue = i / (list.Count - 1f);
            Fill(item, item.transform);
            weapons.itemTransformList.Add(item);
        }
        // Fill must come before the loop below, which reads the filled btnUp and txtUp fields by
        // name.
        Fill(weapons, ui);
        // The four stat upgrades sit in the upgrade view.
        foreach (string stat in new[] { "Accuracy", "Damage", "FireRate", "ClipSize" })
        {
            Find(weapons, "btnUp" + stat).SetParent(weapons.imgUp.transform, false);
            Find(weapons, "txtUp" + stat + "Price").SetParent(weapons.imgUp.transform, false);
        }
        Make<SharePanel>(canvas);
        Make<TouchMenu>(canvas);
        // The messages sit on the canvas above every panel.
        MessageWindow messages = start.messageWindow;
        // Runs after the last Make because SetParent puts the window last among the canvas
        // children. Its text and close button then move into the tangKuang frame.
        messages.transform.SetParent(canvas, false);
        messages.txtTangKuang.transform.SetParent(messages.tangKuang.transform, false);
        messages.btnTangKuangClose.transform.SetParent(messages.tangKuang.transform, false);
    }

    static void Level()
    {
        Transform canvas = Canvas();
        GamePanel hud = Make<GamePanel>(canvas);
        // Add left the HUD's UIGameObject hidden, so a level shows it at once. The hit direction,
        // headshot mark, wave banner and the three damage texts start hidden.
        hud.UIGameObject.SetActive(true);
        Hide(hud.HitDir, hud.imgHeadShoot.gameObject, hud.imgWave.gameObject);
        foreach (Text damage in hud.txtDamages)
        {
            damage.gameObject.SetActive(false);
        }
        // The wave text moves into its banner and the HP fill into a new HPBar object, so each
        // shows and hides with its parent.
        hud.txtWave.transform.SetParent(hud.imgWave.transform, false);
        GameObject bar = Child("HPBar", hud.UIGameObject.transform);
        hud.imgHp.transform.SetParent(bar.transform, false);
        Make<PausePanel>(canvas);
        Make<OverPanel>(canvas);

        GameObject player = new GameObject("Player");
        // Layer 9 is the player's: enemies target it (1 << 9 = 512), and explosions hit it.
        player.layer = 9;
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<Collider>();
        player.AddComponent<HealthController>();
        player.AddComponent<TouchRotate>();
        new GameObject("PoolManager").AddComponent<PoolManager>();
        new GameObject("ControllerScript").AddComponent<ControllerScript>();

        // Four spawn points stand around the barrel, out of the enemies' sight of the player.
        Vector3 barrelPos = new Vector3(0, 1, 10);
        Vector3[] offsets = { new Vector3(3, -1, 0), new Vector3(-3, -1, 0), new Vector3(0, -1, 3), new Vector3(0, -1, -3) };
        Transform[] spawnPoints = new Transform[offsets.Length];
        for (int i = 0; i < offsets.Length; i++)
        {
            spawnPoints[i] = new GameObject("SpawnPoint" + i).transform;
            // Spawn points sit at y 0 around the barrel at (0, 1, 10), e.g. SpawnPoint0 at (3, 0,
            // 10). GameControll spawns at them in index order.
            spawnPoints[i].position = barrelPos + offsets[i];
        }
        GameObject barrel = new GameObject("Barrel");
        barrel.transform.position = barrelPos;
        barrel.AddComponent<ExplosiveBarrelScript>().explosion = Explosion();

        GameMgr mgr = new GameObject("GameMgr").AddComponent<GameMgr>();
        // GameControll reads the player's HealthController through this collider to detect death.
        mgr.playerCol = player.GetComponent<Collider>();
        GameObject flow = new GameObject("gameControll");
        flow.transform.SetParent(mgr.transform, false);
        mgr.gameControll = flow.AddComponent<GameControll>();
        // The enemy template is cloned by GameControll.PlayingSpawn, once per spawn point used.
        mgr.gameControll.enemy = Enemy();
        mgr.gameControll.spawnPoints = spawnPoints;
    }

    static GameObject Explosion()
    {
        GameObject explosion = Template(new GameObject("Explosion"));
        ExplosionScript blast = explosion.AddComponent<ExplosionScript>();
        // (1 << 9) | (1 << 11) = 2560: the player's layer plus the enemies' hit-box layer 11.
        blast.layerMask = (1 << 9) | (1 << 11);
        blast.explosionDamage = 100;
        CreateSoundScript sound = explosion.AddComponent<CreateSoundScript>();
        sound.teamsThatShouldHear = new int[] { 1 };
        // The explosion goes back to the pool a second after it starts, so the noise can't wait that long.
        sound.delayTime = 0;
        return explosion;
    }

    static GameObject Enemy()
    {
        GameObject enemy = Template(new GameObject("Enemy"));
        enemy.AddComponent<NavMeshAgent>();
        AgentHealth health = enemy.AddComponent<AgentHealth>();
        BaseScript agent = enemy.AddComponent<BaseScript>();
        // Team 1 is also the only team listed in the explosion's teamsThatShouldHear.
        agent.myTeamID = 1;
        agent.targetLayers = 1 << 9;
        // Head box at height 1.7 with multiplier 2, body box at height 1 with multiplier 1. Both
        // feed the same AgentHealth, and only the body gets a Rigidbody.
        HitBox(enemy, "Head", new Vector3(0, 1.7f, 0), health, true, 2);
        HitBox(enemy, "Body", new Vector3(0, 1, 0), health, false, 1).AddComponent<Rigidbody>();
        return enemy;
    }

    static GameObject HitBox(GameObject enemy, string name, Vector3 localPos, DamageBase health, bool head, float multiplier)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(enemy.transform, false);
        go.layer = 11;
        go.transform.localPosition = localPos;
        go.AddComponent<Collider>().radius = 0.3f;
        HitBox box = go.AddComponent<HitBox>();
        box.helScript = health;
        box.head = head;
        box.damageMultiplyer = multiplier;
        // The Surface links this object to its HitBox through damageBase.
        go.AddComponent<Surface>().damageBase = box;
        return go;
    }

    static Transform Canvas()
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<CanvasScaler>();
        return canvas.transform;
    }

    static T Make<T>(Transform parent) where T : Component
    {
        T c = Add<T>(parent);
        FieldInfo ui = typeof(T).GetField("UIGameObject");
        // A type with a public UIGameObject gets its parts under that hidden object, so they show
        // only with the panel. Other types get them under their own object.
        Fill(c, ui == null ? c.transform : ((GameObject)ui.GetValue(c)).transform);
        return c;
    }

    /// <summary>
    /// The object with its main component; a panel's UIGameObject comes first and starts hidden.
    /// </summary>
    static T Add<T>(Transform parent) where T : Component
    {
        T c = Child(typeof(T).Name, parent).AddComponent<T>();
        FieldInfo ui = typeof(T).GetField("UIGameObject");
        if (ui != null)
        {
            // UIGameObject is set before any filling, so Fill finds it set and leaves it; it
            // starts inactive.
            GameObject go = Child("UIGameObject", c.transform);
            go.SetActive(false);
            ui.SetValue(c, go);
        }
        return c;
    }

    /// <summary>
    /// Gives each empty public field of c a child named after it under parent.
    /// </summary>
    static void Fill(Component c, Transform parent)
    {
        foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Set fields are kept. Value-type fields box to non-null and are skipped, so only null
            // fields of the four kinds below get filled; lists and others stay null.
            if (field.GetValue(c) != null)
            {
                continue;
            }
            Type type = field.FieldType;
            if (type == typeof(GameObject))
            {
                field.SetValue(c, Marker(field.Name, parent));
            }
            else if (type == typeof(Sprite))
            {
                field.SetValue(c, new Sprite { name = field.Name });
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                field.SetValue(c, Part(type, field.Name, parent));
            }
            else if (type.IsArray)
            {
                Type element = type.GetElementType();
                // Arrays named in counts get that many elements named field plus index, e.g.
                // txtDamages0 to txtDamages2. Any other array is made empty.
                int count = counts.ContainsKey(field.Name) ? counts[field.Name] : 0;
                Array array = Array.CreateInstance(element, count);
                for (int i = 0; i < count; i++)
                {
                    array.SetValue(Part(element, field.Name + i, parent), i);
                }
                field.SetValue(c, array);
            }
        }
    }

    /// <summary>
    /// A child holding a component of that type, its own fields filled in turn; the map item and
    /// the toast are prefabs, made as templates.
    /// </summary>
    static Component Part(Type type, string name, Transform parent)
    {
        // MapInfoItem and MessageAni objects get no parent and are registered as templates.
        bool prefab = type == typeof(MapInfoItem) || type == typeof(MessageAni);
        GameObject go = prefab ? Template(new GameObject(name, typeof(RectTransform))) : Child(name, parent);
        // A Transform or RectTransform field gets the new object's own RectTransform, not a new
        // component.
        Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.AddComponent(type);
        Image image = c as Image;
        if (image != null)
        {
            // The sprite is named after the field, so Show prints it.
            image.sprite = new Sprite { name = name };
        }
        // Both toast curves run over 0 to 1: position rises from 0 to 1 while alpha falls from 1
        // to 0.
        if (c is MessageAni)
        {
            ((MessageAni)c).positionAc = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
            ((MessageAni)c).alphaAc = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
        }
        // Types with a namespace, such as UnityEngine's Text, Button or Image, are not filled in
        // turn.
        if (type.Namespace == null)
        {
            Fill(c, go.transform);
        }
        return c;
    }

    /// <summary>
    /// A plain object on screen: an image whose sprite is named after it.
    /// </summary>
    static GameObject Marker(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        go.AddComponent<Image>().sprite = new Sprite { name = name };
        // The "load" marker is deactivated before Loading is added, so Loading's OnEnable, which
        // loads a level, waits until a panel turns it on.
        if (name == "load")
        {
            go.SetActive(false);
            go.AddComponent<Loading>();
        }
        return go;
    }

    static Transform Find(Component c, string field)
    {
        return ((Component)c.GetType().GetField(field).GetValue(c)).transform;
    }

    static GameObject Child(string name, Transform parent)
    {
        // Passing false keeps the child's local position, rotation and scale rather than its world
        // ones.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return go;
    }

    static GameObject Template(GameObject go)
    {
        Engine.MakeTemplate(go);
        return go;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject go in objects)
        {
            go.SetActive(false);
        }
    }
}
