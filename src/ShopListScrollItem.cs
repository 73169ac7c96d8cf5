using System;
using System.Collections;
using System.Collections.Generic;

// The item list: a node per item_shop_mst row; a press passes on its row.
public class ShopListScrollItem : ShopListScroll
{
    public void Init(Action<Hashtable> action)
    {
        List<Hashtable> rows = GameManager.GetSql("item_shop_mst", null, "order by article_id");
        MakeNodes("ItemNode", rows, "article_name", "ダイヤ{0}個", index => action(rows[index]));
    }
}
