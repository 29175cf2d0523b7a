/*
 * Registers each ball's serialized profile in a static dictionary keyed by its one-based sibling
 * position and serves lookups by that id; purchase state lives in PlayerPrefs under the profile's
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BallProfile
{
    public int id;
    public string ballID;
    public string name;
    public Sprite imageSprite;
    public Material mat;
    public float speed;
    public float grip;
    public MoneyType costType;
    public int price;

    public BallProfile GetClone()
    {
        // Shallow copy: the Sprite and Material references are shared with the original.
        return (BallProfile)this.MemberwiseClone();
    }

    public bool IsBuy
    {
        get 
        {
            string prefsValue = PlayerPrefs.GetString("Ball_" + name, "false");
            return bool.Parse(prefsValue);
        }
        set
        {
            PlayerPrefs.SetString("Ball_" + name, value.ToString());
        }
    }
}

public class Ball : MonoBehaviour
{
    public BallProfile profile;

    public static Dictionary<int, BallProfile> all = new Dictionary<int, BallProfile>();

    void Awake()
    {
        // The first child gets id 1, the second id 2; the first registration of an id is kept and
        // later duplicates are ignored.
        profile.id = this.transform.GetSiblingIndex() + 1;

        if (!all.ContainsKey(profile.id))
        {
            if (profile.price == 0)
                profile.IsBuy = true;
            all.Add(profile.id, profile);
        }

        if (!Application.isEditor)
            Destroy(this.gameObject);
    }

    public static BallProfile GetProfile(int id)
    {
        return all[id];
    }
}
