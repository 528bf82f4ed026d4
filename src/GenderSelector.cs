/*
 * Switches between male and female preview objects and records the choice as "M" or "F" on both
 * GameManager.instance.gender and UserInfoDetailC.user_gender. The button for the current choice
 * is disabled, so only the other one can be pressed. SkinPanel hides both previews before opening
 * the "Skin Panel" panel.
 */
using UnityEngine;

public class GenderSelector : MonoBehaviour
{
    public GameObject male;
    public GameObject female;
    public UIButton maleBtn;
    public UIButton femaleBtn;

    void Start()
    {
        // MaleSelected also plays the fader, so the fader runs at startup as well.
        MaleSelected();
    }
    public void FemaleSelected()
    {
        LoginScriptReference.instance.fader.PlayForward();
        GameManager.instance.gender = "F";
        UserInfoDetailC.user_gender = "F";
        female.SetActive(true);
        male.SetActive(false);
        // Disabling the chosen button and forcing its visual state keeps the two buttons acting as
        // a pair, with exactly one of them pressable.
        femaleBtn.enabled = false;
        maleBtn.enabled = true;
        femaleBtn.SetState(UIButtonColor.State.Disabled, true);
        maleBtn.SetState(UIButtonColor.State.Normal, true);
    }

    public void MaleSelected()
    {
        LoginScriptReference.instance.fader.PlayForward();
        GameManager.instance.gender = "M";
        UserInfoDetailC.user_gender = "M";
        male.SetActive(true);
        female.SetActive(false);
        maleBtn.enabled = false;
        femaleBtn.enabled = true;
        maleBtn.state = UIButtonColor.State.Disabled;
        maleBtn.SetState(UIButtonColor.State.Disabled,true);
        femaleBtn.SetState(UIButtonColor.State.Normal,true);
    }

    public void SkinPanel()
    {
        male.SetActive(false);
        female.SetActive(false);
        LoginScriptReference.instance.fader.PlayForward();
        PanelEnablerLogin.instance.PanelEnabler("Skin Panel");
    }
}
