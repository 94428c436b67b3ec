using Xunit;

// Jobs 8 to 27 of the game scene, played through the example's scenes.
public class GameTests
{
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
}
