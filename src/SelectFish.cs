/*
 * Picks the fish offered for the current part of the day. It draws one rare attribution, then one
 * fish per attribution index by weight, and the rare attribution uses its alternate weights. The
 * rare attribution and the draw time persist in PlayerPrefs, so within one time bucket of one
 * calendar day the same rare attribution is reused. Results go to the shared fishList and the
 * blackboard's per-attribution slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SelectFish : BaseScene {
	

	/// <summary>
	/// 魚を選別していきます。
	/// </summary>
	public void PickUpFishes (){
		try{
			// One weight total per fish_attribution value, so attributions must stay within 0 to
			// 6.
			int[] fishAppearProbabilityWorkList = new int[7];
			
			List<MstFish> sendingList =new List<MstFish>(); 
			MstFishTable fish = scMasterTable.getMstFishTable();
			
			//属性項目初期化
			int pickAttribution = 0;
			//現在の時間からどの区分に当てはまるか計算
			int currentTimeID = 0;
			// Hours map to buckets: 6–14 give 0, 15–17 give 1, and all others, including 0–5, give
			// 2.
			DateTime currentTime = DateTime.Now;
			//午前の場合
			if (6 <= currentTime.Hour && currentTime.Hour < 15) {
				currentTimeID = 0;
			} else if (15 <= currentTime.Hour && currentTime.Hour < 18) {//午後の場合
				currentTimeID = 1;
			} else {//夜勤の場合
				currentTimeID = 2;
			}

			//一番最後に抽選を行って選ばれた時間帯を格納する
			int lastPickTimeID = 0;
			bool rerollAttribution;
			DateTime lastPickedTime;
			//前回の抽選日時が保存されていたら
			if (!string.IsNullOrEmpty (PlayerPrefs.GetString ("Last_Pick_Fishes"))) {
				//格納されている日時を取得する
				if (!DateTime.TryParse (PlayerPrefs.GetString ("Last_Pick_Fishes"), out lastPickedTime)) {
					// An unparsable stored timestamp ends the method with nothing changed, even if
					// the fish list is empty.
					return;
				}
				
				//該当日時の選ばれた属性の状態を判別
				//午前の場合
				if (6 <= lastPickedTime.Hour && lastPickedTime.Hour < 15) {
					lastPickTimeID = 0;
				} else if (15 <= lastPickedTime.Hour && lastPickedTime.Hour < 18) {//午後の場合
					lastPickTimeID = 1;
				} else {//夜勤の場合
					lastPickTimeID = 2;
				}
				//時間帯が同じだったら
				if (currentTimeID == lastPickTimeID) {
					//日にちが同じだったら
					if (DateTime.Now.DayOfYear == lastPickedTime.DayOfYear) {
						//年が同じだったら
						if (DateTime.Now.Year == lastPickedTime.Year) {
							//前回選ばれた属性を割り当てる
							pickAttribution = PlayerPrefs.GetInt ("Last_Pick_Attribution");
							rerollAttribution = false;
						}else{
							rerollAttribution = true;
						}
					}else{
						// Bucket 2 spans midnight, so a pick at 23:00 and a check at 01:00 share
						// the bucket but differ in DayOfYear and still reroll.
						rerollAttribution = true;
					}
					
				}else{
					rerollAttribution = true;
				}
			} else {//一度も抽選を行ってない場合
				rerollAttribution = true;
			}

            //表示用フィッシュリストが空だったら
            bool rerollFishList = false;
            if (null == scServerDataShareData.fishList || scServerDataShareData.fishList.Count == 0) {
            	//魚リストの再抽選が必要
            	rerollFishList = true;
            }

            //再抽選の必要がなければリターンします
            if (!rerollAttribution && !rerollFishList && !scGameBlackBoard.rerollFishListFlg) {
                return;
            }

            //属性表示エリアも抽選が必要だったら
            if (rerollAttribution) {
                //抽選できる属性のぶんだけ魚テーブルを回す
      			List<int> attributionList = new List<int>();
      			//idの時間の魚を全調査する
				foreach (var key in fish.recs) {
					//該当する時間帯の魚の属性のみを判別する
					if (currentTimeID == key.fish_time && !attributionList.Contains(key.fish_attribution)) {
						attributionList.Add(key.fish_attribution);
					}
				}

				//↑で確保した属性テーブルの中から適当にレア属性を選びます
				int randomIndex = UnityEngine.Random.Range(0, attributionList.Count);
                // Each distinct attribution among this bucket's fish is equally likely, however
                // many fish share it; an empty bucket makes the index throw, which the outer catch
                // logs.
                pickAttribution = attributionList[randomIndex];
                PlayerPrefs.SetInt ("Last_Pick_Attribution", pickAttribution);
			}else{
				pickAttribution = PlayerPrefs.GetInt ("Last_Pick_Attribution");
			}

			//属性の魚の抽選確率の算出
			//属性テーブルを回す
			foreach (var key in fish.recs) {
				//もしピックアップ属性と一致する魚だったら
                if(pickAttribution == key.fish_attribution){
					// These totals use the same per-fish weight choice as the draw below, so each
					// total equals the weight sum of that attribution's list.
					fishAppearProbabilityWorkList[key.fish_attribution] += key.fish_appear_probability_attribution;
				}else{//一致する魚でなかったら
					fishAppearProbabilityWorkList[key.fish_attribution] += key.fish_appear_probability;
				}
			}
			//属性の魚の抽選確率が完成しました。

			
			//魚の抽選実行
			//属性の確率分の判定を行います
			for (int i = 0; i < GameDefine.BALL_VARIETY ; i++) {
				//抽選数字を取得
				int randomPick = UnityEngine.Random.Range(0,fishAppearProbabilityWorkList[i]+1);
				List<MstFish>fishWorkList =new List<MstFish>(); 
				//該当する属性の魚を集める
				foreach(var key in fish.recs){
					if(key.fish_attribution == i){
						fishWorkList.Add(key);
					}
				}
				// Walks the fish in table order, subtracting weights until the number fits. The
				// Range upper bound is exclusive for ints, so the draw covers 0 to total
				// inclusive. Example: weights 3 and 5 give 0–8. Draws 0–3 pick the first fish;
				// draws 4–8 reduce to 1–5 and pick the second.
				for(int idx = 0;idx<fishWorkList.Count;idx++){
					int compTargetPick=0;
                    //もしピックアップ属性と一致する魚だったら
                    if(pickAttribution == fishWorkList[idx].fish_attribution){
						compTargetPick = fishWorkList[idx].fish_appear_probability_attribution;
					}else{
						compTargetPick = fishWorkList[idx].fish_appear_probability;
					}
					
					//もし乱数がほしい確率より大きかったら
					if(randomPick > compTargetPick){
                        //選ばれなかったのでその属性内で確率分減らす
						randomPick -= compTargetPick;
					}else{//選ばれた場合
                        //リストに登録します。
						sendingList.Add(fishWorkList[idx]);
                        int fishAttribution = fishWorkList[idx].fish_attribution;
                        // An attribution with no fish draws nothing and keeps its previous slot.
                        scGameBlackBoard.fishData[fishAttribution] = fishWorkList[idx];
						break;
					}
				}
					
			}
		
            // 最後のfish_attribute5とfish_attribute6を入れる
            sendingList.Add(fish.recs.Find(x => x.fish_attribution == 5));
            // Attributions 5 and 6 each get their first table record with no weighted draw.
            sendingList.Add(fish.recs.Find(x => x.fish_attribution == 6));

            scServerDataShareData.fishList = sendingList;
            Debug.Log("現在のtimeID:"+currentTimeID+"レア出現属性:"+pickAttribution);
            string dtnow = currentTime.ToString("yyyy-MM-dd HH:mm:ss");
			// Saved using the time read at the start, in a format TryParse reads back on the next
			// call.
			PlayerPrefs.SetString ("Last_Pick_Fishes", dtnow);
            scGameBlackBoard.rerollFishListFlg = false;
        }catch{
			Debug.LogError("魚選別中にエラー発生");
		}
	}



	private void PickAttribution () {
		
	}
}
