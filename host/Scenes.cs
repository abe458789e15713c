// The host's part of the engine: builds each scene the way the Unity scene would (one GameObject per
// script, named after its class, every serialized reference filled with an object named after its
// field), since engine scenes and prefabs are not written as files.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelleNo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build is also installed as Engine.LevelBuilder by Runner, so level loads requested by the
/// scripts rebuild through the same scene methods.
/// </summary>
public static class Scenes
{
    /// <summary>The game server the scene's HttpManager talks to.</summary>
    public static string ServerUrl;

    /// <summary>
    /// Field names whose widgets Widget creates inactive; matched against the exact name passed to
    /// Widget.
    /// </summary>
    static readonly string[] HiddenAtStart = {
        "ExpCanvas", "BattleCanvas", "BattleCahngeCanvas", "MonsterDeadCanvas", "NewmonsterCanvas", "OpeningCanvas",
        "ShopPopUpWin", "ShopPopUp2", "ShopPopUp3", "ShopPopUp4", "ShopPopUp5", "ItemBuyResultPopUp", "ADMoviePopUp",
        "RewardWin", "DialogWin", "HelpCanvas", "SubtutoBase", "NewMonsterSubTuto", "ExpSubTuto", "LevelUpSubTuto",
        "RankUpSubTuto", "BattleSubTuto", "MonsterDeadSubTuto", "WipeAnimation", "BookCanvas", "ExpMenuObj",
        "VelnelinRubyGetObj", "ItemUseText", "Item2BuyCompIcon", "Item3BuyCompIcon", "ShopPickUpIcon", "BookBtnObj",
    };

    /// <summary>
    /// GameObject fields with these names are passed through Engine.MakeAsset instead of being kept
    /// as plain scene widgets.
    /// </summary>
    static readonly string[] Prefabs = { "Prefab", "targetObject", "TextObj", "button" };

    public static void Build(string level)
    {
        // Every object is built and filled before AwakeAll, so each script's Awake already sees
        // its references set.
        Engine.Loading = true;
        switch (level)
        {
            case "game": Game(); break;
            case "sample": Sample(); break;
            case "acountlist": AcountList(); break;
            case "addacount": AddAcount(); break;
            // An unknown level name throws instead of leaving an empty scene.
            default: throw new ArgumentException("no scene " + level);
        }
        Engine.AwakeAll();
    }

    static void Game()
    {
        // Every concrete, non-generic MonoBehaviour in the game assembly's global namespace,
        // except the three that are attached to particular objects below; ordinal name order makes
        // the creation order repeatable.
        Type[] scripts = typeof(StatusEngine).Assembly.GetTypes()
            .Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType && t.Namespace == null
                        && t != typeof(ButtonActionView) && t != typeof(RerickButtonActionView) && t != typeof(PlayButton))
            .OrderBy(t => t.Name, StringComparer.Ordinal).ToArray();
        // VelnelinPassHandler sits on an object named "Velnelin"; every other script's object is
        // named after its class.
        var made = scripts.Select(t => Script(t, t == typeof(VelnelinPassHandler) ? "Velnelin" : t.Name)).ToList();
        made.Add(Script(typeof(AdstirInterstitialPlugin), "AdstirInterstitialPlugin"));
        // The menu is one object: shown by MenuCall, hidden by help and by the close animation's event.
        SceneManager scene = UnityEngine.Object.FindObjectOfType<SceneManager>();
        // SceneManager is filled first so ExpMenuObj exists before it is handed to WipeEngine and
        // HeplEngine; Fill leaves set fields alone, so all three keep sharing that one object.
        Fill(scene);
        Set(UnityEngine.Object.FindObjectOfType<WipeEngine>(), "EXPMenu", scene.ExpMenuObj);
        Set(UnityEngine.Object.FindObjectOfType<HeplEngine>(), "MenuCanvas", scene.ExpMenuObj);
        // Fill skips references that are already set, so filling SceneManager a second time here
        // changes nothing.
        foreach (Component c in made) Fill(c);

        // The title script goes under TitleCanvas, so showing or hiding the canvas carries it
        // along.
        UnityEngine.Object.FindObjectOfType<TitleController>().transform.SetParent(scene.TitleCanvas.transform, false);
        string[] stats = { "Hp", "Atk", "Def", "Spd" };
        var buttons = new List<ButtonActionView>();
        // Four stats times three steps give twelve buttons, e.g. the "AtkTen" widget gets UpNum
        // 10; ButtonList keeps this Hp, Atk, Def, Spd order with One, Ten, Hun inside each.
        foreach (string stat in stats)
            foreach (var step in new[] { Tuple.Create("One", 1), Tuple.Create("Ten", 10), Tuple.Create("Hun", 100) })
            {
                var view = Get<GameObject>(scene, stat + step.Item1).AddComponent<ButtonActionView>();
                Set(view, "UpNum", step.Item2);
                buttons.Add(view);
            }
        // Rerick1Button through Rerick5Button get RerickNum 1 through 5, in that order.
        var rericks = Enumerable.Range(1, 5).Select(i =>
        {
            var view = Get<GameObject>(scene, "Rerick" + i + "Button").AddComponent<RerickButtonActionView>();
            Set(view, "RerickNum", i);
            return view;
        }).ToArray();
        ExpManager manager = UnityEngine.Object.FindObjectOfType<ExpManager>();
        Set(manager, "ExpList", new[] { UnityEngine.Object.FindObjectOfType<Exp>() });
        Set(manager, "ButtonList", buttons.ToArray());
        Set(manager, "RerickButtonList", rericks);
        // ExpKiller's ExpCase is the very object that carries ExpAnimation.
        UnityEngine.Object.FindObjectOfType<ExpKiller>().ExpCase = UnityEngine.Object.FindObjectOfType<ExpAnimation>().gameObject;
        UnityEngine.Object.FindObjectOfType<HttpManager>().HostUrl = ServerUrl;
        // The video button carries PlayButton and plays the video on a click; the countdown starts from the scene's 1800.
        ADEngine ads = UnityEngine.Object.FindObjectOfType<ADEngine>();
        ads.AdTimer = 1800;
        // PlayButton is added to the movie button itself and its Show becomes the click listener.
        ads.MovieButton.GetComponent<Button>().onClick.AddListener(ads.MovieButton.AddComponent<PlayButton>().Show);

        var expGet = new GameObject("ExpGet");
        // A template object with a "get_exp_num" Text child, registered under "Prefabs/ExpGet" for
        // resource loading.
        Child(expGet, "get_exp_num").AddComponent<Text>();
        UnityEngine.Resources.RegisterPrefab("Prefabs/ExpGet", expGet);
    }

    static void Sample()
    {
        // Positions matter below: made[3] is the HTTPS dialog and made[4] the WebView orientation
        // dialog.
        Component[] made = {
            Script(typeof(SampleVelnelinHandler), "Velnelin"), Script(typeof(SampleGUI)), Script(typeof(ButtonListManager)),
            Script(typeof(SelectHttpsDiaLogManager)), Script(typeof(SelectwebViewOfferDiaLogManager)),
            Script(typeof(PelleNo.RatateCube)), Script(typeof(ParticleMove)),
        };
        var scroll = new GameObject("LogScroll");
        scroll.AddComponent<ScrollRect>();
        Component log = Script(typeof(LogListManager));
        // The log list is placed under an object carrying a ScrollRect, as its parent.
        log.transform.SetParent(scroll.transform, false);
        foreach (Component c in made.Concat(new[] { log })) Fill(c);
        // After Fill, the orientation dialog's ButtonList is replaced by eight new widgets,
        // ButtonList0 through ButtonList7.
        Set(made[4], "ButtonList", Enumerable.Range(0, 8).Select(i => Widget(made[4].gameObject, "ButtonList" + i)).ToArray());
        // Both dialogs start hidden; SampleGUI shows them when their buttons are pressed.
        made[3].gameObject.SetActive(false);
        made[4].gameObject.SetActive(false);
    }

    static void AcountList()
    {
        Component list = Script(typeof(KeySetButtonListManager));
        Component dialog = Script(typeof(SelectAcountDialogManager));
        AppDataList data = (AppDataList)Script(typeof(AppDataList));
        var sampleApp = new AppDataList.AppData { AppName = "Sample", ConsumerKey = "YOUR_CONSUMER_KEY", SecretKey = "YOUR_SECRET_KEY", ActionId = "YOUR_ACTION_ID" };
        data.AddAppKeyList(sampleApp);
        // dialogBack is set before Fill, so Fill leaves it pointing at the dialog instead of
        // making a new widget.
        Set(list, "dialogBack", dialog.gameObject);
        Fill(list); Fill(dialog);
        dialog.gameObject.SetActive(false);
    }

    static void AddAcount()
    {
        Fill(Script(typeof(InputPanelManager)));
    }

    static Component Script(Type type, string name = null)
    {
        // Every script gets its own object with an Animator, and a script whose type name ends in
        // "Player" also gets an AudioSource.
        var go = new GameObject(name ?? type.Name);
        go.AddComponent<Animator>();
        if (type.Name.EndsWith("Player")) go.AddComponent<AudioSource>();
        return go.AddComponent(type);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>A plain UI object: image, animator and button with a "Text" child, as the scene's widgets have.</summary>
    static GameObject Widget(GameObject parent, string name)
    {
        // Text is added on the widget itself only when its name contains "Text" or "Txt", a Slider
        // only when it ends in "Bar"; the "Text" child is always added and is what click matches
        // on.
        GameObject go = Child(parent, name);
        go.AddComponent<Image>();
        go.AddComponent<Animator>();
        go.AddComponent<Button>();
        if (name.Contains("Text") || name.Contains("Txt")) go.AddComponent<Text>();
        if (name.EndsWith("Bar")) go.AddComponent<Slider>();
        Child(go, "Text").AddComponent<Text>();
        if (HiddenAtStart.Contains(name)) go.SetActive(false);
        return go;
    }

    static IEnumerable<FieldInfo> Serialized(Type type)
    {
        // Walks up the base types until the UnityEngine assembly is reached, taking public fields
        // and fields marked SerializeField; DeclaredOnly keeps each field from being returned once
        // per level.
        for (Type t = type; t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) yield return f;
    }

    /// <summary>Fills every empty serialized reference with an object named after its field.</summary>
    static void Fill(Component c)
    {
        GameObject owner = c.gameObject;
        foreach (FieldInfo f in Serialized(c.GetType()))
        {
            Type t = f.FieldType;
            object value = f.GetValue(c);
            // An empty GameObject reference becomes a widget named after the field, e.g. a field
            // "OkButton" gets a child "OkButton".
            if (t == typeof(GameObject) && value == null)
            {
                GameObject go = Prefabs.Contains(f.Name) ? Engine.MakeAsset(Widget(owner, f.Name)) : Widget(owner, f.Name);
                f.SetValue(c, go);
            }
            else if (t == typeof(AudioClip) && value == null) f.SetValue(c, new AudioClip { name = f.Name });
            else if (value != null && (t == typeof(GameObject[]) || t.IsArray && typeof(Component).IsAssignableFrom(t.GetElementType())))
            {
                // Arrays are never created here, only completed: null slots get parts named field
                // plus index, e.g. "ExpList0".
                Array array = (Array)value;
                for (int i = 0; i < array.Length; i++)
                    if (array.GetValue(i) == null) array.SetValue(Part(owner, f.Name + i, t.GetElementType()), i);
            }
            else if (typeof(Component).IsAssignableFrom(t) && value == null)
            {
                // Types from the game assembly are resolved to the script already in the scene, so
                // scripts share one instance; other components get a new child part.
                bool script = t.Assembly == typeof(StatusEngine).Assembly;
                f.SetValue(c, script ? UnityEngine.Object.FindObjectOfType(t) : Part(owner, f.Name, t));
            }
        }
    }

    static object Part(GameObject owner, string name, Type type)
    {
        // A GameObject element becomes a full widget; any other type gets a child with an Image
        // (unless the type is Image itself, which would otherwise be added twice), and an
        // InputField also gets a Text.
        if (type == typeof(GameObject)) return Widget(owner, name);
        GameObject go = Child(owner, name);
        if (type != typeof(Image)) go.AddComponent<Image>();
        if (type == typeof(InputField)) go.AddComponent<Text>();
        return go.AddComponent(type);
    }

    static T Get<T>(object target, string field) { return (T)Field(target, field).GetValue(target); }
    static void Set(object target, string field, object value) { Field(target, field).SetValue(target, value); }
    static FieldInfo Field(object target, string field)
    {
        // Looks up public and non-public instance fields by exact name; Get and Set use this for
        // the private script fields that Build wires.
        return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    }
}
