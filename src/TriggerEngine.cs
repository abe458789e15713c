/*
 * Routes UI button taps through one shared 100 ms debounce, then passes each accepted tap to a
 * singleton manager. Every public method reads the clock as the second of the minute times 1000
 * plus the milliseconds, a value from 0 to 59999. It compares that value with pastTime, which all
 * handlers share, so an accepted tap on any button blocks taps on every button for the next 100
 * ms. An accepted tap stores the new time first, then usually plays the decision sound through
 * UISEPlayer and calls one StatusEngine, BookManager, ShopPopupManager or menu method. A rejected
 * tap leaves pastTime unchanged and does nothing.
 */
using UnityEngine;


/// <summary>
/// The only state is the two int fields below; every handler is a public, parameterless void method
/// that reads and writes the same pastTime.
/// </summary>
public class TriggerEngine : MonoBehaviour {

	/// <summary>
	/// Minimum gap in milliseconds between accepted taps; the test is greater-or-equal, so a gap of
	/// exactly 100 ms is accepted.
	/// </summary>
	private int allowTime = 100;
    /// <summary>
    /// Position within the current minute of the last accepted tap, in milliseconds from 0 to
    /// 59999. The initializer runs when the component is created, so a tap less than 100 ms after
    /// creation, within the same minute, is rejected like a repeat.
    /// </summary>
    private int pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
    /// <summary>
    /// Adds experience on each accepted tap without playing a sound, unlike the Assign and Rerick
    /// handlers.
    /// </summary>
    public void TapGetExp(){
		// Example: pastTime is 12000, meaning 12.000 s. A tap at 12.080 gives 80, fails both
		// branches and is ignored. A tap at 12.150 gives 150, is accepted, and moves pastTime to
		// 12150.
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			// The time is stored before the manager call, so any handler reached again during that
			// call is already gated.
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<StatusEngine>.Instance.AddNowExp();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			// A negative difference means the minute rolled over since the last accepted tap. For
			// pastTime 59950 and a tap at second 0, 30 ms, the difference is 30 - 59950 = -59920,
			// so the tap is accepted and pastTime restarts at 30. This branch accepts the tap
			// however little real time has passed.
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<StatusEngine>.Instance.AddNowExp();
		}
    }

	/// <summary>
	/// Forwards an accepted tap to BookManager with no sound.
	/// </summary>
	public void BookCall (){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			// The book button uses the same gate as every other handler, so a book press right
			// after an accepted stat tap can be dropped.
			Singleton<BookManager>.Instance.EXPBookBtnPush();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			// Same rollover case as in TapGetExp. Each handler repeats its action in both
			// branches, so a change to one branch must be copied to the other.
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<BookManager>.Instance.EXPBookBtnPush();
		}
	}

	/// <summary>
	/// The decision sound plays before the stat assignment, so it is heard on every accepted tap,
	/// whatever AssignHp1 then does.
	/// </summary>
	public void TapAssignHp1(){
		// Taps every 50 ms starting at 0 are accepted at 0, 100, 200 and so on, because the
		// rejected taps at 50 and 150 never move pastTime.
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignHp1();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignHp1();
		}
	}

	/// <summary>
	/// Same gate and sound as TapAssignHp1, forwarding to AssignHp10. The Hp, Atk, Def and Spd
	/// handlers differ only in the StatusEngine method they call.
	/// </summary>
	public void TapAssignHp10(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignHp10();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignHp10();
		}
	}

	/// <summary>
	/// Hp100 variant; only the StatusEngine call differs from Hp1 and Hp10.
	/// </summary>
	public void TapAssignHp100(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignHp100();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignHp100();
		}
	}

	/// <summary>
	/// The Atk handlers follow the same order as the Hp handlers: the gate, then the sound, then
	/// the StatusEngine call.
	/// </summary>
	public void TapAssignAtk1(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignAtk1();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignAtk1();
		}
	}

	public void TapAssignAtk10(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignAtk10();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignAtk10();
		}
	}

	public void TapAssignAtk100(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignAtk100();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignAtk100();
		}
	}

	/// <summary>
	/// Def handlers use the same pattern, calling AssignDef1, AssignDef10 and AssignDef100.
	/// </summary>
	public void TapAssignDef1(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignDef1();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignDef1();
		}
	}

	public void TapAssignDef10(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignDef10();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignDef10();
		}
	}

	public void TapAssignDef100(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignDef100();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignDef100();
		}
	}

	/// <summary>
	/// Spd handlers use the same pattern, calling the AssignSpd methods.
	/// </summary>
	public void TapAssignSpd1(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignSpd1();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignSpd1();
		}
	}

	public void TapAssignSpd10(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignSpd10();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignSpd10();
		}
	}

	public void TapAssignSpd100(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignSpd100();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.AssignSpd100();
		}
	}

	/// <summary>
	/// Each TapRerickNBuy handler plays the decision sound and then calls the matching StatusEngine
	/// buy method. The sound plays on every accepted tap, before the buy call runs.
	/// </summary>
	public void TapRerick1Buy(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick1Buy();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick1Buy();
		}
	}

	public void TapRerick2Buy(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick2Buy();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick2Buy();
		}
	}

	public void TapRerick3Buy(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick3Buy();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick3Buy();
		}
	}

	public void TapRerick4Buy(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick4Buy();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick4Buy();
		}
	}

	public void TapRerick5Buy(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick5Buy();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<StatusEngine>.Instance.Rerick5Buy();
		}
	}

	/// <summary>
	/// The shop popup handlers skip the sound and pass the accepted tap straight to
	/// ShopPopupManager.
	/// </summary>
	public void ShopPopUpView2(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<ShopPopupManager>.Instance.ShopPopUpView2();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<ShopPopupManager>.Instance.ShopPopUpView2();
		}
	}

	/// <summary>
	/// Like ShopPopUpView2, this handler still shares pastTime, so opening one popup gates the
	/// other popup buttons for 100 ms.
	/// </summary>
	public void ShopPopUpView3(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<ShopPopupManager>.Instance.ShopPopUpView3();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<ShopPopupManager>.Instance.ShopPopUpView3();
		}
	}

	public void ShopPopUpView4(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<ShopPopupManager>.Instance.ShopPopUpView4();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<ShopPopupManager>.Instance.ShopPopUpView4();
		}
	}

	public void ShopPopUpView5(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<ShopPopupManager>.Instance.ShopPopUpView5();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<ShopPopupManager>.Instance.ShopPopUpView5();
		}
	}

	/// <summary>
	/// Opens the menu in a fixed order: it plays the sound, activates SceneManager's ExpMenuObj,
	/// then calls SECotrol and BGMCotrol on MenuButtonEngine.
	/// </summary>
	public void MenuCall(){
		if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime >= allowTime){
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			// ExpMenuObj is switched on before the two MenuButtonEngine calls, so those calls run
			// with the menu already active.
			Singleton<SceneManager>.Instance.ExpMenuObj.SetActive(true);
			Singleton<MenuButtonEngine>.Instance.SECotrol();
			Singleton<MenuButtonEngine>.Instance.BGMCotrol();
		}else if(System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond - pastTime <0){
			// Same steps as above for the rollover case; both branches must be edited together
			// when the menu steps change.
			pastTime = System.DateTime.Now.Second*1000 + System.DateTime.Now.Millisecond;
			Singleton<UISEPlayer>.Instance.DecisionSEPlay();
			Singleton<SceneManager>.Instance.ExpMenuObj.SetActive(true);
			Singleton<MenuButtonEngine>.Instance.SECotrol();
			Singleton<MenuButtonEngine>.Instance.BGMCotrol();
		}
	}
}
