/*
 * Holds sprites for characters, items, fish, materials and icons in fixed-size arrays that other
 * scripts index into.
 */
using UnityEngine;

/// <summary>
/// スプライトに関する黒板(サムネイルなど)を保持している
/// SpriteBlackBoard.cs
/// </summary>
public class SpriteBlackBoard : MonoBehaviour
{
	//画像格納
	public Sprite[] character_sprites_boy					= new Sprite[25];
	public Sprite[] character_sprites_girl					= new Sprite[25];
	public Sprite character_selectChara_Standing			= new Sprite();//キャラ選択画面で表示しているキャラの立ち絵 
	public Sprite character_boy_standing					= new Sprite();
	public Sprite character_girl_standing					= new Sprite();

	public Sprite item_detail								= new Sprite();

	public SpriteDataTable[] item_sprites					= new SpriteDataTable[6];
	public SpriteDataTable[] fish_sprites					= new SpriteDataTable[4];
	/// <summary>
	/// Fixed at 48 entries, far more than the other arrays; indexes outside 0 to 47 throw.
	/// </summary>
	public Sprite[] fish_sprite_detail						= new Sprite[48];
	public Sprite[] material_sprites						= new Sprite[10];
	public Sprite[] icon_back_sprites						= new Sprite[6];
	public Sprite[] item_rarity								= new Sprite[6];
	public Sprite[] fish_attribution						= new Sprite[6];
	public Sprite no_rarity									= new Sprite();
	public Sprite[] item_board								= new Sprite[5];
	public int fishShadowID;
	public Sprite[] ginji_sprites							= new Sprite[2];
}
