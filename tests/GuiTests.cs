/*
 * Tests the GUI layer by building panels, fill tweens and buttons in code, sending the input
 * messages directly and stepping the engine frame by frame. The panel tests go through the static
 * GuiManager calls and check panel visibility, collider activity, tween values and callbacks. The
 * button tests share one builder whose fields and event list each test then inspects. Timings rest
 * on Frames stepping 1/30 s per frame, so 15 frames make half a second.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class CountingPanel : GenericPanel
{
	/// <summary>
	/// Counts OnHidden calls, so a test can tell which panels a hide actually reached.
	/// </summary>
	public int hides;

	protected override void OnHidden() { hides++; }
}

public class GuiTests : EngineTest
{
	static T Child<T>(Transform parent, string name = "Child") where T : Component
	{
		// The new object is parented but left active, so its component wakes at once.
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	static TweenFill Fill(Transform parent, int group, float from = 0, float to = 1)
	{
		var go = new GameObject("Fill");
		go.transform.parent = parent;
		// Set up while inactive and activated only after group, duration and range are in place,
		// so the tween is never enabled with default fields.
		go.SetActive(false);
		go.AddComponent<UISprite>().type = UISprite.Type.Filled;
		TweenFill fill = go.AddComponent<TweenFill>();
		fill.tweenGroup = group;
		fill.duration = 0.5f;
		fill.from = from;
		fill.to = to;
		go.SetActive(true);
		return fill;
	}

	// Panels are built under the manager, then the manager wakes and catalogs them.
	static CountingPanel[] Panels(int count, System.Action<Transform> build = null)
	{
		var gui = new GameObject("GUI");
		gui.SetActive(false);
		gui.AddComponent<GuiManager>();
		var panels = new CountingPanel[count];
		for (int i = 0; i < count; i++)
		{
			// Panel 2 goes into group "extra" and the others into "main". Each panel gets a
			// BoxCollider child, which the activation test reads.
			panels[i] = Child<CountingPanel>(gui.transform, "Panel" + i);
			panels[i].index = i;
			panels[i].group = i == 2 ? "extra" : "main";
			Child<BoxCollider>(panels[i].transform);
			if (build != null) build(panels[i].transform);
		}
		gui.SetActive(true);
		return panels;
	}

	static bool[] Shown(GenericPanel[] panels) { return panels.Select(p => p.IsActive).ToArray(); }

	[Fact]
	public void TheManagerShowsHidesSolosAndHidesLastOrAll()
	{
		GenericPanel[] p = Panels(3);
		Assert.Equal(new[] { false, false, false }, Shown(p));
		GuiManager.ShowPanel(p[0]);
		GuiManager.ShowPanel(1);
		// ShowPanel takes either a panel or its index.
		Assert.Equal(new[] { true, true, false }, Shown(p));
		GuiManager.SoloPanel(p[2]);
		Assert.Equal(new[] { false, false, true }, Shown(p));
		// SoloPanel hid panels 0 and 1, so the last shown panel, and the only one visible, is 2.
		GuiManager.HideLastPanel();
		Assert.Equal(new[] { false, false, false }, Shown(p));
		GuiManager.ShowPanel(0);
		GuiManager.ShowPanel(2);
		GuiManager.HidePanel(2);
		Assert.Equal(new[] { true, false, false }, Shown(p));
		GuiManager.HideAllPanels();
		Assert.Equal(new[] { false, false, false }, Shown(p));
	}

	[Fact]
	public void TheManagerActivatesAndDeactivatesByPanelIndexAndGroup()
	{
		GenericPanel[] p = Panels(3);
		foreach (GenericPanel panel in p) GuiManager.ShowPanel(panel);
		// Reads the enabled flag of each panel's single collider child.
		System.Func<bool[]> live = () => p.Select(x => x.GetComponentsInChildren<Collider>().Single().enabled).ToArray();
		GuiManager.DeactivateAllPanels();
		Assert.Equal(new[] { false, false, false }, live());
		GuiManager.ActivatePanelGroup("main");
		// Panel 2 is in group "extra", so activating "main" leaves it off.
		Assert.Equal(new[] { true, true, false }, live());
		GuiManager.DeactivatePanelIndex(1);
		GuiManager.ActivatePanelIndex(2);
		Assert.Equal(new[] { true, false, true }, live());
		GuiManager.DeactivatePanelGroup("main");
		GuiManager.DeactivatePanel(p[2]);
		Assert.Equal(new[] { false, false, false }, live());
		GuiManager.ActivatePanel(p[1]);
		GuiManager.ActivateAllPanels();
		Assert.Equal(new[] { true, true, true }, live());
	}

	[Fact]
	public void TweensShowAPanelInteractiveWhenDoneAndHideItAtTheEnd()
	{
		TweenFill fill = null, other = null;
		GuiButton inner = null;
		// The first panel also holds an ignored group -1 and a button's quicker tween; the second
		// stays hidden.
		CountingPanel[] p = Panels(2, t =>
		{
			TweenFill first = Fill(t, 1);
			// The callback runs for every panel. Only the first call sees fill as null, so panel 0
			// gets the extra tweens and panel 1 gets a single group-1 fill.
			if (fill != null) return;
			fill = first;
			other = Fill(t, 2);
			Fill(t, -1);
			inner = Child<GuiButton>(t, "Button");
			Fill(inner.transform, 1).duration = 0.1f;
		});
		CountingPanel panel = p[0];
		var completed = new List<Visibility>();
		panel.OnTweenComplete += completed.Add;

		GuiManager.ShowPanel(panel, 1);
		// The press arrives while the panel is still animating and not interactive.
		inner.SendMessage("OnPress", true);
		Assert.False(panel.IsInteractive);
		Assert.Equal(TweenActivity.Animating, panel.tweenActivity);
		Frames(10);
		// 10 frames are about 0.333 s of the 0.5 s tween, so the fill is at 0.67.
		Assert.Equal(0.67f, fill.fill, 2);
		// The group-2 tween is outside the group being shown, so it sits at its end value.
		Assert.Equal(1, other.fill);
		// The inner button's 0.1 s tween is long done, yet the panel waits for its own 0.5 s
		// group.
		Assert.False(panel.IsInteractive);
		// Six more frames make 16, about 0.53 s, past the 0.5 s duration.
		Frames(6);
		Assert.True(panel.IsInteractive);
		Assert.Equal(new[] { Visibility.Shown }, completed);

		// The hide starts with the fill still at 1, and the panel stays active until the tween
		// winds back to 0.
		GuiManager.HidePanel(panel, -1, TweenDirection.None);
		Assert.Equal(1, fill.fill);
		Assert.False(panel.isShown);
		Assert.True(panel.IsActive);
		Frames(16);
		Assert.Equal(0, fill.fill);
		Assert.False(panel.IsActive);
		Assert.Equal(new[] { Visibility.Shown, Visibility.Hidden }, completed);

		// Played in reverse, the show starts from the fill's end value of 1 and finishes at 0.
		GuiManager.ShowPanel(panel, 1, TweenDirection.Reverse);
		Assert.Equal(1, fill.fill);
		Frames(16);
		Assert.Equal(0, fill.fill);
		Assert.True(panel.IsInteractive);
		int hides = panel.hides, hidden = p[1].hides;
		// The panel has no group-3 tweens, so it deactivates at once. Its OnHidden runs once, and
		// panel 1, already hidden, gets no call.
		GuiManager.HideAllPanels(3);
		Assert.False(panel.IsActive);
		Assert.Equal(hides + 1, panel.hides);
		Assert.Equal(hidden, p[1].hides);
	}

	[Fact]
	public void AFadeRunsToItsEndAlphaAndCallsBackEvenWhenNothingChanges()
	{
		GenericPanel panel = Panels(1)[0];
		GuiManager.ShowPanel(panel);
		int calls = 0;
		panel.Fade(0, 1, 0.5f, 0.2f, () => calls++);
		Assert.Equal(0, panel.uipanel.alpha);
		Frames(16);
		// After 16 frames, about 0.53 s, the alpha is partway up.
		Assert.InRange(panel.uipanel.alpha, 0.55f, 0.7f);
		Frames(7);
		// After 23 frames, about 0.77 s, the fade has reached alpha 1 and its callback has run
		// once.
		Assert.Equal(1, panel.uipanel.alpha);
		Assert.Equal(1, calls);
		// The alpha is already 1, yet the callback still fires.
		panel.Fade(1, 0.2f, 0, () => calls++);
		Frames(10);
		Assert.Equal(2, calls);

		GuiManager.HidePanel(panel);
		// On a hidden panel the fade never calls back.
		panel.Fade(0, 0.2f, 0, () => calls++);
		Frames(10);
		Assert.Equal(2, calls);
	}

	GuiButton button;
	UISprite sprite;
	TweenFill pressTween, flashTween;
	readonly List<string> events = new List<string>();

	/// <summary>
	/// Builds the shared button while its object is inactive, then wires its events. A child sprite
	/// swaps to "down" and to 80x20 manual dimensions while pressed. The button's own filled sprite
	/// carries pressTween, a child carries the group-1 flashTween, and an inner GuiButton records
	/// its own presses.
	/// </summary>
	void Button()
	{
		var go = new GameObject("Button");
		go.SetActive(false);
		button = go.AddComponent<GuiButton>();
		sprite = Child<UISprite>(go.transform, "Sprite");
		sprite.spriteName = "up";
		sprite.width = 40;
		SwapSprite swap = sprite.gameObject.AddComponent<SwapSprite>();
		swap.swapSpriteName = "down";
		swap.makePixelPerfect = false;
		swap.manualDimensions = new Vector2(80, 20);
		go.AddComponent<UISprite>().type = UISprite.Type.Filled;
		pressTween = go.AddComponent<TweenFill>();
		pressTween.duration = 0.5f;
		pressTween.from = 0;
		flashTween = Fill(go.transform, 1);
		GuiButton inner = Child<GuiButton>(go.transform, "Inner");
		go.SetActive(true);
		button.OnPressed += b => events.Add("pressed");
		button.OnReleased += b => events.Add("released");
		button.OnClicked += b => events.Add("clicked");
		button.OnToggled += (b, on) => events.Add("toggled " + on);
		inner.OnPressed += b => events.Add("inner pressed");
	}

	[Fact]
	public void AButtonPressesReleasesAndClicksWithItsChildrenAndTweens()
	{
		Button();
		button.SendMessage("OnPress", true);
		// The press reaches the inner button before the outer one raises its own event.
		Assert.Equal(new[] { "inner pressed", "pressed" }, events);
		Assert.Equal("down", sprite.spriteName);
		// The width of 80 comes from the swap's manual dimensions, because pixel-perfect sizing is
		// off.
		Assert.Equal(80, sprite.width);
		Frames(5);
		Assert.True(pressTween.fill > 0 && flashTween.fill > 0);
		float flash = flashTween.fill;

		button.SendMessage("OnPress", false);
		Assert.Equal("up", sprite.spriteName);
		Assert.Equal(40, sprite.width);
		Frames(2);
		// After release the flash keeps rising while the press tween winds back below it.
		Assert.True(flashTween.fill > flash);
		Assert.True(pressTween.fill < flash);

		button.SendMessage("OnClick");
		Assert.Equal(new[] { "inner pressed", "pressed", "released", "clicked" }, events);
		Assert.True(button.IsInteractive);
		button.fireOnce = true;
		button.SendMessage("OnClick");
		// With fireOnce set, one click leaves the button no longer interactive.
		Assert.False(button.IsInteractive);
	}

	[Fact]
	public void AToggleFlipsOnEachPressAndNeverClicks()
	{
		Button();
		button.isToggle = true;
		button.SendMessage("OnPress", true);
		button.SendMessage("OnPress", false);
		button.SendMessage("OnClick");
		// Press, release and click together make one toggle. The sprite stays down, and no
		// pressed, released or clicked event is raised.
		Assert.Equal("down", sprite.spriteName);
		button.SendMessage("OnPress", true);
		Assert.Equal("up", sprite.spriteName);
		// The inner button still reports each press.
		Assert.Equal(new[] { "inner pressed", "toggled True", "inner pressed", "toggled False" }, events);
	}

	[Fact]
	public void TweenFillBeginsFromTheCurrentFillAndRefusesOtherSprites()
	{
		var go = new GameObject("Bar");
		go.AddComponent<UISprite>().type = UISprite.Type.Filled;
		go.GetComponent<UISprite>().fillAmount = 0.2f;
		TweenFill tween = TweenFill.Begin(go, 1, 0.6f);
		// Begin starts from the sprite's current fillAmount of 0.2.
		Assert.Equal(0.2f, tween.from);
		Frames(15);
		// 15 frames make half of the 1 s tween: 0.2 + 0.5 × (0.6 − 0.2) = 0.4.
		Assert.Equal(0.4f, tween.fill, 2);
		TweenFill.Begin(go, 0, 1);
		// A zero duration sets the fill immediately.
		Assert.Equal(1, go.GetComponent<UISprite>().fillAmount);
		TweenFill.Begin(go, 1, 0.5f);
		Frames(15);
		// Begin reuses the same component, now going from 1 to 0.5, so half of its 1 s gives 0.75.
		Assert.Equal(0.75f, tween.fill, 2);

		var plain = new GameObject("Plain");
		plain.AddComponent<UISprite>();
		plain.AddComponent<TweenFill>();
		Frames(1);
		// On a sprite that is not of the filled type, the tween removes itself after a frame and
		// logs.
		Assert.Null(plain.GetComponent<TweenFill>());
		Assert.True(Logged("TweenFill only runs on filled sprites!"));
	}
}
