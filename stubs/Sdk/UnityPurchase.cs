// Stand-in for the Android billing plugin jp.co.sysator.purchasetestunity.UnityPurchase, which
// PurchaseBase reaches as AndroidJavaClass(...).GetStatic<AndroidJavaObject>("mContext"). Each call
// logs; the answers reach the shop object "Common/Shop" by UnitySendMessage on the next frame:
// nothing unconsumed, the products asked for, the payload stored, and every purchase failed.
// Nothing is ever paid.
using UnityEngine;

namespace jp.co.sysator.purchasetestunity
{
	public class UnityPurchase : AndroidJavaObject
	{
		public static readonly AndroidJavaObject mContext = new UnityPurchase();
		const string Shop = "Common/Shop";
		string payload;

		UnityPurchase() : base("jp.co.sysator.purchasetestunity.UnityPurchase") { }

		public override void Call(string methodName, params object[] args)
		{
			Debug.Log("UnityPurchase." + methodName + "(" + string.Join(", ", args) + ")");
			switch (methodName) {
			case "CheckAlreadyPurchasedItemAPI":
				SdkMessages.Send(Shop, "ConsumedCompleteCheckProduct", "");
				break;
			case "GetProductInfoAPI":
				// The store offers every id it is asked for, joined by commas as asked.
				SdkMessages.Send(Shop, "GetProductInfo", (string)args[0]);
				break;
			case "SetPayloadAPI":
				payload = (string)args[0];
				break;
			case "PurchaseProductAPI":
				SdkMessages.Send(Shop, "FailedPurchaseProduct", "");
				break;
			}
		}
	}
}
