// The host's scenes and prefabs: what Unity's scene and prefab files hold for the scripts, built
// here with only the objects and components that the scripts look up.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each scene and prefab is given to the engine as a function that builds its objects; the scripts
/// find these objects by name, so a renamed one is no longer found.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The title scene is a single object carrying the Title component.
        Engine.RegisterScene("Title", () => new GameObject("Title", typeof(Title)));
        Engine.RegisterScene("Shop", Shop);
        Engine.RegisterPrefab("Prefabs/Connecting", () =>
        {
            GameObject connecting = new GameObject("Connecting", typeof(Connecting));
            Node(connecting, "ConnectingPanel");
            return connecting;
        });
        Engine.RegisterPrefab("Prefabs/ErrorDialogPanel2", () =>
        {
            // ErrorDialog2.Show finds MessageText and the three buttons by these names, in this
            // order, then sets their labels, visibility and listeners, so they are built here
            // blank and with no listeners.
            GameObject dialog = new GameObject("ErrorDialogPanel2", typeof(ErrorDialog2));
            Label(dialog, "MessageText", null);
            foreach (string name in new[] { "OkButton", "CancelButton", "OtherButton" })
            {
                Button(dialog, name, null, null);
            }
            return dialog;
        });
    }

    private static void Shop()
    {
        // ChangeShop and both purchase panels share one object, because BuyItemPanel, BuyBgmPanel
        // and ShopBuyPanel reach the shop through GetComponent<ChangeShop>() on their own object.
        GameObject manager = new GameObject("ShopManager", typeof(ChangeShop), typeof(BuyItemPanel), typeof(BuyBgmPanel));
        ChangeShop shop = manager.GetComponent<ChangeShop>();
        shop.SelectObject = manager;
        // Host.Screen prints this Billing component's answer, when it is set, after the object's
        // name.
        new GameObject("Billing", typeof(Billing));
        new GameObject("TapSound", typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip();

        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        Node(canvas, "BGPanel");
        GameObject main = Node(canvas, "MainPanel");
        Node(main, "MainHeaderPanel3");
        Node(main, "MainFooterPanel");
        Node(main, "MenuFooterPanel");
        GameObject panel = Node(Node(Node(main, "MainBodyPanel"), "ShopPanel"), "ShopMainPanel");
        // Each menu button calls its ChangeShop handler directly, and each delegate is bound to
        // this shop instance as the scene is built.
        Button(panel, "ShopMenuBtn1", "ダイヤ購入", shop.ShopDiaBirthdayPage);
        Button(panel, "ShopMenuBtn2", "スターレット枠拡張", shop.ShopSaberFramePage);
        Button(panel, "ShopMenuBtn3", "所持品枠拡張", shop.ShopItemFramePage);
        Button(panel, "ShopMenuBtn4", "スタミナ回復", shop.ShopRecoveryFramePage);
        Button(panel, "ShopMenuBtn5", "アイテム購入", shop.ShopItemPage);
        Button(panel, "ShopMenuBtn6", "BGM購入", shop.ShopBgmPage);
        Button(panel, "ShopMenuBtn7", "フレンド枠拡張", shop.ShopFriendFramePage);

        // Here panel is ShopMainPanel, so its parent is ShopPanel, under which all the other shop
        // panels go.
        GameObject shopPanel = panel.transform.parent.gameObject;
        panel = Node(shopPanel, "RecoveryFramePanel");
        Label(panel, "RecoveryFrameMainText 5", null);
        Label(panel, "RecoveryFrameMainText 8", null);
        Button(panel, "RecoveryOkBtn", "回復する", shop.RecoveryAct);
        Label(panel, "RecoveryFrameText 3", null);
        Label(panel, "RecoveryFrameText 5", null);
        Label(panel, "RecoveryFrameText 8", null);

        GameObject diamond = Node(shopPanel, "DiamondPanel");
        panel = Node(diamond, "DiaListPanel");
        // The diamond list's component is given the shop; its DiamondNode is left active, unlike
        // ItemNode and BgmNode below.
        GameObject content = Node(panel, "DiamondContent", typeof(ShopListScrollDia));
        content.GetComponent<ShopListScrollDia>().changeShop = shop;
        ListNode(content, "DiamondNode");
        Node(diamond, "PurchasePanel");
        panel = Node(diamond, "BirthdayPanel");
        // Typing "BirthdayInputField = x" in Host.Input writes x into the first Text under the
        // field, which is this child named Text, since the field has no Text of its own.
        Label(Node(Node(panel, "BirthdayDialog"), "BirthdayInputField"), "Text", null);
        Button(panel, "BirthdayOkBtn", "決定", shop.ConfirmationDialogPage);
        Button(panel, "BackBtn", "戻る", shop.ShopPage);
        Node(diamond, "ConfirmationDialog");
        Node(diamond, "UpperlimitPanel");
        Label(Node(diamond, "PossessionPanel"), "PurchaseNumberText", null);
        panel = Node(diamond, "PaymentPanel");
        Node(panel, "PaymentImg");
        Node(panel, "DiamondPaymentDialog");

        GameObject item = Node(shopPanel, "ItemPanel");
        // ItemNode is a hidden template: ShopListScroll.MakeNodes finds it with FindDeep, which
        // also searches inactive objects, destroys the template's other siblings and adds an
        // active copy for each row.
        ListNode(Node(Node(item, "ItemScrollPanel"), "ItemContent", typeof(ShopListScrollItem)), "ItemNode").SetActive(false);
        panel = Node(item, "BuyDialogPanel");
        Node(panel, "BuyItemDialog");
        // ShopBuyPanel.Init finds this dialog with GameObject.Find and fills its NameText and
        // PriceText; its OK button, BuyConfirmationDialogOk, calls BuyItem.
        Confirmation(panel, "BuyConfirmationDialog", manager.GetComponent<BuyItemPanel>().BuyItem);
        Label(panel, "BuyEndDialog", "購入しました");

        GameObject bgm = Node(shopPanel, "BgmPanel");
        ListNode(Node(bgm, "BgmContent", typeof(ShopListScrollBgm)), "BgmNode").SetActive(false);
        panel = Node(bgm, "BuyBgmDialogPanel");
        Confirmation(panel, "BuyBgmConfirmationDialog", manager.GetComponent<BuyBgmPanel>().BuyBgm);
        Label(panel, "BuyBgmEndDialog", "購入しました");
        Node(shopPanel, "SortDialogPanel");

        GameObject dialog = Node(shopPanel, "DialogPanel");
        Node(dialog, "LimitEndPanel");
        panel = Node(dialog, "SaberFramePanel");
        // Label returns its parent, so SaberFrameOkBtn becomes a sibling of SaberFrameMainTxt
        // under SaberFrameDialog, not its child.
        Button(Label(Node(panel, "SaberFrameDialog"), "SaberFrameMainTxt", null), "SaberFrameOkBtn", "拡張する", shop.ExpandSavior);
        Label(Label(Node(panel, "SaberFrameDialog 1"), "SaberFrameTxt2", null), "SaberFrameTxt4", null);
        panel = Node(dialog, "FriendFramePanel");
        Node(panel, "FriendFrameDialog");
        Node(panel, "FriendFrameDialog 1");
        panel = Node(dialog, "ItemFramePanel");
        Button(Label(Node(panel, "ItemFrameDialog"), "ItemFrameMainTxt", null), "ItemFrameOkBtn", "拡張する", shop.ExpandItem);
        Label(Label(Node(panel, "ItemFrameDialog 1"), "ItemFrameTxt2", null), "ItemFrameTxt4", null);
        // Each of the two LawDialogPanels holds its own child named HelpMainTxt, which carries a
        // WebView.
        Node(Node(dialog, "LawDialogPanel"), "HelpMainTxt", typeof(RectTransform), typeof(WebView));
        Node(Node(dialog, "LawDialogPanel 2"), "HelpMainTxt", typeof(RectTransform), typeof(WebView));
        Node(dialog, "ShortagePanel");
    }

    // A node of the list with its name and price.
    private static GameObject ListNode(GameObject list, string name)
    {
        // The node is itself a button with no label or listener; MakeNodes later fills each copy's
        // NameText and PriceText and adds each copy's listener.
        GameObject node = Button(list, name, null, null);
        Label(Label(node, "NameText", null), "PriceText", null);
        return node;
    }

    /// <summary>
    /// Builds the NameText and PriceText that ShopBuyPanel.Init fills, plus an OK button named
    /// after the dialog with Ok appended.
    /// </summary>
    private static void Confirmation(GameObject parent, string name, UnityAction ok)
    {
        GameObject dialog = Node(parent, name);
        Label(Label(dialog, "NameText", null), "PriceText", null);
        Button(dialog, name + "Ok", "購入する", ok);
    }

    /// <summary>
    /// Creates the object with the given components (none when the list is omitted) and parents it;
    /// every other builder here goes through this method.
    /// </summary>
    private static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent.transform);
        return go;
    }

    // A child with a text; gives back the parent, for the next child.
    private static GameObject Label(GameObject parent, string name, string text)
    {
        Node(parent, name, typeof(Text)).GetComponent<Text>().text = text;
        return parent;
    }

    private static GameObject Button(GameObject parent, string name, string label, UnityAction click)
    {
        // The Text and the Button share one object, so the label is the button's own text, which
        // Host.Screen prints before [button].
        GameObject go = Node(parent, name, typeof(Text), typeof(Button));
        go.GetComponent<Text>().text = label;
        if (click != null)
        {
            go.GetComponent<Button>().onClick.AddListener(click);
        }
        return go;
    }
}
