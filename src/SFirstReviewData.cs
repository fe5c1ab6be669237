/*
 * Server data wrapper whose retData starts as an empty SFirstReviewDataResult.
 */
using UnityEngine;
using UnityEngine.UI;

public class SFirstReviewData : BaseServerData {
    public SFirstReviewDataResult retData = new SFirstReviewDataResult();
}
