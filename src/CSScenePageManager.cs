/*
 * Builds a pager of five tournament venue cards, each showing an entry fee, a prize and a random
 * online count, and sends card taps either to the coin shop or to the tournament match page. Awake
 * looks up the scene objects by name under the Canvas-tagged object, before Start builds the
 * pages. While enabled, it listens for page changes and turns every card except the current one
 * back to its front. Choosing a venue stores GameSceneID as the page index plus one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSScenePageManager : MonoBehaviour {

    public PageView pageView;
	public GameObject defPage;
    public GameObject dialogPrefab;

    private PanelManager _menuMgr;
    private Animator _matchPage;
    private PanelManager _shopPanelMgr;
    private Animator _shopMenu;
    private Animator _goldPanel;

	private void Awake()
	{
        // Each Find path must exist, or the call on its result throws.
        GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");
        _menuMgr = canvas.transform.Find("MenuManager").gameObject.GetComponent<PanelManager>();
        _matchPage = canvas.transform.Find("CS_Match").gameObject.GetComponent<Animator>();

        _shopMenu = canvas.transform.Find("Shop").GetComponent<Animator>();
        _shopPanelMgr = _shopMenu.transform.Find("ShopPanelManager").GetComponent<PanelManager>();
        _goldPanel = _shopMenu.transform.Find("Panel_Gold").GetComponent<Animator>();
	}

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

	private void Start()
	{
		List<GameObject> pageList = new List<GameObject>();

		for (int i = 0; i < 5; ++i)
		{
			GameObject pageGo = Instantiate(defPage);
			pageList.Add(pageGo);

			int fee = GlobalData.share.GetTouramentEntryFee(i);
            int prize = GlobalData.share.GetTouramentPrize(i);
            // The shown player count is random per page, from 100 to 1999, because the upper bound
            // of the int overload of Random.Range is exclusive.
            int online = UnityEngine.Random.Range(100, 2000);
            string desc = string.Empty;

			ClassicScenePage sp = pageGo.GetComponent<ClassicScenePage>();
            sp.InitPage(i, fee,prize,online,desc);
			sp.AddClickListener(SelectScene);
        }

		pageView.InitPageWithList(pageList);
        pageView.SetPage(0, false);
	}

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

        // With too few coins, opens the gold panel inside the shop instead of the match page. No
        // fee is taken here; CSPanelManager deducts it when the search starts.
        if (GlobalData.share.GetUserMoney(MoneyType.Coin) < GlobalData.share.GetTouramentEntryFee(index))
        {
            _menuMgr.OpenSubPanel(_shopMenu);
            _shopPanelMgr.OpenPanel(_goldPanel);
            return;
        }

        // Stored one-based. CSPanelManager subtracts one again when it looks up the fee, and uses
        // the value as is in the scene name, so page 0 loads "S1".
        GlobalData.share.GameSceneID = index + 1;
        _menuMgr.OpenPanel(_matchPage);
    }

    private string GetDesc(int index)
    {
        int time = GlobalData.share.GetClassicGameTime(index);
        string desc = "Player who scores the most points in " + time.ToString() + " seconds wins.";
        return desc;
    }
}
