using System.Collections.Generic;
using UnityEngine;

namespace Emitter
{
	/// <summary>
	/// A bullet: flies along its yaw at Speed and hits the nearest live actor of the other side whose
	/// BoxCollider (grown by Radius) it is in, calling its OnHit(Damage). Gone on a hit or off screen.
	/// </summary>
	public class Proj_Bullet : MonoBehaviour
	{
		public float Speed = 10f;
		public float Damage = 10f;
		public float Radius = 0.2f;
		private Actor.ForceType mForce;

		public static void Fire(Proj_Bullet prefab, Vector3 position, float yaw, Actor.ForceType force)
		{
			GameObject g = (GameObject)Instantiate(prefab.gameObject, new Vector3(position.x, 0, position.z), Quaternion.Euler(0, yaw, 0));
			g.SetActive(true);
			g.GetComponent<Proj_Bullet>().mForce = force;
		}

		void Update()
		{
			transform.position += transform.forward * Speed * GameScene.Singleton.TimeDelta;
			if (GameScene.Singleton.invisible(transform.position))
			{
				Destroy(gameObject);
				return;
			}
			Actor target = null;
			float best = float.MaxValue;
			List<Actor> actors = GameScene.Singleton.Actors;
			for (int i = 0; i < actors.Count; i++)
			{
				Actor a = actors[i];
				BoxCollider box = a.GetComponent<BoxCollider>();
				if (a.Force == mForce || a.IsDead || box == null)
				{
					continue;
				}
				Vector3 scale = a.transform.lossyScale;
				Vector3 d = transform.position - a.transform.position - Vector3.Scale(box.center, scale);
				Vector3 ext = Vector3.Scale(box.size, scale) * 0.5f;
				if (Mathf.Abs(d.x) <= Mathf.Abs(ext.x) + Radius && Mathf.Abs(d.z) <= Mathf.Abs(ext.z) + Radius && d.sqrMagnitude < best)
				{
					best = d.sqrMagnitude;
					target = a;
				}
			}
			if (target != null)
			{
				target.OnHit(Damage);
				Destroy(gameObject);
			}
		}
	}
}
