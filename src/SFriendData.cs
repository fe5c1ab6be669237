/// <summary>
/// Server data wrapper holding an SFriendDataResult, which stays null until assigned.
/// </summary>
public class SFriendData :  BaseServerData
{
    public SFriendDataResult retData;
}
