/*
 * Tests drive the game's guards, watch tower, dog, dragon, police car and horse through the stub
 * engine, using helpers from the statically imported Play class. Each test builds the level with
 * Level(), moves or steers the player, runs frames and then checks enemy state, animator flags,
 * played sounds, map icons, positions and HUD text. Run turns seconds into whole 0.02 s frames,
 * rounding seconds / 0.02, so every timing below is a frame count: Run(0.98f) is 49 frames and
 * Run(0.04f) is 2. Hud(2) holds a percentage such as "100%", which is why the tests compare its
 * text or trim the '%' before parsing.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class EnemyTests {
	[Theory]
	[InlineData(0, "Punch", 2, 2, 0, 1.75f), InlineData(1, "BatAttack", 0.8f, 1.5f, 0, 2.25f)]
	[InlineData(2, "PistolFire", 1, 2, 1, 6.5f), InlineData(3, "RifleFire", 1.75f, 1.5f, 2, 8.5f)]
	public void Guards_are_set_up_by_attack_type_and_attack_in_cycles_once_alerted (int Guard, string Attack, float Attack_Time, float Delay, int Look, float Stop) {
		Level();
		Enemy_Behaviour G = Guards[Guard];
		Assert.True(new[] { G.Sword1, G.Sword2, G.Axe, G.Bow }[Guard].activeSelf);
		Assert.Equal(G.NinjaHeadT[Look], G.NinjaHead.GetComponent<MeshRenderer>().material.mainTexture);
		Assert.Equal(G.NinjaPantT[Look], G.Ninja_Body.GetComponent<SkinnedMeshRenderer>().materials[1].mainTexture);
		// The player stands 0.3 inside the stopping distance, straight along z from the guard, so
		// the guard can attack without closing in.
		Put(P, G.transform.position.x, G.transform.position.z - Stop + 0.3f);
		G.Alert();
		Assert.Equal((Stop, Stop), (G.EnemyNav.stoppingDistance, G.Enemys_Distance));
		Assert.Contains(G.EnemySounds[7], G.GetComponent<AudioSource>().played);
		// 49 frames (0.98 s) leave the bool off and 2 more (1.02 s) turn it on, which places the
		// first attack about one second after the alert.
		Run(0.98f);
		Assert.False(G.Enemy_Anim.GetBool(Attack));
		Run(0.04f);
		Assert.True(G.Enemy_Anim.GetBool(Attack));
		// The bool must go off after Attack_Time and come back after Delay: one full attack cycle.
		Run(Attack_Time);
		Assert.False(G.Enemy_Anim.GetBool(Attack));
		Run(Delay);
		Assert.True(G.Enemy_Anim.GetBool(Attack));
		// Walking off, the player crosses the guard's reach every few frames: one hit a clip at most.
		float Clip = G.Enemy_Anim.events[Attack].Max(E => E.Item1);
		Stick(0, -0.6f);
		int Hits = 0;
		// 175 frames of 0.02 s cover 3.5 s; a frame counts as a hit when the health text changes
		// during it, so at most one hit fits in each Clip seconds, rounded up.
		for (int i = 0; i < 175; i++) {
			string Health = Hud(2);
			Run(0.02f);
			if (Hud(2) != Health) Hits++;
		}
		Assert.InRange(Hits, 0, (int)System.Math.Ceiling(3.5f / Clip));
	}

	[Fact]
	public void A_walking_guard_patrols_its_points_with_3_second_pauses_and_wraps () {
		Level();
		Enemy_Behaviour G = Guards[1];
		// 140 frames bring the guard exactly to z 8; 3.6 s later it has reached about 14.
		Run(2.8f);
		Assert.Equal(8, G.transform.position.z);
		Run(3.6f);
		Assert.InRange(G.transform.position.z, 13.9f, 14);
		// It still stands near 14 after 2.5 s, which falls inside the 3 s pause.
		Run(2.5f);
		Assert.InRange(G.transform.position.z, 13.9f, 14);
		Run(3.6f);
		// Back near 8 with Des_No reset to 0: the patrol wraps to its first point.
		Assert.InRange(G.transform.position.z, 8, 8.1f);
		Assert.Equal(0, G.Des_No);
	}

	[Theory]
	[InlineData(3.4f, 0.6f, true, true), InlineData(3.4f, 0.4f, true, false), InlineData(3.6f, 0.6f, true, false)]
	[InlineData(2.4f, 0.2f, false, true), InlineData(2.4f, 0.2f, true, false), InlineData(2.6f, 0.2f, false, false)]
	[InlineData(3.4f, 0.6f, true, false, true)]
	public void A_guard_notices_a_moving_player_close_by (float Distance, float Stick_Y, bool Eyes, bool Noticed, bool Dead = false) {
		Level();
		Enemy_Behaviour G = Guards[2];
		if (!Eyes) Object.Destroy(G.Enemy_E);
		if (Dead) G.Enemy_Heatlh(100);
		Put(P, -8, 8 - Distance);
		// One frame settles the player in place before the stick is moved, so only the next frame
		// of movement is judged.
		Run(0.02f);
		Stick(0, Stick_Y);
		Run(0.02f);
		Assert.Equal(Noticed, G.Enemy_CurrentState == EnemyCommonBehaviour.Enemy_Behavior.Alert);
	}

	[Fact]
	public void A_guard_noticing_the_player_within_its_reach_attacks_in_one_cycle () {
		Level();
		Enemy_Behaviour G = Guards[1];
		// Two units in front of the guard, inside its reach, so noticing leads straight into an
		// attack.
		Put(P, G.transform.position.x, G.transform.position.z - 2);
		Run(0.02f);
		Stick(0, 0.6f);
		Run(0.02f);
		Stick(0, 0);
		Assert.True(G.Alert_Chk);
		Run(0.5f);
		Assert.True(G.Enemy_Anim.GetBool("BatAttack"));
		// On by 0.5 s and off by 1.2 s: a single attack cycle.
		Run(0.7f);
		Assert.False(G.Enemy_Anim.GetBool("BatAttack"));
	}

	[Theory, InlineData(0, 1.5f), InlineData(1, 2.5f), InlineData(2, 1.5f), InlineData(3, 4.5f)]
	public void An_alerted_guard_chases_and_hurts_the_player_with_its_weapon (int Guard, float Damage) {
		Level();
		Guards[Guard].Alert();
		Run(8);
		// Lost must be a positive whole multiple of the per-hit Damage; for guard 3, 9 lost passes
		// while 10 fails.
		float Lost = 100 - float.Parse(Hud(2).TrimEnd('%'));
		Assert.True(Lost > 0 && Lost % Damage == 0, Hud(2));
		// The guard ends at most 0.1 closer than its Enemys_Distance.
		Assert.InRange(Vector3.Distance(Guards[Guard].transform.position, P.transform.position), Guards[Guard].Enemys_Distance - 0.1f, Guards[Guard].Enemys_Distance);
	}

	[Fact]
	public void A_dead_patrol_officer_is_removed_instead_of_counted () {
		Level();
		Enemy_Behaviour O = Find<Enemy_Behaviour>("PatrolOfficer");
		Assert.Equal(O.Map_Marker, O.GetComponent<MapMarker>().markerSprite);
		O.Alert();
		Run(0.1f);
		Assert.Equal(EnemyCommonBehaviour.Enemy_Behavior.Running, O.Enemy_CurrentState);
		// 60 and then 40 add up to 100.
		O.Enemy_Heatlh(60);
		O.Enemy_Heatlh(40);
		Vector3 Fell = O.transform.position;
		Run(2.4f);
		// The body stays where it fell for 2.4 s and is gone by 2.6 s, while Hud(0) still reads
		// "0".
		Assert.Equal(Fell, O.transform.position);
		Run(0.2f);
		Assert.True(O == null);
		Assert.Equal("0", Hud(0));
	}

	[Fact]
	public void A_guard_cone_alerts_the_guard_and_goes_and_the_eyes_sweep () {
		Level();
		Enemy_Behaviour O = Find<Enemy_Behaviour>("PatrolOfficer");
		Transform Eyes = O.Enemy_E.transform;
		Vector3 Cone = Eyes.position + Eyes.forward * 2.5f;
		// A small sphere probe 2.5 units ahead of the eyes finds the cone's collider;
		// OverlapSphere tests against collider boxes, so the probe only has to touch the box.
		Enemy_FrontView View = Physics.OverlapSphere(Cone, 0.1f).Select(C => C.GetComponent<Enemy_FrontView>()).First(V => V != null);
		// The player is put one unit below the cone point.
		P.transform.position = Cone - Vector3.up;
		Run(0.04f);
		Assert.True(O.Alert_Chk && !O.Enemy_E.activeSelf);
		// View has been destroyed but is still referenced, so its Other_Eye can still be read and
		// must be gone as well.
		Assert.True(View == null && View.Other_Eye == null);
		Eyes = Find<Horse_Controller>("Horse").Eyes.transform;
		Run(0.6f);
		// localRotation.y is the quaternion's y component, not an angle; the checks follow the
		// horse's eyes as they turn one way, ease back, and then cross to negative values.
		float Turned = Eyes.localRotation.y;
		Assert.InRange(Turned, 0.55f, 0.75f);
		Run(0.6f);
		Assert.InRange(Eyes.localRotation.y, 0.3f, Turned - 0.05f);
		Run(2);
		Assert.InRange(Eyes.localRotation.y, -0.6f, -0.3f);
	}

	[Fact]
	public void A_tower_cone_alerts_the_tower_which_shoots_every_1_5_seconds_and_sweeps_10_seconds_after () {
		Level();
		Watch_Tower W = Find<Watch_Tower>("Watch_Tower");
		MapMarker M = W.GetComponent<MapMarker>();
		float Sweep = W.transform.localRotation.z;
		Sprite Icon = M.markerSprite;
		// Within 13 frames the tower has turned and its map icon has changed.
		Run(0.26f);
		Assert.NotEqual(Sweep, W.transform.localRotation.z);
		Assert.NotEqual(Icon, M.markerSprite);
		Put(P, 25, -22.8f);
		Run(0.04f);
		Assert.True(W.Alert && W.AlertEye.activeSelf);
		Icon = M.markerSprite;
		// 1.44 s after the player is seen there is still no hit; by 1.74 s one 4% hit has landed,
		// and 1.5 s later a second one has.
		Run(1.4f);
		Assert.Equal("100%", Hud(2));
		Run(0.3f);
		Assert.Equal("96%", Hud(2));
		Run(1.5f);
		Assert.Equal("92%", Hud(2));
		Assert.Equal(Icon, M.markerSprite);
		Put(P, 25, -10);
		// After the player leaves, the alert holds at 9.9 s and is off by 10.1 s, and the sweep
		// and icon flashing then resume.
		Run(9.9f);
		Assert.True(W.Alert);
		Run(0.2f);
		Assert.False(W.Alert || W.AlertEye.activeSelf);
		Sweep = W.transform.localRotation.z;
		Run(0.3f);
		Assert.NotEqual(Sweep, W.transform.localRotation.z);
		Assert.NotEqual(Icon, M.markerSprite);
	}

	[Fact]
	public void The_dog_patrols_is_alerted_within_10_bites_within_2_15_and_dies_on_the_hit_after_0 () {
		Level();
		GameObject Dog = GameObject.Find("Dog");
		Animation A = Dog.GetComponent<Animation>();
		Assert.True(A.IsPlaying("walk"));
		Run(2);
		// After 2 s of walking the dog is near z 6 and looks around.
		Assert.InRange(Dog.transform.position.z, 5.9f, 6);
		Assert.True(A.IsPlaying("idleLookAround"));
		Put(P, 30, 16.6f);
		Run(0.1f);
		Assert.False(A.IsPlaying("run"));
		// Starting at z 16.6 the dog does not run, while at 15.9 it starts running within a frame.
		Put(P, 30, 15.9f);
		Run(0.02f);
		Assert.True(A.IsPlaying("run"));
		Put(P, 30, 22);
		Run(2.5f);
		Assert.True(A.IsPlaying("run"));
		Run(2);
		Assert.InRange(Vector3.Distance(Dog.transform.position, P.transform.position), 2, 2.15f);
		Assert.NotEqual("100%", Hud(2));
		Press("Attack");
		Put(P, 30, P.transform.position.z + 4);
		Run(2);
		Assert.InRange(Vector3.Distance(Dog.transform.position, P.transform.position), 2, 2.15f);
		// One press earlier and four here make five hits, which play getHit; the sixth plays
		// death.
		for (int i = 0; i < 4; i++) Press("Attack");
		Assert.True(A.IsPlaying("getHit"));
		Press("Attack");
		Assert.True(A.IsPlaying("death"));
		Run(2.5f);
		// The dead dog is destroyed within 2.5 s.
		Assert.True(Dog == null);
	}

	[Fact]
	public void The_dragon_flies_its_path_breathes_fire_within_9_flies_off_and_rejoins_15_seconds_later () {
		Level();
		Dragon_Behavior D = Find<Dragon_Behavior>("Dragon");
		MapMarker M = D.GetComponent<MapMarker>();
		Sprite Icon = M.markerSprite;
		Vector3 From = D.transform.position;
		Run(0.26f);
		Assert.NotEqual(Icon, M.markerSprite);
		// 13 frames move the dragon about 0.84 along x; precision 1 compares both values rounded
		// to one decimal.
		Assert.Equal(3 * 0.28f, D.transform.position.x - From.x, 1);
		Put(P, D.transform.position.x - 8.6f, D.transform.position.z);
		Run(0.04f);
		Assert.False(D.Alert_Chk);
		// 8.6 units behind the dragon's x leaves it calm, while 8.3 alerts it within a frame,
		// stops its hoMove path and starts fly_breath.
		Put(P, D.transform.position.x - 8.3f, D.transform.position.z);
		Run(0.02f);
		Assert.True(D.Alert_Chk && D.Anim.IsPlaying("fly_breath") && !D.GetComponent<hoMove>().enabled);
		Run(1.1f);
		Assert.True(D.Fire.activeSelf);
		Assert.Equal("85%", Hud(2));
		// No fly-off 4.9 s after the alert, fly-off by 5.1 s with the path back on and the fire
		// out; it rejoins between 19.7 and 20.1 s, about 15 s later.
		Run(3.8f);
		Assert.False(D.MoveAway_Chk);
		Run(0.2f);
		Assert.True(D.MoveAway_Chk && D.GetComponent<hoMove>().enabled && !D.Fire.activeSelf);
		Run(14.6f);
		Assert.True(D.MoveAway_Chk);
		Run(0.4f);
		Assert.False(D.MoveAway_Chk || D.Alert_Chk);
	}

	[Fact]
	public void The_police_car_checks_for_the_player_every_half_second_and_flashes_its_icon () {
		Level();
		GameObject Car = GameObject.Find("PoliceCar");
		MapMarker M = Car.GetComponent<MapMarker>();
		Sprite Icon = M.markerSprite;
		Run(0.26f);
		Assert.NotEqual(Icon, M.markerSprite);
		Put(P, Car.transform.position.x - 9.5f, Car.transform.position.z);
		// Seven frames after the player arrives the car still drives; two frames later it has
		// stopped and shows its alert eyes.
		Run(0.14f);
		Assert.True(Car.GetComponent<hoMove>().enabled);
		Run(0.04f);
		Assert.False(Car.GetComponent<hoMove>().enabled);
		Assert.True(Car.GetComponent<Horse_Controller>().Alert_Eyes.activeSelf);
		Run(1);
		// Within the following second the sound at HorseSounds[3] plays exactly once.
		Assert.Single(Car.GetComponent<AudioSource>().played, C => C == Car.GetComponent<Horse_Controller>().HorseSounds[3]);
	}

	[Fact]
	public void A_horse_notices_the_player_within_10_chases_rears_up_within_4_and_its_rider_becomes_an_alerted_knife_officer () {
		Level();
		GameObject Horse = GameObject.Find("Horse");
		// Behind the horse, out of its sight cones.
		Put(P, Horse.transform.position.x - 8, -30);
		// After 110 frames the horse rears up, 3.85 to 4 from the player.
		Run(2.2f);
		Assert.True(Horse.GetComponent<Animation>().IsPlaying("horseTwoLegs"));
		Assert.InRange(Vector3.Distance(Horse.transform.position, P.transform.position), 3.85f, 4);
		Put(P, 6, -10);
		Run(2.8f);
		// Single proves that exactly one PatrolOfficer of the Knife_Or_Rod type exists, and that
		// one must be alerted while the rider and the horse's controller are off.
		Enemy_Behaviour O = GameObject.FindGameObjectsWithTag("Enemy").Select(E => E.GetComponent<Enemy_Behaviour>())
			.Single(E => E.name == "PatrolOfficer" && E.EnemyType == EnemyCommonBehaviour.State.Knife_Or_Rod);
		Assert.True(O.Alert_Chk);
		Assert.False(Horse.GetComponent<Horse_Controller>().Rider.activeSelf || Horse.GetComponent<Horse_Controller>().enabled);
	}
}
