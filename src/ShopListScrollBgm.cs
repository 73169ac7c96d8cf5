using System;
using System.Collections;
using System.Collections.Generic;

// The BGM list: a node per bgm_shop_mst row; a press passes on its row.
public class ShopListScrollBgm : ShopListScroll
{
    public void Init(Action<Hashtable> action)
    {
        List<Hashtable> rows = GameManager.GetSql("bgm_shop_mst", null, "order by bgm_id");
        MakeNodes("BgmNode", rows, "bgm_name", "ダイヤ{0}個", index => action(rows[index]));
    }
}
