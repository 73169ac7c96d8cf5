using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using openpr.utility;

// A purchase's confirmation on the shop's object: shows the chosen row, and buys it on OK.
public class ShopBuyPanel : MonoBehaviour
{
    private Hashtable row;

    protected void Init(string dialogName, Hashtable row, string nameKey)
    {
        this.row = row;
        GameObject dialog = GameObject.Find(dialogName);
        dialog.FindDeep("NameText").GetComponent<Text>().text = (string)row[nameKey];
        dialog.FindDeep("PriceText").GetComponent<Text>().text = "ダイヤ" + row["price"] + "個";
    }

    // Buys the row through the API; takes the diamonds left from the answer, or shows the refusal.
    protected void Buy(string api, string idKey, Action done)
    {
        Hashtable data = new Hashtable();
        data[idKey] = row[idKey];
        GameManager.Ajax(api, data, delegate(Hashtable req, Hashtable res) {
            if ((int)res["status"] == 200 && (bool)res["success"])
            {
                GameManager.diamond = (int)res["diamond"];
                done();
            }
            else
            {
                GetComponent<ChangeShop>().ErorrDialogPage(res);
            }
        });
    }
}
