using System;
using System.Collections;

// The item list: a node per item_shop_mst row; a press passes on its row.
public class ShopListScrollItem : ShopListScroll
{
    public void Init(Action<Hashtable> action)
    {
        MakeNodes("item_shop_mst", "article_id", "ItemNode", "article_name", action);
    }
}
