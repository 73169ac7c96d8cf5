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
}
