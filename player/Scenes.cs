// The Unity player's part, scenes: builds Loading, mainMenu, Demo and ResultUI, and the prefabs the
// game loads, in code, as the editor's scene files would hold them. Wiring is the inspector's: every
// null public field of a placed script points at the object named after the field under the
// scene's UI root (made if missing), so scripts naming the same field share one object; a few
// fields point where the code also reaches the object by a path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Build and Prefab are the entry points Player.Start installs as the engine's builders.
/// Player.Bound reads bindings.
/// </summary>
internal static class Scenes
{
    /// <summary>Fields that point where the code also reaches the object by a path.</summary>
    private static readonly Dictionary<string, string> fieldPaths = new Dictionary<string, string>
    {
        { "roleIconScrollableArea", "roleMainUI/ScrollableArea_Horizontal" },
        { "moneyIcon", "roleMainUI/shengjiBtn/moneyIcon" },
        { "moneyAnimoneyIcon", "roleMainUI/shengjiBtn/moneyIcon/moneyAnim" },
        { "rolpUpCoin", "tools_up_money" },
    };

    /// <summary>The scene size of arrays the scripts leave unset.</summary>
    private static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int>
    {
        { "roleAnimArr", 8 },
        { "leadingImg", 3 },
    };

    /// <summary>Checkboxes and sliders of the scene: the handler their change sends, as (target object, method).</summary>
    internal static readonly Dictionary<string, (string target, string method)> bindings = new Dictionary<string, (string, string)>();

    internal static void Build(string scene)
    {
        // Clearing the bindings first means a scene's handlers never carry over into the next
        // scene. An unknown name logs a message and builds nothing.
        bindings.Clear();
        switch (scene)
        {
            case "Loading":
                Loading();
                break;
            case "mainMenu":
                MainMenuScene();
                break;
            case "Demo":
                Demo();
                break;
            case "ResultUI":
                ResultUI();
                break;
            default:
                Debug.Log("player: no scene " + scene);
                break;
        }
    }

    private static void Loading()
    {
        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        // GameController's Awake keeps this Music object alive across scene loads.
        music.AddComponent<GameController>();
        GameObject loading = new GameObject("Loading");
        // Place creates roleAnimArr with 8 entries and leadingImg with 3, taken from the children
        // roleAnimArr0 to roleAnimArr7 and leadingImg0 to leadingImg2 of Loading.
        Loading script = Place<Loading>(loading, loading.transform);
        for (int i = 0; i < script.roleAnimArr.Length; i++)
        {
            // Role animations sit 7 apart: index 0 at x = -27, index 7 at x = 22.
            script.roleAnimArr[i].transform.localPosition = new Vector3(-27 + 7 * i, -5, 0);
        }
        // The loop starts at 1, so leadingImg0 keeps its place and the others move to x = 30.
        for (int i = 1; i < script.leadingImg.Length; i++)
        {
            script.leadingImg[i].transform.localPosition = new Vector3(30, 0, 0);
        }
    }

    private static void MainMenuScene()
    {
        GameObject control = new GameObject("control");
        // Every script in this scene is wired under the tk2dUIManager child of a new tk2dCamera0
        // object.
        Transform ui = UiRoot();
        Transform item = ui.Find("prefabItem");
        foreach (string image in new[] { "roleImg", "toolsImg" })
        {
            item.Find(image).gameObject.AddComponent<tk2dSprite>();
            Place<ToolsOnclickEvent>(item.Find(image).gameObject, ui);
        }
        Place<shopBuyOnclick>(ui.Find("shopListItem/Btn_buy").gameObject, ui);
        GameObject claim = ui.Find("chengjiuListItem/Btn_lingqu").gameObject;
        claim.AddComponent<tk2dButton>();
        claim.AddComponent<tk2dSprite>();
        Place<chengjiuOnclickEvent>(claim, ui);
        Place<MainMenu>(ui.gameObject, ui);
        Place<ControllOnclickEvent>(control, ui);
        for (int i = 1; i <= 3; i++)
        {
            // The three tasks sit at x = 40 and y = 5, 0 and -5.
            ui.Find("taskLoadingWindow/task" + i).localPosition = new Vector3(40, 10 - 5 * i, 0);
        }
        foreach (string part in new[] { "anim", "title", "lvimg", "loadingInfo" })
        {
            ui.Find("taskLoadingWindow/" + part).gameObject.SetActive(false);
        }
        // Windows are closed only after every script is wired, so fields pointing inside a window
        // still hold its objects.
        CloseWindows(ui);
        // Binding keys are full paths from tk2dCamera0. Drag and toggle commands must name exactly
        // these paths to reach the handlers.
        string set = "tk2dCamera0/tk2dUIManager/setWindow/";
        bindings[set + "yinyueCheckbox"] = ("control", "MusicCheckBoxOnclick");
        bindings[set + "YinxiaoCheckbox"] = ("control", "effectCheckBoxOnclick");
        bindings[set + "xinshouCheckbox"] = ("control", "keyButtonCheckBoxOnclick");
        bindings[set + "yinyueSlider"] = ("control", "musicSliderOnDrag");
        bindings[set + "yinxiaoSlider"] = ("control", "effectSliderOnDrag");
        bindings["tk2dCamera0/tk2dUIManager/CheckboxRole"] = ("control", "checkboxRoleOnclick");
    }

    private static void Demo()
    {
        GameObject cam = new GameObject("Main Camera");
        // The camera sits at z = -10 and the hero at z = -1.
        cam.transform.localPosition = new Vector3(0, 0, -10);
        // Every script in Demo, including the one on Hero, which is not under the camera, is wired
        // from paths under Main Camera.
        Place<SenceController>(cam, cam.transform);
        cam.transform.Find("Anchor (MiddleCenter)");
        GameObject tip = cam.transform.Find("Anchor (UpperRight)/Xcq").gameObject;
        tip.AddComponent<tk2dSprite>();
        Place<ToolTipController>(tip, cam.transform);
        GameObject hero = new GameObject("Hero");
        hero.transform.localPosition = new Vector3(0, 0, -1);
        Place<HeroController>(hero, cam.transform);
        FightingUIControll fighting = Place<FightingUIControll>(new GameObject("control"), cam.transform);
        // The start button is hidden when the scene begins.
        fighting.gameStartBtn.gameObject.SetActive(false);
        GameObject door = new GameObject("Door");
        door.AddComponent<tk2dSprite>();
        Place<DoorController>(door, cam.transform);
    }

    private static void ResultUI()
    {
        GameObject control = new GameObject("control");
        Transform ui = UiRoot();
        // Result wires its scripts under a fresh tk2dCamera0 UI root, as the main menu does.
        Place<shopBuyOnclick>(ui.Find("shopListItem/Btn_buy").gameObject, ui);
        Place<FightingResultControll>(control, ui);
        CloseWindows(ui);
    }

    /// <summary>The prefabs the game loads from Resources/Prefab.</summary>
    internal static GameObject Prefab(string name)
    {
        // The prefab's root object takes the requested name, and its scripts are wired under that
        // root.
        GameObject root = new GameObject(name);
        Transform t = root.transform;
        switch (name)
        {
            case "loading":
                Place<LoadingOnclickEvent>(root, t);
                // Nine pages are built, and only loading1 starts active. Pages 1 to 8 send their
                // own next method to the root, for example loading3NextBtnOnclick. Page 9's button
                // gets an item but no target or method.
                for (int page = 1; page <= 9; page++)
                {
                    t.Find("loading" + page).gameObject.AddComponent<tk2dSprite>();
                    t.Find("loading" + page).gameObject.SetActive(page == 1);
                    tk2dUIItem next = t.Find("loading" + page + "/nextBtn").gameObject.AddComponent<tk2dUIItem>();
                    if (page < 9)
                    {
                        Button(next, root, "loading" + page + "NextBtnOnclick");
                    }
                }
                Button(t.Find("eixtBtn").gameObject.AddComponent<tk2dUIItem>(), root, "eixtBtn");
                return root;
            case "pauseWindow":
                // The continue button gets an item here, with no target or method set.
                t.Find("continueBtn").gameObject.AddComponent<tk2dUIItem>();
                return root;
            case "shopWindow":
                Place<FightingShopControl>(root, t);
                Place<fightingShopBuy>(t.Find("shopWindow/ShopListItem/Btn_buy").gameObject, t);
                foreach (string window in new[] { "shopWindow", "toastWindow", "secondWindow" })
                {
                    t.Find(window).gameObject.SetActive(false);
                }
                t.Find("secondBuyWindow").gameObject.AddComponent<tk2dSprite>();
                return root;
            case "ResurgenceWindow":
                t.Find("ResurgenceBtn").gameObject.AddComponent<tk2dSprite>();
                // This button's method is set with no target object.
                Button(t.Find("ResurgenceBtn").gameObject.AddComponent<tk2dUIItem>(), null, "resurgenceBtnOnclick");
                return root;
        }
        // An unknown name hands the root made above to Engine.Remove and returns null.
        Engine.Remove(root);
        return null;
    }

    private static void Button(tk2dUIItem item, GameObject target, string method)
    {
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = method;
    }

    private static Transform UiRoot()
    {
        // Each call makes a new tk2dCamera0 object and returns the tk2dUIManager found under it.
        return new GameObject("tk2dCamera0").transform.Find("tk2dUIManager");
    }

    /// <summary>Windows and the shelter behind them start closed.</summary>
    private static void CloseWindows(Transform ui)
    {
        // Only direct children of the UI root are closed. A name closes when it ends in "Window",
        // such as setWindow, or is exactly shelterSprite.
        foreach (Transform child in ui.children.Where(c => c.name.EndsWith("Window") || c.name == "shelterSprite"))
        {
            child.gameObject.SetActive(false);
        }
    }

    /// <summary>Adds the script and wires its unset public fields, as the inspector would.</summary>
    private static T Place<T>(GameObject on, Transform root) where T : MonoBehaviour
    {
        T script = on.AddComponent<T>();
        // The loop covers every public instance field of T, including inherited ones. Fields that
        // already hold a value are kept.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type element = field.FieldType.GetElementType();
            if (typeof(Component).IsAssignableFrom(field.FieldType) && field.GetValue(script) == null)
            {
                // A fieldPaths entry overrides the field's own name. For example, moneyIcon is
                // wired from roleMainUI/shengjiBtn/moneyIcon, while other fields are wired from a
                // child with their own name.
                field.SetValue(script, Part(root, fieldPaths.TryGetValue(field.Name, out string path) ? path : field.Name, field.FieldType));
            }
            else if (field.FieldType.IsArray && typeof(Component).IsAssignableFrom(element))
            {
                Array array = (Array)field.GetValue(script);
                // A null array is created only when it is listed in arraySizes; other null arrays
                // stay null. Existing arrays keep their set elements.
                if (array == null && arraySizes.TryGetValue(field.Name, out int size))
                {
                    array = Array.CreateInstance(element, size);
                    field.SetValue(script, array);
                }
                for (int i = 0; array != null && i < array.Length; i++)
                {
                    if (array.GetValue(i) == null)
                    {
                        // Element i comes from the child named after the field plus i, for example
                        // roleAnimArr3.
                        array.SetValue(Part(root, field.Name + i, element), i);
                    }
                }
            }
        }
        return script;
    }

    private static Component Part(Transform root, string path, Type type)
    {
        GameObject part = root.Find(path).gameObject;
        // An existing component of the type on that object is reused, so every script with the
        // same field name gets the same component.
        return part.components.FirstOrDefault(type.IsInstanceOfType) ?? part.AddComponent(type);
    }
}
