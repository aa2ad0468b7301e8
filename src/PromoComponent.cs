/*
 * Fills a promo banner with a random advert line and a random character sprite; on click it
 * records the ad click and opens the store link.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromoComponent : MonoBehaviour 
{
    public Button btn_advert;
    public Text txt_text;
    public Image img_character;

    void Start() 
    {
        btn_advert.onClick.AddListener(onClick);

        var settings = (GameLanguageSettings) GameDataManager.Instance.getDataComponent(GameDataManager.COMPONENT_LANGUAGE);
        string text = Advert.getAdvertText();

        // Only lines with a {0} slot get the language title substituted in.
        if(text.Contains("{0}"))
        {
            txt_text.text = string.Format(text, settings.title);
        } else {
            txt_text.text = text;
        }

        // A pick of "3" loads the sprite at UI/Leaning3.
        img_character.sprite = Resources.Load<Sprite>("UI/Leaning" + getCharacter());
    }

    void onClick() 
    {
        StatsManager.Instance.sendAdClick("Level Select");
        Advert.show();
    }

    string getCharacter()
    {
        var characters = Shuffle.random(new string[]{"1", "2", "3", "4", "6", "7", "8"});
        return characters[Shuffle.random(0, characters.Length)];
    }
}
