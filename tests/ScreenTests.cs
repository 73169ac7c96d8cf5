/*
 * Checks a scene change through the fade, the back stack, and the dialogs and connecting indicator
 * that GameManager shows over the shop.
 */
using System;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    [Fact]
    public void GotoSceneFadesThenLoadsTheScene()
    {
        StartNew();
        Engine.RegisterScene("Empty", () => new GameObject("EmptyScene"));
        GameManager.GotoScene("Empty");
        // Thirty frames aren't enough for the change, so the shop is still there; after Host.Run
        // the new scene has replaced it.
        Frames(30);
        Assert.NotNull(GameObject.Find("ShopManager"));
        Host.Run();
        Assert.Null(GameObject.Find("ShopManager"));
        Assert.NotNull(GameObject.Find("EmptyScene"));
        Assert.Equal(1f, ScreenFadeManager.Instance.color.a);
        GameManager.GotoManager(GameManager.GAMESTT_STAGE_START);
        Assert.Equal(GameManager.GAMESTT_STAGE_START, GameManager.gamestatus);
        // gamestatus is static, so it is put back to 0 for the tests that follow.
        GameManager.gamestatus = 0;
    }

    [Fact]
    public void BackStackKeepsOnlyMarkedEntriesForCheckBack()
    {
        Action back = () => { };
        GameManager.SetBack(back, "Home");
        Assert.Null(GameManager.CheckBack());
        // CheckBack gives an action only once the top entry is marked notop.
        GameManager.backstack[GameManager.backstack.Count - 1]["notop"] = true;
        Assert.Equal(back, GameManager.CheckBack());
        GameManager.SetBack();
        Assert.Empty(GameManager.backstack);
    }

    [Fact]
    public void DialogsCallBackAndTheIndicatorStaysWhileShown()
    {
        StartNew();
        int pressed = -1;
        GameManager.ErrorDialog(Owner(), null, "確認", "OK", "キャンセル", null, i => pressed = i);
        Frames(1);
        Assert.Contains("CancelButton: キャンセル", Host.Screen());
        Assert.DoesNotContain("OtherButton", Host.Screen());
        Host.Input("CancelButton");
        Assert.Equal(1, pressed);
        GameManager.SystemError();
        Assert.Contains("MessageText: システムが不安定です。", Host.Screen());
        Connecting connecting = GameManager.GetConnecting();
        GameManager.ShowConnecting(true);
        GameManager.ShowConnecting(false);
        Frames(1);
        Assert.NotNull(connecting);
        GameManager.ShowConnecting(false);
        Frames(1);
        // Uses == rather than Assert.Null, which tests only the reference; the indicator goes only
        // after the second hide.
        Assert.True(connecting == null);
        Assert.Equal("Connecting", GameManager.LoadPrefab("Connecting").name);
    }

}
