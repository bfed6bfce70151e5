/*
 * Builds every scene of the build list in code. Register fixes the order. Each builder uses the
 * small helpers to create objects at world positions, attach components and fill their public
 * fields, and leaves cameras, level stages and help panels inactive where it says so. Placeholder
 * textures, clips and labels carry only a name. Shared objects such as the explosion and the shot
 * text are registered through Engine.Prefab and handed to the components that use them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The build list, as Unity's build settings would list it, and each scene built in code as its
/// scene file would hold it: objects, components, inspector values, placeholder art and sounds.
/// </summary>
public static class Scenes
{
	public static void Register ()
	{
		Engine.Reset();
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("Game", Game);
		// Each hunt level sits right after its own loading entry (3 before 4, 5 before 6), and
		// Game sits right after the first one (1 before 2). LoadingScript loads loadedLevel + 1
		// and Pause.Restart loads loadedLevel - 1, so a scene inserted between such a pair breaks
		// both.
		Engine.AddScene("Loading", HuntLoading);
		Engine.AddScene("Level_1", Hunt);
		Engine.AddScene("Loading", HuntLoading);
		Engine.AddScene("Level_2", Hunt);
		Engine.AddScene("Fire", Fire);
		Engine.AddScene("Excavator", Excavator);
	}

	/// <summary>
	/// The parent is set before the position, and the position is in world space, so every
	/// coordinate passed here is a world coordinate even for children: the Hook at (30, 8, 35) lies
	/// 10 m behind the Arm at (30, 8, 45).
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	static Texture2D Art (string name)
	{
		return new Texture2D(1, 1) { name = name };
	}

	static AudioClip Sound (string name)
	{
		return new AudioClip { name = name };
	}

	static Text Label (string name)
	{
		return new GameObject(name).AddComponent<Text>();
	}

	/// <summary>
	/// centerY raises the box so that its bottom sits on the object's origin when centerY is half
	/// of y. The truck's 1.25 and 2.5 span 0 to 2.5, a zone's 2 and 4 span 0 to 4, and the ground's
	/// -0.5 and 1 put its top at 0.
	/// </summary>
	static BoxCollider Box (GameObject go, float centerY, float x, float y, float z, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, centerY, 0);
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Zones are triggers tagged Target, the tag CanControlScript.OnTriggerEnter checks for; width
	/// runs along x and length along z.
	/// </summary>
	static GameObject Zone (string name, Transform parent, float x, float z, float width, float length)
	{
		GameObject zone = Make(name, parent, x, 0, z);
		zone.tag = "Target";
		Box(zone, 2, width, 4, length, true);
		return zone;
	}

	/// <summary>
	/// The camera has no parent and starts inactive; its SmoothFollowBB moves it toward the target.
	/// </summary>
	static GameObject Follower (string name, Transform target, float x, float y, float z)
	{
		GameObject cam = Make(name, null, x, y, z);
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollowBB>().target = target;
		cam.SetActive(false);
		return cam;
	}

	static void MainMenu ()
	{
		GameObject menu = new GameObject("MainMenu");
		menu.AddComponent<AudioSource>();
		HTC_MainMenu script = menu.AddComponent<HTC_MainMenu>();
		script.screenBG = Art("screenBG");
		script.messageBG = Art("messageBG");
		script.clickFX = Sound("click");
		script.backFX = Sound("back");
		new GameObject("AdCallerObject").AddComponent<AdCallerScript>();
		new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
	}

	static void Loading ()
	{
		HTC_LoadingScreen loading = new GameObject("LoadingScreen").AddComponent<HTC_LoadingScreen>();
		loading.missionText = Label("MissionText").gameObject;
		loading.timeLimit = Label("TimeLimit");
		loading.missionObjectives = Label("MissionObjectives");
	}

	static void HuntLoading ()
	{
		new GameObject("LoadingScript").AddComponent<LoadingScript>().missionObjective = Label("MissionObjective");
	}

	/// <summary>
	/// The cargo level. Y is up; the truck and the heli face +Z. The heli starts 12 m short of the
	/// first container, its target zone 20 m beyond; the crane's magnet hangs over the first closed
	/// container position, and the ship's zone lies a 60 degree turn to the left.
	/// </summary>
	static void Game ()
	{
		new GameObject("AccelerometerCalibrator").AddComponent<AccelerometerCalibrator>();
		GameObject plane = new GameObject("plane");
		HTC_LevelControl control = plane.AddComponent<HTC_LevelControl>();
		HTC_LevelScript level = plane.AddComponent<HTC_LevelScript>();
		Pause pause = plane.AddComponent<Pause>();
		HTC_Timer timer = plane.AddComponent<HTC_Timer>();
		HTC_Help help = plane.AddComponent<HTC_Help>();
		level.blackT = pause.blackT = Art("black");
		help.plane = plane;
		timer.objectiveText = Label("Objective").gameObject;

		control.truckParent = Make("truckParent", null, -40, 0, 0);
		GameObject truck = Make("truck", control.truckParent.transform, -40, 0, 0);
		truck.AddComponent<CanControlScript>();
		Box(truck, 1.25f, 2.5f, 2.5f, 6, false);
		GameObject trailer = Make("trailer", control.truckParent.transform, -40, 0, -8);
		// The two vertices give mesh bounds of x -1 to 1, y 0 to 3 and z -3 to 3, a 2 by 3 by 6
		// box.
		trailer.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(-1, 0, -3), new Vector3(1, 3, 3) } };
		trailer.AddComponent<RotatePivot180>();
		control.truck = truck.transform;
		control.trailer = trailer.transform;
		control.truckParent.SetActive(false);
		control.truckCam = Follower("truckCam", truck.transform, -40, 6, -12);
		// The opened container stands 20 m ahead of the truck along +Z, with its 3 by 5
		// ContainerInside zone at the same spot.
		control.openedContainer = Make("openedContainer", null, -40, 0, 20);
		Zone("ContainerInside", control.openedContainer.transform, -40, 20, 3, 5);
		control.openedContainer.SetActive(false);

		GameObject heli = Make("heli", null, 0, 10, 0);
		heli.tag = "Player";
		heli.AddComponent<HeliController>();
		heli.AddComponent<RadarSystem>();
		heli.AddComponent<DamageManager>().Effect = Engine.Prefab(new GameObject("Explosion"));
		heli.AddComponent<FlightOnHit>().SoundOnHit = new[] { Sound("crash") };
		Box(heli, 0, 3, 2, 8, false);
		// The heli's Magnet is a trigger 4 m below it (y 6 under y 10); setting tag on the
		// returned collider sets the tag of its object.
		Box(Make("Magnet", heli.transform, 0, 6, 0), 0, 2, 1, 2, true).tag = "Magnet";
		Make("DummyTruckPos", heli.transform, 0, 3, 0);
		heli.SetActive(false);
		control.heli = heli;
		control.heliCam = Follower("heliCam", heli.transform, 0, 16, -12);

		control.crane = Make("crane", null, 30, 0, 45);
		control.crane.tag = "Crane";
		GameObject arm = Make("Arm", control.crane.transform, 30, 8, 45);
		arm.tag = "Arm";
		arm.transform.rotation = Quaternion.Euler(-90, 0, 0);
		arm.AddComponent<AudioSource>().clip = Sound("craneEngine");
		CraneControls controls = arm.AddComponent<CraneControls>();
		controls.audio2 = arm.AddComponent<AudioSource>();
		controls.audio2.clip = Sound("craneTurn");
		controls.magnetFX = Sound("magnetMove");
		GameObject hook = Make("Hook", arm.transform, 30, 8, 35);
		hook.transform.rotation = Quaternion.Euler(180, 0, 0);
		controls.rope = Make("Rope", hook.transform, 30, 8, 35);
		// The magnet hangs 3 m below the hook (y 5 under y 8), the same 3 that is given as
		// magnetInitialPosY and ropeInitialScaleY.
		controls.craneMagnet = Make("CraneMagnet", hook.transform, 30, 5, 35);
		// A world identity rotation undoes the hook's 180 degree flip, so the magnet stays
		// upright.
		controls.craneMagnet.transform.rotation = Quaternion.identity;
		controls.magnetInitialPosY = 3;
		controls.magnetMaxPosY = 6;
		controls.ropeInitialScaleY = 3;
		controls.ropeMaxScaleY = 6;
		controls.craneMagnet.AddComponent<CraneMagnet>();
		Box(controls.craneMagnet, 0, 2, 1, 2, false);
		GameObject magnetTrigger = Make("MagnetTrigger", controls.craneMagnet.transform, 30, 5, 35);
		magnetTrigger.tag = "Magnet";
		// The trigger is 2.4 m square against the magnet body's 2 m, so it reaches 0.2 m past the
		// body on each side.
		Box(magnetTrigger, 0, 2.4f, 1, 2.4f, true);
		Make("DummyTruckPos", magnetTrigger.transform, 30, 2, 35);
		control.crane.SetActive(false);
		control.craneCam = Make("craneCam", null, 40, 10, 30);
		control.craneCam.AddComponent<Camera>();
		CraneCameraScript craneView = control.craneCam.AddComponent<CraneCameraScript>();
		craneView.target = arm.transform;
		craneView.lookAtObject = controls.craneMagnet.transform;
		craneView.distance = 14;
		craneView.height = 6;
		craneView.camPositions = new[] { Make("CraneView1", null, 30, 30, 20).transform, Make("CraneView2", null, 10, 12, 40).transform, Make("CraneView3", null, 45, 6, 30).transform };
		control.craneCam.SetActive(false);
		// Like every closed position, the ship zone lies 10 m from the crane's base on the ground,
		// the hook's distance from the arm: (38.66 - 30, 40 - 45) is (8.66, -5), length 10.
		control.shipGlow = Zone("ShipZone", null, 38.66f, 40, 6, 6);
		control.shipGlow.SetActive(false);
		// The order truck, heli, arm matches the order of the help panels and texts below.
		help.players = new[] { truck, heli, arm };

		// Seen from the crane's base, the four closed positions step 40 degrees apart at 10 m:
		// offsets (0, -10), (-6.43, -7.66), (-9.85, -1.74) and (-8.66, 5).
		float[] closedX = { 30, 23.57f, 20.15f, 21.34f }, closedZ = { 35, 37.34f, 43.26f, 50 };
		for(int i = 0; i < 4; i++)
		{
			// Containers alternate sides along x: (i + 1) / 2 is 0, 1, 1, 2, so they stand at x 0,
			// -12, 12 and -24, all at z 12.
			GameObject box = Make("Container" + (i + 1), null, (i % 2 == 0 ? 1 : -1) * 12 * ((i + 1) / 2), 0, 12);
			box.tag = "Container";
			box.AddComponent<Rigidbody>();
			box.AddComponent<AudioSource>();
			DummyTruckScript dummy = box.AddComponent<DummyTruckScript>();
			dummy.boxCollider = Box(box, 1.25f, 3, 2.5f, 6, false);
			// The raycast point is 0.25 m above the ground at the container's own x.
			dummy.raycastPoint = Make("RaycastPoint", box.transform, box.transform.position.x, 0.25f, 12).transform;
			dummy.attachFX = Sound("attach");
			box.SetActive(false);
			control.container[i] = box;
			// Each drop zone shares its container's x and lies 20 m beyond it at z 32, 8 m wide
			// and 10 m long.
			control.containerPoint[i] = Zone("ContainerPoint" + (i + 1), null, box.transform.position.x, 32, 8, 10);
			control.containerPoint[i].SetActive(false);
			level.closedContainerPos[i] = Make("ClosedPosition" + (i + 1), null, closedX[i], 0, closedZ[i]).transform;
		}

		// The building's 20 m tall box rests on the ground 20 m behind the origin; the ground box
		// is 400 m square with its top at 0.
		Box(Make("Building", null, 0, 0, -20), 10, 12, 20, 4, false).tag = "Scene";
		Box(Make("Ground", null, 0, 0, 0), -0.5f, 400, 1, 400, false);
		control.bgBars = new GameObject("bgBars");
		GUITexture bars = control.bgBars.AddComponent<GUITexture>();
		bars.texture = Art("bgBars");
		// The bar spans the full screen width and 5% of its height, both measured when the scene
		// is built.
		bars.pixelInset = new Rect(0, 0, Screen.width, Screen.height * 0.05f);
		control.bgBars.SetActive(false);

		string[] helpLines = {
			"Drive the truck with the arrow buttons and park it inside the opened container.",
			"Tilt to fly and turn, UP and DOWN to climb; open the MAGNET and come down slowly onto a container.",
			"LEFT and RIGHT turn the crane, UP and DOWN move the magnet; carry each container to the ship." };
		// Each help panel holds one label as its child and starts hidden; index i matches
		// helpLines[i] and players[i].
		for(int i = 0; i < 3; i++)
		{
			help.panels[i] = new GameObject("HelpPanel" + (i + 1));
			Text line = Label("HelpText" + (i + 1));
			line.text = helpLines[i];
			line.transform.parent = help.panels[i].transform;
			help.panels[i].SetActive(false);
		}

		GameObject mainCamera = Make("Main Camera", null, 0, 40, -40);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		LODcam lod = mainCamera.AddComponent<LODcam>();
		lod.lodDistances[8] = 150;
		lod.lodDistances[9] = 60;
	}

	/// <summary>
	/// A hunt level. The gun's camera looks along +Z at the target deer 20 m away, which faces +X
	/// and flees that way; a second deer walks 15 m to the left.
	/// </summary>
	static void Hunt ()
	{
		new GameObject("AccelerometerCalibrator").AddComponent<AccelerometerCalibrator>();
		new GameObject("GAv3").AddComponent<GoogleAnalyticsV3>();
		GameObject control = new GameObject("GamePlayControl");
		control.AddComponent<AudioSource>();
		GamePlayScript game = control.AddComponent<GamePlayScript>();
		// Only one animal must die, and only Deer1 is built as the target.
		game.animalsToKill = 1;
		game.blackBG = Art("blackBG");
		game.runActiveFX = Sound("runActive");
		game.levelClearFX = Sound("levelClear");
		game.gameOverFX = Sound("gameOver");
		game.pauseButtonT = new GameObject("PauseButton").AddComponent<GUITexture>();
		game.pauseButtonT.texture = Art("pauseButton");
		game.pauseButtonT.pixelInset = new Rect(Screen.width * 0.01f, Screen.height * 0.85f, Screen.height * 0.12f, Screen.height * 0.12f);
		GameObject canvas = new GameObject("Canvas");
		GameObject shotText = Engine.Prefab(Label("ShotText").gameObject);

		GameObject gun = Make("GunCamera", null, 0, 1.5f, 0);
		gun.AddComponent<Camera>();
		gun.AddComponent<Gun>();

		// Deer1 has one walk point at (3, 20) and runs to (20, 20) and then to (40, 20), its
		// escape; Deer2's pairs give it two walk points and two run points.
		Deer("Deer1", true, 0, 20, 90, new[] { 3f, 20 }, new[] { 20f, 20, 40, 20 }, canvas, shotText);
		Deer("Deer2", false, -15, 25, 0, new[] { -15f, 45, -13, 5 }, new[] { -30f, 40, -50, 60 }, canvas, shotText);
	}

	/// <summary>
	/// A deer: points are given as x, z pairs; its last running point is an escape (FinalPoint).
	/// </summary>
	static void Deer (string name, bool target, float x, float z, float turn, float[] walk, float[] run, GameObject canvas, GameObject shotText)
	{
		GameObject deer = Make(name, null, x, 0, z);
		deer.transform.rotation = Quaternion.Euler(0, turn, 0);
		deer.AddComponent<NavMeshAgent>().speed = 2;
		Animation clips = deer.AddComponent<Animation>();
		// Every clip name used by the pose arrays below is added here, each as an empty clip.
		foreach(string clip in new[] { "DeerIdle", "DeerWalk", "DeerLook", "DeerSprint", "DeerDeath", "DeerRunDeath", "DeerShot", "DeerTurnLeft", "DeerTurnRight" })
			clips.AddClip(new AnimationClip(), clip);
		deer.AddComponent<AudioSource>();
		AnimalBehavior animal = deer.AddComponent<AnimalBehavior>();
		animal.thisIsTarget = target;
		animal.runningSpeed = 8;
		animal.idlePose = new[] { "DeerIdle" };
		animal.walkPose = new[] { "DeerWalk" };
		animal.lookPose = new[] { "DeerLook" };
		animal.runPose = new[] { "DeerSprint" };
		animal.deathPose = new[] { "DeerDeath", "DeerRunDeath" };
		animal.shotPose = new[] { "DeerShot" };
		animal.turnLeftPose = new[] { "DeerTurnLeft" };
		animal.turnRightPose = new[] { "DeerTurnRight" };
		animal.runDeathPose = new[] { "DeerRunDeath" };
		animal.cryFX = Sound("cry");
		animal.dieFX = Sound("die");
		animal.fallFX = Sound("fall");
		animal.canvas = canvas;
		animal.shotText = shotText;
		// The body capsule reaches up to 1 + 2.6 / 2 = 2.3 m and the head sphere starts at 2.7 -
		// 0.4 = 2.3 m, so the two meet without overlapping. Gun.Shoot tells a head hit from a body
		// hit by which of these two colliders the ray struck.
		animal.myBody = deer.AddComponent<CapsuleCollider>();
		animal.myBody.center = new Vector3(0, 1, 0);
		animal.myBody.radius = 0.7f;
		animal.myBody.height = 2.6f;
		animal.myHead = deer.AddComponent<SphereCollider>();
		animal.myHead.center = new Vector3(0, 2.7f, 0);
		animal.myHead.radius = 0.4f;
		// The shot text point is 4 m above the deer's start and is a child of the deer, so it
		// moves with it.
		animal.shotTextPoints = new[] { Make(name + "ShotTextPoint", deer.transform, x, 4, z).transform };
		// Values are read as x, z pairs; integer division drops a trailing odd value, so { 3f, 20
		// } makes one point.
		animal.walkPoints = new Transform[walk.Length / 2];
		for(int i = 0; i < walk.Length / 2; i++)
			animal.walkPoints[i] = Make(name + "WalkPoint" + (i + 1), null, walk[2 * i], 0, walk[2 * i + 1]).transform;
		animal.runningPoints = new Transform[run.Length / 2];
		for(int i = 0; i < run.Length / 2; i++)
			animal.runningPoints[i] = Make(name + "RunPoint" + (i + 1), null, run[2 * i], 0, run[2 * i + 1]).transform;
		// The run array must hold at least one pair, or this index is -1.
		animal.runningPoints[run.Length / 2 - 1].gameObject.AddComponent<FinalPoint>();
	}

	/// <summary>
	/// The emitter takes its parent's x and z with its own world height y, and emits between half
	/// of emission and emission: OuterCore gets 40 to 80.
	/// </summary>
	static ParticleEmitter Emitter (string name, Transform parent, float y, float emission, float size)
	{
		ParticleEmitter emitter = Make(name, parent, parent.position.x, y, parent.position.z).AddComponent<ParticleEmitter>();
		emitter.minEmission = emission / 2;
		emitter.maxEmission = emission;
		emitter.maxSize = size;
		return emitter;
	}

	/// <summary>
	/// A fire 10 m ahead, and a hose tagged "Water" whose emitting spray overlaps it from the start.
	/// </summary>
	static void Fire ()
	{
		GameObject fire = Make("Fire", null, 0, 0, 10);
		fire.AddComponent<AudioSource>();
		Box(fire, 1.5f, 3, 3, 3, false);
		FireScript script = fire.AddComponent<FireScript>();
		script.outerCore = Emitter("OuterCore", fire.transform, 1, 80, 2).gameObject;
		script.innerCore = Emitter("InnerCore", fire.transform, 1, 40, 1).gameObject;
		script.smoke = Emitter("Smoke", fire.transform, 5, 20, 4).gameObject;
		GameObject hose = Make("Hose", null, 0, 1, 7);
		hose.tag = "Water";
		hose.AddComponent<ParticleEmitter>();
		// The fire's box spans 0 to 3 m high and z 8.5 to 11.5, and the hose's 4 m long trigger at
		// z 7 spans z 5 to 9, so the two overlap by 0.5 m.
		Box(hose, 0, 1, 1, 4, true);
	}

	/// <summary>
	/// The machine at the root, its three camera points, and the camera under it.
	/// </summary>
	static void Excavator ()
	{
		GameObject machine = new GameObject("Excavator");
		GameObject cam = Make("ExcavCamera", machine.transform, 0, 5, -10);
		cam.AddComponent<Camera>();
		cam.AddComponent<ExcavCam>().excavCamPoints = new[] {
			Make("CamPoint1", machine.transform, 0, 5, -10).transform,
			Make("CamPoint2", machine.transform, 10, 4, 0).transform,
			Make("CamPoint3", machine.transform, -6, 12, 6).transform };
	}
}
