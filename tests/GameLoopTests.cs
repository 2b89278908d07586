/*
 * Drives the flying game scene through the Play and Engine test helpers. Each test starts from the
 * main menu and then steps frames one at a time. Fly is the shared autopilot. On every frame it
 * picks the next wall cell and taps through the screen collider whenever the bird sinks below a
 * height that an aim function derives from that cell. The aims steer it differently: Gap passes
 * walls, IntoUpWall crashes into the upper wall, and a constant of -1000 never taps, so the bird
 * falls.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameLoopTests
{
	/// <summary>
	/// The bird is looked up by name on every read, so each access sees whatever object is called
	/// Bird at that moment, including after a retry.
	/// </summary>
	static Transform Bird { get { return GameObject.Find("Bird").transform; } }

	static WallCellRootScript[] Cells { get { return WallPanelScript.instanceObj.wallCellRootArray; } }

	/// <summary>
	/// A run counts as ended exactly when the retry panel is visible, whether the bird fell or hit
	/// a wall.
	/// </summary>
	static bool RunEnded { get { return Play.Shown("FailedLevelRetryPanel"); } }

	static void StartGame() {
		Play.Start();
		Play.Do("click StartGameButton");
		Assert.Equal("GameLoop", Play.Scene);
	}

	/// <summary>Taps whenever the bird sinks below the height the aim gives, frame by frame.</summary>
	static void Fly(Func<WallCellRootScript, float> aim, Func<bool> until) {
		// The loop checks until() before each frame and stops after 1200 frames. The assert after
		// the loop then fails the test if the goal was never reached.
		for (int i = 0; i < 1200 && !until(); i++) {
			// A cell stays the target until the bird is 80 units past its x, and the nearest such
			// cell wins. First throws if no cell qualifies.
			WallCellRootScript next = Cells.Where(c => c.transform.position.x + 80 > Bird.position.x).OrderBy(c => c.transform.position.x).First();
			// A tap is sent only when the bird is more than 40 below the aim. For example, an aim
			// of 25 taps only while the local y is below -15.
			if (Bird.localPosition.y < aim(next) - 40) GameObject.Find("ScreenCollider").SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			Engine.Frames(1);
		}
		Assert.True(until());
	}

	/// <summary>
	/// This is the midpoint of the two wall sprites. For example, sprites at 518 and -468 give (518
	/// - 468) / 2 = 25.
	/// </summary>
	static float Gap(WallCellRootScript cell) {
		return (cell.upWallSprite.transform.localPosition.y + cell.downWallSprite.transform.localPosition.y) / 2;
	}

	/// <summary>
	/// Aiming 150 above the upper sprite keeps the bird high enough to run into the upper wall
	/// rather than through the gap.
	/// </summary>
	static float IntoUpWall(WallCellRootScript cell) { return cell.upWallSprite.transform.localPosition.y + 150; }

	static void PassFirstWall() { Fly(Gap, () => Play.Text("ScoreLabel") == "1"); }

	[Fact]
	public void WithoutTapsTheBirdFallsOutAndTheRunEndsAndATapLiftsIt() {
		StartGame();
		Play.Do("frames 50");
		Assert.True(RunEnded);
		// Falling below -568 marks a run that ended by dropping out, not by a collision.
		Assert.True(Bird.localPosition.y < -568);
		Assert.True(WallPanelScript.instanceObj.stopMove);
		// The first cell's x is recorded so the next 10 frames can prove the walls stay frozen
		// once the run has ended.
		float wallX = Cells[0].transform.position.x;
		Play.Do("frames 10");
		Assert.Equal(wallX, Cells[0].transform.position.x);

		Play.Do("click RetryButton");
		float y = Bird.localPosition.y;
		Play.Do("tap");
		Assert.True(Bird.localPosition.y > y + 30);
	}

	[Fact]
	public void PassingWallsRaisesTheScoreShown() {
		StartGame();
		Assert.Equal("0", Play.Text("ScoreLabel"));
		PassFirstWall();
		Assert.False(RunEnded);
		Assert.Equal(1, GP.mCurSucceedWallIndex);
	}

	[Fact]
	public void HittingAWallEndsTheRunAndTheBestScoreIsKept() {
		StartGame();
		PassFirstWall();
		Fly(IntoUpWall, () => RunEnded);
		// The bird is still above -568 here, so this run ended on the wall and not by falling.
		Assert.True(Bird.localPosition.y > -568);
		string best = "BEST: " + GP.mCurSucceedWallIndex;
		Assert.Equal(best, Play.Text("BestScoreLabel"));

		Play.Start(false);
		Play.Do("click StartGameButton");
		// With an aim of -1000 a tap would come only below -1040, and the run ends before that, so
		// this run scores 0. The best label must not drop to that 0.
		Fly(c => -1000, () => RunEnded);
		Assert.Equal(0, GP.mCurSucceedWallIndex);
		Assert.Equal(best, Play.Text("BestScoreLabel"));
	}

	[Fact]
	public void RetryStartsAgainFromZeroAndTheOtherButtonsWorkAsInTheMenu() {
		StartGame();
		PassFirstWall();
		Fly(IntoUpWall, () => RunEnded);
		Play.Do("click RetryButton");
		Assert.False(RunEnded);
		Assert.Equal("0", Play.Text("ScoreLabel"));
		// A retry must put the bird back near the start height and the first wall back in its
		// starting range, with the walls moving again.
		Assert.InRange(Bird.localPosition.y, -50, 0);
		Assert.InRange(Cells[0].transform.position.x, 540, 640);
		Assert.False(WallPanelScript.instanceObj.stopMove);

		Fly(c => -1000, () => RunEnded);
		int rated = AdManager.ratePagesOpened;
		Play.Do("click RateButton");
		Assert.Equal(rated + 1, AdManager.ratePagesOpened);
		Assert.Contains("best score : " + PlayerRecord.Instance.mBestScore, Play.Output(() => Play.Do("click FacebookButton")));
		Assert.Contains("leaderboard braveFlyerScoreLeaderboard", Play.Output(() => Play.Do("click GameCenterButton")));
		Play.Do("click BackToMainMenuButton");
		Assert.Equal("MainMenu", Play.Scene);
	}

	[Fact]
	public void EveryFifthEndOfARunShowsAnAd() {
		StartGame();
		int ads = AdManager.adsShown;
		for (int run = 1; run <= 10; run++) {
			Fly(c => -1000, () => RunEnded);
			// Ads grow by run / 5 in integer division: runs 1 to 4 add none, run 5 adds one, and
			// run 10 adds two.
			Assert.Equal(ads + run / 5, AdManager.adsShown);
			Play.Do("click RetryButton");
		}
	}

	[Fact]
	public void TheLeaderboardGetsTheScore() {
		StartGame();
		PassFirstWall();
		string output = Play.Output(() => Fly(c => -1000, () => RunEnded));
		Assert.Contains("braveFlyerScoreLeaderboard gets score " + GP.mCurSucceedWallIndex, output);
		Assert.NotEqual(0, GP.mCurSucceedWallIndex);
	}

	[Fact]
	public void WallsRecycleWithGrowingIndicesAndAFixedTenthCell() {
		StartGame();
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Cells.Select(c => c.wallIndex));
		// The bird's collider is turned off so walls cannot end the run while the cells are
		// recycled.
		Bird.GetComponent<BoxCollider2D>().enabled = false;
		// The fifth cell reaching index 10 means all five cells have been reused once, each with
		// its index raised by five.
		Fly(c => 0, () => Cells[4].wallIndex == 10);
		Assert.Equal(new[] { 6, 7, 8, 9, 10 }, Cells.Select(c => c.wallIndex));
		// The exact local x values pin the spacing of the recycled cells. The tenth cell must also
		// get fixed wall heights and an active moveSprite that the ninth does not have.
		Assert.Equal(2000 + 470, Cells[0].transform.localPosition.x);
		Assert.Equal(2470 + 465, Cells[1].transform.localPosition.x);
		Assert.Equal(518, Cells[4].upWallSprite.transform.localPosition.y);
		Assert.Equal(-468, Cells[4].downWallSprite.transform.localPosition.y);
		Assert.True(Cells[4].moveSprite.gameObject.activeSelf);
		Assert.False(Cells[3].moveSprite.gameObject.activeSelf);
	}
}
