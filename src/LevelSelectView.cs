/*
 * Drives the difficulty-choice screen. bindAction wires the easy, medium and hard buttons to send
 * MESSAGE_LEVEL with the matching Difficulty. onChange fills the title and icon from a
 * LevelSelectModel, then springs the buttons and logo to full scale. The controller field must be
 * set before any button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelSelectView : OnChangeListener 
{
	public GameObject btn_easy;
	public GameObject btn_medium;
	public GameObject btn_hard;
    public GameObject btn_logo;
    public Text txt_title;
    public Image img_icon;
	public LevelSelectController controller;


	/// <summary>
	/// Each call adds another listener, so calling it twice makes one press send the message twice.
	/// </summary>
	public void bindAction() 
	{
		btn_easy.GetComponent<Button>().onClick.AddListener(()=>{
			controller.message(LevelSelectController.MESSAGE_LEVEL, Difficulty.EASY);
		});
		btn_medium.GetComponent<Button>().onClick.AddListener(()=>{
			controller.message(LevelSelectController.MESSAGE_LEVEL, Difficulty.MEDIUM);
		});
		btn_hard.GetComponent<Button>().onClick.AddListener(()=>{
			controller.message(LevelSelectController.MESSAGE_LEVEL, Difficulty.HARD);
		});
	}

	public override void onChange<T>(T model) {
		_update(model as LevelSelectModel);
	}

	private void _update(LevelSelectModel model) 
	{
        // A title of X gives "The fun X word game".
        txt_title.text = string.Format("The fun {0} word game", model.getTitle());
        string advert = Advert.getText();

        img_icon.sprite = Resources.Load<Sprite>("UI/" + model.getIcon());

        iTween.ScaleTo(btn_easy, iTween.Hash(
                "time", 0.5f,
                "scale", new Vector3(1, 1, 1),
                "easetype", iTween.EaseType.spring
            ));

        iTween.ScaleTo(btn_medium, iTween.Hash(
                "time", 0.5f,
                "scale", new Vector3(1, 1, 1),
                "easetype", iTween.EaseType.spring
            ));

        iTween.ScaleTo(btn_hard, iTween.Hash(
                "time", 0.5f,
                "scale", new Vector3(1, 1, 1),
                "easetype", iTween.EaseType.spring
            ));

        // The 0.5 second delay starts the logo tween just as the three 0.5 second button tweens
        // finish.
        iTween.ScaleTo(btn_logo, iTween.Hash(
                "time", 0.5f,
                "delay", 0.5f,
                "scale", new Vector3(1, 1, 1),
                "easetype", iTween.EaseType.spring
            ));
	}
}
