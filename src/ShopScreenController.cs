/*
 * This Class will handle ShopScreen 
 */
using UnityEngine;

/// <summary>
/// Handles the shop popups: supplements, coin packs and clothing upgrades. The choice made in one
/// popup is kept in a field and read when the matching buy button is pressed.
/// </summary>
public class ShopScreenController : MonoBehaviour 
{
	// buy more coin pannel

	public UILabel buyMoreMoneyPopUp;

	// Accessories labels
	public UILabel accHeadingLbl, accLevelLbl, accDescHeadingLbl, accDescBriefLbl, accEnergyMaxLbl, accCostLbl;
	public UILabel ItemDescLabelAccCf, CostLabelConfirm;

	// Panels
	public GameObject SupplementPanel, SupplementInfoPanel, BuyMoreCoinsPanel, ConfirmationPanelBMCP;
	public GameObject AccessoriesPanel, AccDefault, ItemPopUpPanelAcc, ConfirmationPopUpAcc;

	public UISprite infoTextSprite;

	private CoinsTypes coinTypes;
	/// <summary>
	/// The coin pack picked on the first popup, read by BuyBtnCP_BMCPPressed once the purchase is
	/// confirmed.
	/// </summary>
	public enum CoinsTypes {Thousand, TwoThousand, FourThousand,TenThousand, TwentyThousand}

	internal string cost = "3.45";
	internal string value = "458448";	
	
	private string selecedSupplementName = string.Empty;
	private string selectedAccName = string.Empty;

	//Start
	void Start () 
	{
		UpdateTextBuyMoneyPopUp();
		// Deactivate All
		GameManager.instance.Deactivate(SupplementPanel, SupplementInfoPanel, BuyMoreCoinsPanel, ConfirmationPanelBMCP, AccessoriesPanel, AccDefault, ItemPopUpPanelAcc, ConfirmationPopUpAcc);
	}
	
	#region BuyMoreCoinsButtonsController
	/// <summary>
	/// Builds the sentence into a local and never assigns it anywhere, so no label changes here.
	/// </summary>
	public void UpdateTextBuyMoneyPopUp()
	{
		string str = "Are you sure you want to buy"+value+" coins for "+cost+" ?";
	}
	
	/// <summary>
	/// Foods the btn pressed.
	/// </summary>
	public void FoodBtnPressed()
	{
		// Activate Eat Screen
		PanelManager.instance.PanelEnabler(PanelManager.Screen.EatScreen);
		
		// Activate EatBtn
		MainScriptReference.instance.bottomBarController.ButtonEnabler(BottomBarController.buttons.EatBtn);

		// Call User Snack MEal
		WebServiceManager.instance.CallGettingMealSnack();

		// Call Filter based on upgrade csa
		MainScriptReference.instance.eatScreenHandler.ClickUpgradeMealSnackBtn();
	}
	
	/// <summary>
	/// Supplements the btn pressed.
	/// </summary>
	public void SupplementBtnPressed()
	{
		// Activate SupplementPanel
		GameManager.instance.ActivatePopUp(SupplementPanel);
		// Call WebServiceManager to Get Supplement Data
		WebServiceManager.instance.isBackground = true; 
		// isBackground is set to true just before this request.
		WebServiceManager.instance.CallGetSupplementData();
	}
	
	/// <summary>
	/// Supplements the panel cross BTN pressed.
	/// </summary>
	public void SupplementPanelCrossBtnPressed()
	{
		// Deactivate SupplementPanel
		GameManager.instance.DeactivatePopUp(SupplementPanel);
	}
	
	/// <summary>
	/// Goes the harder BTN pressed.
	/// </summary>
	public void GoHarderBtnPressed()
	{
		// Change Sprite
		infoTextSprite.spriteName = "goharder bcaa mix text";
		
		// This name has to match a supplement's name in allSupplementList exactly, because the buy
		// step looks the supplement up by it.
		selecedSupplementName = "BCAA Blend";
		
		// Activate Supplement Info Panel
		GameManager.instance.ActivatePopUp(SupplementInfoPanel);
	}
	
	/// <summary>
	/// Rests the best BTN pressed.
	/// </summary>
	public void RestBestBtnPressed()
	{
		// Change Sprite
		infoTextSprite.spriteName = "rest best description";
		
		selecedSupplementName = "RestBest Night-time Formula";
		
		// Activate Supplement Info Panel
		GameManager.instance.ActivatePopUp(SupplementInfoPanel);
	}
	
	/// <summary>
	/// Nitros the BTN pressed.
	/// </summary>
	public void NitroBtnPressed()
	{
		// Change Sprite
		infoTextSprite.spriteName = "nitro preworkout text";
		
		selecedSupplementName = "Nitro Pre-workout";
		
		// Activate Supplement Info Panel
		GameManager.instance.ActivatePopUp(SupplementInfoPanel);
	}
	
	/// <summary>
	/// Creatines the BTN pressed.
	/// </summary>
	public void CreatineBtnPressed()
	{
		// Change Sprite
		infoTextSprite.spriteName = "Creatine Matrix text";
		
		selecedSupplementName = "Creatine Matrix";
		
		// Activate Supplement Info Panel
		GameManager.instance.ActivatePopUp(SupplementInfoPanel);
	}
	
	/// <summary>
	/// Supplements the name of the info panel cross BTN pressed.
	/// </summary>
	public void SupplementInfoPanelCrossBtnPressed()
	{
		// Deactivate SupplementPanel
		GameManager.instance.DeactivatePopUp(SupplementInfoPanel);
	}
	
	/// <summary>
	/// Supplements the name of the info panel buy now BTN pressed.
	/// </summary>
	public void SupplementBuyNowBtnPressed()
	{
		// Both supplement popups close before the lookup, so nothing stays open even when no name
		// matches.
		GameManager.instance.DeactivatePopUp(SupplementInfoPanel,SupplementPanel);
		for(int i=0; i<GameManager.instance.allSupplementList.Count;i++)
		{
			// Only the first match is bought. If no name matches, or no supplement was chosen yet
			// (the name is still empty), no request is sent.
			if(GameManager.instance.allSupplementList[i].name.Equals(selecedSupplementName))
			{
				string supplementDataID = GameManager.instance.allSupplementList[i].id;
				string supplementCost = GameManager.instance.allSupplementList[i].cost;
				WebServiceManager.instance.CallAddSupplementData(supplementDataID, supplementCost);
				break;
			}
		}
	}
	
	/// <summary>
	/// Buys the more coins BTN pressed.
	/// </summary>
	public void BuyMoreCoinsBtnPressed()
	{
		// Deactivate ConfirmationPanelBMCP
		GameManager.instance.Deactivate(ConfirmationPanelBMCP);
		
		// Activate Buymore Money Panel
		GameManager.instance.ActivatePopUp(BuyMoreCoinsPanel);
	}

	// Close BTN BMCP
	/// <summary>
	/// Closes the BTN BMCP pressed.
	/// </summary>
	public void CloseBtnBMCPPressed()
	{
		// Deactivate ConfirmationPanelBMCP
		GameManager.instance.Deactivate(ConfirmationPanelBMCP);
		// Deactivate Buymore Money Panel
		GameManager.instance.DeactivatePopUp(BuyMoreCoinsPanel);
	}
	
	/// <summary>
	/// Bs the BMC P1000 coins BTN pressed.
	/// </summary>
	public void BMCP1000CoinsBtnPressed()
	{
		// The popup text is written here instead of by UpdateTextBuyMoneyPopUp, so each pack has
		// its own fixed sentence.
		buyMoreMoneyPopUp.text = "Are you sure you\nwant to buy 1000 Coins";
		coinTypes = CoinsTypes.Thousand;
		// Activate ConfirmationPanelBMCP
		GameManager.instance.ActivatePopUp(ConfirmationPanelBMCP);
	}
	
	/// <summary>
	/// Bs the BMC P2000 coins BTN pressed.
	/// </summary>
	public void BMCP2000CoinsBtnPressed()
	{
		buyMoreMoneyPopUp.text = "Are you sure you\nwant to buy 2000 Coins";
		coinTypes = CoinsTypes.TwoThousand;
		// Activate ConfirmationPanelBMCP
		GameManager.instance.ActivatePopUp(ConfirmationPanelBMCP);
	}
	
	/// <summary>
	/// Bs the BMC P4000 coins BTN pressed.
	/// </summary>
	public void BMCP4000CoinsBtnPressed()
	{
		buyMoreMoneyPopUp.text = "Are you sure you\nwant to buy 4000 Coins";
		coinTypes = CoinsTypes.FourThousand;
		// Activate ConfirmationPanelBMCP
		GameManager.instance.ActivatePopUp(ConfirmationPanelBMCP);
	}
	
	/// <summary>
	/// Bs the BMC P10000 coins BTN pressed.
	/// </summary>
	public void BMCP10000CoinsBtnPressed()
	{
		buyMoreMoneyPopUp.text = "Are you sure you\nwant to buy 10000 Coins";
		coinTypes = CoinsTypes.TenThousand;
		// Activate ConfirmationPanelBMCP
		GameManager.instance.ActivatePopUp(ConfirmationPanelBMCP);
	}
	
	/// <summary>
	/// Bs the BMC P20000 coins BTN pressed.
	/// </summary>
	public void BMCP20000CoinsBtnPressed()
	{
		buyMoreMoneyPopUp.text = "Are you sure you\nwant to buy 20000 Coins";
		coinTypes = CoinsTypes.TwentyThousand;
		// Activate ConfirmationPanelBMCP
		GameManager.instance.ActivatePopUp(ConfirmationPanelBMCP);
	}
	
	/// <summary>
	/// Cancels the BT n cp_ BMC.
	/// </summary>
	public void CancelBtnCP_BMCPPressed()
	{
		// Deactivate ConfirmationPanelBMCP
		GameManager.instance.Deactivate(ConfirmationPanelBMCP);
	}
	
	/// <summary>
	/// Buy the BT n cp_ BMC.
	/// </summary>
	public void BuyBtnCP_BMCPPressed()
	{
		// Sends the purchase for whichever pack was last picked. The field starts as Thousand, so
		// that pack is used if none was picked.
		switch(coinTypes)
		{
		case CoinsTypes.Thousand:
			InAppCoinPurchaseScript.instance.ThousandCoinBtnCliked();
			break;
		case CoinsTypes.TwoThousand:
			InAppCoinPurchaseScript.instance.TwoThousandCoinBtnClicked();
			break;
		case CoinsTypes.FourThousand:
			InAppCoinPurchaseScript.instance.FourThousandCoinBtnClicked();
			break;
		case CoinsTypes.TenThousand:
			InAppCoinPurchaseScript.instance.TenThousandCoinBtnClicked();
			break;
		case CoinsTypes.TwentyThousand:
			InAppCoinPurchaseScript.instance.TwentyThousandCoinBtnClicked();
			break;
		}
		// The confirmation closes right after the purchase call, whatever the result, while the
		// coin list stays open.
		GameManager.instance.Deactivate(ConfirmationPanelBMCP);
	}
	#endregion
	
	// Accessories 2
	/// <summary>
	/// Accessorieses the BTN pressed.
	/// </summary>
	public void AccessoriesBtnPressed()
	{
		// The panel and its default view open together; CrossBtnAccDefaultPressed and HideAllAccUi
		// close them together.
		GameManager.instance.ActivatePopUp(AccessoriesPanel,AccDefault);
	}
	
	//Cross BTN Acc Default
	/// <summary>
	/// Crosses the BT n acc default.
	/// </summary>
	public void CrossBtnAccDefaultPressed()
	{
		// Deactivate
		GameManager.instance.DeactivatePopUp(AccessoriesPanel,AccDefault);
	}
	
	/// <summary>
	/// Shortses the BT n acc.
	/// </summary>
	public void ShortsBtnAccPressed()
	{
		// This key must match a case in AddUserClothes and SetAccItemPopUpPanelValue, or neither
		// method does anything for this item.
		selectedAccName = "shorts";

		// The cost result is kept in GameManager.instance.userGetAccesCost, which the later popup
		// and buy methods read.
		WebServiceManager.instance.CallUserGetAccesCost(selectedAccName);
	}
	
	/// <summary>
	/// Glovescs the BT n acc pressed.
	/// </summary>
	public void GlovesBtnAccPressed()
	{
		selectedAccName = "gloves";

		WebServiceManager.instance.CallUserGetAccesCost(selectedAccName);
	}
	
	/// <summary>
	/// Singlets the BT n acc pressed.
	/// </summary>
	public void SingletBtnAccPressed()
	{
		selectedAccName = "singlet";

		WebServiceManager.instance.CallUserGetAccesCost(selectedAccName);
	}
	
	/// <summary>
	/// Shoes the BT n acc pressed.
	/// </summary>
	public void ShoesBtnAccPressed()
	{
		selectedAccName = "shoes";

		WebServiceManager.instance.CallUserGetAccesCost(selectedAccName);
	}

	/// <summary>
	/// Adds the user clothes.
	/// </summary>
	public void AddUserClothes()
	{
		// Dresses the character at the level last returned for the item. Any name not listed,
		// including the empty name, does nothing.
		switch(selectedAccName) 
		{
		case "shorts":
			CombineTexture.Instance.shorts(GameManager.instance.userGetAccesCost.level);
			break;
		case "gloves":
			CombineTexture.Instance.gloves(GameManager.instance.userGetAccesCost.level);
			break;
		case "singlet":
			CombineTexture.Instance.singlet(GameManager.instance.userGetAccesCost.level);
			break;
		case "shoes":
			CombineTexture.Instance.shoes(GameManager.instance.userGetAccesCost.level);
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Sets the acc item pop up panel value.
	/// </summary>
	public void SetAccItemPopUpPanelValue()
	{
		// All six labels are cleared first, so a level outside "1" to "5" shows an empty popup
		// instead of text left from the previous item.
		GameManager.instance.ActivatePopUp(ItemPopUpPanelAcc);
		accHeadingLbl.text = string.Empty;
		accLevelLbl.text = string.Empty;
		accDescHeadingLbl.text = string.Empty;
		accDescBriefLbl.text = string.Empty;
		accEnergyMaxLbl.text = string.Empty;
		accCostLbl.text = string.Empty;
		
		switch(selectedAccName) 
		{
		case "shorts":
			// The level arrives as a string, so only "1" to "5" match; the number 1 or the text
			// "01" would not.
			switch(GameManager.instance.userGetAccesCost.level)
			{
			case "1":
				accHeadingLbl.text = "Shorts:";
				accLevelLbl.text = "Level 1";
				accDescHeadingLbl.text = "Everyday Shorts:";
				accDescBriefLbl.text = "Comfortable and Flexible";
				// Energy and cost are shown as returned, with no formatting: an energy_max of 20
				// reads "Energy Max: +20".
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "2":
				accHeadingLbl.text = "Shorts:";
				accLevelLbl.text = "Level 2";
				accDescHeadingLbl.text = "Sports Shorts:";
				accDescBriefLbl.text = "with leg hugging technology";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "3":
				accHeadingLbl.text = "Shorts:";
				accLevelLbl.text = "Level 3";
				accDescHeadingLbl.text = "Air Light:";
				accDescBriefLbl.text = "so light it feels like you're\nwearing nothing at all";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "4":
				accHeadingLbl.text = "Shorts:";
				accLevelLbl.text = "Level 4";
				accDescHeadingLbl.text = "Medium Compression";
				accDescBriefLbl.text = "and thermal shorts";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "5":
				accHeadingLbl.text = "Shorts:";
				accLevelLbl.text = "Level 5";
				accDescHeadingLbl.text = "Full Compression Shorts";
				accDescBriefLbl.text = "with additional support";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			default:
				break;
			}
			break;
		case "gloves":
			switch(GameManager.instance.userGetAccesCost.level)
			{
			case "1":
				accHeadingLbl.text = "Gloves:";
				accLevelLbl.text = "Level 1";
				accDescHeadingLbl.text = "Basic Gloves";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "2":
				accHeadingLbl.text = "Gloves:";
				accLevelLbl.text = "Level 2";
				accDescHeadingLbl.text = "Gloves with\nwrist wrap";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "3":
				accHeadingLbl.text = "Gloves:";
				accLevelLbl.text = "Level 3";
				accDescHeadingLbl.text = "Perforated Gloves";
				accDescBriefLbl.text = "with Extra Padding";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "4":
				accHeadingLbl.text = "Gloves:";
				accLevelLbl.text = "Level 4";
				accDescHeadingLbl.text = "Tough Slimline Gloves";
				accDescBriefLbl.text = "with Compression";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "5":
				accHeadingLbl.text = "Gloves:";
				accLevelLbl.text = "Level 5";
				accDescHeadingLbl.text = "Thermal gloves";
				accDescBriefLbl.text = "with support in all the right areas";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			default:
				break;
			}
			break;
		case "singlet":
			switch(GameManager.instance.userGetAccesCost.level)
			{
			case "1":
				accHeadingLbl.text = "Singlet:";
				accLevelLbl.text = "Level 1";
				accDescHeadingLbl.text = "Basic Singlet";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "2":
				accHeadingLbl.text = "Singlet:";
				accLevelLbl.text = "Level 2";
				accDescHeadingLbl.text = "Sports Singlet";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "3":
				accHeadingLbl.text = "Singlet:";
				accLevelLbl.text = "Level 3";
				accDescHeadingLbl.text = "Ultra light\nBreathable Singlet";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "4":
				accHeadingLbl.text = "Singlet:";
				accLevelLbl.text = "Level 4";
				accDescHeadingLbl.text = "Comp Running\nSinglet";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "5":
				accHeadingLbl.text = "Singlet:";
				accLevelLbl.text = "Level 5";
				accDescHeadingLbl.text = "Full Compression Singlet";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			default:
				break;
			}
			break;
		case "shoes":
			switch(GameManager.instance.userGetAccesCost.level)
			{
			case "1":
				accHeadingLbl.text = "Shoes:";
				accLevelLbl.text = "Level 1";
				accDescHeadingLbl.text = "Basic Shoes";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "2":
				accHeadingLbl.text = "Shoes:";
				accLevelLbl.text = "Level 2";
				accDescHeadingLbl.text = "Running shoes";
				accDescBriefLbl.text = "with extra comfort";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "3":
				accHeadingLbl.text = "Shoes:";
				accLevelLbl.text = "Level 3";
				accDescHeadingLbl.text = "Ultra light running shoes\nwith cushioning";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "4":
				accHeadingLbl.text = "Shoes:";
				accLevelLbl.text = "Level 4";
				accDescHeadingLbl.text = "Professional\nAthlete Shoes";
				accDescBriefLbl.text = string.Empty;
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			case "5":
				accHeadingLbl.text = "Shoes:";
				accLevelLbl.text = "Level 5";
				accDescHeadingLbl.text = "Ultra Performance Shoes:";
				accDescBriefLbl.text = "Lighter than air with thermal insulation,\nspring technology and perfect balance";
				accEnergyMaxLbl.text = "Energy Max: +"+GameManager.instance.userGetAccesCost.energy_max;
				accCostLbl.text = "Cost: "+GameManager.instance.userGetAccesCost.cost;
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// Crosses the BT n item pop up panel acc.
	/// </summary>
	public void CrossBtnItemPopUpPanelAccPressed()
	{
		// Deactivate
		GameManager.instance.DeactivatePopUp(ItemPopUpPanelAcc);
	}
	
	/// <summary>
	/// Upgrades the BT n acc.
	/// </summary>
	public void UpgradeBtnAccPressed()
	{
		GameManager.instance.ActivatePopUp(ConfirmationPopUpAcc);
		// Example: "shorts" at level "3" reads "Shorts: Level 3".
		ItemDescLabelAccCf.text = FirstLetterToUpper(selectedAccName)+": Level "+GameManager.instance.userGetAccesCost.level;
		CostLabelConfirm.text = GameManager.instance.userGetAccesCost.cost;
	}
	
	/// <summary>
	/// Buys the BT n acc.
	/// </summary>
	public void BuyBtnAccPressed()
	{
		// Sends the name, level, energy and cost from the last cost lookup, so the purchase
		// matches what the confirmation popup showed.
		WebServiceManager.instance.CallUserAddAcces(GameManager.instance.userGetAccesCost.name, GameManager.instance.userGetAccesCost.level, GameManager.instance.userGetAccesCost.energy_max, GameManager.instance.userGetAccesCost.cost);
	}
	
	/// <summary>
	/// Cancles the BT n acc.
	/// </summary>
	public void CancleBtnAccPressed()
	{
		// Call Method
		HideAllAccUi();
	}
	
	/// <summary>
	/// Hides all ACC UI.
	/// </summary>
	public void HideAllAccUi()
	{
		// Deactivate
		GameManager.instance.DeactivatePopUp(ConfirmationPopUpAcc, ItemPopUpPanelAcc, AccessoriesPanel, AccDefault);
	}
	
	/// <summary>
	/// Firsts the letter to upper.
	/// </summary>
	/// <returns>The letter to upper.</returns>
	/// <param name="str">String.</param>
	public string FirstLetterToUpper(string str)
	{
		// Null is returned as null. A one-letter string is fully uppercased and an empty string
		// stays empty: "s" gives "S", "gloves" gives "Gloves".
		if (str == null)
			return null;
		
		if (str.Length > 1)
			return char.ToUpper(str[0]) + str.Substring(1);
		
		return str.ToUpper();
	}
}
