/*
 * Checks where the result screen's buttons lead and how its shop behaves, each test starting as a
 * returning user in the ResultUI scene after a short wait. The first test reloads the scene before
 * each click because every button leaves it; the second walks the shop tabs and checks that buying
 * the first gift row opens the confirmation window with confirm code 4 rather than buying at once.
 */
using UnityEngine;
using Xunit;

public class ResultTests : PlayerTest
{
    public ResultTests()
    {
        ReturningUser();
        Do("scene ResultUI", "wait 0.1");
    }

    [Fact]
    public void TheResultScreenGoesBackToTheRoleScreenOrTheMainMenuOrPlaysAgain()
    {
        Do("click control backToShopOnclick", "wait 0.1");
        Assert.True(Active(UI + "roleMainUI"));
        Do("scene ResultUI", "click control backOnclick", "wait 0.1");
        Assert.True(Active(UI + "MainUI"));
        Do("scene ResultUI", "click control againGameOnclick");
        Assert.NotNull(GameObject.Find("Hero"));
    }

    [Fact]
    public void TheResultShopListsItsTabsAndABuyAsksFirst()
    {
        string list = UI + "shopWindow/ShopWindowInfo/ScrollableArea_Vertical/Content/shopListItem(Clone)/";
        Do("click control showShopWindow", "click control moneyOptionCardClickEvent");
        Assert.Equal("x10000", Text(list + "numValue"));
        Do("click control libaoOptionCardClickEvent");
        Assert.Equal("小型礼包", Text(list + "shopName"));
        Assert.Equal("￥6", Text(list + "0/Text"));
        // The click names the first list row itself and then its handler, so only that row's buy
        // button is pressed.
        Do("click " + list + "0 buyOnclickEvent", "wait 0.5");
        Assert.Equal(4, FightingResultControll.curSecondConfirm);
        Assert.Equal("购  买", Text(UI + "SecondaryConfirmationWindow/btn/ButtonGraphic/Text"));
        Assert.True(Active(UI + "SecondaryConfirmationWindow"));
    }
}
