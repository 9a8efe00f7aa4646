using UnityEngine;

/// <summary>
/// A one-shot effect: plays its sound, follows its target if it has one, and is removed after
/// LifeTime seconds.
/// </summary>
public class SpecialEffect : MonoBehaviour
{
	public string PrefabName;
	public string AudioName = string.Empty;
	public float LifeTime = 1f;
	private GameObject mTarget;

	public void SetTarget(GameObject target)
	{
		mTarget = target;
	}

	public void Initialize()
	{
		if (!string.IsNullOrEmpty(AudioName))
		{
			SoundEffectManager.Singleton.PlaySoundEffect(AudioName);
		}
		AssetsManager.Singleton.DestroyGameObject(gameObject, AssetsManager.ResType.Effect, PrefabName, LifeTime, 0);
	}

	void Update()
	{
		if (mTarget != null)
		{
			transform.position = mTarget.transform.position;
		}
	}
}
