using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using openpr.utility;

// The shop's scrolling lists: a node per row, made from the list's template node, showing the
// row's name and price; pressing a node passes on its index.
public class ShopListScroll : MonoBehaviour
{
    protected void MakeNodes(string templateName, List<Hashtable> rows, string nameKey, string priceFormat, Action<int> pressed)
    {
        GameObject template = gameObject.FindDeep(templateName);
        foreach (Transform child in template.transform.parent)
        {
            if (child.gameObject != template)
            {
                Destroy(child.gameObject);
            }
        }
        for (int i = 0; i < rows.Count; i++)
        {
            int index = i;
            GameObject node = (GameObject)Instantiate(template);
            node.name = templateName + i;
            node.transform.SetParent(template.transform.parent);
            node.SetActive(true);
            node.FindDeep("NameText").GetComponent<Text>().text = (string)rows[i][nameKey];
            node.FindDeep("PriceText").GetComponent<Text>().text = string.Format(priceFormat, rows[i]["price"]);
            node.GetComponent<Button>().onClick.AddListener(() => pressed(index));
        }
    }

    // A node per row of the shop's master table, in its ids' order; a press passes on its row.
    protected void MakeNodes(string table, string idKey, string templateName, string nameKey, Action<Hashtable> action)
    {
        List<Hashtable> rows = GameManager.GetSql(table, null, "order by " + idKey);
        MakeNodes(templateName, rows, nameKey, "ダイヤ{0}個", index => action(rows[index]));
    }
}
