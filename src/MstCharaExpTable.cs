/*
 * Wraps the parsed MstCharaExp records in one list, filled by InitMaster.
 */
using System.Collections.Generic;

public class MstCharaExpTable
{
    public List<MstCharaExp> recs;
}
