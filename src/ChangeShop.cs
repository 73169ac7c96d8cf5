using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AssemblyCSharp;
#if UNITY_IPHONE
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
#endif
using openpr;
using openpr.utility;

public class ChangeShop : OHBehaviour
{
	#region "購入先URL"
	public GameObject SelectObject;
	private string resultBackContents;
	private const string LAW1_URL = "https://v1web.shop.example/static/transaction/";
	private const string LAW2_URL = "https://v1web.shop.example/static/settlement/";
	#endregion

	private GameObject BG_Panel;		//背景

	private GameObject Main_Panel;
	private GameObject MainBody_Panel;
	private GameObject MainHeader_Panel;
	private GameObject MainFooter_Panel;
	private GameObject MenuFooter_Panel;

	#region "トップ"
	private GameObject Shop_Panel;
	private GameObject ShopMain_Panel;
	#endregion

	#region "ダイヤ購入_共通"
	private GameObject Diamond_Panel;
	private GameObject DiaList_Panel;
	private GameObject Purchase_Panel;
	private GameObject Birthday_Panel, ConfirmationDialog_Panel;
	public readonly string BIRTHDAY_KEY = "Birthday";
	private string Birthday;
	private GameObject Upperlimit_Panel;
	private GameObject Possession_Panel;
	private GameObject Payment_Panel;
	private GameObject Payment_Img;
	private GameObject DiamondPaymentDialog_Panel;
	#endregion

	#region "アイテム購入"
	private GameObject Item_Panel;
    private GameObject ItemScroll_Panel;
    private GameObject BuyDialog_Panel;
	private GameObject BuyItemDialog_Panel;
	private GameObject BuyConfirmationDialog_Panel;
    private GameObject BuyEndDialog_Panel;
    #endregion

    #region "BGM購入"
    private GameObject Bgm_Panel;
    private GameObject BuyBgmDialog_Panel;
	private GameObject BuyBgmConfirmationDialog_Panel;
    private GameObject BuyBgmEndDialog_Panel;
    #endregion

    #region "ソートダイアログ"
    private GameObject SortDialog_Panel;
    #endregion

    #region "ダイアログ_共通"
    private GameObject Dialog_Panel;
    private GameObject LimitEnd_Panel;
	#endregion

	#region "スターレット枠拡張"
	private GameObject SaberFrame_Panel;
	private GameObject SaberFrameDialog_Panel;
	private GameObject SaberFrameDialog_Panel1;
    #endregion

	#region "フレンド枠拡張"
	private GameObject FriendFrame_Panel;
	private GameObject FriendFrameDialog_Panel;
	private GameObject FriendFrameDialog_Panel1;
    #endregion

    #region "所持アイテム枠拡張"
    private GameObject ItemFrame_Panel;
	private GameObject ItemFrameDialog_Panel;
	private GameObject ItemFrameDialog_Panel1;
    #endregion

    #region "特商法"
    private GameObject LawDialog_Panel;
	private GameObject LawDialog_Panel2;
    #endregion

    #region "ダイヤ不足"
    private GameObject Shortage_Panel;
    #endregion

    public static string sProductIds;

    private List<object> paymentDataList;
	private int indexAtPaymentDataList = -1;

	private readonly string DIAMOND_NODE = "DiamondNode";

	private string beforSaberVol;
	private string beforItemVol;

	private int ExpandSaviorPlus;
	private int ExpandSaviorMax;
	private int ExpandItemPlus;
	private int ExpandItemMax;
	private int ExpandSaviorDiamond;
	private int ExpandItemDiamond;

	// Use this for initialization
	void Start()
	{
		UnityEngine.Debug.Log ("def=" + OHDefines.TUTORIAL_END);

		BG_Panel = GameObject.Find("BGPanel");

		Main_Panel = GameObject.Find("MainPanel");
		MainBody_Panel = GameObject.Find("MainBodyPanel");
		MainHeader_Panel = GameObject.Find("MainHeaderPanel3");
		MainFooter_Panel = GameObject.Find("MainFooterPanel");
		MenuFooter_Panel = GameObject.Find("MenuFooterPanel");

		#region "トップ"
		Shop_Panel = GameObject.Find("ShopPanel");
		ShopMain_Panel = GameObject.Find("ShopMainPanel");
		#endregion

		#region "ダイヤ購入_共通"
		Diamond_Panel = GameObject.Find("DiamondPanel");
		DiaList_Panel = GameObject.Find("DiaListPanel");
		Purchase_Panel = GameObject.Find("PurchasePanel");
		Birthday_Panel = GameObject.Find("BirthdayPanel");
		ConfirmationDialog_Panel = GameObject.Find("ConfirmationDialog");
		Upperlimit_Panel = GameObject.Find("UpperlimitPanel");
		Possession_Panel = GameObject.Find("PossessionPanel");
		Payment_Panel = GameObject.Find("PaymentPanel");
		Payment_Img = GameObject.Find("PaymentImg");
		DiamondPaymentDialog_Panel = GameObject.Find("DiamondPaymentDialog");
		#endregion

		#region "アイテム購入"
		Item_Panel = GameObject.Find("ItemPanel");
        ItemScroll_Panel = GameObject.Find("ItemScrollPanel");
        BuyDialog_Panel = GameObject.Find("BuyDialogPanel");
		BuyItemDialog_Panel = GameObject.Find("BuyItemDialog");
		BuyConfirmationDialog_Panel = GameObject.Find("BuyConfirmationDialog");
        BuyEndDialog_Panel = GameObject.Find("BuyEndDialog");
        #endregion

        #region "BGM購入"
        Bgm_Panel = GameObject.Find("BgmPanel");
        BuyBgmDialog_Panel = GameObject.Find("BuyBgmDialogPanel");
        BuyBgmConfirmationDialog_Panel = GameObject.Find("BuyBgmConfirmationDialog");
        BuyBgmEndDialog_Panel = GameObject.Find("BuyBgmEndDialog");
        #endregion

        #region "ソートダイアログ"
        SortDialog_Panel = GameObject.Find("SortDialogPanel");
        #endregion

        #region "ダイアログ共通"
        Dialog_Panel = GameObject.Find("DialogPanel");
		LimitEnd_Panel = GameObject.Find("LimitEndPanel");
		#endregion

		#region "スターレット枠拡張"
		SaberFrame_Panel = GameObject.Find("SaberFramePanel");
        SaberFrameDialog_Panel = GameObject.Find("SaberFrameDialog");
		SaberFrameDialog_Panel1 = GameObject.Find("SaberFrameDialog 1");
		#endregion

		#region "フレンド枠拡張"
		FriendFrame_Panel = GameObject.Find("FriendFramePanel");
        FriendFrameDialog_Panel = GameObject.Find("FriendFrameDialog");
        FriendFrameDialog_Panel1 = GameObject.Find("FriendFrameDialog 1");
		#endregion

		#region "所持アイテム枠拡張"
		ItemFrame_Panel = GameObject.Find("ItemFramePanel");
        ItemFrameDialog_Panel = GameObject.Find("ItemFrameDialog");
		ItemFrameDialog_Panel1 = GameObject.Find("ItemFrameDialog 1");
		#endregion

		#region "特商法"
		LawDialog_Panel = GameObject.Find("LawDialogPanel");
		LawDialog_Panel2 = GameObject.Find("LawDialogPanel 2");
        #endregion

        #region "ダイヤ不足"
        Shortage_Panel = GameObject.Find("ShortagePanel");
        #endregion

        ExpandValue();

        #region "購入先の対処"
        resultBackContents = ClickDecision.getBackContents ();

		//購入(購入タブ)
		if(resultBackContents == "Purchase_Btn")
		{
			ChangeShop ce = SelectObject.GetComponent<ChangeShop> ();

			if (ce != null) {
                Birthday = string.Empty;
                if (GameManager.isRetry && string.IsNullOrEmpty(Birthday))
                {
                    ce.ShopDiaBirthdayPage();
                }
                else
                {
                    ce.ShopDiamondPage();
                }
            } else {
				Debug.LogWarning ("set Script!");
			}
		} else
		//スターレット枠拡張(スターレット枠拡張タブ)
		if(resultBackContents == "ShopSaber_Btn")
		{
			ChangeShop ce = SelectObject.GetComponent<ChangeShop> ();

			if (ce != null) {
                if (GameManager.savior_max_num + ExpandSaviorPlus <= ExpandSaviorMax)
                {
				    ce.ShopSaberFramePage ();
                }
                else
                {
                    ce.ExpandErrorDialog();
                }
            } else {
				Debug.LogWarning ("set Script!");
			}
		} else
		//所持品枠拡張(所持品枠拡張タブ)
		if(resultBackContents == "ShopItem_Btn")
		{
			ChangeShop ce = SelectObject.GetComponent<ChangeShop> ();

			if (ce != null) {
                if (GameManager.item_max_num + ExpandItemPlus <= ExpandItemMax)
                {
                    ce.ShopItemFramePage();
                }
                else
                {
                    ce.ExpandErrorDialog();
                }
            } else {
				Debug.LogWarning ("set Script!");
			}
		} else
		//トレーニング外ボタン
		if(resultBackContents == "Null")
		{
			ChangeShop ce = SelectObject.GetComponent<ChangeShop> ();

			if (ce != null)
			{
				ce.ShopPage ();
			}
			else
			{
				Debug.LogWarning ("set Script!");
			}
		}
		//今後変更になる可能性があるため
		else
		{
			ChangeShop ce = SelectObject.GetComponent<ChangeShop> ();

			if (ce != null)
            {
				ce.ShopPage ();
			}
			else
			{
				Debug.LogWarning ("set Script!");
			}
		}
        #endregion
        GameManager.playBgm ("bgm01");
    }

    private void ExpandErrorDialog()
    {
        var dialog = GameManager.ErrorDialog(transform);
        StartCoroutine(dialog.Show("これ以上拡張できません", "はい", null, null, num => { }));
    }

    private void ExpandValue()
    {
        Hashtable data = GameManager.GetSqlOne("define_mst", "id = " + 5, null);
        ExpandSaviorDiamond = (int)data["value"];

        data = GameManager.GetSqlOne("define_mst", "id = " + 6, null);
        ExpandItemDiamond = (int)data["value"];

        data = GameManager.GetSqlOne("define_mst", "id = " + 11, null);
        ExpandSaviorPlus = (int)data["value"];

        data = GameManager.GetSqlOne("define_mst", "id = " + 10, null);
        ExpandSaviorMax = (int)data["value"];

        data = GameManager.GetSqlOne("define_mst", "id = " + 14, null);
        ExpandItemPlus = (int)data["value"];

        data = GameManager.GetSqlOne("define_mst", "id = " + 13, null);
        ExpandItemMax = (int)data["value"];

    }

    // Update is called once per frame
    void Update()
	{
	}

	#region "トップ"
	public void ShopPage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(true);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
		Debug.Log("ShopPage:diamond=" + GameManager.diamond);
		// ダイヤ0ならボタンを押せないように
		bool diaPositive = GameManager.diamond > 0;
		Button btn = GameObject.Find("ShopMenuBtn2").GetComponent<Button>();
		if (btn != null) {
			btn.interactable = diaPositive;
		}
		btn = GameObject.Find("ShopMenuBtn3").GetComponent<Button>();
		if (btn != null) {
			btn.interactable = diaPositive;
		}
        btn = GameObject.Find("ShopMenuBtn4").GetComponent<Button>();
        if (btn != null)
        {
			btn.interactable = diaPositive;
        }
    }
	#endregion

	#region "ダイヤ購入_共通"
	public void ShopDiamondPage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(true);
		Diamond_Panel.SetActive(true);
		DiaList_Panel.SetActive(true);
		Purchase_Panel.SetActive(false);
		Birthday_Panel.SetActive(false);
        Upperlimit_Panel.SetActive(false);
        Possession_Panel.SetActive(false);
        Payment_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);

		GetPaymentItem();
	}
	//生年月日ページ
	public void ShopDiaBirthdayPage()
	{
        UnityEngine.Debug.Log("ShopDiaBirthdayPage->");
        
        if (string.IsNullOrEmpty(Birthday)) 
		{
            UnityEngine.Debug.Log("生年月日が空");
            Birthday = GetBirthday();
            UnityEngine.Debug.Log("生年月日："+Birthday);
            if(!string.IsNullOrEmpty(Birthday))
            {
                UnityEngine.Debug.Log("生年月日設定済み");
                ShopDiamondPage();
                return;
            }
        }

        UnityEngine.Debug.Log("やっぱり生年月日が空");
        BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(true);
		DiaList_Panel.SetActive(false);
		Purchase_Panel.SetActive(false);
		Birthday_Panel.SetActive(true);
        ConfirmationDialog_Panel.SetActive(false);
        Upperlimit_Panel.SetActive(false);
        Possession_Panel.SetActive(false);
        Payment_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
		GameObject backBtn = Birthday_Panel.FindDeep("BackBtn");
		if (backBtn != null) {
			backBtn.SetActive(false);
		}
    }
	//所持ページ
	public void ShopDiaPossessionPage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(true);
		DiaList_Panel.SetActive(false);
		Purchase_Panel.SetActive(false);
		Birthday_Panel.SetActive(false);
        Upperlimit_Panel.SetActive(false);
        Possession_Panel.SetActive(true);
        Payment_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
		Text purchaseNumberText = GameObject.Find("PurchaseNumberText").GetComponent<Text>();
		if (purchaseNumberText != null) {
			purchaseNumberText.text = GameManager.diamond.ToString();
		}
	}
	//支払い方法ページ0
	public void ShopDiaPaymentPage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(true);
		DiaList_Panel.SetActive(true);
		Purchase_Panel.SetActive(false);
		Birthday_Panel.SetActive(false);
        Upperlimit_Panel.SetActive(false);
        Possession_Panel.SetActive(false);
        Payment_Panel.SetActive(true);
		Payment_Img.SetActive(false);
		DiamondPaymentDialog_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
	}
	//支払い方法ページ1
	public void ShopDiaPaymentPage1()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(true);
		DiaList_Panel.SetActive(true);
		Purchase_Panel.SetActive(false);
		Birthday_Panel.SetActive(false);
        Upperlimit_Panel.SetActive(false);
        Possession_Panel.SetActive(false);
        Payment_Panel.SetActive(true);
		Payment_Img.SetActive(true);
		DiamondPaymentDialog_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
	}
	//支払い方法ページ2
	public void ShopDiaPaymentPage2()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(true);
		DiaList_Panel.SetActive(true);
		Purchase_Panel.SetActive(false);
		Birthday_Panel.SetActive(false);
        Upperlimit_Panel.SetActive(false);
        Possession_Panel.SetActive(false);
        Payment_Panel.SetActive(true);
		Payment_Img.SetActive(false);
		DiamondPaymentDialog_Panel.SetActive(true);
        Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
	}
	#endregion

	#region "スターレット枠拡張"
	public void ShopSaberFramePage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(true);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);

		beforSaberVol = GameManager.savior_max_num.ToString ();

		int gapVol = ExpandSaviorMax - int.Parse (beforSaberVol);
        SaberFrameDialog_Panel.FindDeep("SaberFrameMainTxt").GetComponent<Text>().text = "ダイヤ" +
            ExpandSaviorDiamond.ToString() + "個を使用し、スターレットの所持枠を" +
            ExpandSaviorPlus.ToString() + "つ増やします。" +
            "\n現在スターレット所持枠【" + beforSaberVol + "】\nあと【" + gapVol
            + "】拡張できます";

		Dialog_Panel.SetActive(true);
        LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(true);
		SaberFrameDialog_Panel.SetActive(true);
		SaberFrameDialog_Panel1.SetActive(false);
		FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
    }
	public void ExpandSavior()
	{
		GameManager.Ajax ("expand_savior", null, delegate(Hashtable req, Hashtable res) {
			MonoBehaviour.print("expand_savior=" + Json.Encode(res));
			if ((int)res["status"] == 200 && (bool)res["success"])
			{
				GameManager.savior_max_num = (int)res["savior_max_num"];
				GameManager.diamond = (int)res["diamond"];
				ShopSaberFramePage1();
			}
			else
			{
				ErorrDialogPage(res);
			}
		});
	}

    public void ShopSaberFramePage1()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(true);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);

        Text component = SaberFrameDialog_Panel1.FindDeep("SaberFrameTxt2").GetComponent<Text>();
        if (component != null)
        {
            component.text = beforSaberVol;
        }
        else
        {
            UnityEngine.Debug.Log("ShopSaberFramePage1:SaberFrameTxt2 is Null");
        }
        component = SaberFrameDialog_Panel1.FindDeep("SaberFrameTxt4").GetComponent<Text>();
        if (component != null)
        {
            component.text = GameManager.savior_max_num.ToString ();
        }
        else
        {
            UnityEngine.Debug.Log("ShopSaberFramePage1:SaberFrameTxt4 is Null");
        }
		Dialog_Panel.SetActive(true);
        LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(true);
		SaberFrameDialog_Panel.SetActive(false);
		SaberFrameDialog_Panel1.SetActive(true);
		FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
    }
	#endregion

	#region "フレンド枠拡張"
	public void ShopFriendFramePage()
	{
		GameManager.SetBack(ShopPage);

		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(true);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);

        Dialog_Panel.SetActive(true);
		LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
		FriendFrame_Panel.SetActive(true);
		FriendFrameDialog_Panel.SetActive(true);
		FriendFrameDialog_Panel1.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
    }
	public void ShopFriendFramePage1()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(true);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive (true);
		LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
		FriendFrame_Panel.SetActive(true);
		FriendFrameDialog_Panel.SetActive(false);
		FriendFrameDialog_Panel1.SetActive(true);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
    }
    #endregion

    #region "所持アイテム枠拡張"
    public void ShopItemFramePage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(true);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(true);
        LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(true);
		ItemFrameDialog_Panel.SetActive(true);
		ItemFrameDialog_Panel1.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);

        beforItemVol = GameManager.item_max_num.ToString ();

		int gapVol = ExpandItemMax - int.Parse (beforItemVol);
        ItemFrameDialog_Panel.FindDeep("ItemFrameMainTxt").GetComponent<Text>().text = "ダイヤ" +
            ExpandItemDiamond.ToString() + "個を使用し、所持品の枠を" +
            ExpandItemPlus.ToString() + "つ増やします。" +
            "\n現在所持品枠【" + beforItemVol + "】\nあと【" + gapVol
            + "】拡張できます";

    }
	public void ExpandItem()
	{
		GameManager.Ajax ("expand_item", null, delegate(Hashtable req, Hashtable res) {
			MonoBehaviour.print("expand_item=" + Json.Encode(res));
			if ((int)res["status"] == 200 && (bool)res["success"])
			{
				GameManager.item_max_num = (int)res["item_max_num"];
				GameManager.diamond = (int)res["diamond"];
				ShopItemFramePage1();
			}
			else
			{
				ErorrDialogPage(res);
			}
		});
	}
	public void ShopItemFramePage1()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(true);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(true);
        LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(true);
		ItemFrameDialog_Panel.SetActive(false);
		ItemFrameDialog_Panel1.SetActive(true);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);

        Text component = ItemFrameDialog_Panel1.FindDeep("ItemFrameTxt2").GetComponent<Text>();
        if (component != null)
        {
            component.text = beforItemVol;
        }
        else
        {
            UnityEngine.Debug.Log("ShopItemFramePage1:ItemFrameTxt2 is Null");
        }
        component = ItemFrameDialog_Panel1.FindDeep("ItemFrameTxt4").GetComponent<Text>();
        if (component != null)
        {
            component.text = GameManager.item_max_num.ToString ();
        }
        else
        {
            UnityEngine.Debug.Log("ShopItemFramePage1:ItemFrameTxt4 is Null");
        }
    }
    #endregion

    //--------------------------
    //ウインドウ表示
    //--------------------------
    private void ShowWebView(string url) {
        Resolution res = Screen.currentResolution;
        if (res.width == 640)
        {
            GameObject obj = GameObject.Find("HelpMainTxt");
            RectTransform rt = obj.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(588f, 722f);
            if (obj != null)
            {
                GameObject canvasObj = GameObject.Find("Canvas");
                var scal = canvasObj.GetComponent<RectTransform>().localScale;
                float scaleX = 1f;
                Debug.Log("<color=red>scaleX:" + scaleX + "</color>");
                Debug.Log("<color=red>ShowDialog:webView:#02</color>");
                var bounds = obj.GetComponent<RectTransform>().rect;
                Debug.Log("<color=red>Bounds:" + bounds + "</color>");
                Debug.Log("<color=red>Panel.bounds=" + bounds.x + ", " + bounds.y + ", " + bounds.width + ", " + bounds.height + "</color>");
                Debug.Log("<color=red>World position:x=" + obj.transform.position.x + ", y=" + obj.transform.position.y + "</color>");

                float width = bounds.width * scaleX;
                float height = bounds.height * scaleX;

                float positionX = Screen.currentResolution.width / 2;
                float positionY = Screen.currentResolution.height / 2;
                Debug.Log("<color=red>width:" + width + ", height:" + height + "</color>");
                Debug.Log("<color=red>positionX:" + positionX + "positionY:" + positionY + "</color>");
                var left = (int)((positionX - width / 2));
                var top = (int)((positionY - height / 2));
                var right = (int)((Screen.width - left - width));
                var bottom = (int)((Screen.height - top - height));
                Debug.Log("<color=red>左:" + left + ", 上:" + top + ", 右:" + right + ", 下:" + bottom + "</color>");

                obj.GetComponent<WebView>().Init(left, top, right, bottom);
                obj.GetComponent<WebView>().Load(url);
            }
        }
        else if (641 < Screen.currentResolution.width && Screen.currentResolution.width< 1079)
        {
            GameObject obj = GameObject.Find("HelpMainTxt");
            RectTransform rt = obj.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(660f, 816f);
            if (obj != null)
            {
                GameObject canvasObj = GameObject.Find("Canvas");
                var scal = canvasObj.GetComponent<RectTransform>().localScale;
                float scaleX = 1f;
                Debug.Log("<color=red>scaleX:" + scaleX + "</color>");
                Debug.Log("<color=red>ShowDialog:webView:#02</color>");
                var bounds = obj.GetComponent<RectTransform>().rect;
                Debug.Log("<color=red>Bounds:" + bounds + "</color>");
                Debug.Log("<color=red>Panel.bounds=" + bounds.x + ", " + bounds.y + ", " + bounds.width + ", " + bounds.height + "</color>");
                Debug.Log("<color=red>World position:x=" + obj.transform.position.x + ", y=" + obj.transform.position.y + "</color>");

                float width = bounds.width * scaleX;
                float height = bounds.height * scaleX;

                float positionX = Screen.currentResolution.width / 2;
                float positionY = Screen.currentResolution.height / 2;
                Debug.Log("<color=red>width:" + width + ", height:" + height + "</color>");
                Debug.Log("<color=red>positionX:" + positionX + "positionY:" + positionY + "</color>");
                var left = (int)((positionX - width / 2));
                var top = (int)((positionY - height / 2));
                var right = (int)((Screen.width - left - width));
                var bottom = (int)((Screen.height - top - height));
                Debug.Log("<color=red>左:" + left + ", 上:" + top + ", 右:" + right + ", 下:" + bottom + "</color>");

                obj.GetComponent<WebView>().Init(left, top, right, bottom);
                obj.GetComponent<WebView>().Load(url);
            }

        }
        else
        {
            //otherwise
            GameObject obj = GameObject.Find("HelpMainTxt");
            if (obj != null)
            {
                GameObject canvasObj = GameObject.Find("Canvas");
                var scal = canvasObj.GetComponent<RectTransform>().localScale;
                float scaleX = 1f;
                Debug.Log("<color=red>scaleX:" + scaleX + "</color>");
                Debug.Log("<color=red>ShowDialog:webView:#02</color>");
                var bounds = obj.GetComponent<RectTransform>().rect;
                Debug.Log("<color=red>Bounds:" + bounds + "</color>");
                Debug.Log("<color=red>Panel.bounds=" + bounds.x + ", " + bounds.y + ", " + bounds.width + ", " + bounds.height + "</color>");
                Debug.Log("<color=red>World position:x=" + obj.transform.position.x + ", y=" + obj.transform.position.y + "</color>");

                float width = bounds.width * scaleX;
                float height = bounds.height * scaleX;

                float positionX = Screen.currentResolution.width / 2;
                float positionY = Screen.currentResolution.height / 2;
                Debug.Log("<color=red>width:" + width + ", height:" + height + "</color>");
                Debug.Log("<color=red>positionX:" + positionX + "positionY:" + positionY + "</color>");
                var left = (int)((positionX - width / 2));
                var top = (int)((positionY - height / 2));
                var right = (int)((Screen.width - left - width));
                var bottom = (int)((Screen.height - top - height));
                Debug.Log("<color=red>左:" + left + ", 上:" + top + ", 右:" + right + ", 下:" + bottom + "</color>");

                obj.GetComponent<WebView>().Init(left, top, right, bottom);
                obj.GetComponent<WebView>().Load(url);
            }
        }
    }

    #region "特商法"
    public void LawDialogPage1()
    {
		Dialog_Panel.SetActive(true);
		LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(true);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
        ShowWebView(LAW1_URL);
    }

    public void LawDialogEndPage()
    {
		Dialog_Panel.SetActive(false);
		LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
        GameObject obj = GameObject.Find("WebViewObject");
        if (obj != null)
        {
            UnityEngine.Object.Destroy(obj);
        }
    }

    public void LawDialogPage2()
    {
		Dialog_Panel.SetActive(true);
		LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(true);
        Shortage_Panel.SetActive(false);
        ShowWebView(LAW2_URL);
    }

    public void LawDialogEndPage2()
    {
		Dialog_Panel.SetActive(false);
		LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
        GameObject obj = GameObject.Find ("WebViewObject");
		if (obj != null) {
			UnityEngine.Object.Destroy (obj);
		}
    }
    #endregion

    #region "ダイヤ不足"
    public void DiaShortagePage()
    {
		Dialog_Panel.SetActive(true);
		LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(true);
    }

    public void DiaShortageEndPage()
    {
		Dialog_Panel.SetActive(false);
		LimitEnd_Panel.SetActive(false);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
    }
    #endregion

    #region "リクルート枠ガチャ"
    public void ShopRecoveryFramePage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);

        Text component = GameObject.Find("RecoveryFrameMainText 5").GetComponent<Text>();
        if (component != null)
        {
            component.text = GameManager.diamond.ToString();
        }
        else
        {
            UnityEngine.Debug.Log("ShopRecoveryFramePage:RecoveryFrameMainText 5 is Null");
        }
        component = GameObject.Find("RecoveryFrameMainText 8").GetComponent<Text>();
        if (component != null)
        {
            component.text = (GameManager.diamond - 1).ToString();
        }
        else
        {
            UnityEngine.Debug.Log("ShopRecoveryFramePage:RecoveryFrameMainText 8 is Null");
        }
    }
	public void RecoveryAct()
	{
		GameManager.Ajax ("recover_act", null, delegate(Hashtable req, Hashtable res) {
			MonoBehaviour.print("recover_act=" + Json.Encode(res));
			if ((int)res["status"] == 200 && (bool)res["success"])
			{
				GameManager.now_act = (int)res["now_act"];
				GameManager.max_act = (int)res["max_act"];
				GameManager.act_recover_date = (int)res["act_recover_date"];
				GameManager.diamond = (int)res["diamond"];

				ShopRecoveryFramePage1();
			}
			else
			{
				ErorrDialogPage(res);
			}
		});
	}
	public void ShopRecoveryFramePage1()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);

        Text component = GameObject.Find("RecoveryFrameText 3").GetComponent<Text>();
        if (component != null)
        {
            component.text = GameManager.max_act.ToString();
        }
        else
        {
            UnityEngine.Debug.Log("ShopRecoveryFramePage1:RecoveryFrameText 3 is Null");
        }
        component = GameObject.Find("RecoveryFrameText 5").GetComponent<Text>();
        if (component != null)
        {
            component.text = (GameManager.diamond + 1).ToString();
        }
        else
        {
            UnityEngine.Debug.Log("ShopRecoveryFramePage1:RecoveryFrameText 5 is Null");
        }
        component = GameObject.Find("RecoveryFrameText 8").GetComponent<Text>();
        if (component != null)
        {
            component.text = GameManager.diamond.ToString();
        }
        else
        {
            UnityEngine.Debug.Log("ShopRecoveryFramePage1:RecoveryFrameText 8 is Null");
        }
    }
    #endregion

    #region "アイテム購入"
    public void ShopItemPage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(true);
        ItemScroll_Panel.SetActive(true);
        BuyDialog_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
		GameObject.Find ("ItemContent").GetComponent<ShopListScrollItem> ().Init(BuyConfirmationDialogPage);
    }
    public void ShopItemDiaListPage()
    {
        BG_Panel.SetActive(true);       //背景

        Main_Panel.SetActive(true);
        MainBody_Panel.SetActive(true);
        MainHeader_Panel.SetActive(true);
        MainFooter_Panel.SetActive(true);
        MenuFooter_Panel.SetActive(true);

        Shop_Panel.SetActive(true);
        ShopMain_Panel.SetActive(false);
        Diamond_Panel.SetActive(false);
        Item_Panel.SetActive(true);
        ItemScroll_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);

    }
    public void BuyItemDialogPage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(false);
		BuyDialog_Panel.SetActive(true);
		BuyItemDialog_Panel.SetActive(true);
		BuyConfirmationDialog_Panel.SetActive(false);
        BuyEndDialog_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
    }
	public void BuyConfirmationDialogPage(Hashtable shopItem)
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(true);
		BuyDialog_Panel.SetActive(true);
		BuyItemDialog_Panel.SetActive(false);
		BuyConfirmationDialog_Panel.SetActive(true);
        BuyEndDialog_Panel.SetActive(false);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);

        GetComponent<BuyItemPanel>().BuyConfirmationInit(shopItem);
	}
	public void BuyEndDialogPage()
	{
		BG_Panel.SetActive(true);		//背景

		Main_Panel.SetActive(true);
		MainBody_Panel.SetActive(true);
		MainHeader_Panel.SetActive(true);
		MainFooter_Panel.SetActive(true);
		MenuFooter_Panel.SetActive(true);

		Shop_Panel.SetActive(true);
		ShopMain_Panel.SetActive(false);
		Diamond_Panel.SetActive(false);
		Item_Panel.SetActive(true);
		BuyDialog_Panel.SetActive(true);
		BuyItemDialog_Panel.SetActive(false);
		BuyConfirmationDialog_Panel.SetActive(false);
        BuyEndDialog_Panel.SetActive(true);
        Bgm_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
    }
    #endregion

    #region "BGM購入"
    public void ShopBgmPage()
    {
        BG_Panel.SetActive(true);       //背景

        Main_Panel.SetActive(true);
        MainBody_Panel.SetActive(true);
        MainHeader_Panel.SetActive(true);
        MainFooter_Panel.SetActive(true);
        MenuFooter_Panel.SetActive(true);

        Shop_Panel.SetActive(true);
        ShopMain_Panel.SetActive(false);
        Diamond_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        Bgm_Panel.SetActive(true);
        BuyBgmDialog_Panel.SetActive(false);
        BuyBgmConfirmationDialog_Panel.SetActive(false);
        BuyBgmEndDialog_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);

        GameObject.Find ("BgmContent").GetComponent<ShopListScrollBgm> ().Init(BuyBgmConfirmationDialogPage);
    }

    public void BuyBgmConfirmationDialogPage(Hashtable shopBgm)
    {
        BG_Panel.SetActive(true);       //背景

        Main_Panel.SetActive(true);
        MainBody_Panel.SetActive(true);
        MainHeader_Panel.SetActive(true);
        MainFooter_Panel.SetActive(true);
        MenuFooter_Panel.SetActive(true);

        Shop_Panel.SetActive(true);
        ShopMain_Panel.SetActive(false);
        Diamond_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        BuyDialog_Panel.SetActive(false);
        BuyItemDialog_Panel.SetActive(false);
        BuyConfirmationDialog_Panel.SetActive(false);
        BuyEndDialog_Panel.SetActive(false);
        Bgm_Panel.SetActive(true);
        BuyBgmDialog_Panel.SetActive(true);
        BuyBgmConfirmationDialog_Panel.SetActive(true);
        BuyBgmEndDialog_Panel.SetActive(false);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);

        GetComponent<BuyBgmPanel>().BuyBgmConfirmationInit(shopBgm);
    }
    public void BuyBgmEndDialogPage()
    {
        BG_Panel.SetActive(true);       //背景

        Main_Panel.SetActive(true);
        MainBody_Panel.SetActive(true);
        MainHeader_Panel.SetActive(true);
        MainFooter_Panel.SetActive(true);
        MenuFooter_Panel.SetActive(true);

        Shop_Panel.SetActive(true);
        ShopMain_Panel.SetActive(false);
        Diamond_Panel.SetActive(false);
        Item_Panel.SetActive(false);
        BuyDialog_Panel.SetActive(false);
        BuyItemDialog_Panel.SetActive(false);
        BuyConfirmationDialog_Panel.SetActive(false);
        BuyEndDialog_Panel.SetActive(false);
        Bgm_Panel.SetActive(true);
        BuyBgmDialog_Panel.SetActive(true);
        BuyBgmConfirmationDialog_Panel.SetActive(false);
        BuyBgmEndDialog_Panel.SetActive(true);
        SortDialog_Panel.SetActive(false);
        Dialog_Panel.SetActive(false);
    }
    #endregion

    #region ソートダイアログ
    public void SortDialogPage()
    {
        SortDialog_Panel.SetActive(true);
    }

    public void SortDialogEndPage()
    {
        SortDialog_Panel.SetActive(false);
    }
    #endregion

    public void ErorrDialogEndPage()
    {
    }

    #region "拡張枠"
    public void UpperlimitPage()
    {
        Upperlimit_Panel.SetActive(true);
    }
    #endregion

    #region "上限到達"
    public void LimitEndPage()
    {
        Dialog_Panel.SetActive(true);
        LimitEnd_Panel.SetActive(true);
        SaberFrame_Panel.SetActive(false);
        FriendFrame_Panel.SetActive(false);
        ItemFrame_Panel.SetActive(false);
        LawDialog_Panel.SetActive(false);
        LawDialog_Panel2.SetActive(false);
        Shortage_Panel.SetActive(false);
    }
    #endregion

    #region "ダイヤ購入"
    private void PurchasePageCallBack(int index)
	{
		this.CloseDialog();
		if (index == 0)
		{
			if (indexAtPaymentDataList < 0) {
				indexAtPaymentDataList=0;
			}
			var paymentData = paymentDataList[indexAtPaymentDataList] as Hashtable;
			Debug.Log ("paymentData[product_id]="+paymentData["product_id"]);

            Debug.Log(paymentData["article_name"] + "を¥" + paymentData["price"] + "で購入");

            Billing billing = GameObject.Find("Billing").GetComponent<Billing>();
			if (billing == null) {
				Debug.Log ("Diamond_Panel do not have billing");
				return;
			}

			billing.StartPayment((string)paymentData ["product_id"], (int)paymentData ["price"]);
		}
	}
	public void PurchasePage()
	{
		GameManager.playSe ("se00", "1");
		ShowDialog ("購入しますか？", "OK", "NO", string.Empty, PurchasePageCallBack);
	}
	#endregion

	#region "生年月日"
	public void ConfirmationDialogPage()
	{
		try
		{
			string birth = GameObject.Find("BirthdayDialog/BirthdayInputField/Text").GetComponent<Text>().text;

			//月日の加工
			Birthday = birth.Substring (0, 4) + "年" + birth.Substring (4, 2) + "月" + birth.Substring (6, 2) + "日";
			DateTime d = DateTime.Parse (Birthday);

			DateTime now = DateTime.Today;
			if (d > now) {
				throw new Exception ();
			}
			string confirmationText = "生年月日は\n"+Birthday+"\nでよろしいでしょうか？\n\n※後で変更することはできません";
			ShowDialog(confirmationText, "はい", "いいえ", string.Empty, ConfirmationClickedButtonAtIndex);

		}
		catch(Exception)
		{
			ShowDialog ("日付の入力に誤りがあります。", "はい", string.Empty, string.Empty, null);
		}
	}
	private int GetAge(DateTime birthday, DateTime today) {
		int age = today.Year - birthday.Year;
		if (today.Month < birthday.Month || (today.Month == birthday.Month && today.Day < birthday.Day)) {
			age--;
		}
		return age;
	}

	private int CalcAge()
	{
		DateTime d = DateTime.Parse (Birthday);
		DateTime now = DateTime.Today;
		return GetAge(d, now);
	}

	private void SetBirthday(string birthday)
	{
		PlayerPrefs.SetString (BIRTHDAY_KEY, birthday);

		Hashtable data = new Hashtable ();
		data ["birthday"] = int.Parse (birthday.Substring (0, 4) + birthday.Substring (5, 2) + birthday.Substring (8, 2));
		GameManager.Ajax ("set_birthday", data, delegate(Hashtable req, Hashtable res) {
			print ("set_birthday=" + Json.Encode (res));
			if ((int)res ["status"] == 200 && (bool)res ["success"]) {
				ShopDiamondPage ();
			} else {
				ErorrDialogPage (res);
			}
		});
	}
	private string GetBirthday()
	{
		string birthday = null;
		if (PlayerPrefs.HasKey (BIRTHDAY_KEY)) {
			birthday = PlayerPrefs.GetString (BIRTHDAY_KEY);
		}
		return birthday;
	}

	private bool CheckLimitEnd()
	{
		int diamond = 3000;
		int age = CalcAge();
		if (age < 14 && diamond > 3000) {
			return true;
		}
		if (age < 18 && diamond > 10000) {
			return true;
		}
		if (age < 20 && diamond > 50000) {
			return true;
		}
		return false;
	}

	public void ConfirmationClickedButtonAtIndex(int index)
	{
		Debug.Log ("***ChangeShop:ConfirmationClickedButtonAtIndex:index="+index);
		if(index == 0)
		{
			Debug.Log("Hit OK!!");
			CloseDialog ();
			int age = CalcAge ();
			if (age >= 20) {
				SetBirthday(Birthday);
			} else {
				string cfText = "<color=red>使いすぎに注意しましょう！</color>";
				ShowDialog (cfText, "はい", string.Empty ,string.Empty, ConfirmationClickedButtonAtIndexCallBack);
			}
		}
		else
		{
			DefaultClickedButtonAtIndex(index);
		}
	}

	private void ConfirmationClickedButtonAtIndexCallBack(int index)
	{
		DefaultClickedButtonAtIndex (index);
		SetBirthday (Birthday);
	}
	#endregion

	#region "ダイヤ"
	private void GetPaymentItem()
	{
		Debug.Log ("商品情報取得");
		GameManager.Ajax ("get_payment_item", null, delegate(Hashtable req, Hashtable res) {
			if (res == null) {
				print ("get_payment_item:res is null");
				return;
			}
			print ("get_payment_item=" + Json.Encode (res));
			sProductIds = string.Empty;
			if ((int)res ["status"] == 200 && (bool)res ["success"]) {
				this.paymentDataList = GameManager.Ajax2List (res ["payment_data"]);
				if (paymentDataList != null) {
					Debug.Log("paymentDataList.Count="+paymentDataList.Count);
					paymentDataList.Sort((object a, object b) => {
						return Convert.ToInt32(((Hashtable)a)["article_id"]) - Convert.ToInt32(((Hashtable)b)["article_id"]);
					});

					GameObject diaContent = GameObject.Find("DiamondContent");
					diaContent.GetComponent<ShopListScrollDia>().Init(paymentDataList);

					GameObject obj = GameObject.Find(DIAMOND_NODE);
					if (obj != null)
					{
						obj.SetActive(false);
					}
				} else {
					Debug.Log ("paymentDataList is Null");
				}
				if (string.IsNullOrEmpty (sProductIds)) {
					print ("<-ShopDiamondPage:sProductIds is NUll");
					ShowDialog("購入処理の初期化に失敗しました。\n現在購入ができません。", "OK", string.Empty, string.Empty, null);
					ShopPage();
					return;
				}
			} else {
				ErorrDialogPage(res);
			}
		});
	}
	public void SetButtonIndex(int index) {
		indexAtPaymentDataList = index;
	}
	#endregion
}
