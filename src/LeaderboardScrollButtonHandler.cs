/*
 * Pages the leaderboard panel up or down by a fixed step through the SpringPanel on PanelScroll.
 * At either end it disables this button's collider and re-enables the opposite button's, so only a
 * direction that can still move stays clickable. The Up flag picks the direction for each
 * instance.
 */
using UnityEngine;

public class LeaderboardScrollButtonHandler : MonoBehaviour {

    public UIPanel PanelScroll;
    public bool Up;
    public float step = 350f;

    private SpringPanel SpringPanel;
	// Use this for initialization
	void Start () {
        if(PanelScroll.GetComponent<SpringPanel>() == null)
        {
            SpringPanel = PanelScroll.gameObject.AddComponent<SpringPanel>();
        }
        else
        {
            SpringPanel =  PanelScroll.GetComponent<SpringPanel>();
        }
	}

    /// <summary>
    /// Runs each time the button is shown, and before Start on first activation. It therefore
    /// fetches or adds the SpringPanel itself, then springs the list back to y = 55.
    /// </summary>
    void OnEnable()
    {
        if (PanelScroll.GetComponent<SpringPanel>() == null)
        {
            SpringPanel = PanelScroll.gameObject.AddComponent<SpringPanel>();
        }
        else
        {
            SpringPanel = PanelScroll.GetComponent<SpringPanel>();
        }
        SpringPanel.target = new Vector3(SpringPanel.target.x, 55, SpringPanel.target.z);
        SpringPanel.enabled = true;
    }
	
	void OnClick()
    {
        Debug.Log(UILeaderBoard.Instance.scores.Count);
        if(Up)
        {
            // From 405, an Up press lands on 55. That is below 100, so the click is handed back to
            // Down.
            if(SpringPanel.target.y >= 100)
            {
                    SpringPanel.target = new Vector3(SpringPanel.target.x, SpringPanel.target.y - step, SpringPanel.target.z);
                    SpringPanel.enabled = true;
                    if (SpringPanel.target.y < 100)
                    {
                        GetComponent<BoxCollider>().enabled = false;
                        UILeaderBoard.Instance.Down.GetComponent<BoxCollider>().enabled = true;
                    }    
            }
            else
            {
                GetComponent<BoxCollider>().enabled = false;
                UILeaderBoard.Instance.Down.GetComponent<BoxCollider>().enabled = true;
            }  
            
        }
        else
        {
            // The bound grows at 40 per score. With 20 scores it is 500, so from 55 one press
            // reaches 405 and the next reaches 755, which passes 500 and swaps the colliders. With
            // 5 scores the bound is -100, and Down only hands over to Up.
            if(SpringPanel.target.y <= UILeaderBoard.Instance.scores.Count * 40 - 300)
            {
                SpringPanel.target = new Vector3(SpringPanel.target.x, SpringPanel.target.y + step, SpringPanel.target.z);
                SpringPanel.enabled = true;
                if (SpringPanel.target.y  > UILeaderBoard.Instance.scores.Count * 40 - 300)
                {
                    GetComponent<BoxCollider>().enabled = false;
                    UILeaderBoard.Instance.Up.GetComponent<BoxCollider>().enabled = true;
                }              
            }
            else
            {
                GetComponent<BoxCollider>().enabled = false;
                UILeaderBoard.Instance.Up.GetComponent<BoxCollider>().enabled = true;
            }           
        }       
    }
}
