/*
 * Fills a parts panel for one character, once, at Start. The character id comes from the
 * EvolutionCharacterButton on the PartsCharaIcon child. From it the code picks a sprite by the
 * player's gender, reads the stage name and level cap from the master table and the owned level
 * from server data. The bar then shows owned level over cap.
 */
using UnityEngine;
using UnityEngine.UI;

public class PartsScript : BaseScene
{
    private EvolutionCharacterButton evolutionButton;
    private int charaid;
	private Image partsButton;
	private Text partsName;
	private Image partsBar;
	private Text partsNowLv;
	private Text partsMaxLv;

	protected override void Start ()
	{
		base.Start();
        // The same child supplies both the id source and the Image whose sprite is replaced.
        evolutionButton = transform.Find("PartsCharaIcon").GetComponent<EvolutionCharacterButton>();
		partsButton = transform.Find("PartsCharaIcon").GetComponent<Image>();
		partsName = transform.Find("PartsStatus").GetComponent<Text>();
		partsBar = transform.Find("PartsBar").GetComponent<Image>();
		partsNowLv = transform.Find("PartsNowLv").GetComponent<Text>();
		partsMaxLv = transform.Find("PartsMaxLv").GetComponent<Text>();

        changePsrtsStatus();
	}

    void changePsrtsStatus()
    {
        try
        {
            // Read only here at Start, so the button's id must already be set by then.
            charaid = evolutionButton.button_charaId;

            if (scServerDataShareData.playerData.user_chara_gender == 0)
            {
                partsButton.sprite = scSpriteBlackBoard.character_sprites_boy[charaid];
            }
            else
            {
                partsButton.sprite = scSpriteBlackBoard.character_sprites_girl[charaid];
            }

            GameObject masterObject = GameObject.Find("Master");
            MasterTable masterTable = masterObject.GetComponent<MasterTable>();

            // Find returns null for an id missing from the master table, and the property access
            // then throws; the catch below logs it.
            int charaStage = masterTable.getMstCharacterTable().recs.Find(key => key.chara_id == charaid).chara_stage;
            partsName.text = ConstDBValue.CHARACTER_STAGE[charaStage];

            int maxlv = 0;

            // Stage to level cap: 0→20, 1→30, 2→50, 3 and 4→100; any other stage gives 0.
            switch(charaStage){
                case 0:
                maxlv = 20;
                break;
                case 1:
                maxlv = 30;
                break;
                case 2:
                maxlv = 50;
                break;
                case 3:
                maxlv = 100;
                break;
                case 4:
                maxlv = 100;
                break;
                default:
                maxlv = 0;
                break;
            }

            partsMaxLv.text = maxlv.ToString();

            int Nowlv = 0;

            if(scServerDataShareData.charaPossessionList.Find(key => key.chara_id == charaid) != null){
                Nowlv = scServerDataShareData.charaPossessionList.Find(key => key.chara_id == charaid).chara_level;
            }
            else
            {
                Nowlv = 0;
            }

            partsNowLv.text = Nowlv.ToString();

            if(Nowlv != 0){
                // Example: level 15 at stage 0 gives 15/20 = 0.75. Lerp clamps the ratio to [0,1],
                // so a nonzero level with a cap of 0 (ratio infinity) fills the bar.
                float temp = Mathf.Lerp(0f,1f,(float)Nowlv/(float)maxlv);
                partsBar.fillAmount = temp;
            }
            else
            {
                partsBar.fillAmount = 0f;

            }
        }
        catch
        {
            // An exception ends the update part-way, and the UI fields not yet reached keep their
            // previous values.
            Debug.LogError("changePsrtsStatusでエラー発生！");
        }
    }
}
