/*
 * Checks GameManager's helpers: the static tables loaded at start, an encrypt and decrypt with the
 * same keys giving back the text, and the conversions of Unix times, numbers, keyed hashtables and
 * transform paths.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
    [Fact]
    public void StaticTablesLoadAndEncryptionRoundTrips()
    {
        Assert.Equal(4, GameManager.DUMMY_DECK.Count);
        Assert.Equal("integer", ((List<object>)GameManager.indexkey["define_mst"])[1]);
        string secret = GameManager.requestEncrypt("{\"ダイヤ\":100}", GameManager.phpkey["get_user"], GameManager.mstkey["mst"]);
        Assert.NotEqual("{\"ダイヤ\":100}", secret);
        Assert.Equal("{\"ダイヤ\":100}", GameManager.responseDecrypt(secret, GameManager.phpkey["get_user"], GameManager.mstkey["mst"]));
    }

    [Fact]
    public void HelpersConvertTimesNumbersListsAndPaths()
    {
        StartNew();
        Assert.Equal(1500000000L, GameManager.UnixTime.FromDateTime(GameManager.UnixTime.FromUnixTime(1500000000)));
        Assert.Equal(5, GameManager.GetInt("5"));
        Assert.Equal(5, GameManager.GetInt(5));
        // A hashtable of rows keyed by "1"; each conversion gives a list of its values, here the
        // one row with id 1.
        Hashtable rows = new Hashtable { { "1", new Hashtable { { "id", 1 } } } };
        Assert.Equal(1, ((Hashtable)GameManager.Ajax2List(rows)[0])["id"]);
        Assert.Single(GameManager.HashToListObject(rows));
        Assert.Equal(1, GameManager.HashToListHash(rows)[0]["id"]);
        Assert.True(GameManager.IsActTowerQuest());
        Assert.Equal("Canvas/MainPanel/MainBodyPanel", GameManager.GetTransformPath(GameObject.Find("MainBodyPanel").transform));
    }
}
