using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void OpensOnThePageOfTheMenuButtonWithBgm01()
    {
        // With no button the shop opens on its top page; a button name opens that button's page.
        string top = StartNew();
        Assert.Contains("---- diamond: 100", top);
        Assert.Contains("ShopMenuBtn2: スターレット枠拡張 [button]", top);
        Assert.DoesNotContain("DiamondPanel", top);
        Assert.Equal("bgm01", GameManager.mNowBgm);
        Assert.Contains("NameText: ダイヤ5個", StartNew("Purchase_Btn"));
        Assert.Contains("現在スターレット所持枠【90】", StartNew("ShopSaber_Btn"));
        Assert.Contains("現在所持品枠【180】", StartNew("ShopItem_Btn"));
    }

    [Fact]
    public void OpeningRulesFollowDiamondsMaximumsAndRetry()
    {
        StartNew();
        // User is the server's record, so these changes show only after Restart reads it. No
        // diamonds disable the starlet expansion, and 100 slots is the most allowed.
        User["diamond"] = 0;
        User["savior_max_num"] = 100;
        Assert.Contains("ShopMenuBtn2: スターレット枠拡張 [disabled]", Restart());
        Assert.Contains("MessageText: これ以上拡張できません", Restart("ShopSaber_Btn"));
        // isRetry is static, so finally clears it. While it is set, the purchase button opens the
        // birthday input with no back button.
        GameManager.isRetry = true;
        try
        {
            string birthday = StartNew("Purchase_Btn");
            Assert.Contains("BirthdayInputField", birthday);
            Assert.DoesNotContain("BackBtn", birthday);
        }
        finally
        {
            GameManager.isRetry = false;
        }
    }

    [Fact]
    public void ChosenPaymentItemReachesBillingUnpaid()
    {
        string list = StartNew("Purchase_Btn");
        // Packs are listed smallest first, and their product ids are kept in that order.
        Assert.True(list.IndexOf("ダイヤ5個") < list.IndexOf("ダイヤ30個"));
        Assert.Equal("diamond_005,diamond_030", ChangeShop.sProductIds);
        // DiamondNode1 is the second pack, so confirming it hands diamond_030 to billing, where it
        // stays unpaid.
        Assert.Contains("MessageText: 購入しますか？", Host.Input("DiamondNode1"));
        Assert.Contains("Billing: diamond_030 (480): unpaid", Host.Input("OkButton"));
    }

    [Fact]
    public void AdultBirthdayIsSetThenTheDiamondListShows()
    {
        StartNew();
        Host.Input("ShopMenuBtn1");
        // Setting the field and pressing OK shows the date for confirmation. The second OK saves
        // it, and a later purchase goes straight to the list.
        Host.Input("BirthdayInputField = 19900101");
        Assert.Contains("1990年01月01日", Host.Input("BirthdayOkBtn"));
        Assert.Contains("NameText: ダイヤ5個", Host.Input("OkButton"));
        Assert.Equal(19900101, User["birthday"]);
        Assert.Contains("NameText: ダイヤ5個", Restart("Purchase_Btn"));
    }

    [Fact]
    public void WrongOrFutureBirthdayIsRefusedAndUnderTwentyIsWarnedFirst()
    {
        StartNew();
        Host.Input("ShopDiaBirthdayPage");
        // A future date, a seven-digit date and month 13 are each refused, and OkButton closes the
        // error.
        foreach (string wrong in new[] { "20300101", "1990011", "19901301" })
        {
            Host.Input("BirthdayInputField = " + wrong);
            Assert.Contains("MessageText: 日付の入力に誤りがあります。", Host.Input("BirthdayOkBtn"));
            Host.Input("OkButton");
        }
        // A 19-year-old gets a warning first; the birthday is saved only after that warning's OK.
        Host.Input("BirthdayInputField = " + DateTime.Today.AddYears(-19).ToString("yyyyMMdd"));
        Host.Input("BirthdayOkBtn");
        Assert.Contains("使いすぎに注意しましょう！", Host.Input("OkButton"));
        Assert.Equal(0, User["birthday"]);
        Assert.Contains("NameText: ダイヤ5個", Host.Input("OkButton"));
        Assert.NotEqual(0, User["birthday"]);
    }

    [Fact]
    public void DiamondPagesShowPossessionAndPaymentMethods()
    {
        StartNew();
        Assert.Contains("PurchaseNumberText: 100", Host.Input("ShopDiaPossessionPage"));
        Assert.DoesNotContain("PaymentImg", Host.Input("ShopDiaPaymentPage"));
        Assert.Contains("PaymentImg", Host.Input("ShopDiaPaymentPage1"));
        Assert.Contains("DiamondPaymentDialog", Host.Input("ShopDiaPaymentPage2"));
    }

    [Fact]
    public void StarletFrameExpandsTwiceThenIsRefused()
    {
        StartNew();
        // Each expansion costs 10 diamonds for 5 slots. Going from 90 to 95 leaves 90 diamonds and
        // 95 to 100 leaves 80; at 100 the third is refused without charge.
        Host.Input("ShopMenuBtn2");
        string after = Host.Input("SaberFrameOkBtn");
        Assert.Contains("SaberFrameTxt2: 90", after);
        Assert.Contains("SaberFrameTxt4: 95", after);
        Assert.Contains("---- diamond: 90", after);
        Host.Input("ShopMenuBtn2");
        Assert.Contains("SaberFrameTxt4: 100", Host.Input("SaberFrameOkBtn"));
        Host.Input("ShopMenuBtn2");
        Assert.Contains("MessageText: これ以上拡張できません。", Host.Input("SaberFrameOkBtn"));
        Assert.Equal(80, User["diamond"]);
    }

    [Fact]
    public void ExpansionWithTooFewDiamondsIsRefused()
    {
        StartNew();
        // Five diamonds are fewer than the 10 an expansion costs, so the slots stay at 90.
        User["diamond"] = 5;
        Host.Input("ShopMenuBtn2");
        Assert.Contains("MessageText: ダイヤが不足しています。", Host.Input("SaberFrameOkBtn"));
        Assert.Equal(90, User["savior_max_num"]);
    }

    [Fact]
    public void ItemFrameExpands()
    {
        StartNew();
        // 180 item slots with 20 more allowed; one expansion adds 10, giving 190.
        Assert.Contains("現在所持品枠【180】 / あと【20】拡張できます", Host.Input("ShopMenuBtn3"));
        string after = Host.Input("ItemFrameOkBtn");
        Assert.Contains("ItemFrameTxt2: 180", after);
        Assert.Contains("ItemFrameTxt4: 190", after);
        Assert.Equal(190, User["item_max_num"]);
    }

    [Fact]
    public void FriendFramePagesShowAndGoBackToTheShop()
    {
        StartNew();
        Assert.Contains("FriendFrameDialog", Host.Input("ShopMenuBtn7"));
        // The back stack's top entry calls ShopPage, so going back returns to the shop.
        Assert.Equal("ShopPage", ((Action)GameManager.backstack[GameManager.backstack.Count - 1]["method"]).Method.Name);
        Assert.Contains("FriendFrameDialog 1", Host.Input("ShopFriendFramePage1"));
    }

    [Fact]
    public void StaminaRecoversForADiamond()
    {
        StartNew();
        // Before the purchase, fields 5 and 8 read 100 and 99. After it, field 8 still reads 99
        // and stamina is 20 on both the client and the server.
        string before = Host.Input("ShopMenuBtn4");
        Assert.Contains("RecoveryFrameMainText 5: 100", before);
        Assert.Contains("RecoveryFrameMainText 8: 99", before);
        string after = Host.Input("RecoveryOkBtn");
        Assert.Contains("RecoveryFrameText 3: 20", after);
        Assert.Contains("RecoveryFrameText 8: 99", after);
        Assert.Equal(20, GameManager.now_act);
        Assert.Equal(20, User["now_act"]);
    }

    [Fact]
    public void ItemIsBoughtForItsPrice()
    {
        StartNew();
        // A pack of five at 20 diamonds takes diamonds from 100 to 80 and leaves the first item's
        // count on the server at 8.
        Assert.Contains("PriceText: ダイヤ20個", Host.Input("ShopMenuBtn5"));
        Assert.Contains("NameText: 回復薬5個", Host.Input("ItemNode0"));
        string end = Host.Input("BuyConfirmationDialogOk");
        Assert.Contains("BuyEndDialog: 購入しました", end);
        Assert.Contains("---- diamond: 80", end);
        Assert.Equal(8, ((Hashtable)((List<object>)User["item_data"])[0])["num"]);
    }

    [Fact]
    public void BgmIsBoughtOnce()
    {
        StartNew();
        Assert.Contains("NameText: 町の調べ", Host.Input("ShopMenuBtn6"));
        Host.Input("BgmNode0");
        // The BGM takes diamonds from 100 to 60; buying the same one again is refused as already
        // bought.
        string end = Host.Input("BuyBgmConfirmationDialogOk");
        Assert.Contains("BuyBgmEndDialog: 購入しました", end);
        Assert.Contains("---- diamond: 60", end);
        Host.Input("BgmNode0");
        Assert.Contains("MessageText: 購入済みです。", Host.Input("BuyBgmConfirmationDialogOk"));
    }

    [Fact]
    public void LegalNoticesOpenInTheWebViewAndClose()
    {
        StartNew();
        // Each notice page opens the web view with its address as the WebViewObject's text, and
        // its end page removes that object.
        Assert.Contains("WebViewObject: https://v1web.shop.example/static/transaction/", Host.Input("LawDialogPage1"));
        Assert.DoesNotContain("WebViewObject", Host.Input("LawDialogEndPage"));
        Assert.Contains("WebViewObject: https://v1web.shop.example/static/settlement/", Host.Input("LawDialogPage2"));
        Assert.DoesNotContain("WebViewObject", Host.Input("LawDialogEndPage2"));
    }

    [Fact]
    public void SmallDialogsOpenAndClose()
    {
        StartNew();
        // Each small dialog's page adds its panel, and its end page, where one exists, takes it
        // away.
        Assert.Contains("ShortagePanel", Host.Input("DiaShortagePage"));
        Assert.DoesNotContain("ShortagePanel", Host.Input("DiaShortageEndPage"));
        Assert.Contains("LimitEndPanel", Host.Input("LimitEndPage"));
        Assert.Contains("SortDialogPanel", Host.Input("SortDialogPage"));
        Assert.DoesNotContain("SortDialogPanel", Host.Input("SortDialogEndPage"));
        Host.Input("ShopDiamondPage");
        Assert.Contains("UpperlimitPanel", Host.Input("UpperlimitPage"));
    }
}
