/*
 * Keeps a book of dead monsters with room for 50 entries and pages through it nine entries at a
 * time. BookRecord writes one entry per death into parallel arrays indexed by slot and saves them.
 * Past 50 deaths it shifts the older entries down so that the newest sits in slot 50. MakeBooklist
 * fills nine list rows from slot BookID downward, and BookListNext and BookListPrev move BookID by
 * nine. The nine tap handlers open the detail view of a row's slot through BookCaram, so the list
 * must be built before a row is tapped.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookManager : Singleton<BookManager>
{

	public int BookID;
	// 0番〜50番
	public int[] BookNum = new int[51];//討伐番号
	public string[] BookListText = new string[51];//リストボタン書き出し用
	public string[] BookInfoText = new string[51];//ステータス用
	public string[] BookAboutText = new string[51];//メッセージ書き出し用
	public string[] ListMonsterID = new string[51];//詳細アイコン用
	
	public GameObject EXPBookBtn;
	/// <summary>
	/// Row counter used by MakeBooklist. It always equals the loop index, 1 to 9.
	/// </summary>
	int count = 0;
	
	[SerializeField]
	private GameObject BookBtnObj;
	
	[SerializeField]
	public Image MonsterBookInfoIcon;
	[SerializeField]
	private GameObject NextBtnObj;
	[SerializeField]
	private GameObject PrevBtnObj;
	/// <summary>
	/// Number of pages moved back from the newest entries, nine slots per page. CloseBookList uses
	/// it to undo the moves.
	/// </summary>
	private int PageNum;

	public Text BookInfoNum;
	public Text BookInfo;
	public Text BookInfoName;
	public Text BookAbout;
	
	/// <summary>
	/// Slot number shown in each list row, for rows 1 to 9; index 0 is not used. MakeBooklist fills
	/// it and BookInfoData reads it.
	/// </summary>
	private int[] BookCaram = new int[10];
	
	[SerializeField]//ボタン書き出し
	private Text[] BookListViewNum = new Text[10];
	[SerializeField]
	private Text[] BookListViewText = new Text[10];
	
	[SerializeField]//削除用
	private GameObject[] BookListWinObj = new GameObject[10];

	[SerializeField]
	public Image[] MonsterBookIcon = new Image[10];

	/// <summary>
	/// The row, 1 to 9, that was tapped last. The BookListNTap handlers set it.
	/// </summary>
	public int ListTap;
	public GameObject BookCanvas;
	public GameObject BookEXPCanvas;

	public void BookButtonView(){
		// The book button appears only once at least one monster has died.
		if(Singleton<StatusEngine>.Instance.DeadMonsterCount >= 1){
			BookBtnObj.SetActive(true);
		}else{
			BookBtnObj.SetActive(false);
		}
	}
	
	public void BookRecord(){
		//データ繰り上げ感のかいか
		if(Singleton<StatusEngine>.Instance.DeadMonsterCount > 50){
			for(int i = 1; i <= 49; i++){
				Singleton<BookManager>.Instance.BookNum[i] = BookNum[i+1];
				Singleton<BookManager>.Instance.BookListText[i] = Singleton<BookManager>.Instance.BookListText[i+1];
				Singleton<BookManager>.Instance.BookInfoText[i] = Singleton<BookManager>.Instance.BookInfoText[i+1];
				Singleton<BookManager>.Instance.BookAboutText[i] = Singleton<BookManager>.Instance.BookAboutText[i+1];
				Singleton<BookManager>.Instance.ListMonsterID[i] = Singleton<BookManager>.Instance.ListMonsterID[i+1];
			}
			
			//登録
			BookNum[50] = Singleton<StatusEngine>.Instance.DeadMonsterCount;
			BookListText[50] = string.Format ("{0}\n享年\n{1}", Singleton<BattleStatusEngine>.Instance.MonsterBattleName.text, Singleton<MonsterTimeManager>.Instance.MonsterAgeText);
			BookInfoText[50] = string.Format ("最終ステータス\nLV:{0}\nHP:{1}\nATK:{2}\nDEF:{3}\nSPD:{4}",Singleton<BattleStatusEngine>.Instance.MonsterBattleLv,Singleton<BattleStatusEngine>.Instance.MonsterBattleHp,Singleton<BattleStatusEngine>.Instance.MonsterBattleAtk,Singleton<BattleStatusEngine>.Instance.MonsterBattleDef,Singleton<BattleStatusEngine>.Instance.MonsterBattleSpd);
			
			// With no heroes beaten, the story uses the first-battle text. That text has no {3}
			// placeholder, so the hero count is passed in but not shown.
			if(Singleton<StatusEngine>.Instance.BreakHerosNum <= 0){
				BookAboutText[50] = string.Format ("{0}に誕生。\n非常に{1}であった。\nすくすくとレベル{2}まで成長したが\n{4}初めての勇者との戦いで無念にもこの世を去る･･･",
				                                    Singleton<MonsterTimeManager>.Instance.MonstersBirthDay,
				                                    Singleton<MessageEngine>.Instance.MonsterPersonaText,
				                                    Singleton<StatusEngine>.Instance.MonsterLv,
				                                    Singleton<StatusEngine>.Instance.BreakHerosNum,
				                                    Singleton<MonsterTimeManager>.Instance.MonstersDeadDay);
			}else{
				BookAboutText[50] = string.Format ("{0}に誕生。\n非常に{1}であった。\nすくすくとレベル{2}まで成長し\n{3}度に渡って勇者を撃退するも\n{4}勇者との激戦の末この世を去る･･･",
				                                    Singleton<MonsterTimeManager>.Instance.MonstersBirthDay,
				                                    Singleton<MessageEngine>.Instance.MonsterPersonaText,
				                                    Singleton<StatusEngine>.Instance.MonsterLv,
				                                    Singleton<StatusEngine>.Instance.BreakHerosNum,
				                                    Singleton<MonsterTimeManager>.Instance.MonstersDeadDay);
			}
			// The monster ID padded to three digits, e.g. "007", is the icon sprite name that
			// GetSprite later looks up.
			ListMonsterID[50] = Singleton<StatusEngine>.Instance.MonsterID.ToString("D3");
			Singleton<SaveSystem>.Instance.BookSaveData();
		}else{//五十番以下なら
			// Here the slot is the death count itself. BookID also becomes the top of the list, so
			// the newest entry shows first.
			BookID = Singleton<StatusEngine>.Instance.DeadMonsterCount;
			BookNum[BookID] = Singleton<StatusEngine>.Instance.DeadMonsterCount;
			BookListText[BookID] = string.Format ("{0}\n享年\n{1}", Singleton<BattleStatusEngine>.Instance.MonsterBattleName.text, Singleton<MonsterTimeManager>.Instance.MonsterAgeText);
			BookInfoText[BookID] = string.Format ("最終ステータス\nLV:{0}\nHP:{1}\nATK:{2}\nDEF:{3}\nSPD:{4}",Singleton<BattleStatusEngine>.Instance.MonsterBattleLv,Singleton<BattleStatusEngine>.Instance.MonsterBattleHp,Singleton<BattleStatusEngine>.Instance.MonsterBattleAtk,Singleton<BattleStatusEngine>.Instance.MonsterBattleDef,Singleton<BattleStatusEngine>.Instance.MonsterBattleSpd);
			
			if(Singleton<StatusEngine>.Instance.BreakHerosNum <= 0){
				BookAboutText[BookID] = string.Format ("{0}に誕生。\n非常に{1}であった。すくすくとレベル{2}まで成長したが{4}初めての勇者との戦いで無念にもこの世を去る･･･",
				                                       Singleton<MonsterTimeManager>.Instance.MonstersBirthDay,
				                                       Singleton<MessageEngine>.Instance.MonsterPersonaText,
				                                       Singleton<StatusEngine>.Instance.MonsterLv,
				                                       Singleton<StatusEngine>.Instance.BreakHerosNum,
				                                       Singleton<MonsterTimeManager>.Instance.MonstersDeadDay);
			}else{
				BookAboutText[BookID] = string.Format ("{0}に誕生。\n非常に{1}であった。\nすくすくとレベル{2}まで成長し{3}度に渡って勇者を撃退するも{4}勇者との激戦の末この世を去る･･･",
				                                       Singleton<MonsterTimeManager>.Instance.MonstersBirthDay,
				                                       Singleton<MessageEngine>.Instance.MonsterPersonaText,
				                                       Singleton<StatusEngine>.Instance.MonsterLv,
				                                       Singleton<StatusEngine>.Instance.BreakHerosNum,
				                                       Singleton<MonsterTimeManager>.Instance.MonstersDeadDay);
			}
			ListMonsterID[BookID] = Singleton<StatusEngine>.Instance.MonsterID.ToString("D3");
			Singleton<SaveSystem>.Instance.BookSaveData();
		}
	}
	
	//画像読込＿ボタン
	public Sprite GetSprite(string fileName, string spriteName){
		// The fileName argument is not used. All icons under monster/icon are loaded and the one
		// whose name matches exactly is returned, or null if none matches.
		Sprite[] sprites = Resources.LoadAll<Sprite>("monster/icon");
		return System.Array.Find<Sprite>(sprites, (sprite) => sprite.name.Equals(spriteName));
	}
	
	//ラビリードボタンから遷移
	public void EXPBookBtnPush(){
		BookEXPCanvas.SetActive(false);
		BookCanvas.SetActive(true);
		MakeBooklist();
	}
	
	//リストを作成してくれるメソッド
	public void MakeBooklist(){
		// Rows 1 to 9 get the slots from BookID down to BookID-8. With BookID 12, that is slots 12
		// through 4.
		BookCaram[1] = BookID;//一番大きい数字
		BookCaram[2] = BookID - 1;
		BookCaram[3] = BookID - 2;
		BookCaram[4] = BookID - 3;
		BookCaram[5] = BookID - 4;
		BookCaram[6] = BookID - 5;
		BookCaram[7] = BookID - 6;
		BookCaram[8] = BookID - 7;
		BookCaram[9] = BookID - 8;

		count = 0;
		for(int i = 1; i <= 9; i++){
			count = count + 1;
			//0以下なら見た目処理を施して返す
			if(BookCaram[count] <= 0){
				BookListViewNum[count].text = string.Format (string.Empty);
				BookListViewText[count].text = string.Format (string.Empty);
				BookListWinObj[count].SetActive(false);
			}else{
				//画像用文字列作成
				string iconNum = string.Format("{0}" , ListMonsterID[BookCaram[count]]);
				Sprite writeSprite = GetSprite ("monster/icon" , iconNum);
				MonsterBookIcon[count].sprite = writeSprite;
				
				BookListViewNum[count].text = string.Format ("{0}",BookNum[BookCaram[count]]);
				BookListViewText[count].text = string.Format ("{0}",BookListText[BookCaram[count]]);
				//ボタンオン
				BookListWinObj[count].SetActive(true);
			}
		}		
		//ページ送りボタン非表示の条件式
		if(BookID - 9 <= 0){
			// There is no next page once the lowest slot shown is 1 or below. Otherwise the button
			// is shown only while PageNum is 4 or less; beyond that it keeps its last state.
			NextBtnObj.SetActive(false);
		}else if(PageNum <= 4){
			NextBtnObj.SetActive(true);
		}
		
		// The Prev button shows only after at least one Next.
		if(PageNum < 1){
			PrevBtnObj.SetActive(false);
		}else{
			PrevBtnObj.SetActive(true);
		}
	}
	
	/*ボタンごとに遷移先のタップ番号を変える*/
	public void BookList1Tap(){
		// Each row handler only sets ListTap before calling BookInfoData, so row n shows slot
		// BookCaram[n].
		ListTap = 1;
		BookInfoData();
	}
	
	public void BookList2Tap(){
		ListTap = 2;
		BookInfoData();
	}
	
	public void BookList3Tap(){
		ListTap = 3;
		BookInfoData();
	}
	
	public void BookList4Tap(){
		ListTap = 4;
		BookInfoData();
	}
	
	public void BookList5Tap(){
		ListTap = 5;
		BookInfoData();
	}
	
	public void BookList6Tap(){
		ListTap = 6;
		BookInfoData();
	}
	
	public void BookList7Tap(){
		ListTap = 7;
		BookInfoData();
	}
	
	public void BookList8Tap(){
		ListTap = 8;
		BookInfoData();
	}
	
	public void BookList9Tap(){
		ListTap = 9;
		BookInfoData();
	}
	
	/*図鑑書き出し＿情報用*/
	public void BookInfoData(){
		// Uses the slot that the last MakeBooklist stored for the tapped row, so the details match
		// what that row displayed.
		string iconNum = string.Format("{0}",ListMonsterID[BookCaram[ListTap]]);
		Sprite writeSprite = GetSprite ("monster/icon" , iconNum);
		MonsterBookInfoIcon.sprite = writeSprite;
		
		BookInfoNum.text = string.Format ("No.{0}",BookNum[BookCaram[ListTap]]);
		BookInfo.text = string.Format ("{0}",BookInfoText[BookCaram[ListTap]]);
		BookInfoName.text = string.Format ("{0}",BookListText[BookCaram[ListTap]]);
		BookAbout.text = string.Format ("{0}",BookAboutText[BookCaram[ListTap]]);
	}
	
	public void BookListNext(){
		PageNum++;//ページ数をカウントする
		// For example, BookID 30 moves to 21, and the list then shows slots 21 to 13.
		BookID = BookID - 9;
		MakeBooklist();
	}
	
	public void BookListPrev(){
		PageNum--;//ページ数をカウントする
		BookID = BookID + 9;
		MakeBooklist();
	}
	
		//図鑑閉じる時の初期化
	public void CloseBookList(){
		// Adds back nine slots for each page moved: BookID 12 with PageNum 2 returns to 30. The
		// list is then rebuilt from page 0.
		BookID = BookID + (PageNum * 9);//ページを戻してからバトルへ
		PageNum = 0;
		MakeBooklist();

	}
}
