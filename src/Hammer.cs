/*
 * Swings the object about its local X axis: Attack sets a 90-degree target and starts a coroutine
 * that raises the swing flags, then after attackDuration sets the target back to zero, while
 * Update eases toward whichever target is current.
 */
using UnityEngine;


public class Hammer : MonoBehaviour 
{     
	public AudioClip hau;

    private Quaternion targetRotation;
    private float cooldownTimer;

    private bool isAttacking;

    public float swingingSpeed = 2.0f;
    public float cooldownSpeed = 2.0f;
    public float attackDuration = 0.35f;
    public float cooldownDuration = 0.5f;
    public float volume = 1f;

    private bool justAttacked;


    public bool IsAttacking { get { return isAttacking; } }

    public bool JustAttacked { get { return justAttacked; } }


    // Use this for initialization
    void Start() 
	{
        targetRotation = Quaternion.Euler(0, 0, 0);
    }
	
	// Update is called once per frame
	void Update() 
	{
        // Moves a fraction of the remaining angle each frame, so motion slows near the target; at
        // 60 fps with swingingSpeed 2 the fraction is about 0.033.
        transform.localRotation = Quaternion.Lerp(transform.localRotation, targetRotation, Time.deltaTime * (isAttacking ? swingingSpeed : cooldownSpeed));
        cooldownTimer -= Time.deltaTime;
		
	}


    public void Attack() 
	{
		AudioSource.PlayClipAtPoint (hau,transform.position, volume);

        // The clip has already played; with defaults a new swing is accepted 0.5 s after the last.
        if (cooldownTimer > 0) {
            return;
        }

        targetRotation = Quaternion.Euler(90, 0, 0);
        cooldownTimer = cooldownDuration;
        StartCoroutine(CooldownWait());
    }


    private System.Collections.IEnumerator CooldownWait() 
	{
        isAttacking = true;
        justAttacked = true;
        yield return new WaitForEndOfFrame();
        justAttacked = false;

        yield return new WaitForSeconds(attackDuration);

        isAttacking = false;

        targetRotation = Quaternion.Euler(0, 0, 0);
    }


    void OnTriggerEnter(Collider otherCollider) {
        if (otherCollider.GetComponent<bodenspawner>() != null) {
            Debug.Log("Bodenwurdegetroffen");
        }
    }
}
