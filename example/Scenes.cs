// The splash, menu, web view and fire scenes, built from the project's classes with blank
// placeholders and only what the scripts look up.
using System.Linq;
using DigitalRuby.PyroParticles;
using UnityEngine;
using UnityEngine.UI;
using static Kit;

static class Scenes
{
    public static void Splash()
    {
        Make("DontDestroy").With<DontDestroy>();
        Make("vGPGS_LoginScript").With<vGPGS_LoginScript>().DebugPlayServices = true;
        Make("GoogleService").With<GoogleService>();
        SlpashScript splash = Make("SlpashScript").With<SlpashScript>();
        // Two splash textures with a fader speed of 1.
        splash.tex = new[] { Named<Texture2D>("splash1"), Named<Texture2D>("splash2") };
        splash.faderSpeed = 1f;
        GameObject load = Make("LevelLoad");
        LevelLoad levelLoad = load.With<LevelLoad>();
        // "menu" matches the name under which scene 1 is registered.
        levelLoad.LevelName = "menu";
        levelLoad.star = Make("star", load);
        levelLoad.text = Make("text", load);
        levelLoad.myFont = Named<Font>("font");
    }

    /// <summary>A scroll bar and a scroll view with a child per item, under parent.</summary>
    static (UIScrollBar bar, GameObject view) Chooser(GameObject parent, params string[] items)
    {
        GameObject bar = Make("Control - Simple Horizontal Scroll Bar", parent);
        GameObject view = Make("Scroll View", parent);
        view.With<UIScrollView>();
        // One child per item, named after it, in the order given.
        foreach (string item in items) Make(item, view);
        return (bar.With<UIScrollBar>(), view);
    }

    /// <summary>A settings switch: child 0 holds the on and off marks, child 1 the knob.</summary>
    static GameObject Switch(GameObject parent, string name)
    {
        GameObject s = Make(name, parent);
        GameObject bg = Make("Bg", s);
        Make("On", bg);
        Make("Off", bg);
        Make("Knob", s);
        return s;
    }

    public static void Menu()
    {
        Make("DontDestroy").With<DontDestroy>();
        Make("Main Camera", null, "MainCamera").With<Camera>();
        Camera nguiCam = Make("NGUI Camera").At(0, 500, 0).With<Camera>();

        GameObject ui_1 = Make("ui_1");
        GameObject ui_2 = Make("ui_2");
        var cars = Chooser(Make("Container", ui_2), "Car0", "Car1", "Car2");
        // Every car item gets a lock child. The first car's lock is hidden, matching that car's
        // cost of 0 in vehicle_costs.
        foreach (Transform car in cars.view.transform) Make("lock", car.gameObject);
        cars.view.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        // The car scroll bar gets a 10 by 1 by 1 collider.
        cars.bar.gameObject.Box(10, 1, 1);
        ui_2.With<UIBG>();
        GameObject ui_3 = Make("ui_3");
        Chooser(Make("Container", ui_3), "OneWay", "TwoWay");
        ui_3.With<UIBG>();

        GameObject endlessOrTime = Make("endlessOrTime");
        GameObject endlessOrTimeContainer = Make("endlessOrTimeContainer", endlessOrTime);
        GameObject endless = Make("endless", endlessOrTime);
        // Both mode badges tween to 1.2 scale, but only endless starts with its tween enabled.
        endless.With<TweenScale>().to = new Vector3(1.2f, 1.2f, 1.2f);
        GameObject timeTravel = Make("timeTravel", endlessOrTime);
        TweenScale timeTween = timeTravel.With<TweenScale>();
        timeTween.to = new Vector3(1.2f, 1.2f, 1.2f);
        timeTween.enabled = false;
        GameObject endLessTimeNew = Make("endLessTimeNew", endlessOrTime);
        var modes = Chooser(endLessTimeNew, "Endless", "TimeTrial");
        endLessTimeNew.With<TweenScale>().to = new Vector3(1.1f, 1.1f, 1.1f);
        // The scroll view component that Chooser added is looked up here and handed to
        // EndLessTimeController.
        endLessTimeNew.With<EndLessTimeController>().sView = modes.view.GetComponent<UIScrollView>();

        GameObject buttomButtons = Make("buttomButtons");
        foreach (string b in new[] { "Exit", "Start", "Back1", "Select", "Back2", "Next", "Back3", "Play" }) Make(b, buttomButtons);

        GameObject settingsContainer = Make("settingsContainer");
        foreach (string s in new[] { "Music", "Sound", "Tilt", "Driving" }) Switch(settingsContainer, s);
        // Child 2 is the Tilt switch here (order Music, Sound, Tilt, Driving), and its child 0 is
        // the Bg that gets the collider.
        settingsContainer.transform.GetChild(2).GetChild(0).gameObject.Box(2, 1, 1);
        settingsContainer.With<SettingsUI>();
        GameObject aboutContainer = Make("aboutContainer");
        GameObject helpContainer = Make("helpContainer");
        verticalScroll scroll = Make("verticalScroll", helpContainer).With<verticalScroll>();
        scroll.objectToBeDragged = Make("helpText", helpContainer);
        // Help text scrolls between 0 and 300, and the help container starts hidden.
        scroll.TopPoint = 0f;
        scroll.DownPoint = 300f;
        scroll.nguicam = nguiCam;
        helpContainer.SetActive(false);

        UIManager ui = Make("UIManager").With<UIManager>();
        ui.carNStand = Make("carNStand").transform;
        ui.ui_1 = ui_1;
        ui.ui_2 = ui_2;
        ui.ui_3 = ui_3;
        ui.buttomButtons = buttomButtons;
        ui.settingsContainer = settingsContainer;
        ui.aboutContainer = aboutContainer;
        ui.helpContainer = helpContainer;
        ui.carBg = Make("carBg");
        ui.carSelectionScrollBar = cars.bar.gameObject;
        ui.uibg1_container = Make("uibg1_container");
        ui.uibg2_container = Make("uibg2_container");
        ui.uibg3_container = Make("uibg3_container");
        ui.endlessOrTime = endlessOrTime;
        ui.endlessOrTimeContainer = endlessOrTimeContainer;
        ui.endless = endless;
        ui.timeTravel = timeTravel;
        ui.endLessTimeNew = endLessTimeNew;
        ui.myFont = Named<Font>("font");

        UnlockVehicles shop = Make("UnlockVehicles").With<UnlockVehicles>();
        // One cost per car, 0, 5000 and 10000, in line with totalCars of 3.
        shop.vehicle_costs = new[] { 0f, 5000f, 10000f };
        shop.totalCars = 3;
        shop.carSelectionScrollBar = cars.bar.gameObject;
        shop.scrollView = cars.view;
        shop.availableCash = Make("availableCash").Label();
        shop.buyNavigation = Make("buyNavigation");
        shop.inSufficientCashNavigation = Make("inSufficientCashNavigation");
        shop.next = Make("next");
        shop.next.With<UISprite>();
        shop.back = Make("back");
        shop.back.With<UISprite>();

        GameObject shutter = Make("RightShuter");
        HomePageAnimController home = shutter.With<HomePageAnimController>();
        home.header = Make("header");
        home.exit = Make("exit");
        home.play = Make("play");
        home.container = Make("container");
        // Header, exit and play get bare animators. The shutter plays open and wires
        // StartHeaderAnim and EnableTouch on that clip at 1 s.
        foreach (GameObject g in new[] { home.header, home.exit, home.play }) g.Anim(null);
        Animator opening = shutter.Anim("open", ("open", 1f, "StartHeaderAnim"), ("open", 1f, "EnableTouch"));

        RateAndMoreGamesScript store = Make("RateAndMoreGamesScript").With<RateAndMoreGamesScript>();
        store.isGoogle = true;
        store.PID = 2001;
        store.androidMoreGamesUrl = "https://play.google.com/store/apps/developer?id=Example";
        store.iosMoreGamesUrl = "https://apps.apple.com/developer/example";
        store.windowsMoreGAmesUrl = "https://www.microsoft.com/store/search?q=example";
        Make("FaceBook").With<FaceBook>();
        Make("FaceBook2").With<FaceBook2>();
        Make("FbScript").With<FbScript>();
        Make("gotolb").With<gotolb>();
        Make("gotoab").With<gotoab>();

        // Every screen change replays the shutter's opening clip, which gives touch back.
        GameObject[] screens = { ui_1, ui_2, ui_3, endlessOrTime };
        GameObject shown = null;
        // The first call only records the shown screen. Later calls replay open when the first
        // active screen differs from the recorded one and the shutter's animator still exists.
        Host.AfterStep = () =>
        {
            GameObject now = screens.FirstOrDefault(s => s.activeInHierarchy);
            if (shown != null && now != shown && opening) EngineHost.Play(opening, "open");
            shown = now;
        };
    }

    public static void WebView()
    {
        TopSceneManager top = Make("TopSceneManager").With<TopSceneManager>();
        top.countDownText = Make("countDownText").With<Text>();
        top.webview = Make("webview");
        // The web view object starts hidden.
        top.webview.SetActive(false);
        LocalHTMLSceneManager local = Make("LocalHTMLSceneManager").With<LocalHTMLSceneManager>();
        // The local page is given both a file name and inline HTML text.
        local.fileName = "index.html";
        local.htmlText = "<html><head><title>Page from text</title></head><body>Hello</body></html>";
    }

    /// <summary>What the fire's particles hit is reported in the log.</summary>
    class FireHitReporter : ICollisionHandler
    {
        public void HandleCollision(GameObject obj, Collision col) => Debug.Log($"fire {obj.name} hit by {col.gameObject.name}");
    }

    public static void Fire()
    {
        GameObject fire = Make("Fire");
        fire.Sound("sounds/fire");
        fire.With<ParticleSystem>();
        FireConstantBaseScript script = fire.With<FireConstantBaseScript>();
        // The fire starts at 1 s and stops at 2 s.
        script.StartTime = 1f;
        script.StopTime = 2f;
        GameObject flames = Make("Flames", fire).At(0, 1, 0);
        flames.With<ParticleSystem>();
        flames.Box(2, 2, 2);
        // Flames get a solid 2 by 2 by 2 box one unit up, and their collisions go to the reporter
        // above.
        flames.With<FireCollisionForwardScript>().CollisionHandler = new FireHitReporter();
        GameObject ball = Make("Ball").At(0, 1, 5);
        ball.Box(1, 1, 1);
        // The ball starts 5 units along z at the flames' height and moves toward them at 5 per
        // second.
        ball.With<Rigidbody>().velocity = new Vector3(0, 0, -5);
    }
}
