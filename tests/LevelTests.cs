/*
 * Checks level flow end to end: each test builds a level through the statically imported Play
 * helpers, optionally seeding saved settings as "Key=Value" strings or changing level data in a
 * Setup callback. It then advances simulated seconds with Run and taps UI buttons by object and
 * method name. Assertions read the HUD slots, panel visibility, PlayerPrefs, Time.timeScale and
 * the clips recorded as played on audio sources. Saved values such as unlockedMissions are
 * sometimes written after Level, so that order decides what the level sees.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Play;
using State = EnemyCommonBehaviour.State;

public class LevelTests {
	/// <summary>
	/// The shown level counts 15 levels per mission: mission 2, level 3 gives (2 - 1) * 15 + 3 =
	/// 18, while mission 1, level 3 gives 3.
	/// </summary>
	[Theory, InlineData(1, "3"), InlineData(2, "18")]
	public void Level_starts_from_the_mission_and_saved_level (int Mission, string Shown_Level) {
		Level(Mission: Mission, Level: 3);
		Assert.Equal(Shown_Level, Hud(1));
		Assert.Equal(Vector3.zero, P.transform.position);
		Assert.Equal(new[] { State.Unarmed, State.Knife_Or_Rod, State.Pistol, State.Rifle }, Guards.Select(G => G.EnemyType));
		Assert.Equal(new[] { true, false, false, false }, Guards.Select(G => G.First_Enemy));
		// Only guards that start in Walk2D count their destinations, so the second and fourth
		// patrol between two points and the others report 0.
		Assert.Equal(new[] { 0, 2, 0, 2 }, Guards.Select(G => G.StartState == Enemy_Behaviour.Enemy_StartState.Walk2D ? G.Enemy_Destinations.Length : 0));
		Assert.Contains(SoundController.instance.InGameMusic, SoundController.instance.GetComponent<AudioSource>().played);
		Assert.True(Advertisement.IsReady("rewardedVideoZone"));
		Assert.True(Shown("Gameplay") && !Shown("Tutorial_Panel") && !Shown("WeaponChange_Button"));
	}

	[Fact]
	public void A_picked_weapon_shows_its_button_and_an_unknown_attack_keeps_the_prefab_type () {
		// Bat matches no known attack type, so the second guard keeps Unarmed.
		Level("WeaponPicked=1", Setup: () => GC.Levels[0].E_Pos[1].AttackType = "Bat");
		Assert.True(Shown("WeaponChange_Button"));
		Assert.Equal(State.Unarmed, Guards[1].EnemyType);
	}

	[Fact]
	public void Timer_alerts_every_guard_under_20_seconds_and_fails_the_level_once_at_0 () {
		// 20.5 seconds shows as 20 and becomes 19 after one second, passing the 20-second mark
		// that alerts every guard.
		Level(Setup: () => GC.Levels[0].Timer = 20.5f);
		Assert.Equal("20 Secs", Hud(3));
		Assert.False(Guards[0].Alert_Chk);
		Run(1);
		Assert.Equal("19 Secs", Hud(3));
		Assert.All(Guards, G => Assert.True(G.Alert_Chk));
		Assert.Contains(Guards, G => G.Enemy_CurrentState == EnemyCommonBehaviour.Enemy_Behavior.Running);
		Assert.StartsWith("There is no place to Run!", GC.GO_Msg.text);
		Assert.Contains(GC.Alarm, GC.GetComponent<AudioSource>().played);
		Assert.True(GC.GameUI_Texts[3].GetComponent<Animator>().enabled);
		// Running 23 more seconds takes the clock past zero, yet the camera source records exactly
		// one clip, so the failure fires once.
		Run(23);
		Assert.True(Shown("Level_Failed"));
		Assert.Equal(0, Time.timeScale);
		Assert.Single(GC.Cam.GetComponent<AudioSource>().played);
		Tap("Game_Controller", "Vid_Continue_Btn");
		Tap("Game_Controller", "Continue");
		// After continuing, 103.1 seconds outlasts the 100 granted, so the level fails again and a
		// second clip is recorded.
		foreach (Enemy_Behaviour G in Guards.Append(Find<Enemy_Behaviour>("PatrolOfficer"))) G.Enemy_Heatlh(100);
		Run(103.1f);
		Assert.True(Shown("Level_Failed"));
		Assert.Equal(2, GC.Cam.GetComponent<AudioSource>().played.Count);
	}

	[Fact]
	public void Kills_are_counted_each_drops_and_the_last_drops_cash () {
		Level();
		Enemy_Behaviour[] All = Guards;
		// 100 damage kills all four guards at once; the kill counter reads 4 and each leaves the
		// indicator's enemy list.
		foreach (Enemy_Behaviour G in All) G.Enemy_Heatlh(100);
		Run(0.1f);
		Assert.Equal("4", Hud(0));
		Assert.DoesNotContain(GC.indicat.GetComponent<Indicator>().Enemies, E => All.Any(G => G.gameObject == E));
		Assert.All(new[] { "HealthBox", "TH_Sword", "Axe", "Money" }, D => Assert.True(Shown(D + "(Clone)")));
		Assert.False(Shown("Bow(Clone)"));
		// Bodies remain for 1.4 seconds after death and are destroyed by 1.6.
		Run(1.3f);
		Assert.False(All[0] == null);
		Run(0.2f);
		Assert.All(All, G => Assert.True(G == null));
	}

	[Theory]
	[InlineData(1, 1, "HealthBox"), InlineData(2, 1, "Axe"), InlineData(2, 2, "HealthBox"), InlineData(3, 2, "Bow"), InlineData(3, 3, "HealthBox")]
	public void A_kill_drops_the_weapon_unless_the_saved_tier_has_it (int Guard, int Tier, string Drop) {
		Level("Weapon=" + Tier);
		Guards[Guard].Enemy_Heatlh(100);
		Run(0.1f);
		Assert.True(Shown(Drop + "(Clone)"));
	}

	[Theory]
	[InlineData(1, 1, "", "1_2"), InlineData(1, 15, "", "2_1"), InlineData(1, 3, "1_9", "1_9"), InlineData(2, 3, "1_9", "2_4")]
	public void The_key_completes_the_level_and_unlocks_the_next (int Mission, int Number, string Unlocked, string Expected) {
		Level(Mission: Mission, Level: Number);
		if (Unlocked != "") PlayerPrefs.SetString("unlockedMissions", Unlocked);
		// Moving to (0, 40) reaches the key; 2.1 seconds later the level is complete and its time
		// reads 2 Secs.
		Put(P, 0, 40);
		Run(2.1f);
		Assert.True(Shown("Level_Completed") && !Shown("Gameplay"));
		Assert.Equal("2 Secs", GC.T.text);
		Assert.InRange(int.Parse(GC.Acc.text.TrimEnd('%')), 70, 89);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(Expected, PlayerPrefs.GetString("unlockedMissions"));
		Assert.Equal(Number == 15 ? 1 : 0, PlayerPrefs.GetInt("Once"));
		Assert.Contains(GC.GC_Sound, GC.Cam.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void Pause_resume_restart_and_menu () {
		Level(Level: 2);
		Tap("Game_Controller", "Level_Paused");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Level_Paused") && !Shown("Gameplay"));
		Tap("Game_Controller", "ResumeBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Shown("Gameplay") && !Shown("Level_Paused"));
		Put(P, 5, 5);
		Tap("Game_Controller", "Level_Paused");
		// Restarting from pause brings timeScale back to 1 and the player back to the origin
		// despite the move.
		Tap("Game_Controller", "RestartBtn");
		Run(0.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(Vector3.zero, P.transform.position);
		Assert.Equal("2", Hud(1));
		// The menu button loads scene 0 within 0.02 seconds and shows the loading bar.
		Tap("Game_Controller", "MenuBtn");
		Run(0.02f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Shown("LoadingBar"));
	}

	[Fact]
	public void A_failed_level_offers_the_video_and_continue_revives_with_100_seconds () {
		Level("Cash=700");
		PlayerPrefs.SetFloat("Xp", 0.4f);
		// 100 damage leaves health at zero; only the following hit kills, and the failure panel is
		// up within 2.1 seconds.
		P.Damage(100);
		P.Damage(1);
		Run(2.1f);
		Assert.True(Shown("Level_Failed") && Shown("Video_Continue_Button") && !Shown("Gold_Continue_Button"));
		Assert.Equal("700", GC.Cash_Txt.text);
		Assert.Equal(0.4f, GC.Xp_Img.fillAmount);
		Tap("Game_Controller", "Vid_Continue_Btn");
		Assert.True(Shown("Continue_Button"));
		// Continuing grants 100 seconds, so 0.1 seconds later the HUD shows 99.
		Tap("Game_Controller", "Continue");
		Run(0.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("99 Secs", Hud(3));
		Assert.True(Shown("Gameplay") && !Shown("Level_Failed"));
		Assert.True(P.Player_Anim.GetBool("Return"));
	}

	[Theory, InlineData(600, "100"), InlineData(499, "499")]
	public void The_gold_continue_costs_500 (int Cash, string Left) {
		Level("Cash=" + Cash, Level: 15);
		// With ads unsupported, the gold option takes the video option's place.
		Advertisement.isSupported = false;
		P.Damage(100);
		P.Damage(1);
		Run(2.1f);
		Assert.True(Shown("Gold_Continue_Button") && !Shown("Video_Continue_Button"));
		Tap("Game_Controller", "Cash_Continue_Btn");
		Assert.Equal(Left, GC.Cash_Txt.text);
		Assert.Equal(Cash >= 500, Shown("Continue_Button"));
		if (Cash < 500) {
			Assert.Equal("SORRY,NOT ENOUGH GOLD!", GC.Msg_Txt.text);
			return;
		}
		Tap("Game_Controller", "Continue");
		Run(0.1f);
		Assert.Equal("237 Secs", Hud(3));
		// Once used, the gold option is not offered on the next game over.
		GC.Level_GameOver();
		Run(2.1f);
		Assert.False(Shown("Gold_Continue_Button"));
	}

	[Fact]
	public void Hud_shows_health_and_the_tip_for_6_seconds_and_alerts_the_cruisers () {
		Level();
		// 2.5 damage from full health shows as 97.5%.
		P.Damage(2.5f);
		Assert.Equal("97.5%", Hud(2));
		// The in-game tip stays up until about 6 seconds in.
		Run(5.8f);
		Assert.True(Shown("In_Game_Tip"));
		Run(0.2f);
		Assert.False(Shown("In_Game_Tip"));
		Tap("Game_Controller", "Alert_AllCrusiers");
		Run(0.1f);
		Assert.False(Find<hoMove>("Horse").enabled || Find<hoMove>("PoliceCar").enabled);
	}
}
