/*
 * Checks player control through the Play helpers: joystick input with Stick, buttons with Press,
 * Tap or direct PlayerBehaviour_OnBtn calls, and damage with Damage or by spawning a named weapon
 * object with a collider. The saved Weapon tier decides which weapons can be selected and what
 * pickups change. Assertions read animator bools, floats and speed, the HUD health text and
 * PlayerPrefs.
 */
using UnityEngine;
using Xunit;
using static Play;

public class PlayerTests {
	[Theory, InlineData(0.05f, 0, 0.5f), InlineData(0.3f, 0.75f, 0.75f), InlineData(0.5f, 1.875f, 1)]
	public void Joystick_walks_below_half_and_runs_from_half_past_a_dead_zone (float Stick_Y, float Moved, float Stance) {
		Level();
		Stick(0, Stick_Y);
		Run(1);
		Assert.Equal(Moved, P.transform.position.z, 2);
		Assert.Equal(Stance, P.PlayerCurrentState_Var);
		Stick(0, 0);
		Run(0.02f);
		Assert.Equal(0.5f, P.PlayerCurrentState_Var);
	}

	[Fact]
	public void Joystick_turns_15_degrees_an_event_crawls_when_prone_and_waits_for_a_held_button () {
		Level();
		// Turning goes 15 degrees per 0.02-second step, so six steps reach the stick's 90-degree
		// heading.
		Stick(1, 0);
		Run(0.02f);
		Assert.Equal(15, P.transform.eulerAngles.y, 2);
		Run(0.1f);
		Assert.Equal(90, P.transform.eulerAngles.y, 2);
		Stick(0, 0);
		Press("Prone_Down");
		// While prone, a 0.4 stick crawls and sets the animator speed to that same 0.4.
		Stick(0.4f, 0);
		Run(0.02f);
		Assert.True(P.Player_Anim.GetBool("Crawl"));
		Assert.Equal(0.4f, P.Player_Anim.speed, 3);
		Stick(0, 0);
		Run(0.02f);
		Assert.False(P.Player_Anim.GetBool("Crawl"));
		Vector3 At = P.transform.position;
		// While Attack is held, the stick leaves the position unchanged.
		P.PlayerBehaviour_OnBtn("Attack");
		Stick(1, 0);
		Run(0.2f);
		Assert.Equal(At, P.transform.position);
	}

	[Theory]
	[InlineData(0, "Unarmed Unarmed")]
	[InlineData(1, "Knife_Or_Rod Unarmed")]
	[InlineData(2, "Knife_Or_Rod Pistol Unarmed")]
	[InlineData(3, "Knife_Or_Rod Pistol Rifle Unarmed")]
	public void Weapon_change_cycles_through_the_weapons_the_saved_tier_unlocks (int Tier, string Cycle) {
		Level("Weapon=" + Tier);
		foreach (string Weapon in Cycle.Split(' ')) {
			Tap("Player", "WeaponChange_Btn");
			Assert.Equal(Weapon, P.PlayerState.ToString());
			Assert.Equal((int)P.PlayerState * 0.25f, P.Player_Anim.GetFloat("Blend"));
			Assert.Equal(Weapon == "Knife_Or_Rod", P.Sword2.activeSelf);
		}
	}

	[Fact]
	public void Crouch_toggles_prone_restores_the_blend_and_the_stance_blends_each_step () {
		Level("Weapon=1");
		Tap("Player", "WeaponChange_Btn");
		// Crouch sets stance 0.25, and the Knife float moves 15% of the way toward it each
		// 0.02-second step; a second Crouch restores 0.5.
		P.PlayerBehaviour_OnBtn("Crouch");
		Assert.Equal(0.25f, P.PlayerCurrentState_Var);
		float Shown = P.Player_Anim.GetFloat("Knife");
		Run(0.02f);
		Assert.Equal(Mathf.Lerp(Shown, 0.25f, 0.15f), P.Player_Anim.GetFloat("Knife"), 4);
		P.PlayerBehaviour_OnBtn("Crouch");
		Assert.Equal(0.5f, P.PlayerCurrentState_Var);
		// Prone sets Blend to 1, and getting up restores the knife's 0.25 with Prone_Crouch set
		// and crawling off.
		P.PlayerBehaviour_OnBtn("Prone_Down");
		Assert.Equal(1, P.Player_Anim.GetFloat("Blend"));
		P.PlayerBehaviour_OnBtn("Prone_Up");
		Assert.Equal(0.25f, P.Player_Anim.GetFloat("Blend"));
		Assert.True(P.Player_Anim.GetBool("Prone_Crouch") && !P.Crawl_Check);
	}

	[Theory]
	[InlineData(0, "Punch", 5), InlineData(1, "Rod_Knife_Attack", 5), InlineData(2, "PistolShoot", 8), InlineData(3, "RifleShoot", 12)]
	public void Attack_sets_its_bool_alerts_guards_within_its_radius_and_drops_presses_just_after_a_release (int Tier, string Bool, int Radius) {
		Level("Weapon=" + Tier);
		for (int i = 0; i < Tier; i++) Tap("Player", "WeaponChange_Btn");
		Enemy_Behaviour Near = Guards[2], Far = Guards[3];
		// The near guard is 0.5 inside the weapon's radius and the far one 0.5 outside it on the
		// other side, so only the near one is alerted.
		Put(Near, Radius - 0.5f, 0);
		Put(Far, -Radius - 0.5f, 0);
		P.PlayerBehaviour_OnBtn("Attack");
		Assert.True(P.Player_Anim.GetBool(Bool));
		Assert.True(Near.Alert_Chk && !Far.Alert_Chk);
		P.PlayerBehaviour_OnBtnReleased();
		Assert.False(P.Player_Anim.GetBool(Bool));
		Assert.Equal(1, P.Player_Anim.speed);
		// A press 0.04 seconds after release is ignored; by 0.06 seconds presses are accepted
		// again.
		Run(0.04f);
		P.PlayerBehaviour_OnBtn("Attack");
		Assert.False(P.Player_Anim.GetBool(Bool));
		Run(0.02f);
		P.PlayerBehaviour_OnBtn("Attack");
		Assert.True(P.Player_Anim.GetBool(Bool));
	}

	[Theory]
	[InlineData(0, 1.2f, 80), InlineData(1, 1.2f, 75), InlineData(2, 2, 65), InlineData(3, 2, 65)]
	public void Each_weapon_aims_at_the_nearest_guard_and_hurts_it_by_its_amount (int Tier, float Distance, float Health) {
		Level("Weapon=" + Tier);
		for (int i = 0; i < Tier; i++) Tap("Player", "WeaponChange_Btn");
		Enemy_Behaviour Target = Guards[0];
		Put(Target, 0, Distance);
		Put(Guards[1], 3, 0);
		Press("Attack");
		Assert.Equal(Health, Target.EnemyHealth);
		Assert.Equal(100, Guards[1].EnemyHealth);
	}

	[Theory]
	[InlineData("Sword", "Enemy", "", "98.5%"), InlineData("Sword", "Untagged", "", "100%"), InlineData("LargeSword", "Enemy", "", "97.5%")]
	[InlineData("Axe", "Untagged", "", "98.5%"), InlineData("arrow(Clone)", "Untagged", "Enemy", "95.5%"), InlineData("arrow(Clone)", "Untagged", "Player", "100%")]
	[InlineData("STANDARD_WOLF_ Head", "Untagged", "", "97.5%"), InlineData("arrow", "Untagged", "", "96%"), InlineData("DragonFire", "Untagged", "", "85%")]
	public void The_player_is_hurt_by_each_weapon_by_its_amount (string Name, string Owner_Tag, string Tag, string Health) {
		Level();
		GameObject Owner = new GameObject("Owner") { tag = Owner_Tag }, Weapon = new GameObject(Name);
		if (Tag != "") Weapon.tag = Tag;
		Weapon.transform.parent = Owner.transform;
		if (Name == "DragonFire") Weapon.AddComponent<SphereCollider>();
		else Weapon.AddComponent<BoxCollider>();
		Run(0.04f);
		Assert.Equal(Health, Hud(2));
	}

	[Fact]
	public void The_player_dies_on_the_hit_after_zero_and_revives_at_50 () {
		Level();
		// Health can reach exactly zero without dying; the next 1-point hit hides the controls and
		// starts the death animation.
		P.Damage(100);
		Assert.True(P.Controller_UI.activeSelf);
		P.Damage(1);
		Assert.False(P.Controller_UI.activeSelf);
		Assert.True(P.Player_Anim.GetBool("Death"));
		Run(2.1f);
		Assert.True(Shown("Level_Failed"));
		// Reviving sets health to 50, so 1.5 damage shows 48.5%.
		P.Return_Back_toLife();
		Assert.True(P.Controller_UI.activeSelf);
		P.Damage(1.5f);
		Assert.Equal("48.5%", Hud(2));
	}

	[Theory]
	[InlineData(0, 0, 1, true), InlineData(0, 1, 1, true), InlineData(0, 2, 2, false), InlineData(1, 1, 2, true), InlineData(1, 3, 3, false), InlineData(2, 0, 3, true)]
	public void Weapon_pickups_raise_the_saved_tier_with_a_message (int Pickup, int Tier, int After, bool Message) {
		Level("Weapon=" + Tier);
		GameObject Picked = Drop(Pickup);
		Run(0.04f);
		Assert.True(Picked == null);
		Assert.Equal(After, PlayerPrefs.GetInt("Weapon"));
		Assert.Equal(Message, Shown("Weapon_Picked_Message"));
		Assert.Equal(Message && Pickup == 0, Shown("WeaponChange_Button") && PlayerPrefs.GetInt("WeaponPicked") == 1);
		Assert.True(new[] { P.KnifeORROD_Check, P.Pistol_Check, P.Rifle_Check }[Pickup]);
		Assert.Contains(P.PlayerSounds[6], P.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void Money_adds_100_cash_with_a_message_and_the_health_box_restores_100 () {
		Level("Cash=50");
		P.Damage(30);
		// Money adds 100 to the 50 cash, and the health box lifts the remaining 70% to 100%.
		Drop(3);
		Drop(4);
		Run(0.04f);
		Assert.Equal(150, PlayerPrefs.GetInt("Cash"));
		Assert.Equal("100%", Hud(2));
		Assert.True(Shown("Cash_Picked_Message"));
		// The cash message stays for about 1.5 seconds.
		Run(1.4f);
		Assert.True(Shown("Cash_Picked_Message"));
		Run(0.1f);
		Assert.False(Shown("Cash_Picked_Message"));
	}
}
