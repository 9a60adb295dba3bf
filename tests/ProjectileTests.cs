using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProjectileTests {
	[Fact]
	public void Axe_flies_forward_and_is_gone_after_a_second() {
		GameObject axe = null;
		Engine.Register(0, "Axe", () => {
			axe = new GameObject("Axe");
			axe.AddComponent<AudioSource>();
			axe.AddComponent<Axe_Move>();
		});
		Engine.Load(0);
		Engine.Run(0.5f);
		Assert.InRange(axe.transform.position.z, 4.5f, 4.8f);
		Engine.Run(0.52f);
		Assert.True(axe == null);
	}
}
