/// <summary>
/// Server data wrapper holding an SGetBuyDataResult, which stays null until assigned.
/// </summary>
public class SGetBuyData :  BaseServerData
{
    public SGetBuyDataResult retData;
}
