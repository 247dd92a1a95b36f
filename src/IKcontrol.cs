using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives head look-at and hand IK goals on this object's Animator.
/// </summary>
public class IKcontrol : MonoBehaviour
{

    protected Animator animator;

    public bool ikActive = false;
    public Transform rightHandObj = null;
    public Transform leftHandObj = null;
    public Transform lookObj = null;

    private float lookAtw = 0;
    void Start()
    {
        animator = GetComponent<Animator>();
    }


    void OnEnable()
    {
        // Looks at the main camera by default, except in the sniper mission.
        if (Camera.main && GamePrefs._gameState != GamePrefs.GameState.SniperMission)
        {
            lookObj = Camera.main.GetComponent<Transform>();
        }

    }
    //a callback for calculating IK
    void OnAnimatorIK()
    {

        if (animator)
        {

            //if the IK is active, set the position and rotation directly to the goal. 
            if (ikActive)
            {
                // Uses non-short-circuit &, so both sides are always evaluated.
                if (lookObj != null & GamePrefs._gameState != GamePrefs.GameState.world4)
                {
                    // Eases the look weight toward 1 each frame so the head turns in gradually; it
                    // is never eased back down.
                    lookAtw = Mathf.Lerp(lookAtw, 1, Time.deltaTime * 1);
                    animator.SetLookAtWeight(lookAtw);
                    animator.SetLookAtPosition(lookObj.position);
                }
                // Set the right hand target position and rotation, if one has been assigned
                if (rightHandObj != null)
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                    animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
                }

                // Set the left hand target position and rotation, if one has been assigned
                if (leftHandObj != null)
                {
                    animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                    animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                    animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandObj.position);
                    animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandObj.rotation);
                }


            }

            //if the IK is not active, set the position and rotation of the hand and head back to the original position
            else
            {
                // Zero weights hand the hands back to the animation.
                animator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
                animator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
                // With IK off the head still looks at the target, at full weight at once.
                if (lookObj)
                {
                    animator.SetLookAtWeight(1);
                    animator.SetLookAtPosition(lookObj.position);
                }
            }
        }
    }
}
