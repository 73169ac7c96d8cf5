// The item purchase's confirmation.
public class BuyItemPanel : ShopBuyPanel
{
    public void BuyConfirmationInit(System.Collections.Hashtable shopItem)
    {
        // Fills the dialog's name and price from the row and keeps the row for BuyItem.
        Init("BuyConfirmationDialog", shopItem, "article_name");
    }

    public void BuyItem()
    {
        // Sends the kept row's article_id; on success, opens the end dialog.
        Buy("buy_item", "article_id", GetComponent<ChangeShop>().BuyEndDialogPage);
    }
}
