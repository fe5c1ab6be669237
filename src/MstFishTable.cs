/*
 * Holds MstFish records in a list that InitMaster fills from JSON.
 */
using System.Collections.Generic;

public class MstFishTable
{
    public List<MstFish> recs;
}
