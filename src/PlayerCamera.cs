/*
 * Plays a camera animation with the game paused. Enabling the object sets Time.timeScale to 0, and
 * each Update snaps it to FollowTargetTF. Once the current state on layer 0 reaches normalizedTime
 * 1, the object disables itself and restores timeScale to 1.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour 
{
    private Animator ThisAnim;
    private Transform ThisTF;
    public Transform FollowTargetTF;

    private AnimatorStateInfo CurAnimatorStateInfo;

    private void Awake()
    {
        this.ThisAnim = this.GetComponent<Animator>();
        this.ThisTF = this.transform;
    }

    private void OnEnable()
    {
        Time.timeScale = 0;
    }

    private void Start()
    {
        
    }

    private void Update()
    {
        this.ThisTF.position = this.FollowTargetTF.position;
        this.CurAnimatorStateInfo = this.ThisAnim.GetCurrentAnimatorStateInfo(0);
        if (this.CurAnimatorStateInfo.normalizedTime >= 1)
        {
            this.gameObject.SetActive(false);
            Time.timeScale = 1;
        }
    }
}
