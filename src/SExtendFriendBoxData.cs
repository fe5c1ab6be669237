/// <summary>
/// Server data wrapper whose retData starts as an empty friend-box result.
/// </summary>
public class SExtendFriendBoxData : BaseServerData {
    public SExtendFriendBoxDataResult retData = new SExtendFriendBoxDataResult();
}
