using UnityEngine;

/// <summary>
/// Drives right-hand IK toward rightHandObj while ikActive is set.
/// </summary>
[RequireComponent(typeof(Animator))]
public class IKCtrl : MonoBehaviour {

    protected Animator animator;

    public bool ikActive = false;
    public Transform rightHandObj = null;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Also called every Update. Unity applies IK set through these calls only during its own
        // OnAnimatorIK callback, which needs IK Pass enabled on the layer.
        OnAnimatorIK();
    }


    void OnAnimatorIK()
    {
        if (animator)
        {

            //if the IK is active, set the position and rotation directly to the goal.
            if (ikActive)
            {
                // Weights are set even when rightHandObj is null, so the hand then pulls toward
                // whatever IK goal was set last.
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                if (rightHandObj != null)
                {
                    Singleton<DebugManager>.Instance.DebugLog("IK");
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
                }


            }

            //if the IK is not active, set the position and rotation of the hand back to the original position
            else
            {
                // Zero weights hand the hand back to the plain animation.
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            }
        }
    }
}
