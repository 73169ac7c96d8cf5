using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// The connecting indicator of the Connecting prefab: sends the server calls, and writes the user's
// records into user.db.
public class Connecting : MonoBehaviour
{
    public int showcount = 0;
    public int lockcount = 0;
    public int dbindex = 0;
    public bool iconAnimation = true;

    // Sends the call (a POST of the encrypted data, or a GET without data, as for master files) and
    // calls back with the decrypted answer; the indicator stays until the callback has run.
    public void Ajax(string url, Hashtable data, string pkey, Action<Hashtable, Hashtable> callback)
    {
        showcount++;
        StartCoroutine(Request(url, data, pkey, callback));
    }

    private IEnumerator Request(string url, Hashtable data, string pkey, Action<Hashtable, Hashtable> callback)
    {
        string iv = GameManager.mstkey["mst"];
        WWW www = data == null ? new WWW(url) : new WWW(url, Encoding.UTF8.GetBytes(GameManager.requestEncrypt(Json.Encode(data), pkey, iv)));
        yield return www;

        Hashtable res = null;
        string error = www.error;
        if (error == null)
        {
            try
            {
                res = Json.Decode(GameManager.responseDecrypt(www.text, pkey, iv));
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
        if (res == null)
        {
            res = new Hashtable();
            res["status"] = 400;
            res["type"] = "cancel";
            res["code"] = 1001;
            res["developerMessage"] = url + ": " + error;
            res["userMessage"] = "通信エラーが発生しました。\n電波の良い場所で再度お試しください。";
        }
        callback(data, res);
        GameManager.ShowConnecting(false);
    }

    // The call as a coroutine: callback gets the answer, or null when the call can't be made.
    public IEnumerator Ajax(string api, Hashtable data, Action<Hashtable> callback)
    {
        Hashtable res = null;
        bool done = false;
        if (GameManager.Ajax(api, data, (req, r) => { res = r; done = true; }) < 0)
        {
            done = true;
        }
        while (!done)
        {
            yield return null;
        }
        callback(res);
    }

    // Keeps the server's master list version as the new one; true when it differs from the kept one.
    public bool CheckMaster(Hashtable res)
    {
        GameManager.mstver["mstlistnew"] = res["mstlist_version"];
        return !object.Equals(GameManager.mstver["mstlist"], res["mstlist_version"]);
    }

    public void SkipIconAnimation()
    {
        iconAnimation = false;
    }

    // The savior record as get_savior keeps it: without what GetSql adds, with every index column.
    public Hashtable ExpandSavior(Hashtable htbl)
    {
        Hashtable savior = (Hashtable)htbl.Clone();
        savior.Remove("_id");
        savior.Remove("ref");
        savior.Remove("dress_mst");
        List<object> keys = (List<object>)GameManager.indexkey["get_savior"];
        for (int i = 0; i < keys.Count; i += 2)
        {
            if (!savior.ContainsKey(keys[i]))
            {
                savior[keys[i]] = 0;
            }
        }
        return savior;
    }

    // Adds the record's row (_id after dbindex, ref 0, its index columns and its encrypted data,
    // bound as parameters), then a row for each element of its lists.
    public void InsertUserData(string table, Hashtable record)
    {
        object[] keys = ((List<object>)GameManager.indexkey[table]).ToArray();
        string ins = "INSERT INTO " + table + " ( ";
        string val = "VALUES ( ";
        List<object> values = new List<object>();
        int i;
        for (i = 0; i < keys.Length && record.ContainsKey(keys[i]); i += 2)
        {
            ins += keys[i] + ", ";
            val += "?, ";
            values.Add(record[keys[i]]);
        }
        int refer = ++dbindex;
        GameManager.userdb.ExecuteNonQueryEx(ins + "_id, ref, data ) " + val + "?, ?, ? )", new List<object>(values) { refer, 0, Data(table, record) }.ToArray());
        ExpandUser(keys, ref i, record, ins, val, refer, null, table, values);
    }

    // From keys[i] on, an index key "list__field" makes a row for each element of the record's list
    // (or of the list given): the parent's columns, the element's fields, ref the parent's _id and
    // the element as its data. Keys of columns that the record lacks are passed over. cvalues are
    // bound to the ? of cval, then the element's values to the ? added after them.
    public void ExpandUser(object[] keys, ref int i, Hashtable record, string cins, string cval, int refer, List<object> list, string table, List<object> cvalues = null)
    {
        if (dbindex < refer)
        {
            dbindex = refer;
        }
        for (; i < keys.Length; i += 2)
        {
            string key = (string)keys[i];
            int sep = key.IndexOf("__");
            if (sep < 0)
            {
                continue;
            }
            string prefix = key.Substring(0, sep + 2);
            int end = i;
            while (end < keys.Length && ((string)keys[end]).StartsWith(prefix))
            {
                end += 2;
            }
            object value = list ?? record[key.Substring(0, sep)];
            List<object> items = value as List<object> ?? (value is Hashtable ? new List<object> { value } : new List<object>());
            foreach (Hashtable item in items)
            {
                string ins = cins;
                string val = cval;
                List<object> values = new List<object>(cvalues ?? new List<object>());
                for (int k = i; k < end; k += 2)
                {
                    string field = ((string)keys[k]).Substring(prefix.Length);
                    if (item.ContainsKey(field))
                    {
                        ins += keys[k] + ", ";
                        val += "?, ";
                        values.Add(item[field]);
                    }
                }
                values.AddRange(new object[] { ++dbindex, refer, Data(table, item) });
                GameManager.userdb.ExecuteNonQueryEx(ins + "_id, ref, data ) " + val + "?, ?, ? )", values.ToArray());
            }
            i = end - 2;
        }
    }

    private static string Data(string table, Hashtable record)
    {
        return GameManager.requestEncrypt(Json.Encode(record), GameManager.phpkey[table], GameManager.mstkey["mst"]);
    }
}
