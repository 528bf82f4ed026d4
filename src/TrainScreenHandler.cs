/*
 * Runs the training screen: the user taps a body-muscle button, picks an exercise, then picks
 * repetitions and, for weighted exercises, a weight from NGUI scroll lists before pressing Train.
 * MusclePressed disables the body buttons and asks the web service for exercise names. CreateItems
 * fills the exercise grid from GameManager's exercise list, ScrollWeightsToBeDisplayed builds
 * weight choices capped by the user's stored weight, and ShowNonWeightedScroll or
 * ShowWeightedScrollR builds the repetition choices. Drag handlers keep repCount, weightCount and
 * exerName on the centered item, and the OnTrainPressed methods start the animation and send the
 * choice to the web service. StateEffects switches the scene between its selection and animation
 * looks, and DestroyItems empties the grids between uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TrainScreenHandler : MonoBehaviour {

    /// <summary>
    /// Values must match the body buttons' GameObject names exactly, because MusclePressed parses a
    /// button's name with Enum.Parse and ButtonDisabler finds the button by the value's ToString.
    /// </summary>
    public enum Buttons { Abs, Biceps, Forearms, Pecs, Quads, Shoulders, Calves, Glutes, Hamstrings, Lowerback, Triceps, Upperback, }
    public UIScrollView  NW_repScroll, W_repScroll, W_weightScroll, cardioScroll;
    public GameObject gridExerciseName;
    public GameObject gridRep;
    public GameObject gridWeight;
    public GameObject gridWeightRep;
    public GameObject gridCardio;
    public GameObject gridItem;
    public GameObject gridItemRep;
    public UILabel MuscleGroupHeading, weightedPopUpHeading;
    public GameObject SelectMusclePopUp, selectRepPopUp, cardioPopUp, selectWeightPopUpW, selectWeightPopUpR;
    /// <summary>
    /// Taken from CharacterManager on the first enable and kept after that.
    /// </summary>
    internal GameObject mainCharacter;
    /// <summary>
    /// Cardio exercise centered in the cardio scroll, set by CardioDrag; OnTrainPressedCardio does
    /// nothing while it is still null.
    /// </summary>
    public string exerName;
    public GameObject swipeContainer;
    /// <summary>
    /// Null until a repetition list has been built; after that it is the centered item's number, or
    /// 0 with nothing centered. The Train buttons act only when it is non-null.
    /// </summary>
    public int? repCount;
    /// <summary>
    /// Null until the weight list has been built; OnTrainPressedWeight needs both this and repCount
    /// to be non-null.
    /// </summary>
    public float? weightCount;
    
    /// <summary>
    /// Sent with the chosen values by OnTrainPressedRep and OnTrainPressedWeight; nothing in this
    /// class assigns exe_id or exe_type.
    /// </summary>
    public string exe_id;
    public string exe_name;
    public string exe_type;

    public UISprite muscleGroupSprite;
    public UISprite muscleGroupSpriteC;
    public Buttons bdyBtn;
    /// <summary>
    /// Holds the body button that ButtonDisabler last disabled.
    /// </summary>
    private UIButton button;
    private string muscleName;
    
    /// <summary>
    /// Unity calls OnEnable before Start on the first activation, so StateEffects runs twice then;
    /// both calls set the selection state.
    /// </summary>
    private void Start() 
    {
		GameManager.instance.trainState = GameManager.TrainState.selection;
		StateEffects();
    }
    
    private void OnEnable()
    {
		GameManager.instance.trainState = GameManager.TrainState.selection;
		StateEffects();
		// Cached once, so later enables keep the same character reference.
		if (mainCharacter == null) {
			mainCharacter = CharacterManager.instance.character;
		}
    }
    
    /// <summary>
    /// Clears every grid, puts the character back to its stored transform, hides the muscle and
    /// repetition popups and shows the anchor and swipe area again.
    /// </summary>
    public void CloseMe()
    {
        DestroyItems();
        CharacterManager.instance.ResetCharacterToPreviousTransform();
        GameManager.instance.DeactivatePopUp(new GameObject[2] { SelectMusclePopUp, selectRepPopUp, });
        MainScriptReference.instance.Anchor.SetActive(true);
		swipeContainer.SetActive(true);
    }
    
    /// <summary>
    /// Closes from the weight step: runs CloseMe, then also hides both weight popups and the muscle
    /// popup.
    /// </summary>
    public void CloseMeWeight()
    {
		CloseMe();
		GameManager.instance.DeactivatePopUp(new GameObject[3]{selectWeightPopUpW, selectWeightPopUpR, SelectMusclePopUp, });
		MainScriptReference.instance.Anchor.SetActive(true);
    }
    
    /// <summary>
    /// Hides only the weight popup before CloseMe does the shared teardown.
    /// </summary>
    public void CloseMeWeightW()
    {    
		GameManager.instance.DeactivatePopUp(new GameObject[1]{selectWeightPopUpW, });
		CloseMe();
		MainScriptReference.instance.Anchor.SetActive(true);
    }
    
    /// <summary>
    /// Hides both weight popups before CloseMe does the shared teardown.
    /// </summary>
    public void CloseMeWeightR()
    {    
		GameManager.instance.DeactivatePopUp(new GameObject[2]{selectWeightPopUpW, selectWeightPopUpR, });
		CloseMe();
		MainScriptReference.instance.Anchor.SetActive(true);
    }
    
    /// <summary>
    /// Hides the cardio popup, both weight popups and the muscle popup, then runs CloseMe.
    /// </summary>
    public void CloseMeCardio()
    {
		GameManager.instance.DeactivatePopUp(new GameObject[4]{ cardioPopUp, selectWeightPopUpW, selectWeightPopUpR, SelectMusclePopUp, });
		CloseMe();
		MainScriptReference.instance.Anchor.SetActive(true);
    }
    
    /// <summary>
    /// Locks every body button while one muscle is being handled. The pressed button is shown in
    /// the Disabled state; all others are disabled but keep the Normal look.
    /// </summary>
    public void ButtonDisabler(Buttons muscle)
    {
        // List.Find returns null when no body button has that name, so an unmatched value leaves
        // every button as it was.
        if (MainScriptReference.instance.BodyButtons.Find(item => item.name == (muscle.ToString())))
        {
            button = (MainScriptReference.instance.BodyButtons.Find(item => item.name == (muscle.ToString()))).GetComponent<UIButton>();
            button.enabled = false;
            button.state = UIButtonColor.State.Disabled;
            foreach (GameObject bdyButton in MainScriptReference.instance.BodyButtons)
            {
                // Compares names rather than objects; any other button with the same name would
                // also be skipped.
                if (bdyButton.name != button.name)
                {
                    bdyButton.GetComponent<UIButton>().enabled = false;
                    bdyButton.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
                }
            }
        }
    }
    
    /// <summary>
    /// Undoes ButtonDisabler: every body button becomes clickable and shows the Normal state again.
    /// </summary>
    public void ButtonEnabler()
    {
        foreach (GameObject bdyButton in MainScriptReference.instance.BodyButtons)
        {
            bdyButton.GetComponent<UIButton>().enabled = true;
            bdyButton.GetComponent<UIButton>().state = UIButtonColor.State.Normal;
        }
    }
    
    /// <summary>
    /// Only the animation and selection states have effects here; any other state leaves the scene
    /// unchanged.
    /// </summary>
    public void StateEffects () {
		switch (GameManager.instance.trainState) {

			// Animation look: all popups, both figure sides, the bed and the swipe area are
			// hidden, and rotation is turned off if a rotator exists.
			case GameManager.TrainState.animation:
				GameManager.instance.Deactivate (SelectMusclePopUp, selectRepPopUp, selectWeightPopUpW, selectWeightPopUpR, cardioPopUp);
				MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(false));
				MainScriptReference.instance.back.ForEach(x => x.gameObject.SetActive(false));
				CharacterManager.instance.Bed.SetActive(false);
			    if (MainScriptReference.instance.rotatorScript != null)
				{
					MainScriptReference.instance.rotatorScript.isEnabled = false;
				}
				swipeContainer.SetActive(false);
			    break;
		
		    case GameManager.TrainState.selection:
		           GameManager.instance.Deactivate (SelectMusclePopUp, selectRepPopUp, selectWeightPopUpW, selectWeightPopUpR, cardioPopUp);
		           CharacterManager.instance.Bed.SetActive(false);
		           // Turns the character to 180 degrees about Y so the front side faces the view,
		           // matching the front buttons shown next while the back ones are hidden.
		           CharacterManager.instance.character.transform.eulerAngles = new Vector3(0,180,0);
		           MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(true));
		           MainScriptReference.instance.back.ForEach(x => x.gameObject.SetActive(false));
		           if (MainScriptReference.instance.rotatorScript != null)
				   {
					   MainScriptReference.instance.rotatorScript.isEnabled = true;
				   }
				   swipeContainer.SetActive(true);
		           break;
	   }	
	   
   }

    /// <summary>
    /// Subscribes CardioDrag once, however often the cardio scroll is opened.
    /// </summary>
    public void CallCardioDrag()
    {
        // Asks for the cardio exercise list, then wires the scroll's drag-finished event to
        // CardioDrag.
        WebServiceManager.instance.CallGetCardioExe();
        cardioScroll.onDragFinished -= CardioDrag;
        cardioScroll.onDragFinished += CardioDrag;
        
    }

    /// <summary>
    /// Reads the centered cardio item after a drag. With nothing centered it falls back to run; the
    /// name goes to GameManager.AnimName, which OnTrainPressedCardio passes to SetAnimation.
    /// </summary>
    private void CardioDrag()
    {
        if (gridCardio.GetComponent<UICenterOnChild>().centeredObject == null)
        {
            exerName = "run";
        }
        else
            exerName = gridCardio.GetComponent<UICenterOnChild>().centeredObject.name;

        GameManager.instance.AnimName = exerName;
    }

    /// <summary>
    /// Handles a body-button tap. Buttons are locked first; exercise names are requested only when
    /// no web call is running and the internet is up. Otherwise a popup explains why and the
    /// buttons are unlocked again.
    /// </summary>
    public void MusclePressed(GameObject obj)
    {
        // Enum.Parse throws ArgumentException if the object's name is not one of the Buttons
        // values.
        ButtonDisabler((Buttons)Enum.Parse(typeof(Buttons), (obj.name)));


        if (WebServiceManager.instance.webSerRunningStatus == false && WebServiceManager.instance.internetStatus == true)
        {
            // The two back muscles have one-word object names, so a spaced heading is written for
            // them; every other name is shown as it is.
            if (obj.name == "Lowerback")
            { MuscleGroupHeading.text = "Lower Back"; }
            else if (obj.name == "Upperback")
            { MuscleGroupHeading.text = "Upper Back"; }
            else
            { MuscleGroupHeading.text = obj.name; }

            WebServiceManager.instance.CallGetExerciseName(obj.name);
        }
        else if (WebServiceManager.instance.internetStatus == true)
        {
            WebServiceManager.instance.ShowPopup(string.Empty, "Please wait! Warming Up", "Dismiss");
            MainScriptReference.instance.trainScreenHandler.ButtonEnabler();
        }
        else
        {
            WebServiceManager.instance.ShowPopup(string.Empty, "Please Check Your Network Connection!", "Dismiss");
            MainScriptReference.instance.trainScreenHandler.ButtonEnabler();
        }
    }

    /// <summary>
    /// Cardio names set muscleGroupSpriteC while all other names set muscleGroupSprite; a name not
    /// listed leaves both sprites unchanged.
    /// </summary>
    public void SetMuscleGroupSprites(string exerciseName)
    {
        switch (exerciseName)
        {
            case "dumbbellfly": { muscleGroupSprite.spriteName = "train figure_dumbbell fly"; break; }
            case "dumbbellpress": { muscleGroupSprite.spriteName = "train figure_dumbbell press"; break; }
            case "benchpress": { muscleGroupSprite.spriteName = "train figure_bench press"; break; }
            case "barbelllunges": { muscleGroupSprite.spriteName = "train figure_barbell lunges"; break; }
            case "dumbbellcurl": { muscleGroupSprite.spriteName = "train figure_dumbbell curl"; break; }
            case "calfraise": { muscleGroupSprite.spriteName = "train figure_calf raise"; break; }
            case "deadlift": { muscleGroupSprite.spriteName = "train figure_deadlift"; break; }
            case "legpress": { muscleGroupSprite.spriteName = "train figure_leg press"; break; }
            case "hanginglegraise": { muscleGroupSprite.spriteName = "train figure_hanging leg raise"; break; }
            case "barbellcurl": { muscleGroupSprite.spriteName = "train figure_barbell curl"; break; }
            case "freesquat": { muscleGroupSprite.spriteName = "train figure_free squat"; break; }
            case "pullup": { muscleGroupSprite.spriteName = "train figure_pullup"; break; }
            case "overheadextension": { muscleGroupSprite.spriteName = "train figure_overhead ext"; break; }
            case "barbellbentoverrow": { muscleGroupSprite.spriteName = "train figure_barbell bent over row"; break; }
            case "abcrunch": { muscleGroupSprite.spriteName = "train figure_abcrunch"; break; }
            case "diamondpushup": { muscleGroupSprite.spriteName = "train figure_diamond pushup"; break; }
            case "pushup": { muscleGroupSprite.spriteName = "train figure_pushup"; break; }
            case "run": case "jog": case "sprint": { muscleGroupSpriteC.spriteName = "train figure_run"; break; }
            default: break;
        }
    }

    /// <summary>
    /// Builds the weight choices for GameManager.AnimName and hands them to ShowWeightedScrollW.
    /// Each case has a fixed upper limit, lowered to the user's stored weight when that is smaller;
    /// an animation name not listed builds no list. float.Parse throws FormatException if the
    /// stored weight is not a number.
    /// </summary>
    public void ScrollWeightsToBeDisplayed()
    {
        float nextWeight, weightLimit;
        float? halfStepLimit = null;
        float userWeight;
        int count;
        Queue<float> weights = new Queue<float>();

        switch (GameManager.instance.AnimName)
        {
            case "dumbbellfly":
            case "calfraise":
            case "barbelllunges":
            case "dumbbellpress":
                {
                    nextWeight = 5; weightLimit = 120; halfStepLimit = 75;
                    // Set before the cap below, so maxWeight always keeps the exercise's fixed
                    // limit, not the user's weight.
                    MainScriptReference.instance.animHandler.maxWeight = weightLimit;
                    float increment = nextWeight; userWeight = float.Parse(GameManager.instance.checkUserPotential.weight);

                    if (userWeight < weightLimit)
                    { weightLimit = userWeight; }

                    // Above halfStepLimit the step is halved. Example for dumbbellfly with a user
                    // weight of 100: 5..75 in steps of 5 (15 items), then 77.5..100 in steps of
                    // 2.5 (9 items).
                    if (halfStepLimit != null && weightLimit <= halfStepLimit)
                    {
                        // Truncation drops any partial step: a user weight of 52 gives count 10,
                        // so the list is 5..50.
                        count = (int)(weightLimit / increment);

                        for (int i = 0; i < count; i++)
                        {
                            weights.Enqueue(nextWeight);
                            nextWeight = nextWeight + increment;
                        }

                        ShowWeightedScrollW(weights);
                    }
                    else
                    {
                        // The cast unwraps the nullable quotient: 75 / 5 gives 15 items, 5..75,
                        // and leaves nextWeight at 80 when the loop ends.
                        count = (int)(halfStepLimit / increment);
                        for (int i = 0; i < count; i++)
                        {
                            weights.Enqueue(nextWeight);
                            nextWeight = nextWeight + increment;
                        }
                        // Steps back to the last value already enqueued, which is halfStepLimit
                        // itself, so the finer steps start right after it and it is not repeated.
                        nextWeight = nextWeight - increment;
                        increment = increment / 2;
                        // halfStepLimit is a float?, so this arithmetic is lifted. The cast to int
                        // unwraps it, and halfStepLimit is always non-null in this case.
                        int halfStepCount = (int)(((weightLimit - halfStepLimit) / increment));
                        for (int i = 0; i < halfStepCount; i++)
                        {
                            // Adds before enqueuing, so the first fine value is 77.5. Uncapped,
                            // the limit 120 gives (120 - 75) / 2.5 = 18 items, 77.5..120.
                            nextWeight = nextWeight + increment;
                            weights.Enqueue(nextWeight);
                        }

                        ShowWeightedScrollW(weights);
                    }
                }

                break;

            case "benchpress":
            case "deadlift":
            case "legpress":
                {
                    // The list starts at 10 but moves in steps of 5. Example with a user weight of
                    // 250: stepCount = 250/5 - 1 = 49 items, 10..250, so the last value equals the
                    // limit.
                    nextWeight = 10; weightLimit = 250;
                    MainScriptReference.instance.animHandler.maxWeight = weightLimit;
                    // The step is half the start value, 5, so the list begins two steps above
                    // zero.
                    float increment = nextWeight / 2; userWeight = float.Parse(GameManager.instance.checkUserPotential.weight);

                    if (userWeight < weightLimit)
                    { weightLimit = userWeight; }

                    // The minus one makes up for starting at two steps (nextWeight = 2 ×
                    // increment) rather than one, so the last value lands on weightLimit instead
                    // of one step past it.
                    int stepCount = (int)(weightLimit / increment) - 1;
                    for (int i = 0; i < stepCount; i++)
                    {
                        weights.Enqueue(nextWeight);
                        nextWeight = nextWeight + increment;
                    }
                    ShowWeightedScrollW(weights);
                }

                break;

            case "dumbbellcurl":
                {
                    // Steps of 2.5 from 5 all the way, with no finer band. A user weight of 40
                    // gives 40 / 2.5 - 1 = 15 items, 5..40; uncapped, 85 / 2.5 - 1 = 33 items,
                    // 5..85.
                    nextWeight = 5;
                    weightLimit = 85;
                    MainScriptReference.instance.animHandler.maxWeight = weightLimit;
                    userWeight = float.Parse(GameManager.instance.checkUserPotential.weight);
                    if (userWeight < weightLimit)
                    { weightLimit = userWeight; }
                    float increment = nextWeight / 2;

                    int stepCount = (int)(weightLimit / increment) - 1;
                    for (int i = 0; i < stepCount; i++)
                    {
                        weights.Enqueue(nextWeight);
                        nextWeight = nextWeight + increment;
                    }
                    ShowWeightedScrollW(weights);
                }

                break;

            case "barbellcurl":
            case "barbellbentoverrow":
                {
                    nextWeight = 10; weightLimit = 65; halfStepLimit = 45;
                    MainScriptReference.instance.animHandler.maxWeight = weightLimit;
                    // Starts at 10 with step 5 up to halfStepLimit 45 (stepCount = 45/5 - 1 = 8 items:
                    // 10..45). Past that, the step is 2.5 up to the capped limit: with 65, that
                    // gives 8 more items, 47.5..65.
                    float increment = nextWeight / 2; userWeight = float.Parse(GameManager.instance.checkUserPotential.weight);

                    if (userWeight < weightLimit)
                    { weightLimit = userWeight; }

                    // At or below 45 only the coarse step is used: a user weight of 30 gives 30 /
                    // 5 - 1 = 5 items, 10..30.
                    if (halfStepLimit != null && weightLimit <= halfStepLimit)
                    {
                        int stepCount = (int)(weightLimit / increment) - 1;
                        for (int i = 0; i < stepCount; i++)
                        {
                            weights.Enqueue(nextWeight);
                            nextWeight = nextWeight + increment;
                        }
                        ShowWeightedScrollW(weights);
                    }
                    else
                    {
                        // The loop leaves nextWeight at 50, and the step back below returns it to
                        // 45, the last value already in the queue.
                        int stepCount = (int)(halfStepLimit / increment) - 1;
                        for (int i = 0; i < stepCount; i++)
                        {
                            weights.Enqueue(nextWeight);
                            nextWeight = nextWeight + increment;
                        }
                        nextWeight = nextWeight - increment;
                        increment = increment / 2;
                        int halfStepCount = (int)(((weightLimit - halfStepLimit) / increment));
                        for (int i = 0; i < halfStepCount; i++)
                        {
                            nextWeight = nextWeight + increment;
                            weights.Enqueue(nextWeight);
                        }

                        ShowWeightedScrollW(weights);
                    }
                }

                break;

            case "overheadextension":
                // This case has no braces, so its locals belong to the whole switch block; a local
                // named increment here would clash with the increment declared in the braced
                // cases, hence increment1.
                nextWeight = 5; weightLimit = 60;
                MainScriptReference.instance.animHandler.maxWeight = weightLimit; halfStepLimit = 40;
                float increment1 = nextWeight; userWeight = float.Parse(GameManager.instance.checkUserPotential.weight);

                if (userWeight < weightLimit)
                { weightLimit = userWeight; }

                // Steps of 5 from 5 up to 40, then 2.5 up to a limit of at most 60. With 60: 8
                // items 5..40, then (60 - 40) / 2.5 = 8 items 42.5..60; a user weight of 30 gives
                // 6 items, 5..30.
                if (halfStepLimit != null && weightLimit <= halfStepLimit)
                {
                    int stepCount = (int)(weightLimit / increment1);
                    for (int i = 0; i < stepCount; i++)
                    {
                        weights.Enqueue(nextWeight);
                        nextWeight = nextWeight + increment1;
                    }
                    ShowWeightedScrollW(weights);
                }
                else
                {
                    int stepCount = (int)(((halfStepLimit) / increment1));
                    for (int i = 0; i < stepCount; i++)
                    {
                        weights.Enqueue(nextWeight);
                        nextWeight = nextWeight + increment1;
                    }
                    nextWeight = nextWeight - increment1;
                    increment1 = increment1 / 2;
                    // halfStepLimit was set to 40 just above, so reading Value here cannot throw.
                    int halfStepCount = (int)(((weightLimit - halfStepLimit.Value)) / increment1);
                    for (int i = 0; i < halfStepCount; i++)
                    {
                        nextWeight = nextWeight + increment1;
                        weights.Enqueue(nextWeight);
                    }

                    ShowWeightedScrollW(weights);
                }

                break;
    	}
    }
    
    /// <summary>
    /// Turns the exe_name at the 1-based position value into a display name. A name not listed
    /// gives an empty string, and a value outside 1..Count throws ArgumentOutOfRangeException.
    /// </summary>
    internal string ExerciseNameFormatter(int value)
    {
        string displayName = string.Empty;
        switch (GameManager.instance.getExerciseNameEntityList[value - 1].exe_name)
        {
            case "pushup": { displayName = "Push Up"; break; }
            case "diamondpushup": { displayName = "Diamond Push Up"; break; }
            case "dumbbellfly": { displayName = "Dumbbell Fly"; break; }
            case "dumbbellpress": { displayName = "Dumbbell Press"; break; }
            case "benchpress": { displayName = "Bench Press"; break; }
            case "hanginglegraise": { displayName = "Hanging Leg Raise"; break; }
            case "abcrunch": { displayName = "Ab Crunch"; break; }
            case "barbellcurl": { displayName = "Barbell Curl"; break; }
            case "freesquat": { displayName = "Free Squat"; break; }
            case "run": { displayName = "Run"; break; }
            case "legpress": { displayName = "Leg Press"; break; }
            case "pullup": { displayName = "Pull Up"; break; }
            case "overheadextension": { displayName = "Overhead Extension"; break; }
            case "barbellbentoverrow": { displayName = "Bent-over Row"; break; }
            case "calfraise": { displayName = "Calf Raise"; break; }
            case "deadlift": { displayName = "Dead Lift"; break; }
            case "jog": { displayName = "Jog"; break; }
            case "sprint": { displayName = "Sprint"; break; }
            case "barbelllunges": { displayName = "Barbell Lunges"; break; }
            case "dumbbellcurl": { displayName = "Dumbbell Curl"; break; }
            case "Cardio": { displayName = "Cardio"; break; }
        }

        return displayName;    
    }    

    /// <summary>
    /// Opens the muscle popup, hides the swipe area and anchor, and adds one grid item per entry in
    /// GameManager's exercise list.
    /// </summary>
    public void CreateItems()
    {
        GameManager.instance.ActivatePopUp( SelectMusclePopUp );
        
        MainScriptReference.instance.trainScreenHandler.swipeContainer.SetActive(false);
        // Reset before the items are added and again after the loop, so the scroll view and grid
        // lay out the new children from the start position.
        gridExerciseName.transform.GetComponentInParent<UIScrollView>().ResetPosition();
        gridExerciseName.GetComponent<UIGrid>().Reposition();
        MainScriptReference.instance.Anchor.SetActive(false);

        // Runs from 1 because ExerciseNameFormatter takes a 1-based position; the same i is the
        // sort index passed to AddChild.
        for (int i = 1; i <= GameManager.instance.getExerciseNameEntityList.Count; i++)
        {

            GameObject obj = Instantiate(gridItem) as GameObject;
            gridExerciseName.transform.position = Vector3.zero;
            gridExerciseName.GetComponent<UIGrid>().AddChild(obj.transform, i);
            obj.transform.parent = gridExerciseName.transform;
            obj.transform.localScale = gridItem.transform.localScale;
            UILabel objText = obj.GetComponentInChildren<UILabel>();

            // The object's name keeps the raw exe_name, while its label shows the formatted
            // display name.
            obj.name = GameManager.instance.getExerciseNameEntityList[i - 1].exe_name;
            objText.text = ExerciseNameFormatter(i);
        }


        gridExerciseName.transform.GetComponentInParent<UIScrollView>().ResetPosition();
        gridExerciseName.GetComponent<UIGrid>().Reposition();
    }
    
    /// <summary>
    /// Builds the repetition choices 1..N, where N is the user's repetition value. If N is 0 or
    /// less, the grid stays empty and repCount is 0.
    /// </summary>
    public void ShowNonWeightedScroll()
    {
        
        // DestroyItems empties every grid, including the exercise grid and GameManager's exercise
        // list when that grid has items.
        DestroyItems();

        // int.Parse throws FormatException if the stored repetition value is not a whole number.
        int movementRep = int.Parse(GameManager.instance.checkUserPotential.repetition);

        for (int i = 1; i <= movementRep; i++)
        {
            GameObject obj = Instantiate(gridItemRep) as GameObject;
            gridRep.transform.position = Vector3.zero;
            gridRep.GetComponent<UIGrid>().AddChild(obj.transform, i);
            obj.transform.parent = gridRep.transform;
            obj.transform.localScale = gridItemRep.transform.localScale;
            obj.name = i.ToString();
            UILabel objText = obj.GetComponentInChildren<UILabel>();
            objText.text = i.ToString(); 
        }
        // The centering component is added anew each time; DestroyItems removes it together with
        // the items.
        gridRep.AddComponent<UICenterOnChild>();
        gridRep.GetComponent<UIGrid>().repositionNow = true;

        // Reads the centered child right away to seed repCount, so Train works even if the user
        // never drags. Drags then update the value; with no centered child it is 0.
        GameObject centeredRep = gridRep.GetComponent<UICenterOnChild>().centeredObject;
        repCount = centeredRep != null ? int.Parse(centeredRep.name) : 0;
        NW_repScroll.ResetPosition();

        // Removed first, so the handler is subscribed once however often the scroll is shown.
        NW_repScroll.onDragFinished -= RegisterDragNW;
        NW_repScroll.onDragFinished += RegisterDragNW;
    }

    /// <summary>
    /// Runs after each drag on the repetition scroll and parses the centered item's name, which
    /// ShowNonWeightedScroll set to its number.
    /// </summary>
    private void RegisterDragNW()
    {
        repCount = (int.Parse(gridRep.GetComponent<UICenterOnChild>().centeredObject.name));
        
    }
    
    /// <summary>
    /// Adds one item per queued weight to the weight grid, emptying the queue. The grid is not
    /// cleared here; DestroyItems does that.
    /// </summary>
    public void ShowWeightedScrollW(Queue<float> queueFloat)
    {
        
        // Read once before the loop because each Dequeue shrinks the queue; a loop on the live
        // Count would stop halfway, after 12 of 24 items.
        int count = queueFloat.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(gridItemRep) as GameObject;
            gridWeight.transform.position = Vector3.zero;
            gridWeight.GetComponent<UIGrid>().AddChild(obj.transform, i);
            obj.transform.parent = gridWeight.transform;
            obj.transform.localScale = gridItemRep.transform.localScale;

            // The item name is the float's text, so 77.5 becomes "77.5" under the current culture.
            obj.name = (queueFloat.Dequeue()).ToString();
            UILabel objText = obj.GetComponentInChildren<UILabel>();
            objText.text = (obj.name);
        }
        gridWeight.AddComponent<UICenterOnChild>();
        gridWeight.GetComponent<UIGrid>().repositionNow = true;
        // The weight is read back by parsing the item name, so it round-trips through ToString and
        // float.Parse under the same culture. With no weight item it is 0.
        GameObject centeredWeight = gridWeight.GetComponent<UICenterOnChild>().centeredObject;
        weightCount = centeredWeight != null ? float.Parse(centeredWeight.name) : 0;
        W_weightScroll.ResetPosition();

        W_weightScroll.onDragFinished -= RegisterDragW;
        W_weightScroll.onDragFinished += RegisterDragW;
    }

    /// <summary>
    /// Runs after each drag on the weight scroll and parses the centered item's name back to a
    /// float.
    /// </summary>
    private void RegisterDragW()
    {
        weightCount = float.Parse(gridWeight.GetComponent<UICenterOnChild>().centeredObject.name);
    }
    
    /// <summary>
    /// Builds the repetition list for weighted exercises in its own grid. Its DestroyItems call
    /// also removes the weight items, while weightCount keeps the weight chosen before.
    /// </summary>
    public void ShowWeightedScrollR()
    {
        DestroyItems();

        int movementRep = int.Parse(GameManager.instance.checkUserPotential.repetition);

        for (int i = 1; i <= movementRep; i++)
        {
            
            GameObject obj = Instantiate(gridItemRep) as GameObject;
            gridWeightRep.transform.position = Vector3.zero;
            gridWeightRep.GetComponent<UIGrid>().AddChild(obj.transform, i);
            obj.transform.parent = gridWeightRep.transform;
            obj.transform.localScale = gridItemRep.transform.localScale;
            obj.name = i.ToString();
            UILabel objText = obj.GetComponentInChildren<UILabel>();
            objText.text = i.ToString();            
        }
        gridWeightRep.AddComponent<UICenterOnChild>();
        gridWeightRep.GetComponent<UIGrid>().repositionNow = true;

        GameObject centeredWeightRep = gridWeightRep.GetComponent<UICenterOnChild>().centeredObject;
        repCount = centeredWeightRep != null ? int.Parse(centeredWeightRep.name) : 0;
        W_repScroll.ResetPosition();

        W_repScroll.onDragFinished -= RegisterDragR;
        W_repScroll.onDragFinished += RegisterDragR;
    }

    /// <summary>
    /// Runs after each drag on the weighted repetition scroll and parses the centered item's name.
    /// </summary>
    private void RegisterDragR()
    {
        repCount = (int.Parse(gridWeightRep.GetComponent<UICenterOnChild>().centeredObject.name));
    }

    /// <summary>
    /// Empties the four grids. Unity's Destroy takes effect at the end of the frame, so childCount
    /// stays fixed during each loop and GetChild(i) visits every child once.
    /// </summary>
    public void DestroyItems()
    {
        if (gridExerciseName.transform.childCount > 0)
        {
            for (int i = 0; i < gridExerciseName.transform.childCount; i++)
            {
                gridExerciseName.GetComponent<UIGrid>().GetChildList().Remove(gridExerciseName.transform.GetChild(i).transform);
                Destroy(gridExerciseName.transform.GetChild(i).gameObject);
                // Inside the loop, so it runs once per child; clearing an already empty list
                // changes nothing, so the result matches a single clear.
                GameManager.instance.getExerciseNameEntityList.Clear();
            }
        }

        if (gridRep.transform.childCount > 0)
        {
            for (int i = 0; i < gridRep.transform.childCount; i++)
            {
                Destroy(gridRep.transform.GetChild(i).gameObject);
                Destroy(gridRep.GetComponent<UICenterOnChild>());
            }
            gridRep.GetComponent<UIGrid>().GetChildList().Release();
        }

        if (gridWeight.transform.childCount > 0)
        {
            for (int i = 0; i < gridWeight.transform.childCount; i++)
            {
                Destroy(gridWeight.transform.GetChild(i).gameObject);
                Destroy(gridWeight.GetComponent<UICenterOnChild>());
            }

            gridWeight.GetComponent<UIGrid>().GetChildList().Release();
        }


        if (gridWeightRep.transform.childCount > 0)
        {
            for (int i = 0; i < gridWeightRep.transform.childCount; i++)
            {
                Destroy(gridWeightRep.transform.GetChild(i).gameObject);
                Destroy(gridWeightRep.GetComponent<UICenterOnChild>());

            }
            gridWeightRep.GetComponent<UIGrid>().GetChildList().Release();
        }


    }


    /// <summary>
    /// Plays the current animation for repCount repetitions, hides every popup and front figure,
    /// and sends the user id, exercise id, type and repetitions with an empty weight.
    /// </summary>
    public void OnTrainPressedRep()
    {     
        if (repCount != null)
        {
            MainScriptReference.instance.animHandler.SetAnimation((int)repCount, GameManager.instance.AnimName);
            MainScriptReference.instance.Anchor.SetActive(true);
            MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(false));
            GameManager.instance.DeactivatePopUp(cardioPopUp, SelectMusclePopUp, selectRepPopUp, selectWeightPopUpW, selectWeightPopUpR);

            // Concatenating with string.Empty turns the int into its decimal text, so 12
            // repetitions are sent as "12".
            WebServiceManager.instance.CallAddUserZymInfo(GameManager.instance.checkUserPotential.id, exe_id, exe_type, (string.Empty + repCount), string.Empty);
        }
    }

    /// <summary>
    /// Same as OnTrainPressedRep, but it also needs a weight and sends weightCount as text, such as
    /// "77.5".
    /// </summary>
    public void OnTrainPressedWeight()
    {
        if (repCount != null && weightCount != null)
        {
            MainScriptReference.instance.animHandler.SetAnimation((int)repCount, GameManager.instance.AnimName);
            MainScriptReference.instance.Anchor.SetActive(true);
            MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(false));
			GameManager.instance.DeactivatePopUp(cardioPopUp, SelectMusclePopUp, selectRepPopUp, selectWeightPopUpW, selectWeightPopUpR);
           
			WebServiceManager.instance.CallAddUserZymInfo(GameManager.instance.checkUserPotential.id, exe_id, exe_type, (string.Empty + repCount), (string.Empty + weightCount));
        }
    }

    /// <summary>
    /// Plays the cardio animation once and sends the first cardio entry whose exe_name contains
    /// exerName, with "0" as the user id and "1" as the count. With no matching entry the animation
    /// still plays but nothing is sent.
    /// </summary>
    public void OnTrainPressedCardio()
    {
        if (exerName != null)
        {
            MainScriptReference.instance.animHandler.SetAnimation(1, GameManager.instance.AnimName);
            MainScriptReference.instance.Anchor.SetActive(true);
            MainScriptReference.instance.front.ForEach(x => x.gameObject.SetActive(false));
            GameManager.instance.DeactivatePopUp(cardioPopUp, SelectMusclePopUp, selectRepPopUp, selectWeightPopUpW, selectWeightPopUpR);
            for (int i = 0; i < GameManager.instance.getCardioEExerciseNameEntityList.Count; i++)
            {
                // Contains matches a substring, so exerName "run" also matches any longer name
                // that includes "run".
                if (GameManager.instance.getCardioEExerciseNameEntityList[i].exe_name.Contains(exerName))
                {
                    WebServiceManager.instance.CallAddUserZymInfo("0", GameManager.instance.getCardioEExerciseNameEntityList[i].exe_id, GameManager.instance.getCardioEExerciseNameEntityList[i].type, "1", string.Empty);
                    break;
                }
            }            
        }
    }


    /// <summary>
    /// Moves from the weight step to the repetition step: swaps the weight popup for the repetition
    /// popup and builds the repetition list.
    /// </summary>
    public void OnSelectPressedWeight()
    {
        GameManager.instance.DeactivatePopUp(selectWeightPopUpW);
        GameManager.instance.ActivatePopUp(selectWeightPopUpR);
        ShowWeightedScrollR();
    }
}
