/*
 * Draws a line between two objects handed in through SetTransform, both ends at z -3, with a
 * glowing child object kept near the start point. Each Update redraws the line and destroys it
 * when the mouse button is released, when either end object is gone, or when either end's
 * BallScript is no longer selected. SetTransform must run before the first Update, or the empty
 * end slots destroy the line.
 */
using UnityEngine;

public class LineEffectScript: MonoBehaviour
{
	[SerializeField]
	Transform trLightBall;
	Transform trNewLightBall;
	private LineRenderer scLineRenderer;
    private Transform[] trPointObject = new Transform[2];
    private Vector3 fromVec;
    private Vector3 toVec;

    private void Update()
    {
        // クリックを離した
        if (Input.GetMouseButtonUp(0))
        {
            // Destroy is deferred to the end of the frame, so the rest of this Update still runs.
            Destroy(gameObject);
        }

        // 端点どちらかがnullなら消す
        if (trPointObject[0] == null || trPointObject[1] == null)
        {
            Destroy(gameObject);
        }
        else
        {
            BallScript scBall0 = trPointObject[0].GetComponent<BallScript>();
            BallScript scBall1 = trPointObject[1].GetComponent<BallScript>();

            if (scBall0.IsSelected() == false  ||  scBall1.IsSelected() == false)
            {
                Destroy(gameObject);
            }
            else
            {
                fromVec = trPointObject[0].position; fromVec.z = -3f;
                toVec = trPointObject[1].position; toVec.z = -3f;


                scLineRenderer.SetPosition(0, fromVec);
                scLineRenderer.SetPosition(1, toVec);

		        if (trNewLightBall != null) {
			        // fromがゆっくり移動し始めてもついてくる雰囲気になるらしい
			        trNewLightBall.position = fromVec + new Vector3(0, 0.1f, -3f);
		        }
            }
        }
    }


    /// <summary>
    /// 線を伸ばすオブジェクトのTransformを渡す。
    /// </summary>
    /// <param name="trFromObject">ラインの開始位置オブジェクトのTransform</param>
    /// <param name="trToObject">ラインの終了位置オブジェクトのTransform</param>
	public void SetTransform(Transform trFromObject, Transform trToObject)
	{
        // The LineRenderer is fetched here rather than in Start, so drawing depends on this call.
        scLineRenderer = gameObject.GetComponent<LineRenderer>();

        
        trPointObject[0] = trFromObject;
        trPointObject[1] = trToObject;


        scLineRenderer.SetPosition(0, new Vector3(trFromObject.position.x, trFromObject.position.y, -3f));
        scLineRenderer.SetPosition(1, new Vector3(trToObject.position.x, trToObject.position.y, -3f));

		// 光っているやつ
		trNewLightBall = Instantiate(trLightBall);

		// Parented to the line, so it is destroyed with it.
		trNewLightBall.parent = transform;
		trNewLightBall.position = new Vector3(trFromObject.position.x, trFromObject.position.y, -3f);
	}
}
