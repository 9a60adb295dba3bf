/*
 * Walks the first-run tutorial, enabled by Tutorial_Shown=0, and the loading bar, by tapping panel
 * buttons by name and advancing time. The tutorial ends by saving Tutorial_Shown as 1 and handing
 * over to the tips panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class TutorialTests {
	[Fact]
	public void Tutorial_panels_lead_through_Panel6_to_the_tips () {
		Level("Tutorial_Shown=0");
		Assert.True(Shown("Panel1") && !Shown("Gameplay"));
		Tap("Panel1", "ShowTip");
		Assert.True(Shown("Tutorial_Tip") && !Shown("Tutorial_Message"));
		// The tutorial message appears one second after the tip.
		Run(0.9f);
		Assert.False(Shown("Tutorial_Message"));
		Run(0.1f);
		Assert.True(Shown("Tutorial_Message"));
		Tap("Panel1", "FadeOut");
		Tap("Panel1", "FadeIn");
		Assert.True(Find<Animator>("Fader").GetBool("FadeOut") && Find<Animator>("Fader").GetBool("FadeIn"));
		for (int i = 1; i < 6; i++) Tap("Panel" + i, "Next");
		Assert.True(Shown("Panel6") && !Shown("Panel5") && !Shown("Tutorial_Tip") && !Shown("Tutorial_Message"));
		// After Panel6 the tutorial panel stays up for about 2.5 seconds before the tips panel
		// replaces it.
		Run(2.4f);
		Assert.True(Shown("Tutorial_Panel"));
		Run(0.2f);
		Assert.True(Shown("Tips_Panel") && !Shown("Tutorial_Panel") && !Shown("Gameplay"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial_Shown"));
	}

	[Fact]
	public void Tips_start_the_game_and_show_the_in_game_tip_once () {
		Level("Tutorial_Shown=0");
		Tap("Canvas", "Start_TheGame");
		Tap("Tips", "StartGamePlay");
		Assert.True(Shown("Gameplay") && Shown("In_Game_Tip") && !Shown("Tips_Panel"));
		// After the tip's six seconds, starting again does not show it a second time.
		Run(6.1f);
		Tap("Canvas", "Start_TheGame");
		Assert.False(Shown("In_Game_Tip"));
	}

	[Fact]
	public void Loading_bar_shows_the_progress_and_switches_the_scene () {
		Level();
		Engine.Load(0);
		Tap("LoadingBar", "ContinueBtnPressed");
		Assert.True(Shown("Progress_Panel") && !Shown("Continue_Button"));
		Image Bar = Find<Image>("Progress_Bar");
		// Partway through, the bar is between 30% and 90% with scene 0 still loaded; by 0.18
		// seconds scene 1 is active and shows level 1.
		Run(0.14f);
		Assert.InRange(Bar.fillAmount, 0.3f, 0.9f);
		Assert.Equal(0, Application.loadedLevel);
		Run(0.04f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("1", Hud(1));
	}
}
