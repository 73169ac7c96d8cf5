/*
 * Start is one coroutine that awaits each server step in turn, and Call leaves each API's result
 * in the shared answer field for Start to read right after the yield. It opens the local
 * databases, restores the saved id and token, and asks for a new id only when none is saved. It
 * then initializes to get the connect key, waits until the master download reports done, and loads
 * the user's status. A refused call nulls answer and Start stops there, and the Shop scene opens
 * only when the status load succeeds.
 */
using System.Collections;
using System.IO;
using UnityEngine;

// The title scene's script: sets the game going (the databases, the user, the connect key, the
// masters and the user's status), then goes to the shop.
public class Title : MonoBehaviour
{
    private const string USER_ID = "user_id";
    private const string USER_TOKEN = "user_token";
    private Hashtable answer;

    IEnumerator Start()
    {
        Directory.CreateDirectory(GameManager.datapath);
        GameManager.masterdb = new SqliteDatabase(GameManager.masterdbpath);
        GameManager.userdb = new SqliteDatabase(GameManager.userdbpath);
        GameManager.mstver = Json.Decode(PlayerPrefs.GetString(OHDefines.MST_VER, "{}"));
        GameManager.mstlist = new Hashtable();
        GameManager.userid = PlayerPrefs.GetString(USER_ID, null);
        GameManager.usertoken = PlayerPrefs.GetString(USER_TOKEN, null);

        // An empty saved id means a first run, and saving the new id and token lets later launches
        // skip create_id.
        if (string.IsNullOrEmpty(GameManager.userid))
        {
            yield return StartCoroutine(Call("create_id"));
            if (answer == null)
            {
                yield break;
            }
            GameManager.userid = answer["user_id"].ToString();
            GameManager.usertoken = (string)answer["user_token"];
            PlayerPrefs.SetString(USER_ID, GameManager.userid);
            PlayerPrefs.SetString(USER_TOKEN, GameManager.usertoken);
        }

        yield return StartCoroutine(Call("initialize"));
        if (answer == null)
        {
            yield break;
        }
        GameManager.connectkey = (string)answer["connect_key"];
        new Connecting().CheckMaster(answer);

        bool downloaded = false;
        GameManager.DownloadMaster(() => downloaded = true);
        // The loop waits one frame at a time until DownloadMaster's callback sets the flag.
        while (!downloaded)
        {
            yield return null;
        }

        bool loaded = false;
        yield return StartCoroutine(GameManager.ReloadUserStatus((res, success) => loaded = success));
        if (loaded)
        {
            GameManager.GotoScene("Shop");
        }
    }

    // Calls the API; answer is its answer, or null once its refusal is shown.
    private IEnumerator Call(string api)
    {
        Connecting con = GameManager.GetConnecting();
        yield return StartCoroutine(con.Ajax(api, null, res => answer = res));
        GameManager.ShowConnecting(false);
        if ((int)answer["status"] != 200)
        {
            GameManager.ErrorDialog(this, null, (string)answer["userMessage"], "OK");
            answer = null;
        }
    }
}
