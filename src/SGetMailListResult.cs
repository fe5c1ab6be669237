/*
 * Mail list result: a player record and a mail list, both starting non-null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SGetMailListResult{
    
    public MstUser playerInfo = new MstUser();
    public List<MstMail> mailList = new List<MstMail>();

}
