/*
 * Builds a pager of five classic-mode venue cards, each showing an entry fee, a prize, a random
 * online count and a game-time description, and handles card taps. A tap with too few coins opens
 * the gold panel in the shop. Otherwise it opens the Classic_Match page and starts matchmaking
 * through SetIndex with the zero-based index. Awake looks up the scene objects under the
 * Canvas-tagged object. While enabled, each page change turns every other card back to its front.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClassicScenePageManager : MonoBehaviour {

    public PageView pageView;
	public GameObject defPage;
    public GameObject dialogPrefab;

    private PanelManager _menuMgr;
    private Animator _matchPage;
    private PanelManager _shopPanelMgr;
    private Animator _shopMenu;
    private Animator _goldPanel;

	private void OnEnable()
	{
		if (pageView)
		{
			pageView.OnPageChanged += OnPageChanged;
		}


	}

	private void OnDisable()
	{
		if (pageView)
		{
			pageView.OnPageChanged -= OnPageChanged;
		}
	}

	private void Awake()
	{
		GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");
		_menuMgr = canvas.transform.Find("MenuManager").gameObject.GetComponent<PanelManager>();
        _matchPage = canvas.transform.Find("Classic_Match").gameObject.GetComponent<Animator>();

        _shopMenu = canvas.transform.Find("Shop").GetComponent<Animator>();
        _shopPanelMgr = _shopMenu.transform.Find("ShopPanelManager").GetComponent<PanelManager>();
        _goldPanel = _shopMenu.transform.Find("Panel_Gold").GetComponent<Animator>();
	}

	private void Start()
	{
		List<GameObject> pageList = new List<GameObject>();

		// The page count is fixed at five, so the fee, prize and game-time lookups are called with
		// indices 0 to 4.
		for (int i = 0; i < 5; ++i)
		{
			GameObject pageGo = Instantiate(defPage);
			pageList.Add(pageGo);

			int fee = GlobalData.share.GetClassicEntryFee(i);
            int prize = GlobalData.share.GetClassicPrize(i);
            // A random number from 100 to 1999, drawn again each time Start runs.
            int online = UnityEngine.Random.Range(100, 2000);
            string desc = GetDesc(i);

			ClassicScenePage sp = pageGo.GetComponent<ClassicScenePage>();
            sp.InitPage(i, fee,prize,online,desc);
			sp.AddClickListener(SelectScene);
        }

		pageView.InitPageWithList(pageList);
        pageView.SetPage(0, false);
	}

	/// <summary>
	/// Turns the other cards face up, so only the current page can stay flipped.
	/// </summary>
	private void OnPageChanged(int index)
	{
		List<GameObject> pages = pageView.GetPageList();

		for (int i = 0; i < pages.Count; ++i)
		{
			if (i != index)
			{
				ClassicScenePage sp = pages[i].GetComponent<ClassicScenePage>();
				sp.TurnToFront();
			}
		}
	}

    private void SelectScene(int index)
    {
        if (_menuMgr == null || _matchPage == null)
        {
            return;
        }

        // Only checks the balance. ClassicMatchPanel deducts the fee just before the scene loads.
        if (GlobalData.share.GetUserMoney(MoneyType.Coin) < GlobalData.share.GetClassicEntryFee(index))
        {
            Debug.Log("金币不足，无法入场");

            _menuMgr.OpenSubPanel(_shopMenu);
            _shopPanelMgr.OpenPanel(_goldPanel);
            return;
        }

        _menuMgr.OpenPanel(_matchPage);

        _matchPage.GetComponent<ClassicMatchPanel>().SetIndex(index);
    }

    private string GetDesc(int index)
    {
        int time = GlobalData.share.GetClassicGameTime(index);
        // Example: a game time of 60 gives "Player who scores the most points in 60 seconds wins."
        string desc = "Player who scores the most points in " + time.ToString() + " seconds wins.";
        return desc;
    }
}
