/*
 * Tests ApplicationStateMachine against three states, A, B and C, using Probe children that count
 * their Enter and Exit calls. The constructor builds the machine on an inactive root, so each test
 * can add probes and set fields before activating it. The tests cover default entry, history,
 * case-insensitive names, callback-only states, from and to flags, and the timed fade transition.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StateMachineTests : EngineTest
{
	class Probe : ApplicationStateBase
	{
		public int enters, exits;
		protected override void Enter() { enters++; }
		protected override void Exit() { exits++; }
	}

	/// <summary>
	/// Kept inactive until a test calls SetActive, so the machine wakes only after its probes are
	/// attached.
	/// </summary>
	readonly GameObject root;
	readonly ApplicationStateMachine machine;

	public StateMachineTests()
	{
		root = new GameObject("Root");
		root.SetActive(false);
		machine = root.AddComponent<ApplicationStateMachine>();
		// The states sit at indices 0, 1 and 2 in the order A, B, C, each with an empty target
		// list.
		foreach (string name in new[] { "A", "B", "C" })
			machine.states.Add(new ApplicationState(name) { targets = new List<ApplicationStateBase>() });
	}

	Probe State(string name)
	{
		var go = new GameObject(name + "State");
		go.transform.parent = root.transform;
		Probe probe = go.AddComponent<Probe>();
		probe.stateName = name;
		return probe;
	}

	[Fact]
	public void EntersTheDefaultStateAtStart()
	{
		// Here defaultState counts from 1, so 2 selects B, the second state.
		machine.defaultState = 2;
		Probe b = State("B");
		b.stateMachine = machine;
		root.SetActive(true);
		Frames(1);
		Assert.Equal("B", machine.CurrentState.name);
		Assert.Equal(1, b.enters);
		Assert.True(b.isRunning);
		Assert.True(Logged("Flurry: event State Entered: B"));
		Assert.False(Logged("will not respond to state changes"));
	}

	[Fact]
	public void ChangesExitTheOldStateKeepHistoryAndMatchNamesInAnyCase()
	{
		Probe a = State("A"), b = State("B");
		root.SetActive(true);
		int changed = 0;
		machine.OnStateChanged += () => changed++;
		machine.ChangeState("a");
		machine.ChangeState("B");
		// "a" matched A despite the case. Entering B exited A.
		Assert.Equal(new[] { 1, 1, 1, 0 }, new[] { a.enters, a.exits, b.enters, b.exits });
		Assert.False(a.isRunning);
		Assert.True(b.isRunning);
		machine.Run();
		machine.Stop();
		// Run enters the current state again and Stop exits it, but neither raises OnStateChanged
		// (changed stays 2) nor adds to History.
		Assert.Equal(new[] { 2, 1 }, new[] { b.enters, b.exits });
		Assert.Equal(new[] { "A", "B" }, machine.History.Select(s => s.name));
		Assert.Equal("A", machine.PreviousState.name);
		Assert.Equal(2, changed);

		// A state registered with callbacks only enters and leaves like one with a target.
		var calls = new List<string>();
		machine.Register("C", () => calls.Add("enter"), () => calls.Add("exit"));
		machine.ChangeState("C");
		machine.ChangeState("A");
		Assert.Equal(new[] { "enter", "exit" }, calls);
		Assert.Equal("A", machine.CurrentState.name);
		// Each of the two changes through C raised OnStateChanged, bringing the count to 4.
		Assert.Equal(4, changed);

		machine.ChangeState("Nowhere");
		Assert.Equal("A", machine.CurrentState.name);
		Assert.True(Logged("Error: No state by that name"));
	}

	[Fact]
	public void FromAndToFlagsCancelAChange()
	{
		root.SetActive(true);
		int fromCancelled = 0, toCancelled = 0;
		machine.OnStateChangeFromCancelled += () => fromCancelled++;
		machine.OnStateChangeToCancelled += () => toCancelled++;
		// B's fromFlags holds only bit 2, which is C's index, so a change from A into B is
		// cancelled while a change from C is allowed.
		machine.states[1].fromFlags = 1 << 2;
		// A's toFlags holds only bit 1, which is B's index, so a change from A to C is cancelled
		// until the flags become -1 and every bit is set.
		machine.states[0].toFlags = 1 << 1;
		machine.ChangeState("A");
		machine.ChangeState("B");
		Assert.Equal(1, fromCancelled);
		machine.ChangeState("C");
		Assert.Equal(1, toCancelled);
		Assert.Equal("A", machine.CurrentState.name);
		machine.states[0].toFlags = -1;
		machine.ChangeState("C");
		machine.ChangeState("B");
		Assert.Equal("B", machine.CurrentState.name);
	}

	[Fact]
	public void AChangeWithoutActivationSkipsEnterButMarksTargetsRunning()
	{
		machine.initDefault = false;
		// A value of 1 selects A. With initDefault false, A is entered without calling Enter.
		machine.defaultState = 1;
		Probe a = State("A");
		root.SetActive(true);
		Frames(1);
		Assert.Equal("A", machine.CurrentState.name);
		Assert.Equal(0, a.enters);
		Assert.True(a.isRunning);
	}

	[Fact]
	public void AStateDisabledAndEnabledAgainStillHearsItsState()
	{
		Probe b = State("B");
		root.SetActive(true);
		// Activation gave the probe its machine without an explicit assignment.
		Assert.Same(machine, b.stateMachine);
		b.gameObject.SetActive(false);
		b.gameObject.SetActive(true);
		machine.ChangeState("A");
		machine.ChangeState("B");
		// After being disabled and enabled, the probe still receives exactly one Enter and one
		// Exit.
		Assert.Equal(1, b.enters);
		machine.ChangeState("A");
		Assert.Equal(1, b.exits);
		Assert.False(b.isRunning);
	}

	[Fact]
	public void TheFadeTransitionCoversTheScreenChangesStateThenClears()
	{
		Probe a = State("A");
		root.SetActive(true);
		a.ChangeState("B", Color.black, 0.3f);
		Frames(5);
		// Five frames in, the screen is partly covered and no state has been entered yet.
		Assert.Null(machine.CurrentState);
		Assert.InRange(GUI.drawn.Single().color.a, 0.3f, 0.9f);
		Frames(5);
		Assert.Equal("B", machine.CurrentState.name);
		Assert.Equal(1, GUI.drawn.Single().color.a);
		// At full cover the state has become B, and the overlay spans the full 720-unit width.
		Assert.Equal(720, GUI.drawn.Single().position.width);
		Frames(15);
		Assert.Empty(GUI.drawn);
		// Once cleared, the fade draws nothing and leaves no ScreenFade object behind.
		Assert.Empty(Resources.FindObjectsOfTypeAll<ScreenFade>());
	}
}
