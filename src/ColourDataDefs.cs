/*
 * Defines the app's colours as Color32 instance fields, each built from red, green, blue and alpha
 * bytes in the range 0 to 255. The colours are read from an instance. The fields are public and
 * writable, so any code holding that instance can change a colour for every other reader of it.
 */
using UnityEngine;


public class ColourDataDefs
{
	/// <summary>
	/// An alpha of 255 is fully opaque, and most entries here use it.
	/// </summary>
	public Color32 fullWhite = new Color32(255, 255, 255, 255);
	public Color32 fullBlack = new Color32(0, 0, 0, 255);
	public Color32 loginBlue = new Color32(0, 170, 216, 255);
	public Color32 appBGWhite = new Color32(243, 245, 244, 255);
	public Color32 loginLightBlue = new Color32(144, 210, 252, 255);
	public Color32 loginErrorRed = new Color32(212, 35, 35, 255);

	public Color32 appBtnStrokeBlue = new Color32(0, 172, 246, 255);
	public Color32 appBlue = new Color32(47, 164, 240, 255);
	public Color32 appOrange = new Color32(249, 186, 0, 255);	
	public Color32 appPremiumOrange = new Color32(241, 195, 40, 255);
	public Color32 appHeaderGrey = new Color32(70, 84, 90, 255);
	public Color32 appGrey = new Color32(116, 116, 116, 255);
	/// <summary>
	/// This has the same RGB as appGrey but an alpha of 100, about 39% opacity (100/255), so
	/// content behind it shows through.
	/// </summary>
	public Color32 appOpaqueGrey = new Color32(116, 116, 116, 100);
	public Color32 appRed = new Color32(232, 88, 88, 255);
	public Color32 appGreen = new Color32(118, 197, 19, 255);
	public Color32 appPink = new Color32(232, 88, 135, 255);
	public Color32 appBrown = new Color32(188, 116, 2, 255); // #bc7402


	public Color32 footerBarLightBlue = new Color32(193, 229, 252, 255);
	public Color32 footerBarLightGrey = new Color32(201, 201, 201, 255);
	public Color32 footerBarLightingBlue = new Color32(119, 210, 249, 255);
	/// <summary>
	/// This also uses alpha 100, so this grey is partly transparent, unlike the other footer
	/// colours.
	/// </summary>
	public Color32 footerBarLightingGrey = new Color32(139, 142, 143, 100);
	
	public Color32 gameBalloonOrange = new Color32(247, 160, 1, 255);
	public Color32 gameBalloonOrangeBorder = new Color32(255, 185, 75, 255);
	
	public Color32 gameTileText = new Color32(40, 48, 53, 255);
	public Color32 gameTileGrey = new Color32(240, 244, 245, 255);
	public Color32 gameTileBlue = new Color32(49, 164, 241, 255);
	/// <summary>
	/// gameTileRed has the same RGB values as appRed (232, 88, 88).
	/// </summary>
	public Color32 gameTileRed = new Color32(232, 88, 88, 255); // #e85858
	public Color32 gameTileGreen = new Color32(106, 215, 1, 255); // #6ad701
	
	public Color32 gameTileGreyBorder = new Color32(232, 238, 238, 255);
	public Color32 gameTileBlueBorder = new Color32(225, 238, 251, 255);
	public Color32 gameTileRedBorder = new Color32(254, 224, 224, 255);
	/// <summary>
	/// The blue and red borders are light tints of their tiles, while this green border (32, 127,
	/// 0) is darker than gameTileGreen (106, 215, 1).
	/// </summary>
	public Color32 gameTileGreenBorder = new Color32(32, 127, 0, 255);

	// learn legacy specific
	public Color32 LJLearnWordsTestSpeechRed = new Color32(232, 88, 88, 255); // #e85858
}
