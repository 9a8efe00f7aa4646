// Stand-in for the iTween animation library, written from its callers in this project.
using UnityEngine;

// ShakePosition: offsets the target's position randomly within +-amount each frame for time
// seconds, then puts it back and removes itself.
public class iTween : MonoBehaviour
{
    private Vector3 mOrigin;
    private Vector3 mAmount;
    private float mTimeLeft;

    public static void ShakePosition(GameObject target, Vector3 amount, float time)
    {
        iTween t = target.GetComponent<iTween>();
        if (t == null || t.mTimeLeft <= 0f)
        {
            t = target.AddComponent<iTween>();
            t.mOrigin = target.transform.position;
        }
        t.mAmount = amount;
        t.mTimeLeft = time;
    }

    void Update()
    {
        mTimeLeft -= Time.deltaTime;
        if (mTimeLeft <= 0f)
        {
            transform.position = mOrigin;
            Destroy(this);
            return;
        }
        transform.position = mOrigin + new Vector3(Random.Range(-mAmount.x, mAmount.x), Random.Range(-mAmount.y, mAmount.y), Random.Range(-mAmount.z, mAmount.z));
    }
}
