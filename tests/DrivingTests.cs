/*
 * Drives the game through a Game host with no rendering. Each test builds a Game from
 * saved-preference strings and sends it text commands that load a scene, advance frames, hold
 * keys, tap handlers, touch buttons or tilt the device. It then checks labels, positions, active
 * objects, the audio lines from show, and the saved prefs. Scene 2 is the driving scene that the
 * Driving helper loads directly; the first test instead walks the scene 1 menus to reach it.
 * Objects and flags are read through statics such as Obj, EngineHost.Objects and MyCarController,
 * so each assertion sees the scene as it stands after the frames run so far.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class DrivingTests
{
    const string PlayerCar = "PlayerCar";

    /// <summary>
    /// Builds a game from pref strings of the form name, type, value (as in "TimeTrial int 1") and
    /// loads scene 2 at once, skipping the menus.
    /// </summary>
    static Game Driving(params string[] prefs)
    {
        Game g = new Game(prefs);
        g.Run("load 2");
        return g;
    }

    /// <summary>
    /// Parses the speed label's text as a whole number; text that is not an integer makes int.Parse
    /// throw, failing the test.
    /// </summary>
    static int Speed(Game g) => int.Parse(g.Label("speedLabelObj"));

    /// <summary>
    /// Looked up afresh on each use, so after a reload or a respawn it gives whatever car Obj finds
    /// at that moment.
    /// </summary>
    static Transform Car => Obj(PlayerCar).transform;

    [Fact]
    public void GameStartsWithTheChosenCarInTheSavedModeAndTheCameraFollows()
    {
        Game g = new Game("FirstTime int 9", "OneTime int 1", "LockedCar0 int 1", "LockedCar1 int 1", "Driving int 1");
        // tap takes an object name and a handler name; each frames 61 lets the screen opened by
        // the previous tap come up before the next tap is sent to it.
        g.Run("load 1", "frames 61", "tap UIManager StartTap", "frames 61", "tap ui_2 NextTap", "tap UIManager ModeTap", "frames 61",
              "tap ui_3 NextTap", "tap UIManager OnNextTap", "frames 61", "tap UIManager PlayTap", "frames 2");
        // The chosen car is the clone with index 1, not the PlayerCar0(Clone) that the other tests
        // hear in their audio lines.
        Assert.True(g.Active("PlayerCar1(Clone)"));
        // The camera must trail the car by 15 on z, to two decimals: for a car at z 40 the camera
        // sits at 25.
        Assert.Equal(g.Where(PlayerCar)[2] - 15f, g.Where("Main Camera")[2], 2);
        bool oncoming = false;
        // Twenty rounds of 35 frames sample the traffic over 700 frames; every vehicle on the
        // negative-x side must face back, and every other vehicle must face forward.
        for (int i = 0; i < 20; i++)
        {
            foreach (GameObject v in EngineHost.Objects.Where(o => o.tag == "Vehicle"))
            {
                // A vehicle counts as turned when its y angle is within 10 of 180, for example 175
                // or 188; since eulerAngles.y lies in 0..360, a forward car at 2 or 359 never
                // matches.
                bool turned = Math.Abs(v.transform.eulerAngles.y - 180f) < 10f;
                Assert.Equal(v.transform.position.x < 0, turned);
                oncoming |= turned;
            }
            g.Run("frames 35");
        }
        // Without this, the loop would also pass with forward traffic alone.
        Assert.True(oncoming);
    }

    [Fact]
    public void SpeedRisesThroughTheGearsAndTheBrakeSlowsAndLightsTheCar()
    {
        Game g = Driving("SoundCount int 1");
        // Samples the speed after 35 frames, then after 140 more (175), 175 more (350) and 300
        // more (650); ToArray runs the Select in order, so each Run advances the same game.
        int[] gears = new[] { 35, 140, 175, 300 }.Select(n => { g.Run($"frames {n}"); return Speed(g); }).ToArray();
        // The limits 46, 81 and 115 put one sample in each gear band, so 30,60,100,130 would pass;
        // on failure, the message lists the four speeds.
        Assert.True(gears[0] < 46 && gears[1] > 46 && gears[1] < 81 && gears[2] > 81 && gears[2] < 115 && gears[3] > 115, string.Join(",", gears));
        Assert.Contains("audio PlayerCar0(Clone): sounds/engine volume 1", g.Run("show"));

        // Seventy frames on the down arrow must cut more than 30 from the last sample, for example
        // from 130 to below 100.
        g.Run("key DownArrow 70");
        int braked = Speed(g);
        Assert.True(braked < gears[3] - 30);
        // The brake light is the first child renderer tagged Indicator; its _TintColor alpha is
        // 0.2 while braking and 0 once the car drives on.
        Renderer light = Car.GetComponentsInChildren<Renderer>().First(r => r.tag == "Indicator");
        Assert.Equal(0.2f, light.material.GetColor("_TintColor").a, 3);
        // No audio line for the player's car may appear while braking, so the engine sound has
        // stopped.
        Assert.DoesNotContain(g.Run("show"), l => l.StartsWith("audio PlayerCar"));

        // Seventy frames with no key let the car speed up again, put the light out and bring the
        // engine sound back.
        g.Run("frames 70");
        Assert.True(Speed(g) > braked);
        Assert.Equal(0f, light.material.GetColor("_TintColor").a);
        Assert.Contains("audio PlayerCar0(Clone): sounds/engine volume 1", g.Run("show"));
    }

    [Fact]
    public void ArrowKeysSteerAndTheRoadEdgeStopsTheCarWithOneSoundAndOneShake()
    {
        Game g = Driving("SoundCount int 1");
        // Thirty-five frames let the car set off before 10 frames of right arrow; the tests read
        // index 0 of Where as x, which must pass 2.
        g.Run("frames 35", "key RightArrow 10");
        float right = g.Where(PlayerCar)[0];
        Assert.True(right > 2f);
        g.Run("key LeftArrow 5");
        Assert.True(g.Where(PlayerCar)[0] < right);

        // A local rotation other than identity on the main camera is taken as a shake.
        Transform cam = Obj("Main Camera").transform;
        int sounds = 0;
        bool wasPlaying = false;
        var shaken = new System.Collections.Generic.List<int>();
        // One hundred fifty single frames of right arrow push the car into the edge; a sound is
        // counted only on the frame its line first appears, so a sound that keeps playing counts
        // once.
        for (int i = 0; i < 150; i++)
        {
            bool playing = g.Run("key RightArrow 1", "show").Contains("audio GameObject: sounds/sidehit volume 1");
            if (cam.localRotation != Quaternion.identity) shaken.Add(i);
            if (playing && !wasPlaying) sounds++;
            wasPlaying = playing;
        }
        // The car must end pinned at x 35, to two decimals.
        Assert.Equal(35f, g.Where(PlayerCar)[0], 2);
        Assert.Equal(1, sounds);
        // All shaken frames must lie fewer than 15 apart, for example frames 40 to 52, so the
        // camera shakes once and not on every frame spent against the edge.
        Assert.True(shaken.Count > 0 && shaken.Last() - shaken.First() < 15);
    }

    /// <summary>On a phone the tilt setting starts on; the pause menu's settings turn it off.</summary>
    static Game PhoneWithTouchButtons()
    {
        // The device has to be set before load 2, so this builds the game itself instead of using
        // Driving.
        Game g = new Game("SoundCount int 1");
        // ButtonTap_3 is the settings button that switches tilt off; each frames 20 lets the menu
        // opened by the previous tap come up first.
        g.Run("device phone", "load 2", "frames 20", "tap PauseUIManager OnPausePressed", "frames 20", "tap PauseUIManager OnSettingPressed",
              "frames 20", "tap settingContainer ButtonTap_3", "tap PauseUIManager OnContinuePressed", "frames 2");
        return g;
    }

    [Fact]
    public void OnAPhoneTheOnScreenButtonsSteerAndBrake()
    {
        Game g = PhoneWithTouchButtons();
        // The touch layout shows Left, Right and Brake and hides Brake2, the reverse of what the
        // tilt test expects.
        Assert.Equal((true, true, true, false), (g.Active("Left"), g.Active("Right"), g.Active("Brake"), g.Active("Brake2")));
        // touch holds the named on-screen button for the given number of frames.
        g.Run("touch Right 20");
        float right = g.Where(PlayerCar)[0];
        Assert.True(right > 2f);
        g.Run("touch Left 10");
        Assert.True(g.Where(PlayerCar)[0] < right);
        g.Run("frames 250");
        int before = Speed(g);
        // The first 5 frames on Brake must start the brake sound; 35 more frames must take at
        // least 20 off the speed read before braking.
        Assert.Contains(g.Run("touch Brake 5", "show"), l => l.StartsWith("audio Brake: sounds/brake"));
        g.Run("touch Brake 35");
        Assert.True(Speed(g) < before - 20);
        // After a reload the touch layout must still be shown, so the tilt choice outlasts the
        // scene.
        g.Run("load 2", "frames 20");
        Assert.Equal((true, false), (g.Active("Left"), g.Active("NavigationTilt")));
    }

    [Fact]
    public void WithTiltOnTheDeviceSteersAndTheTiltLayoutIsShown()
    {
        // With no prefs and a phone device, the tilt layout is expected: Brake2 and NavigationTilt
        // shown, and the touch buttons hidden.
        Game g = new Game();
        g.Run("device phone", "load 2", "frames 3");
        Assert.Equal((false, false, false, true, true, false),
                     (g.Active("Left"), g.Active("Right"), g.Active("Brake"), g.Active("Brake2"), g.Active("NavigationTilt"), g.Active("NavigationTouch")));
        // tilt takes a sideways amount and a frame count; 0.5 for 20 frames must move the car past
        // x 2, and -0.5 must bring it back.
        g.Run("frames 35", "tilt 0.5 20");
        float right = g.Where(PlayerCar)[0];
        Assert.True(right > 2f);
        g.Run("tilt -0.5 10");
        Assert.True(g.Where(PlayerCar)[0] < right);
        // A tilt of 0.05 must not steer: after 30 frames to settle, 30 more frames leave x
        // unchanged to one decimal.
        g.Run("tilt 0.05 30");
        float level = g.Where(PlayerCar)[0];
        g.Run("tilt 0.05 30");
        Assert.Equal(level, g.Where(PlayerCar)[0], 1);
    }

    [Fact]
    public void RoadSegmentsAreAlwaysAheadAndCrossingsComeAndGo()
    {
        // Seventy rounds of 30 frames, 2100 frames in all, sample the road pieces and any
        // crossing.
        Game g = Driving("TimeTrial int 1");
        bool crossingWent = false, cameToTheMiddle = false;
        var crossers = new System.Collections.Generic.HashSet<CrossingVehicleController>();
        for (int i = 0; i < 70; i++)
        {
            g.Run("frames 30");
            // Takes the far z of each of the three road pieces' colliders; one must reach past
            // 300, so road always lies ahead.
            float[] ends = Enumerable.Range(1, 3).Select(n => Obj("RoadSetUp" + n).GetComponent<Collider>().bounds.max.z).ToArray();
            Assert.Contains(ends, end => end > 300f);
            // Some piece must still start behind z 0, unless a Crossing clone is in the scene at
            // that moment.
            Assert.Contains(Enumerable.Range(1, 3), n => Obj("RoadSetUp" + n).GetComponent<Collider>().bounds.min.z < 0f || Obj("Crossing(Clone)") != null);
            // No vehicle still parented to a Lane may be left behind z -80; cars that belong to a
            // crossing are excluded by the parent check.
            Assert.DoesNotContain(EngineHost.Objects, o => o.tag == "Vehicle" && o.transform.position.z < -80f && o.transform.parent.name.StartsWith("Lane"));
            GameObject crossing = Obj("Crossing(Clone)");
            if (crossing == null)
            {
                // On the first sample after a crossing has gone, the static crossingWaitTime must
                // lie between 15 and 19.
                if (crossers.Count > 0 && !crossingWent) Assert.InRange(GameController.crossingWaitTime, 15f, 19f);
                crossingWent |= crossers.Count > 0;
                continue;
            }
            foreach (CrossingVehicleController c in crossing.GetComponentsInChildren<CrossingVehicleController>())
            {
                // A crossing car must first be seen more than 30 from x 0, that is off the road;
                // on later samples, being within 5 of x 0 shows it reached the middle.
                if (crossers.Add(c)) Assert.True(Math.Abs(c.transform.position.x) > 30f);
                else cameToTheMiddle |= Math.Abs(c.transform.position.x) < 5f;
            }
        }
        Assert.True(crossers.Count > 0 && cameToTheMiddle && crossingWent);
    }

    [Fact]
    public void ACrossingSendsOneCarAcrossAndNoMoreOnceItIsGone()
    {
        Game g = Driving();
        // Runs 15 frames at a time until a crossing clone holds a crossing car; the Length >= 0
        // check always holds and only lets Run sit inside the expression.
        CrossingVehicleController car = null;
        while (car == null) car = g.Run("frames 15").Length >= 0 ? Obj("Crossing(Clone)")?.GetComponentsInChildren<CrossingVehicleController>().FirstOrDefault() : null;
        GameObject crossing = Obj("Crossing(Clone)");
        // After its one car is destroyed, 80 frames must pass without the crossing sending
        // another.
        UnityEngine.Object.Destroy(car.gameObject);
        g.Run("frames 80");
        Assert.Empty(crossing.GetComponentsInChildren<CrossingVehicleController>());
    }

    [Fact]
    public void OneWayTrafficStaysWithinTheLaneCapsAndAllFacesForward()
    {
        Game g = Driving();
        int most = 0;
        // Twenty-five rounds of 25 frames; each lane may hold at most 5 vehicles at a time.
        for (int i = 0; i < 25; i++)
        {
            g.Run("frames 25");
            foreach (string lane in new[] { "Lane1", "Lane2", "Lane3", "Lane4" }) Assert.True(Obj(lane).transform.childCount <= 5);
            // DeltaAngle gives the shortest turn to 0, so 350 is 10 away and passes, while 200 is
            // 160 away and fails.
            Assert.DoesNotContain(EngineHost.Objects, o => o.tag == "Vehicle" && Math.Abs(Mathf.DeltaAngle(o.transform.eulerAngles.y, 0)) > 20f);
            // count Vehicle answers with a single line whose third space-separated word is parsed
            // as the count; at some sample it must reach 6.
            most = Math.Max(most, int.Parse(g.Run("count Vehicle").Single().Split(' ')[2]));
        }
        Assert.True(most >= 6);
    }

    [Fact]
    public async System.Threading.Tasks.Task ALaneWithASinglePrefabStillGetsTrafficOneWayAndTwoWay()
    {
        // Runs once with no prefs and once with way 1 and Driving 1, the one-way and two-way cases
        // the test name speaks of.
        foreach (string[] prefs in new[] { new string[0], new[] { "way int 1", "Driving int 1" } })
        {
            Game g = Driving(prefs);
            Lane2VehiclesController lane2 = Obj("Lane2").GetComponent<Lane2VehiclesController>();
            // Cuts Lane2 to its first prefab, so a lane with only one choice must still spawn.
            lane2.vehicles = lane2.vehicles.Take(1).ToArray();
            // The 300 frames run on a worker task; if they do not end within 60 seconds, WhenAny
            // returns the delay task instead and Assert.Same fails.
            var run = System.Threading.Tasks.Task.Run(() => g.Run("frames 300"));
            Assert.Same(run, await System.Threading.Tasks.Task.WhenAny(run, System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(60))));
            Assert.True(Obj("Lane2").transform.childCount > 0);
        }
    }

    [Fact]
    public void TrafficSlowsBehindASlowerCarAndALaneChangerMovesOver()
    {
        Game g = Driving();
        g.Run("frames 35");
        // Lane3 at x 14 gets a slow car at z 120 with a truck 12 behind; Lane4 at x 34 gets a car
        // at 160 with a truck 12 behind that is allowed to change lanes.
        GameObject slow = Traffic("Car", "Lane3", 14f, 120f), follower = Traffic("Truck", "Lane3", 14f, 108f);
        GameObject ahead = Traffic("Car", "Lane4", 34f, 160f), changer = Traffic("Truck", "Lane4", 34f, 148f);
        changer.GetComponent<AutoControlVehicleInTraffic>().canTurn = true;
        g.Run("frames 60");
        // The follower must drop to the slow car's speed of 1.8, to one decimal, and stay more
        // than 5 behind it.
        Assert.Equal(1.8f, follower.GetComponent<VehicleController>().vehicle_speed, 1);
        Assert.True(follower.transform.position.z < slow.transform.position.z - 5f);
        // The lane changer must end up under Lane3, between x 11 and 16.4 near that lane's 14, and
        // moving at 2.8.
        Assert.Equal(("Lane3", "Lane3"), (follower.transform.parent.name, changer.transform.parent.name));
        Assert.InRange(changer.transform.position.x, 11f, 16.4f);
        Assert.Equal(2.8f, changer.GetComponent<VehicleController>().vehicle_speed);
    }

    [Fact]
    public void ACarWithThePlayerCloseBehindMakesWay()
    {
        Game g = Driving();
        // Eighteen frames of right arrow move the car over; frames then run 60 at a time until the
        // distance label, without its km suffix, passes 3.
        g.Run("frames 35", "key RightArrow 18");
        do g.Run("frames 60"); while (float.Parse(g.Label("uiLabelDistance").TrimEnd('k', 'm')) <= 3f);
        float x = g.Where(PlayerCar)[0];
        // A car placed 18 ahead at the player's x with canTurn set must, within 3 frames, move
        // more than 0.5 to the left of that x.
        GameObject car = Traffic("Car", "Lane3", x, 18f);
        car.GetComponent<AutoControlVehicleInTraffic>().canTurn = true;
        g.Run("frames 3");
        Assert.True(car.transform.position.x < x - 0.5f);
    }

    [Fact]
    public void ASlowSideContactKnocksTheOtherCarAsideAndItBlinksAway()
    {
        Game g = Driving("SoundCount int 1");
        g.Run("frames 40");
        // Another car is placed alongside at x 3.3; 6 frames of right arrow make contact, which
        // must play sidehit and set the static side flag.
        GameObject other = Traffic("Car", "Lane3", 3.3f, 0f);
        Assert.Contains("audio GameObject: sounds/sidehit volume 1", g.Run("key RightArrow 6", "show"));
        Assert.True(MyCarController.isCarCollidedBySides);
        float x = other.transform.position.x;
        g.Run("frames 10");
        Assert.True(other.transform.position.x > x);
        g.Run("frames 60");
        // Sixty frames after being pushed further right, the other car must compare equal to null,
        // and both the side flag and the game-over plane must be off.
        Assert.True(other == null);
        Assert.False(MyCarController.isCarCollidedBySides);
        Assert.False(g.Active("transparentPlane"));
    }

    [Fact]
    public void ASlowHitFromBehindPushesTheCarAheadToOneSide()
    {
        Game g = Driving();
        g.Run("frames 40");
        // A car 4.9 ahead on the player's line must be pushed more than 0.5 sideways within 10
        // frames without wrecking the player's car.
        GameObject other = Traffic("Car", "Lane3", 0f, 4.9f);
        g.Run("frames 10");
        Assert.True(Math.Abs(other.transform.position.x) > 0.5f);
        Assert.False(MyCarController.isDestroyPlayerCar);
    }

    [Fact]
    public void AHardHitWrecksTheCarAndEndsTheEndlessRun()
    {
        Game g = Driving("SoundCount int 1");
        // After 350 frames of speeding up, the car meets a truck placed 30 ahead on its line.
        g.Run("frames 350");
        Traffic("Truck", "Lane3", 0f, 30f);
        Transform cam = Obj("Main Camera").transform;
        bool shaken = false;
        // Runs up to 40 single frames and stops at the first frame where the camera's rotation
        // leaves identity.
        for (int i = 0; i < 40 && !shaken; i++) shaken = g.Run("frames 1").Length >= 0 && cam.localRotation != Quaternion.identity;
        Assert.True(shaken);
        Assert.Contains("audio PlayerCar0(Clone): sounds/Crash volume 1", g.Run("show"));
        Assert.False(g.Active("transparentPlane"));
        // The game-over plane must appear only after 120 more frames, the score panel must hide,
        // and the wreck must lie behind z -35.
        g.Run("frames 120");
        Assert.True(g.Active("transparentPlane"));
        Assert.False(g.Active("scoreDistContainer"));
        Assert.True(g.Where(PlayerCar)[2] < -35f);
        float z = g.Where("RoadSetUp1")[2];
        // Run is expected to return no lines for frames, so z is read again after 30 frames and
        // must equal the earlier value: the road has stopped.
        Assert.Equal(z, g.Run("frames 30").Length == 0 ? g.Where("RoadSetUp1")[2] : 0f);
    }

    [Fact]
    public void InTimeTrialAWreckedCarComesBackAndBlinks()
    {
        Game g = Driving("TimeTrial int 1");
        g.Run("frames 350");
        Traffic("Truck", "Lane3", 0f, 30f);
        g.Run("frames 40");
        Assert.True(MyCarController.isDestroyPlayerCar);
        Renderer body = Car.GetComponent<Renderer>();
        bool blinked = false, back = false;
        // In time trial the wrecked car must return to within 0.5 of z 0 with the wreck flag
        // cleared, and its body renderer must be off on some frame after that.
        for (int i = 0; i < 200; i++)
        {
            g.Run("frames 1");
            back |= !MyCarController.isDestroyPlayerCar && Math.Abs(Car.position.z) < 0.5f;
            blinked |= back && !body.enabled;
        }
        Assert.True(back && blinked);
        Assert.False(g.Active("transparentPlane"));
    }

    [Fact]
    public void TheHudCountsDistanceScoreHighSpeedAndWrongSideTime()
    {
        Game g = Driving("way int 1", "Driving int 1");
        g.Run("frames 35");
        string distance = g.Label("uiLabelDistance"), score = g.Label("totalScoreObj");
        Assert.EndsWith("km", distance);
        g.Run("frames 265");
        // After 300 frames the high-speed timer must still read 0 sec, while score and distance
        // have both grown.
        Assert.Equal("0 sec", g.Label("highSpeedDurationLabelObj"));
        Assert.True(float.Parse(g.Label("totalScoreObj")) > float.Parse(score));
        Assert.True(float.Parse(g.Label("uiLabelDistance").Replace("km", "")) > float.Parse(distance.Replace("km", "")));
        // Eight frames of left arrow put the car past x -2 for 190 frames, which must start the
        // high-speed timer and push the wrong-side time above 1 sec.
        g.Run("key LeftArrow 8", "frames 190");
        Assert.True(g.Where(PlayerCar)[0] < -2f);
        Assert.NotEqual("0 sec", g.Label("highSpeedDurationLabelObj"));
        Assert.EndsWith(" sec", g.Label("uiLabelWrongSide"));
        Assert.True(float.Parse(g.Label("uiLabelWrongSide").Replace(" sec", "")) > 1f);
        // The highSpeed and wrongSide panels must sit left of x 1280 and 161.
        Assert.True(Obj("highSpeed").transform.localPosition.x < 1280f);
        Assert.True(Obj("wrongSide").transform.localPosition.x < 161f);
    }

    [Fact]
    public void ClosePassesAtHighSpeedAddAGrowingBonus()
    {
        Game g = Driving();
        g.Run("frames 380");
        // After 380 frames, two cars at x 4 in Lane3, 40 and 120 ahead, are passed closely one
        // after the other.
        Traffic("Car", "Lane3", 4f, 40f);
        Traffic("Car", "Lane3", 4f, 120f);
        g.Run("frames 10");
        float before = float.Parse(g.Label("totalScoreObj"));
        g.Run("frames 25");
        // The first pass shows +100 and the second +200, so the total must rise by at least 100 +
        // 200 = 300.
        Assert.Equal("+100", g.Label("closePassPointsObj"));
        g.Run("frames 25");
        Assert.Equal("+200", g.Label("closePassPointsObj"));
        Assert.True(float.Parse(g.Label("totalScoreObj")) >= before + 300f);
    }

    [Fact]
    public void GameOverSavesTheBestScoreAndAddsTheCashOnce()
    {
        // Starts from a saved best of 5 and cash of 100; after the wreck both must be higher, and
        // 100 frames later cash must be unchanged, so it is added once.
        Game g = Driving("score float 5", "cash float 100");
        g.Run("frames 350");
        Traffic("Truck", "Lane3", 0f, 30f);
        g.Run("frames 200");
        var prefs = g.SavedPrefs();
        float best = float.Parse(prefs["score"]), cash = float.Parse(prefs["cash"]);
        Assert.True(best > 5f);
        Assert.True(cash > 100f);
        g.Run("frames 100");
        // Compares the saved text with float.ToString in the current culture.
        Assert.Equal(cash.ToString(), g.SavedPrefs()["cash"]);
    }

    [Fact]
    public void TheSpeedometerFillsAndTurnsRedNearTheTopGear()
    {
        Game g = Driving();
        g.Run("frames 100");
        // After 100 frames the meter must be partly filled and green; 300 frames later it must be
        // fuller, and both it and the speed label red.
        UISprite meter = Obj("speedoMeterObj").GetComponent<UISprite>();
        float fill = meter.fillAmount;
        Assert.True(fill > 0f && fill < 1f);
        Assert.Equal(Color.green, meter.color);
        g.Run("frames 300");
        Assert.True(meter.fillAmount > fill);
        Assert.Equal(Color.red, meter.color);
        Assert.Equal(Color.red, Obj("speedLabelObj").GetComponent<UILabel>().color);
    }

    [Fact]
    public void DustFireAndTyreMarksFollowHardBraking()
    {
        Game g = Driving();
        g.Run("frames 330");
        // After 330 frames, 3 frames of braking must add at least 55 dust and 2 fire particles and
        // show the tyre marks, detached from any parent.
        ParticleSystem dust = Obj("Dust").GetComponent<ParticleSystem>(), fire = Obj("Fire").GetComponent<ParticleSystem>();
        int dusted = dust.particleCount, fired = fire.particleCount;
        Renderer marks = Obj("tyres_print").GetComponent<Renderer>();
        Assert.False(marks.enabled);
        g.Run("key DownArrow 3");
        Assert.True(dust.particleCount >= dusted + 55 && fire.particleCount >= fired + 2);
        Assert.True(marks.enabled);
        Assert.Null(marks.transform.parent);
        // A hundred frames later the marks must be hidden and back under the car, and the smoke
        // must have particles.
        g.Run("frames 100");
        Assert.False(marks.enabled);
        Assert.Equal(Car, marks.transform.parent);
        Assert.True(Obj("Smoke").GetComponent<ParticleSystem>().particleCount > 0);
    }

    [Fact]
    public void TimeTrialCountsDownTurnsRedAndEndsTheRun()
    {
        Game g = Driving("TimeTrial int 1");
        g.Run("frames 35");
        Assert.True(g.Active("timeTrialTimer"));
        // The timer must read 99.0 after 35 frames; 3150 frames later under 10 must remain, with
        // both timer labels red.
        Assert.Equal("99.0", g.Label("remainingTimeText"));
        g.Run("frames 3150");
        UILabel left = Obj("remainingTimeText").GetComponent<UILabel>();
        Assert.True(float.Parse(left.text) < 10f);
        Assert.Equal(Color.red, left.color);
        Assert.Equal(Color.red, Obj("timeText").GetComponent<UILabel>().color);
        Assert.False(g.Active("transparentPlane"));
        // Another 350 frames run out the clock: the game-over plane shows, the static isTimeUp and
        // isPaused flags are set, and the score label has text.
        g.Run("frames 350");
        Assert.True(g.Active("transparentPlane"));
        Assert.True(GameController.isTimeUp && GameController.isPaused);
        Assert.NotEqual("", g.Label("score"));
    }
}
