/*
 * Fans each status change out to every Exp panel in ExpList by calling that panel's matching
 * update method. Level-up and the four stat notifications also call UpdateButton on each
 * ButtonActionView, and the five Rerick notifications call it on each RerickButtonActionView. The
 * rest touch only the panels. Array entries are tested with Unity's object truth check, so
 * unassigned or destroyed slots are skipped instead of throwing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;

public class ExpManager : Singleton<ExpManager> {


	[SerializeField]
	private Exp[] ExpList;

	[SerializeField]
	private ButtonActionView[] ButtonList;

	[SerializeField]
	private RerickButtonActionView[] RerickButtonList;

    public void notificationMonsterResetTextUpdate () {
       foreach (Exp o in ExpList) {
            // Unity's bool conversion is false for null and for destroyed objects, so a panel
            // removed from the scene is passed over.
            if (o) {
				o.MonsterResetTextUpdate();
			}
        }
    }
	
    /// <summary>
    /// Full redraw of every panel; no button view is refreshed here.
    /// </summary>
    public void notificationTextUpdate () {
        foreach (Exp o in ExpList) {
            if (o) {
				o.TextUpdate();
			}
        }
    }

    public void notificationTapTextUpdate () {
       foreach (Exp o in ExpList) {
            if (o) {
				o.TapTextUpdate();
            }
        }
    }

    public void notificationLvUpTextUpdate () {
	    foreach (Exp o in ExpList) {
			if (o) {
				o.LvUpTextUpdate();
			}
		}
		// Buttons are refreshed after the texts, once per ButtonActionView.
		foreach (ButtonActionView o in ButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}
    }

	public void notificationRankUpTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.RankUpTextUpdate();
			}
		}
	}
	
	public void notificationHpTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.HpTextUpdate();
			}
			}
		foreach (ButtonActionView o in ButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}


	}
	
	public void notificationAtkTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.AtkTextUpdate();
			}
		}
		foreach (ButtonActionView o in ButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}

	}
	public void notificationDefTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.DefTextUpdate();
			}
		}
		foreach (ButtonActionView o in ButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}
		
	}
	
	public void notificationSpdTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.SpdTextUpdate();
			}
		}
		foreach (ButtonActionView o in ButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}
		
	}

	public void notificationRerickHpNumTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.RerickHpNumTextUpdate();
			}
		}
		// Rerick notifications refresh the separate RerickButtonActionView list instead of
		// ButtonList.
		foreach (RerickButtonActionView o in RerickButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}
		
	}
	
	public void notificationRerickAtkNumTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.RerickAtkNumTextUpdate();
			}
		}
		foreach (RerickButtonActionView o in RerickButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}
		
	}
	public void notificationRerickDefNumTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.RerickDefNumTextUpdate();
			}
		}
		foreach (RerickButtonActionView o in RerickButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}
		
	}
	
	public void notificationRerickSpdNumTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.RerickSpdNumTextUpdate();
			}
		}
		foreach (RerickButtonActionView o in RerickButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}
		
	}
	
	public void notificationRerickExpNumTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.RerickExpNumTextUpdate();
			}
		}
		foreach (RerickButtonActionView o in RerickButtonList) {
			if (o) {
				o.UpdateButton();
			}
		}
		
	}

	/// <summary>
	/// A purchase notice reaches only the panels; neither button list is refreshed.
	/// </summary>
	public void notificationShopUPBuyTextUpdate () {
		foreach (Exp o in ExpList) {
			if (o) {
				o.ShopUPBuyTextUpdate();
			}
		}

	}
	
}
