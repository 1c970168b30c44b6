/*
 * Submits the player's totals and opens the leaderboard, or opens the login popup instead. Once
 * the server reports a provided Santa name, Login latches true for this button. After that, the
 * score path is taken on every later click.
 */
using UnityEngine;

public class PublicButtonHandler : MonoBehaviour
{

    public ScreenBase CouponPopup;
    public ScreenBase LoginPopup;
    public ScreenBase CouponPopupWrongNoConnect;
    public ScreenBase CouponPopupWrongNumber;

    public bool Login = false;
	// Use this for initialization
	public void Start () {
        CouponPopupWrongNoConnect.Hide();
        CouponPopupWrongNumber.Hide();
	}
	
	void OnClick () {

        Debug.Log(ServerGiftManager.Instance.SantaNameProvided);

        if (ServerGiftManager.Instance.SantaNameProvided)
        {
            Login = true;
        }
        // The final else belongs to this outer test, so it runs when Login is true. The inner else
        // opens the login popup only when Login is false and OverLogin() is also false.
        if (Login == false)
           if (LoginManager.Instance.OverLogin())
           {
               Debug.Log("TOP");
               fbtop fbtop = GameObject.Find("fbTOP100").GetComponent<fbtop>();

               int distanse = PlayerControllerLevels.Instance.AllDistance;
               int gooodActions = PlayerControllerLevels.Instance.AllGifts;
               fbtop.AddScore(distanse,gooodActions, TooltipLastterController.Instance.PontWords);
               NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.LeaderBoardNew);
               NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.GameOver);
               // The Popup state is what MenuButtonHandler checks when the player leaves the
               // leaderboard.
               NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.Popup;



           }
           else
           {
               // This flag lets HidePopupHandler know to clear it when the popup is dismissed.
               LoginManager.Instance.LoginOpen = true;
               LoginPopup.Show();
           }
        else
        {
            Debug.Log("TOP");
            fbtop fbtop = GameObject.Find("fbTOP100").GetComponent<fbtop>();

            int distanse = PlayerControllerLevels.Instance.AllDistance;
            int gooodActions = PlayerControllerLevels.Instance.AllGifts;
            fbtop.AddScore(distanse, gooodActions, TooltipLastterController.Instance.PontWords);
            NGUIMenuScript.Instance.ShowMenu(NGUIMenuScript.NGUIMenus.LeaderBoardNew);
            NGUIMenuScript.Instance.CloseMenu(NGUIMenuScript.NGUIMenus.GameOver);
            NGUIMenuScript.Instance.CurStatePopup = NGUIMenuScript.StatesMenuForPopup.Popup;
        }
        
    }
}
