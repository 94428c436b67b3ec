/*
 * Plays the game scene as a separate process through the Game helpers and checks its printed
 * lines. Game.Play feeds a fixed list of commands at once, and Game.Session plays a turn at a time
 * so a test can react to what it sees. Outputs are checked through text, gui, obj, pref and level
 * lines, and Game.Shown pulls the numbers a HUD text displayed, in order. AtWave fixes the random
 * seed at 1, so positions and the order of events repeat from run to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Jobs 8 to 27 of the game scene, played through the example's scenes.
public class GameTests
{
	/// <summary>
	/// The saved sbx/sby and jbx/jby values come back as the x and y of the Shoot and Jump buttons,
	/// each 128 by 128, and a best of 1234 is shown zero-padded to six digits.
	/// </summary>
	[Fact]
	public void GameStartShowsTheWaveItsKillsTheBestScoreAndTheMovedButtons()
	{
		string prefs = Game.Prefs("music=1", "wave=2", "best=1234", "sbx=600", "sby=100", "jbx=450", "jby=100");
		string o = Game.Play("--prefs " + prefs, "wait 10.5", "show", "wait 2.6", "show");
		Assert.Contains("text message: Wave 2", o);
		Assert.Contains("text enemyCount: 8", o);
		Assert.Contains("gui Shoot 600 100 128 128", o);
		Assert.Contains("gui Jump 450 100 128 128", o);
		Assert.Contains("text best: BEST:001234", o);
	}

	[Fact]
	public void NewEnemyCutsceneNamesTheCreeperAndHidesThePlayerUntilPlay()
	{
		// The pistol is looked for once during the cutscene and once after it; exactly one obj
		// pistol line appears, and it comes after the subMessage.
		string o = Game.Play(Game.AtWave(1), "wait 1.5", "show", "look pistol", "wait 2.2", "show", "wait 5", "look pistol");
		Assert.Contains("text message: New Enemy", o);
		Assert.Contains("text message: Creeper\ntext subMessage: Creepers spit and slap: shoot them first", o);
		Assert.Single(o.Split("obj pistol").Skip(1));
		Assert.Matches("text subMessage(.|\n)*obj pistol", o);
	}

	[Fact]
	public void TheMouseButtonShootsInTheDesktopBuild()
	{
		// two clicks two frames apart fire one bullet, its damage dealt once: a creeper takes two
		string o = Game.Play(Game.AtWave(1, "--desktop"), "wait 12.5", "show", "click 0 0", "click 0 0", "wait 1", "show", "click 0 0", "wait 1", "show");
		// Five creepers start wave 1; the first creeper dies only after the third click, adding 50
		// to the score and taking 1 from the count.
		Assert.Equal(new[] { 0, 0, 50 }, Game.Shown(o, "score"));
		Assert.Equal(new[] { 5, 5, 4 }, Game.Shown(o, "enemyCount"));
	}

	[Fact]
	public void ACreeperSpitsAndDiesToTheShootButtonFor50()
	{
		// Finger 1 at 936 320 holds the default Shoot button; life below 100 shows that a
		// creeper's spit landed during the 2 s.
		string o = Game.Play(Game.AtWave(1), "wait 13", "show", "touch 1 936 320", "wait 2", "show");
		Assert.True(Game.Shown(o, "life").Last() < 100);
		Assert.Equal(new[] { 0, 50 }, Game.Shown(o, "score"));
		Assert.Equal(new[] { 5, 4 }, Game.Shown(o, "enemyCount"));
	}

	[Fact]
	public void InWave6AKilledCreeperEvolvesInsteadOfDying()
	{
		string o = Game.Play(Game.AtWave(6), "wait 13", "look creeperEvolved", "touch 1 936 320", "wait 3", "look creeperEvolved");
		// Across the two looks, the evolved skin is seen exactly once.
		Assert.Single(o.Split("obj creeperEvolvedSkin(Clone)").Skip(1));
	}

	[Fact]
	public void BugsFlyAtThePlayerAndDieFor25()
	{
		string o = Game.Play(Game.AtWave(2), "wait 13.1", "look Bug", "show", "touch 1 936 320", "wait 2", "look Bug", "show");
		// show prints gui crossHair1, so splitting on it separates the look before the shots (3
		// bugs) from the look after them (2 bugs). A score of 25 more than a multiple of 50 shows
		// that a bug's 25 was added.
		string[] looks = o.Split("gui crossHair1");
		Assert.Equal(3, looks[0].Split("obj Bug").Length - 1);
		Assert.Equal(2, looks[1].Split("obj Bug").Length - 1);
		Assert.Contains(Game.Shown(o, "score"), s => s % 50 == 25);
	}

	[Fact]
	public void TheBoarChargesGoresAndDiesFor150()
	{
		using Game.Session game = new Game.Session(Game.AtWave(4));
		string seen = game.Run("wait 13", "show", "wait 3", "show", "look Boar", "touch 1 936 320");
		List<int> score = null;
		// Fight turns toward the Boar until two consecutive scores differ by 150 or more, which is
		// one boar kill.
		seen += Game.Fight(game, o => (score = Game.Shown(o, "score")).Count > 1 && score.Zip(score.Skip(1), (a, b) => b - a).Any(d => d >= 150), "Boar");
		Assert.Contains("obj Boar0 1.2 -11.8 0.4", seen);
		// The first life drop is 20, the cost of one gore.
		Assert.Equal(new[] { 100, 80 }, Game.Shown(seen, "life").Take(2));
		Assert.Contains(score.Zip(score.Skip(1), (a, b) => b - a), d => d >= 150);
		// an enemy's hit turns the boar on it, and 10 s later back on the Player
		Assert.DoesNotContain("at boarScript.Update", Game.Play(Game.AtWave(4), "wait 30"));
	}

	[Fact]
	public void TwoSpidersCountThreeKillsEachDieToBulletsAndComeBack()
	{
		string o = Game.Play(Game.AtWave(7), "wait 13.1", "show", "touch 1 936 320", "wait 2", "show", "wait 3", "look Spider", "show", "wait 2", "look Spider");
		// The wave starts at 62 = 5 * 7 + 3 * 7 + 2 * 3, the two spiders adding 3 each.
		Assert.Equal(new[] { 5 * 7 + 3 * 7 + 2 * 3, 61, 59 }, Game.Shown(o, "enemyCount"));
		Assert.Equal(new[] { 0, 0, 50 }, Game.Shown(o, "score"));
		string[] looks = o.Split("gui crossHair1");
		// Spider1 is hidden between the hide at 2.5 s and the respawn at 5 s after its death, then
		// stands again at its spawn point.
		Assert.DoesNotContain("obj Spider1", looks[2]);
		Assert.Contains("obj Spider1 0.3 -11.0 7.9", looks[3]);
	}

	[Fact]
	public void HitsTakeLifeFlashTheBloodAndFallingOffTheMapKills()
	{
		// The drag from 200 200 down to 200 100 reverses the forward walk of
		// TouchesMoveTurnAndJumpThePlayer and takes the Player off the map within the 10 s.
		string o = Game.Play(Game.AtWave(1), "wait 14", "show", "touch 2 200 200", "touch 2 200 100", "wait 10", "show");
		Assert.True(Game.Shown(o, "life")[0] < 100);
		Assert.Contains("gui blood", o);
		Assert.Contains("text message: GAME OVER", o);
		using Game.Session game = new Game.Session(Game.AtWave(1));
		// the Player steps aside, so that the slaps do not push it into the pit
		string seen = game.Run("wait 12", "touch 3 200 200", "touch 3 300 200", "wait 5", "lift 3");
		while (!Game.Shown(seen, "life").Any(l => l < 25)) seen += game.Run("wait 1", "show");
		Assert.Contains("gui blood", game.Run("wait 2", "show"));
	}

	[Fact]
	public void TheLastKillEndsTheWaveWithAccuracyTimeBonusAndTheNextWave()
	{
		using Game.Session game = new Game.Session(Game.AtWave(1));
		string o = game.Run("wait 12", "touch 1 936 320");
		// Fight keeps the shoot button held and turns toward creepers until the wave is complete;
		// the 35 s watch then covers the summary and the start of the next wave.
		o += Game.Fight(game, seen => seen.Contains("text message: Wave Complete"), "Creeper");
		o += game.Run("lift 1") + game.Run(Game.Watch(35));
		Assert.Contains("text message: Wave Complete", o);
		// hits of all shots fired, with both hits and misses
		Assert.InRange(int.Parse(Regex.Match(o, "text subMessage: Acurracy (-?[0-9]+)%").Groups[1].Value), 1, 99);
		Assert.Contains("text subMessage: Time Bonus +", o);
		Assert.Contains("viewCamera loadAd", o);
		Assert.Contains("text message: Wave 2", o);
	}

	[Fact]
	public void TheWormRisesHurtsSlamsSpawnsCreepersAndItsDeathCompletesTheGame()
	{
		// dv and pv at 5 are the highest upgrade levels the shop sells, which makes the full worm
		// fight winnable within Fight's 900 turns.
		string prefs = Game.Prefs("music=1", "wave=8", "dv=5,5,5,5,5,5", "pv=5,5,5");
		using Game.Session game = new Game.Session("--seed 1 --prefs " + prefs);
		string seen = game.Run("wait 13", "show", "wait 3.5", "touch 1 936 320");
		seen += Game.Fight(game, o => o.Contains("level menu"), "wormSkin", new[] { "Creeper", "Spider" }, true);
		Assert.Contains("text message: Shock Worm", seen);
		Assert.Contains(Game.Shown(seen, "life"), l => l < 100);
		Assert.Contains("obj Creeper0", seen);
		Assert.Contains("text blife: 0%", seen);
		// Searching only after the first level start excludes the menu that is shown before play
		// starts.
		Assert.Contains("text message: Game Complete", seen.Substring(seen.IndexOf("level start")));
		Assert.Contains("level menu", seen.Substring(seen.IndexOf("level start")));
	}

	[Fact]
	public void TheSpiderBossIsHurtThroughItsHeadSpewsBeetlesAndItsDeathEndsTheWave()
	{
		// The desktop player moves and presses the mouse at 0 30 to keep firing at the boss, then
		// watches for 25 s.
		string o = Game.Play(Game.AtWave(5, "--desktop"), "wait 3", "show", "wait 7", "show", "wait 4", "move 0 30", "press 0 30", Game.Watch(25));
		Assert.Contains("text message: Boss Fight!", o);
		Assert.Contains("text message: Venom Spider", o);
		Assert.Contains(Game.Shown(o, "blife"), l => l > 0 && l < 100);
		Assert.Contains("text blife: 0%", o);
		Assert.Equal(5000, Game.Shown(o, "score").Max());
		Assert.Contains("text message: Wave Complete", o);
		string beetles = Game.Play(Game.AtWave(5), "wait 14", "touch 1 936 320", "wait 12", "look Beetle", "wait 2", "show");
		Assert.Contains("obj Beetle", beetles);
		// A positive score that divides by 15 shows that beetle kills scored.
		Assert.Contains(Game.Shown(beetles, "score"), s => s > 0 && s % 15 == 0);
		// the Player stands: each spit costs 8 once, and the next spit comes more than a second later
		string[] watch = Enumerable.Repeat(new[] { "wait 0.2", "show" }, 125).SelectMany(c => c).ToArray();
		List<int> life = Game.Shown(Game.Play(Game.AtWave(5), "wait 13", watch), "life");
		List<int> drops = life.Zip(life.Skip(1), (a, b) => a - b).Where(d => d > 0).ToList();
		Assert.Contains(8, drops);
		Assert.All(drops, d => Assert.True(d < 16));
	}

	[Fact]
	public void TheLiteEditionGoesFromWave3ToTheBossAndAClickOpensTheStoreAndQuits()
	{
		using (Game.Session game = new Game.Session("--seed 1 --lite --prefs " + Game.Prefs("music=1", "wave=2", "dv=5,5,5,5,5,5", "pv=5,5,5")))
		{
			string seen = game.Run("wait 13", "touch 1 936 320");
			seen += Game.Fight(game, o => o.Contains("GET THE FULL GAME NOW!") || o.Contains("GAME OVER"), "Creeper", new[] { "Bug", "Creeper" }, true);
			// The lite edition jumps from wave 3 to a boss fight, and the sales message appears
			// with the fullVersion button instead of wave 4.
			Assert.Matches("Wave 3(.|\n)*Boss Fight!(.|\n)*text message: GET THE FULL GAME NOW!\ngui fullVersion", seen);
			Assert.DoesNotContain("Wave 4", seen);
			// A click after the message opens the store link, and the program quits.
			Assert.Contains("url https://itunes.apple.com/us/app/frantic/id000000000?ls=1&mt=12\nquit", game.Run("lift 1", "click 500 300"));
		}
		// In the lite edition, a save at wave 5 falls back to the menu within 23 s.
		Assert.Matches("level start\n(.|\n)*level menu", Game.Play(Game.AtWave(5, "--lite"), "wait 23"));
	}

	[Fact]
	public void AHealthPowerUpTakenAfterAHitRaisesLifeAndTheNextShowsLater()
	{
		using Game.Session game = new Game.Session(Game.AtWave(1));
		string seen = game.Run("wait 13", "touch 1 936 320");
		while (!Game.Shown(seen, "life").Any(l => l < 100)) seen += game.Run("wait 0.5", "show");
		seen += Game.Fight(game, o => o.Contains("text message: Health"), "Creeper", null, true);
		List<int> life = Game.Shown(seen, "life");
		Assert.Contains(life.Zip(life.Skip(1), (a, b) => b - a), rise => rise > 0);
		Assert.Matches("obj (Health|Shield|Damage)", game.Run("wait 5.5", "look Health", "look Shield", "look Damage"));
	}

	[Fact]
	public void ANewWeaponIsAnnouncedAndTakingOneChangesTheGun()
	{
		using Game.Session game = new Game.Session("--seed 1 --prefs " + Game.Prefs("music=1", "wave=1", "dv=5,5,5,5,5,5", "pv=5,5,5"));
		string seen = game.Run("wait 13", "touch 1 936 320");
		// until the gun in hand is a rifle: the assault rifle, known from wave 3, or a later one
		seen += Game.Fight(game, o => o.Contains("GAME OVER") || game.Run("look rifle").Contains("obj rifle"), "Creeper", new[] { "Bug" }, true);
		Assert.Matches("Wave 2(.|\n)*text message: New Weapon(.|\n)*text message: Magnum(.|\n)*Wave 3", seen);
		Assert.DoesNotContain("GAME OVER", seen);
	}

	[Fact]
	public void PauseStopsTimeLetsTheButtonsSliderAndMusicBeSetThenResumesOrExits()
	{
		using Game.Session game = new Game.Session(Game.AtWave(1));
		game.Run("wait 14");
		// Finger 5 at 970 715 opens the pause screen; the look is repeated after 2 s of waiting,
		// and an equal output shows that time is stopped.
		string paused = game.Run("touch 5 970 715", "lift 5", "show", "look Creeper");
		Assert.Contains("gui resumeButton 412 450 200 80", paused);
		Assert.Contains("text helpText: Drag the jump and shoot buttons to move them", paused);
		Assert.Equal(paused, game.Run("wait 2", "show", "look Creeper"));
		string set = game.Run("press 936 320", "move 900 300", "move 860 280", "move 820 260", "release", "press 500 210", "release", "click 510 300");
		Assert.Contains("pref music=0", set);
		// Dragging from 936 320 to 820 260 moves the button with the pointer at its centre: 820 -
		// 64 = 756 and 260 - 64 = 196, half of 128 off each.
		Assert.Contains("pref sbx=756\npref sby=196\n", set);
		Assert.Contains("pref touch=94\n", set);
		string resumed = game.Run("click 500 490", "wait 1", "show");
		Assert.Contains("gui Shoot 756 196 128 128", resumed);
		Assert.Contains("text escText", resumed);
		// The output opens with level menu and level start as the saved wave resumes, so skipping
		// 20 characters leaves only the menu reached by Escape and the exit click.
		Assert.Contains("level menu", Game.Play(Game.AtWave(1, "--desktop"), "wait 14", "key Escape", "click 500 390").Substring(20));
	}

	[Fact]
	public void GameOverPostsTheScoreCountsDownAndTheContinueButtonResumesTheWave()
	{
		string o = Game.Play(Game.AtWave(1), "wait 13", "touch 1 936 320", "wait 2", "lift 1", Game.Watch(60), "prefs");
		Assert.Contains("googlePlay postScore 50\n", o);
		// The continue countdown runs from 9 to 1, then the game returns to the menu.
		Assert.Matches("text message: GAME OVER(.|\n)*text continueText: 9(.|\n)*text continueText: 1\n(.|\n)*level menu", o);
		Assert.Contains("text continueScore: New Best!:000050", o);
		Assert.Contains("pref best=50\npref dits=5062", o);
		using Game.Session game = new Game.Session(Game.AtWave(1));
		string seen = "";
		while (!seen.Contains("GAME OVER")) seen += game.Run("wait 1", "show");
		// Clicking continue at 500 190 goes through the menu and straight back into the game.
		Assert.Contains("level menu\nlevel start\n", game.Run("click 500 190"));
	}

	[Fact]
	public void RadarDotsFollowTheirEnemies()
	{
		string o = Game.Play(Game.AtWave(1), "wait 14", "look radarDot", "look Creeper", "wait 1", "look radarDot", "look Creeper");
		// x and z of each shown model of that name, in order: the dots and the creepers both in the order of the enemy list
		List<string> dots = Game.Places(o, "radarDot"), creepers = Game.Places(o, "Creeper");
		// 10 dots over two looks are five per look, one per creeper, at the creepers' own x and z
		// and in the same order; the second look differs because both moved.
		Assert.Equal(10, dots.Count);
		Assert.Equal(creepers, dots);
		Assert.NotEqual(dots.Take(5), dots.Skip(5));
	}

	[Fact]
	public void TouchesMoveTurnAndJumpThePlayer()
	{
		string o = Game.Play(Game.AtWave(1), "wait 8", "look hands", "touch 3 200 200", "touch 3 200 300", "wait 1", "lift 3", "look hands",
			"touch 2 700 400", "touch 2 986 400", "wait 0.5", "look hands", "touch 4 790 370", "wait 0.3", "look hands");
		// The forward drag moves z from 0.4 to 2.4 in 1 s; the turn drag from 700 to 986 swings
		// the hands to 0.4, 1.7; finger 4 at 790 370 jumps them from -10.6 to -9.5 in 0.3 s.
		Assert.Contains("obj hands 0.3 -10.6 0.4\nobj hands 0.3 -10.6 2.4\nobj hands 0.4 -10.6 1.7\nobj hands 0.4 -9.5 1.7", o);
		string faster = Game.Play("--seed 1 --prefs " + Game.Prefs("music=1", "wave=1", "touch=125"), "wait 8", "touch 2 700 400", "touch 2 710 400", "wait 0.5", "look hands");
		// With touch=125, even a 10-pixel turn drag moves the hands off their start.
		Assert.DoesNotContain("obj hands 0.3 -10.6 0.4", faster);
	}

	[Fact]
	public void TheMouseTurnsAndTiltsTheDesktopPlayerButNotInCutscenesOrPause()
	{
		string o = Game.Play(Game.AtWave(1, "--desktop"), "move 100 0", "wait 8", "look hands", "move 200 0", "wait 0.5", "look hands", "move 200 50", "wait 0.5", "look hands",
			"wait 5", "key Escape", "move 300 50", "wait 0.5", "look hands");
		// The move before the cutscene ends and the move during pause leave the hands as they
		// were; the x move turns the Player, and the y move tilts the view, raising y from -10.6
		// to -10.4.
		Assert.Contains("obj hands 0.3 -10.6 0.4\nobj hands 0.5 -10.6 0.0\nobj hands 0.6 -10.4 0.1\nobj hands 0.6 -10.4 0.1", o);
	}

	[Fact]
	public void TheScreenFadesAndTheHudHidesInCutscenesAndShowsTheBossLifeOnlyOnBossWaves()
	{
		using Game.Session game = new Game.Session(Game.AtWave(1));
		// The same session is sampled at 2 s, during the cutscene, and at 11 s, during play.
		string cutscene = game.Run("wait 2", "show"), play = game.Run("wait 9", "show");
		Assert.Contains("gui fader", cutscene);
		Assert.DoesNotContain("text life", cutscene);
		Assert.Contains("text life: 100%", play);
		Assert.DoesNotContain("blife", play);
		Assert.Contains("text blife: 100%", Game.Play(Game.AtWave(5), "wait 14", "show"));
	}
}
