/*
 * Shows this button only when StatusEngine's NowRerickCount has reached the unlock threshold for
 * the serialized RerickNum. Awake evaluates this once, so UpdateButton has to be called again for
 * later count changes to show or hide the button.
 */
using UnityEngine;

public class RerickButtonActionView : MonoBehaviour {

    [SerializeField]
    int RerickNum;//リリックのID
    int RerickNextNum;

    void Awake()
    {
        this.UpdateButton();
    }

    public void UpdateButton()
    {
        // IDs 1 to 5 read RerickNum1 to RerickNum5, and any other ID gets threshold 0. Example:
        // with a threshold of 10 the button is hidden at count 9 and shown at 10.
        if(RerickNum == 1)
        {
            RerickNextNum = Singleton<StatusEngine>.Instance.RerickNum1;
        }
        else if (RerickNum == 2)
        {
            RerickNextNum = Singleton<StatusEngine>.Instance.RerickNum2;
        }
        else if (RerickNum == 3)
        {
            RerickNextNum = Singleton<StatusEngine>.Instance.RerickNum3;
        }
        else if (RerickNum == 4)
        {
            RerickNextNum = Singleton<StatusEngine>.Instance.RerickNum4;
        }
        else if (RerickNum == 5)
        {
            RerickNextNum = Singleton<StatusEngine>.Instance.RerickNum5;
        }
        else
        {
            RerickNextNum = 0;
        }

        if (Singleton<StatusEngine>.Instance.NowRerickCount >= RerickNextNum)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
