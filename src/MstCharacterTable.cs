/*
 * Holds the character master records as a list, which InitMaster fills after parsing.
 */
using System.Collections.Generic;

public class MstCharacterTable
{
    public List<MstCharacter> recs;
}
