/*
 * Facebook menu panel: opening it requests friends' scores from the SDK manager, and its buttons
 * forward like and share requests or swap this panel for the ranking layer.
 */
using UnityEngine;

public class FacebookDialog : MonoBehaviour
{   
    public GameObject facebookRankingLayer;

    void OnEnable()
    {
        GameSDKManager.share.FacebookGetFriendsScore();
    }

    public void LikeBtnCallback()
    {
        GameSDKManager.share.FacebookLike();
    }
    public void ShareBtnCallback()
    {
        GameSDKManager.share.FacebookShare();
    }
    public void RankBtnCallback()
    {
        facebookRankingLayer.SetActive(true);
        this.gameObject.SetActive(false);
    }
    public void CloseBtnCallback()
    {
        this.gameObject.SetActive(false);
    }
}
