/*
 * Joins single game scripts into small scenes built with HostTest's Make, Box and Scene helpers,
 * then drives them with the host's input (axes, keys, mouse buttons, touches) and simulated time.
 * A Collider added to an active object joins the host's box physics. Moving an object into or out
 * of another box between frames therefore raises the trigger and collision messages the scripts
 * react to. Some checks load the game's GamePlay or Splash scene instead and take positions from
 * Scenes. Results are compared with Near or a fixed number of decimals, because the scripts move
 * things a little each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The scripts of src/, joined as a scene would join them and run by the frame loop.
public class ScriptTests : HostTest
{
    // The main camera faces +x, so its right is -z.
    static PlayerMovement MakePlayer()
    {
        PlayerMovement player = null;
        Scene(() =>
        {
            Camera camera = Make<Camera>("Camera");
            camera.tag = "MainCamera";
            camera.transform.rotation = Quaternion.Euler(0, 90, 0);
            GameObject o = Make("Player");
            o.AddComponent<Animator>();
            o.AddComponent<Rigidbody>();
            player = o.AddComponent<PlayerMovement>();
            player.turnSpeed = 5;
            // Two tool objects, at indices 0 and 1, for ObjectToHand.
            player.objects = new[] { Make("Screw"), Make("Wrench") };
            player.spray = Make<ParticleSystem>("Spray");
            player.oil = Make<ParticleSystem>("Oil");
            player.Car = Make("Car").transform;
            // The player takes the Car's 45-degree yaw as its heading while in action.
            player.Car.rotation = Quaternion.Euler(0, 45, 0);
        });
        return player;
    }

    [Fact]
    public void PlayerTurnsTowardTheCameraRelativeInputAndRootMotionMovesIt()
    {
        PlayerMovement player = MakePlayer();
        Animator animator = player.GetComponent<Animator>();
        // Horizontal 1 points along the camera's right, so within 2 s the player swings to yaw 180
        // and Speed rises above 0.9.
        Host.SetAxis("Horizontal", 1);
        Host.Run(2);
        Assert.Equal(180, player.transform.eulerAngles.y, 1);
        Assert.True(animator.GetFloat("Speed") > 0.9f);

        // Releasing the axis keeps the heading, and Speed sinks below 0.1 within 1 s.
        Host.SetAxis("Horizontal", 0);
        Host.Run(1);
        Assert.Equal(180, player.transform.eulerAngles.y, 1);
        Assert.True(animator.GetFloat("Speed") < 0.1f);

        // Root motion is 0.1 along z per frame. At the 1/60 s frame the traffic checks also use,
        // 0.5 s is 30 frames, so the player ends at z 3.
        animator.deltaPosition = new Vector3(0, 0, 0.1f);
        Host.Run(0.5f);
        Near(new Vector3(0, 0, 3), player.transform.position);
    }

    [Fact]
    public void PlayerInActionFacesTheCarAndHoldsOnlyThePickedTool()
    {
        PlayerMovement player = MakePlayer();
        Animator animator = player.GetComponent<Animator>();
        // In action the player turns to the Car's 45-degree yaw even with Vertical held, and Speed
        // stays 0.
        player.StartAction();
        Host.SetAxis("Vertical", 1);
        Host.Run(1);
        Assert.Equal(45, player.transform.eulerAngles.y, 1);
        Assert.Equal(0, animator.GetFloat("Speed"));

        // Both particle systems are playing before ObjectToHand(1), which must stop them and show
        // only objects[1].
        player.spray.Play();
        player.oil.Play();
        player.ObjectToHand(1);
        Assert.False(player.objects[0].activeSelf);
        Assert.True(player.objects[1].activeSelf);
        Assert.False(player.spray.isPlaying || player.oil.isPlaying);

        animator.SetBool("OnTask", true);
        player.StopAction();
        Assert.False(animator.GetBool("OnTask"));
    }

    [Fact]
    public void TableShowsTheToolsAndZoomsWhileThePlayerIsAtIt()
    {
        Play(0);
        Table table = Find<Table>();
        PlayerMovement player = Find<PlayerMovement>();
        // Standing at the table opens the tool panel and narrows Camera.main to 20 degrees.
        // Walking back to the spawn point closes the panel and restores 45.
        player.transform.position = Scenes.TablePosition;
        Host.Run(1);
        Assert.True(table.objectUI.activeSelf);
        Assert.Equal(20, Camera.main.fieldOfView);

        player.transform.position = Scenes.SpawnPoint(0);
        Host.Run(1);
        Assert.False(table.objectUI.activeSelf);
        Assert.Equal(45, Camera.main.fieldOfView);

        // PickOjects(2) gives the player tool 2: hasObject becomes 2, and of these two tools only
        // objects[2] is shown.
        table.PickOjects(2);
        Assert.Equal(2, player.hasObject);
        Assert.True(player.objects[2].activeSelf);
        Assert.False(player.objects[3].activeSelf);
    }

    static void Finger(TouchPhase phase, float x)
    {
        // Sets one touch, finger id 1, at height 240, then runs a frame so the pads read it.
        Host.SetTouches(new Touch { fingerId = 1, position = new Vector2(x, 240), phase = phase });
        Host.Frame();
    }

    [Fact]
    public void TouchpadReportsTheDragDirectionAndTheThrowableOneGlidesOn()
    {
        CNTouchpad pad = null;
        CNThrowableTouchpad throwable = null;
        Scene(() =>
        {
            Camera camera = Make<Camera>("Touch Camera");
            camera.orthographic = true;
            pad = Make<CNTouchpad>("Touchpad");
            pad.transform.parent = camera.transform;
            throwable = Make<CNThrowableTouchpad>("Throwable Touchpad");
            throwable.transform.parent = camera.transform;
        });
        List<Vector3> moves = new List<Vector3>(), throws = new List<Vector3>();
        pad.ControllerMovedEvent += moves.Add;
        throwable.ControllerMovedEvent += throws.Add;
        // A drag from x 400 to 450 reports one move of (1, 0, 0) to each pad, and the throwable
        // pad's x axis reads 1.
        Finger(TouchPhase.Began, 400);
        Finger(TouchPhase.Moved, 450);
        Assert.Equal(new[] { new Vector3(1, 0, 0) }, moves);
        Assert.Equal(moves, throws);
        Assert.Equal(1, throwable.CurrentAxisValues.x, 4);

        // On release the plain pad's axis drops to 0. The throwable pad keeps 0.9 and glides down
        // to 0 within 1 s.
        Finger(TouchPhase.Ended, 450);
        Assert.Equal(0, pad.CurrentAxisValues.x);
        Assert.Equal(0.9f, throwable.CurrentAxisValues.x, 4);
        Host.Run(1);
        Assert.Equal(0, throwable.CurrentAxisValues.x);
    }

    static void AssertChases(Transform camera, Transform target)
    {
        // The camera should rest 6 back along the target's yaw-only forward and 1.5 up, looking at
        // the target. For First at (0, 1, 0) facing +x, that is (-6, 2.5, 0).
        Near(target.position - Quaternion.Euler(0, target.eulerAngles.y, 0) * Vector3.forward * 6 + Vector3.up * 1.5f, camera.position);
        Near((target.position - camera.position).normalized, camera.forward);
    }

    [Fact]
    public void ChaseCamerasSettleBehindAndAboveTheirTarget()
    {
        SmoothFollowArrow arrow = null;
        SmoothFollowCSharpVehicles vehicles = null;
        SmoothFollowCSharp byPref = null;
        Transform first = null, second = null;
        // Saving Vehicle as 2 makes the pref camera chase vehicles[1], which is Second.
        PlayerPrefs.SetInt("Vehicle", 2);
        Scene(() =>
        {
            first = Make("First", new Vector3(0, 1, 0)).transform;
            first.rotation = Quaternion.Euler(0, 90, 0);
            second = Make("Second", new Vector3(10, 0, 5)).transform;
            arrow = Make<SmoothFollowArrow>("Arrow Camera");
            arrow.cameraTargets = new[] { first.gameObject, second.gameObject };
            vehicles = Make<SmoothFollowCSharpVehicles>("Vehicle Camera");
            vehicles.cameraTaget = new[] { first, second };
            byPref = Make<SmoothFollowCSharp>("Camera by Vehicle pref");
            byPref.vehicles = new[] { first, second };
        });
        // Five seconds lets each camera settle to within 0.01.
        Host.Run(5);
        AssertChases(arrow.transform, first);
        AssertChases(vehicles.transform, first);
        AssertChases(byPref.transform, second);

        // In SwitchTarget and SwitchCameraTarget, 2 also selects the second entry.
        arrow.SwitchTarget(2);
        vehicles.SwitchCameraTarget(2);
        Host.Run(5);
        AssertChases(arrow.transform, second);
        AssertChases(vehicles.transform, second);
    }

    [Fact]
    public void CamScriptAimsAboveItsTargetAndFollowersLookAtTheTaggedEnds()
    {
        CamScript cam = null;
        FollowTarget follow = null;
        Target aim = null;
        Scene(() =>
        {
            cam = Make<CamScript>("Camera");
            cam.target = Make("Player", new Vector3(0, 0, 10)).transform;
            Make("End Point", new Vector3(10, 0, 0), "EndPoint");
            Make("End Position", new Vector3(0, 10, 10), "EndPosition");
            follow = Make<FollowTarget>("Follower");
            aim = Make<Target>("Aim");
        });
        Host.Run(3);
        // From the origin, CamScript aims 1 above its target at (0, 0, 10), along (0, 1, 10). The
        // follower faces the EndPoint at +x, and the aim faces EndPosition along (0, 1, 1).
        Near(new Vector3(0, 1, 10).normalized, cam.transform.forward);
        Near(Vector3.right, follow.transform.forward);
        Near(new Vector3(0, 1, 1).normalized, aim.transform.forward);
    }

    static WayPointsCSharp MakeCar(params Vector3[] waypoints)
    {
        WayPointsCSharp car = null;
        Scene(() =>
        {
            // The car gets a 1 by 1 by 1 box so trigger checks see it. Its waypoints are children
            // of one parent object.
            car = Box(Make("Car")).AddComponent<WayPointsCSharp>();
            car.targetPoints = Make("Waypoints");
            foreach (Vector3 point in waypoints) Make("Waypoint", point).transform.parent = car.targetPoints.transform;
            // waypoints is sized to the child count. loadTargets runs after the scene is built and
            // fills it from those children.
            car.waypoints = new Transform[waypoints.Length];
        });
        car.loadTargets();
        return car;
    }

    static float Step(WayPointsCSharp car)
    {
        // Distance moved along z in one frame, which for this car heading +z is its per-frame
        // speed.
        float z = car.transform.position.z;
        Host.Frame();
        return car.transform.position.z - z;
    }

    [Fact]
    public void TrafficCarSpeedsUpToItsLimitAndBrakesForHardlesAndTrucks()
    {
        WayPointsCSharp car = MakeCar(new Vector3(0, 0, 100));
        Assert.Same(car.targetPoints.transform.GetChild(0), car.waypoints[0]);
        Host.Run(1);
        // The speed is capped after the move, so each step goes at the limit plus accel * accel.
        float full = (10 + 0.8f * 0.8f) / 60;
        Assert.Equal(full, Step(car), 4);

        // An untagged box 5 ahead and 4 wide leaves the speed unchanged.
        Make("Tree", car.transform.position + new Vector3(0, 0, 5)).AddComponent<Collider>().size = new Vector3(4, 4, 1);
        Assert.Equal(full, Step(car), 4);
        // A Truck-tagged box 3 ahead cuts a step to 9/60.
        GameObject truck = Make("Truck", car.transform.position + new Vector3(0, 0, 3), "Truck");
        truck.AddComponent<Collider>().size = new Vector3(4, 4, 1);
        Assert.Equal(9f / 60, Step(car), 4);

        // A hardle that only the right ray meets brakes too.
        GameObject.Find("Tree").SetActive(false);
        truck.tag = "Hardle";
        // Shifted 0.8 right and narrowed to 0.6, the box spans x 0.5 to 1.1, clear of the line
        // straight ahead of the car at x 0. The step becomes 8.1/60.
        truck.transform.position += new Vector3(0.8f, 0, 0);
        truck.GetComponent<Collider>().size = new Vector3(0.6f, 4, 1);
        Assert.Equal(8.1f / 60, Step(car), 4);

        // So does a signal, which no ray meets.
        truck.SetActive(false);
        // The signal trigger box is placed on the car, so the next physics step reports the
        // overlap to the car's scripts.
        Host.Run(1);
        Box(Make("Signal", car.transform.position, "signal"), true);
        Host.Run(0.05f);
        Assert.True(Step(car) < 9f / 60);
    }

    [Fact]
    public void SignalsAdvanceTheWaypointAndWrapAfterTheLast()
    {
        WayPointsCSharp car = MakeCar(new Vector3(0, 0, 100), new Vector3(100, 0, 0));
        // A signal at the origin overlaps the car at once and turns it toward the second waypoint
        // at (100, 0, 0).
        Box(Make("Signal", Vector3.zero, "signal"), true);
        Host.Run(2);
        Assert.True(car.transform.forward.x > 0.9f);

        // A second signal placed on the car, now at its last waypoint, wraps it back to the first,
        // heading +z.
        Box(Make("Signal", car.transform.position, "signal"), true);
        Host.Run(3);
        Assert.True(car.transform.forward.z > 0.9f);
    }

    [Fact]
    public void PickupSpinsOnItsTickedAxisAndOnlyAVehicleHidesIt()
    {
        ObjectRotation pickup = null;
        Scene(() =>
        {
            pickup = Box(Make("Pickup"), true).AddComponent<ObjectRotation>();
            pickup.speed = 45;
            pickup.y = true;
        });
        // At 45 degrees a second about y, 1 s gives yaw 45.
        Host.Run(1);
        Near(new Vector3(0, 45, 0), pickup.transform.eulerAngles, 0.1f);

        // A Player-tagged box entering the trigger leaves the pickup shown. A Vehicle-tagged box
        // hides it.
        Box(Make("Walker", Vector3.zero, "Player"));
        Host.Run(0.1f);
        Assert.True(pickup.gameObject.activeSelf);
        Box(Make("Bus", Vector3.zero, "Vehicle"));
        Host.Run(0.1f);
        Assert.False(pickup.gameObject.activeSelf);
    }

    [Fact]
    public void CheckpointCountsOnceAndACrashIntoTheEnvironmentEndsTheGame()
    {
        GameObject checkpoint = null, car = null;
        Scene(() =>
        {
            checkpoint = Box(Make("Checkpoint"), true);
            checkpoint.AddComponent<NextPosition>();
            car = Box(Make("Car", new Vector3(0, 0, -5)));
            car.AddComponent<Trig>();
            Box(Make("Wall", new Vector3(0, 0, 5), "Environment"));
        });
        for (int pass = 0; pass < 2; pass++)
        {
            // Each pass drives into the checkpoint and back out. The 0.1 s runs let the physics
            // step see each change.
            car.transform.position = Vector3.zero;
            Host.Run(0.1f);
            car.transform.position = new Vector3(0, 0, -5);
            Host.Run(0.1f);
        }
        // NextTarget counts only once because the checkpoint hides itself, and the box of an
        // inactive object drops out of the physics checks.
        Assert.Equal(1, PlayerPrefs.GetInt("NextTarget"));
        Assert.False(checkpoint.activeSelf);
        Assert.Equal("Test", Host.Scene);

        // Driving onto the Environment-tagged wall, where neither box is a trigger, is a
        // collision: it saves Crash and loads Game Over.
        car.transform.position = new Vector3(0, 0, 5);
        Host.Run(0.1f);
        Assert.Equal("Crash", PlayerPrefs.GetString("GameOver"));
        Assert.Equal("Game Over", Host.Scene);
    }

    [Fact]
    public void LeftClickOnTheMeshFindsItsNearestVertex()
    {
        Scene(() =>
        {
            Make<Camera>("Camera", new Vector3(0, 0, -10)).tag = "MainCamera";
            GameObject wall = Make("Wall");
            wall.AddComponent<Collider>().size = new Vector3(4, 4, 0.2f);
            MeshFilter filter = wall.AddComponent<MeshFilter>();
            filter.mesh = new Mesh
            {
                vertices = new[] { new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(-1, 1, 0), new Vector3(1, 1, 0) },
                triangles = new[] { 0, 2, 1, 2, 3, 1 },
                uv = new Vector2[4]
            };
            wall.AddComponent<MeshDamageController>().concrete = filter;
        });
        // Pressing and releasing at (10, 10), off the wall, logs nothing, and the next press
        // starts fresh.
        Host.SetMouseButton(0, true, new Vector3(10, 10, 0));
        Host.Frame();
        Host.SetMouseButton(0, false, new Vector3(10, 10, 0));
        Host.Frame();
        Assert.DoesNotContain("kjkjnkj", Host.Log);

        // A press at (420, 250) casts a ray from the camera at z -10 that meets the wall's box.
        // The script then logs its line with no error lines.
        Host.SetMouseButton(0, true, new Vector3(420, 250, 0));
        Host.Frame();
        Assert.Contains("kjkjnkj", Host.Log);
        Assert.DoesNotContain(Host.Log, line => line.StartsWith("Error"));
    }

    [Fact]
    public void SpritesRescaleXForTheScreenAspect()
    {
        // At 1920 by 1080, both scripts scale x by 1.0667 and move the x position from 1 to
        // 1.0667, leaving y as it was.
        Host.SetScreen(1920, 1080);
        Transform a = null, b = null;
        Scene(() =>
        {
            Make<Camera>("Camera").tag = "MainCamera";
            a = Make<SpriteRenderer>("Sprite", Vector3.right).gameObject.AddComponent<Multires>().transform;
            b = Make<SpriteRenderer>("Button", Vector3.right).gameObject.AddComponent<MultiresolutionObject>().transform;
        });
        Host.Frame();
        foreach (Transform t in new[] { a, b })
        {
            Near(new Vector3(1.0667f, 1, 1), t.localScale, 1e-3f);
            Near(new Vector3(1.0667f, 0, 0), t.localPosition, 1e-3f);
        }
        // Another MultiScaleX multiplies x again: 1.0667 × 1.0667 ≈ 1.1378.
        MultiresolutionObject.MultiScaleX(b.gameObject);
        Assert.Equal(1.1378f, b.localPosition.x, 3);
        // getX(400) and getY(240) map to the centre of this screen, 960 and 540.
        Assert.Equal(960, Utils.getX(400), 3);
        Assert.Equal(540, Utils.getY(240), 3);
    }

    [Fact]
    public void BackKeyCountsOnItsFirstFrameOnly()
    {
        // Escape set before any frame counts as pressed. After one frame the same held key no
        // longer does.
        Host.SetKey(KeyCode.Escape, true);
        Assert.True(new Utils().isBackKeyPressed());
        Host.Frame();
        Assert.False(new Utils().isBackKeyPressed());
    }

    [Fact]
    public void AdBridgeKeepsItsFirstInstanceAndReachesTheAndroidSide()
    {
        Host.LoadScene("Splash");
        UIData first = UIData._Instance;
        UIData copy = null;
        // A second UIData made in a later scene is gone after one frame, and the Splash one
        // remains the instance.
        Scene(() => copy = Make<UIData>("UIData copy"));
        Host.Frame();
        Assert.False(copy);
        Assert.True(first);
        Assert.Same(first, UIData._Instance);

        // Each bridge call logs one Android line, in call order. ShowAdZS logs exitGame(2).
        Host.Log.Clear();
        first.ShowAd();
        first.ShowAdXX();
        first.ShowAdZS();
        first.ShowAdBN();
        first.hideAdBN();
        first.UnityStar();
        first.QuitGame();
        Assert.Equal(new[] { "Android showAdInGame()", "Android showVideoInGame()", "Android exitGame(2)", "Android showBannerInGame()",
            "Android hideBannerInGame()", "Android JavaStar()", "Android QuitGame()" }, Android());
    }

    [Fact]
    public void AdBridgeRules()
    {
        Host.LoadScene("Splash");
        UIData data = UIData._Instance;
        // SwitchPay parses its text as an integer, so "on" throws FormatException.
        data.SwitchPay("1");
        Assert.Equal(1, data.Switch);
        Assert.Throws<System.FormatException>(() => data.SwitchPay("on"));

        // isNewDay is true on its first call and false on the next.
        Assert.True(UIData.isNewDay());
        Assert.False(UIData.isNewDay());

        // Over 1000 tries, Probability(0) is never true and Probability(100) always is.
        for (int i = 0; i < 1000; i++)
        {
            Assert.False(data.Probability(0));
            Assert.True(data.Probability(100));
        }
    }

    [Fact]
    public void NoticeHidesAfterThreeSeconds()
    {
        zhonggao notice = null;
        Scene(() => notice = Make<zhonggao>("Notice"));
        // The notice is still shown at 2.9 s and hidden by 3.1 s.
        Host.Run(2.9f);
        Assert.True(notice.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(notice.gameObject.activeSelf);
    }
}
