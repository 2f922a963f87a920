/*
 * Turret-style shooter that, while getPlayer is set, turns toward it each frame and fires a bullet
 * prefab from spawnPoint. Each shot sets a lock flag that an Invoke clears one second later, so
 * there is at most one shot per second. Firing uses a static flag shared by every instance, while
 * CarFiring uses a per-instance one.
 */
using UnityEngine;

public class shoot : MonoBehaviour
{
    public static bool DoFire = false;
    public Transform Fire;

    public Transform spawnPoint;
    public Transform fireBullet;
    public Animator animation;
    public Transform getPlayer;
    public bool carFireBool;

    // Start is called before the first frame update
    void Start()
    {
        carFireBool = false;
        DoFire = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (getPlayer)
        {
            // Because CarFiring runs every frame, the one-second reset is the only thing limiting
            // the fire rate.
            transform.LookAt(getPlayer);

            if (getPlayer)
            {

                CarFiring();
            }
        }

    }

    public void Firing()
    {
        // DoFire is static, so one instance firing blocks Firing on all the others for that
        // second.
        if (!DoFire)
        {
            DoFire = true;
            Debug.Log("mar ja ");
            animation.SetBool("WeakAttack", true);
            fireBullet = Instantiate(Fire, spawnPoint.position, Quaternion.identity);
            // The bullet is pushed along this object's forward axis, which LookAt has already
            // turned toward the target.
            fireBullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1000);
            Invoke("ResetFire", 1);
        }

    }

    public void ResetFire()
    {
        DoFire = false;
    }

    public void CarFiring()
    {
        if (!carFireBool)
        {
            carFireBool = true;
            animation.SetBool("WeakAttack", true);
            fireBullet = Instantiate(Fire, spawnPoint.position, Quaternion.identity);
            fireBullet.GetComponent<Rigidbody>().AddForce(transform.forward * 1000);
            Invoke("ResetCarFire", 1);
        }

    }

    public void ResetCarFire()
    {
        carFireBool = false;
    }

    /// <summary>
    /// Clearing getPlayer stops both aiming and firing in Update until the field is set again.
    /// </summary>
    public void setTarget()
    {

        getPlayer = null;
        Debug.Log("tem");
        // GetTarget is called by its string name seven seconds later.
        Invoke("GetTarget", 7);
    }

    void GetTarget()
    {
        Debug.Log("tem");
        if (getPlayer == null)
        {

        }

    }


    public void LookPlayer()
    {

    }
}
