using UnityEngine;

/// <summary>
/// The offer shown by the gift panel: the bag's art for layout 1 or 2 and its name.
/// </summary>
public class KXGiftbagitem : KXUI
{
    public UISprite ItemSprite;
    public UISprite QtySprite;
    public UILabel ItemText;

    private BigGiftBag mGiftData;

    public BigGiftBag GiftData
    {
        get { return mGiftData; }
    }

    public void SetBigGiftBag(BigGiftBag b)
    {
        mGiftData = b;
        ItemText.text = b.ProductName;
    }

    public void SetBigGiftSprite(BigGiftBag b, int style)
    {
        ItemSprite.spriteName = "GiftBag_" + b.ProductId + "_" + style;
        QtySprite.spriteName = "GiftBag_amount_" + b.ProductId;
    }
}
