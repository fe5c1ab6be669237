/*
 * Shows the character's mini sprite from the GameBlackBoard on "Common/BlackBoard", set once at
 * Start; the object destroys itself if the black board or its SpriteRenderer is missing.
 */
using UnityEngine;

public class MiniCharaSprite: MonoBehaviour
{
    private GameBlackBoard scGameBlackBoard;
    private SpriteRenderer scSpriteRenderer;

	void Start()
    {
        // オブジェクトを取得
        GameObject gmBlackBoard = GameObject.Find("Common/BlackBoard");
        if (null != gmBlackBoard)
        {
            scGameBlackBoard = gmBlackBoard.GetComponent<GameBlackBoard>();
        }


        // コンポネントを取得
        scSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();


        // チェック
        if ((null == scGameBlackBoard)
        ||  (null == scSpriteRenderer))
        {
            Destroy(gameObject);
            return;
        }


        scSpriteRenderer.sprite = scGameBlackBoard.spCharaMini;
	}
}
