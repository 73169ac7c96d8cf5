/*
 * Checks GameManager's data layer: single-row and list queries, counts with extra numeric
 * arguments, reloads of user lists with their joined tables, the master-list version check, savior
 * inserts and updates, and the stats derived from equipment. Each test starts with StartNew, and
 * coroutines are run to the end through Run with Owner(). Shared state such as Server.Data and
 * gamestatus is changed only inside try and reset in finally.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class UserDataTests : GameTest
{
    /// <summary>
    /// Each named list becomes a key mapped to null in the answer given to SetReload, and then
    /// Reload runs to completion before the test queries those lists.
    /// </summary>
    private static void Reload(params string[] lists)
    {
        Hashtable answer = new Hashtable();
        foreach (string list in lists)
        {
            answer[list] = null;
        }
        GameManager.SetReload(answer);
        Run(GameManager.Reload(Owner()));
    }

    [Fact]
    public void QueriesDecryptPageAndCount()
    {
        StartNew();
        Assert.Equal("剣", GameManager.GetSqlOne("weapon_mst", "weapon_id = 1")["weapon_name"]);
        List<Hashtable> items = GameManager.GetSelectSql("item_mst", "item_id,item_name");
        Assert.Equal(12, items.Count);
        Assert.Equal(12, items.Select(i => i["item_id"]).Distinct().Count());
        Assert.Equal(12, GameManager.GetCountSql("item_mst"));
        // The extra numeric arguments narrow the count: 5 leaves 7 of the 12 rows, and item_id > 3
        // with 5 and 2 leaves 2.
        Assert.Equal(7, GameManager.GetCountSql("item_mst", null, 5));
        Assert.Equal(2, GameManager.GetCountSql("item_mst", "item_id > 3", 5, 2));
        Hashtable index = GameManager.GetSqlIndexes("item_mst", "item_id = 3")[0];
        Assert.Equal(30, index["price"]);
        // GetSqlIndexes returns the row's fields, but without a data key.
        Assert.False(index.ContainsKey("data"));
        Assert.Equal("経験値の書", GameManager.SimpleSqlSelect("item_mst", "*", "item_id = 3")[0]["item_name"]);
        Assert.Equal(30, GameManager.SimpleSqlSelect("item_mst", "price", "item_id = 3")[0]["price"]);
        // ShowSql is only called, and nothing about its output is asserted.
        GameManager.ShowSql("define_mst", "id = 5");
    }

    [Fact]
    public void ReloadRefillsTheUserListsWithTheirJoins()
    {
        StartNew();
        User["diamond"] = 42;
        // ReloadUserStatus copies the diamond value set on User into GameManager.diamond.
        Run(GameManager.ReloadUserStatus(null));
        Assert.Equal(42, GameManager.diamond);
        Reload("savior_data");
        Hashtable savior = GameManager.GetSqlOne("get_savior", "user_savior_id = 1");
        // get_savior rows carry their dress_mst row as a nested Hashtable.
        Assert.Equal("制服", ((Hashtable)savior["dress_mst"])["dress_name"]);
        List<Hashtable> dictionary = GameManager.GetSql("get_savior_dictionary", "savior_id = 2");
        // Dictionary rows link through ref: the first has ref 0 and holds a nested get_savior
        // list, and the second's ref is the first's _id.
        Assert.Equal(0, dictionary[0]["ref"]);
        Assert.Equal(2, ((List<Hashtable>)dictionary[0]["get_savior"])[0]["user_savior_id"]);
        Assert.Equal(dictionary[0]["_id"], dictionary[1]["ref"]);
        Assert.Equal(1, dictionary[1]["have"]);
    }

    [Fact]
    public void CheckMasterVerAsksForARebootOnlyWhenTheListChanged()
    {
        StartNew();
        GameManager.gamestatus = GameManager.GAMESTT_TUTORIAL_END;
        try
        {
            Run(GameManager.CheckMasterVer(Owner()));
            Assert.False(GameManager.needreboot);
            // With the version unchanged, the first check leaves needreboot false; raising
            // mstlist_version from 1 to 2 sets it.
            Server.Data["mstlist_version"] = 2;
            Run(GameManager.CheckMasterVer(Owner()));
            Assert.True(GameManager.needreboot);
        }
        finally
        {
            // The reset runs even when an assertion fails, so other tests see version 1 and a
            // cleared reboot flag.
            Server.Data["mstlist_version"] = 1;
            GameManager.gamestatus = 0;
            GameManager.needreboot = false;
        }
    }

    [Fact]
    public void SaviorRowsAreAddedOwnedAndReplaced()
    {
        StartNew();
        Reload("savior_data");
        Hashtable savior = new Hashtable { { "user_savior_id", 3 }, { "savior_id", 3 }, { "unit_id", 3 }, { "dress_id", 1 }, { "level", 1 } };
        Run(GameManager.InsertSingleSaviorStruct(Owner(), savior));
        Assert.Equal(1, GameManager.GetSqlOne("get_savior", "user_savior_id = 3")["level"]);
        // Inserting the savior also marks unit 3 as owned (have is 1) in the dictionary.
        Assert.Equal(1, GameManager.GetSqlOne("get_savior_dictionary", "unit_data__unit_id = 3")["have"]);
        savior["level"] = 5;
        Run(GameManager.UpdateSingleSaviorStruct(Owner(), savior));
        // Single confirms that the update replaced the row and did not add a second one.
        Assert.Equal(5, GameManager.GetSql("get_savior", "user_savior_id = 3").Single()["level"]);
        Run(GameManager.InsertSingleSaviorDictionary(Owner(), new Hashtable { { "savior_id", 1 }, { "unit_id", 5 } }, 1));
        // Afterwards, savior 1 has dictionary rows with ref above 0 for both unit 1 and unit 5.
        Assert.Equal(new[] { 1, 5 }, GameManager.GetSql("get_savior_dictionary", "savior_id = 1 and ref > 0").Select(u => (int)u["unit_id"]));
    }

    [Fact]
    public void SaviorStatsRiseByWeaponDressAndAccessories()
    {
        StartNew();
        Reload("savior_data", "accessory_data");
        Hashtable stats = GameManager.SaviorRevisionStatus(GameManager.GetSqlOne("get_savior", "user_savior_id = 1"));
        // atk 100 + weapon 20 + ring 10, then the necklace's 10%; def 80 + dress 10 + ring 5, then 10%.
        Assert.Equal(143, stats["atk"]);
        Assert.Equal(104, stats["def"]);
        Assert.Equal(120, stats["hp"]);
    }
}
