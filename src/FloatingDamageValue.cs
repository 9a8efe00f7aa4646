/*
 * Floating UI text. On wake it parents itself under the NGUI camera's parent. It places its label
 * at a screen point or at a projected world point, and schedules its own removal through
 * AssetsManager. FloatingDamageValue shows damage with a leading minus sign. Each frame the text
 * either follows an attached actor or drifts along a direction. Overloads add color first, then
 * motion, around the basic display call.
 */
using UnityEngine;

public class FloatingDamageValue : FloatingText
{
	public void DisplayDamageValueTagWorldPoint(Vector3 position, long DamageValue, float delay = 0.3f)
	{
		// The world point goes through the main camera to screen space, then through the NGUI
		// camera back to a world position at depth 0.
		Vector3 pos = Camera.main.WorldToScreenPoint(position);
		transform.position = Game.NGUICamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
		Label.text = "-" + DamageValue;
		Destroy(delay);
	}
	public void DisplayDamageValueTagWorldPoint(Vector3 position, long DamageValue, Vector3 direction, float velocity, float delay = 0.3f)
	{
		DisplayDamageValueTagWorldPoint(position, DamageValue, delay);
		// Set after the display call, so Update drifts the text from the placed position.
		mDirection = direction;
		mVelocity = velocity;
	}
	public void DisplayDamageValueTagWorldPoint(Vector3 position, long DamageValue, Vector3 direction, float velocity, Color color, float delay = 0.3f)
	{
		// The color is set before delegating, and the inner overloads leave it unchanged.
		Label.color = color;
		DisplayDamageValueTagWorldPoint(position, DamageValue, direction, velocity, delay);
	}
}


public class FloatingText : MonoBehaviour
{
	public GameObject Background;
	protected Actor mTarget;
	protected UILabel Label;
	protected float mVelocity;
	protected Vector3 mDirection = Vector3.zero;

	void Awake()
	{
		// A Label assigned beforehand is kept. Otherwise the one on this object is used.
		if(Label == null)
		{
			Label = GetComponent<UILabel>();
		}
		transform.parent = Game.NGUICamera.transform.parent;
		transform.transform.localScale = new Vector3(1,1,1);		
	}
	public void AttachTarget(Actor target)
	{
		mTarget = target;
	}
	void Update()
	{
		// An attached target takes precedence over drift. The text follows a point 1.5 units
		// forward of the target.
		if (mTarget != null)
        {
			Vector3 pos = Camera.main.WorldToScreenPoint(mTarget.transform.position + Vector3.forward * 1.5f);
			transform.position = Game.NGUICamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
        }
        else if (mVelocity != 0)
        {
			float delta = GameScene.Singleton.TimeDelta;
            // mDirection defaults to zero, so a velocity alone does not move the text.
            transform.position += mDirection * mVelocity * delta;
        }
	}
	public void DisplayTextTagScreenPoint(Vector3 position, string text, float timedLife = 0.5f)
	{
		// The screen variants set localPosition, so the position is in the parent's UI space.
		transform.localPosition = position;
		Label.text = text;
		Destroy(timedLife);
	}
	public void DisplayTextTagScreenPoint(Vector3 position, string text, Color color, float timedLife = 0.5f)
	{
		Label.color = color;
		DisplayTextTagScreenPoint(position, text, timedLife);
	}
	public void DisplayTextTagScreenPoint(Vector3 position, string text, Vector3 direction, float velocity, float timedLife = 0.5f)
	{
		DisplayTextTagScreenPoint(position, text, timedLife);
        mDirection = direction;
        mVelocity = velocity;
	}
	public void DisplayTextTagScreenPoint(Vector3 position, string text, Vector3 direction, float velocity, Color color, float timedLife = 0.5f)
	{
		Label.color = color;
		DisplayTextTagScreenPoint(position, text, direction, velocity, timedLife);
	}
	public void DisplayTextTagWorldPoint(Vector3 position, string text, float timedLife = 0.5f)
	{
		Vector3 pos = Camera.main.WorldToScreenPoint(position);
		transform.position = Game.NGUICamera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0));
		Label.text = text;
		Destroy(timedLife);
	}
	public void DisplayTextTagWorldPoint(Vector3 position, string text, Color color, float timedLife = 0.5f)
	{
		Label.color = color;
		DisplayTextTagWorldPoint(position, text, timedLife);
	}
	public void DisplayTextTagWorldPoint(Vector3 position, string text, Vector3 direction, float velocity, float timedLife = 0.5f)
	{
		DisplayTextTagWorldPoint(position, text, timedLife);
        mDirection = direction;
        mVelocity = velocity;
	}
	public void DisplayTextTagWorldPoint(Vector3 position, string text, Vector3 direction, float velocity, Color color, float timedLife = 0.5f)
	{
		Label.color = color;
		DisplayTextTagWorldPoint(position, text, direction, velocity, timedLife);
	}
	public void Destroy(float timedLife = 0)
	{
		// Zero or a negative life schedules nothing.
		if(timedLife>0)
		{		
			AssetsManager.Singleton.DestroyGameObject(gameObject, AssetsManager.ResType.Effect, gameObject.name, timedLife, 0);
		}		
	}
	public void SetText(string text)
	{
		Label.text = text;
	}
	public void SetSize(int size)
	{
		Label.fontSize = size;
	}
	public void SetColor(Color color)
	{
		Label.color = color;
	}
	public void SetVelocity(float velocity)
	{
		mVelocity = velocity;
	}
	public void ShowBackground(bool b)
	{
		Background.SetActive(b);
	}
}
