/*
 * Google panel whose buttons forward like, share and leaderboard requests to GameSDKManager.share;
 * close just hides the panel.
 */
using UnityEngine;

public class GoogleDialog : MonoBehaviour
{  
    public void LikeBtnCallback()
    {
        GameSDKManager.share.GoogleLike();
    }
    public void ShareBtnCallback()
    {
        GameSDKManager.share.GoogleShare();
    }
    public void RankBtnCallback()
    {
        GameSDKManager.share.GoogleLB();
    }
    public void CloseBtnCallback()
    {
        this.gameObject.SetActive(false);
    }
}
