/*
 * A flippable venue card in a pager. InitPage fills its title, front and back art by index, plus
 * the fee, prize, online count and description texts. A tap on a card showing its back flips it to
 * the front. Otherwise the tap goes to the listener set by AddClickListener or, if none is set,
 * opens the Classic_Match panel directly with this card's index. Each flip is two 0.2 s DOTween
 * rotations through -90 degrees, and the sides swap at the midpoint.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class ClassicScenePage : MonoBehaviour, IPointerClickHandler
{
	private PanelManager menuMgr;
	private Animator matchPage;

    public GameObject _frontSide;
    public GameObject _backSide;
    public Image _titleImage;
    public Image _frontImage;
    public Image _moneyImage1;
    public Image _moneyImage2;
    public Text _moneyCountText;
    public Text _payText;
    public Text _onlineText;
    public Text _descText;
    public Image _backImage;

    public Sprite[] _titleSprites;
    public Sprite[] _frontSprites;
    public Sprite[] _backSprites;

    private int _index;
    private System.Action<int> _clickListener;

    public void OnPointerClick(PointerEventData eventData)
    {
        // The back side is checked first, so the first tap on a flipped card only turns it over.
        if(_backSide.activeSelf)
        {
            TurnToFront();
        }
        else if (_clickListener != null)
        {
            _clickListener(_index);
        }
        else
        {
            OnClick(gameObject);
        }
    }

	/// <summary>
	/// Used only when no listener is set. It does nothing if Start has not found both menu objects.
	/// </summary>
	void OnClick(GameObject obj)
	{
		if (menuMgr == null || matchPage == null)
        {
            return;
        }
			
        menuMgr.OpenPanel(matchPage);

        matchPage.GetComponent<ClassicMatchPanel>().SetIndex(_index);
	}

	void Start()
	{
		GameObject canvas = GameObject.Find("Canvas");
		menuMgr = canvas.transform.Find("MenuManager").gameObject.GetComponent<PanelManager>();
		matchPage = canvas.transform.Find("Classic_Match").gameObject.GetComponent<Animator>();
	}

    /// <summary>
    /// The index must be valid for all three sprite arrays.
    /// </summary>
    public void InitPage(int index)
    {
        this._index = index;

        _titleImage.sprite = _titleSprites[index];
        _titleImage.SetNativeSize();

        _frontImage.sprite = _frontSprites[index];

        _backImage.sprite = _backSprites[index];
    }

    public void InitPage(int index, int fee, int prize, int online, string desc)
    {
        InitPage(index);

        _payText.text = fee.ToString();
        _moneyCountText.text = prize.ToString();
        _onlineText.text = online.ToString();
        _descText.text = desc;
    }

    public void AddClickListener(System.Action<int> listener)
    {
        _clickListener = listener;
    }

    public void TurnToBack()
    {
        if(_backSide.activeSelf)
        {
            return;
        }

        // Rotates to edge-on, swaps the visible side while the card cannot be seen, then finishes
        // at -180 degrees so the back faces the viewer.
        transform.DOLocalRotate(new Vector3(0, -90, 0), 0.2f).OnComplete(() => {
            _frontSide.SetActive(false);
            _backSide.SetActive(true);
            transform.DOLocalRotate(new Vector3(0, -180, 0), 0.2f);
        });
    }

    public void TurnToFront()
    {
        if (_frontSide.activeSelf)
        {
            return;
        }

        // The same edge-on swap in reverse, ending at 0 degrees with the front facing the viewer.
        transform.DOLocalRotate(new Vector3(0, -90, 0), 0.2f).OnComplete(() => {
            _frontSide.SetActive(true);
            _backSide.SetActive(false);
            transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        });
    }
}
