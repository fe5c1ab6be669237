/*
 * Gives a component type one shared instance. The static Instance getter searches the scene for an
 * object of type T on first use, runs its one-time Init through InitIfNeeded, and caches it. Awake
 * on each copy compares itself with Instance, so only the object the search returned is accepted.
 * Every other copy logs an error and stays alive.
 */
using UnityEngine;

/// <summary>
/// Singletonパターン適用のMonoBehaviourクラス。
/// staticオブジェクトなので使いどころは限定的です。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviourWithInit where T : MonoBehaviourWithInit
{
    /// <summary>
    /// Cached result of the scene search; stays null until Instance finds an object.
    /// </summary>
    private static T _instance;

    #region MonoBehaviour functions
    protected sealed override void Awake()
    {
        // Reading Instance here may itself run the search and Init, so the object can be found and
        // initialized during its own Awake.
        if (this == Instance)
        {
            // 初回は何もせず
            return;
        }
        else
        {
            Debug.LogError(typeof(T) + " is duplicated");
            return;
        }
    }
    #endregion

    #region public functions
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // どのオブジェクトにも紐づいていない場合は見つける
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    // 誰にもアタッチされていなかった場合はログを吐く
                    Debug.LogError(typeof(T) + " is nothing");
                }
                else
                {
                    _instance.InitIfNeeded();
                }
            }

            return _instance;
        }
    }
    #endregion
}

/// <summary>
/// 初期化が必要なMonoBehaviour
/// </summary>
public class MonoBehaviourWithInit : MonoBehaviour
{
    bool _isInitialized = false;

    #region public functions
    /// <summary>
    /// The flag makes Init run at most once per object, whether it is reached through Instance or
    /// called directly.
    /// </summary>
    public void InitIfNeeded()
    {
        if (_isInitialized)
        {
            return;
        }
        Init();
        _isInitialized = true;
    }
    #endregion

    #region protected funcitons
    protected virtual void Init()
    {

    }
    #endregion

    #region MonoBehaviour functions
    protected virtual void Awake()
    {

    }
    #endregion
}
