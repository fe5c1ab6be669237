/*
 * Carries one friend row's label texts, user record and kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendList
{
    public string listBasePath;
    public List<LabelStatus> labelList;
    public MstUser mst_user;
    public int friend_kind;
}
