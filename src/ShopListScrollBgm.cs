using System;
using System.Collections;

// The BGM list: a node per bgm_shop_mst row; a press passes on its row.
public class ShopListScrollBgm : ShopListScroll
{
    public void Init(Action<Hashtable> action)
    {
        MakeNodes("bgm_shop_mst", "bgm_id", "BgmNode", "bgm_name", action);
    }
}
