using System;
using System.Collections;
using System.Collections.Generic;

// The savior's stat calculations.
public static class SaviorFunction
{
    private static readonly string[] UPS = { "atkUp", "defUp", "hpUp", "spUp", "spdUp", "vitUp", "mndUp", "strUp", "conUp", "dexUp", "intUp" };
    private static readonly string[] STATS = { "atk", "def", "hp", "ap", "agl", "vit", "mnd", "str", "con", "dex", "int" };

    // The stat rises that an equipped accessory's proc_data gives the savior. A proc_param holds a
    // value per stat, '@'-separated, in the order atk@def@hp@sp@spd@vit@mnd@str@con@dex@int (missing
    // ones count 0): proc type 101 raises the stat by that percent of its current value, 102 lowers
    // it by that percent, and any other type adds the value as it is.
    public static Hashtable EquipmentRevisionStatus(Hashtable accessory, Hashtable savior)
    {
        Hashtable up = new Hashtable();
        foreach (string name in UPS)
        {
            up[name] = 0f;
        }
        Hashtable mst = (Hashtable)accessory["accessory_mst"];
        foreach (Hashtable proc in (List<object>)mst["proc_data"])
        {
            int type = Convert.ToInt32(proc["proc_type"]);
            string[] values = Convert.ToString(proc["proc_param"]).Split('@');
            for (int i = 0; i < values.Length && i < UPS.Length; i++)
            {
                float value = Convert.ToSingle(values[i]);
                if (type == 101 || type == 102)
                {
                    value = Convert.ToSingle(savior[STATS[i]]) * value / 100 * (type == 101 ? 1 : -1);
                }
                up[UPS[i]] = (float)up[UPS[i]] + value;
            }
        }
        return up;
    }
}
