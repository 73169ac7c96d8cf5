using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Writes the lists that the server sends into user.db, through the connecting indicator.
public class DownloadDatas : MonoBehaviour
{
    public GameObject ObjConnecting;
    private Connecting connecting;

    public void SetConnecting(Connecting con)
    {
        connecting = con;
    }

    // Rewrites the table with the records.
    public void SaveUserData(string table, List<object> records)
    {
        GameManager.userdb.transactionStart();
        GameManager.CreateDbTableEx(GameManager.userdb, table, true);
        connecting.dbindex = 0;
        foreach (Hashtable record in records)
        {
            connecting.InsertUserData(table, record);
        }
        GameManager.userdb.transactionCommit();
    }
}
