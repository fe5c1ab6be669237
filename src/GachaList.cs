/*
 * Plain data for one gacha list row: background path, label texts, two CP icon flags and the
 * server event record.
 */
using System.Collections.Generic;

public class GachaList
{
    // 背景の部分
    public string listBasePath;
    // 文字のパスとテキスト（複数）※テキストは変動があったりなかったり
    public List<LabelStatus> labelList = new List<LabelStatus>();
    // CPアイコンの表示状態
    public bool dispCpIcon1Flg;
    public bool dispCpIcon2Flg;
    // サーバーガチャデータ
    public MstGachaEvent mstGachaEvent = new MstGachaEvent();
}
