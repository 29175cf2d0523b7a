/*
 * Rebuilds a Facebook friends leaderboard each time the layer is enabled: old rows are destroyed,
 * the SDK manager's list is sorted by score and one row is instantiated per entry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FacebookUserInfo
{
    public string id;
    public string name;
    public int score;
    public string imageSource;
}

internal class UserComparer : IComparer 
{
    int IComparer.Compare( System.Object x, System.Object y) 
    {
        // The arguments are swapped (y before x), so sorting puts the highest score first.
        return ((new CaseInsensitiveComparer()).Compare(((FacebookUserInfo)y).score, ((FacebookUserInfo)x).score));
    }
}

public class FacebookRankLayer : MonoBehaviour
{
    public GameObject itemPrefab;
    public GameObject content;

    void OnEnable()
    {
        // GetComponentsInChildren includes the content object's own Transform, which is skipped so
        // only the rows are removed.
        foreach (Transform child in this.content.GetComponentsInChildren<Transform>())
        {
            if (child != this.content.transform)
            {
                Destroy(child.gameObject);
            }
        }

        ArrayList rankArray = GameSDKManager.share.GetFacebookRankList();
        UserComparer sortUser = new UserComparer();
        rankArray.Sort(sortUser);

        for (int index = 0; index < rankArray.Count; index++)
        {
            FacebookRankItem item = Instantiate(itemPrefab).GetComponent<FacebookRankItem>();
            item.transform.parent = this.content.transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;

            // Ranking receives the zero-based index after sorting, so the top scorer gets 0.
            item.SetRanking(index);

            FacebookUserInfo info = (FacebookUserInfo)rankArray[index];
            item.SetName(info.name);
            item.SetScore(info.score);
            item.downloadPicture(info.imageSource);
        }
    }

    public void CloseBtnCallback()
    {
        this.gameObject.SetActive(false);
    }
}
