using UnityEngine;

/// <summary>
/// Moves the player between the restore and revive offer popups, the coin shop and the result
/// popups.
/// </summary>
public class RestoreReviveHandler : MonoBehaviour
{
	public GameObject restoreStarvePopup;
	public GameObject restorePayPopup;
	public GameObject restoreSuccessPopup;
	public GameObject reviveDiasterPopup;
	public GameObject revivePayPopup;
	public GameObject reviveSuccessPopup;
	public GameObject purchaseCoinPopup;
	public GameObject reviveCreateNewUserMessagePopup;

	public UIButton restorePlusBtn;

	public UILabel restorePayPriceLabel;
	public UILabel reviveDiasterPriceLabel;
	public UILabel revivePayPriceLabel;

	/// <summary>
	/// Gates RestoreBtnClicked; it is cleared when the revive offer opens.
	/// </summary>
	internal bool restoreStatus;
	internal bool isRestore1Active = true;
	internal bool isRestore2Active = true;

	/// <summary>
	/// Shows the restore notification popup
	/// </summary>
	public void ShowRestoreNotificationPopup()
	{
		GameManager.instance.ActivatePopUp(new[] {
					restoreStarvePopup
				});
	}

	/// <summary>
	/// Shows the revive notification popup
	/// </summary>
	public void ShowReviveNotificationPopup()
	{
		reviveDiasterPriceLabel.text = GameManager.instance.costToRevive.ToString();
		// Revive and restore are exclusive: while the revive offer shows, the restore button does
		// nothing.
		restoreStatus = false;
		GameManager.instance.ActivatePopUp(new[] {
				reviveDiasterPopup
		});
	}

	/// <summary>
	/// Shows the restore buy more coins popup.
	/// </summary>
	public void ShowRestoreBuyMoreCoinsPoupup()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				restorePayPopup
		});
		GameManager.instance.ActivatePopUp(new[] {
				purchaseCoinPopup
		});
	}

	/// <summary>
	///  Shows the revive buy more coins popup.
	/// </summary>
	public void ShowReviveBuyMoreCoinsPoupup()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				revivePayPopup
		});
		GameManager.instance.ActivatePopUp(new[] {
				purchaseCoinPopup
		});
	}

	/// <summary>
	/// Shows the restore success popup.
	/// </summary>
	public void ShowRestoreSuccessPopup()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				restorePayPopup
		});
		GameManager.instance.ActivatePopUp(new[] {
				restoreSuccessPopup
		});
	}

	/// <summary>
	/// Shows the revive success popup.
	/// </summary>
	public void ShowReviveSuccessPopup()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				revivePayPopup
		});
		GameManager.instance.ActivatePopUp(new[] {
				reviveSuccessPopup
		});
	}

	/// <summary>
	/// Restore starve popup close button clicked
	/// </summary>
	public void RestoreStarvePopupCloseBtnClicked()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				restoreStarvePopup	
		});
		// Clears the starving flag before refreshing user info from the server.
		GameManager.instance.isUserStarving = false;
		WebServiceManager.instance.CallUserInfoDetail();
	}

	/// <summary>
	/// Restore Pay Popup, No Btn Clicked
	/// </summary>
	public void RestorePayPopupNoBtnClicked()
	{
		// Declining disables only the offer matching GameManager's restoreStatus; other values
		// leave both flags as they are.
		if (GameManager.instance.restoreStatus == 1)
		{
			isRestore1Active = false;
		}
		else if (GameManager.instance.restoreStatus == 2)
		{
			isRestore2Active = false;
		}
		GameManager.instance.DeactivatePopUp(new[] {
				restorePayPopup	
		});
	}

	/// <summary>
	/// Restore Pay Popup, Yes Btn Clicked
	/// </summary>
	public void RestorePayPopupYesBtnClicked()
	{
		// Restore and revive share one web call; the server tells them apart by hungerStatus and
		// restoreStatus.
		CallRestoreReviveWebService();
	}

	/// <summary>
	/// Restore success popup close button clicked
	/// </summary>
	public void RestoreSuccessPopupCloseBtnClicked()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				restoreSuccessPopup	
		});
		GameManager.instance.isUserStarving = false;
		WebServiceManager.instance.CallUserInfoDetail();
	}

	/// <summary>
	/// Event fired when RestorePlus btn is cliked.
	/// </summary>
	public void RestoreBtnClicked()
	{
		if (restoreStatus)
		{
			restorePayPriceLabel.text = GameManager.instance.costToRestore.ToString();
			GameManager.instance.ActivatePopUp(new[] {
				restorePayPopup
			});
		}
	}

	/// <summary>
	/// Revive Diaster Popup, Revive btn clicked
	/// </summary>
	public void ReviveDiasterPopupReviveBtnClicked()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				reviveDiasterPopup	
		});
		GameManager.instance.ActivatePopUp(new[] {
				revivePayPopup	
		});
		revivePayPriceLabel.text = GameManager.instance.costToRevive.ToString();
	}

	/// <summary>
	/// Revive Diaster Popup, Create New btn clicked
	/// </summary>
	public void ReviveDiasterPopupCreateNewBtnClicked()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				reviveDiasterPopup	
		});
		GameManager.instance.ActivatePopUp(new[] {
				reviveCreateNewUserMessagePopup
		});
	}

	/// <summary>
	/// Revive Pay Popup, No Btn Clicked
	/// </summary>
	public void RevivePayPopupNoBtnClicked()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				revivePayPopup	
		});
		// Declining the revive payment returns to the revive notice, so the player must still
		// choose revive or create new.
		ShowReviveNotificationPopup();
	}

	/// <summary>
	/// Revive Pay Popup, Yes Btn Clicked
	/// </summary>
	public void RevivePayPopupYesBtnClicked()
	{
		CallRestoreReviveWebService();
	}

	/// <summary>
	/// Revive success popup close button clicked
	/// </summary>
	public void ReviveSuccessPopupCloseBtnClicked()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				reviveSuccessPopup	
		});
		GameManager.instance.isUserStarving = false;
	}

	/// <summary>
	/// Revive Create New User Popup
	/// </summary>
	public void ReveiveCreateNewUserPopupCloseBtnClicked()
	{
		GameManager.instance.DeactivatePopUp(new[] {
				reviveCreateNewUserMessagePopup	
		});
		MainScriptReference.instance.ShowFader();
		// Creating a new user logs out the current one after fading the screen.
		CharacterManager.instance.LogoutUser();
	}

	#region Buy more coin popup btn clicked methods

	/// <summary>
	/// Purchase Coin Popup -> Coins = 1000
	/// </summary>
	public void RestoreReviveBMCP1000CoinsBtnPressed()
	{
		InAppCoinPurchaseScript.instance.ThousandCoinBtnCliked();
	}

	/// <summary>
	/// Purchase Coin Popup -> Coins = 2000
	/// </summary>
	public void RestoreReviveBMCP2000CoinsBtnPressed()
	{
		InAppCoinPurchaseScript.instance.TwoThousandCoinBtnClicked();
	}

	/// <summary>
	/// Purchase Coin Popup -> Coins = 4000
	/// </summary>
	public void RestoreReviveBMCP4000CoinsBtnPressed()
	{
		InAppCoinPurchaseScript.instance.FourThousandCoinBtnClicked();
	}

	/// <summary>
	/// Purchase Coin Popup -> Coins = 10000
	/// </summary>
	public void RestoreReviveBMCP10000CoinsBtnPressed()
	{
		InAppCoinPurchaseScript.instance.TenThousandCoinBtnClicked();
	}

	/// <summary>
	/// Purchase Coin Popup -> Coins = 20000
	/// </summary>
	public void RestoreReviveBMCP20000CoinsBtnPressed()
	{
		InAppCoinPurchaseScript.instance.TwentyThousandCoinBtnClicked();
	}

	/// <summary>
	/// Purchase Coin Popup -> Close btn pressed
	/// </summary>
	public void RestoreReviveCloseBtnBMCPPressed()
	{
		// A hungerStatus of 1 means the coin shop came from restore; any other value returns to
		// the revive payment popup.
		if (GameManager.instance.hungerStatus == 1)
		{
			GameManager.instance.DeactivatePopUp(new[] {
				purchaseCoinPopup	
			});
			GameManager.instance.ActivatePopUp(new[] {
					restorePayPopup	
			});
		}
		else
		{
			GameManager.instance.DeactivatePopUp(new[] {
					purchaseCoinPopup	
			});
			GameManager.instance.ActivatePopUp(new[] {
				 revivePayPopup	
			});
		}
	}
	#endregion

	private void CallRestoreReviveWebService()
	{
		// Both statuses are sent as their integer text.
		WebServiceManager.instance.CallRestoreRevive(GameManager.instance.hungerStatus.ToString(), GameManager.instance.restoreStatus.ToString());
	}
}
