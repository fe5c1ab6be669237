/*
 * Shows on this object's Text the player's current item-box limit and, in blue, that limit plus
 * 10, read once in Start from the shared data on "BlackBoard".
 */
using UnityEngine;
using UnityEngine.UI;

public class ExtendItemBoxLimitText : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        var shareData = GameObject.Find( "BlackBoard" ).GetComponent<ServerDataShareData>();

        if ( null == shareData )
        {
            Debug.LogWarning("ユーザー情報を取得できませんでした!");
            return;
        }

        var before_possession_limit = shareData.playerData.user_possession_limit ;

        var tx_limitLabel = GetComponent<Text>();

        // With a limit of 50 the label reads "<50枠>   →   " followed by "<60枠>" wrapped in a
        // rich-text color tag.
        tx_limitLabel.text = "<" + before_possession_limit.ToString() + "枠>" +  "   →   ";
        tx_limitLabel.text += "<color=blue>"
        + "<" + ( before_possession_limit + 10 ).ToString() + "枠>"
        + "</color>";
	}
}
