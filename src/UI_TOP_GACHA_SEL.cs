/*
 * Shows the draw selection menu, which opens either the free home draw screen or the castle draw
 * screen and then closes itself. Each time it opens, it shows how many draws of each kind are
 * available.
 */
using UnityEngine;

public class UI_TOP_GACHA_SEL : UIBase {

	public static UI_TOP_GACHA_SEL main;

    [SerializeField]
    private UIButton CloseButton;
    [SerializeField]
    private UIButton PrivateHomeButton;
    [SerializeField]
    private UIButton CastleButton;

    [SerializeField]
    private ViewLabels normalGachaNum;
    [SerializeField]
    private ViewLabels cristalGachaNum;


    public override void OnStart(UIManager manager)
    {
        base.OnStart(manager);

		main = this;

        this.type = UIEnum.UI_TYPE.UI_TOP_GACHA_SEL;

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(delegate
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select);
            this.Close();
        }));

        PrivateHomeButton.onClick.Clear();
        PrivateHomeButton.onClick.Add(new EventDelegate(delegate
        {   
                        
            // UI_PrivateHome's close button reopens this menu, so the two screens swap with each
            // other.
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_PRIVATE_HOME);            
            this.Close();
        }));

        CastleButton.onClick.Clear();
        CastleButton.onClick.Add(new EventDelegate(delegate
        {   
            UIManager.getInstance().UI_Open(UIEnum.UI_TYPE.UI_CASTLE_GACHA);
            this.Close();
        }));

    }

    public override void OpenMove()
    {
        base.OpenMove();

        // The free draw badge shows only while a free draw is ready.
        if (SaveLoad.GachaData.IsFreeGachaOk())
        {
            normalGachaNum.gameObject.SetActive(true);
            normalGachaNum.labels[0].text = string.Empty + SaveLoad.GachaData.GetFreeGachaNum();
        }
        else
        {
            normalGachaNum.gameObject.SetActive(false);
        }

		// The crystal badge shows how many paid draws the crystals cover, using integer division;
		// for example, 250 crystals at a cost of 100 show 2. Below the cost, the badge is hidden.
		if (SaveLoad.MaterialData.GetCristal() >= GameConst.CRISTAL_GACHA_COST)
        {
            cristalGachaNum.gameObject.SetActive(true);
			cristalGachaNum.labels[0].text = string.Empty + (SaveLoad.MaterialData.GetCristal() / GameConst.CRISTAL_GACHA_COST);
        }
        else
        {
            cristalGachaNum.gameObject.SetActive(false);
        }

    }
}
