/*
 * Checks the persistent data. The level file must parse into targets and slot values and save back
 * unchanged. Internal level numbers are mapped by difficulty. The player record must be encrypted
 * into PlayerPrefs, restored on a restart that keeps data, and its setters must clamp bad input.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class RecordTests
{
	const string LevelFile = "Assets/Resources/LevelData/LevelData.txt";

	[Fact]
	public void LevelDataGivesTargetsAndSlotsAndSavesWhatItReads() {
		// Clearing mHasLoaded forces the next lookup to read the level file again.
		GameLevelDataManager.mHasLoaded = false;
		GameLevelData level = GameLevelDataManager.GetGameLevelData(2);
		Assert.Equal(3, GameLevelDataManager.mTotalLevel);
		Assert.Equal(520, level.mTargetScore);
		Assert.Equal(0, level.GetSlotData(0, 3));
		Assert.Equal(1, level.GetSlotData(1, 3));
		Assert.Equal(4, level.GetSlotData(2, 1));
		Assert.Equal(0, level.GetSlotData(7, 7));

		string original = File.ReadAllText(LevelFile);
		GameLevelDataManager.SaveToFile();
		// Saving must write back exactly the text that was read, so the file is unchanged.
		Assert.Equal(original, File.ReadAllText(LevelFile));
		GameLevelDataManager.mHasLoaded = false;
		Assert.Equal(540, GameLevelDataManager.GetGameLevelData(3).mTargetScore);
	}

	[Fact]
	public void InternalLevelOffsetsByDifficultyAndFallsBackOutOfRange() {
		// Each difficulty adds 0, 30 or 60, so Middle 5 gives 30 + 5 = 35.
		Assert.Equal(5, GameLevelDataManager.GetInternalGameLevel(EnumLevelDifficult.Easy, 5));
		Assert.Equal(35, GameLevelDataManager.GetInternalGameLevel(EnumLevelDifficult.Middle, 5));
		Assert.Equal(65, GameLevelDataManager.GetInternalGameLevel(EnumLevelDifficult.Hard, 5));
		// Numbers out of range fall back to the first level of their difficulty: 1, 31 or 61.
		Assert.Equal(1, GameLevelDataManager.GetInternalGameLevel(EnumLevelDifficult.Easy, 0));
		Assert.Equal(31, GameLevelDataManager.GetInternalGameLevel(EnumLevelDifficult.Middle, 71));
		Assert.Equal(61, GameLevelDataManager.GetInternalGameLevel(EnumLevelDifficult.Hard, 41));
	}

	[Fact]
	public void PlayerRecordIsEncryptedAndReadBackOnANewStart() {
		Play.Start();
		PlayerRecord record = PlayerRecord.Instance;
		record.LoadPlayerRecord();
		Assert.True(record.isFirstLoginToday);
		record.SetBestScore(12);
		record.SetRated(2);
		record.AddCoin(50);
		record.UseCoin(20);
		record.SetLastPlayingLevel(3);
		record.SetLevelStar(1, '2');
		record.SetLevelStar(2, '3');
		record.SaveAllLevelStar();
		// The decrypted record starts with the best score followed by a space, while the stored
		// encrypted text contains no spaces.
		Assert.StartsWith("12 ", MyDESClass.DecryptStr(PlayerPrefs.GetString("UpdateVersion2")));
		Assert.DoesNotContain(" ", PlayerPrefs.GetString("UpdateVersion2"));

		Play.Start(false);
		record = PlayerRecord.Instance;
		Assert.Equal(12, record.mBestScore);
		Assert.Equal(2, record.mRatedCount);
		// 50 added minus 20 used leaves 30 coins.
		Assert.Equal(30, record.GetCoinCount());
		record.LoadPlayerRecord();
		Assert.False(record.isFirstLoginToday);
		Assert.Equal('2', record.GetLevelStar(1));
		Assert.Equal('3', record.GetLevelStar(2));
		// Level 3 was never given a star and reads '9'.
		Assert.Equal('9', record.GetLevelStar(3));
		Assert.Equal(3, record.GetLastPlayingLevel());

		// The loop writes up to one past GP.mMaxLevelCount. After saving, the stars written
		// earlier must survive and that last level must hold its own star.
		for (int level = 3; level <= GP.mMaxLevelCount + 1; level++) record.SetLevelStar(level, '1');
		record.SaveAllLevelStar();
		Play.Start(false);
		PlayerRecord.Instance.LoadPlayerRecord();
		Assert.Equal('3', PlayerRecord.Instance.GetLevelStar(2));
		Assert.Equal('1', PlayerRecord.Instance.GetLevelStar(GP.mMaxLevelCount + 1));
	}

	[Fact]
	public void CoinsNeverGoBelowZeroAndOtherVersionsResetTheScore() {
		Play.Start();
		PlayerRecord record = PlayerRecord.Instance;
		record.SetCoin(-5);
		Assert.Equal(0, record.GetCoinCount());
		record.AddCoin(10);
		// Using 25 coins with only 10 held floors the count at 0 instead of going negative, and
		// adding -30 also floors at 0.
		record.UseCoin(25);
		Assert.Equal(0, record.GetCoinCount());
		record.AddCoin(10);
		record.AddCoin(-30);
		Assert.Equal(0, record.GetCoinCount());
		record.SetLevelStar(1, 'x');
		// An invalid star character reads back as '0', and an out-of-range last level reads back
		// as 1.
		Assert.Equal('0', record.GetLevelStar(1));
		record.SetLastPlayingLevel(500);
		Assert.Equal(1, record.GetLastPlayingLevel());

		record.SetBestScore(40);
		// With a PatchCode of 0.1.5 stored, the next start resets the best score to 0.
		PlayerPrefs.SetString("PatchCode", "0.1.5");
		Play.Start(false);
		Assert.Equal(0, PlayerRecord.Instance.mBestScore);
	}
}
