/*
 * Unit-tests standalone helpers without loading a scene. These are the tile link path finder, the
 * point-to-point PathMover, the pooled PrefabSpawner, the EventParam key-value bag, coin
 * formatting and tween callbacks in GHelper, item and level state and target scores in GP, and the
 * DES string round trip. Several tests write static GP fields or call Engine.Reset first, because
 * those helpers read shared global state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests
{
	/// <summary>An 8x8 grid of tiles with an empty border; the given x,y pairs are empty too.</summary>
	static bool[,] Board(params int[] empty) {
		// Board also writes the global GP slot counts as a side effect, which the path finder and
		// GP level reset read.
		GP.mSlotXCount = 8;
		GP.mSlotYCount = 8;
		bool[,] map = new bool[8, 8];
		// Only cells 1 to 6 hold tiles, which leaves a free border ring at indices 0 and 7 that
		// paths may go around.
		for (int x = 1; x < 7; x++) for (int y = 1; y < 7; y++) map[x, y] = true;
		// The arguments are read as x,y pairs, so Board(2, 1) clears (2, 1). An odd count would
		// index past the end.
		for (int i = 0; i < empty.Length; i += 2) map[empty[i], empty[i + 1]] = false;
		return map;
	}

	[Fact]
	public void PathFinderLinksStraightOneCornerAndTwoCornerPathsAndNoneWhenBlocked() {
		LKPathData path = LKPathFinder.FindPath(1, 2, 1, 1, Board());
		Assert.Equal(LKPathType.LineHType, path.pathType);
		// The y pair of the straight path comes back as 1, 2.
		Assert.Equal(new[] { 1, 2 }, new[] { path.y1, path.y2 });
		Assert.Equal(LKPathType.LineWType, LKPathFinder.FindPath(2, 1, 1, 1, Board()).pathType);

		path = LKPathFinder.FindPath(1, 1, 2, 2, Board(2, 1));
		Assert.Equal(LKPathType.OneCornerWType, path.pathType);
		Assert.Equal(new[] { 2, 1 }, new[] { path.x2, path.y2 });
		Assert.Equal(LKPathType.OneCornerHType, LKPathFinder.FindPath(2, 2, 1, 1, Board(1, 2)).pathType);

		// Clearing column 2 from row 1 to row 3 opens a route with two corners, at (2, 1) and (2,
		// 3).
		path = LKPathFinder.FindPath(1, 1, 3, 3, Board(2, 1, 2, 2, 2, 3));
		Assert.Equal(LKPathType.TwoCornerAWType, path.pathType);
		Assert.Equal(new[] { 2, 1, 2, 3 }, new[] { path.x2, path.y2, path.x3, path.y3 });

		// The tile at (1, 2) blocks the direct column, so the path must leave through the free
		// border column at x = 0.
		path = LKPathFinder.FindPath(1, 1, 1, 3, Board());
		Assert.Equal(LKPathType.TwoCornerBLeftType, path.pathType);
		Assert.Equal(0, path.x2);
		Assert.Equal(LKPathType.TwoCornerBTopType, LKPathFinder.FindPath(2, 6, 4, 6, Board()).pathType);

		bool[,] map = Board();
		// Tiles at (2, 2) and (4, 4) enclosed by full rows and columns have no path at all. The
		// search must also leave both endpoint cells set in the map.
		Assert.Null(LKPathFinder.FindPath(2, 2, 4, 4, map));
		Assert.True(map[2, 2] && map[4, 4]);
	}

	static PathMover Mover() { return new GameObject("Mover").AddComponent<PathMover>(); }

	static void Walk(PathMover mover, float step) {
		// DoUpdate is called until it reports the end. The assert fails the test if the mover
		// needs 1000 or more steps.
		for (int steps = 0; !mover.DoUpdate(step); steps++) Assert.True(steps < 1000);
	}

	static void AssertAt(PathMover mover, float x, float y) {
		// The precision of 3 digits lets float steps land near the target point.
		Assert.Equal(x, mover.transform.position.x, 3);
		Assert.Equal(y, mover.transform.position.y, 3);
	}

	[Fact]
	public void PathMoverWalksEachKindOfPathToItsEnd() {
		Engine.Reset();
		PathMover mover = Mover();
		List<Vector2> points = new List<Vector2>();
		List<int> values = new List<int>();
		int finished = 0;
		// The legs have lengths 5 and 6. Finishing 11 units in 2 time units gives the speed of 5.5
		// asserted below.
		mover.SetPathPoint(new List<Vector2> { new Vector2(0, 0), new Vector2(3, 4), new Vector2(3, 10) }, 2, go => { Assert.Same(mover.gameObject, go); finished++; });
		mover.SetGetOnePointHandler((pos, data, value) => { points.Add(pos); values.Add(value); });
		Assert.Equal(5.5f, mover.speed);
		Walk(mover, 0.25f);
		AssertAt(mover, 3, 10);
		// The point handler fires for every point except the last one, whose arrival goes to the
		// finish callback instead.
		Assert.Equal(new[] { new Vector2(0, 0), new Vector2(3, 4) }, points);
		// Another update after the finish still returns true and does not call the finish callback
		// a second time.
		Assert.True(mover.DoUpdate(0.25f));
		Assert.Equal(1, finished);

		// At speed 10 the user values of the first two points, 1 and 2, are reported, but the
		// final point's 3 is not.
		mover.SetPathPointBySpeed(new List<PathPointData> {
			new PathPointData { pathPoint = new Vector2(0, 0), userValue = 1 },
			new PathPointData { pathPoint = new Vector2(0, 5), userValue = 2 },
			new PathPointData { pathPoint = new Vector2(5, 5), userValue = 3 } }, 10, go => finished++);
		mover.SetGetOnePointHandler((pos, data, value) => values.Add(value));
		values.Clear();
		Walk(mover, 0.1f);
		AssertAt(mover, 5, 5);
		Assert.Equal(new[] { 1, 2 }, values);
		Assert.Equal(2, finished);

		// A distance of 10 over 2 time units gives speed 5. The first 0.25 step still leaves the
		// mover at the start.
		mover.SetPathPoint2ByTime(new Vector2(0, 0), new Vector2(6, 8), 2, 0.5f);
		Assert.False(mover.DoUpdate(0.25f));
		AssertAt(mover, 0, 0);
		Assert.Equal(5f, mover.speed);
		Walk(mover, 0.25f);
		AssertAt(mover, 6, 8);

		// This call passes no finish callback, so the finish count stays at 2.
		mover.SetPathPoint2BySpeed(new Vector2(1, 1), new Vector2(1, 5), 4, 0);
		Walk(mover, 0.5f);
		AssertAt(mover, 1, 5);
		Assert.Equal(2, finished);
	}

	[Fact]
	public void PrefabSpawnerHandsOutPooledAndNewInstancesAndTakesThemBack() {
		Engine.Reset();
		Engine.AddPrefab("fx/Spark", () => new GameObject("Spark"));
		PrefabSpawner spawner = null;
		Play.Load(() => {
			spawner = new GameObject("Spawner").AddComponent<PrefabSpawner>();
			spawner.prefabList = new List<PrefabSpawner.PrefabPairElement> {
				new PrefabSpawner.PrefabPairElement { prefabObj = (GameObject)Resources.Load("fx/Spark") } };
		});
		// After loading, the spawner already holds one inactive child, the pooled instance.
		Assert.False(spawner.gameObject.GetComponentsInChildren<Transform>()[1].gameObject.activeSelf);

		GameObject first = spawner.GetPrefabInstance("Spark");
		Assert.Equal("Spark(Clone)", first.name);
		Assert.True(first.activeSelf);
		// A handed-out instance is active and detached, which leaves the spawner with only its own
		// transform.
		Assert.Null(first.transform.parent);
		Assert.Single(spawner.gameObject.GetComponentsInChildren<Transform>());
		GameObject second = spawner.GetPrefabInstance("Spark");
		Assert.NotSame(first, second);

		// Returning an instance deactivates it and parents it back under the spawner, ready for
		// reuse.
		spawner.DestroyPrefabInstance(first);
		Assert.False(first.activeSelf);
		Assert.Same(spawner.transform, first.transform.parent);
		// With a 0.5 delay the instance stays active through the first 20 frames and is pooled by
		// the time 40 frames have run.
		spawner.DestroyPrefabInstance(second, 0.5f);
		Engine.Frames(20);
		Assert.True(second.activeSelf);
		Engine.Frames(20);
		Assert.False(second.activeSelf);
		// The next request reuses the pooled first instance instead of creating a new one.
		Assert.Same(first, spawner.GetPrefabInstance("Spark"));

		GameObject stranger = new GameObject("Stranger");
		// An object the spawner never made is destroyed outright, so Unity's bool conversion reads
		// false.
		spawner.DestroyPrefabInstance(stranger);
		Assert.False(stranger);
	}

	[Fact]
	public void EventParamConvertsOnReadAndGivesDefaultsForMissingKeys() {
		EventParam param = new EventParam();
		param.AddInt("n", 3);
		// Adding the same key again overwrites the value, so n reads 4.
		param.AddInt("n", 4);
		param.AddString("s", "2.5");
		param.AddBoolean("b", true);
		param.AddDouble("d", 7);
		Assert.Equal(4, param.GetInt32("n"));
		Assert.Equal(2.5f, param.GetFloat("s"));
		Assert.Equal("True", param.GetString("b"));
		Assert.Equal(7, param.GetInt32("d"));
		Assert.Equal(string.Empty, param.GetString("none"));
		Assert.Equal(0, param.GetInt32("none"));
		Assert.False(param.GetBoolean("none"));
		// Reading the string "2.5" as an integer throws instead of rounding.
		Assert.Throws<FormatException>(() => param.GetInt32("s"));

		EventParam got = null;
		param.SetCallBack(p => got = p);
		param.GetCallBackHandler()(param);
		Assert.Same(param, got);
	}

	[Fact]
	public void GHelperGroupsCoinDigitsAndRunsTheTweenCallbackOnce() {
		Assert.Equal("0", GHelper.GetCoinCountStr(0));
		Assert.Equal("999", GHelper.GetCoinCountStr(999));
		Assert.Equal("1,000", GHelper.GetCoinCountStr(1000));
		Assert.Equal("1,234,567", GHelper.GetCoinCountStr(1234567));

		Engine.Reset();
		UITweener tween = new GameObject("Tween").AddComponent<UITweener>();
		tween.duration = 0.5f;
		int replaced = 0, runs = 0;
		GHelper.SetTweenOnFinish(tween, () => replaced++);
		// A second SetTweenOnFinish replaces the first callback, so only runs is counted.
		GHelper.SetTweenOnFinish(tween, () => runs++);
		Engine.Frames(40);
		Assert.Equal(new[] { 0, 1 }, new[] { replaced, runs });
		// Enabling the tween again for 5 frames must not run the callback a second time.
		tween.enabled = true;
		Engine.Frames(5);
		Assert.Equal(1, runs);
	}

	[Fact]
	public void GPItemsLevelDataAndTargetScores() {
		// ResetItem is checked 50 times. Each time it must leave Hammer at 0 and give exactly two
		// item kinds one use each.
		for (int i = 0; i < 50; i++) {
			GP.ResetItem();
			Assert.Equal(0, GP.GetItemCount(EnumItemType.Hammer));
			Assert.Equal(2, GP.mItemCurLeftCountArray.Count(n => n == 1));
			Assert.Equal(2, GP.mItemCurLeftCountArray.Sum());
		}

		GP.mSlotXCount = 8;
		GP.mSlotYCount = 8;
		GP.mCurLevelScore = 90;
		GP.mCurWantUseItem = EnumItemType.RedBrush;
		GP.ResetCurLevelData();
		Assert.Equal(0, GP.mCurLevelScore);
		Assert.Equal('0', GP.mCurLevelStar);
		Assert.Equal(EnumItemType.None, GP.mCurWantUseItem);
		// The left slot count follows the grid size, 8 * 8 = 64.
		Assert.Equal(64, GP.mCurLevelLeftSlotCount);
		Assert.False(GP.HasAnyItem());
		GP.SetItemCount(EnumItemType.YellowBrush, 2);
		Assert.Equal(2, GP.GetItemCount(EnumItemType.YellowBrush));
		Assert.True(GP.HasAnyItem());

		EnumItemType[] types = { EnumItemType.Hammer, EnumItemType.BlueBrush, EnumItemType.GreenBrush, EnumItemType.PurpleBrush, EnumItemType.RedBrush, EnumItemType.YellowBrush };
		Assert.Equal(new[] { 0, 2, 3, 1, 4, 0 }, types.Select(GP.GetSpriteIdByItemType));
		// The values fit 960 plus 20 for each level above 1: level 10 gives 960 + 9 * 20 = 1140
		// and level 87 gives 2680. From level 88 on the score holds at 2700.
		Assert.Equal(new[] { 960, 1140, 2680, 2700, 2700 }, new[] { 1, 10, 87, 88, 200 }.Select(GP.GetTargetScore));
	}

	[Fact]
	public void DESRoundTripsAndGivesEmptyForBadInput() {
		// The samples include spaces, '#' and non-ASCII text, and each must come back unchanged
		// after encryption.
		foreach (string text in new[] { "12 wfsef333212", "0#0 2#0 ", "开始游戏" }) {
			string secret = MyDESClass.EncryptStr(text);
			Assert.NotEqual(text, secret);
			Assert.Equal(text, MyDESClass.DecryptStr(secret));
		}
		// Input that is not valid base64 decrypts to an empty string and does not throw.
		Assert.Equal(string.Empty, MyDESClass.DecryptStr("not base64!"));
	}
}
