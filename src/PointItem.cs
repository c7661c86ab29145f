/*
 * Collectible point that credits a PlayerItem once, switches from its idle particles to its final
 * particles and removes itself a second later so the final particles can show.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BoxCollider))]
public class PointItem : MonoBehaviourExtends {

    public ParticleSystem initialParticle;
    public ParticleSystem finalParticle;

    protected bool collected;

	void OnTriggerEnter(Collider collider)
	{
		// Only colliders carrying PlayerItem collect the point, and only once.
		PlayerItem item = collider.gameObject.GetComponent<PlayerItem>();
		if(item != null && !this.collected)
		{
			this.collected = true;
			item.addPoint();
            if (this.initialParticle != null)
                this.initialParticle.enableEmission = false;
            if (this.finalParticle != null)
                this.finalParticle.enableEmission = true;
            // The private coroutine is started by name; the one-second wait lets the final
            // particles play before removal.
            StartCoroutine("waitParticle");
		}
	}

    private IEnumerator waitParticle()
    {
        yield return new WaitForSeconds(1);
        StopCoroutine("waitParticle");
        GameObject.Destroy(this.gameObject);
    }

}
