using UnityEngine;

/**
 * Скрипт помечает GameObject невидимым если пользователь нажал Escape.
 **/
public class CloseMeOnEsc : MonoBehaviour {
    // Use this for initialization
    public CloseMeOnEsc()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Deactivating also stops this Update, so the object stays hidden until something
            // reactivates it.
            this.gameObject.SetActive(false);
        }
        
    }
}
