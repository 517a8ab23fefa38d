// The driving scene (build index 2), built from the project's classes with blank placeholders. The
// road runs along z: lanes 1 and 2 on the left half (x -37 to -32.5 and -16.5 to -11), lanes 3 and 4
// on the right (11 to 16.4 and 32.8 to 37). The player's car stays near z 0 while the road and the
// traffic move back past it.
using UnityEngine;
using static Kit;

/// <summary>
/// Assembles the driving scene in one Build call. Later pieces are handed references to earlier
/// ones, so the order of calls in Build matters: the camera, RoadsBoundary and the generation point
/// must exist before the lane controllers and boundaries that take them. Hud and Pause must run
/// before LevelFailedPanel, which receives what they return.
/// </summary>
static class GameScene
{
    /// <summary>
    /// ButtonLayer 5 is set on the touch buttons, and its bit, 1 &lt;&lt; 5 = 32, becomes each
    /// player car's touchInputMask, so the two must change together. VehicleLayer 12 goes on every
    /// traffic prefab.
    /// </summary>
    const int ButtonLayer = 5, VehicleLayer = 12;

    public static void Build()
    {
        Make("GameController").With<GameController>();
        Make("SelectGameMode").With<SelectGameMode>();

        GameObject buttons = Make("Buttons");
        TouchButton("Left", buttons).With<AdjustSpriteLeft>();
        TouchButton("Right", buttons).With<AdjustSpriteRight>();
        // The two brake buttons get the same script and the same brake clip and differ only by
        // name.
        GameObject brake = TouchButton("Brake", buttons);
        brake.With<AdjustBrakePostion>();
        brake.Sound("sounds/brake");
        GameObject brake2 = TouchButton("Brake2", buttons);
        brake2.With<AdjustBrakePostion>();
        brake2.Sound("sounds/brake");
        Make("NavigationTouch");
        Make("NavigationTilt");
        // An object named "GameObject" carries nothing but an AudioSource loaded with the side hit
        // clip.
        Make("GameObject").Sound("sounds/sidehit");

        // The camera sits 10 above and 15 behind the origin, where each player car prefab is
        // placed at z 0.
        GameObject cam = Make("Main Camera", null, "MainCamera").At(0, 10, -15);
        Camera camera = cam.With<Camera>();
        cam.Sound();
        CameraController follow = cam.With<CameraController>();
        // The transparent plane is made a child of the camera, so it moves with it. The same
        // object is later passed to LevelFailedPanel as the alert plane.
        follow.transparentPlane = Make("transparentPlane", cam);
        follow.transparentPlane.With<AdjustTranparentPlane>();
        cam.With<ShakeCamera>().cam = camera;
        // The second camera stands apart at y 500, away from the road. Hud hands it to
        // AdjustYourObject.
        Camera nguiCam = Make("NGUI Camera").At(0, 500, 0).With<Camera>();

        InstantiatePlayerCar cars = Make("InstantiatePlayerCar").With<InstantiatePlayerCar>();
        // Three player car prefabs whose four gear limits all rise from car to car; first gear,
        // for example, goes 2, 2.2, 2.4.
        cars.playerCars = new[] { PlayerCar("PlayerCar0", 2f, 3.5f, 5f, 7f), PlayerCar("PlayerCar1", 2.2f, 3.8f, 5.4f, 7.6f), PlayerCar("PlayerCar2", 2.4f, 4f, 5.8f, 8.2f) };

        // A 200 by 50 by 10 trigger centred 30 behind the car. It gets its own Rigidbody because
        // Unity raises trigger events only when one of the two colliders has one.
        GameObject roadsBoundary = Make("RoadsBoundary").At(0, 0, -30);
        roadsBoundary.Box(200, 50, 10, true);
        roadsBoundary.With<Rigidbody>();
        roadsBoundary.With<RoadsBoundaryContoller>().cam = cam;
        Roads();

        GameObject lanes = Make("Lanes");
        // One generation point is shared by all four lanes. Its 90-wide box covers x -45 to 45,
        // which spans every lane from -37 to 37.
        GameObject point = Make("VehiclesGenerationPoint", lanes, "VehiclesGenerationPoint");
        point.Box(90, 10, 20, true);
        point.With<Rigidbody>();
        // The same three traffic prefabs, at speeds 2, 2.4 and 2.8, are shared by the four lane
        // controllers.
        GameObject[] traffic = { Vehicle("Car", 2f), Vehicle("Van", 2.4f), Vehicle("Truck", 2.8f) };
        GameObject lane1 = Make("Lane1", lanes, "Lane1");
        Lane1VehiclesController c1 = lane1.With<Lane1VehiclesController>();
        // Lane 1's controller is the only one given the camera as gameObj.
        c1.gameObj = cam;
        (c1.vehicleCount, c1.vehicleGenerationDistanceFromMyCar, c1.roadsBoundary, c1.vehicleGenerationPoint, c1.vehicles) = (5, 250f, roadsBoundary, point, traffic);
        Lane2VehiclesController c2 = Make("Lane2", lanes, "Lane2").With<Lane2VehiclesController>();
        (c2.vehicleCount, c2.vehicleGenerationDistanceFromMyCar, c2.roadsBoundary, c2.vehicleGenerationPoint, c2.vehicles) = (5, 250f, roadsBoundary, point, traffic);
        Lane3VehiclesController c3 = Make("Lane3", lanes, "Lane3").With<Lane3VehiclesController>();
        (c3.vehicleCount, c3.vehicleGenerationDistanceFromMyCar, c3.roadsBoundary, c3.vehicleGenerationPoint, c3.vehicles) = (5, 250f, roadsBoundary, point, traffic);
        Lane4VehiclesController c4 = Make("Lane4", lanes, "Lane4").With<Lane4VehiclesController>();
        (c4.vehicleCount, c4.vehicleGenerationDistanceFromMyCar, c4.roadsBoundary, c4.vehicleGenerationPoint, c4.vehicles) = (5, 250f, roadsBoundary, point, traffic);
        // ChangeLane sits on the Lanes parent and receives the four lane objects in order 1 to 4.
        // Lane 1 comes from the local variable; the others are reached through their controllers.
        ChangeLane change = lanes.With<ChangeLane>();
        (change.lane1, change.lane2, change.lane3, change.lane4) = (lane1, c2.gameObject, c3.gameObject, c4.gameObject);

        GameObject boundary = Make("DestroyByBoundary");
        // The trigger is 400 long with its centre moved 150 forward, so it covers z -50 to 350 and
        // x -100 to 100 around its origin.
        boundary.Box(200, 50, 400, true).center = new Vector3(0, 0, 150);
        boundary.With<Rigidbody>();
        boundary.With<DestroyByBoundary>().cam = cam;
        GameObject extreme = Make("DestroyByExtremeBoundary");
        // The outer trigger stays centred and is larger: x -150 to 150 and z -600 to 600,
        // enclosing the inner boundary.
        extreme.Box(300, 50, 1200, true);
        extreme.With<Rigidbody>();
        extreme.With<DestroyByExtremeBoundary>();

        // Hud returns scoreDistContainer, not the HUD root, and Pause returns the pause button
        // object. Both are then handed to the failure panel.
        GameObject scoreDistContainer = Hud(nguiCam);
        GameObject pause = Pause();
        // The alert plane given to the panel is the camera's transparent plane.
        LevelFailedPanel(follow.transparentPlane, pause, scoreDistContainer);
    }

    /// <summary>
    /// Each touch button gets a thin solid 2 by 2 by 0.2 box on ButtonLayer, so it has a collider
    /// on the layer the cars' touchInputMask selects.
    /// </summary>
    static GameObject TouchButton(string name, GameObject parent)
    {
        GameObject b = Make(name, parent);
        b.layer = ButtonLayer;
        b.Box(2, 2, 0.2f);
        return b;
    }

    /// <summary>
    /// Builds a positioned child with a Renderer. With a null tag, Make leaves the default tag in
    /// place.
    /// </summary>
    static GameObject Part(string name, GameObject parent, string tag, float x, float y, float z)
    {
        GameObject part = Make(name, parent, tag).At(x, y, z);
        part.With<Renderer>();
        return part;
    }

    static GameObject PlayerCar(string name, float first, float second, float third, float fourth)
    {
        // The body is a solid 2.5 by 2 by 5 box, so it reaches z -2.5 to 2.5 and x -1.25 to 1.25.
        // Parts below are placed against those faces.
        GameObject car = Make(name, null, "PlayerCar").At(0, 0, 0);
        car.With<Renderer>();
        car.Box(2.5f, 2, 5);
        car.With<Rigidbody>();
        car.Sound();
        MyCarController control = car.With<MyCarController>();
        (control.first_gear_speed_limit, control.second_gear_speed_limit, control.third_gear_speed_limit, control.fourth_gear_speed_limit) = (first, second, third, fourth);
        MultiTouches touches = car.With<MultiTouches>();
        touches.touchInputMask = 1 << ButtonLayer;
        // Cars are bounded to x -35..35, inside the traffic's screen boundary of -40..40.
        touches.screenBoundary2 = new ScreenBoundary2 { xMin = -35, xMax = 35 };
        car.With<TouchScript>();
        car.With<AccelerometerInput>();
        car.With<AudioController>();
        // The nested loops put four wheels at the corners (±1.2, ±1.6), 0.6 below the body's
        // centre.
        foreach (float x in new[] { -1.2f, 1.2f })
            foreach (float z in new[] { -1.6f, 1.6f }) Part("Wheel", car, "Wheel", x, -0.6f, z);
        Part("MyCarTop", car, "MyCarTop", 0, 0.8f, 0);
        foreach (float x in new[] { -0.9f, 0.9f })
            Part("BrakeLight", car, "Indicator", x, 0, -2.5f).GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1, 0, 0, 0));
        foreach (string print in new[] { "tyres_print", "tyres_print_right" })
        {
            // The left print goes under x -1.2 and the right under 1.2, matching the wheel tracks.
            // Both start with their renderer disabled.
            GameObject marks = Part(print, car, null, print == "tyres_print" ? -1.2f : 1.2f, -0.9f, -2f);
            marks.GetComponent<Renderer>().enabled = false;
            marks.With<TyrePrintScrolling>();
        }
        // Dust and Fire each get a particle system and DustController at z -2.6, just behind the
        // rear face.
        foreach (string effect in new[] { "Dust", "Fire" })
        {
            GameObject e = Make(effect, car, effect).At(0, -0.5f, -2.6f);
            e.With<ParticleSystem>();
            e.With<DustController>();
        }
        // Exhaust smoke is offset to x 0.8, with engineRevs 1 and exhaustRate 20.
        GameObject smoke = Make("Smoke", car).At(0.8f, -0.5f, -2.6f);
        smoke.With<ParticleSystem>();
        Smoke exhaust = smoke.With<Smoke>();
        (exhaust.engineRevs, exhaust.exhaustRate) = (1f, 20f);
        // Plane and Plane2 stand at x ±1.3, just outside the body's half width of 1.25.
        Make("Plane", car).At(-1.3f, 0, 0);
        Make("Plane2", car).At(1.3f, 0, 0);
        // The solid back slab spans z -2.8 to -2.4, straddling the rear face. The side strips are
        // triggers covering x 1.2 to 1.6 on each side over a 4.6 length.
        Make("BackPortionColllider", car).At(0, 0, -2.6f).Box(2.5f, 2, 0.4f);
        Make("LeftPortionOfMyCar", car, "LeftPortionOfMyCar").At(-1.4f, 0, 0).Box(0.4f, 2, 4.6f, true);
        Make("RightPortionOfMyCar", car, "RightPortionOfMyCar").At(1.4f, 0, 0).Box(0.4f, 2, 4.6f, true);
        return Prefab(car);
    }

    /// <summary>
    /// Builds a traffic prefab with the same body box as a player car, its speed, a -40..40 screen
    /// boundary and all four lane bands from the scene's road layout.
    /// </summary>
    static GameObject Vehicle(string name, float speed)
    {
        GameObject v = Make(name, null, "Vehicle");
        v.layer = VehicleLayer;
        v.With<Renderer>();
        v.Box(2.5f, 2, 5);
        VehicleController drive = v.With<VehicleController>();
        drive.vehicle_speed = speed;
        drive.screenBoundary = new ScreenBoundary { xMin = -40, xMax = 40 };
        AutoControlVehicleInTraffic auto = v.With<AutoControlVehicleInTraffic>();
        auto.lane1Boundary = new Lane1Boundary { xMin = -37, xMax = -32.5f };
        auto.lane2Boundary = new Lane2Boundary { xMin = -16.5f, xMax = -11 };
        auto.lane3Boundary = new Lane3Boundary { xMin = 11, xMax = 16.4f };
        auto.lane4Boundary = new Lane4Boundary { xMin = 32.8f, xMax = 37 };
        // CrossingVehicleController is attached but disabled, so a plain traffic vehicle starts
        // without it running.
        v.With<CrossingVehicleController>().enabled = false;
        // The two planes sit at the rear corners, 0.5 up, each with a Renderer.
        Make("Plane", v).At(-1.3f, 0.5f, -2.4f).With<Renderer>();
        Make("Plane2", v).At(1.3f, 0.5f, -2.4f).With<Renderer>();
        foreach (float x in new[] { -1.2f, 1.2f })
            foreach (float z in new[] { -1.6f, 1.6f }) Part("Wheel", v, "Wheel", x, -0.6f, z);
        return Prefab(v);
    }

    /// <summary>Three segments, each placed ahead of the one in front when it leaves RoadsBoundary, and the crossing prefab.</summary>
    static void Roads()
    {
        GameObject crossing = Make("Crossing", null, "Crossing");
        // The crossing floor is an 80 by 80 solid box with its centre lowered by 2, so its top
        // lies at y -1.5, like the road segments.
        crossing.Box(80, 1, 80).center = new Vector3(0, -2, 0);
        crossing.With<RoadScrolling>();
        // Both crossing vehicles move at speed 2, and one array serves both spawners.
        GameObject[] crossers = { Vehicle("CrossingCar", 2f), Vehicle("CrossingVan", 2f) };
        // The left spawner sits at x -45 turned to yaw 90 and faces +x; the right sits at 45 with
        // yaw 270 and faces -x, so both face the road's centre line.
        foreach ((string side, float x, float yaw) in new[] { ("CrossingLeft", -45f, 90f), ("CrossingRight", 45f, 270f) })
        {
            // Each side gets a child named Lane1Crossing carrying the Lane1Crossing component,
            // spawning up to 3 of the crossers.
            GameObject spawner = Make("Lane1Crossing", Make(side, crossing).At(x, 0, 0)).At(0, 0, 0);
            spawner.transform.localRotation = Quaternion.Euler(0, yaw, 0);
            Lane1Crossing spawn = spawner.With<Lane1Crossing>();
            (spawn.vehicleCount, spawn.vehicles) = (3, crossers);
        }
        Prefab(crossing);

        Material track = Named<Material>("crossingTrack");
        RoadScrolling[] segments = new RoadScrolling[3];
        for (int i = 0; i < 3; i++)
        {
            // Segments start at z 0, 295 and 590, and each is 300 long. Segment 0 covers -150..150
            // and segment 1 covers 145..445, so neighbours overlap by 5.
            GameObject s = Make("RoadSetUp" + (i + 1), null, "RoadSetUp" + (i + 1)).At(0, 0, i * 295);
            s.Box(80, 1, 300).center = new Vector3(0, -2, 0);
            segments[i] = s.With<RoadScrolling>();
            // The side tracks sit at x ±42, just outside the road's 80-wide box, which spans
            // -40..40.
            segments[i].sideTrack = new[] { Part("SideTrackLeft", s, null, -42, -1.5f, 0), Part("SideTrackRight", s, null, 42, -1.5f, 0) };
            segments[i].trackMaterial = track;
            segments[i].crossing = crossing;
        }
        // The links need a second loop because segment 2 does not exist yet while segment 0 is
        // being built.
        for (int i = 0; i < 3; i++)
        {
            // (i + 2) % 3 gives each segment the one before it in the ring: 0 gets 2, 1 gets 0 and
            // 2 gets 1.
            segments[i].road = segments[(i + 2) % 3].gameObject;
            // All three segments share segment 0 as roadSetUp1.
            segments[i].roadSetUp1 = segments[0].gameObject;
        }
    }

    static GameObject HudLabel(string name, GameObject parent, string text = "")
    {
        GameObject go = Make(name, parent);
        go.Label(text);
        return go;
    }

    /// <summary>
    /// Builds the HUD readouts and returns their container, which LevelFailedPanel receives.
    /// </summary>
    static GameObject Hud(Camera nguiCam)
    {
        GameObject hud = Make("HUD");
        GameObject container = Make("scoreDistContainer", hud);
        ScoreAndDist score = Make("ScoreAndDist", hud).With<ScoreAndDist>();
        score.uiLabelDistance = HudLabel("uiLabelDistance", container);
        score.uiLabelWrongSide = HudLabel("uiLabelWrongSide", container);
        score.highSpeedDurationLabelObj = HudLabel("highSpeedDurationLabelObj", container);
        score.totalScoreObj = HudLabel("totalScoreObj", container);
        score.closePassPointsObj = HudLabel("closePassPointsObj", container);
        score.timeTrialTimer = Make("timeTrialTimer", container);
        score.remainingTimeText = HudLabel("remainingTimeText", score.timeTrialTimer);
        score.timeText = HudLabel("timeText", score.timeTrialTimer, "TIME");
        // Both timer labels carry a TweenScale that starts disabled.
        foreach (GameObject g in new[] { score.remainingTimeText, score.timeText }) g.With<TweenScale>().enabled = false;

        SpeedMeter meter = Make("SpeedMeter", hud).With<SpeedMeter>();
        meter.speedoMeterObj = Make("speedoMeterObj", container);
        meter.speedoMeterObj.With<UISprite>();
        meter.speedLabelObj = HudLabel("speedLabelObj", container);
        ShowHide badges = Make("ShowHide", hud).With<ShowHide>();
        // The badges are placed by fixed local coordinates under the HUD root.
        badges.highSpeed = Make("highSpeed", hud).At(1280, 300, 0);
        badges.wrongSide = Make("wrongSide", hud).At(161, 200, 0);
        AdjustYourObject banner = Make("AdjustYourObject", hud).With<AdjustYourObject>();
        banner.nguiCam = nguiCam;
        // In Unity viewport coordinates (0,0) is bottom left and (1,1) top right, so 0.2, 0.92
        // lies near the top-left corner.
        banner.objPosInViewPort = new Vector3(0.2f, 0.92f, 1f);
        return container;
    }

    /// <summary>The pause button, its dialogue of four animated buttons, its settings and AlertPlane.</summary>
    static GameObject Pause()
    {
        GameObject button = Make("PauseUIManager");
        PauseUIManager pause = button.With<PauseUIManager>();
        // The pause button starts on its appear clip, which fires EnableTouch after 0.5 s.
        button.Anim("appear", ("appear", 0.5f, "EnableTouch"));
        pause.pauseDialogue = Make("pauseDialogue");
        foreach (string b in new[] { "Continue", "Setting", "Restart", "MainMenu" })
        {
            GameObject go = Make(b, pause.pauseDialogue);
            // Only Continue gets wired clips and TouchEnableDisable; the other three dialogue
            // buttons get a bare animator.
            if (b != "Continue") { go.Anim(null); continue; }
            go.Anim(null, ("MoveToRight", 0.5f, "EnableTouch"), ("MoveToLeft", 0.5f, "OnPauseAnimEnds"));
            TouchEnableDisable touch = go.With<TouchEnableDisable>();
            touch.pause = button;
            touch.myFont = Named<Font>("font");
        }
        pause.settingContainer = Make("settingContainer");
        foreach (string s in new[] { "Music", "Sound", "Driving", "Tilt" })
        {
            GameObject sw = Make(s, pause.settingContainer);
            sw.With<UIButton>();
            Make("Bg", sw);
            HudLabel("Label", sw);
            Make("Knob", sw);
        }
        // Child 3 is the Tilt switch (order Music, Sound, Driving, Tilt), and only it gets a 2 by
        // 1 by 1 collider.
        pause.settingContainer.transform.GetChild(3).gameObject.Box(2, 1, 1);
        pause.settingContainer.With<PauseUI>();
        // AlertPlane is created without any reference being kept.
        Make("AlertPlane");
        return button;
    }

    static void LevelFailedPanel(GameObject alertPlane, GameObject pauseButton, GameObject scoreDistContainer)
    {
        GameObject panel = Make("LevelFailed");
        // The panel fires EnableTouch 1 s into MoveDown and OnMoveUpAnimEnds 0.5 s into MoveUp.
        panel.Anim(null, ("MoveDown", 1f, "EnableTouch"), ("MoveUp", 0.5f, "OnMoveUpAnimEnds"));
        LevelFailed failed = panel.With<LevelFailed>();
        (failed.alertPlane, failed.pauseButton, failed.scoreDistContainer) = (alertPlane, pauseButton, scoreDistContainer);
        failed.score = HudLabel("score", panel);
        failed.distance = HudLabel("distance", panel);
        failed.cash = HudLabel("cash", panel);
        failed.highScore = HudLabel("highScore", panel);
        failed.totalCash = HudLabel("totalCash", panel);
        GameObject high = Make("HighTotal", panel);
        high.With<HighTotal>();
        // HighTotal starts blinking at once, and its blink clip calls StopAnimation after 2 s.
        high.Anim("blink", ("blink", 2f, "StopAnimation"));
    }
}
