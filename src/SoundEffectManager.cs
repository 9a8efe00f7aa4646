using System.Collections.Generic;

/// <summary>
/// Sound effects by name. There is no audio here: it remembers what is playing and logs it.
/// </summary>
public class SoundEffectManager
{
    private static SoundEffectManager mSingleton;
    public List<string> Playing = new List<string>();

    public static SoundEffectManager Singleton
    {
        get
        {
            if (mSingleton == null)
            {
                mSingleton = new SoundEffectManager();
            }
            return mSingleton;
        }
    }

    public void PlaySoundEffect(string name)
    {
        if (!Playing.Contains(name))
        {
            Playing.Add(name);
        }
        KXDebug.Log("Sound: " + name);
    }

    public void EndSoundEffect(string name)
    {
        Playing.Remove(name);
    }
}
