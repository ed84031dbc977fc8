/*
 * Checks each utility component by putting it on a GameObject, setting input, screen or sensor
 * values, running frames and reading back transforms, materials, events or log lines. Many tests
 * add the component to an inactive GameObject, set its fields, then activate it, so the component
 * wakes with those fields already set. Frames(n) advances the engine, and the expectations rest on
 * its default step: a MatchCamera copy lands between 59 and 61 frames for a two-second wait.
 * Static state that one test changes, such as PauseManager handlers, is cleared at the end of that
 * test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The utility components, each on a GameObject driven frame by frame.</summary>
public class ComponentTests : EngineTest
{
	/// <summary>
	/// Only position and phase are set; every other touch field keeps its default.
	/// </summary>
	static Touch Finger(float x, float y, TouchPhase phase) { return new Touch { position = new Vector2(x, y), phase = phase }; }

	/// <summary>
	/// The parent is set before the local position so the given position is read relative to the
	/// parent. Set in the other order, it would become world-relative once the parent changed.
	/// </summary>
	static GameObject Under(Transform parent, string name, Vector3 position)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	[Fact]
	public void ContentControllersFollowTheirFlagWhenTheManagerWakes()
	{
		var shown = Make<ContentController>("Shown");
		shown.isShown = true;
		// The object starts inactive with isShown true, so only the manager's wake-up can switch
		// it on.
		shown.gameObject.SetActive(false);
		var hidden = Make<ContentController>("Hidden");
		var locked = Make<ContentController>("Locked");
		// With NotEditable hide flags this controller stays active even though its flag is false,
		// so the manager leaves such objects alone.
		locked.gameObject.hideFlags = HideFlags.NotEditable;
		// Making the controllers brings up exactly one ContentManager, and by this point it has
		// already applied every controller's flag.
		Assert.Same(ContentManager.Instance, Resources.FindObjectsOfTypeAll<ContentManager>().Single());
		Assert.True(shown.gameObject.activeSelf);
		Assert.False(hidden.gameObject.activeSelf);
		Assert.True(locked.gameObject.activeSelf);
	}

	[Fact]
	public void ATimerCountsUpAndTicksEachSecond()
	{
		var timer = Make<Timer>();
		int ticks = 0;
		timer.OnTick += () => ticks++;
		// Frames alone do not start the count; StartTimer must be called first.
		Frames(3);
		Assert.Equal(0, timer.elapsedTime);
		timer.StartTimer();
		// 62 frames land between two and three seconds, so both seconds and the OnTick count read
		// 2.
		Frames(62);
		Assert.Equal(2, timer.seconds);
		Assert.Equal(2, ticks);
		// 125.7 s reads as 2 minutes and 5 seconds. The hundredths come from the fraction, which
		// float rounding can make 69 instead of 70, hence the range.
		timer.time = 125.7f;
		Assert.Equal("02:05", timer.timeStamp);
		Assert.Equal(2, timer.minutes);
		Assert.InRange(timer.miliseconds, 69, 70);
		timer.ResetTimer();
		Assert.Equal(0, timer.elapsedTime);
	}

	[Fact]
	public void ACountdownRestartsFromItsStartAndStopsWhenTimeIsUp()
	{
		var timer = Make<Timer>();
		timer.countDown = true;
		timer.startTime = 1;
		// time is set to 9, but StartTimer resets a countdown to startTime, so it reads 1 straight
		// after.
		timer.time = 9;
		int up = 0;
		timer.OnTimeUp += () => up++;
		timer.StartTimer();
		Assert.Equal(1, timer.time);
		// 40 frames pass the one-second start. The timer must then fire OnTimeUp once, clear
		// count, and stop at or below zero.
		Frames(40);
		Assert.Equal(1, up);
		Assert.False(timer.count);
		Assert.True(timer.time <= 0);
	}

	class Pausable : IPauseable
	{
		public bool paused, broken;
		public int calls;
		public void Pause() { calls++; if (broken) throw new System.Exception(); paused = true; }
		public void Resume() { calls++; paused = false; }
	}

	[Fact]
	public void PauseManagerPausesResumesAndDropsWhatThrows()
	{
		PauseManager.isPaused = false;
		var manager = Make<PauseManager>();
		// Nothing has registered yet in this run: only this test registers.
		PauseManager.Pause();
		PauseManager.Resume();
		var good = new Pausable();
		var bad = new Pausable { broken = true };
		PauseManager.Register(good);
		PauseManager.Register(bad);
		var events = new List<string>();
		PauseManager.OnPause = () => events.Add("pause");
		PauseManager.OnResume = () => events.Add("resume");

		PauseManager.Pause();
		// The second Pause is a no-op: the events list gets a single "pause", and good is paused
		// only once.
		PauseManager.Pause();
		Assert.True(good.paused);
		Assert.True(PauseManager.isPaused);
		// bad throws during Pause, so it is dropped and the removal is logged. Resume then reaches
		// only good, leaving bad.calls at 1.
		Assert.True(Logged("Pause Manager: 1 items were removed"));
		PauseManager.Resume();
		Assert.False(good.paused);
		Assert.Equal(1, bad.calls);
		Assert.Equal(new[] { "pause", "resume" }, events);

		manager.debug = true;
		// With debug on, the manager draws a button labelled with the current pause state.
		// Clicking "Paused False" pauses again.
		GUILayout.clicked = "Paused False";
		Frames(1);
		Assert.True(PauseManager.isPaused);
		PauseManager.Deregister(good);
		PauseManager.Resume();
		// good's calls: Pause 1, Resume 2, and the debug-button pause 3. After Deregister the last
		// Resume no longer reaches it.
		Assert.Equal(3, good.calls);
		Object.Destroy(manager.gameObject);
		Frames(1);
		// The handlers are static, so they are cleared to keep later tests from logging into this
		// list.
		PauseManager.OnPause = PauseManager.OnResume = null;
	}

	[Fact]
	public void ADragSpinnerFollowsTheFingerSpinsOutAndSnapsTheNearestChild()
	{
		var camera = Make<Camera>("Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		var root = new GameObject("Spinner");
		// Both children must exist before the spinner wakes, because it reads them when the object
		// is activated.
		root.SetActive(false);
		var spinner = root.AddComponent<DragSpinner>();
		spinner.snapToNearest = true;
		spinner.dragMultiplier = 0.5f;
		Under(root.transform, "Front", new Vector3(0, 0, -2));
		Under(root.transform, "Side", new Vector3(2, 0, 0));
		root.SetActive(true);
		var events = new List<string>();
		spinner.OnDragBegin += () => events.Add("drag");
		spinner.OnDragEnd += () => events.Add("end");
		spinner.OnSpinOutBegin += () => events.Add("spin");
		spinner.OnSpinOutEnd += () => events.Add("spun");
		spinner.OnSnapBegin += () => events.Add("snap");
		spinner.OnSnapEnd += () => events.Add("snapped");

		Input.touches = new[] { Finger(100, 100, TouchPhase.Began) };
		Frames(1);
		// Ten moves of 10 px carry the finger from 100 to 200.
		for (int x = 110; x <= 200; x += 10)
		{
			Input.touches = new[] { Finger(x, 100, TouchPhase.Moved) };
			Frames(1);
		}
		Frames(3);
		// 100 px at dragMultiplier 0.5 turns the root by -50°, which reads as 310°.
		Assert.Equal(310, root.transform.localEulerAngles.y, 0);
		Input.touches = new[] { Finger(210, 100, TouchPhase.Ended) };
		Frames(1);
		// The last move was at 200 and the release at 210. Those 10 px × 0.5 give the -5 delta the
		// spin-out starts from.
		Assert.Equal(-5, spinner.GetDelta());
		Frames(60);
		// The events arrive in this order: drag end, then spin-out, then snap.
		Assert.Equal(new[] { "drag", "end", "spin", "spun", "snap", "snapped" }, events);
		Assert.Equal("Front", spinner.closestToCamera.name);
		Vector3 toChild = spinner.closestToCamera.position - root.transform.position;
		// Snapping leaves the nearest child, Front at local z -2, on the camera's side. Its
		// flattened direction from the root points along -z, toward the camera at z -10.
		Assert.Equal(0, Vector3.Angle(new Vector3(toChild.x, 0, toChild.z), Vector3.forward * -1), 0);

		Object.Destroy(root);
		Frames(1);
		Input.touches = new[] { Finger(100, 100, TouchPhase.Began) };
		Frames(1);
		Input.touches = new[] { Finger(120, 100, TouchPhase.Moved) };
		Frames(1);
		// Touches after the spinner is destroyed must not try to start a coroutine on it.
		Assert.False(Logged("Coroutine couldn't be started"));
	}

	[Fact]
	public void APhysicalCameraFollowsTheGyro()
	{
		SystemInfo.supportsGyroscope = true;
		Input.gyro.attitude = Quaternion.identity;
		var camera = Make<Camera>();
		var go = new GameObject("Rig");
		go.SetActive(false);
		var rig = go.AddComponent<PhysicalCamera>();
		rig.cameras = new[] { camera };
		rig.startOnAwake = true;
		go.SetActive(true);
		Frames(1);
		// A phone lying flat looks straight down.
		Assert.Equal(0, Vector3.Angle(new Vector3(0, -1, 0), camera.transform.forward), 1);
		Assert.True(Input.gyro.enabled);
		Frames(60);
		Vector3 before = camera.transform.forward;
		Input.gyro.attitude = Quaternion.Euler(10, 20, 30);
		Frames(1);
		// Expected local rotation: the fixed pre-rotation, then the attitude, then the flip and a
		// 90° roll, all composed in this order.
		Quaternion expected = new Quaternion(0, .7f, -.7f, 0) * Input.gyro.attitude * new Quaternion(0, 0, 1, 0) * Quaternion.Euler(0, 0, 90);
		Quaternion actual = camera.transform.localRotation;
		// |dot| over the product of norms is the cosine between the quaternions. The absolute
		// value counts q and -q as the same rotation, so 1 to three places means equal rotations.
		Assert.Equal(1, System.Math.Abs(Quaternion.Dot(expected, actual)) / System.Math.Sqrt(Quaternion.Dot(expected, expected) * Quaternion.Dot(actual, actual)), 3);
		// The velocity eases toward the heading's turn at five times the frame time.
		Vector3 turn = camera.transform.forward - before;
		Assert.InRange(Vector3.Angle(turn, rig.directionalVelocity), 0, 2);
		// Five times a frame of about 1/30 s is about 0.167, inside the 0.15–0.2 range.
		Assert.InRange(rig.directionalVelocity.magnitude / turn.magnitude, 0.15f, 0.2f);

		// Reset turns the gyro off, and the next frame turns it back on.
		rig.Reset();
		Assert.False(Input.gyro.enabled);
		Frames(1);
		Assert.True(Input.gyro.enabled);
	}

	[Fact]
	public void APhysicalCameraFollowsTheCompassWithinItsTiltLimit()
	{
		var camera = Make<Camera>();
		var go = new GameObject("Rig");
		go.SetActive(false);
		var rig = go.AddComponent<PhysicalCamera>();
		rig.cameras = new[] { camera };
		rig.maxVerticalTilt = 30;
		go.SetActive(true);
		rig.Begin();
		Input.compass.magneticHeading = 90;
		// A downward acceleration of 2 tilts the view further than maxVerticalTilt, so the pitch
		// settles at the 30° limit.
		Input.acceleration = new Vector3(0, 0, -2);
		// 300 frames let the heading ease to within 5° of the compass's 90.
		Frames(300);
		Assert.True(Input.compass.enabled);
		Assert.InRange(camera.transform.eulerAngles.y, 85, 95);
		Assert.Equal(30, camera.transform.eulerAngles.x, 0);
		rig.Stop();
		Input.compass.magneticHeading = 0;
		float heading = camera.transform.eulerAngles.y;
		// After Stop, a new heading must not move the camera.
		Frames(5);
		Assert.Equal(heading, camera.transform.eulerAngles.y);

		var empty = new GameObject("Empty");
		empty.SetActive(false);
		// An empty camera array is not accepted; waking the object logs an error.
		empty.AddComponent<PhysicalCamera>().cameras = new Camera[0];
		empty.SetActive(true);
		Assert.True(Logged("Error: PhysicalCamera requires at lease one camera target!"));
	}

	[Fact]
	public void AVideoCameraFillsTheScreenAndSetsUVsPerOrientation()
	{
		// From AutoRotation the video camera settles the screen into Portrait.
		Screen.orientation = ScreenOrientation.AutoRotation;
		var video = Make<Renderer>("Video").gameObject.AddComponent<VideoCamera>();
		int ready = 0, updates = 0;
		video.OnTextureReady += () => ready++;
		video.OnVideoFrameUpdated += () => updates++;
		video.Play();
		Frames(4);
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		// The texture size and the values below fit a 720 × 1280 portrait screen. The UV matrix's
		// 0.667 entry is 480 / 720.
		Assert.Equal(new[] { 480, 720 }, new[] { video.texture.width, video.texture.height });
		Assert.Equal(new Vector3(720, 720, 1.5f), video.transform.localScale);
		Assert.Equal(new Vector3(0, -560, 0), video.transform.localPosition);
		Assert.Equal(1, ready);
		// One OnVideoFrameUpdated per frame while playing. After the two orientation frames and
		// two more frames after the restart, the count is 8. Disabling the component then stops
		// the count there.
		Assert.Equal(4, updates);
		Material material = video.renderer.material;
		Assert.Same(video.texture, material.mainTexture);
		Assert.Equal(-1, material.GetMatrix("_Matrix")[0, 1], 3);
		Assert.Equal(0.667f, material.GetMatrix("_Matrix")[1, 0], 3);

		Screen.orientation = ScreenOrientation.LandscapeRight;
		Frames(1);
		Assert.Equal(-1, material.GetMatrix("_Matrix")[0, 0], 3);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Frames(1);
		Assert.Equal(1, material.GetMatrix("_Matrix")[0, 0], 3);
		Assert.Equal(0.667f, material.GetMatrix("_Matrix")[1, 1], 3);

		Screen.width = 1024;
		Screen.height = 768;
		video.Stop();
		// Stop releases the texture. Play builds a new one from the current screen, here 640 × 480
		// for 1024 × 768.
		Assert.Null(video.texture);
		video.Play();
		Frames(2);
		Assert.Equal(new[] { 640, 480 }, new[] { video.texture.width, video.texture.height });
		video.enabled = false;
		Frames(2);
		Assert.Equal(8, updates);
	}

	[Theory]
	[InlineData(StretchMethod.Width, 720, 1280, 720, 5)]
	[InlineData(StretchMethod.Height, 720, 1280, 3, 1280)]
	[InlineData(StretchMethod.Both, 720, 1280, 720, 1280)]
	[InlineData(StretchMethod.Fill, 720, 1280, 720, 405)]
	[InlineData(StretchMethod.Fill, 1280, 720, 720, 720)]
	public void PixelStretchScalesToTheScreen(StretchMethod method, int width, int height, float x, float y)
	{
		var go = new GameObject("Stretch");
		go.SetActive(false);
		go.transform.localScale = new Vector3(3, 5, 7);
		go.AddComponent<PixelStretch>().stretchMethod = method;
		// The component wakes with the screen's sides swapped. The real size is set only after
		// that, so the result shows the scale following later screen changes.
		Screen.width = height;
		Screen.height = width;
		go.SetActive(true);
		Screen.width = width;
		Screen.height = height;
		Frames(10);
		// z is never touched. Width keeps the original y of 5, and Height keeps the original x of
		// 3.
		Assert.Equal(new Vector3(x, y, 7), go.transform.localScale);
	}

	[Theory]
	[InlineData(TextAnchor.UpperLeft, 0, 0)]
	[InlineData(TextAnchor.UpperRight, 620, 0)]
	[InlineData(TextAnchor.MiddleCenter, 310, -615)]
	[InlineData(TextAnchor.LowerCenter, 310, -1230)]
	public void PixelAnchorPlacesItsBoxOnTheScreen(TextAnchor anchor, float x, float y)
	{
		var go = new GameObject("Anchor");
		go.SetActive(false);
		go.transform.localScale = new Vector3(100, 50, 1);
		go.transform.localPosition = new Vector3(9, 9, 4);
		go.AddComponent<PixelAnchor>().anchor = anchor;
		go.SetActive(true);
		// The starting position (9, 9) is replaced, and z of 4 is kept. On a 720 × 1280 screen
		// with a 100 × 50 box: 620 = 720 − 100, 310 = (720 − 100) / 2, −615 = −(1280 − 50) / 2,
		// and −1230 = −(1280 − 50).
		Assert.Equal(new Vector3(x, y, 4), go.transform.localPosition);
	}

	[Fact]
	public void PerlinMovementAndScaleWanderWithinTheirRangeUntilStopped()
	{
		var go = new GameObject("Wander");
		go.SetActive(false);
		go.transform.localPosition = new Vector3(10, 10, 10);
		var move = go.AddComponent<PerlinMovement>();
		var scale = go.AddComponent<PerlinScale>();
		scale.min = Vector3.zero;
		go.SetActive(true);
		var seen = new HashSet<Vector3>();
		for (int i = 0; i < 30; i++)
		{
			Frames(1);
			Vector3 p = go.transform.localPosition, s = go.transform.localScale;
			// Position wanders at most one unit from its start of 10 on each axis.
			Assert.True(p.x >= 9 && p.x <= 11 && p.y >= 9 && p.y <= 11 && p.z >= 9 && p.z <= 11, p.ToString());
			Assert.True(s.x >= 1 && s.x <= 2 && s.y >= 1 && s.y <= 2, s.ToString());
			seen.Add(p);
		}
		// More than 20 distinct positions in 30 frames shows the movement changes almost every
		// frame.
		Assert.True(seen.Count > 20);
		move.Stop();
		scale.Stop();
		Vector3 stopped = go.transform.localPosition, size = go.transform.localScale;
		Frames(5);
		Assert.Equal(stopped, go.transform.localPosition);
		Assert.Equal(size, go.transform.localScale);
	}

	[Fact]
	public void LookAtFacesItsTargetOrTheMainCamera()
	{
		var camera = Make<Camera>("Camera");
		camera.transform.position = new Vector3(0, 0, 5);
		var look = Make<LookAt>();
		Frames(1);
		// With no target, the component faces the main camera, which sits straight ahead at z 5.
		Assert.Equal(Vector3.forward, look.transform.forward);

		var target = new GameObject("Target").transform;
		target.position = new Vector3(5, 0, 0);
		look.target = target;
		look.frameSkip = 3;
		Frames(1);
		// With frameSkip 3 the first frame after the change still looks ahead. The turn toward the
		// target at x 5 shows up on the second.
		Assert.Equal(Vector3.forward, look.transform.forward);
		Frames(1);
		Assert.Equal(Vector3.right, look.transform.forward);
	}

	[Fact]
	public void MatchCameraCopiesTheTargetAfterTwoSeconds()
	{
		var target = Make<Camera>("Target");
		target.fieldOfView = 35;
		var projection = new Matrix4x4();
		projection[0, 0] = 2;
		target.projectionMatrix = projection;
		var go = new GameObject("Copy");
		go.SetActive(false);
		Camera camera = go.AddComponent<Camera>();
		go.AddComponent<MatchCamera>().targetCamera = target;
		go.SetActive(true);
		Frames(59);
		// At 59 frames the copy still has the default field of view of 60. By 61 frames, past two
		// seconds, it has taken 35 and the projection matrix.
		Assert.Equal(60, camera.fieldOfView);
		Frames(2);
		Assert.Equal(35, camera.fieldOfView);
		Assert.Equal(2, camera.projectionMatrix[0, 0]);
	}

	[Fact]
	public void ScrollUVMovesTheOffsetWhileTheRendererIsOn()
	{
		var renderer = Make<Renderer>();
		renderer.materials = new[] { new Material(), new Material() };
		var scroll = renderer.gameObject.AddComponent<ScrollUV>();
		scroll.materialIndex = 1;
		scroll.uvAnimationRate = new Vector2(3, 0);
		// Ten frames of 0.1 s at rate 3 move the offset by 3, and only on material index 1.
		Frames(10, 0.1f);
		Assert.Equal(new Vector2(3, 0), renderer.materials[1].GetTextureOffset("_MainTex"));
		Assert.Equal(Vector2.zero, renderer.materials[0].GetTextureOffset("_MainTex"));
		renderer.enabled = false;
		Frames(10, 0.1f);
		// With the renderer off, the offset stays where it was.
		Assert.Equal(new Vector2(3, 0), renderer.materials[1].GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void RenderQueueSetterSetsTheFirstMaterialThenEvery()
	{
		var go = new GameObject("Queued");
		go.SetActive(false);
		go.AddComponent<Renderer>().sharedMaterials = new[] { new Material(), new Material() };
		var setter = go.AddComponent<RenderQueueSetter>();
		setter.queue = RenderQueue.Transparent;
		setter.offset = 5;
		go.SetActive(true);
		// Transparent is 3000, and the offset 5 gives 3005 on the first material only. The second
		// keeps the default 2000 until SetRenderQueue applies the queue to every material.
		Assert.Equal(new[] { 3005, 2000 }, go.GetComponent<Renderer>().sharedMaterials.Select(m => m.renderQueue));
		setter.SetRenderQueue();
		Assert.Equal(new[] { 3005, 3005 }, go.GetComponent<Renderer>().sharedMaterials.Select(m => m.renderQueue));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ToggleRenderersTurnsChildrenOnOnceThenGoes(bool enableOnAwake)
	{
		var go = new GameObject("Holder");
		go.SetActive(false);
		var toggle = go.AddComponent<ToggleRenderers>();
		toggle.enableOnAwake = enableOnAwake;
		Renderer child = Under(go.transform, "Child", Vector3.zero).AddComponent<Renderer>();
		child.enabled = false;
		go.SetActive(true);
		Frames(1);
		Assert.Equal(enableOnAwake, child.enabled);
		// With enableOnAwake true, the child renderer is switched on and the component removes
		// itself. With false, both stay as they are.
		Assert.Equal(enableOnAwake, go.GetComponent<ToggleRenderers>() == null);
	}

	[Fact]
	public void DestroyOnAwakeAndOnDeviceRemoveTheirObjectAndChildren()
	{
		var doomed = Make<DestroyOnAwake>().gameObject;
		var child = Under(doomed.transform, "Child", Vector3.zero);
		var device = Make<DestroyOnDevice>().gameObject;
		Assert.False(doomed == null);
		Frames(1);
		// Destroying the object also takes its children.
		Assert.True(doomed == null && child == null && device == null);
		Application.isEditor = true;
		device = Make<DestroyOnDevice>().gameObject;
		Frames(1);
		// In the editor, DestroyOnDevice keeps its object.
		Assert.False(device == null);
	}

	[Fact]
	public void DefaultMobileSettingsSetTheFrameRateAndKeepTheScreenOn()
	{
		Make<DefaultMobileSettings>();
		Assert.Equal(24, Application.targetFrameRate);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Theory]
	[InlineData(40, true)]
	[InlineData(20, false)]
	public void HeldFingersFireOnlyWhenHeldForTheirTime(int frames, bool fired)
	{
		var detector = Make<HeldFingersDetector>();
		detector.requiredFingersCount = 2;
		detector.holdTime = 1;
		int held = 0;
		System.Action<int> handler = n => held = n;
		HeldFingersDetector.OnFingersHeld += handler;
		Input.touches = new[] { Finger(1, 1, TouchPhase.Began), Finger(9, 9, TouchPhase.Began) };
		Frames(1);
		for (int i = 0; i < frames; i++)
		{
			Input.touches = new[] { Finger(1, 1, TouchPhase.Stationary), Finger(9, 9, TouchPhase.Stationary) };
			Frames(1);
		}
		Input.touches = new[] { Finger(1, 1, TouchPhase.Ended), Finger(9, 9, TouchPhase.Stationary) };
		// Lifting one finger ends the hold. The 20 frames after it show no late firing for the
		// 20-frame hold shorter than one second.
		Frames(20);
		// The event is static, so the handler is removed before asserting.
		HeldFingersDetector.OnFingersHeld -= handler;
		Assert.Equal(fired ? 2 : 0, held);
	}

	[Fact]
	public void AnimationEventsReachSubscribersWithTheirObject()
	{
		var broadcaster = Make<AnimationEventBroadcaster>("Door");
		var heard = new List<string>();
		broadcaster.OnBroadcastedString += (go, s) => heard.Add(go.name + " " + s);
		broadcaster.OnBroadcastedFloat += (go, f) => heard.Add(go.name + " " + f);
		broadcaster.SendMessage("BroadcastString", "opened");
		broadcaster.debug = true;
		broadcaster.SendMessage("BroadcastFloat", 0.5f);
		Assert.Equal(new[] { "Door opened", "Door 0.5" }, heard);
		// The debug log is written only once debug is set, so only the float event is logged.
		Assert.True(Logged("Broadcasting animation event: 0.5 from Door"));
	}

	[Fact]
	public void ThePlayerBlinksOnItsAnimationEvent()
	{
		var player = Make<PlayerAnimationController>();
		player.faceParts = player.gameObject.AddComponent<Animator>();
		player.SendMessage("MainBlink");
		Assert.True(player.faceParts.GetBool("Blink"));
	}

	[Fact]
	public void DebugLogRedirectShowsTheLogOnceOpened()
	{
		Make<DebugLogRedirect>();
		Debug.Log("first line");
		Frames(1);
		// Logged lines stay hidden behind the "+" button until it is clicked.
		Assert.Equal(new[] { "+" }, GUILayout.labels);
		GUILayout.clicked = "+";
		Frames(1);
		Assert.Equal(new[] { "+", "first line\n" }, GUILayout.labels);
	}

	[Theory]
	[InlineData(SystemLanguage.SerboCroatian, "Serbian")]
	[InlineData(SystemLanguage.German, "English")]
	public void LanguageSetFollowsTheSystemLanguage(SystemLanguage language, string expected)
	{
		Application.systemLanguage = language;
		Make<LanguageSet>();
		// SerboCroatian maps to Serbian, and any other language here falls back to English.
		Assert.Equal(expected, Localization.instance.currentLanguage);
	}

	[Fact]
	public void LocalizationToggleCyclesTheLanguagesOnItsKey()
	{
		var localization = Make<Localization>();
		localization.languages = new[] { "English", "Serbian", "French" }.Select(n => new TextAsset(n) { name = n }).ToArray();
		localization.currentLanguage = "Serbian";
		Make<LocalizationToggle>();
		var seen = new List<string>();
		for (int i = 0; i < 3; i++)
		{
			Input.PressKey(KeyCode.L);
			Frames(1);
			seen.Add(Localization.instance.currentLanguage);
		}
		// Starting from Serbian, each L press moves one step and wraps from the last entry back to
		// the first.
		Assert.Equal(new[] { "French", "English", "Serbian" }, seen);
	}
}
