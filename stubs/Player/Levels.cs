// Stand-in for the Unity player's scenes 0 (Loading), 1 (Login) and 2 (Create account / Forgot password).
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static void Level0()
	{
		GameObject ui = Go("UI Root", null, typeof(UIRoot));
		Go("Camera", ui, typeof(Camera), typeof(UICamera));
		GameObject loading = Go("Loading", ui, typeof(UIPanel), typeof(Loading));
		Label(loading, "LoadingLabel", "Loading...");
		Go("IntroSceneManager", null, typeof(IntroSceneManager));
		Go("InternetStatus", null, typeof(InternetStatus));
		BaseManager bm = Get<BaseManager>(Go("BaseManager", null, typeof(BaseManager)));
		// Placeholder sounds: no audio files ship here.
		foreach (FieldInfo f in typeof(BaseManager).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(bm, new AudioClip { name = f.Name });
		bm.fadeClip = new AnimationClip { name = "fadeClip" };
		WireAll();
	}

	/// <summary>The UI Root with the NGUI camera as child 0 and the login scripts every login level has.</summary>
	static GameObject LoginRoot(out LoginScriptReference refs)
	{
		GameObject ui = Go("UI Root", null, typeof(UIRoot));
		GameObject cam = Go("Camera", ui, typeof(Camera), typeof(UICamera));
		// PanelEnablerLogin destroys its object when disabled, so it gets one of its own.
		Go("PanelManager", null, typeof(PanelEnablerLogin));
		refs = Get<LoginScriptReference>(Go("LoginScriptReference", null, typeof(LoginScriptReference)));
		refs.loginCam = Get<UICamera>(cam);
		return ui;
	}

	static void Level1()
	{
		LoginScriptReference refs;
		GameObject ui = LoginRoot(out refs);
		GameObject login = Go("Login Screen", ui, typeof(UIPanel), typeof(LoginHandlerScript));
		GameObject fb = Go("FacebookBtn", login, typeof(FacebookHandler));
		WireAll();
		Lay(Get<LoginHandlerScript>(login), "-: LogIn CreateAccount ForgotPassword");
		Button(fb, Get<FacebookHandler>(fb), "LoginBtnPressed", null);
	}

	static void Level2()
	{
		LoginScriptReference refs;
		GameObject ui = LoginRoot(out refs);
		// Every panel is saved hidden: LoginHandlerScript.Start shows the first one.
		Func<string, string, GameObject> panel = (name, script) => {
			GameObject p = Go(name, ui, typeof(UIPanel));
			if (script != null) Add(p, script);
			p.SetActive(false);
			return p;
		};
		GameObject champ = panel("Name Your Champion Panel", "NameUrChampScript");
		GameObject gender = panel("Gender Panel", "GenderSelector");
		GameObject skin = panel("Skin Panel", "SkinSelector");
		GameObject face = panel("Face Type", "SelectFaceScreenScript");
		GameObject create = panel("Create Account", "CreateAccountScript");
		GameObject forgot = panel("Forgot Password Screen", "ForgotPassWordScript");
		string[] tutorials = { "1", "2", "3", "5", "6", "7", "8", "10" };
		foreach (string n in tutorials) panel("Tutorial" + n, null);
		// Hosts the Tutorial handlers and picks the first panel; no fields are used here.
		LoginHandlerScript handler = Get<LoginHandlerScript>(Go("LoginHandler", null, typeof(LoginHandlerScript)));

		SkinSelector skins = Get<SkinSelector>(skin);
		foreach (string n in "LightCharMSprite MidCharMSprite DarkCharMSprite CharFLight CharFMid CharFDark".Split(' '))
			skins.Panels.Add(Hidden(Go(n, skin)));
		// One face scroll per gender and skin tone, centred on its children 0..2.
		SelectFaceScreenScript faces = Get<SelectFaceScreenScript>(face);
		faces.scrollViewMale = new UIScrollView[3];
		faces.scrollViewFemale = new UIScrollView[3];
		string[] tones = { "Light", "Mid", "Dark" };
		for (int i = 0; i < 6; i++) {
			GameObject view = Go((i < 3 ? "Male" : "Female") + tones[i % 3] + "Faces", face, typeof(UIScrollView), typeof(UICenterOnChild));
			for (int k = 1; k <= 3; k++) Go("Face" + k, view, typeof(UIDragScrollView));
			(i < 3 ? faces.scrollViewMale : faces.scrollViewFemale)[i % 3] = Get<UIScrollView>(view);
		}
		WireAll("LoginHandlerScript");
		Lay(Get<NameUrChampScript>(champ), "-: userName invalid taken OnContinue@Continue");
		Lay(Get<GenderSelector>(gender), "-: MaleSelected@maleBtn FemaleSelected@femaleBtn SkinPanel@Continue");
		Lay(skins, "-: SkinSelectionLight@Light SkinSelectionMid@Mid SkinSelectionDark@Dark Continue");
		Lay(faces, "-: OnClickContinue@Continue");
		Lay(Get<CreateAccountScript>(create), "-: email password Continue");
		Lay(Get<ForgotPassWordScript>(forgot), "-: email username OnSubmit@Submit; Confirm: OnCloseConfirm@Close; Unable: OnCloseUnable@Close");
		foreach (string n in tutorials) Lay(handler, "Tutorial" + n + ": Tutorial" + n + "@Next");
	}
}
