/*
 * Defines an MstItemExp row (rarity_id, level_id, exp_rate) and its list table.
 */
using System.Collections.Generic;

public class MstItemExpRecord
{
    public int rarity_id;
    public int level_id;
    public int exp_rate;
}

public class MstItemExpTable
{
    public List<MstItemExpRecord> recs;
}
