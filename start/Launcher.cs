// The start: does the engine's part for this game. It builds the scene's objects with the values the
// editor would hold, runs the player loop, and takes a player's taps and drags as typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class Launcher
{
    /// <summary>About two seconds after a tap or key, so that the camera's tweens finish.</summary>
    const float AfterTap = 2.2f;
    /// <summary>
    /// Root of every panel; Show prints only this subtree, so the camera, Data, lights and
    /// CameraTween objects, which have no parent, never appear in its output.
    /// </summary>
    readonly GameObject canvas;
    public readonly MainMannager menu;

    /// <summary>Builds a fresh scene and lets its first frames run.</summary>
    public Launcher()
    {
        // Clears the objects, components, coroutines and tweens left by an earlier Launcher, and
        // the quit flag, so a new instance starts from an empty scene.
        Engine.Reset();
        var camera = Obj("MainCamera", null);
        camera.AddComponent<Camera>().fieldOfView = 60;
        camera.transform.position = new Vector3(0, 1, -10);
        var data = Obj("Data", null);
        data.AddComponent<DataMannager>();
        data.AddComponent<ReadDataMannager>();
        canvas = Obj("Canvas", null);

        var main = Obj("Menu", canvas);
        // AddComponent on an active object runs Awake at once, before coinTxt and the other fields
        // below are assigned; Start waits for the first frame of Wait(1), by which time the
        // constructor has set them all.
        menu = main.AddComponent<MainMannager>();
        menu.coinTxt = Txt("coins", main);
        Btn("start", main, menu.ClickStartGame);
        Btn("levels", main, menu.ShowLevelPanel);
        Btn("settings", main, menu.ShowSetPanel);
        menu.iamges = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // A copy per pass: without it every lambda would read the loop's final i, 3, instead
            // of 0, 1 or 2.
            int colour = i;
            // Only the first swatch's selected marker starts active.
            menu.iamges[i] = Img("selected", Btn("swatch", main, () => menu.ChangeHandColor(colour)).gameObject, i == 0);
        }
        menu.Source = main.AddComponent<AudioSource>();
        menu.Source2 = Obj("Music", main).AddComponent<AudioSource>();

        // Built inactive, so its scripts get no Awake until SetActive(true) wakes the tree, and no
        // Start until a later frame finds them live.
        var view = Obj("Game", canvas, false);
        var game = menu.GameInstance = view.AddComponent<GameManger>();
        game.radiu = 3;
        game.toolstype = ToolsType.ZJQ;
        game.Tools = Obj("Tools", view).transform;
        game.PaoPao = Enumerable.Range(0, 4).Select(i => Img("ring" + i, game.Tools.gameObject).transform).ToArray();
        game.BackBtn = Btn("back", view, game.BackMainClick);
        // Hidden and without a listener, since Btn adds none for a null action; click cannot find
        // them until something activates them.
        game.ChangeToolBtn = Btn("ChangeToolBtn", view, null, false);
        game.NextFigerBtn = Btn("NextFigerBtn", view, null, false);
        game.PsBtn = Btn("PsBtn", view, game.PsBtnClick, false);
        Btn("skip", view, game.AdUnLock);
        game.LevelNumTxt = Txt("level", view);
        game.PaoPaoSprite = Img("sample", view);
        // Five top images, of which only the first starts active.
        game.Topimages = Enumerable.Range(0, 5).Select(i => Img("top" + i, view, i == 0)).ToArray();
        game.light1 = Obj("light1", null).transform;
        // light2 and light3 start inactive.
        game.light2 = Obj("light2", null, false).transform;
        game.light3 = Obj("light3", null, false).transform;

        var cameraTween = menu.MainCameraTweenInstance = Obj("CameraTween", null).AddComponent<MainCameraTween>();
        cameraTween.MaskPanel = Obj("Mask", canvas, false).transform;

        var levels = Obj("LevelPanel", canvas, false);
        var shop = menu.shopViewInstance = levels.AddComponent<ShopView>();
        shop.CasualBtnImage = Img("selected", Btn("casual", levels, () => shop.BtnClick(1)).gameObject);
        shop.SpeciaBtnIamge = Img("selected", Btn("special", levels, () => shop.BtnClick(2)).gameObject);
        (shop.text1 = Txt("title", levels)).text = "Special levels";
        (shop.text2 = Txt("title", levels)).text = "Casual levels";
        shop.CoinText = Txt("coins", levels);
        shop.Special = Obj("Special", levels).transform;
        Btn("category1", shop.Special.gameObject, () => shop.SpecialClick(1));
        Btn("category2", shop.Special.gameObject, () => shop.SpecialClick(2));
        shop.Grid = Obj("Grid", levels).transform;
        shop.AdBtns = Obj("AdBtns", levels, false).transform;
        Btn("coins", shop.AdBtns.gameObject, shop.AdClickGetCoin);
        Btn("unlock", shop.AdBtns.gameObject, shop.AdClickUnLock);
        Btn("close", levels, shop.ShutPanel);

        var win = Obj("WinPanel", canvas, false);
        var ps = menu.psInstance = win.AddComponent<PsView>();
        ps.image = Img("icon", win);
        ps.images = Img("flash", win);
        ps.images.transform.localScale = Vector3.zero;
        ps.cointext = Txt("coins", win);
        ps.backBtn = Btn("collect", win, ps.AdCoin);
        Btn("triple", win, ps.AdCoinClick);

        var fail = Obj("FailPanel", canvas, false);
        var die = menu.dieviewInstance = fail.AddComponent<DieView>();
        Btn("revive", fail, die.ReverClick);
        Btn("video", fail, die.ShutPanel);

        var exit = Obj("ExitPanel", canvas, false);
        var exitView = menu.exiteInstance = exit.AddComponent<ExitView>();
        Btn("exit", exit, exitView.ExitClick);
        Btn("cancel", exit, exitView.ShutPanelClick);

        var settings = Obj("SetPanel", canvas, false);
        var set = menu.setviewInstance = settings.AddComponent<SetView>();
        set.image1 = Img("soundOn", settings);
        Btn("sound", settings, set.ShutOrOpen);
        Btn("close", settings, set.ShutPanelClick);

        // Drags start here and move the pointer cumulatively; nothing resets it, so each drag
        // begins where the last one ended.
        Input.mousePosition = new Vector3(540, 960, 0);
        // With the fixed 0.02 s frame this runs about 50 frames; the first one calls Start on
        // every live script.
        Wait(1);
    }

    /// <summary>
    /// A new object is already active, so SetActive(true) does nothing; false takes effect before
    /// any component is added, so those components are not woken.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        var g = new GameObject(name);
        g.SetActive(active);
        g.transform.SetParent(parent?.transform);
        return g;
    }

    static Image Img(string name, GameObject parent, bool active = true) => Obj(name, parent, active).AddComponent<Image>();

    static Text Txt(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// The Image is the button's graphic; having no sprite, it adds nothing to Show's line, which
    /// marks the object [button].
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction tap, bool active = true)
    {
        var g = Obj(name, parent, active);
        g.AddComponent<Image>();
        var button = g.AddComponent<Button>();
        if (tap != null) button.onClick.AddListener(tap);
        return button;
    }

    public static void Wait(float seconds)
    {
        // Runs about seconds / 0.02 frames: AfterTap's 2.2 s is about 110 frames, and 0 runs none;
        // a quit set during a frame ends the wait early.
        for (float t = 0; t < seconds && !Engine.quit; t += Time.deltaTime) Engine.Frame();
    }

    /// <summary>Runs one command: click NAME [N], drag DX DY [STEPS], key KEY, wait SECONDS, show.</summary>
    public void Run(string line)
    {
        // Extra spaces are dropped, so a blank line gives an empty array and reaches case null.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Reads argument i as an invariant-culture number, so 0.5 parses whatever the machine's
        // locale; a missing argument gives the default.
        float Num(int i, float otherwise) => a.Length > i ? float.Parse(a[i], CultureInfo.InvariantCulture) : otherwise;
        switch (a.FirstOrDefault())
        {
            case null:
                return;
            case "click":
                // Counts only active objects of that name that carry a Button, in creation order:
                // click coins passes over the menu's coins text and, once LevelPanel's AdBtns are
                // shown, reaches their coins button; N below 1 acts as 1, since Skip ignores
                // negative counts.
                var button = Engine.objects.Where(g => g.name == a[1] && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Button>()).Where(b => b != null).Skip((int)Num(2, 1) - 1).FirstOrDefault();
                if (button == null) { Console.WriteLine("no button " + a[1]); return; }
                // A listener that throws is logged and the wait still runs, so one bad tap does
                // not end the command loop.
                Safely(button.onClick.Invoke);
                Wait(AfterTap);
                return;
            case "drag":
                Drag(Num(1, 0), Num(2, 0), (int)Num(3, 1));
                return;
            case "key":
                // The name must be a KeyCode member; the key counts as down only in the first
                // frame of the wait that follows.
                Input.Press(Enum.Parse<KeyCode>(a[1]));
                Wait(AfterTap);
                return;
            case "wait":
                Wait(Num(1, 1));
                return;
            case "show":
                Console.Write(Show());
                return;
            default:
                Console.WriteLine("commands: click NAME [N], drag DX DY [STEPS], key Escape, wait SECONDS, show");
                return;
        }
    }

    static void Safely(Action action)
    {
        try { action(); }
        catch (Exception e) { Debug.Log("Exception: " + e); }
    }

    /// <summary>A drag on the game view: each step moves the pointer and lets a frame pass; then the finger lifts.</summary>
    void Drag(float dx, float dy, int steps)
    {
        var game = menu.GameInstance;
        // Dragging needs the game view shown; otherwise nothing is sent and the pointer stays put.
        if (!game.gameObject.activeInHierarchy) { Console.WriteLine("no game view"); return; }
        // One event object serves the whole drag; its position is updated before each OnDrag.
        var e = new PointerEventData { position = new Vector2(Input.mousePosition.x, Input.mousePosition.y) };
        Safely(() => game.OnBeginDrag(e));
        // Each step adds dx, dy to the pointer and runs a frame: drag 10 0 5 moves it 50 right
        // over 5 frames; with 0 steps only the begin and the lift are sent.
        for (int i = 0; i < steps; i++)
        {
            Input.mousePosition += new Vector3(dx, dy, 0);
            e.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            Safely(() => game.OnDrag(e));
            Engine.Frame();
        }
        // The lift is reported through PointerExit; no end-drag call is made.
        Safely(game.PointerExit);
    }

    /// <summary>The screen as text: visible buttons, texts and images under their parents, and the tool in hand.</summary>
    public string Show()
    {
        var s = new StringBuilder();
        // Depth-first: an inactive object hides its whole subtree, and each level indents two
        // spaces more.
        void Print(Transform t, int depth)
        {
            if (!t.gameObject.activeSelf) return;
            s.Append(new string(' ', depth * 2)).Append(t.name);
            if (t.GetComponent<Button>() != null) s.Append(" [button]");
            if (t.GetComponent<Text>() is Text text) s.Append(" \"").Append(text.text).Append('"');
            // An Image without a sprite prints nothing.
            if (t.GetComponent<Image>()?.sprite is Sprite sprite) s.Append(" <").Append(sprite.name).Append('>');
            s.AppendLine();
            for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1);
        }
        Print(canvas.transform, 0);
        var tool = menu.GameInstance.buesh;
        // The game may still hold a destroyed tool, so a destroyed tool prints as none, just like
        // null.
        s.AppendLine("tool: " + (tool == null || tool.destroyed ? "none" : tool.name));
        return s.ToString();
    }

    /// <summary>
    /// Reads commands until input ends or something calls Application.Quit.
    /// </summary>
    static void Main()
    {
        var launcher = new Launcher();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) launcher.Run(line);
    }
}
