/// <summary>
/// Game time extension result with both gold balances and the extension time.
/// </summary>
public class SGetAddGameTimeDataResult
{
        public int user_purchase_gold;
        public int user_present_gold;
        public int extension_time;
}
