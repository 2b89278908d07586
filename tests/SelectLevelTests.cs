/*
 * Checks the level-select scene: 100 numbered buttons laid out on pages, each starting its own
 * level, page dots that follow drags of the panel, and the back button.
 */
using UnityEngine;
using Xunit;

public class SelectLevelTests
{
	[Fact]
	public void HundredLevelButtonsOnFivePagesStartTheirLevel() {
		Play.Start();
		Play.Do("load SelectLevel");
		for (int level = 1; level <= 100; level++) Assert.Equal(string.Empty + level, GameObject.Find("level_" + level).GetComponentInChildren<UILabel>().text);
		Assert.Null(GameObject.Find("level_101"));
		Vector3 first = GameObject.Find("level_1").transform.localPosition;
		// Buttons sit 129 apart in a row and rows 154 apart. Level 5 being one row down means four
		// buttons per row.
		Assert.Equal(first.x + 129, GameObject.Find("level_2").transform.localPosition.x);
		Assert.Equal(first.y - 154, GameObject.Find("level_5").transform.localPosition.y);
		// Level 81 sits four pages of 640 to the right, so each page holds 20 levels across five
		// pages.
		Assert.Equal(first.x + 4 * 640, GameObject.Find("level_81").transform.localPosition.x);

		Play.Do("click level_37");
		Assert.Equal(37, GP.mCurGameLevel);
		Assert.Equal("GameLoop", Play.Scene);
	}

	[Fact]
	public void MovingThePanelByAPageHighlightsThatPagesDot() {
		Play.Start();
		Play.Do("load SelectLevel");
		Assert.Equal("button_select_point", Play.Get<UISprite>("PagePoint0").spriteName);
		Assert.Equal(50, Play.Get<UISprite>("PagePoint0").width);
		// Dragging by -1180 lands on the third page (dot 2). The old dot becomes disabled and
		// shrinks from width 50 to 40.
		Play.Do("drag level_3 -1180");
		Assert.Equal("button_select_point", Play.Get<UISprite>("PagePoint2").spriteName);
		Assert.Equal("button_select_point_diasable", Play.Get<UISprite>("PagePoint0").spriteName);
		Assert.Equal(40, Play.Get<UISprite>("PagePoint0").width);
		// A further drag of -430 moves on one more page, to dot 3.
		Play.Do("drag level_50 -430");
		Assert.Equal("button_select_point", Play.Get<UISprite>("PagePoint3").spriteName);
	}

	[Fact]
	public void BackToMainMenuButtonReturnsToMainMenu() {
		Play.Start();
		Play.Do("load SelectLevel");
		Play.Do("click BackToMainMenuButton");
		Assert.Equal("MainMenu", Play.Scene);
	}
}
