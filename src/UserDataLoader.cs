using System.Collections;
using System.Collections.Generic;

// Loads the user's lists from the server into user.db.
public static class UserDataLoader
{
    // Calls each API with its parameters and rewrites its table with the records of the answer
    // (get_X answers them as X_data).
    public static IEnumerator ExecutionAPIs(LoadingLevelTips2 progress, Connecting con, DownloadDatas dd, List<string> apis, Dictionary<string, Hashtable> prms)
    {
        for (int n = 0; n < apis.Count; n++)
        {
            string api = apis[n];
            Hashtable res = null;
            yield return con.StartCoroutine(con.Ajax(api, prms != null && prms.ContainsKey(api) ? prms[api] : null, r => { res = r; }));
            if (res != null && (int)res["status"] == 200)
            {
                dd.SaveUserData(api, GameManager.Ajax2List(res[api.Substring(4) + "_data"]));
            }
            if (progress != null)
            {
                progress.SetProgress((n + 1) / (float)apis.Count);
            }
        }
        UnityEngine.Object.Destroy(dd);
    }
}
