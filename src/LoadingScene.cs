/*
 * Loads the scene named by GameSceneManager.share.NextScene in the background and shows a
 * percentage that climbs by one per frame toward the real progress. Start begins the load with
 * activation held back. Update advances the counter and lets the scene activate once it shows 100,
 * unless LoadingOver has already set _isOver and started Over.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LoadingScene : MonoBehaviour {
    public Text processText;
    private AsyncOperation async;
    private int _nowprocess;
    private bool _isOver = false;

    // Use this for initialization
    void Start () {
        GameSDKManager.share.ShowBanner(false);

        GameBMGController.share.PlayInGame();
        _nowprocess = 0;
        SetLoadingPercentage(0);

        StartCoroutine(loadScene());
    }

    IEnumerator loadScene()
    {
        async = SceneManager.LoadSceneAsync(GameSceneManager.share.NextScene);
        // While activation is held, Unity stops the reported progress at 0.9 until activation is
        // allowed.
        async.allowSceneActivation = false;
        yield return async;
    }

    IEnumerator StartLoading()
    {
        int displayProgress = 0;
        int toProgress = 0;

        AsyncOperation op = SceneManager.LoadSceneAsync(GameSceneManager.share.NextScene);
        op.allowSceneActivation = false;

        // op.progress does not pass 0.9 before activation, so the loop waits until 90 is shown
        // before letting the scene in and counting the rest up to 100.
        while (displayProgress < 90)
        {
                toProgress = (int)(op.progress*100);
                while (displayProgress < toProgress)
                {
                    ++displayProgress;
                    SetLoadingPercentage(displayProgress);
                    yield return new WaitForEndOfFrame();
                }
                yield return null;
        }

        toProgress = 100;
        op.allowSceneActivation = true;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            SetLoadingPercentage(displayProgress);
            yield return new WaitForEndOfFrame();
        }

        yield return op;
    }

    /// <summary>
    /// 設定讀取進度百分比
    /// </summary>
    private void SetLoadingPercentage(int p)
    {
        processText.text = p.ToString() + "%";
    }

    void Update()
    {
        if (async == null) return;

        uint toProgress;
        // Progress stays at 0.9 while activation is held, so from there the target jumps to 100.
        // Below that, a progress of 0.45 becomes 45.
        if (async.progress < 0.9f)
        {
            toProgress = (uint)(async.progress * 100);
        }
        else
        {
            toProgress = 100;
        }

        // One step per frame means the counter needs at least 100 frames to reach 100 and let the
        // scene activate.
        if (_nowprocess < toProgress)
        {
            _nowprocess++;
        }
        SetLoadingPercentage(_nowprocess);

        if (_nowprocess == 100 && !_isOver)
        {
            async.allowSceneActivation = true;
        }
        
    }

    void LoadingOver()
    {
        //直接加快速度把状态跑完
        _isOver = true;
        StartCoroutine(Over());
    }

    IEnumerator Over()
    {
        async.allowSceneActivation = true;
        yield return async;
    }
}
