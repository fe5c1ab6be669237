/// <summary>
/// Server data wrapper holding an SGetAddGameTimeDataResult, which stays null until assigned.
/// </summary>
public class SGetAddGameTimeData :  BaseServerData
{
    public SGetAddGameTimeDataResult retData;
}
