/*
 * Price label and icon references for an upgrade item; affordability always reports false and the
 * buy coroutine only yields one frame.
 */
using System.Collections;
using UnityEngine;

public class StatUpgradeBuyItem : MonoBehaviour
{
    public UILabel lblPrice;
    public UISprite[] priceTypeIcons;
    public string itemTag;

    // Use this for initialization
    void Start()
    {
    }

    private bool isAffordable()
    {
        return false;
    }

    IEnumerator onClickBuyItem()
    {
        yield return null;
    }
}
