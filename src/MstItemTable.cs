/*
 * Holds MstItem records in a list; recs stays null until InitMaster assigns it.
 */
using System.Collections.Generic;

public class MstItemTable
{
    public List<MstItem> recs;
}
