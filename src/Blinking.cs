/*
 * Waits lifespan seconds, then once hides Smoke, shows the mesh, turns the sphere collider into a
 * trigger and fires the Appear animation trigger; the Animator, SphereCollider, MeshRenderer and
 * Smoke must all exist.
 */
using UnityEngine;

public class Blinking : MonoBehaviour
{
    private float originalRange, counter;
    public float lifespan = 0.3f;
    bool Stopping;
    private Animator anim;
    public GameObject Smoke;
    
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        gameObject.GetComponent<SphereCollider>().isTrigger = false;
        counter = lifespan;
        Stopping = false;
    }

    void Update()
    {
        counter -= Time.deltaTime;
        // Stopping makes the reveal run once, although counter keeps falling every frame.
        if (counter <= 0 && Stopping == false)
        {
            OffMineSignal();
            Stopping = true;
        }
    }

    void OffMineSignal()
    {
        Smoke.SetActive(false);
        GetComponent<MeshRenderer>().enabled = true;
        gameObject.GetComponent<SphereCollider>().isTrigger = true;
        anim.SetTrigger("Appear");
    }
}
