/*
 * Mail result returning a single mail id, zero unless set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSendMailDataResult
{
    public int mail_id;
}
