// The BGM purchase's confirmation.
public class BuyBgmPanel : ShopBuyPanel
{
    public void BuyBgmConfirmationInit(System.Collections.Hashtable shopBgm)
    {
        // Fills the dialog's name and price from the row and keeps the row for BuyBgm.
        Init("BuyBgmConfirmationDialog", shopBgm, "bgm_name");
    }

    public void BuyBgm()
    {
        // Sends the kept row's bgm_id; on success, opens the end dialog.
        Buy("buy_bgm", "bgm_id", GetComponent<ChangeShop>().BuyBgmEndDialogPage);
    }
}
