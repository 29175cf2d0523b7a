/*
 * On start, activates each assigned object in array order within a single frame, counting them in
 * load_index, then yields once.
 */
using UnityEngine;
using System.Collections;

public class SceneLoadingCore : MonoBehaviour
{
    public GameObject[] Objects;

    void Start()
    {
        StartCoroutine(loadObject());
    }

    int load_index = 0;
    IEnumerator loadObject()
    {
        foreach (GameObject go in Objects)
        {
            go.SetActive(true);
            load_index++;
        }
        yield return 0;
    }
}
