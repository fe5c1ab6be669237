/*
 * Chooses the transition effect for a scene change and plays it, reporting completion only through
 * scSceneChangeState. The exit-side coroutines (CreateBlackoutCurtain, MoveOutObjects,
 * NoEffectForEnd) set FINISH_END and the entry-side ones (DestroyBlackoutCurtain, GetInObjects,
 * NoEffectForStart) set FINISH_START, each also doing so when a required object or component is
 * missing so the change can go on without an effect. The blackout curtain is a Resources prefab
 * named BlackoutCurtainCanvas and kept alive with DontDestroyOnLoad, so the exit side creates it
 * in the old scene and the entry side finds it by that name in the new one and destroys it after
 * fading. Each JudgeEffectFrom method maps a destination to an effect for one source scene, with
 * NONE for unlisted destinations.
 */
using System.Collections;
using UnityEngine;

public class SceneChangeEffect : BaseScene
{
    /// <summary>
    /// Only runs the base class's Start.
    /// </summary>
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// 遷移演出Enum判定メソッド
    /// </summary>
    /// <param name="nowSceneName">
    ///     現在のシーン名
    /// </param>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum
    /// </returns>
    public SceneDefine.SCENE_CHANGE_EFFECT JudgeEffect(
          SceneDefine.SCENE_NAME nowSceneName
        , SceneDefine.SCENE_NAME nextSceneName
    )
    {
        // NONE is only a starting value; both the try and the catch overwrite it.
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // Every pair of scene names gets BLACKOUT here: neither parameter is read and no
            // JudgeEffectFrom method is called, so editing their switch tables alone does not
            // change what this returns.
            returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
            
        }
        catch
        {
            returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
        }

        return returnValue;
    }
    
    /// <summary>
    /// 遷移演出Enum判定メソッド(A_Scene用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromA(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // From AScene, staying in AScene gives NONE, going to BScene gives BLACKOUT and going
            // to CScene gives GO_OUT. Any other destination logs two errors and gives NONE, the
            // same value the catch returns.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.AScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
                case SceneDefine.SCENE_NAME.BScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
                    break;
                case SceneDefine.SCENE_NAME.CScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.GO_OUT;
                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }

    /// <summary>
    /// 遷移演出Enum判定メソッド(B_Scene用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromB(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // From BScene only the move to AScene blacks out; BScene and CScene give NONE, and
            // unlisted destinations log two errors and give NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.AScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
                    break;
                case SceneDefine.SCENE_NAME.BScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
                case SceneDefine.SCENE_NAME.CScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromB'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }

    /// <summary>
    /// 遷移演出Enum判定メソッド(C_Scene用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromC(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // From CScene the move to AScene uses GO_OUT, the same effect AScene uses toward
            // CScene, so that pair matches in both directions; BScene and CScene give NONE and
            // anything else logs and gives NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.AScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.GO_OUT;
                    break;
                case SceneDefine.SCENE_NAME.BScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
                case SceneDefine.SCENE_NAME.CScene:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromC'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }

    /// <summary>
    /// 遷移演出Enum判定メソッド(ランキング用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromRanking(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // Home is the only destination handled from the ranking scene; it blacks out, and any
            // other destination logs two errors and falls back to NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.Home:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }

    /// <summary>
    /// 遷移演出Enum判定メソッド(マイステータス用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromMyStatus(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // ItemList, Home and MyStatus itself all black out, so even reopening MyStatus from
            // MyStatus gets a blackout; other destinations log and give NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.ItemList:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
                    break;
                case SceneDefine.SCENE_NAME.Home:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
                    break;
                case SceneDefine.SCENE_NAME.MyStatus:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }

    /// <summary>
    /// 遷移演出Enum判定メソッド(アイテム一覧)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromItemList(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // MyStatus and Home black out; any other destination, ItemList itself included, logs
            // two errors and gives NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.MyStatus:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
                    break;
                case SceneDefine.SCENE_NAME.Home:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }
    

    /// <summary>
    /// 遷移演出Enum判定メソッド(ダウンロード用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromDownload(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // Home and Title both black out; every other destination logs and gives NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.Home:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Title:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }
    /// <summary>
    /// 遷移演出Enum判定メソッド(エントリー用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromEntry(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // Same table as the download scene: Home and Title black out, anything else logs and
            // gives NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.Home:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Title:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }
    /// <summary>
    /// 遷移演出Enum判定メソッド(ゲーム用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromGame(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // Leaving the game scene, Home and Title black out; other destinations log and give
            // NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.Home:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Title:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }
    /// <summary>
    /// 遷移演出Enum判定メソッド(ホーム用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromHome(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // Home to Home is the one listed case with NONE; Title, Game, Gacha, PictureBook,
            // Community, MyStatus, Ranking and ItemList all black out, and unlisted destinations
            // log two errors and give NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.Home:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

                    break;
                case SceneDefine.SCENE_NAME.Title:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Game:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Gacha:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.PictureBook:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Community:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.MyStatus:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Ranking:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.ItemList:
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;
                    break;

                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }

    /// <summary>
    /// 遷移演出Enum判定メソッド(図鑑用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromPictureBook(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // Every listed destination blacks out, PictureBook itself included; unlike the Home
            // table there is no ItemList case, so ItemList reaches the default, logs and gives
            // NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.Home:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Title:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Game:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Gacha:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.PictureBook:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Community:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.MyStatus:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Ranking:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }
    /// <summary>
    /// 遷移演出Enum判定メソッド(コミュニティ用)
    /// </summary>
    /// <param name="nextSceneName">
    ///     遷移先シーン名
    /// </param>
    /// <returns>
    ///     演出Enum.エラーが返却された場合は無演出
    /// </returns>
    private SceneDefine.SCENE_CHANGE_EFFECT JudgeEffectFromCommunity(
        SceneDefine.SCENE_NAME nextSceneName
    )
    {
        SceneDefine.SCENE_CHANGE_EFFECT returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;

        try
        {
            // Same eight destinations as the picture-book table, all BLACKOUT with Community
            // itself included; ItemList and other unlisted scenes log and give NONE.
            switch ( nextSceneName )
            {
                case SceneDefine.SCENE_NAME.Home:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Title:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Game:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Gacha:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.PictureBook:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Community:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.MyStatus:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                case SceneDefine.SCENE_NAME.Ranking:

                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.BLACKOUT;

                    break;
                default:
                    Debug.LogError( "シーン遷移演出判断が定義されていません!" );
                    Debug.LogError( "'SceneChangeEffect.cs'の'JudgeEffectFromA'メソッド内に処理を追加してください!" );
                    returnValue = SceneDefine.SCENE_CHANGE_EFFECT.NONE;
                    break;
            }
        }
        catch
        {
            return SceneDefine.SCENE_CHANGE_EFFECT.NONE;
        }

        return returnValue;
    }

    /// <summary>
    /// シーン遷移演出スクリプト暗幕クリエーター
    /// </summary>
    /// <returns></returns>
    public IEnumerator CreateBlackoutCurtain()
    {
        Transform tfMadeBlackoutCurtain;

        // If a canvas with this name already exists the coroutine returns at once, with no fade
        // and without setting FINISH_END, and the existing curtain stays as it is.
        if ( null != GameObject.Find( "BlackoutCurtainCanvas" ) )
        {
            tfMadeBlackoutCurtain = GameObject.Find( "BlackoutCurtainCanvas" ).transform;

            yield break;
        }

        RectTransform gmBlackoutCurtain;
        // Loads the prefab from a Resources folder by path; asking for typeof(RectTransform)
        // returns the root's RectTransform, or null when the path or component is missing.
        gmBlackoutCurtain = ( RectTransform )Resources.Load ( "Common/Other/BlackoutCurtainCanvas",
                                                                typeof ( RectTransform )
                                                            );

        if ( null == gmBlackoutCurtain )
        {
            Debug.LogError( "BlackoutCurtainオブジェクトが見つからないため,演出無しで続行します" );

            // Reporting FINISH_END even on failure lets the waiting scene change continue without
            // an effect.
            scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_END );
            yield break;
        }

        // Instantiating the component clones its whole GameObject and returns the clone's
        // RectTransform.
        tfMadeBlackoutCurtain = Instantiate( gmBlackoutCurtain );

        // Unity names clones with a (Clone) suffix; renaming lets
        // GameObject.Find("BlackoutCurtainCanvas") in this coroutine and in DestroyBlackoutCurtain
        // match it.
        tfMadeBlackoutCurtain.name = "BlackoutCurtainCanvas";

        // The curtain must survive the scene load so the next scene's entry side can find it and
        // fade it out.
        DontDestroyOnLoad( tfMadeBlackoutCurtain.gameObject );

        var scBlackoutCurtain = tfMadeBlackoutCurtain.GetComponent<BlackoutCurtain>();

        if ( null == scBlackoutCurtain )
        {
            Debug.LogError( "BlackoutCurtainオブジェクトにBlackoutCurtainがアタッチされていません!演出なしで続行します" );


            // The instance cannot animate without the component, so it is removed instead of being
            // left on screen across scene loads.
            Destroy( tfMadeBlackoutCurtain.gameObject );

            scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_END );
            yield break;
        }

        // Waits for the whole StartBlackout run, about 0.2 seconds of fade plus the 0.1 second
        // hold, before reporting FINISH_END.
        yield return StartCoroutine( scBlackoutCurtain.StartBlackout() );

        scSceneChangeState.setState(SceneDefine.SCENE_CHANGE_STATE.FINISH_END);
        
        yield break;
    }

    /// <summary>
    /// シーン遷移演出スクリプト暗幕破棄
    /// </summary>
    /// <returns></returns>
    public IEnumerator DestroyBlackoutCurtain()
    {
        // GameObject.Find only finds active objects; without a curtain there is nothing to fade,
        // so FINISH_START is reported right away.
        if ( null == GameObject.Find( "BlackoutCurtainCanvas" ) )
        {
            Debug.LogError( "BlackoutCurtainオブジェクトが見つからないため,演出無しで続行します" );

            //state change
            scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_START );
            yield break;
        }

        var gmBlackoutCurtain = GameObject.Find( "BlackoutCurtainCanvas" );

        // search on component
        var scBlackoutCurtain = gmBlackoutCurtain.GetComponent<BlackoutCurtain>();

        // error handling
        if ( null == scBlackoutCurtain )
        {
            Debug.LogError( "BlackoutCurtainオブジェクトにBlackoutCurtainがアタッチされていません!演出なしで続行します" );

            // Destroyed even without the component, since a curtain made by CreateBlackoutCurtain
            // persists across loads and would otherwise stay in later scenes.
            Destroy( gmBlackoutCurtain );

            //state change
            scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_START );
            yield break;
        }

        //実行
        yield return StartCoroutine( scBlackoutCurtain.ClearBlackout() );

        // Destroyed only after ClearBlackout has held 0.1 s, stopped the loading text and faded
        // out over 0.2 s. Without this the persistent canvas would remain, and the next
        // CreateBlackoutCurtain would find it and return without fading.
        Destroy( gmBlackoutCurtain );

        //state change
        scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_START );

        yield break;
    }

    /// <summary>
    /// シーン遷移演出用オブジェクトオブジェ出払わせ
    /// </summary>
    /// <returns></returns>
    public IEnumerator MoveOutObjects( )
    {
        float time = 0.0f;

        // Looks up the object named MoveObjects in the current scene by name; only its local
        // position is animated.
        var gmMoveObjects = GameObject.Find( "MoveObjects" );

        if ( null == gmMoveObjects )
        {
            Debug.LogError( "MoveObjectsオブジェクトが見つからないため,演出無しで続行します" );

            //state change
            scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_END );

            // FINISH_END is still reported so the scene change goes on without the slide.
            yield break;
        }

        Transform tfMoveObjects = gmMoveObjects.transform;

        // Slides from local x 0 to x -1000 in 0.2 seconds; halfway, at time 0.1, Lerp gives x
        // -500. Y and z are set to 0 throughout, so any earlier offset on those axes is replaced.
        Vector3 startPosition = new Vector3( 0.0f , 0.0f , 0.0f );
        Vector3 endPosition = new Vector3( -1000.0f , 0.0f , 0.0f );

        Vector3 newPosition = startPosition;

        float limitTime = 0.2f;

        // The loop runs at least once since time starts at 0, and Lerp clamps its fraction, so a
        // last frame that overshoots 0.2 s still lands on the end point.
        while ( time < limitTime )
        {
            time += Time.deltaTime;

            newPosition = Vector3.Lerp( startPosition , endPosition , time / limitTime );

            tfMoveObjects.localPosition = newPosition;

            yield return null;
        }

        // Pins the exact end position whatever the last frame's time was.
        tfMoveObjects.localPosition = endPosition;

        // Waits one more frame at the end position before reporting FINISH_END, so that position
        // is shown before the caller moves on.
        yield return null;

        //state change
        scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_END );
    }

    /// <summary>
    /// シーン遷移演出用オブジェクトオブジェ入らせ
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetInObjects( )
    {
        float time = 0.0f;

        var gmMoveObjects = GameObject.Find( "MoveObjects" );

        if ( null == gmMoveObjects )
        {
            Debug.LogError( "MoveObjectsオブジェクトが見つからないため,演出無しで続行します" );

            //state change
            scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_START );

            // FINISH_START is reported so the waiting change can finish without the slide.
            yield break;
        }

        Transform tfMoveObjects = gmMoveObjects.transform;

        // Mirror of MoveOutObjects for entry: starts at local x 1000 and reaches 0 after 0.2
        // seconds, x 500 at the halfway mark, so objects leave toward the negative side and come
        // in from the positive side.
        Vector3 startPosition = new Vector3( 1000.0f , 0.0f , 0.0f );
        Vector3 endPosition = new Vector3( 0.0f , 0.0f , 0.0f );

        Vector3 newPosition = startPosition;

        float limitTime = 0.2f;

        // With steady 0.05 s frames the x position goes 750, 500, 250 and then 0, and the loop
        // stops at or just after the fourth frame once time reaches 0.2.
        while ( time < limitTime )
        {
            time += Time.deltaTime;

            newPosition = Vector3.Lerp( startPosition , endPosition , time / limitTime );

            tfMoveObjects.localPosition = newPosition;

            yield return null;
        }

        tfMoveObjects.localPosition = endPosition;

        // One frame at rest before FINISH_START, as on the exit side.
        yield return null;

        //state change
        scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_START );
    }

    /// <summary>
    /// 無演出(開始用)
    /// </summary>
    /// <returns></returns>
    public IEnumerator NoEffectForStart( )
    {
        //state change
        scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_START );
        // The state is set before the first yield, so FINISH_START is reported on the same frame
        // the coroutine is started.
        yield break;
    }

    /// <summary>
    /// 無演出(終了用)
    /// </summary>
    /// <returns></returns>
    public IEnumerator NoEffectForEnd( )
    {
        //state change
        scSceneChangeState.setState( SceneDefine.SCENE_CHANGE_STATE.FINISH_END );
        // Same as NoEffectForStart for the exit side: FINISH_END is set on the frame the coroutine
        // starts.
        yield break;
    }
}
