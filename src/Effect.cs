using UnityEngine;

/**
 * Эффект смерти призрака, фруктов, порталов. 
 **/ 
public class Effect : MonoBehaviour {

    /**
     * Время тражктории частиц. Через этот промежуток объект уничтожается. 
     * **/ 
    public float maxLifetime;

    /** 
     * Наприсуем дальнейшую траекторию. 
     * **/ 
    public float delay;

    private float lifetime;
    // Use this for initialization
    void Start ()
    {
        // Starts the particle simulation delay seconds in.
        this.GetComponent<ParticleSystem>().time = delay;
	}
	
	// Update is called once per frame
	void Update ()
    {
        lifetime += Time.deltaTime;
        // Counts scaled time from Start and destroys the object once maxLifetime is reached.
        if (lifetime >= maxLifetime)
        {
            Destroy(this.gameObject);
        }
	}
}
