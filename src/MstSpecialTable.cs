/*
 * Holds MstSpecial records in a list that InitMaster assigns after parsing.
 */
using System.Collections.Generic;

public class MstSpecialTable
{
    public List<MstSpecial> recs;
}
