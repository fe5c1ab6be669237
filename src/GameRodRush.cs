/*
 * Holds the scene references and shared state of the rod-rush gauge, and runs its setup and
 * per-frame effects. Start resolves the components and scene objects through GetObjects and stops
 * at the first one missing. Only after that does it initialise the gauge and show the button
 * disabled and dimmed. While reel_f is set by a full gauge, Update spins the reel image once per
 * second and pulses the blue channel of the button and reel images.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameRodRush : MonoBehaviour
{
    // ロッドラッシュボタンにアタッチするImageの大本
    [SerializeField]
    private GameObject gmSkillButton;
    [SerializeField]
    private Transform trSkillButton = default;
    /// <summary>
    /// Taken from gmSkillButton in GetObjects; Update reads and rewrites its colour every frame, so
    /// Update depends on that lookup having succeeded.
    /// </summary>
    private Image imSkillbutton;
    // ロッドラッシュボタンの中に表示される魚
    [SerializeField]
    private Transform trSkillFish = default;
    private Image imSkillFish;
    /// <summary>
    /// Only its x position is read, once in InitRodRush, as the point where the gauge fish stops
    /// when the gauge is full.
    /// </summary>
    [SerializeField]
    private Transform trDmSkillFish = default;
    // ロッドラッシュボタンにアタッチするButtonの大本
    private Button btSkillButton;

    // ロッドラッシュ発動に必要なSkillの上限値
    private int skillMax;
    // 現在のSkill獲得数
    public int skillPoint;

    // 大技の上に表示されるテキストの親
    [SerializeField]
    private GameObject gmSkillText;
    private Text txSkillText;

    // リール画像のImageのマスター
    [SerializeField]
    private Transform trLodReel;
    private Image imLodReel;
    //釣り竿画像の親Transform
    [SerializeField]
    private Transform trLod = default;
    [SerializeField]
    private Transform trLod_1 = default;
    [SerializeField]
    private Transform trLod_2 = default;
    [SerializeField]
    private Transform trLod_3 = default;

    /// <summary>
    /// MakeCutIn instantiates this prefab, finds its children by name (CutInEffect, CutInText,
    /// CutInRodImage, CutInCharaImage, CutInName) and destroys the copy afterward.
    /// </summary>
    [SerializeField, Tooltip("カットイン演出のプレハブ")]
    private Transform trCutIn = default;

    // 削除されたボールを消すために生成されたボール
    [SerializeField]
    private Transform trRainbowBall = default;
    // BallMakerからボール情報を受け取るための準備
    Transform[] trDeleteBalls = new Transform[200];
    private GameObject gmBallContainer;

    // アニメーションストッカーの子に配置したGameObjectを参照
    private GameObject gmAnimationStocker;
    // GameObject から、管理スクリプトのコンポーネントを取得して変数に格納
    private AnimationStocker scAnimationStocker;

    private GameMaster scGameMaster; //GameMasterのコンポーネント取得用の変数
    private GameBlackBoard scGameBlackBoard; //GameBlackBoardのコンポーネント取得用の変数

    private BallMakerManager scBallMakerManager; //BallMakerManagerのコンポーネント取得用の変数

    private GameObject gmSkillBlackout; // 終了フェードアウトの動き
    private RodRushAnimation scRodRushAnimation; // 所持アニメーション
    private string rodRushText = "-----";

    private int ballCounter = 0;

    /// <summary>
    /// ChangeSkillGuageFillamount clears this before its one-frame wait and sets it again just
    /// before its loop.
    /// </summary>
    private bool guageFlag; // SetSkillMax関数内でtrueになり,While中にfalseになるフラグ

    private Vector3 fish_pos;   // ロッドの先にある魚の位置情報が格納される
    /// <summary>
    /// The track distance per skill point, (max_fish_pos - start x) / skillMax; e.g. a start of -2,
    /// an end of 2 and skillMax 10 give 0.4.
    /// </summary>
    private float fish_point;   // 魚をどれくらい動かすかの値が格納される
    private float max_fish_pos; // ロッドの先の魚が移動する最大値が格納される
    /// <summary>
    /// GetSkillPoint adds to this; ChangeSkillGuageFillamount uses it for its target and then sets
    /// it back to 0.
    /// </summary>
    private float fish_move;    // 何ポイントSkillPointが貯まったらロッドの魚をどこまで移動させていいかの値が格納される

    private float reelTimer;    // リール画像をくるくると回す用のタイマー
    private float lod_per;

    /// <summary>
    /// The target angle for trLod_1 when the rod bends, and the angle MakeCutIn eases it back from.
    /// </summary>
    float lod_rotate_value_1 = -20f;    // ロッド操作の上部の回転数
    float lod_rotate_value_2 = -30f;    // 1番目の内ロッド操作の回転数
    float lod_rotate_value_3 = -30f;    // 2番目の内ロッド操作の回転数

    /// <summary>
    /// Set once the rod has bent at full gauge so later gauge animations skip the bend;
    /// FunctionCaller clears it on launch.
    /// </summary>
    bool lod_rotate_f;                  // ロッド操作の回転操作を行うかのフラグ
    bool reel_f;                        // リールの回転操作を行うかのフラグ
    bool color_f;                       // ロッドラッシュボタンの色節目用フラグ
    float color;                        // ロッドラッシュボタンの色節目用float
    // ************************ ↓初期化用メソッド ************************  //  
    public void SetSkillMax(int value) { skillMax = value; }
    // ************************ ↑初期化用メソッド ************************  //    

    /// <summary> 初期化用メソッド </summary>
    private void Start()
    {
        // InitRodRush divides by skillMax, so SetSkillMax must be called before Start; with
        // skillMax 0, fish_point becomes infinite or NaN.
        try
        {
            // animationStocker内のデータを収集!
            if (!GetObjects()) { return; }
            InitRodRush();

            btSkillButton.interactable = false; // 押せないようにする
            imLodReel.color = new Color(1, 1, 1, 0.5f); // 画像を暗くする
            txSkillText.enabled = false;  // ロッドラッシュゲージのテキストを非表示にする

        }
        catch { Debug.LogError("GameRodRush : 初期設定中にエラー発生"); }
    }

    private void Update()
    {

        // ロッドラッシュボタンの色を節目に使用
        float blue = imSkillbutton.color.b;
        // The pulse changes direction when blue leaves 0..1: below 0 it starts rising, and above 1
        // it starts falling.
        if (blue < 0.0f) { color_f = true; }
        else if (blue > 1.0f) { color_f = false; }

        // リールの回転をTimeを使って回転スピードを一定にした回転を実行
        if (reel_f)
        {
            reelTimer += Time.deltaTime;
            // Wrapping keeps reelTimer in [0, 1), so the angle sweeps from 0 to -360 once per
            // second.
            if (reelTimer >= 1.0f) { reelTimer--; }
            float angle = Mathf.Lerp(0.0f, -360.0f, reelTimer);
            trLodReel.localEulerAngles = new Vector3(0.0f, 0.0f, angle);



            // Lerp(blue, blue ± 1.5, deltaTime) moves blue by about 1.5 per second; at 60 fps that
            // is 0.025 a frame, so a sweep from 0 to 1 takes about 0.67 s.
            if (color_f) { color = Mathf.Lerp(blue, blue + 1.5f, Time.deltaTime); }
            else { color = Mathf.Lerp(blue, blue - 1.5f, Time.deltaTime); }
            imSkillbutton.color = new Color(1f, 1f, color, 1f);
            imLodReel.color = new Color(1f, 1f, color, 1f);
        }
        // リールが回転していないときはタイマーをリセットする
        else
        {
            reelTimer = 0f;
        }
    }

    /// <summary> データ収集用メソッド </summary>
    private bool GetObjects()
    {
        // Each lookup returns false at the first failure. An exception, such as GetComponent on a
        // Find that returned null, is caught and also gives false, and Start then skips
        // InitRodRush.
        try
        {
            // ロッドラッシュボタンの子に配置した大技願いの魚の画像を参照し, 持っている大技に合わせて編集する
            imSkillFish = trSkillFish.GetComponent<Image>();
            if (null == imSkillFish)
            {
                Debug.LogError("GameRodRush : 大技用の画像が見つかりません");
                return false;
            }

            // ロッドラッシュボタン, ロッドラッシュボタンのSkillImage, ロッドラッシュテキストのゲームオブジェクトを参照
            btSkillButton = gmSkillButton.GetComponent<Button>();
            imSkillbutton = gmSkillButton.GetComponent<Image>();
            if (null == btSkillButton) { Debug.LogError("GameRodRush : 大技ボタンが見つかりません"); return false; }
            txSkillText = gmSkillText.GetComponent<Text>();
            if (null == txSkillText) { Debug.LogError("GameRodRush : 大技テキストが見つかりません"); return false; }
            imLodReel = trLodReel.GetComponent<Image>();
            if (null == imLodReel) { Debug.LogError("GameRodRush : リールが見つかりません"); return false; }

            // Scene上にあるBallContainerオブジェクトを参照
            gmBallContainer = GameObject.Find("BallContainer");
            if (gmBallContainer == null)
            {
                Debug.LogError("GameRodRush : BallContainerオブジェクトが見つかりません!");
                return false;
            }

            // Scene上にあるAnimationStockerのオブジェクトを参照
            gmAnimationStocker = GameObject.Find("AnimationStocker");
            if (gmAnimationStocker == null)
            {
                Debug.LogError("GameRodRush : AnimationStockerが見つかりません!");
                return false;
            }
            // 参照したオブジェクトからスクリプトコンポーネントを取得
            scAnimationStocker = gmAnimationStocker.GetComponent<AnimationStocker>();
            if (null == scAnimationStocker) { Debug.LogError("GameRodRush : AnimationStockerスクリプトが見つかりません"); return false; }

            scGameMaster = GameObject.Find("GameMaster").GetComponent<GameMaster>();
            if (null == scGameMaster) { Debug.LogError("GameRodRush : GameMasterが見つかりません"); return false; }

            scRodRushAnimation = GameObject.Find("GameMaster").GetComponent<RodRushAnimation>();
            if (null == scRodRushAnimation) { Debug.LogError("GameRodRush : RodRushAnimationが見つかりません"); return false; }

            // The blackboard comes from GameMaster, so this lookup must follow the GameMaster one.
            scGameBlackBoard = scGameMaster.GetGameBlackBoard();
            if (null == scGameBlackBoard) { Debug.LogError("GameRodRush : GameBlackBoardが見つかりません"); return false; }
            
            gmSkillBlackout = GameObject.Find("SkillBlackout");
            if (null == gmSkillBlackout) { Debug.LogError("GameRodRush : SkillBlackoutが見つかりません"); return false; }

            GameObject scBallMakerContainer = GameObject.Find("BallMakerContainer");
            if (scBallMakerContainer == null) { Debug.Log("エラー!BallMakeContainerの名前を間違えていませんか？"); return false; }

            scBallMakerManager = scBallMakerContainer.GetComponent<BallMakerManager>();
            if (scBallMakerManager == null) { Debug.Log("エラー!BallMakeContainerにスクリプトがついていません!"); return false; }

            return true;
        }
        catch { Debug.LogError("GetObjectにて予期せぬエラーが発生しました!"); return false; }
    }
}
