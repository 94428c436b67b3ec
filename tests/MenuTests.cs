/*
 * Plays the menu scene through Game.Play and reads its printed lines. The tests check the defaults
 * saved on first start, the resume of a saved wave, the help and music buttons, loading the game,
 * the shop and the screen-sized layout. Clicks are at fixed screen positions, and outputs are
 * split on gui fader, which each show prints, or on level start to tell the screens apart.
 */
using Xunit;

// Jobs 1 to 7 of the menu scene, played through the example's scenes.
public class MenuTests
{
	[Fact]
	public void FirstStartSavesDefaultsAndTheIntroShowsTheNextMonsterEachPass()
	{
		string prefs = Game.Prefs();
		// An empty prefs file counts as a first start: all defaults are written, including 5000
		// credits and wave 0, and the intro shows the boar and then the spider, never the creeper.
		string o = Game.Play("--prefs " + prefs, "wait 1", "prefs", "look", "wait 8", "look");
		Assert.Contains("pref a=0\npref av=0,0,0,0,0,0\npref dits=5000\npref dv=0,0,0,0,0,0\npref f=0\npref music=1\npref pv=0,0,0\npref r=3\npref t=0\npref wave=0\n", o);
		Assert.Matches("obj boar@boarIdle[^\n]*\n(.|\n)*obj Spider@spiderSpew", o);
		Assert.DoesNotContain("Creeper@", o);
		// Running again on the same file gives wave=1.
		Assert.Contains("pref wave=1", Game.Play("--prefs " + prefs, "prefs"));
	}

	[Fact]
	public void ASavedWaveResumesAtOnceAndWave3ResumesAs2()
	{
		// A save at wave 3 loads the game at once and announces the wave 2 new enemy, the Bug.
		string o = Game.Play("--prefs " + Game.Prefs("music=1", "wave=3"), "wait 4", "show");
		Assert.Contains("level menu\nlevel start\n", o);
		Assert.Contains("text message: Bug", o);
	}

	[Fact]
	public void HelpButtonShowsTheHelpScreenUntilTheNextClick()
	{
		// The first click opens help over the shop; the next click anywhere closes it.
		string o = Game.Play("", "wait 6", "click 50 50", "show", "click 500 300", "show");
		string[] screens = o.Split("gui fader");
		Assert.Contains("gui helpScreen", screens[1]);
		Assert.DoesNotContain("button weapon1", screens[1]);
		Assert.DoesNotContain("gui helpScreen", screens[2]);
	}

	[Fact]
	public void MusicButtonSwitchesTheMusicOffAndOn()
	{
		string o = Game.Play("", "wait 1", "click 130 50", "show", "prefs", "click 130 50", "show", "prefs");
		Assert.Contains("pref music=0", o);
		Assert.Matches("pref music=0(.|\n)*pref music=1", o);
		// Music is off by the first prefs; the musicPlayer starts the menu music only after the
		// second click.
		string[] screens = o.Split("pref music=0");
		Assert.DoesNotContain("sound musicPlayer", screens[0]);
		Assert.Contains("sound musicPlayer menuMusic", screens[1]);
	}

	[Fact]
	public void PlayLoadsTheGameTwoSecondsLaterAndMultiPrints()
	{
		// the shop opens by itself at 5 s; Play is clicked after that
		string o = Game.Play("", "wait 6", "show", "click 800 550", "click 500 550", "wait 1.9", "show", "wait 0.2", "show");
		// Three screens before level start mean the show at 1.9 s after Play still belongs to the
		// menu, and the game has loaded by the show 0.2 s later.
		string[] levels = o.Split("level start"), screens = levels[0].Split("gui fader");
		Assert.Contains("multi pressed", o);
		Assert.Equal(3, screens.Length);
		Assert.Contains("button weapon1", screens[1]);
		Assert.DoesNotContain("button weapon1", screens[2]);
		Assert.Contains("gui fader", levels[1]);
	}

	[Fact]
	public void ShopSellsAnUpgradeFor2500CreditsAndSavesIt()
	{
		// Buying the first damage level takes the default 5000 credits down to 2500 and saves dv
		// with a 1 in the first slot.
		string o = Game.Play("", "wait 6", "click 80 390", "click 600 50", "prefs", "wait 0.1", "show", "click 950 480");
		Assert.Contains("pref dits=2500", o);
		Assert.Contains("pref dv=1,0,0,0,0,0", o);
		Assert.Contains("text credits: 2500", o);
		Assert.Contains("gui damageSlot0 178 162 94 32 level1", o);
		Assert.Contains("highscores showAch", o);
	}

	[Fact]
	public void ShopWithTooFewCreditsShowsTheMessageAndNoBuyButton()
	{
		// At 1000 credits the shop shows only the weapon button and the shortage message, with no
		// damage button.
		string o = Game.Play("--prefs " + Game.Prefs("music=1", "wave=0", "dits=1000"), "wait 1", "click 970 50", "click 80 390", "show");
		Assert.Contains("text shopMessage: Not enough credits", o);
		Assert.Contains("button weapon1", o);
		Assert.DoesNotContain("button damage", o);
	}

	[Fact]
	public void ScreenSizedButtonsArePlacedAndALinkOpensItsUrl()
	{
		// The title sits at 256 620 at 512 by 128, and a click at 970 700 opens the page link.
		string o = Game.Play("", "wait 1", "show", "click 970 700");
		Assert.Contains("gui title 256 620 512 128", o);
		Assert.Contains("url http://www.facebook.com/franticgame", o);
	}

	[Fact]
	public void ShopSellsPowerUpLevelsOffersRadiusForWeapon4AndNothingPastLevel5()
	{
		// A power-up level also costs 2500, leaving 2500 of 5000 and saving pv with a 1 in the
		// first slot.
		string o = Game.Play("", "wait 6", "click 250 488", "click 80 390", "click 500 50", "prefs");
		Assert.Contains("pref dits=2500", o);
		Assert.Contains("pref pv=1,0,0", o);
		// With weapon 4's damage at level 5, its page offers the radius button and no damage
		// button.
		o = Game.Play("--prefs " + Game.Prefs("music=1", "wave=0", "dits=9000", "dv=0,0,0,5,0,0"), "wait 6", "click 500 390", "wait 0.1", "show");
		Assert.Contains("button radius 336 20 160 64", o);
		Assert.DoesNotContain("button damage", o);
	}
}
