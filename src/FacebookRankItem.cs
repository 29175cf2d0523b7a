using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// One row of the Facebook ranking: place, name, score and picture.
/// </summary>
public class FacebookRankItem : MonoBehaviour
{
    public Text _rankText;
    public Text _nameText;
    public Text _scoreText;
    public Image _headImage;

    public void SetRanking(int index)
    {
        _rankText.text = (index + 1).ToString();
    }

    public void SetName(string name)
    {
        _nameText.text = name;
    }

    public void SetScore(int score)
    {
        _scoreText.text = score.ToString();
    }

    public void downloadPicture(string url)
    {
        StartCoroutine(LoadPicture(url));
    }

    /// <summary>
    /// On an error the head keeps its default picture.
    /// </summary>
    IEnumerator LoadPicture(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            _headImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
