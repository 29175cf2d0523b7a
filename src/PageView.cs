using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Pages laid side by side under content, pageWidth apart and named Page0, Page1, ...; SetPage
/// moves content so that page shows and raises OnPageChanged. A horizontal swipe of more than a
/// fifth of pageWidth turns to the next page (left) or the previous one (right).
/// </summary>
public class PageView : MonoBehaviour
{
    public RectTransform content;
    public float pageWidth = 640;

    public Action<int> OnPageChanged = (i) => { };

    private List<GameObject> _pages = new List<GameObject>();
    private int _index;
    private float _pressX;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            _pressX = Input.mousePosition.x;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            float delta = Input.mousePosition.x - _pressX;
            int index = Mathf.Clamp(_index + (delta < 0 ? 1 : -1), 0, _pages.Count - 1);
            if (Mathf.Abs(delta) > pageWidth / 5 && index != _index)
            {
                SetPage(index, true);
            }
        }
    }

    public void InitPageWithList(List<GameObject> pages)
    {
        _pages = pages;
        for (int i = 0; i < _pages.Count; ++i)
        {
            Transform page = _pages[i].transform;
            page.SetParent(content);
            page.localPosition = new Vector3(i * pageWidth, 0, 0);
            page.localScale = Vector3.one;
            _pages[i].name = "Page" + i;
        }
    }

    public List<GameObject> GetPageList()
    {
        return _pages;
    }

    public void SetPage(int index, bool animated)
    {
        _index = index;
        Vector3 pos = new Vector3(-index * pageWidth, 0, 0);
        if (animated)
        {
            content.DOBlendableLocalMoveBy(pos - content.localPosition, 0.3f);
        }
        else
        {
            content.localPosition = pos;
        }
        OnPageChanged(index);
    }
}
