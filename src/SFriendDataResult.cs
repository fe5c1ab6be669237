/*
 * Friend state split into three lists, all null until assigned, unlike SGetUserDataTable.
 */
using System.Collections.Generic;

public class SFriendDataResult
{
	// 承認済みフレンド
    public List<MstUser> friend_list;
	// フレンド申請状況１（こちらが申請した場合）
	public List<MstUser> friend_request_list;
	// フレンド申請状況２（相手が申請した場合）
	public List<MstUser> friend_approval_waiting_list;
}
