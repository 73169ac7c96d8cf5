using System.Collections;
using System.Collections.Generic;
using System.Linq;

// The diamond list: a node per payment item; a press chooses the item and asks to buy it.
public class ShopListScrollDia : ShopListScroll
{
    public ChangeShop changeShop;

    public void Init(List<object> paymentData)
    {
        List<Hashtable> rows = paymentData.Cast<Hashtable>().ToList();
        MakeNodes("DiamondNode", rows, "article_name", "¥{0}", index =>
        {
            changeShop.SetButtonIndex(index);
            changeShop.PurchasePage();
        });
        ChangeShop.sProductIds = string.Join(",", rows.Select(row => (string)row["product_id"]).ToArray());
    }
}
