/*
 * Drives a two-sprite progress bar. The background width is a fraction of the width it had at
 * awake, and the energy fill is a fraction of the current background width less padding.
 */
using UnityEngine;

public class KXProgressBar : KXUI
{
    public UISprite ProgressBarBg;
    public UISprite ProgressBarEnergy;
    
    private float LeftPadding = 2;
    private float RightPadding = 2;
    private float TopPadding = 2;
    private float BottomPadding = 2;

    private float bgMaxWidth = 0;
    private float bgWidth = 0;
    private float CurrentBgProgress = 0;

    private float EnergyWidth = 0;
    private float CurrentEnergyProgress = 0;

    /// <summary>
    /// The widths set in the editor become the maximum and starting sizes; later progress values
    /// scale from them.
    /// </summary>
    protected override void UIAwake()
    {
        bgMaxWidth = ProgressBarBg.width;
        bgWidth = ProgressBarBg.width;
        EnergyWidth = ProgressBarEnergy.width;

        CurrentBgProgress = bgWidth / bgMaxWidth;
        CurrentEnergyProgress = EnergyWidth / bgWidth;
    }

    public void SetProgressBarBg(string spriteName)
    {
        if (ProgressBarBg != null)
        {
            Game.Singleton.SetSpriteName(ProgressBarBg, spriteName);
        }
    }

    public void SetProgressBarEnergyBg(string spriteName)
    {
        if (ProgressBarEnergy != null)
        {
            Game.Singleton.SetSpriteName(ProgressBarEnergy, spriteName);
        }
    }

    private void SetBgWidth(float v)
    {
        bgWidth = v;
        ProgressBarBg.width = (int)v;

        CurrentBgProgress = bgWidth / bgMaxWidth;
        CurrentEnergyProgress = EnergyWidth / bgWidth;
    }

    private void SetEnergyWidth(float v)
    {
        EnergyWidth = v;
        ProgressBarEnergy.width = (int)v;

       
        CurrentEnergyProgress = EnergyWidth / bgWidth;
    }

    public void SetBgProgress(float p)
    {
        if(p > 1)
        {
            p = 1;
        }

        CurrentBgProgress = p;
        // Example: bgMaxWidth 300 and p 0.5 give width 150, truncated to int when assigned to the
        // sprite.
        bgWidth = p * bgMaxWidth;
        ProgressBarBg.width = (int)bgWidth;
    }

    public void SetEnergyProgress(float p)
    {
        SetEnergyProgress(p, false);
    }
    public void SetEnergyProgress(float p , bool f)
    {
        if (p > 1)
        {
            p = 1;
        }

        CurrentEnergyProgress = p;

        // Energy is measured against the current bgWidth, so set the background progress before
        // this.
        EnergyWidth = p * bgWidth;

        // Example: bgWidth 200 and p 0.5 give EnergyWidth 100 and a sprite width of 96 after the
        // 2-pixel left and right padding.
        int w = (int)(EnergyWidth - LeftPadding - RightPadding);

        // Fills of padding size or less collapse to zero width; when f is true the sprite is also
        // hidden, and it is shown again for any positive width.
        if(w <= 0)
        {
            w = 0;

            if(f)
            {
                ProgressBarEnergy.gameObject.SetActive(false);
            }
        }
        else
        {
            if(f)
            {
                ProgressBarEnergy.gameObject.SetActive(true);
            }
        }
  

        ProgressBarEnergy.width = w;
    }
}
