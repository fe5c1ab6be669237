/*
 * Shows the post-game result popup with character and rod skill levels, and animates their
 * experience gauges from the before values to the after values held in scGameBlackBoard. Start
 * finds the UI objects, sets the character and rod icons and starts ApplyExp. ApplyExp works out
 * each max level, shows the before state, then runs the two gauge coroutines side by side. Each
 * gauge coroutine raises endCount once when it finishes. ApplyExp waits for two completions or a
 * tap, which sets skipFlag, stops them and writes the after values. Only then does tapFlag drop to
 * false, so TapBackButton can go to the Home scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameResultPopup2 : BaseScene
{
	SpecialPopup scSpecialPopup;					// アタッチされたオブジェクトのSpecialPopupスクリプト

	// スクリプトフラグ
	bool tapFlag;									// タップ操作をUpdateで受付しないようにするためのフラグ

	// リザルトオブジェクトを格納しておく用の変数
	private Image imCharaIcon;
	private GameObject gmCharacterLevel;			// キャラクターレベル表示オブジェクト
	private Text txCharacterLevel;					// キャラクターレベル表示テキスト
	private GameObject gmCharacterLevelMax;			// キャラクター最大レベル表示オブジェクト
	private Text txCharacterLevelMax;				// キャラクター最大レベル表示テキスト
	private GameObject gmCharaExp;					// キャラクター経験値オブジェクト
	private Image imCharaExp;						// キャラクター経験値イメージ
	private GameObject gmCharaLevelUp;				// キャラのレベルアップ時に表示するオブジェクト
	private Text txCharaLevelup;					// キャラのレベルアップ時に表示するテキスト

	private GameObject gmRodIcon;

	private GameObject gmRodSkillLevel;				// 竿スキルレベル表示オブジェクト
	private Text txRodSkillLevel;					// 竿スキルレベル表示テキスト
	private GameObject gmRodLevelMax;				// 竿スキル最大レベル表示オブジェクト
	private Text txRodLevelMax;						// 竿スキル最大レベル表示テキスト
	private GameObject gmRodSkillExp;				// 竿スキル経験値オブジェクト
	private Image imRodSkillExp;					// 竿スキル経験値イメージ
	private Transform gmSkillLevelUp;				// スキルレベルアップ時に表示するオブジェクト
	private Text txSkillLevelup;					// スキルレベルアップ時に表示するテキスト

	/// <summary>
	/// Starts at 1, and ApplyExp raises it while GetCharaExp reports a positive requirement for
	/// that level. It therefore ends on the first level whose lookup returns -1 or a value that is
	/// not positive, and that number is shown as the max level.
	/// </summary>
	private int CharaMax = 1;						// キャラクター最大レベルの計算用
	/// <summary>
	/// Found by the same search as CharaMax, but over the rod skill table through GetSkillExp.
	/// </summary>
	private int SkillMax = 1;						// 竿スキル最大レベルの計算用

	// 演出に関する変数
	private int endCount;							// コルーチンの終了回数
	/// <summary>
	/// Set by a tap in ApplyExp. The fill loops check it every frame and exit, which matters
	/// because StopCoroutine on the outer gauge coroutines does not stop the fill coroutines they
	/// started. Together with endCount it ends ApplyExp's wait loop.
	/// </summary>
	private bool skipFlag;							// スキップ用のフラグ

	// Use this for initialization
	protected override void Start()
	{
		// Any exception below logs one error and skips all later steps, including starting
		// ApplyExp and hiding the level-up texts.
		try
		{
			base.Start();

			//---------------------
			// 終了ポップアップ用
			scSpecialPopup = this.gameObject.GetComponent<SpecialPopup>();
			if(null == scSpecialPopup)
			{
				Debug.LogError("オブジェクトにSpecialPopupがアタッチされていません!");
			}

			//---------------------
			// リザルトオブジェクトを取得
			//---------------------
			// キャラクター関連
			gmCharacterLevel = GameObject.Find("CharacterLevel/Now");
			if( gmCharacterLevel == null )
			{
				Debug.LogError("CharacterLevelオブジェクトが見つかりません！");
			}
			txCharacterLevel = gmCharacterLevel.GetComponent<Text>();
			if( txCharacterLevel == null )
			{
				Debug.LogError("CharacterLevelオブジェクトにTextがアタッチされていません！");
			}

			gmCharacterLevelMax = GameObject.Find("CharacterLevel/Max");
			if( gmCharacterLevelMax == null )
			{
				Debug.LogError("CharacterLevelオブジェクトが見つかりません！");
			}
			txCharacterLevelMax = gmCharacterLevelMax.GetComponent<Text>();
			if( txCharacterLevelMax == null )
			{
				Debug.LogError("CharacterLevelオブジェクトにTextがアタッチされていません！");
			}
				
			gmCharaExp = GameObject.Find("CharaExpGuage");
			if( gmCharaExp == null )
			{
				Debug.LogError("CharaExpGuageオブジェクトが見つかりません!");
			}
			imCharaExp = gmCharaExp.GetComponent<Image>();
			if( imCharaExp == null )
			{
				Debug.LogError("CharaExpGuageオブジェクトにImageがアタッチされていません!");
			}

			gmCharaLevelUp = GameObject.Find("CharacterLevelUp");
			if( gmCharaLevelUp == null )
			{
				Debug.LogError("CharaLevelUpオブジェクトが見つかりません!");
			}
			txCharaLevelup = gmCharaLevelUp.GetComponent<Text>();
			if( txCharaLevelup == null )
			{
				Debug.LogError("CharaLevelupオブジェクトにTextがアタッチされていません!");
			}

			// 竿スキル関連
			gmRodSkillExp = GameObject.Find("RodExpGuage");
			if( gmRodSkillExp == null )
			{
				Debug.LogError("RodExpGuageオブジェクトが見つかりません!");
			}
			imRodSkillExp = gmRodSkillExp.GetComponent<Image>();
			if( imRodSkillExp == null )
			{
				Debug.LogError("RodExpGuageオブジェクトにImageがアタッチされていません!");
			}

			gmRodSkillLevel = GameObject.Find("RodSkillLevel/Now");
			if( gmRodSkillLevel == null )
			{
				Debug.LogError("RodSkillLevelオブジェクトが見つかりません！");
			}
			txRodSkillLevel = gmRodSkillLevel.GetComponent<Text>();
			if( txRodSkillLevel == null )
			{
				Debug.LogError("RodSkillLevelオブジェクトにTextがアタッチされていません！");
			}

			gmRodLevelMax = GameObject.Find("RodSkillLevel/Max");
			if( gmRodLevelMax == null )
			{
				Debug.LogError("CharacterLevelオブジェクトが見つかりません！");
			}
			txRodLevelMax = gmRodLevelMax.GetComponent<Text>();
			if( txRodLevelMax == null )
			{
				Debug.LogError("CharacterLevelオブジェクトにTextがアタッチされていません！");
			}

			gmSkillLevelUp = GameObject.Find("SkillLevelUp").transform;
			if( gmSkillLevelUp == null )
			{
				Debug.LogError("SkillLevelUpオブジェクトが見つかりません!");
			}
			txSkillLevelup = gmSkillLevelUp.GetComponent<Text>();
			if( txSkillLevelup == null )
			{
				Debug.LogError("SkillLevelupオブジェクトにTextがアタッチされていません!");
			}

			// Blocks TapBackButton until ApplyExp clears the flag, either when the animation ends
			// or after a skip.
			tapFlag = true;

			//-------------------------
			// キャラと竿のアイコンを設定
			imCharaIcon = GameObject.Find("CharacterIcon").GetComponent<Image>();
			if (null == imCharaIcon)
			{
				Debug.LogError("キャラのアイコン表示用のオブジェクトが見つかりません");
			}

			gmRodIcon = this.transform.Find("Board/Rod/RodIcon").gameObject;
			if (null == gmRodIcon)
			{
				Debug.LogError("竿アイコンが見つかりません!");
			}

			//-------------------------
			// BlackBoardScriptに入っている情報から画像を設定していく
			if(scServerDataShareData.playerData.user_chara_gender == 0)
			{
				// A user_chara_gender of 0 picks the boy sprite array and any other value the girl
				// array; both are indexed by user_chara_id.
				imCharaIcon.sprite = scSpriteBlackBoard.character_sprites_boy[scServerDataShareData.playerData.user_chara_id];
			}
			else
			{
				imCharaIcon.sprite = scSpriteBlackBoard.character_sprites_girl[scServerDataShareData.playerData.user_chara_id];
			}

			// 使用竿を取得
			int useRodId = scGameBlackBoard.rodId;

			// CP竿情報を取得
			MstItem mstItem = scMasterTable.getMstItemTable().recs.Find(key =>
				{
					// Rods are searched among item records with item_kind_id 0. When none matches,
					// Find returns null and the SetSprite message below is not sent.
					return key.item_kind_id == 0 && key.item_id == useRodId;
				});

			// 竿情報が取得できた場合表示
			if(mstItem != null)
			{
				// メッセージ送信
				// 竿側でスプライトを設定してくれるメソッドを実装している想定でメッセージを送る
				// "SetSprite"に引数として渡されたMstItemが送られるメソッドを実装すればOK
				gmRodIcon.SendMessage("SetSprite", mstItem);
			}

			//----------------
			// レベル計算演出開始
			StartCoroutine(ApplyExp());

			// 非表示
			txCharaLevelup.enabled = false;
			// StartCoroutine runs ApplyExp up to its first yield before returning, so the level
			// texts and gauges are already set when these texts are hidden.
			txSkillLevelup.enabled = false;
		}
		catch
		{
			Debug.LogError("終了ポップアップ２で問題発生");
		}

	}
	
	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// レベル計算演出をスタート
	/// </summary>
	/// <returns>The exp.</returns>
	IEnumerator ApplyExp()
	{
		int computedCharaLevel = 0;
		int computedRodSkillLevel = 0;

		//--------------------
		// 計算
		try
		{
			// キャラクター最大レベルの計算
			while( 0 < GetCharaExp(CharaMax) )
			{
				CharaMax++;
			}

			// 竿スキル最大レベルの計算
			while( 0 < GetSkillExp(SkillMax) )
			{
				SkillMax++;
			}

			// 計算した数値を代入
			txCharacterLevelMax.text = CharaMax.WithComma();
			txRodLevelMax.text = SkillMax.WithComma();

			// 計算用に置いといた経験値とレベルを初期値に戻す
			computedCharaLevel = scGameBlackBoard.charaLevel;
			computedRodSkillLevel = scGameBlackBoard.rodSkillLevel;
		}
		catch
		{
			Debug.LogError("経験値とレベルの計算でエラー発生");
		}

		//--------------------
		// リザルトの表示
		txCharacterLevel.text = scGameBlackBoard.charaLevel.WithComma();
		// Shows the before state. Example: charaExp 30 with a level requirement of 120 gives a
		// fill of 0.25.
		imCharaExp.fillAmount = CalculateFillAmount( scGameBlackBoard.charaExp, GetCharaExp(scGameBlackBoard.charaLevel) );

		txRodSkillLevel.text = scGameBlackBoard.rodSkillLevel.WithComma();
		imRodSkillExp.fillAmount = CalculateFillAmount( scGameBlackBoard.rodSkillExp, GetSkillExp(scGameBlackBoard.rodSkillLevel) );

		// The before state stays on screen for half a second before the gauges start moving.
		yield return new WaitForSeconds(0.5f);

		//--------------------
		// 演出
		endCount = 0;
		// Reset here because each gauge coroutine raises endCount once, and the loop below waits
		// for a count of 2.
		skipFlag = false;

		// それぞれの演出スタート
		var charaCoroutine = StartCoroutine( ChangeCharaExpGuage() );
		var rodCoroutine = StartCoroutine( ChangeRodSkillExpGuage() );

		// 演出が両方終わってない、もしくは画面タップされていなかったらループ
		while(endCount < 2 && skipFlag == false)
		{
			// 画面がタップされた時の処理---------
			if( Input.GetMouseButton(0) )
			{
				// スキップさせる
				Debug.Log("演出をスキップします");
				// Input.GetMouseButton reports the button as held, so a press during any frame of
				// the animation skips it.
				skipFlag = true;

				// コルーチンを止める
				try
				{
					// Stopping the outer coroutines prevents further level-ups and text changes.
					// The inner fill coroutines end themselves on their next frame because
					// skipFlag is now true.
					StopCoroutine(charaCoroutine);
					StopCoroutine(rodCoroutine);
				}
				catch
				{
					Debug.LogError("コルーチンの停止に失敗");
				}

				// 表記がバグるので一区切り置く
				yield return null;

				// 演出後のデータで表示しなおし
				txCharacterLevel.text = scGameBlackBoard.charaAfterLevel.WithComma();
				// Writes the after-level values directly, so the screen shows the final result no
				// matter how far the animation had got.
				imCharaExp.fillAmount = CalculateFillAmount( scGameBlackBoard.charaAfterExp, GetCharaExp(scGameBlackBoard.charaAfterLevel) );

				txRodSkillLevel.text = scGameBlackBoard.rodAfterLevel.WithComma();
				imRodSkillExp.fillAmount = CalculateFillAmount( scGameBlackBoard.rodAfterExp, GetSkillExp(scGameBlackBoard.rodAfterLevel) );

				break;
			}

			// Checks once per frame until both gauge coroutines are done or a tap is seen.
			yield return null;
		}
			
		// フラグ変更
		tapFlag = false;

		yield return null;
	}

	/// <summary>
	/// キャラのEXPゲージの演出のコルーチン
	/// </summary>
	/// <returns>The experience guage.</returns>
	IEnumerator ChangeCharaExpGuage()
	{
		//----------------------
		// 演出に使うデータの定義
		int nowExp = scGameBlackBoard.charaExp;				// 演出前のEXP
		int nowLevel = scGameBlackBoard.charaLevel;			// 演出前のLEVEL
		int afterExp = scGameBlackBoard.charaAfterExp;		// 演出後のEXP
		int afterLevel = scGameBlackBoard.charaAfterLevel;	// 演出後のLEVEL

		//----------------------
		// 演出
		// 演出中のレベル
		int tempLevel = nowLevel;

		// Each pass either finishes at the final level or fills the current level's gauge to full
		// and moves up one level. Example: going from level 3 with 40 exp to level 5 with 10 exp
		// animates level 3 from 40/requirement to full, level 4 from 0 to full, then level 5 from
		// 0 to 10/requirement.
		while(true)
		{
			// 演出前と演出後のキャラのレベルが同じだった場合
			if( tempLevel == afterLevel )
			{
				// 演出前のゲージから演出後のゲージまで増やしていく
				yield return StartCoroutine( 
					ChangeCharaExpGuageFillamount( 
						CalculateFillAmount( nowExp, GetCharaExp(tempLevel) ),
						CalculateFillAmount( afterExp, GetCharaExp(tempLevel) )
					) 
				);

				// Only this branch leaves the loop, so endCount rises after the final level's
				// gauge has finished.
				break;
			}
			// 演出前と演出後のレベルで違いがある場合
			else if( tempLevel < afterLevel ) 
			{
				// 現在のゲージから最後まで増やす
				yield return StartCoroutine(
					ChangeCharaExpGuageFillamount(
						CalculateFillAmount( nowExp, GetCharaExp(tempLevel) ),
						1f
					)
				);

				// 1レベル増加
				tempLevel++;

				// ゲージを0に
				nowExp = 0;

				// レベルアップ表示
				txCharaLevelup.enabled = true;
				// The level-up text and sound stay for GameDefine.LEVELUP_WAIT seconds before the
				// new level number replaces the old one.
				PlaySE(AudioDefine.SE_KIND.LEVELUP);

				// 少し待ってレベルを表示
				yield return new WaitForSeconds( GameDefine.LEVELUP_WAIT );

				// レベルアップ表示非表示
				txCharaLevelup.enabled = false;

				// レベル表示
				txCharacterLevel.text = tempLevel.WithComma();
			}
		}

		// 終了回数カウント
		endCount++;
	}

	/// <summary>
	/// キャラのEXPゲージを変更するコルーチン
	/// </summary>
	/// <returns>The chara exp guage.</returns>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	IEnumerator ChangeCharaExpGuageFillamount(float start, float end)
	{
		// 経過時間
		var t = 0f;
		// Each fill takes one second of frame time, with t/limit running from 0 toward 1 as the
		// Lerp fraction. The loop also stops as soon as skipFlag is set.
		var limit = 1f;						//< 演出時間

		// 演出用Whileループ
		while( t < limit && skipFlag == false)
		{
			imCharaExp.fillAmount = Mathf.Lerp(start, end, t / limit);

			t += Time.deltaTime;
			yield return null;
		}
	}

	/// <summary>
	/// 竿スキルのEXPゲージの演出のコルーチン
	/// </summary>
	/// <returns>The experience guage.</returns>
	IEnumerator ChangeRodSkillExpGuage()
	{
		//----------------------
		// 演出に使うデータの定義
		int nowExp = scGameBlackBoard.rodSkillExp;			// 演出前のEXP
		int nowLevel = scGameBlackBoard.rodSkillLevel;		// 演出前のLEVEL
		int afterLevel = scGameBlackBoard.rodAfterLevel;	// 演出後のLEVEL
		int afterExp = scGameBlackBoard.rodAfterExp;		// 演出後のEXP

		//----------------------
		// 演出
		// 演出中のレベル
		int tempLevel = nowLevel;

		// Steps through levels the same way as ChangeCharaExpGuage, but uses the skill table, the
		// rod before/after values and the rod texts.
		while(true)
		{
			// 演出前と演出後の竿スキルのレベルが同じだった場合
			if( tempLevel == afterLevel )
			{
				// 演出前のゲージから演出後のゲージまで増やしていく
				yield return StartCoroutine( 
					ChangeRodSkillExpGuageFillamount( 
						CalculateFillAmount( nowExp, GetSkillExp(tempLevel) ),
						CalculateFillAmount( afterExp, GetSkillExp(tempLevel) )
					) 
				);

				break;
			}
			// 演出前と演出後のレベルで違いがある場合
			else if( tempLevel < afterLevel ) 
			{
				// 現在のゲージから最後まで増やす
				yield return StartCoroutine(
					ChangeRodSkillExpGuageFillamount(
						CalculateFillAmount( nowExp, GetSkillExp(tempLevel) ),
						1f
					)
				);

				// 1レベル増加
				tempLevel++;

				// ゲージを0に
				nowExp = 0;

				// レベルアップ表示
				txSkillLevelup.enabled = true;
				PlaySE(AudioDefine.SE_KIND.LEVELUP);

				// 少し待ってレベルを表示
				yield return new WaitForSeconds( GameDefine.LEVELUP_WAIT );

				// レベルアップ表示非表示
				txSkillLevelup.enabled = false;

				// レベル表示
				txRodSkillLevel.text = tempLevel.WithComma();
			}
		}

		// 終了回数カウント
		endCount++;
	}

	/// <summary>
	/// 竿スキルのEXPゲージを変更するコルーチン
	/// </summary>
	/// <returns>The chara exp guage.</returns>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	IEnumerator ChangeRodSkillExpGuageFillamount(float start, float end)
	{
		// 経過時間
		var t = 0f;
		var limit = 1f;						//< 演出時間

		// 演出用Whileループ
		while( t < limit && skipFlag == false)
		{
			// Mirrors ChangeCharaExpGuageFillamount but writes the rod skill gauge.
			imRodSkillExp.fillAmount = Mathf.Lerp(start, end, t / limit);

			t += Time.deltaTime;
			yield return null;
		}
	}

	//------------------------------
	// fillAmount計算用
	//------------------------------
	float CalculateFillAmount(int first, int second)
	{
		// A requirement of 0, or the -1 that GetCharaExp and GetSkillExp return on failure, gives
		// a full gauge. Otherwise it returns first/second without clamping, e.g. 30 of 120 gives
		// 0.25.
		if( 0 < second )
		{
			return (float)first / (float)second;
		}
		else
		{
			return 1f;
		}
	}

	/// <summary>
	/// 経験値マスタからキャラの現在EXPを計算して返してきてくれる
	/// </summary>
	/// <returns>キャラクターの経験値か最大で返り値が-1の時キャラがオーバーしている</returns>
	/// <param name="charaLevel">Chara level.</param>
	int GetCharaExp(int charaLevel)
	{
		try
		{
			// Returns exp_rate from the record whose growth_id equals charaState and whose
			// level_id equals the given level. Any exception in the lookup is caught, logged and
			// returned as -1, which ends the max-level search and gives a full gauge in
			// CalculateFillAmount.
			return scMasterTable.getMstCharaExpTable().recs.Find(x => x.growth_id == scGameBlackBoard.charaState && x.level_id == charaLevel ).exp_rate;
		}
		catch
		{
			Debug.LogError("キャラ経験値テーブル参照時にエラー発生 : " + charaLevel);
			return -1;
		}
	}

	/// <summary>
	/// 経験値マスタから釣竿現在EXPを計算して返してきてくれる
	/// </summary>
	/// <returns>The skill exp.</returns>
	/// <param name="skillLevel">Skill level.</param>
	int GetSkillExp(int skillLevel)
	{
		try
		{
			// Works like GetCharaExp, but matches rarity_id against rodRarity and level_id against
			// the skill level in the skill experience table.
			return scMasterTable.getMstSkillExp().recs.Find(x => x.rarity_id == scGameBlackBoard.rodRarity && x.level_id == skillLevel ).exp_rate;
		}
		catch
		{
			Debug.LogError("スキル経験値テーブル参照時にエラー発生 : " + skillLevel);
			return -1;
		}
	}

	public void TapBackButton()
	{
		try
		{
			// Ignores taps while the result animation is still running.
			if(tapFlag == true)
			{
				return;
			}

			// SE再生
			PlaySE(AudioDefine.SE_KIND.BUTTON_OK);

			// シーン遷移
			ChangeScene( SceneDefine.SCENE_NAME.Game, SceneDefine.SCENE_NAME.Home );

			// ポップアップ閉じる
			scSpecialPopup.SetCloseFlg(true, null);
		}
		catch
		{
			Debug.LogError("HomeSelectite : シーン遷移に失敗しました！");
		}
	}
}
