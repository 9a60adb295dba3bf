/*
 * Checks projectile prefabs after instantiation: speed, spin, collider timing, lifetime and sound,
 * by advancing simulated time and comparing transforms. Destroyed Unity objects compare equal to
 * null, which is how each lifetime is checked.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ProjectileTests {
	[Fact]
	public void A_thrown_axe_flies_forward_9_5_a_second_spinning_and_is_gone_after_a_second () {
		Level();
		GameObject Axe = Object.Instantiate(P.Axe, new Vector3(0, 20, 0), Quaternion.Euler(0, 90, 0));
		Run(0.5f);
		// At 9.5 units a second along its 90-degree facing, half a second moves it 4.75 along x,
		// while the child Axe spins -850 degrees a second: 90 - 425 wraps to 25.
		Assert.Equal(9.5f * 0.5f, Axe.transform.position.x, 2);
		Assert.True(Axe.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(Mathf.Repeat(90 - 850 * 0.5f, 360), GameObject.Find("Axe").transform.eulerAngles.y, 1);
		Run(0.48f);
		Assert.False(Axe == null);
		Run(0.04f);
		Assert.True(Axe == null);
	}

	[Fact]
	public void An_arrow_flies_along_its_down_arms_after_0_025_seconds_and_hits_with_hit_and_alert () {
		Level();
		Enemy_Behaviour G = Guards[2];
		GameObject Arrow = Object.Instantiate(P.Arrowtofire, G.transform.position + new Vector3(0, 0.5f, -1.2f), P.Arrow_Pos.transform.rotation);
		Run(0.02f);
		// The arrow advances 0.3 units in its first 0.02 seconds, and its collider stays off until
		// 0.025 seconds have passed.
		Assert.Equal(G.transform.position.z - 1.2f + 0.3f, Arrow.transform.position.z, 3);
		Assert.False(Arrow.GetComponent<BoxCollider>().enabled);
		Run(0.04f);
		Assert.False(Arrow == null);
		Assert.True(Arrow.GetComponent<BoxCollider>().enabled);
		Run(0.02f);
		// The hit destroys the arrow, alerts the guard and plays one of its first three sounds.
		Assert.True(Arrow == null);
		Assert.True(G.Alert_Chk);
		Assert.Contains(G.GetComponent<AudioSource>().played, C => System.Array.IndexOf(G.EnemySounds, C) < 3);
	}

	[Theory, InlineData(0, 1), InlineData(1, 1), InlineData(2, 0.625f)]
	public void Projectiles_go_after_their_time_and_are_silent_with_the_sound_off (int Kind, float Life) {
		Level("Sound=0");
		GameObject Prefab = new[] { P.Axe, P.Arrowtofire, Find<Watch_Tower>("Watch_Tower").Arrow }[Kind];
		GameObject Shot = Object.Instantiate(Prefab, new Vector3(0, 20, 0), Quaternion.identity);
		Run(Life - 0.04f);
		Assert.False(Shot == null);
		Assert.False(Shot.GetComponent<AudioSource>().isPlaying);
		Run(0.1f);
		Assert.True(Shot == null);
	}

	[Fact]
	public void The_test_object_keeps_facing_the_player () {
		Level();
		Transform T = GameObject.Find("Test").transform;
		Put(P, -3, 4);
		Run(0.02f);
		// Facing is checked by comparing the object's forward with the unit vector toward the
		// player.
		Assert.True(Vector3.Distance(T.forward, (P.transform.position - T.position).normalized) < 0.001f);
	}
}
