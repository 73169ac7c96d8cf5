using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ServerCallTests : GameTest
{
    [Fact]
    public void AjaxAnswersLocallyOrThroughTheServer()
    {
        StartNew();
        Hashtable local = null, user = null, unknown = null;
        // A name Ajax doesn't know is answered at once with status 400, before any frame runs.
        GameManager.Ajax("no_such_api", null, (req, res) => local = res);
        Assert.Equal(400, local["status"]);
        GameManager.Ajax("get_user", null, (req, res) => user = res);
        GameManager.Ajax("get_friend", null, (req, res) => unknown = res);
        // The indicator stays up while both server calls are pending and is gone once Host.Run
        // lets them finish.
        Assert.NotNull(GameObject.Find("Connecting"));
        Host.Run();
        Assert.Equal(100, user["diamond"]);
        Assert.Equal("不正なapiがリクエストされました。", unknown["userMessage"]);
        Assert.Equal(1000, unknown["code"]);
        Assert.Null(GameObject.Find("Connecting"));
    }

    [Fact]
    public void FailedRequestCallsBackWithTheErrorShape()
    {
        StartNew();
        string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:1");
        Hashtable answer = null;
        try
        {
            GameManager.Ajax("get_user", null, (req, res) => answer = res);
            Host.Run();
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", host);
        }
        Assert.Equal(400, answer["status"]);
        Assert.Contains("通信エラー", (string)answer["userMessage"]);
    }

    [Fact]
    public void SecondStartKeepsTheUserAndDownloadsOnlyNewMasterVersions()
    {
        StartNew();
        Assert.Equal(10, GameManager.GetSqlOne("define_mst", "id = 5")["value"]);
        Assert.Contains("\"item\":1", PlayerPrefs.GetString(OHDefines.MST_VER));
        // Emptying weapon_mst locally shows that the restart doesn't fetch a master whose version
        // is unchanged.
        GameManager.masterdb.ExecuteNonQuery("delete from weapon_mst");
        Hashtable item = (Hashtable)((Hashtable)Server.Data["masters"])["item"];
        Hashtable first = (Hashtable)((List<object>)item["rows"])[0];
        // Raising the item master to version 2, with a new name and a null price, makes the
        // restart download it, null included.
        item["version"] = 2;
        first["item_name"] = "新しい回復薬";
        first["price"] = null;
        string userid = GameManager.userid;
        try
        {
            Restart();
        }
        finally
        {
            // Server.Data is shared by all tests, so the item master is put back even if the
            // restart throws.
            item["version"] = 1;
            first["item_name"] = "回復薬";
            first["price"] = 10;
        }
        Assert.Equal(userid, GameManager.userid);
        Assert.Equal("新しい回復薬", GameManager.getDataName(2, 1));
        Assert.Null(GameManager.GetSqlOne("item_mst", "item_id = 1")["price"]);
        Assert.Null(GameManager.GetSqlOne("weapon_mst", "weapon_id = 1"));
        Assert.Contains("\"item\":2", PlayerPrefs.GetString(OHDefines.MST_VER));
    }
}
