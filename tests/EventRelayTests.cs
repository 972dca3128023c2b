/*
 * Checks that when two EventManager objects exist, the second one's object is gone after one frame
 * and the first stays the singleton. Handlers are kept per event type and may be added twice: a
 * handler added twice runs twice, and one removal drops a single copy.
 */
using UnityEngine;
using Xunit;

// The event relay (EventManager) that scene objects use to reach each other's methods.
public class EventRelayTests
{
	class PingEvent : BaseEventData
	{
		/// <summary>
		/// Type is the key that handlers are registered and removed under.
		/// </summary>
		public override int Type { get { return 7; } }
		public override string TypeName { get { return "ping"; } }
	}

	public EventRelayTests()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void OnlyTheFirstManagerStaysAndRelaysToItsHandlers()
	{
		EventManager first = new GameObject("EventManager").AddComponent<EventManager>();
		GameObject second = new GameObject("EventManager");
		second.AddComponent<EventManager>();
		EngineLoop.Step();
		Assert.False(second);
		Assert.Same(first, Singleton<EventManager>.Instance);

		int calls = 0;
		EventManager.HandleEvent handler = e => { calls++; return e.TypeName == "ping"; };
		PingEvent ping = new GameObject("ping").AddComponent<PingEvent>();
		first.AddHandler(ping.Type, handler);
		first.AddHandler(ping.Type, handler);
		Assert.True(first.TriggerEvent(ping));
		Assert.Equal(2, calls);

		first.RemoveHandler(ping.Type, handler);
		first.TriggerEvent(ping);
		Assert.Equal(3, calls);
	}
}
