// SKELETON (generated; replace with the real implementation)
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Emitter;
namespace Emitter
{
    public class EmitterParent : MonoBehaviour
    {
        public Proj_Bullet BulletPrefab;
        public void DisableEmitter() { }
        public void Initialize() { }
        public void LoadSubEmiter() { }
        public void OnGameUpdate(float dt) { }
        public float ParentAlertTime;
        public void SetForce(Actor.ForceType force) { }
        public void SetOrientation(float yaw) { }
        public void SetOwner(Actor owner) { }
    }
}
