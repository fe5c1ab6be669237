/*
 * Spawns a tap particle effect on the canvas while the primary button or touch is held, once per
 * press. The static instance keeps one copy across scene loads. Update skips work while timeScale
 * is 0 and looks the canvas up again whenever the reference is null, such as after a scene change.
 */
using UnityEngine;

public class tapEffetcScript : MonoBehaviour
{
    public float parTime = 1f;

    Camera mainCamera;

    GameObject canvas;

    float countTime;

    //staticにすることで他のオブジェクトからアクセスを可能にする
    public static tapEffetcScript instance;

    void Awake()
    {
        if (instance != null)
        {
            //自身を破棄して終了
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);

    }

    void Start ()
    {
        Input.multiTouchEnabled = false;
    }

    void Update()
    {
        if (Time.timeScale==0)
        {
            return;
        }
        if (canvas == null)
        {
            mainCamera = Camera.main;
            canvas = GameObject.Find("Canvas");
        }
        float canvasZposition = canvas.transform.position.z;
        // countTime works as a flag: it becomes 1 on the first held frame with the prefab loaded
        // and returns to 0 on release, so each press gives one effect, destroyed after one second.
        if (Input.GetMouseButtonUp(0))
        {
            countTime = 0;
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, canvasZposition);
            Vector3 tapPos = Camera.main.ScreenToWorldPoint(pos);

            GameObject _prefab = Resources.Load<GameObject>("Prefabs/particle/tapEffectI");
            if (_prefab != null && countTime==0)
            {
                countTime = 1;
                GameObject effect =  Instantiate(_prefab, tapPos, Quaternion.identity, canvas.transform);
                Destroy(effect, 1);

            }
        }
    }
}
