/*
 * Drives the eating screen: six slot buttons for three meals and three snacks, a supplement
 * picker, a progress bar for the running supplement, and a paid level upgrade for meals or snacks.
 * Button handlers mostly start requests through WebServiceManager and store what was chosen in
 * private string fields. The Prepare*, ShowFoodIcon and setFoodState methods read data that
 * GameManager holds and fill labels and popups from it. State shared between steps lives in
 * selectedSupplement, mealOrSnackType and upgradeMealOrSnack, and also in the supplement count
 * labels, whose text ClickBgSpriteSelectBtn later compares with "0". Start must run before
 * setFoodState, because it caches the timer labels that method writes.
 */
using UnityEngine;
using System;

public class EatScreenHandler : MonoBehaviour {

    
    /// <summary>
    /// Backdrop shown behind the confirmation and food-selected popups; Start hides it together
    /// with both of them.
    /// </summary>
    public GameObject blocker;
    public GameObject confirmationPopUp;
    public GameObject foodSelectedPopUp;

    /// <summary>
    /// Slot buttons for meal1 to meal3 and snack1 to snack3. setFoodState disables a button while
    /// its slot has status "1" and at most 24 hours on its timer, and it re-enables the button when
    /// the status is anything else.
    /// </summary>
    public UIButton M1;
    public UIButton M2;
    public UIButton M3;
    public UIButton S1;
    public UIButton S2;
    public UIButton S3;

    /// <summary>
    /// ShowFoodIcon sets its spriteName to one of salad, fillet, sandwich, rice, protein bar,
    /// protein shake, nuts or fruveg.
    /// </summary>
    public UISprite icon;

    /// <summary>
    /// Copied from useMealSnack by ShowFoodIcon and used there only to pick the icon.
    /// </summary>
    string foodCategory;
    string foodItem;
    public UILabel FoodNameLabel;
    public UILabel HungerLabel;
    public UILabel EnergyLabel;

    /// <summary>
    /// Cached in Start as the first UILabel found under each slot button; setFoodState clears them
    /// and writes the remaining lock time into them.
    /// </summary>
    UILabel M1TimerLbl;
    UILabel M2TimerLbl;
    UILabel M3TimerLbl;
    UILabel S1TimerLbl;
    UILabel S2TimerLbl;
    UILabel S3TimerLbl;

    /// <summary>
    /// Starts empty, so the kind passed by EatNowBtn stays empty until one of the six slot handlers
    /// has run.
    /// </summary>
    string mealOrSnackType = string.Empty;

    /// <summary>
    /// Shot counts per supplement, kept as text. PrepareSupplementContainerUi fills them and
    /// ClickBgSpriteSelectBtn reads them back, so they hold state as well as showing it.
    /// </summary>
    public UILabel GoHardCount;
    public UILabel CreatineCount;
    public UILabel NitroCount;
    public UILabel RestBestCount;

    public UILabel canRepeatBgLabel;
    public GameObject SupplementContainer;
    public GameObject SupplementOverPopUp;
    public GameObject BgSprite;
    public GameObject BgSpriteSelectBtn;

    /// <summary>
    /// Per-supplement texts on the BgSprite popup; PrepareBgSprite shows at most one of them at a
    /// time.
    /// </summary>
    public GameObject CreatineText;
    public GameObject GoHardtext;
    public GameObject NitroText;
    public GameObject RestBestTexT;
    public GameObject ConfirmationBG;
    /// <summary>
    /// Supplement names on the confirmation popup; PrepareConfirmationBGui shows at most one of
    /// them.
    /// </summary>
    public GameObject ConfBG_NitroName;
    public GameObject ConfBG_GoHardName;
    public GameObject ConfBG_CreatineName;
    public GameObject ConfBG_RestBestName;


    /// <summary>
    /// One popup shared by both repeat messages; canRepeatBgLabel holds whichever text was set
    /// last.
    /// </summary>
    public GameObject CanRepeatBG;


    /// <summary>
    /// Name of the supplement last picked by a Click*Btn handler, spelled like the names in
    /// userSupplementList. The detail, select, confirmation and yes handlers all branch on it, and
    /// an empty value matches none of their cases.
    /// </summary>
    string selectedSupplement = string.Empty;
    /// <summary>
    /// Empty until ClickMealsLevelUpBtn or ClickSnacksLevelUpBtn runs; the last of the two pressed
    /// decides the value.
    /// </summary>
    string upgradeMealOrSnack = string.Empty;

    /// <summary>
    /// Its UIScrollBar barSize shows the running supplement's remaining time as a fraction from 0
    /// to 1.
    /// </summary>
    public GameObject SupplementBar;
    public GameObject GoHarderBCAAMixBrTxt;
    public GameObject CreatineMatrixBrTxt;
    public GameObject NitroPreworkoutBrTxt;
    public GameObject RestBestFormulaBrTxt;

    /// <summary>
    /// Popups of the upgrade flow. BlackPopupBGCancleBtn and ConfirmCloseBtn each hide the whole
    /// stack at once, so no layer is left open behind another.
    /// </summary>
    public GameObject UpgradeBG;
    public GameObject UpgradePopUpBgMeal;
    public GameObject UpgradePopUpBgSnack;
    public GameObject BlackPopupBG;
    public GameObject Confirm;
    public GameObject Interogate;
    public GameObject BuyCoins;
    public UILabel BgMealCostLbl;
    public UILabel BgMealEngryLbl;
    public UILabel BgMealHungerLbl;
    public UILabel BgMealLevelLbl;
    public UILabel BgSnackCostLbl;
    public UILabel BgSnackEngryLbl;
    public UILabel BgSnackHungerLbl;
    public UILabel BgSnackLevelLbl;

    /// <summary>
    /// Cost shown on the purchase prompt, copied from checkMealSnack.unlock_cost, the same value
    /// BlackPopupBGBuyBtn sends.
    /// </summary>
    public UILabel finalCostLbl;
    
    /// <summary>
    /// Hides the three food popups so the screen opens without them, then caches each slot's timer
    /// label. GetComponentInChildren also searches the button's own GameObject and returns the
    /// first UILabel it finds.
    /// </summary>
    void Start () {

        GameManager.instance.Deactivate(blocker, confirmationPopUp, foodSelectedPopUp);

        M1TimerLbl =M1.GetComponentInChildren<UILabel>();
        M2TimerLbl = M2.GetComponentInChildren<UILabel>();
        M3TimerLbl = M3.GetComponentInChildren<UILabel>();
        S1TimerLbl = S1.GetComponentInChildren<UILabel>();
        S2TimerLbl = S2.GetComponentInChildren<UILabel>();
        S3TimerLbl = S3.GetComponentInChildren<UILabel>();
    }

    /// <summary>
    /// Fills the food popup from GameManager.instance.useMealSnack: the name, hunger and energy
    /// text, then an icon chosen first by category and then by exact item name. useMealSnack is the
    /// same object EatNowBtn reads its slot from.
    /// </summary>
    public void ShowFoodIcon()
    {
        FoodNameLabel.text = GameManager.instance.useMealSnack.food_type;
        foodCategory = GameManager.instance.useMealSnack.foodCategory;
        foodItem = GameManager.instance.useMealSnack.food_type;
        HungerLabel.text = GameManager.instance.useMealSnack.hungerValue;
        EnergyLabel.text = GameManager.instance.useMealSnack.energyValue;
             
        // If the category or the item matches no case, icon.spriteName is not touched, so the
        // sprite from the previous call stays on screen.
        switch (foodCategory)
        {
            case "meal":
                switch (foodItem)
                {
                    // Cases compare exact, case-sensitive text, trailing spaces included, so for
                    // example "Tuna salad " matches only when food_type ends with that space.
                    case "Chicken Ceasar salad":
                    case "Green leaf Salad with Chicken":
                    case "Dark Green leaf Salad with Chicken":
                    case "Broccoli salad with chicken":
                    case "Chicken Avocado Spinach Salad":
                    case "Corn and Turkey Salad":
                    case "Tuna salad ":
                    case "Tuna and Chilli Salad ":
                    case "Double Protein Spinach Salad":
                    case "Triple protein spinach salad":
                        icon.spriteName = "salad";
                        break;

                    case "Roast Beef with vegetables":
                    case "Seafood Platter with vegetables":
                    case "Low cut beef steak with vegetables":
                    case "Average cut beef steak with vegetables":
                    case "Premium cut beef steak with vegetables":
                    case "Seared Chicken fillet with vegetables":
                    case "Lean Pork Tenderloin with vegetable":
                    case "Turkey fillet with vegetables":
                    case "Kangaroo steak with vegetables":
                    case "Tuna Steak with vegetables":
                        icon.spriteName = "fillet";
                        break;

                    case "Peanut Butter Sandwich (brown bread)":
                    case "Ham, cheese and tomato sandwich (brown bread)":
                    case "Roast beef sandwich on brown bread":
                    case "Roasted veggie and ricotta cheese on brown bread":
                    case "Chicken and avocado sandwich on brown bread":
                    case "Salmon sandwich with brown bread":
                    case "Smoked turkey sandwich on brown bread":
                    case "Chicken and hummas wrap (lebanese bread)":
                    case "Turkey sandwich on rye bread":
                    case "Tuna, avocado and chilli wrap (mountain bread)":
                        icon.spriteName = "sandwich";
                        break;
                    case "Chicken, and white rice":
                    case "Chicken, broccoli and white rice":
                    case "Chicken, broccoli and brown rice":
                    case "Chicken, broccolli and brown rice with lentils":
                    case "Beef, black beans, boiled vegetables and brown rice":
                    case "Tuna, broccolli and brown rice":
                    case "Salmon, broccolli, brown rice, lentils and black bean":
                    case "Chicken, broccolli and brown rice with lentils and quinoa":
                    case "Salmon, broccoli and brown rice with lentils and quinoa":
                    case "Tuna and salmon with broccoli, brown rice, lentils and quinoa":
                        icon.spriteName = "rice";
                        break;
                    default:
                        break;
                }
                break;

            // Snack names come in groups of ten that share one icon, e.g. "protein bar level 7"
            // maps to "protein bar" and "ALMONDS" to "nuts".
            case "snack":
                switch (foodItem)
                {
                    case "protein bar level 1":
                    case "protein bar level 2":
                    case "protein bar level 3":
                    case "protein bar level 4":
                    case "protein bar level 5":
                    case "protein bar level 6":
                    case "protein bar level 7":
                    case "protein bar level 8":
                    case "protein bar level 9":
                    case "protein bar level 10":
                        icon.spriteName = "protein bar";
                        break;
                    case "protein shake level 1":
                    case "protein shake level 2":
                    case "protein shake level 3":
                    case "protein shake level 4":
                    case "protein shake level 5":
                    case "protein shake level 6":
                    case "protein shake level 7":
                    case "protein shake level 8":
                    case "protein shake level 9":
                    case "protein shake level 10":
                        icon.spriteName = "protein shake";
                        break;
                    case "CASHEW NUTS":
                    case "PECAN NUTS":
                    case "MACADAMIA NUTS":
                    case "PEANUTS":
                    case "HAZELNUTS ":
                    case "BRAZIL NUTS":
                    case "CHESTNUTS":
                    case "WALNUTS":
                    case "PISTACHIOS":
                    case "ALMONDS":
                        icon.spriteName = "nuts";
                        break;
                    case "Apple Slices":
                    case "Banana":
                    case "Oranges":
                    case "Eggplant Slices":
                    case "Red Bell Pepper ":
                    case "Carrot Sticks":
                    case "Sweet Potato Fingers":
                    case "Blueberries":
                    case "Steamed Kale":
                    case "Goji Berry Mix":
                        icon.spriteName = "fruveg";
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
    /// Rebuilds the slot buttons from GameManager.instance.gettingMealSnackList. noOfTimerCount
    /// starts at 6 and moves by one per entry: up for a used slot still within 24 hours, down for a
    /// free slot, and unchanged for a used slot past 24 hours. For example, one slot used 1 hour
    /// ago, one used 25 hours ago and four free slots give 6 + 1 - 4 = 3.
    /// </summary>
    public void setFoodState()
    {
        GameManager.instance.noOfTimerCount = 6;
        // Clearing every label first means a slot missing from the list, or one past 24 hours,
        // shows no timer.
        M1TimerLbl.text = string.Empty;
        M2TimerLbl.text = string.Empty;
        M3TimerLbl.text = string.Empty;
        S1TimerLbl.text = string.Empty;
        S2TimerLbl.text = string.Empty;
        S3TimerLbl.text = string.Empty;

        for (int i = 0;i < GameManager.instance.gettingMealSnackList.Count;i++) {
           
            // Status "1" marks a used slot; any other value, "0" included, goes to the free-slot
            // branch below.
            if(GameManager.instance.gettingMealSnackList[i].status.Equals("1"))
            {
                switch (GameManager.instance.gettingMealSnackList[i].meal_snack)
                {
                    case "meal1":
                        // 24*60*60 is 86400 seconds. Past that the slot is unlocked on the server
                        // by sending "0", and this pass leaves its button as it was. At exactly
                        // 86400 the slot still counts as locked.
                        if (GameManager.instance.gettingMealSnackList[i].totalTimeInSec > 24*60*60)
                        {
                            WebServiceManager.instance.isBackground = true;
                            WebServiceManager.instance.CallLockMealSnack("meal1", "0", "M");
                        }
                        else {
                            GameManager.instance.noOfTimerCount++;
                            M1.enabled = false;
                            M1.state= UIButtonColor.State.Disabled;
                            // Remaining time is 86400 minus the elapsed seconds: 3600 seconds
                            // elapsed gives 82800 to secondsToUiTimerText, and 86400 elapsed gives
                            // 0.
                            M1TimerLbl.text = WebServiceManager.instance.secondsToUiTimerText((24*60*60 ) - GameManager.instance.gettingMealSnackList[i].totalTimeInSec);
                        }
                        break;

                    case "meal2":
                        if (GameManager.instance.gettingMealSnackList[i].totalTimeInSec > 24 * 60 * 60)
                        {
                            WebServiceManager.instance.isBackground = true;
                            WebServiceManager.instance.CallLockMealSnack("meal2", "0", "M");
                        }
                        else
                        {
                            GameManager.instance.noOfTimerCount++;
                            M2.enabled = false;
                            M2.state = UIButtonColor.State.Disabled;
                            M2TimerLbl.text = WebServiceManager.instance.secondsToUiTimerText((24 * 60 * 60) - GameManager.instance.gettingMealSnackList[i].totalTimeInSec);
                        }
                        break;

                    case "meal3":
                        if (GameManager.instance.gettingMealSnackList[i].totalTimeInSec > 24 * 60 * 60)
                        {
                            WebServiceManager.instance.isBackground = true;
                            WebServiceManager.instance.CallLockMealSnack("meal3", "0", "M");
                        }
                        else
                        {
                            GameManager.instance.noOfTimerCount++;
                            M3.enabled = false;
                            M3.state = UIButtonColor.State.Disabled;
                            M3TimerLbl.text = WebServiceManager.instance.secondsToUiTimerText((24 * 60 * 60) - GameManager.instance.gettingMealSnackList[i].totalTimeInSec);
                        }
                        break;

                    case "snack1":
                        if (GameManager.instance.gettingMealSnackList[i].totalTimeInSec > 24 * 60 * 60)
                        {
                            WebServiceManager.instance.isBackground = true;
                            WebServiceManager.instance.CallLockMealSnack("snack1", "0", "S");
                        }
                        else
                        {
                            GameManager.instance.noOfTimerCount++;
                            S1.enabled = false;
                            S1.state = UIButtonColor.State.Disabled;
                            S1TimerLbl.text = WebServiceManager.instance.secondsToUiTimerText((24 * 60 * 60) - GameManager.instance.gettingMealSnackList[i].totalTimeInSec);
                        }
                        break;

                    case "snack2":
                        if (GameManager.instance.gettingMealSnackList[i].totalTimeInSec > 24 * 60 * 60)
                        {
                            WebServiceManager.instance.isBackground = true;
                            WebServiceManager.instance.CallLockMealSnack("snack2", "0", "S");
                        }
                        else
                        {
                            GameManager.instance.noOfTimerCount++;
                            S2.enabled = false;
                            S2.state = UIButtonColor.State.Disabled;
                            S2TimerLbl.text = WebServiceManager.instance.secondsToUiTimerText((24 * 60 * 60) - GameManager.instance.gettingMealSnackList[i].totalTimeInSec);
                        }
                        break;
                    case "snack3":
                        if (GameManager.instance.gettingMealSnackList[i].totalTimeInSec > 24 * 60 * 60)
                        {
                            WebServiceManager.instance.isBackground = true;
                            WebServiceManager.instance.CallLockMealSnack("snack3", "0", "S");
                        }
                        else
                        {
                            GameManager.instance.noOfTimerCount++;
                            S3.enabled = false;
                            S3.state = UIButtonColor.State.Disabled;
                            S3TimerLbl.text = WebServiceManager.instance.secondsToUiTimerText((24 * 60 * 60) - GameManager.instance.gettingMealSnackList[i].totalTimeInSec);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Free slots are enabled and set back to Normal so that they respond to presses
                // again.
                switch (GameManager.instance.gettingMealSnackList[i].meal_snack)
                {
                    case "meal1":
                       
                        GameManager.instance.noOfTimerCount -= 1;
                        M1.enabled = true;
                        M1.state = UIButtonColor.State.Normal;
                        break;

                    case "meal2":
                        M2.enabled = true;
                        M2.state = UIButtonColor.State.Normal;
                        GameManager.instance.noOfTimerCount -= 1;
                        break;

                    case "meal3":
                        M3.enabled = true;
                        M3.state = UIButtonColor.State.Normal;
                        GameManager.instance.noOfTimerCount -= 1;
                        break;

                    case "snack1":
                        S1.enabled = true;
                        S1.state = UIButtonColor.State.Normal;
                        GameManager.instance.noOfTimerCount -= 1;
                        break;

                    case "snack2":
                        S2.enabled = true;
                        S2.state = UIButtonColor.State.Normal;
                        GameManager.instance.noOfTimerCount -= 1;
                        break;
                    case "snack3":
                        S3.enabled = true;
                        S3.state = UIButtonColor.State.Normal;
                        GameManager.instance.noOfTimerCount -= 1;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Asks the server to use meal1. The other five slot handlers do the same for their own slot
    /// name, with "M" for meals and "S" for snacks.
    /// </summary>
    public void HitM1Btn()
    {
        WebServiceManager.instance.CallUseMealSnack("M", "meal1");
        // mealOrSnackType records the slot kind, "M" or "S", so that EatNowBtn can pass it when locking the
        // chosen item.
        mealOrSnackType = "M";
    }

    public void HitM2Btn()
    {
        WebServiceManager.instance.CallUseMealSnack("M", "meal2");
        mealOrSnackType = "M";
    }

    public void HitM3Btn()
    {
        WebServiceManager.instance.CallUseMealSnack("M", "meal3");
        mealOrSnackType = "M";
    }

    public void HitS1Btn()
    {
        WebServiceManager.instance.CallUseMealSnack("S", "snack1");
        mealOrSnackType = "S";
    }

    public void HitS2Btn()
    {
        WebServiceManager.instance.CallUseMealSnack("S", "snack2");
        mealOrSnackType = "S";
    }

    public void HitS3Btn()
    {
        WebServiceManager.instance.CallUseMealSnack("S", "snack3");
        mealOrSnackType = "S";
    }

    public void EatNowBtn()
    {
        // Locks the selected slot with "1" as the used flag. This relies on a Hit*Btn having set
        // mealOrSnackType and on useMealSnack holding that slot.
        WebServiceManager.instance.CallLockMealSnack(GameManager.instance.useMealSnack.meal_snack, "1", mealOrSnackType);
    }

    /// <summary>
    /// Swaps the food-selected popup for the confirmation popup. The blocker is hidden with the
    /// first call and shown again with the second, so it ends up behind the new popup.
    /// </summary>
    public void CloseFoodSelected()
    {
        GameManager.instance.DeactivatePopUp(foodSelectedPopUp, blocker);
        GameManager.instance.ActivatePopUp(blocker, confirmationPopUp);
    }

    /// <summary>
    /// Hides the food-selected popup without going on to the confirmation step.
    /// </summary>
    public void Close()
    {
        GameManager.instance.DeactivatePopUp(foodSelectedPopUp, blocker);
    }

    /// <summary>
    /// Requests the slot list again before hiding the confirmation popup.
    /// </summary>
    public void CloseConfirmation()
    {
        WebServiceManager.instance.CallGettingMealSnack();
        GameManager.instance.DeactivatePopUp(confirmationPopUp, blocker);
    }

    

    /// <summary>
    /// Only requests the user's supplement data; the popup itself is shown at the end of
    /// PrepareSupplementContainerUi.
    /// </summary>
    public void SupplementBtn()
    {
        WebServiceManager.instance.CallGetSupplementDataByUserId();
    }

    public void SupplementContainerCloseBtn()
    {
        GameManager.instance.DeactivatePopUp(SupplementContainer);
    }

    /// <summary>
    /// Resets all four counts to "0" before filling them, so a supplement missing from
    /// userSupplementList shows 0 and ClickBgSpriteSelectBtn later refuses it. If a name appears
    /// more than once, the last entry wins, and names outside the switch are ignored.
    /// </summary>
    public void PrepareSupplementContainerUi()
    {
        GoHardCount.text = "0";
        CreatineCount.text = "0";
        NitroCount.text = "0";
        RestBestCount.text = "0";
        

        for (int i=0;i<GameManager.instance.userSupplementList.Count;i++)
        {
            switch(GameManager.instance.userSupplementList[i].name)
            {
                case "RestBest Night-time Formula":
                    RestBestCount.text= GameManager.instance.userSupplementList[i].shots;
                    break;
                case "BCAA Blend":
                    GoHardCount.text = GameManager.instance.userSupplementList[i].shots;
                    break;
                case "Nitro Pre-workout":
                    NitroCount.text= GameManager.instance.userSupplementList[i].shots;
                    break;
                case "Creatine Matrix":
                    CreatineCount.text = GameManager.instance.userSupplementList[i].shots;
                    break;
            }
        }
        GameManager.instance.ActivatePopUp(SupplementContainer);
    }

    /// <summary>
    /// Each picker handler stores the supplement's list name and opens the detail popup; the button
    /// and the stored name need not match, e.g. GoHard stores "BCAA Blend".
    /// </summary>
    public void ClickGoHardBtn()
    {
       
        selectedSupplement= "BCAA Blend";
       PrepareBgSprite();
    }

    public void ClickCreatineBtn()
    {
        selectedSupplement = "Creatine Matrix";
        PrepareBgSprite();
    }

    public void ClickNitroBtn()
    {
        selectedSupplement = "Nitro Pre-workout";
        PrepareBgSprite();
    }

    public void ClickRestBestBtn()
    {
        selectedSupplement = "RestBest Night-time Formula";
        PrepareBgSprite();

    }

    /// <summary>
    /// Closing the out-of-stock popup also closes the detail popup beneath it.
    /// </summary>
    public void SupplementOverPopUpCloseBtn()
    {
        GameManager.instance.DeactivatePopUp(SupplementOverPopUp);
        ClickBgSpriteCloseBtn();
    }

    /// <summary>
    /// Hides all four texts before showing the one for selectedSupplement, so reopening the popup
    /// for another supplement never leaves two visible.
    /// </summary>
    public void PrepareBgSprite()
    {
        GameManager.instance.ActivatePopUp(BgSprite,BgSpriteSelectBtn);
        GameManager.instance.Deactivate(RestBestTexT, GoHardtext, NitroText, CreatineText);

        switch (selectedSupplement)
        {
            case "RestBest Night-time Formula":
                GameManager.instance.Activate(RestBestTexT);
                break;
            case "BCAA Blend":
                GameManager.instance.Activate(GoHardtext);
                break;
            case "Nitro Pre-workout":
                GameManager.instance.Activate(NitroText);
                break;
            case "Creatine Matrix":
                GameManager.instance.Activate(CreatineText);
                break;
        }
    }

    public void ClickBgSpriteCloseBtn()
    {
        GameManager.instance.DeactivatePopUp(BgSprite,BgSpriteSelectBtn);
    }

    /// <summary>
    /// Only the exact text "0" counts as none left; any other text, an empty label included, goes
    /// on to confirmation. When selectedSupplement is empty or unknown, nothing happens.
    /// </summary>
    public void ClickBgSpriteSelectBtn()
    {
        switch (selectedSupplement)
        {
            case "RestBest Night-time Formula":
                if (RestBestCount.text == "0")
                {
                    GameManager.instance.ActivatePopUp(SupplementOverPopUp);
                }
                else
                {
                    PrepareConfirmationBGui();
                }
                break;
            case "BCAA Blend":
                if (GoHardCount.text == "0")
                {
                    GameManager.instance.ActivatePopUp(SupplementOverPopUp);
                }
                else
                {
                    PrepareConfirmationBGui();
                }
                break;
            case "Nitro Pre-workout":
                if (NitroCount.text == "0")
                {
                    GameManager.instance.ActivatePopUp(SupplementOverPopUp);
                }
                else
                {
                    PrepareConfirmationBGui();
                }
                break;
            case "Creatine Matrix":
                if (CreatineCount.text == "0")
                {
                    GameManager.instance.ActivatePopUp(SupplementOverPopUp);
                }
                else
                {
                    PrepareConfirmationBGui();
                }
                break;
        }
    }

    /// <summary>
    /// Same pattern as PrepareBgSprite: hide all four names, then show the one that matches
    /// selectedSupplement.
    /// </summary>
    public void PrepareConfirmationBGui()
    {
        GameManager.instance.ActivatePopUp(ConfirmationBG);
        GameManager.instance.Deactivate(ConfBG_RestBestName, ConfBG_GoHardName, ConfBG_NitroName, ConfBG_CreatineName);

        switch (selectedSupplement)
        {
            case "RestBest Night-time Formula":
                GameManager.instance.Activate(ConfBG_RestBestName);
                break;
            case "BCAA Blend":
                GameManager.instance.Activate(ConfBG_GoHardName);
                break;
            case "Nitro Pre-workout":
                GameManager.instance.Activate(ConfBG_NitroName);
                break;
            case "Creatine Matrix":
                GameManager.instance.Activate(ConfBG_CreatineName);
                break;
        }
    }

    /// <summary>
    /// Looks up the current shots for selectedSupplement and sends one fewer, so shots "3" sends 2.
    /// When several entries match, the last one wins.
    /// </summary>
    public void ClickConfBGYesBtn()
    {
        int noOfShots=0;

        for (int i = 0; i < GameManager.instance.userSupplementList.Count; i++)
        {
            if (selectedSupplement.Equals(GameManager.instance.userSupplementList[i].name))
            {
               // int.Parse throws FormatException when shots is not a whole number.
               noOfShots = int.Parse(GameManager.instance.userSupplementList[i].shots);
            }
        }
        WebServiceManager.instance.CallUseSupplementData(selectedSupplement,noOfShots-1);
        // Closes the whole supplement stack right away, without waiting for the result of the
        // request.
        GameManager.instance.DeactivatePopUp(ConfirmationBG
            , BgSprite, BgSpriteSelectBtn, SupplementContainer);
    }

    /// <summary>
    /// Closes the same popups as the yes button but sends nothing.
    /// </summary>
    public void ClickConfBGNoBtn()
    {
        GameManager.instance.DeactivatePopUp(ConfirmationBG
          , BgSprite, BgSpriteSelectBtn, SupplementContainer);
    }

    /// <summary>
    /// The two repeat messages share one popup and one label, so each method sets the text before
    /// showing the popup.
    /// </summary>
    public void ShowCanRepeatBGui()
    {
        canRepeatBgLabel.text = "You can only have one active supplement at a time !";
        GameManager.instance.ActivatePopUp(CanRepeatBG);
    }


    public void ShowCanRepeatBGui24()
    {
        canRepeatBgLabel.text = "You can only have one supplement within 24 hours !";
        GameManager.instance.ActivatePopUp(CanRepeatBG);
    }

    public void CanRepeatBGCloseBtn()
    {
        GameManager.instance.DeactivatePopUp(CanRepeatBG);
    }

    
    /// <summary>
    /// Shows the bar for runingSupplementDetail, scaling its percentage from 0 to 100 down to 0 to
    /// 1: 75 gives a barSize of 0.75.
    /// </summary>
    public void PrepareSupplementBar()
    {
        GameManager.instance.Activate(SupplementBar);
        float remainingPercentage= GameManager.instance.runingSupplementDetail.remainingTimePercentage;
        // An infinite percentage is drawn as an empty bar.
        if (float.IsInfinity(remainingPercentage))
        {
            remainingPercentage = 0;
        }

        SupplementBar.GetComponent<UIScrollBar>().barSize = remainingPercentage/100;
        // Hides all four names and then shows only the running supplement's name, in the same way
        // as PrepareBgSprite.
        GameManager.instance.Deactivate(GoHarderBCAAMixBrTxt, RestBestFormulaBrTxt, NitroPreworkoutBrTxt, CreatineMatrixBrTxt);
        switch (GameManager.instance.runingSupplementDetail.name)
        {
            case "RestBest Night-time Formula":
                GameManager.instance.Activate(RestBestFormulaBrTxt);
                break;
            case "BCAA Blend":
                GameManager.instance.Activate(GoHarderBCAAMixBrTxt);
                break;
            case "Nitro Pre-workout":
                GameManager.instance.Activate(NitroPreworkoutBrTxt);
                break;
            case "Creatine Matrix":
                GameManager.instance.Activate(CreatineMatrixBrTxt);
                break;
        }
    }

    /// <summary>
    /// Hides the bar together with every name label on it.
    /// </summary>
    public void HideSupplementBar()
    {
        GameManager.instance.Deactivate(SupplementBar,GoHarderBCAAMixBrTxt, RestBestFormulaBrTxt, NitroPreworkoutBrTxt, CreatineMatrixBrTxt);
    }

    /// <summary>
    /// Only opens the popup; nothing is requested until a level-up button is pressed.
    /// </summary>
    public void ClickUpgradeMealSnackBtn()
    {
        GameManager.instance.ActivatePopUp(UpgradeBG);
    }

    /// <summary>
    /// When GameManager.instance.constraint is true, closing also switches to the shop panel and
    /// selects the shop button in the bottom bar; BlackPopupBGCancleBtn and ConfirmCloseBtn run the
    /// same check.
    /// </summary>
    public void UpgradeBGCloseBtn()
    {
        if (GameManager.instance.constraint)
        {
            PanelManager.instance.PanelEnabler(PanelManager.Screen.ShopScreen);
            MainScriptReference.instance.bottomBarController.ButtonEnabler(BottomBarController.buttons.ShopBtn);
        }
        GameManager.instance.DeactivatePopUp(UpgradeBG);
    }

    /// <summary>
    /// Requests check data for meals. PrepareUpgradePopUpBgMealUi, the upgrade-now handlers and
    /// BlackPopupBGBuyBtn all read GameManager.instance.checkMealSnack.
    /// </summary>
    public void ClickMealsLevelUpBtn()
    {
        WebServiceManager.instance.CallCheckMealSnack("meal");
        // upgradeMealOrSnack decides which food kind BlackPopupBGBuyBtn upgrades, so it has to be set
        // before buying.
        upgradeMealOrSnack="meal";
    }

    /// <summary>
    /// Energy and hunger come from checkMealSnack's snack_energy and snack_hunger fields, the same
    /// fields the snack popup reads. Cost and level are shown exactly as received.
    /// </summary>
    public void PrepareUpgradePopUpBgMealUi()
    {
        GameManager.instance.ActivatePopUp(UpgradePopUpBgMeal);
        // Only the whole part is kept, so "12.5" shows as "12%" and "5.5" as "5%".
        BgMealEngryLbl.text = GameManager.instance.checkMealSnack.snack_energy.Split('.')[0] + "%";
        BgMealHungerLbl.text = GameManager.instance.checkMealSnack.snack_hunger.Split('.')[0] + "%";
        BgMealCostLbl.text = GameManager.instance.checkMealSnack.unlock_cost;
        BgMealLevelLbl.text = GameManager.instance.checkMealSnack.level;
    }

    /// <summary>
    /// Mirrors PrepareUpgradePopUpBgMealUi for the snack popup; the percentages are cut at the
    /// decimal point in the same way.
    /// </summary>
    public void PrepareUpgradePopUpBgSnackUi()
    {
        GameManager.instance.ActivatePopUp(UpgradePopUpBgSnack);
        BgSnackEngryLbl.text = GameManager.instance.checkMealSnack.snack_energy.Split('.')[0] + "%";
        BgSnackHungerLbl.text = GameManager.instance.checkMealSnack.snack_hunger.Split('.')[0] + "%";
        BgSnackCostLbl.text = GameManager.instance.checkMealSnack.unlock_cost;
        BgSnackLevelLbl.text = GameManager.instance.checkMealSnack.level;
    }

    /// <summary>
    /// Snack counterpart of the meal level-up button; if both are pressed, the later press decides
    /// which kind gets bought.
    /// </summary>
    public void ClickSnacksLevelUpBtn()
    {
        WebServiceManager.instance.CallCheckMealSnack("snack");
        upgradeMealOrSnack = "snack";
    }

    /// <summary>
    /// Opens the purchase prompt over the upgrade popup and shows the cost that the purchase will
    /// send.
    /// </summary>
    public void ClickMealUpGradeNowBtn()
    {
        GameManager.instance.ActivatePopUp(BlackPopupBG, Interogate);
        finalCostLbl.text = GameManager.instance.checkMealSnack.unlock_cost;
    }

    /// <summary>
    /// Same as the meal version: the kind that gets bought comes from upgradeMealOrSnack, not from
    /// which of the two buttons was pressed.
    /// </summary>
    public void ClickSnackUpGradeNowBtn()
    {
        GameManager.instance.ActivatePopUp(BlackPopupBG, Interogate);
        finalCostLbl.text = GameManager.instance.checkMealSnack.unlock_cost;
    }

    public void UpgradePopUpBgMealCloseBtn()
    {
        GameManager.instance.DeactivatePopUp(UpgradePopUpBgMeal);
    }

    public void UpgradePopUpBgSnackCloseBtn()
    {
        GameManager.instance.DeactivatePopUp(UpgradePopUpBgSnack);
    }

    public void BlackPopupBGBuyBtn()
    {
        // Sends the level and cost from the last CallCheckMealSnack response together with the
        // kind stored in upgradeMealOrSnack.
        WebServiceManager.instance.CallUpgradeMealSnack(upgradeMealOrSnack, GameManager.instance.checkMealSnack.level, GameManager.instance.checkMealSnack.unlock_cost);
    }

    /// <summary>
    /// Cancelling closes the prompt and every upgrade popup in one call.
    /// </summary>
    public void BlackPopupBGCancleBtn()
    {
        if (GameManager.instance.constraint)
        {
            PanelManager.instance.PanelEnabler(PanelManager.Screen.ShopScreen);
            MainScriptReference.instance.bottomBarController.ButtonEnabler(BottomBarController.buttons.ShopBtn);
        }
        GameManager.instance.DeactivatePopUp(BlackPopupBG, Interogate,
            UpgradePopUpBgMeal, UpgradePopUpBgSnack, UpgradeBG);
    }

    /// <summary>
    /// Works like the cancel button, but hides Confirm in place of Interogate.
    /// </summary>
    public void ConfirmCloseBtn()
    {
        if (GameManager.instance.constraint)
        {
            PanelManager.instance.PanelEnabler(PanelManager.Screen.ShopScreen);
            MainScriptReference.instance.bottomBarController.ButtonEnabler(BottomBarController.buttons.ShopBtn);
        }
        GameManager.instance.DeactivatePopUp(BlackPopupBG, Confirm,UpgradePopUpBgMeal,UpgradePopUpBgSnack,UpgradeBG);
    }

    /// <summary>
    /// Hides the coin popup, then runs ConfirmCloseBtn, so the upgrade stack and the constraint
    /// check are handled as on confirmation.
    /// </summary>
    public void BuyCoinsClose()
    {
        GameManager.instance.DeactivatePopUp(BuyCoins);
        ConfirmCloseBtn();
    }
}
