using UnityEngine;
using Xunit;

// Effects remove themselves: DestroyEffectTimer after its time, when it has a particle system.
public class EffectTimerTests
{
	public EffectTimerTests()
	{
		EngineLoop.Reset();
	}

	[Fact]
	public void TimedEffectGoesAfterItsTimeOnlyWithParticles()
	{
		GameObject effect = new GameObject("effect", typeof(ParticleSystem));
		effect.AddComponent<DestroyEffectTimer>();
		GameObject bare = new GameObject("bare");
		bare.AddComponent<DestroyEffectTimer>();

		EngineLoop.Run(0.4f);
		Assert.True(effect);
		EngineLoop.Run(0.2f);
		Assert.False(effect);
		Assert.True(bare);
	}
}
