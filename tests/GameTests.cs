/*
 * Checks the game end to end: each test restarts it with Program.Start, feeds script lines to
 * Program.Run, and looks for fragments of the screen printed after each line. Mouse positions pass
 * through the camera's 60-pixels-a-unit mapping, so with the camera at the origin a screen point
 * (x, y) lands at ((x-400)/60, (y-300)/60).
 */
using System.Linq;
using Xunit;

public class GameTests {
	static string[] Play(params string[] lines) {
		Program.Start();
		return lines.Select(Program.Run).ToArray();
	}

	[Fact]
	public void SplashLoadsTheGameAfterItsDelay() {
		// 195 frames, then 10 more, so the game scene must appear between 3.9 s and 4.1 s.
		var s = Play("3.9", "0.2");
		Assert.DoesNotContain("player", s[0]);
		Assert.Contains("player (-5.00,0.00)", s[1]);
	}

	[Fact]
	public void CursorIsSetAtStart() {
		Assert.StartsWith("t=0.02 cursor=cursor\n", Play("0.02")[0]);
	}

	[Fact]
	public void FirstJumpEndsTheStoryAndGivesControl() {
		// Horizontal input before the first Jump leaves the player at (-5,0). The first Jump hides
		// only Press Jump, and the second hides Story.
		var s = Play("4.1", "0.5 Horizontal=1", "0.02 Jump", "0.2 Horizontal=1", "0.02 Jump");
		Assert.Contains("text: Story\n  text: Press Jump\n", s[1]);
		Assert.Contains("player (-5.00,0.00)", s[1]);
		Assert.DoesNotContain("Press Jump", s[2]);
		Assert.Contains("facing 3\n", s[3]);
		Assert.DoesNotContain("Story", s[4]);
	}

	[Fact]
	public void AxesMoveThePlayerAndSetItsFacing() {
		var s = Play("4.1", "0.02 Jump", "0.2 Vertical=1", "0.2 Horizontal=1", "0.2 Vertical=-1", "0.2 Horizontal=-1", "0.2");
		Assert.Contains("player (-5.00,0.10) facing 2\n", s[2]);
		Assert.Contains("facing 3\n", s[3]);
		Assert.Contains("facing 0\n", s[4]);
		Assert.Contains("facing 1\n", s[5]);
		Assert.Contains("facing -1\n", s[6]);
	}

	[Fact]
	public void Fire1ThrowsTowardTheMouse() {
		// 580,420 maps to (3,2), the upper enemy, and 100,300 maps to (-5,0), the player's
		// starting point.
		var s = Play("4.1", "0.02 Jump", "0.1 Fire1 mouse=580,420", "0.1 Fire1 mouse=100,300", "1");
		Assert.Contains("tomato (-4.49,0.08)\n", s[2]);
		Assert.Contains("tomato (-5.20,0.00)\n", s[4]);
	}

	[Fact]
	public void EnemiesThrowWhileThePlayerIsInRange() {
		var s = Play("4.1", "0.02 Jump", "2 Horizontal=1", "0.48", "0.02", "4 Horizontal=-1", "2.1");
		Assert.Contains("tomato (2.80,2.00)", s[2]);
		Assert.DoesNotContain("tomato (2.80,2.00)", s[3]);
		Assert.Contains("(3.00,2.00) life 1.00", s[3]);
		Assert.Contains("tomato (2.80,2.00)", s[4]);
		Assert.DoesNotContain("tomato", s[6]);
	}

	[Fact]
	public void FirstThrowAimsAtTheEnteringPlayer() {
		var s = Play("4.1", "0.02 Jump", "2 Horizontal=1", "0.3");
		Assert.Contains("player (0.63,0.00)", s[2]);
		// From (2.80,2.00), 1.2 units along (0.63 - 3, 0 - 2): toward the player, not the origin.
		Assert.Contains("tomato (1.88,1.23)", s[3]);
	}

	[Fact]
	public void TomatoesSmashOnEnemiesAndVanishOnBackgroundOrAfterTwoSeconds() {
		// 0,300 aims at (-6.67,0), toward the background circle at x=-8. 100,600 aims straight up
		// at (-5,5), and that tomato is still there 1.9 s after its throw and gone by 2.1 s.
		var s = Play("4.1", "0.02 Jump", "0.1 Fire1 mouse=0,300", "0.4", "0.1 Fire1 mouse=100,600", "1.8", "0.2",
			"1 Horizontal=1", "3", "0.1 Fire1 mouse=580,420", "0.9", "0.5");
		Assert.DoesNotContain("tomato", s[3]);
		Assert.Contains("tomato (-5.20,7.52)\n", s[5]);
		Assert.DoesNotContain("tomato", s[6]);
		Assert.Contains("enemy (3.00,2.00) life 0.80 red 0.20", s[10]);
		Assert.Contains(" smashed", s[10]);
		Assert.DoesNotContain("tomato", s[11]);
	}

	[Fact]
	public void FifthHitRelievesOneSoulOnce() {
		var t = "0.3 Fire1 mouse=580,420";
		// Each hit takes 0.2 off a life of 1. Four hits leave 0.20, the fifth reaches 0 and adds
		// one soul, and a sixth goes to -0.20 without adding another.
		var s = Play("4.1", "0.02 Jump", "1 Horizontal=1", "3", t, t, t, t, "1", t, "1", t, "1");
		Assert.Contains("life 0.20", s[8]);
		Assert.Contains("Souls: 0", s[8]);
		Assert.Contains("Souls: 1", s[10]);
		Assert.Contains("life -0.20", s[12]);
		Assert.Contains("Souls: 1", s[12]);
	}

	[Fact]
	public void GameOverWhenEveryEnemyIsRelieved() {
		// 568,420 and 568,180 map to (2.8,2) and (2.8,-2), so the lines alternate between the two
		// enemies, five hits each. After game over, Vertical input no longer turns the player to
		// facing 2.
		string a = "0.3 Fire1 mouse=568,420", b = "0.3 Fire1 mouse=568,180";
		var s = Play("4.1", "0.02 Jump", "2 Horizontal=1", "0.6 Horizontal=-1", a, b, a, b, a, b, a, b, a, b, "3", "0.5 Vertical=1");
		Assert.Contains("text: Game over", s[14]);
		Assert.DoesNotContain("tomato", s[14]);
		Assert.DoesNotContain("facing 2", s[15]);
	}
}
